/*
 * Builds the settings attributes for the transmit power measurement. Each call creates new
 * instances, all filed in the same folder and sharing one DefaultStateChecker and the same
 * {"BTSignal", 0} map. The list holds five attributes: the measurement-enabled switch, burst
 * synchronization type, averaging on/off, averaging count and the all-traces switch.
 * Measurement.CreateAttributes finds the enabled switch by its TXP_MeasurementEnabled tag, and
 * Measurement's data-capture list names the burst and averaging tags, so those tags must stay in
 * this list.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TxP.Internal
{
    internal static class MeasurementAttributes
    {
        /// <summary>
        /// Folder name shared by all five attributes below.
        /// </summary>
        private const string MeasurementFolder = "Transmit Power";

        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            // A single checker instance is shared by every attribute in the list rather than one
            // per attribute.
            var defaultStateChecker = new DefaultStateChecker();
            // The first entry takes its identifier and name from Measurement so the factory, the
            // measurement and this attribute agree. Burst synchronization maps 0 to None, 1 to
            // Preamble and 2 to Sync Word, and is given 1L. Averaging Count is given 10 with point
            // units and a range checker of 1 through int.MaxValue, so a count of 0 or any negative
            // count lies outside that range.
            var attributes = new List<IDriverAttribute>
            {
                AttributeFactory.CreateMeasurementEnabledAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.None,
                    Measurement.MeasurementEnabledAttributeIdentifier,
                    11538436,
                    new Dictionary<string, int> { { "BTSignal", 0 } },
                    true,
                    false,
                    Measurement.MeasurementName,
                    AttributeTag.TXP_MeasurementEnabled.ToString(),
                    MeasurementFolder,
                    defaultStateChecker,
                    true),
                AttributeFactory.CreateEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.None,
                    11538448,
                    new Dictionary<string, int> { { "BTSignal", 0 } },
                    true,
                    false,
                    "Burst Synchronization Type",
                    AttributeTag.TXP_BurstSynchronizationType.ToString(),
                    MeasurementFolder,
                    defaultStateChecker,
                    new Dictionary<long, string>
                    {
                        { 0L, "None" },
                        { 1L, "Preamble" },
                        { 2L, "Sync Word" },
                    },
                    1L,
                    true,
                    false),
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.None,
                    11538434,
                    new Dictionary<string, int> { { "BTSignal", 0 } },
                    true,
                    false,
                    "Averaging Enabled",
                    AttributeTag.TXP_Averaging_Enabled.ToString(),
                    MeasurementFolder,
                    defaultStateChecker,
                    false,
                    true),
                AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.None,
                    11538435,
                    new Dictionary<string, int> { { "BTSignal", 0 } },
                    true,
                    false,
                    "Averaging Count",
                    AttributeTag.TXP_Averaging_Count.ToString(),
                    MeasurementFolder,
                    defaultStateChecker,
                    10,
                    new DefaultMetricUnitsChecker(Units.Points),
                    new DefaultIntegerRangeChecker(1, int.MaxValue),
                    true),
                AttributeFactory.CreateBooleanAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.None,
                    11538436,
                    new Dictionary<string, int> { { "BTSignal", 0 } },
                    true,
                    false,
                    "All Traces Enabled",
                    AttributeTag.TXP_AllTracesEnabled.ToString(),
                    MeasurementFolder,
                    defaultStateChecker,
                    true,
                    true),
            };
            // The caller receives a new list on every call, so lookups in one list never return
            // attributes from an earlier one.
            return attributes;
        }
    }
}
