/*
 * Builds the four read-write settings of the PowerRamp measurement: its enable switch, burst
 * synchronization type, averaging on/off and averaging count. Measurement.CreateAttributes calls
 * CreateMeasurementAttributes and then finds the enable attribute in the returned list by its
 * PowerRamp_MeasurementEnabled tag, so that tag and the MeasurementEnabledAttributeIdentifier
 * passed with it must stay paired. SettingsPanel and the data-capture list in Measurement refer to
 * the averaging and burst tags, so renaming a tag here means updating them too. Each attribute is
 * indexed by a single BTSignal selector at 0.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Mode;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.PowerRamp.Internal
{
    /// <summary>
    /// Factory which defines BT PowerRamp Measurement attributes
    /// </summary>
    internal static class MeasurementAttributes
    {
        /// <summary>
        /// Folder name shared by all four attributes; MeasurementResults keeps its own copy of the
        /// same string, so the two must be changed together.
        /// </summary>
        private const string MeasurementFolder = @"PowerRamp";

        /// <summary>
        /// Creates the measurement attributes in perform measurement type mode
        /// </summary>
        /// <returns>
        ///   <see cref="IEnumerable{IDriverAttribute}" />
        /// </returns>
        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            // A new list is built on every call, so each Measurement instance gets its own
            // attribute objects. The enum's value map assigns 0, 1 and 2 to None, Preamble and
            // Sync Word, and the 1L after it selects the Preamble entry. The count's range checker
            // admits 1 through int.MaxValue, so a count of 0 or below falls outside it.
            var attributes = new List<IDriverAttribute>
            {
                AttributeFactory.CreateBooleanAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.Standard,
                    Measurement.MeasurementEnabledAttributeIdentifier,
                    new Dictionary<string, int> { { "BTSignal", 0 } },
                    true,
                    false,
                    Measurement.MeasurementName,
                    AttributeTag.PowerRamp_MeasurementEnabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false,
                    true),

                AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.Standard,
                    11591682,
                    new Dictionary<string, int> { { "BTSignal", 0 } },
                    true,
                    false,
                    "Burst Synchronization Type",
                    AttributeTag.PowerRamp_BurstSynchronizationType.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    new Dictionary<long, string>
                    {
                        { 0L, "None" },
                        { 1L, "Preamble" },
                        { 2L, "Sync Word" }
                    },
                    1L,
                    true,
                    false),

                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.Standard,
                    11591685,
                    new Dictionary<string, int> { { "BTSignal", 0 } },
                    true,
                    false,
                    "Averaging Enabled",
                    AttributeTag.PowerRamp_Averaging_Enabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false,
                    true),

                AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.Standard,
                    11591686,
                    new Dictionary<string, int> { { "BTSignal", 0 } },
                    true,
                    false,
                    "Averaging Count",
                    AttributeTag.PowerRamp_Averaging_Count.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    10L,
                    new DefaultMetricUnitsChecker(Units.None),
                    new DefaultIntegerRangeChecker(1L, int.MaxValue),
                    true)
            };
            return attributes;
        }
    }
}
