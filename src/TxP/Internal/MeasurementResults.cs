/*
 * Builds the fixed list of ten read-only transmit-power result attributes, each a double that
 * defaults to NaN and sits in one shared folder. CreateMeasurementResults first builds the
 * visibility checkers. One checker is keyed to the measurement-enabled tag and is used directly by
 * the five general results. Two composite checkers each wrap that same instance with extra
 * conditions, one for the three EDR results and one for the two LE CTE reference results. The
 * class keeps no mutable state, and each call builds new checkers and asks AttributeFactory for
 * the attributes again.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.TxP.Internal
{
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

    /// <summary>
    /// Has only static members, and CreateMeasurementResults is its sole method, so no instance,
    /// setup or call order is needed before use. The sealed modifier blocks subclasses.
    /// </summary>
    internal sealed class MeasurementResults
    {
        /// <summary>
        /// Folder name passed to every one of the ten attributes. The per-slot LE CTE results in
        /// MeasurementResultsCollections use a separate folder, so changing this string moves only
        /// the results built here.
        /// </summary>
        private static readonly string _measurementFolder = "Transmit Power";
        /// <summary>
        /// Tag of the measurement-enabled attribute, converted to a string once when the class is
        /// initialised. It is the only input to the MeasurementResultStateChecker below.
        /// MeasurementResultsCollections and MeasurementTraces derive the same tag string the same
        /// way, so renaming that enum member affects all three.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.TXP_MeasurementEnabled.ToString();

        /// <summary>
        /// Returns the attributes as a List typed as IEnumerable, in declaration order: five
        /// general power results, three EDR results, then two LE CTE reference results. All ten
        /// share read access, Multirecord updates, the selector IDs BTSignal 0 and BTResult 0,
        /// logging, visibility, a NaN default, a range from negative to positive infinity and
        /// saving to the workspace. They differ only in administrative ID, name, tag, visibility
        /// checker, units and formatter, so adding a result means copying an entry and changing
        /// those fields.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            #region Checkers

            // One instance is shared three ways: it is the visibility of the five general results
            // and also the first member of both composite checkers below. Any change to how the
            // measurement-enabled condition is checked therefore reaches all ten results.
            // Replacing it here without updating the composites would make the groups depend on
            // different enabling checks.
            MeasurementResultStateChecker fetchTXPResultsStateChecker = new MeasurementResultStateChecker(_measurementEnabledTag);

            // Combines the shared measurement-enabled checker with a standard-based packet check
            // listing only Standard.EDR. Only the three EDR results take this checker: GFSK mean,
            // DPSK mean and the DPSK to GFSK ratio.
            VisibilityStateChecker edrTxPMeasurementChecker = new VisibilityStateChecker(new List<IStateChecker>
            {
                fetchTXPResultsStateChecker,
                new StandardBasedPacketStateChecker(new[] { Standard.EDR }),
            });

            // Combines the shared measurement-enabled checker with a standard-based check listing
            // only Standard.LE and a direction-finding mode check for angle of departure. Only the
            // two LE CTE reference results use it. The per-slot CTE results in
            // MeasurementResultsCollections build their own checker from a packet-type check
            // instead of this standard check.
            VisibilityStateChecker dfTxPMeasurementChecker = new VisibilityStateChecker(new List<IStateChecker>
            {
                fetchTXPResultsStateChecker,
                new StandardBasedPacketStateChecker(new[] { Standard.LE }),
                new DirectionFindingModeBasedVisibilityStateChecker(DirectionFindingModeEnum.AngleOfDeparture),
            });

            #endregion

            #region results

            // Units follow the kind of value. Absolute powers use Units.Dbm and the two ratios,
            // peak to average and DPSK to GFSK, use Units.Decibel, all formatted by
            // LogUnitsFormatter. The CTE reference deviation uses Units.Percentage with
            // PercentageFormatter. Administrative IDs are distinct: 11538439 to 11538445 for the
            // first seven and 11538451 to 11538453 for the last three. Because 11538454 and
            // 11538455 belong to the per-slot results in MeasurementResultsCollections, a new
            // entry must pick an ID none of these use.
            var collection = new List<IDriverAttribute>
            {
                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538439,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "Average Power Mean",
                    tag: AttributeTag.TXP_Results_AveragePowerMean.ToString(),
                    folder: _measurementFolder,
                    visibility: fetchTXPResultsStateChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Dbm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538440,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "Average Power Maximum",
                    tag: AttributeTag.TXP_Results_AveragePowerMaximum.ToString(),
                    folder: _measurementFolder,
                    visibility: fetchTXPResultsStateChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Dbm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538441,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "Average Power Minimum",
                    tag: AttributeTag.TXP_Results_AveragePowerMinimum.ToString(),
                    folder: _measurementFolder,
                    visibility: fetchTXPResultsStateChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Dbm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538442,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "Peak Power Maximum",
                    tag: AttributeTag.TXP_Results_PeakPowerMaximum.ToString(),
                    folder: _measurementFolder,
                    visibility: fetchTXPResultsStateChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Dbm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538443,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "Peak to Average Power Ratio Maximum",
                    tag: AttributeTag.TXP_Results_PeaktoAveragePowerRatioMaximum.ToString(),
                    folder: _measurementFolder,
                    visibility: fetchTXPResultsStateChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Decibel),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

                // BT/EDR Measurement Results.
                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538444,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "EDR GFSK Average Power Mean",
                    tag: AttributeTag.TXP_Results_EDRGFSKAveragePowerMean.ToString(),
                    folder: _measurementFolder,
                    visibility: edrTxPMeasurementChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Dbm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538445,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "EDR DPSK Average Power Mean",
                    tag: AttributeTag.TXP_Results_EDRDPSKAveragePowerMean.ToString(),
                    folder: _measurementFolder,
                    visibility: edrTxPMeasurementChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Dbm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538451,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "EDR DPSK GFSK Average Power Ratio Mean",
                    tag: AttributeTag.TXP_Results_EDRDPSKGFSKAveragePowerRatioMean.ToString(),
                    folder: _measurementFolder,
                    visibility: edrTxPMeasurementChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Decibel),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

                // BLE Direction Finding Measurement Results.
                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538452,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "LE CTE Reference Period Average Power Mean",
                    tag: AttributeTag.TXP_Results_LECTEReferencePeriodAveragePowerMean.ToString(),
                    folder: _measurementFolder,
                    visibility: dfTxPMeasurementChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Dbm),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new LogUnitsFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 11538453,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    isVisible: true,
                    name: "LE CTE Reference Peak Absolute Power Deviation Maximum",
                    tag: AttributeTag.TXP_Results_LECTEReferencePeakAbsolutePowerDeviationMaximum.ToString(),
                    folder: _measurementFolder,
                    visibility: dfTxPMeasurementChecker,
                    defaultValue: double.NaN,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Percentage),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    formatter: new PercentageFormatter(),
                    saveToWorkspace: true),
            };

            // Returns the list itself without copying it, so the caller receives these ten
            // attributes together with the checkers they share.
            return collection;

            #endregion
        }
    }
}
