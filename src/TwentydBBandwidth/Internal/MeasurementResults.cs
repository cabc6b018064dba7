/*
 * Creates the 20dB bandwidth measurement's four read-only results: bandwidth, low and high
 * frequency in hertz with a frequency formatter, and peak power in dBm with a log-units formatter.
 * All four share one MeasurementResultStateChecker built on the measurement enabled tag, so their
 * state follows that one setting. Each call returns a new list of new attributes in the order
 * bandwidth, peak power, low frequency, high frequency; Measurement.CreateResults calls it
 * directly.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TwentydBBandwidth.Internal
{
    internal sealed class MeasurementResults
    {
        /// <summary>
        /// The same folder name MeasurementAttributes uses for the configuration settings.
        /// </summary>
        private static readonly string _measurementFolder = "TwentydBBandwidth";
        private static readonly string _measurementEnabledTag = AttributeTag.TwentydBBandwidth_MeasurementEnabled.ToString();

        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            // Given only the enabled tag, unlike the spectrum trace, whose state also depends on
            // the all-traces tag.
            var measurementResultStateChecker = new MeasurementResultStateChecker(_measurementEnabledTag);

            var attributes = new List<IDriverAttribute>();

            // The default is NaN, so a value that has not been fetched shows as not-a-number
            // rather than 0. The range checker is unbounded, so any fetched double is accepted.
            // All four results add { "BTResult", 0 } to the selector string.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Read, UpdateBehavior.CoerceOnSet,
                11542535, new Dictionary<string, int>() { { "BTSignal", 0 }, { "BTResult", 0 } },
                true, true, "Bandwidth", AttributeTag.TwentydBBandwidth_Results_Bandwidth.ToString(),
                _measurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Hertz),
                new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            attributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Read, UpdateBehavior.CoerceOnSet,
                11542536, new Dictionary<string, int>() { { "BTSignal", 0 }, { "BTResult", 0 } },
                true, true, "Peak Power", AttributeTag.TwentydBBandwidth_Results_PeakPower.ToString(),
                _measurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.DecibelMilliwatts),
                new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            attributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Read, UpdateBehavior.CoerceOnSet,
                11542537, new Dictionary<string, int>() { { "BTSignal", 0 }, { "BTResult", 0 } },
                true, true, "Low Frequency", AttributeTag.TwentydBBandwidth_Results_LowFrequency.ToString(),
                _measurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Hertz),
                new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            attributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Read, UpdateBehavior.CoerceOnSet,
                11542538, new Dictionary<string, int>() { { "BTSignal", 0 }, { "BTResult", 0 } },
                true, true, "High Frequency", AttributeTag.TwentydBBandwidth_Results_HighFrequency.ToString(),
                _measurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Hertz),
                new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            return attributes;
        }
    }
}
