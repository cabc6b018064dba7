/*
 * Builds the read-only result attributes reported by the Bluetooth ACP measurement. There are two:
 * a hidden measurement status and the reference channel power. Both are registered for the
 * "BTSignal" and "BTResult" selectors at index 0. Their visibility is tied to the ACP enabled
 * attribute through its tag string. Measurement calls CreateMeasurementResults from CreateResults
 * and then picks the reference channel power out by tag as its primary result.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Acp.Internal
{
    /// <summary>
    /// Only static members are used, so no instance is ever needed.
    /// </summary>
    internal sealed class MeasurementResults
    {
        /// <summary>
        /// Must equal the folder constant in MeasurementAttributes so that results and settings
        /// fall under the same "ACP" grouping.
        /// </summary>
        private static readonly string _measurementFolder = "ACP";
        /// <summary>
        /// Same tag string the enabled attribute is created with, so the result state checkers
        /// below can locate that attribute by tag.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.ACP_MeasurementEnabled.ToString();

        /// <summary>
        /// Returns a new list on each call, so every measurement gets its own result instances.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            var results = new List<IDriverAttribute>();
            // Measurement status is a merged, read-only enum with the values -1 (Not Applicable),
            // 0 (Fail) and 1 (Pass). It starts at 0 (Fail) and is hidden in the UI. Its visibility
            // passes two checkers to VisibilityStateChecker: one keyed on the enabled tag and one
            // on in-band offset channel mode.
            results.Add(AttributeFactory.CreateEnumAttribute(accessibility: AttributeAccess.ReadOnly,
                                                             updateBehavior: UpdateBehavior.Offline,
                                                             attributeIdentifier: 11554826,
                                                             supportedSignals: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 } },
                                                             isCapabilityEnabled: true,
                                                             isMerged: true,
                                                             displayName: "Measurement Status",
                                                             tag: AttributeTag.ACP_Results_MeasurementStatus.ToString(),
                                                             folderTag: _measurementFolder,
                                                             stateChecker: new VisibilityStateChecker(new IStateChecker[]
                                                                                                      {
                                                                                                          new MeasurementResultStateChecker(_measurementEnabledTag),
                                                                                                          new ACPInBandOffsetChannelModeVisibilityStateChecker()
                                                                                                      }),
                                                             valueList: new Dictionary<long, string>
                                                                        {
                                                                            { -1L, "Not Applicable" },
                                                                            { 0L, "Fail" },
                                                                            { 1L, "Pass" }
                                                                        },
                                                             defaultValue: 0L,
                                                             isHardware: true,
                                                             isUIVisible: false));

            // Reference channel power in dBm, shown with the log formatter. The default NaN marks
            // that no result exists yet, and the range is unbounded, so any finite or infinite
            // driver value is accepted. It is listed as a primary result in Measurement.
            results.Add(AttributeFactory.CreateDoubleAttribute(accessMode: AttributeAccess.ReadOnly,
                                                               updateBehavior: UpdateBehavior.Offline,
                                                               administrativeID: 11554827,
                                                               instrumentSelectorIDs: new Dictionary<string, int>
                                                                                 {
                                                                                     { "BTSignal" , 0 },
                                                                                     { "BTResult", 0 }
                                                                                 },
                                                               isLoggable: true,
                                                               isVisible: true,
                                                               name: "Reference Channel Power",
                                                               tag: AttributeTag.ACP_Results_ReferenceChannelPower.ToString(),
                                                               folder: _measurementFolder,
                                                               visibility: new MeasurementResultStateChecker(_measurementEnabledTag),
                                                               defaultValue: double.NaN,
                                                               unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelMilliWatts),
                                                               rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                                                               formatter: new LogUnitsFormatter(),
                                                               saveToWorkspace: true));

            // Returns the two results in order: status first, then reference channel power.
            // Measurement selects by tag, not by position.
            return results;
        }
    }
}
