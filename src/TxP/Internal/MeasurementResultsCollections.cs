/*
 * Builds the repeated collection of per-slot LE CTE transmit results. CreateResultsCollections
 * makes one collection with a count attribute for the number of transmit slots and an index
 * attribute. It hands the factory CreateSlotResultsInstance as the delegate that builds each
 * slot's group. That delegate passes the slot index to CreateSlotResults, which writes it into the
 * TXPSlotResult selector of two per-slot attributes. The count, the index and each slot's pair of
 * results get their own visibility checker from the same helper.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TxP.Internal
{
    /// <summary>
    /// This class has static methods that create all BT TxP repeated collections.
    /// </summary>
    internal static class MeasurementResultsCollections
    {
        /// <summary>
        /// Same measurement-enabled tag string that MeasurementResults uses, so the slot results
        /// are keyed to the same enabling attribute.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.TXP_MeasurementEnabled.ToString();
        /// <summary>
        /// Single folder for the count, the index and both per-slot results, which keeps the whole
        /// slot collection together.
        /// </summary>
        private const string SlotFolder = "LE CTE Transmit Slot";

        /// <summary>
        /// Creates all the repeated collections under TxP Results (all child folders are included).
        /// </summary>
        /// <returns>The TxP Results repeated attributes collections.</returns>
        public static IEnumerable<IRepeatedAttributesCollection> CreateResultsCollections()
        {
            // Holds only the transmit-slot collection added next. Its index attribute has
            // administrative ID 0, Singlerecord updates, no logging and a value mapping with the
            // single entry 0 to "0".
            var collection = new List<IRepeatedAttributesCollection>();

            // The count may be any non-negative int from 0 to int.MaxValue, and zero slots gives a
            // collection with no instances. The count is selected per signal only, while the index
            // and the slot results are selected per signal and result.
            collection.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                AttributeFactory.CreateIntegerCoercibleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11534383,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "CTE Number of Transmit Slots",
                    tag: AttributeTag.Results_Packet_DirectionFinding_CTENumberOfTransmitSlots.ToString(),
                    folder: SlotFolder,
                    visibility: CreateMeasurementResultsForLEAndDirectionFindingModeBasedVisibilityStateChecker(),
                    defaultValue: 0,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                    rangeChecker: new Range(0, int.MaxValue),
                    dataHasError: true),
                AttributeFactory.CreateEnumAttribute<long>(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Singlerecord,
                    administrativeID: 0,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: false,
                    isVisible: true,
                    name: "Index",
                    tag: AttributeTag.Results_Packet_DirectionFinding_CTETransmitSlotIndex.ToString(),
                    folder: SlotFolder,
                    visibility: CreateMeasurementResultsForLEAndDirectionFindingModeBasedVisibilityStateChecker(),
                    valueDescriptionMapping: new Dictionary<long, string>() { { 0, "0" } },
                    defaultValue: 0,
                    dataHasError: true),
                new RepeatedAttributesCollectionFactory.CreateInstanceDelegate(CreateSlotResultsInstance)));

            return collection;
        }

        /// <summary>
        /// Callback function that creates a repeated attribute group that serves as the instance of a collection.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="index">The index of the instance.</param>
        /// <returns>A new instance.</returns>
        public static IRepeatedAttributeGroup CreateSlotResultsInstance(IRepeatedAttributesCollection parent, int index)
        {
            // The index argument is the slot's position in the collection. For index 2, both
            // attributes are selected by BTSignal 0, BTResult 0 and TXPSlotResult 2, so each
            // instance reads its own slot's values.
            var attributes = CreateSlotResults(index);
            // A slot group has no child collections, so an empty list with capacity 0 is passed as
            // its nested collections.
            var emptyNestedRepeatedAttributesCollections = new List<IRepeatedAttributesCollection>(0);
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(attributes, emptyNestedRepeatedAttributesCollections);
        }

        /// <summary>
        /// Builds the two attributes of one slot: the average power mean in dBm with
        /// LogUnitsFormatter and the peak absolute power deviation maximum in percent with
        /// PercentageFormatter. Both use a NaN default, an unbounded range and the fixed
        /// administrative IDs 11538454 and 11538455 across all slots, so only the TXPSlotResult
        /// selector tells slots apart.
        /// </summary>
        private static List<IDriverAttribute> CreateSlotResults(int index)
        {
            // One checker per slot, shared by that slot's two attributes; each slot gets a fresh
            // one because the helper returns a new object on every call.
            var visibility = CreateMeasurementResultsForLEAndDirectionFindingModeBasedVisibilityStateChecker();

            // The first four arguments and visibility are passed by position among named
            // arguments, so their order must keep matching the factory's parameter order.
            var collection = new List<IDriverAttribute>
            {
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.Multirecord,
                    11538454,
                    new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, { "TXPSlotResult", index }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "Average Power Mean",
                    tag: AttributeTag.TXP_Results_LECTETransmitSlotAveragePowerMean.ToString(),
                    folder: SlotFolder,
                    visibility,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Dbm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

               AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.Multirecord,
                    11538455,
                    new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, { "TXPSlotResult", index }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "Peak Absolute Power Deviation Maximum",
                    tag: AttributeTag.TXP_Results_LECTETransmitSlotPeakAbsolutePowerDeviationMaximum.ToString(),
                    folder: SlotFolder,
                    visibility,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Percentage),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new PercentageFormatter(),
                    saveToWorkspace: true),
            };

            return collection;
        }

        /// <summary>
        /// Builds a new composite checker from three parts: the measurement-enabled result checker,
        /// a direction-finding mode check listing only angle of departure, and a packet-type check
        /// listing only LE. It is called for the count, for the index and once per slot.
        /// </summary>
        private static IStateChecker CreateMeasurementResultsForLEAndDirectionFindingModeBasedVisibilityStateChecker()
        {
            var stateCheckers = new List<IStateChecker>
            {
                new MeasurementResultStateChecker(_measurementEnabledTag),
                new DirectionFindingModeBasedVisibilityStateChecker(new[]
                    {
                        DirectionFindingModeEnum.AngleOfDeparture,
                    }),
                new PacketBasedVisibilityStateChecker(new[] { PacketTypeEnum.LE })
            };

            return new VisibilityStateChecker(stateCheckers);
        }
    }
}
