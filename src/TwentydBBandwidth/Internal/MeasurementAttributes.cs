/*
 * Builds the 20dB bandwidth measurement's four configuration settings in a fixed order: the
 * measurement enabled flag, the averaging enabled flag, the averaging count and the
 * all-traces-enabled flag. Each call returns a new list of new attributes that all share one
 * DefaultStateChecker. Measurement.CreateAttributes finds the enabled flag in this list by tag,
 * and MeasurementTraces uses the enabled and all-traces tags to decide whether the trace is
 * available.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TwentydBBandwidth.Internal
{
    /// <summary>
    /// Builds the configuration attributes, all stored in the "TwentydBBandwidth" folder. Every
    /// attribute uses the selector string map { "BTSignal", 0 }.
    /// </summary>
    internal static class MeasurementAttributes
    {
        private const string MeasurementFolder = "TwentydBBandwidth";

        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            var defaultStateChecker = new DefaultStateChecker();
            var attributes = new List<IDriverAttribute>();

            // The identifier and display name come from Measurement, so they stay in step with the
            // measurement's own properties.
            attributes.Add(
              AttributeFactory.CreateMeasurementEnabledAttribute(
              AttributeAccess.WriteResetCache, UpdateBehavior.CoerceOnSet, Measurement.MeasurementEnabledAttributeIdentifier,
              11542532, new Dictionary<string, int>() { { "BTSignal", 0 } },
              true, false, Measurement.MeasurementName, AttributeTag.TwentydBBandwidth_MeasurementEnabled.ToString(),
              MeasurementFolder, defaultStateChecker, false));

            attributes.Add(
              AttributeFactory.CreateBooleanEnumAttribute(
              AttributeAccess.WriteResetCache, UpdateBehavior.CoerceOnSet, 11542530,
              new Dictionary<string, int>() { { "BTSignal", 0 } },
              true, false, "Averaging Enabled", AttributeTag.TwentydBBandwidth_Averaging_Enabled.ToString(), MeasurementFolder, defaultStateChecker, false, true));

            // Default 10, range 1 to int.MaxValue; a value outside that range fails the range
            // check, as the example's Apply shows for "0".
            attributes.Add(
              AttributeFactory.CreateIntegerAttribute(
              AttributeAccess.WriteResetCache, UpdateBehavior.CoerceOnSet, 11542531,
              new Dictionary<string, int>() { { "BTSignal", 0 } },
              true, false, "Averaging Count", AttributeTag.TwentydBBandwidth_Averaging_Count.ToString(), MeasurementFolder, defaultStateChecker,
              10L,
              new DefaultMetricUnitsChecker(Units.None), new DefaultIntegerRangeChecker(1L, int.MaxValue), true));

            // Defaults to true.
            attributes.Add(
              AttributeFactory.CreateBooleanAttribute(
              AttributeAccess.WriteResetCache, UpdateBehavior.CoerceOnSet, 11542532,
              new Dictionary<string, int>() { { "BTSignal", 0 } },
              true, false, "All Traces Enabled", AttributeTag.TwentydBBandwidth_AllTracesEnabled.ToString(), MeasurementFolder, defaultStateChecker, true, true));

            return attributes;
        }
    }
}
