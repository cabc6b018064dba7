/*
 * Builds the six configurable attributes of the modulation accuracy measurement as a list in a
 * fixed order. Each attribute is read-write, flagged UpdateRequired and
 * ExternalConditioningSufficient, and carries a new dictionary mapping "BTSignal" to 0.
 * Measurement.CreateAttributes calls this method and finds the enabled attribute in the result by
 * its tag. Measurement also names the two averaging attributes as its data-capture configuration.
 * Every call creates a new list, new dictionaries and new checker objects.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.ModAcc.Internal
{
    internal static class MeasurementAttributes
    {
        private const string MeasurementFolder = "ModAcc";

        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            List<IDriverAttribute> attributes = new List<IDriverAttribute>();

            // The identifier comes from Measurement, so both classes stay in step. The tag matches
            // the string Measurement searches for, and the measurement starts disabled.
            attributes.Add(AttributeFactory.CreateMeasurementEnabledAttribute(AttributeAccess.ReadWrite,
                UpdateBehavior.UpdateRequired | UpdateBehavior.ExternalConditioningSufficient,
                Measurement.MeasurementEnabledAttributeIdentifier,
                0xb04006,
                new Dictionary<string, int> { { "BTSignal", 0 } },
                visible: true,
                coercionRecommended: false,
                measurementName: Measurement.MeasurementName,
                attributeTag: AttributeTag.ModAcc_MeasurementEnabled.ToString(),
                folderString: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultValue: false));

            // This enum attribute has three named values, and its default of 1 selects "Preamble".
            // It is marked as hardware but hidden from the UI (isUIVisible false).
            attributes.Add(AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.ReadWrite,
                UpdateBehavior.UpdateRequired | UpdateBehavior.ExternalConditioningSufficient,
                0xb0402b,
                new Dictionary<string, int> { { "BTSignal", 0 } },
                isCapabilityEnabled: true,
                isMerged: false,
                displayName: "Burst Synchronization Type",
                tag: AttributeTag.ModAcc_BurstSynchronizationType.ToString(),
                folderTag: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                valueList: new Dictionary<long, string>() {
                    { 0, "None"},
                    { 1, "Preamble"},
                    { 2, "Sync Word"}},
                defaultValue: 1,
                isHardware: true,
                isUIVisible: false
                ));

            // This is the only attribute here whose state checker is a
            // StandardBasedPacketStateChecker built for Standard.EDR rather than the default
            // checker.
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite,
                UpdateBehavior.UpdateRequired | UpdateBehavior.ExternalConditioningSufficient,
                0xb04003,
                new Dictionary<string, int> { { "BTSignal", 0 } },
                visible: true,
                coercionRecommended: false,
                name: "I/Q Origin Offset Correction Enabled",
                attributeTag: AttributeTag.ModAcc_EDR_IQOriginOffsetCorrectionEnabled.ToString(),
                folderString: MeasurementFolder,
                stateChecker: new StandardBasedPacketStateChecker(Standard.EDR),
                defaultValue: false,
                monotonic: true));

            // Averaging Enabled and Averaging Count are the tags Measurement reports for
            // data-capture configuration. Renaming or dropping either changes that list.
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite,
                UpdateBehavior.UpdateRequired | UpdateBehavior.ExternalConditioningSufficient,
                0xb04004,
                new Dictionary<string, int> { { "BTSignal", 0 } },
                visible: true,
                coercionRecommended: false,
                name: "Averaging Enabled",
                attributeTag: AttributeTag.ModAcc_Averaging_Enabled.ToString(),
                folderString: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultValue: false,
                monotonic: true));

            // The range checker admits 1 through int.MaxValue, so a count of zero or a negative
            // count falls outside the range. The default is 10.
            attributes.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.ReadWrite,
                UpdateBehavior.UpdateRequired | UpdateBehavior.ExternalConditioningSufficient,
                0xb04005,
                new Dictionary<string, int> { { "BTSignal", 0 } },
                isCapabilityEnabled: true,
                isMerged: false,
                displayName: "Averaging Count",
                tag: AttributeTag.ModAcc_Averaging_Count.ToString(),
                folderTag: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultValue: 10,
                unitsChecker:new DefaultMetricUnitsChecker(),
                rangeChecker: new DefaultIntegerRangeChecker(1, int.MaxValue),
                isHardware: true
                ));

            // Unlike the other boolean attributes, this one defaults to true.
            attributes.Add(AttributeFactory.CreateBooleanAttribute(AttributeAccess.ReadWrite,
                UpdateBehavior.UpdateRequired | UpdateBehavior.ExternalConditioningSufficient,
                0xb04006,
                new Dictionary<string, int> { { "BTSignal", 0 } },
                visible: true,
                coercionRecommended: false,
                name: "All Traces Enabled",
                attributeTag: AttributeTag.ModAcc_AllTracesEnabled.ToString(),
                folderString: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultValue: true,
                monotonic: true
                ));

            // The list is returned as built, so callers receive the attributes in the order they
            // were added.
            return attributes;

        }
    }
}
