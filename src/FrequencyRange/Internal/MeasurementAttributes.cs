/*
 * Builds the five configuration attributes of the Frequency Range measurement. All of them use
 * AttributeAccess.WriteResetCache with coerce-on-set, are filed under the same folder, and share
 * one state checker instance. Every attribute uses the selector map {"BTSignal", 0} and is tagged
 * with an AttributeTag name, so other code can find it by tag.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Strings = NationalInstruments.InstrumentFramework.RFmx.BT.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    internal static class MeasurementAttributes
    {
        private const string MeasurementFolder = "FrequencyRange";

        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            // One checker instance is shared by all five attributes rather than created per
            // attribute.
            var defaultStateChecker = new DefaultStateChecker();
            var attributes = new List<IDriverAttribute>();

            // Uses Measurement.MeasurementEnabledAttributeIdentifier as its identifier, so the
            // factory and the lookup in Measurement.CreateAttributes refer to this same attribute.
            attributes.Add(
              AttributeFactory.CreateMeasurementEnabledAttribute(
              AttributeAccess.WriteResetCache, UpdateBehavior.CoerceOnSet, Measurement.MeasurementEnabledAttributeIdentifier,
              11546629, new Dictionary<string, int>() { { "BTSignal", 0 } },
              true, false, Measurement.MeasurementName, AttributeTag.FrequencyRange_MeasurementEnabled.ToString(),
              MeasurementFolder, defaultStateChecker, false));

            // Span in hertz, limited by the range checker to 1e6 through 1e8 (1 MHz to 100 MHz);
            // the 1e7 value passed here, 10 MHz, lies inside that range.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.WriteResetCache, UpdateBehavior.CoerceOnSet,
                11546626,
                new Dictionary<string, int>() { { "BTSignal", 0 } }, true, false, "Span", AttributeTag.FrequencyRange_Span.ToString(),
                MeasurementFolder, defaultStateChecker, 1e7, new DefaultMetricUnitsChecker(Units.Hertz),
                new DefaultDoubleRangeChecker(1e6, 1e8),
                new FrequencyFormatter(), true));

            attributes.Add(
              AttributeFactory.CreateBooleanEnumAttribute(
              AttributeAccess.WriteResetCache, UpdateBehavior.CoerceOnSet, 11546627,
              new Dictionary<string, int>() { { "BTSignal", 0 } },
              true, false, "Averaging Enabled", AttributeTag.FrequencyRange_Averaging_Enabled.ToString(), MeasurementFolder, defaultStateChecker, false, true));

            // Averaging count accepts 1 up to int.MaxValue, so zero or negative counts fall
            // outside the range checker; 10 is passed as a long.
            attributes.Add(
              AttributeFactory.CreateIntegerAttribute(
              AttributeAccess.WriteResetCache, UpdateBehavior.CoerceOnSet, 11546628,
              new Dictionary<string, int>() { { "BTSignal", 0 } },
              true, false, "Averaging Count", AttributeTag.FrequencyRange_Averaging_Count.ToString(), MeasurementFolder, defaultStateChecker,
              10L,
              new DefaultMetricUnitsChecker(Units.None), new DefaultIntegerRangeChecker(1L, int.MaxValue), true));

            attributes.Add(
              AttributeFactory.CreateBooleanAttribute(
              AttributeAccess.WriteResetCache, UpdateBehavior.CoerceOnSet, 11546629,
              new Dictionary<string, int>() { { "BTSignal", 0 } },
              true, false, "All Traces Enabled", AttributeTag.FrequencyRange_AllTracesEnabled.ToString(), MeasurementFolder, defaultStateChecker, true, true));

            return attributes;
        }
    }
}
