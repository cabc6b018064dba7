/*
 * Creates the two read-only results of the Frequency Range measurement, the low and high frequency
 * in hertz. Their selector map adds {"BTResult", 0} to the signal entry. Both are given NaN,
 * accept any value from negative to positive infinity, and share one checker bound to the
 * measurement-enabled tag.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    internal sealed class MeasurementResults
    {
        private static readonly string _measurementFolder = "FrequencyRange";
        private static readonly string _measurementEnabledTag = AttributeTag.FrequencyRange_MeasurementEnabled.ToString();

        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            // Created once and passed to both results, so both are governed by the same
            // FrequencyRange_MeasurementEnabled tag.
            var measurementResultStateChecker = new MeasurementResultStateChecker(_measurementEnabledTag);

            var attributes = new List<IDriverAttribute>();

            // The bounds are negative and positive infinity, so the range checker puts no limit on
            // either result.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Read, UpdateBehavior.CoerceOnSet,
                11546633, new Dictionary<string, int>() { { "BTSignal", 0 }, { "BTResult", 0 } },
                true, true, "Low Frequency", AttributeTag.FrequencyRange_Results_LowFrequency.ToString(),
                _measurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Hertz),
                new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            attributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Read, UpdateBehavior.CoerceOnSet,
                11546632, new Dictionary<string, int>() { { "BTSignal", 0 }, { "BTResult", 0 } },
                true, true, "High Frequency", AttributeTag.FrequencyRange_Results_HighFrequency.ToString(),
                _measurementFolder, measurementResultStateChecker, double.NaN, new DefaultMetricUnitsChecker(Units.Hertz),
                new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            return attributes;
        }
    }
}
