using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.BT.Internal;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Acp.Internal
{
    internal static class MeasurementResultsCollections
    {

        private static readonly string _measurementEnabledTag = AttributeTag.ACP_MeasurementEnabled.ToString();
        private const string OffsetFolder = "Offset";

        public static IEnumerable<IRepeatedAttributesCollection> CreateResultsCollections()
        {
            List<IRepeatedAttributesCollection> attributeCollections = new List<IRepeatedAttributesCollection>();
            var numberOfOffsetsAttribute = AttributeFactory.CreateIntegerCoercibleAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 11554819,
                selectorString: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 } },
                addToSessionInformation: true,
                visible: true,
                description: "Number of Offsets",
                attributeTag: AttributeTag.ACP_Results_NumberofOffsets.ToString(),
                folderName: OffsetFolder,
                stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag),
                invalidValue: 5,
                unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                rangeChecker: new Range(0, 100),
                isCalculable: true);

            attributeCollections.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                numberOfRepeatedAttributesIndicatorAttribute: numberOfOffsetsAttribute,
                offsetIndexAttribute: AttributeFactory.CreateEnumAttribute(
                    driverAttributeAccess: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Cache,
                    attributeID: 0,
                    selectorString: new Dictionary<string, int>
                    {
                        {Constants.SignalSpecifier, 0},
                        {"BTResult", 0}
                    },
                    addToSessionInformation: false,
                    visible: true,
                    description: "Offset Index",
                    attributeTag: AttributeTag.ACP_Results_OffsetIndex.ToString(),
                    folderName: OffsetFolder,
                    stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag),
                    enumNamesDictionary: new Dictionary<long, string>
                    {
                        {0, "0"},
                        {1, "1"},
                        {2, "2"},
                        {3, "3"},
                        {4, "4"}
                    },
                    invalidValue: 0L,
                    isCalculable:true,
                    isRuntimeSetReady: false),
                createInstanceMethod: CreateOffsetResultsInstance));

            return attributeCollections;
        }

        public static IRepeatedAttributeGroup CreateOffsetResultsInstance(IRepeatedAttributesCollection parent, int index)
        {
            List<IDriverAttribute> attributes = CreateOffsetResults(index);
            IEnumerable<IRepeatedAttributesCollection> childRepeatedAttributesCollections = new List<IRepeatedAttributesCollection>(0);
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(attributes, childRepeatedAttributesCollections);
        }

        private static List<IDriverAttribute> CreateOffsetResults(int index)
        {
            var attributes = new List<IDriverAttribute>();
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
                coercionRange: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(0.0, 1e8),
                decimalPrecisionMaximum: 3,
                formattingMode: DoubleFormattingMode.Number,
                isCalculable: true));
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 11554828,
                selectorString: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                addToSessionInformation: true,
                visible: true,
                description: "Lower Offset Absolute Power",
                attributeTag: AttributeTag.ACP_Results_LowerOffset_AbsolutePower.ToString(),
                folderName: OffsetFolder,
                stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag),
                coercionRange: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                isCalculable: true));
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 11554829,
                selectorString: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                addToSessionInformation: true,
                visible: true,
                description: "Lower Offset Relative Power",
                attributeTag: AttributeTag.ACP_Results_LowerOffset_RelativePower.ToString(),
                folderName: OffsetFolder,
                stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag),
                coercionRange: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelativeToCarrier),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                isCalculable: true));
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 11554830,
                selectorString: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                addToSessionInformation: true,
                visible: true,
                description: "Lower Offset Margin",
                attributeTag: AttributeTag.ACP_Results_LowerOffset_Margin.ToString(),
                folderName: OffsetFolder,
                stateChecker: new VisibilityStateChecker(new IStateChecker[]
                {
                    new MeasurementResultStateChecker(_measurementEnabledTag),
                    new ACPInBandOffsetChannelModeVisibilityStateChecker()
                }),
                coercionRange: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelativeToCarrier),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                isCalculable: true));
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 11554831,
                selectorString: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                addToSessionInformation: true,
                visible: true,
                description: "Upper Offset Absolute Power",
                attributeTag: AttributeTag.ACP_Results_UpperOffset_AbsolutePower.ToString(),
                folderName: OffsetFolder,
                stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag),
                coercionRange: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                isCalculable: true));
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 11554832,
                selectorString: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                addToSessionInformation: true,
                visible: true,
                description: "Upper Offset Relative Power",
                attributeTag: AttributeTag.ACP_Results_UpperOffset_RelativePower.ToString(),
                folderName: OffsetFolder,
                stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag),
                coercionRange: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelativeToCarrier),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                isCalculable: true));
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 11554833,
                selectorString: new Dictionary<string, int> { { Constants.SignalSpecifier, 0 }, { "BTResult", 0 }, { "BToffsetResult", index } },
                addToSessionInformation: true,
                visible: true,
                description: "Upper Offset Margin",
                attributeTag: AttributeTag.ACP_Results_UpperOffset_Margin.ToString(),
                folderName: OffsetFolder,
                stateChecker: new VisibilityStateChecker(new IStateChecker[]
                {
                    new MeasurementResultStateChecker(_measurementEnabledTag),
                    new ACPInBandOffsetChannelModeVisibilityStateChecker()
                }),
                coercionRange: double.NaN,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelativeToCarrier),
                rangeChecker: new DefaultDoubleRangeChecker(Double.NegativeInfinity, Double.PositiveInfinity),
            formatter: new LogUnitsFormatter(),
                isCalculable: true));
            return attributes;
        }
    }
}
