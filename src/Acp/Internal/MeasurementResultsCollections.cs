/*
 * Defines the read-only per-offset ACP result attributes. CreateResultsCollections builds a single
 * repeated collection. Its count comes from a "Number of Offsets" attribute, and a hidden enum
 * attribute selects the offset index. CreateOffsetResultsInstance is handed to that collection as
 * its createInstanceMethod. It receives an offset index and wraps the six double attributes from
 * CreateOffsetResults into a group with no child collections. Every attribute here goes in the
 * "Offset" folder, and each state checker is keyed on the same ACP measurement-enabled tag. The
 * two margin attributes also add the in-band offset channel mode checker.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Constants = NationalInstruments.InstrumentFramework.RFmx.BT.Internal.Constants;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Acp.Internal
{
    internal static class MeasurementResultsCollections
    {

        /// <summary>
        /// Computed once and shared by every state checker in this file, so the count, the index
        /// and all per-offset results depend on one measurement-enabled attribute.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.ACP_MeasurementEnabled.ToString();
        /// <summary>
        /// Shared by the count, the index and all per-offset attributes so they appear under one
        /// folder.
        /// </summary>
        private const string OffsetFolder = "Offset";

        /// <summary>
        /// Builds a new list on each call, so each caller gets its own attribute instances rather
        /// than shared ones.
        /// </summary>
        public static IEnumerable<IRepeatedAttributesCollection> CreateResultsCollections()
        {
            List<IRepeatedAttributesCollection> attributeCollections = new List<IRepeatedAttributesCollection>();
            // The offset count is read-only and selected by signal 0 alone. Its default of 5
            // matches the five entries of the index value list below, while its range checker
            // accepts 0 through 100.
            var numberOfOffsetsAttribute = AttributeFactory.CreateIntegerCoercibleAttribute(
                accessMode: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                administrativeID: 11554819,
                instrumentSelectorIDs: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 } },
                isLoggable: true,
                isVisible: true,
                name: "Number of Offsets",
                tag: AttributeTag.ACP_Results_NumberofOffsets.ToString(),
                folder: OffsetFolder,
                visibility: new MeasurementResultStateChecker(_measurementEnabledTag),
                defaultValue: 5,
                unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                rangeChecker: new Range(0, 100),
                dataHasError: true);

            // Pairs the count attribute with the offset index attribute. The index is cached,
            // hidden from the UI, and selected by both signal 0 and "BTResult" 0, unlike the
            // count, which uses only the signal key.
            attributeCollections.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                numberOfRepeatedAttributesIndicatorAttribute: numberOfOffsetsAttribute,
                offsetIndexAttribute: AttributeFactory.CreateEnumAttribute(
                    accessibility: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Cache,
                    attributeIdentifier: 0,
                    supportedSignals: new Dictionary<string, int>
                    {
                        {Constants.SignalSpecifier, 0},
                        {"BTResult", 0}
                    },
                    isCapabilityEnabled: false,
                    isMerged: true,
                    displayName: "Offset Index",
                    tag: AttributeTag.ACP_Results_OffsetIndex.ToString(),
                    folderTag: OffsetFolder,
                    stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag),
                    valueList: new Dictionary<long, string>
                    {
                        {0, "0"},
                        {1, "1"},
                        {2, "2"},
                        {3, "3"},
                        {4, "4"}
                    },
                    defaultValue: 0L,
                    isHardware:true,
                    isUIVisible: false),
                createInstanceMethod: CreateOffsetResultsInstance));

            // The returned list always holds exactly one collection.
            return attributeCollections;
        }

        /// <summary>
        /// The parent argument is not read; only the index reaches the attributes. The method is
        /// public because it is passed as a delegate to the collection factory.
        /// </summary>
        public static IRepeatedAttributeGroup CreateOffsetResultsInstance(IRepeatedAttributesCollection parent, int index)
        {
            List<IDriverAttribute> attributes = CreateOffsetResults(index);
            // Zero-capacity empty list: an offset group has no nested repeated collections.
            IEnumerable<IRepeatedAttributesCollection> childRepeatedAttributesCollections = new List<IRepeatedAttributesCollection>(0);
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(attributes, childRepeatedAttributesCollections);
        }

        /// <summary>
        /// Returns six attributes in a fixed order: offset frequency, then lower absolute power,
        /// relative power and margin, then the same three for the upper side. Each selector carries
        /// the index, so for index 2 the result attributes use "BToffsetResult" 2 and the frequency
        /// uses "BToffset" 2.
        /// </summary>
        private static List<IDriverAttribute> CreateOffsetResults(int index)
        {
            var attributes = new List<IDriverAttribute>();
            // The offset frequency selects with "BToffset" and no "BTResult" key, unlike the five
            // result attributes. It is limited to 0 through 1e8 Hz and shown as a number with at
            // most three decimals.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 11554820,
                selectorString: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BToffset", index } },
                addToSessionInformation: true,
                visible: true,
                description: "Offset Frequency",
                attributeTag: AttributeTag.ACP_OffsetFrequency.ToString(),
                folderName: OffsetFolder,
                stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag),
                defaultValue: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(0.0, 1e8),
                decimalPrecisionMaximum: 3,
                formattingMode: DoubleFormattingMode.Number,
                saveToWorkspace: true));
            // Absolute power is in dBm with an unbounded range. It defaults to NaN and is
            // formatted as a log value. IDs 11554828 through 11554833 run consecutively across the
            // five result attributes.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessMode: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                administrativeID: 11554828,
                instrumentSelectorIDs: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                isLoggable: true,
                isVisible: true,
                name: "Lower Offset Absolute Power",
                tag: AttributeTag.ACP_Results_LowerOffset_AbsolutePower.ToString(),
                folder: OffsetFolder,
                visibility: new MeasurementResultStateChecker(_measurementEnabledTag),
                defaultValue: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                saveToWorkspace: true));
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessMode: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                administrativeID: 11554829,
                instrumentSelectorIDs: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                isLoggable: true,
                isVisible: true,
                name: "Lower Offset Relative Power",
                tag: AttributeTag.ACP_Results_LowerOffset_RelativePower.ToString(),
                folder: OffsetFolder,
                visibility: new MeasurementResultStateChecker(_measurementEnabledTag),
                defaultValue: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelativeToCarrier),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                saveToWorkspace: true));
            // Margin combines the measurement-enabled checker with the in-band offset channel mode
            // checker in one VisibilityStateChecker, instead of using the single checker the power
            // attributes use.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessMode: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                administrativeID: 11554830,
                instrumentSelectorIDs: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                isLoggable: true,
                isVisible: true,
                name: "Lower Offset Margin",
                tag: AttributeTag.ACP_Results_LowerOffset_Margin.ToString(),
                folder: OffsetFolder,
                visibility: new VisibilityStateChecker(new IStateChecker[]
                {
                    new MeasurementResultStateChecker(_measurementEnabledTag),
                    new ACPInBandOffsetChannelModeVisibilityStateChecker()
                }),
                defaultValue: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelativeToCarrier),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                saveToWorkspace: true));
            // The upper-side attributes mirror the lower ones field for field, differing only in
            // ID, name and tag.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessMode: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                administrativeID: 11554831,
                instrumentSelectorIDs: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                isLoggable: true,
                isVisible: true,
                name: "Upper Offset Absolute Power",
                tag: AttributeTag.ACP_Results_UpperOffset_AbsolutePower.ToString(),
                folder: OffsetFolder,
                visibility: new MeasurementResultStateChecker(_measurementEnabledTag),
                defaultValue: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                saveToWorkspace: true));
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessMode: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                administrativeID: 11554832,
                instrumentSelectorIDs: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                isLoggable: true,
                isVisible: true,
                name: "Upper Offset Relative Power",
                tag: AttributeTag.ACP_Results_UpperOffset_RelativePower.ToString(),
                folder: OffsetFolder,
                visibility: new MeasurementResultStateChecker(_measurementEnabledTag),
                defaultValue: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelativeToCarrier),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                saveToWorkspace: true));
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessMode: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                administrativeID: 11554833,
                instrumentSelectorIDs: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                isLoggable: true,
                isVisible: true,
                name: "Upper Offset Margin",
                tag: AttributeTag.ACP_Results_UpperOffset_Margin.ToString(),
                folder: OffsetFolder,
                visibility: new VisibilityStateChecker(new IStateChecker[]
                {
                    new MeasurementResultStateChecker(_measurementEnabledTag),
                    new ACPInBandOffsetChannelModeVisibilityStateChecker()
                }),
                defaultValue: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelativeToCarrier),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                saveToWorkspace: true));
            // Callers receive the attributes in insertion order.
            return attributes;
        }
    }
}
