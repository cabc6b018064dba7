/*
 * Builds the configurable attributes of the Bluetooth ACP measurement. Each call produces a fresh
 * list of seven attribute instances, all under the "ACP" folder, all read-write, offline-updated
 * and registered for the "BTSignal" selector at index 0. Measurement calls this from
 * CreateAttributes and then looks up the enabled attribute by its tag. Several attributes refer to
 * each other through state checkers keyed on tags, so tag strings must stay stable. The averaging
 * attributes are also named in Measurement's data capture configuration list.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Acp.Internal
{
    internal static class MeasurementAttributes
    {
        /// <summary>
        /// Folder under which every attribute here is grouped; MeasurementResults holds the same
        /// "ACP" string separately, so the two must be kept in step.
        /// </summary>
        private const string MeasurementFolder = "ACP";

        /// <summary>
        /// The order of creation is: enabled, offset channel mode, number of offsets, burst
        /// synchronization type, averaging enabled, averaging count, all traces enabled. Callers
        /// locate attributes by tag, so reordering does not break Measurement's lookup.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            // A new list is built on each call, so attribute instances are never shared between
            // measurements.
            var attributes = new List<IDriverAttribute>();

            // The identifier comes from Measurement.MeasurementEnabledAttributeIdentifier, and the
            // tag matches the string Measurement searches for. Renaming the tag would leave
            // MeasurementEnabledAttribute null. The default true means the measurement starts
            // enabled.
            attributes.Add(AttributeFactory.CreateMeasurementEnabledAttribute(accessibility: AttributeAccess.ReadWrite,
                                                                               updateBehavior: UpdateBehavior.Offline,
                                                                               attributeIdentifier: Measurement.MeasurementEnabledAttributeIdentifier,
                                                                               attributeIdentifierDriver: 11554823,
                                                                               supportedSignals: new Dictionary<string, int> { { "BTSignal", 0 } },
                                                                               visible: true,
                                                                               coercionRecommended: false,
                                                                               measurementName: Measurement.MeasurementName,
                                                                               attributeTag: AttributeTag.ACP_MeasurementEnabled.ToString(),
                                                                               folderString: MeasurementFolder,
                                                                               stateChecker: new DefaultStateChecker(),
                                                                               defaultValue: true));

            // Offset channel mode is hidden in the UI but still sent to the hardware. Only Symmetric
            // and In-band are valid, and the default is Symmetric. Result visibility and the Number
            // of Offsets state both depend on this value.
            attributes.Add(AttributeFactory.CreateEnumAttribute(accessibility: AttributeAccess.ReadWrite,
                                                                updateBehavior: UpdateBehavior.Offline,
                                                                attributeIdentifier: 11554818,
                                                                supportedSignals: new Dictionary<string, int>
                                                                {
                                                                    { "BTSignal", 0 }
                                                                },
                                                                isCapabilityEnabled: true,
                                                                isMerged: false,
                                                                displayName: "Offset Channel Mode",
                                                                tag: AttributeTag.ACP_OffsetChannelMode.ToString(),
                                                                folderTag: MeasurementFolder,
                                                                stateChecker: new DefaultStateChecker(),
                                                                valueList: new Dictionary<long, string>
                                                                {
                                                                    { (long)ACPOffsetChannelMode.Symmetric, "Symmetric" },
                                                                    { (long)ACPOffsetChannelMode.InBand, "In-band" }
                                                                },
                                                                defaultValue: (long)ACPOffsetChannelMode.Symmetric,
                                                                isHardware: true,
                                                                isUIVisible: false));

            // Number of Offsets defaults to 5 and is limited by the range checker to between 0 and
            // 100. Unlike its neighbours, it uses ACPSymmetricOffsetChannelModeEnabledStateChecker
            // instead of DefaultStateChecker for its state.
            attributes.Add(AttributeFactory.CreateIntegerAttribute(accessibility: AttributeAccess.ReadWrite,
                                                                   updateBehavior: UpdateBehavior.Offline,
                                                                   attributeIdentifier: 11554819,
                                                                   supportedSignals: new Dictionary<string, int>
                                                                   {
                                                                       { "BTSignal", 0 }
                                                                   },
                                                                   isCapabilityEnabled: true,
                                                                   isMerged: false,
                                                                   displayName: "Number of Offsets",
                                                                   tag: AttributeTag.ACP_NumberofOffsets.ToString(),
                                                                   folderTag: MeasurementFolder,
                                                                   stateChecker: new ACPSymmetricOffsetChannelModeEnabledStateChecker(),
                                                                   defaultValue: 5,
                                                                   unitsChecker: new DefaultMetricUnitsChecker(),
                                                                   rangeChecker: new DefaultIntegerRangeChecker(minimum: 0, maximum: 100),
                                                                   isHardware: true));

            // Burst synchronization type takes raw values: 0 is None, 1 is Preamble and 2 is Sync
            // Word. The default is 1 (Preamble). The numbers are literals rather than enum casts,
            // so they must match what the driver expects directly. The attribute is hidden in the
            // UI (isUIVisible false) but still marked as hardware.
            attributes.Add(AttributeFactory.CreateEnumAttribute(accessibility: AttributeAccess.ReadWrite,
                                                                updateBehavior: UpdateBehavior.Offline,
                                                                attributeIdentifier: 11554834,
                                                                supportedSignals: new Dictionary<string, int>
                                                                {
                                                                    { "BTSignal", 0 }
                                                                },
                                                                isCapabilityEnabled: true,
                                                                isMerged: false,
                                                                displayName: "Burst Synchronization Type",
                                                                tag: AttributeTag.ACP_BurstSynchronizationType.ToString(),
                                                                folderTag: MeasurementFolder,
                                                                stateChecker: new DefaultStateChecker(),
                                                                valueList: new Dictionary<long, string>
                                                                {
                                                                    { 0L, "None" },
                                                                    { 1L, "Preamble" },
                                                                    { 2L, "Sync Word" }
                                                                },
                                                                defaultValue: 1L,
                                                                isHardware: true,
                                                                isUIVisible: false));

            // Averaging Enabled defaults to false and is created as a boolean enum. Its tag
            // appears in Measurement's data capture configuration list alongside Averaging Count.
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(accessibility: AttributeAccess.ReadWrite,
                                                                       updateBehavior: UpdateBehavior.Offline,
                                                                       attributeIdentifier: 11554821,
                                                                       supportedSignals: new Dictionary<string, int> { { "BTSignal", 0 } },
                                                                       visible: true,
                                                                       coercionRecommended: false,
                                                                       name: "Averaging Enabled",
                                                                       attributeTag: AttributeTag.ACP_Averaging_Enabled.ToString(),
                                                                       folderString: MeasurementFolder,
                                                                       stateChecker: new DefaultStateChecker(),
                                                                       defaultValue: false,
                                                                       monotonic: true));

            // Averaging Count defaults to 10. Its range checker sets a minimum of 1 and a maximum
            // of int.MaxValue, so zero and negative counts fall outside the allowed range. It is
            // the second tag in Measurement's data capture configuration list.
            attributes.Add(
                AttributeFactory.CreateIntegerAttribute(accessibility: AttributeAccess.ReadWrite,
                                                        updateBehavior: UpdateBehavior.Offline,
                                                        attributeIdentifier: 11554822,
                                                        supportedSignals: new Dictionary<string, int>
                                                        {
                                                            { "BTSignal", 0 }
                                                        },
                                                        isCapabilityEnabled: true,
                                                        isMerged: false,
                                                        displayName: "Averaging Count",
                                                        tag: AttributeTag.ACP_Averaging_Count.ToString(),
                                                        folderTag: MeasurementFolder,
                                                        stateChecker: new DefaultStateChecker(),
                                                        defaultValue: 10,
                                                        unitsChecker: new DefaultMetricUnitsChecker(),
                                                        rangeChecker: new DefaultIntegerRangeChecker(minimum: 1, maximum: int.MaxValue),
                                                        isHardware: true));

            // All Traces Enabled defaults to true and is created as a plain boolean, unlike
            // Averaging Enabled, which is built with CreateBooleanEnumAttribute.
            attributes.Add(AttributeFactory.CreateBooleanAttribute(accessibility: AttributeAccess.ReadWrite,
                                                                   updateBehavior: UpdateBehavior.Offline,
                                                                   attributeIdentifier: 11554823,
                                                                   supportedSignals: new Dictionary<string, int> { { "BTSignal", 0 } },
                                                                   visible: true,
                                                                   coercionRecommended: false,
                                                                   name: "All Traces Enabled",
                                                                   attributeTag: AttributeTag.ACP_AllTracesEnabled.ToString(),
                                                                   folderString: MeasurementFolder,
                                                                   defaultValue: true,
                                                                   stateChecker: new DefaultStateChecker(),
                                                                   monotonic: true));

            // Returns the seven attributes in creation order as a sequence.
            return attributes;
        }
    }
}
