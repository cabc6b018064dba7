/*
 * Builds the read-only double result attributes that the modulation accuracy measurement reports
 * and returns them as one list for the caller to register. The single method first assembles
 * visibility checkers, then passes them to AttributeFactory for each result. Each checker contains
 * one shared measurement-enabled checker, directly or by wrapping another checker, and adds
 * filters on the packet standard, the payload bit pattern or the channel sounding settings. Every
 * result goes under the same folder, starts as NaN and is saved to the workspace. Each call builds
 * new attribute and checker objects, and the checkers are shared only among the entries of that
 * call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.ModAcc.Internal
{
    /// <summary>
    /// Sealed, with only static members, so callers use the class name and never create an
    /// instance. The list it produces has 35 entries: df1 and df2 frequency deviation statistics,
    /// BR, EDR and LE frequency error results, EDR DEVM, magnitude error, phase error and I/Q
    /// origin offset results, and clock drift and preamble start time results that LE or channel
    /// sounding packets can show.
    /// </summary>
    internal sealed class MeasurementResults
    {
        /// <summary>
        /// Folder argument given to every one of the 35 entries; no entry passes its own value.
        /// Changing this string moves all modulation accuracy results together.
        /// </summary>
        private static readonly string _measurementFolder = "ModAcc";
        /// <summary>
        /// String form of the measurement-enabled attribute tag, computed once when the class is
        /// first used. It goes only to MeasurementResultStateChecker. Every visibility checker
        /// built below contains that checker, directly or through another checker, so this one
        /// attribute takes part in the visibility of every result, whatever the packet filters say.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.ModAcc_MeasurementEnabled.ToString();

        /// <summary>
        /// Creates all the measurement results specific to the modulation accuracy measurement.
        /// </summary>
        /// <returns>List of measurement results</returns>
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            // One instance is shared by all the checkers below, not one per checker, so every
            // result's visibility refers to the same measurement-enabled attribute. A new checker
            // that neither lists this instance nor wraps a checker that does would have no link to
            // whether the measurement is enabled. isDeltaMaxAvailable, for example, gets it only
            // through isLECSAvailable.
            var measurementChecker = new MeasurementResultStateChecker(_measurementEnabledTag);
            // Gate for the six df1 results, including the percentage of symbols above the df1max
            // threshold. It needs the measurement checker, a BR or LE standard, and a payload that
            // is either the standard-defined pattern or 11110000. For example, an LE packet with
            // payload 10101010 fails the payload filter here, so the df1 results are hidden while
            // the df2 results can show. An EDR packet fails the standard filter whatever its
            // payload is.
            VisibilityStateChecker isDeltaFAvailable = new VisibilityStateChecker(new IStateChecker[]
            {
                measurementChecker,
                new StandardBasedPacketStateChecker(new [] { Standard.BR, Standard.LE }),
                new PayloadBitPatternStateChecker(new [] {PayloadBitPattern.BTStandardDefined, PayloadBitPattern.BT11110000})
            });
            // The BR/LE branch for the 10101010 payload. Among the entries, only the percentage
            // above the df2max threshold uses it. The other df2 values use isDeltaF2availableAll,
            // which has no standard filter.
            VisibilityStateChecker isDeltaF2availableBRLE = new VisibilityStateChecker(new IStateChecker[]
            {
                measurementChecker,
                new StandardBasedPacketStateChecker(new [] { Standard.BR, Standard.LE }),
                new PayloadBitPatternStateChecker(new [] {PayloadBitPattern.BT10101010})
            });
            // With no standard filter, an EDR or LECS packet whose payload is 10101010 passes here
            // but not isDeltaF2availableBRLE. Five df2 statistics (avg mean, maximum and minimum,
            // and the peak and minimum of df2max) can therefore show without the threshold
            // percentage beside them.
            VisibilityStateChecker isDeltaF2availableAll = new VisibilityStateChecker(new IStateChecker[]
            {
                measurementChecker,
                new PayloadBitPatternStateChecker(new [] {PayloadBitPattern.BT10101010})
            });
            // Shares the 10101010 payload filter with the df2 checkers, but it gates the three BR
            // frequency error maxima (initial frequency error, peak frequency drift and peak drift
            // rate) and no df2 entry. Because the standard filter names only BR, an LE packet with
            // the same payload shows the df2 results but none of these three. The matching LE
            // drift results use isLEAvailable, which has no payload filter at all.
            VisibilityStateChecker isDeltaF2availableBR = new VisibilityStateChecker(new IStateChecker[]
            {
                measurementChecker,
                new StandardBasedPacketStateChecker(new [] { Standard.BR }),
                new PayloadBitPatternStateChecker(new [] {PayloadBitPattern.BT10101010})
            });
            // Standard-only gate with no payload filter. It serves the largest group, 13 entries:
            // the three EDR frequency error maxima, the five DEVM results, the mean and peak of
            // both RMS magnitude error and RMS phase error, and the I/Q origin offset mean. Since
            // no payload pattern is checked, an EDR packet shows these whatever payload setting
            // switches the df1 and df2 groups.
            VisibilityStateChecker isEDRAvailable = new VisibilityStateChecker(new IStateChecker[]
            {
                measurementChecker,
                new StandardBasedPacketStateChecker(new [] { Standard.EDR })
            });
            // Standard-only gate for LE. It is used alone by the three LE drift results. It is
            // also joined with LogicalOperation.Or in four checkers built inline in the list: LE
            // initial and peak frequency error and preamble start time pair it with
            // isDeltaMaxAvailable, and clock drift pairs it with isQualityFactorAvailable. Those
            // inline checkers are new objects for each entry, but each wraps these same shared
            // instances.
            VisibilityStateChecker isLEAvailable = new VisibilityStateChecker(new IStateChecker[]
            {
                measurementChecker,
                new StandardBasedPacketStateChecker(new [] { Standard.LE })
            });
            // Built with CompositeStateChecker, which takes its checkers as separate arguments
            // instead of an array. No result uses it directly. It is only the base that
            // isDeltaMaxAvailable wraps, and that checker is in turn the base of
            // isQualityFactorAvailable, so the LECS standard condition and the measurement-enabled
            // condition reach both through this one object.
            CompositeStateChecker isLECSAvailable = new CompositeStateChecker(
                measurementChecker,
                new StandardBasedPacketStateChecker(new[] { Standard.LECS }));
            // Wraps the LECS gate and adds a check on the channel sounding packet format attribute
            // that accepts the RTT participant, reflector and leader formats. The enum members are
            // cast to Int64 because the checker is instantiated with long and C# has no implicit
            // conversion from an enum to long. The three entries that pair this with isLEAvailable
            // (LE initial and peak frequency error, preamble start time) can show for a channel
            // sounding packet only through this branch.
            var isDeltaMaxAvailable = new CompositeStateChecker(
                isLECSAvailable,
                new EnumValueBasedVisibilityStateChecker<long>(
                    AttributeTag.Packet_ChannelSounding_PacketFormat.ToString(),
                    new long[] { (Int64)ChannelSoundingPacketFormat.RTTParticipant, (Int64)ChannelSoundingPacketFormat.RTTReflector, (Int64)ChannelSoundingPacketFormat.RTTLeader }
                ));
            // Wraps isDeltaMaxAvailable, so the measurement-enabled, LECS and RTT packet format
            // conditions come along. It adds a sync sequence check limited to the three
            // multisymbol values listed, again cast to Int64 for the long checker. Its only use is
            // the clock drift entry, joined with isLEAvailable. For example, an LECS packet in an
            // RTT format whose sync sequence is none of these three can still show LE initial and
            // peak frequency error and preamble start time, but clock drift only through the LE
            // branch.
            CompositeStateChecker isQualityFactorAvailable = new CompositeStateChecker(
                isDeltaMaxAvailable,
                new EnumValueBasedVisibilityStateChecker<long>(
                    AttributeTag.Packet_ChannelSounding_SyncSequence.ToString(),
                    new long[] { (Int64)ChannelSoundingSyncSequence.MultisymbolMinusOne, (Int64)ChannelSoundingSyncSequence.MultisymbolPlusMinusOne, (Int64)ChannelSoundingSyncSequence.Multisymbol2Plus2Minus1 }
                ));

            // Every entry has the same shape: read access, the MeasurementResult update behavior,
            // a numeric id, the same BTSignal and BTResult map with both set to 0, two true flags,
            // a display name, the tag string, the shared folder, a visibility checker, NaN as the
            // default, a units checker, DefaultDoubleRangeChecker and saveToWorkspace. The two
            // phase error entries and clock drift pass precision 2 with CustomPrecision instead of
            // a formatter object. Ids are all distinct but do not follow list order, so a new
            // entry needs an id not already used here.
            return new List<IDriverAttribute>
            {
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550729,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "df1avg Mean",
                    AttributeTag.ModAcc_Results_dfdf1avgMean.ToString(),
                    _measurementFolder,
                    isDeltaFAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550730,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "df1avg Maximum",
                    AttributeTag.ModAcc_Results_dfdf1avgMaximum.ToString(),
                    _measurementFolder,
                    isDeltaFAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550731,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "df1avg Minimum",
                    AttributeTag.ModAcc_Results_dfdf1avgMinimum.ToString(),
                    _measurementFolder,
                    isDeltaFAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550732,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Peak df1max Maximum",
                    AttributeTag.ModAcc_Results_dfPeakdf1maxMaximum.ToString(),
                    _measurementFolder,
                    isDeltaFAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550733,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Minimum df1max Minimum",
                    AttributeTag.ModAcc_Results_dfMinimumdf1maxMinimum.ToString(),
                    _measurementFolder,
                    isDeltaFAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550764,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Percentage of Symbols above df1max Threshold",
                    AttributeTag.ModAcc_Results_dfPercentageofSymbolsabovedf1maxThreshold.ToString(),
                    _measurementFolder,
                    isDeltaFAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Percent),
                    new DefaultDoubleRangeChecker(),
                    new PercentageFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550734,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "df2avg Mean",
                    AttributeTag.ModAcc_Results_dfdf2avgMean.ToString(),
                    _measurementFolder,
                    isDeltaF2availableAll,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550735,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "df2avg Maximum",
                    AttributeTag.ModAcc_Results_dfdf2avgMaximum.ToString(),
                    _measurementFolder,
                    isDeltaF2availableAll,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550736,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "df2avg Minimum",
                    AttributeTag.ModAcc_Results_dfdf2avgMinimum.ToString(),
                    _measurementFolder,
                    isDeltaF2availableAll,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550737,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Peak df2max Maximum",
                    AttributeTag.ModAcc_Results_dfPeakdf2maxMaximum.ToString(),
                    _measurementFolder,
                    isDeltaF2availableAll,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550738,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Minimum df2max Minimum",
                    AttributeTag.ModAcc_Results_dfMinimumdf2maxMinimum.ToString(),
                    _measurementFolder,
                    isDeltaF2availableAll,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550739,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Percentage of Symbols above df2max Threshold",
                    AttributeTag.ModAcc_Results_dfPercentageofSymbolsabovedf2maxThreshold.ToString(),
                    _measurementFolder,
                    isDeltaF2availableBRLE,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Percent),
                    new DefaultDoubleRangeChecker(),
                    new PercentageFormatter(),
                    saveToWorkspace: true),

                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550740,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "BR Initial Frequency Error Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_BR_InitialFrequencyErrorMaximum.ToString(),
                    _measurementFolder,
                    isDeltaF2availableBR,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550741,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "BR Peak Frequency Drift Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_BR_PeakFrequencyDriftMaximum.ToString(),
                    _measurementFolder,
                    isDeltaF2availableBR,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550742,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "BR Peak Frequency Drift Rate Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_BR_PeakFrequencyDriftRateMaximum.ToString(),
                    _measurementFolder,
                    isDeltaF2availableBR,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550743,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "EDR Header Frequency Error wi Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_EDR_HeaderFrequencyErrorwiMaximum.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550744,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "EDR Peak Frequency Error wi+w0 Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_EDR_PeakFrequencyErrorwiw0Maximum.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550745,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "EDR Peak Frequency Error w0 Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_EDR_PeakFrequencyErrorw0Maximum.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550769,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "LE Initial Frequency Error Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_LE_InitialFrequencyErrorMaximum.ToString(),
                    _measurementFolder,
                    new VisibilityStateChecker(new IStateChecker[] {isLEAvailable, isDeltaMaxAvailable}, LogicalOperation.Or),
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550746,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "LE Peak Frequency Error Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_LE_PeakFrequencyErrorMaximum.ToString(),
                    _measurementFolder,
                    new VisibilityStateChecker(new IStateChecker[] {isLEAvailable, isDeltaMaxAvailable}, LogicalOperation.Or),
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550747,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "LE Initial Frequency Drift Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_LE_InitialFrequencyDriftMaximum.ToString(),
                    _measurementFolder,
                    isLEAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550748,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "LE Peak Frequency Drift Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_LE_PeakFrequencyDriftMaximum.ToString(),
                    _measurementFolder,
                    isLEAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550749,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "LE Peak Frequency Drift Rate Maximum",
                    AttributeTag.ModAcc_Results_FrequencyError_LE_PeakFrequencyDriftRateMaximum.ToString(),
                    _measurementFolder,
                    isLEAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(),
                    new FrequencyFormatter(),
                    saveToWorkspace: true),

                //DEVM
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550750,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Peak RMS DEVM Maximum",
                    AttributeTag.ModAcc_Results_DEVM_PeakRMSDEVMMaximum.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Percent),
                    new DefaultDoubleRangeChecker(),
                    new PercentageFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550751,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "RMS DEVM Mean",
                    AttributeTag.ModAcc_Results_DEVM_RMSDEVMMean.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Percent),
                    new DefaultDoubleRangeChecker(),
                    new PercentageFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550752,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Peak DEVM Maximum",
                    AttributeTag.ModAcc_Results_DEVM_PeakDEVMMaximum.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Percent),
                    new DefaultDoubleRangeChecker(),
                    new PercentageFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550753,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "99% DEVM",
                    AttributeTag.ModAcc_Results_DEVM_99DEVM.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Percent),
                    new DefaultDoubleRangeChecker(),
                    new PercentageFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550754,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Percentage of Symbols below 99% DEVM Limit",
                    AttributeTag.ModAcc_Results_DEVM_PercentageofSymbolsbelow99DEVMLimit.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Percent),
                    new DefaultDoubleRangeChecker(),
                    new PercentageFormatter(),
                    saveToWorkspace: true),

                //error
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550765,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Average RMS Magnitude Error Mean",
                    AttributeTag.ModAcc_Results_AverageRMSMagnitudeErrorMean.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Percent),
                    new DefaultDoubleRangeChecker(),
                    new PercentageFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550766,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Peak RMS Magnitude Error Maximum",
                    AttributeTag.ModAcc_Results_PeakRMSMagnitudeErrorMaximum.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Percent),
                    new DefaultDoubleRangeChecker(),
                    new PercentageFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550767,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Average RMS Phase Error Mean",
                    AttributeTag.ModAcc_Results_AverageRMSPhaseErrorMean.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Degrees),
                    new DefaultDoubleRangeChecker(),
                    2,
                    DoubleFormattingMode.CustomPrecision,
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550768,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Peak RMS Phase Error Maximum",
                    AttributeTag.ModAcc_Results_PeakRMSPhaseErrorMaximum.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Degrees),
                    new DefaultDoubleRangeChecker(),
                    2,
                    DoubleFormattingMode.CustomPrecision,
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550755,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "I/Q Origin Offset Mean",
                    AttributeTag.ModAcc_Results_IQOriginOffsetMean.ToString(),
                    _measurementFolder,
                    isEDRAvailable,
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Decibels),
                    new DefaultDoubleRangeChecker(),
                    new LogUnitsFormatter(),
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550770,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Clock Drift Mean",
                    AttributeTag.ModAcc_Results_ClockDriftMean.ToString(),
                    _measurementFolder,
                    new VisibilityStateChecker(new IStateChecker[] {isLEAvailable, isQualityFactorAvailable}, LogicalOperation.Or),
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.PartsPerMillion),
                    new DefaultDoubleRangeChecker(),
                    2,
                    DoubleFormattingMode.CustomPrecision,
                    saveToWorkspace: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.Read,
                    UpdateBehavior.MeasurementResult,
                    11550771,
                    new Dictionary<string, int>
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 }
                    },
                    true,
                    true,
                    "Preamble Start Time Mean",
                    AttributeTag.ModAcc_Results_PreambleStartTimeMean.ToString(),
                    _measurementFolder,
                    new VisibilityStateChecker(new IStateChecker[] {isLEAvailable, isDeltaMaxAvailable}, LogicalOperation.Or),
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Seconds),
                    new DefaultDoubleRangeChecker(),
                    new SecondsFormatter(),
                    saveToWorkspace: true)
            };
        }
    }
}
