/*
 * Declares the three read-only timing results of the PowerRamp measurement: rise time mean, fall
 * time mean and 40 dB fall time mean, which Measurement.CreateResults returns. Each result is a
 * double in seconds, indexed by BTSignal and BTResult selectors at 0 and formatted with
 * SecondsFormatter. Each is also gated by a MeasurementResultStateChecker built from the
 * measurement-enabled tag, which ties these results to the enable attribute made in
 * MeasurementAttributes.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.PowerRamp.Internal
{
    /// <summary>
    /// Factory for PowerRamp result attributes.
    /// </summary>
    internal sealed class MeasurementResults
    {
        /// <summary>
        /// Holds the same folder name as MeasurementAttributes; keep the two strings in step.
        /// </summary>
        private static readonly string _measurementFolder = @"PowerRamp";

        /// <summary>
        /// Computed once and shared by every result's state checker. It names the same tag
        /// Measurement uses to find its enable attribute, so the checkers and the measurement
        /// follow one switch.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.PowerRamp_MeasurementEnabled.ToString();

        /// <summary>
        /// Creates measurement results
        /// </summary>
        /// <returns> Collection of iDriverAttribute </returns>
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            // The range checker spans negative to positive infinity, so it rejects no finite
            // value, and NaN is passed for each result. The identifiers 11591689 to 11591691 run
            // consecutively.
            var results = new List<IDriverAttribute>
            {
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.Standard,
                    11591689,
                    new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 } },
                    true,
                    true,
                    "Rise Time Mean",
                    AttributeTag.PowerRamp_Results_RiseTimeMean.ToString(),
                    _measurementFolder,
                    new MeasurementResultStateChecker(_measurementEnabledTag),
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Seconds),
                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new SecondsFormatter(),
                    true),

                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.Standard,
                    11591690,
                    new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 } },
                    true,
                    true,
                    "Fall Time Mean",
                    AttributeTag.PowerRamp_Results_FallTimeMean.ToString(),
                    _measurementFolder,
                    new MeasurementResultStateChecker(_measurementEnabledTag),
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Seconds),
                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new SecondsFormatter(),
                    true),

                 AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.Standard,
                    11591691,
                    new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 } },
                    true,
                    true,
                    "40dB Fall Time Mean",
                    AttributeTag.PowerRamp_Results_40dBFallTimeMean.ToString(),
                    _measurementFolder,
                    new MeasurementResultStateChecker(_measurementEnabledTag),
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Seconds),
                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new SecondsFormatter(),
                    true)
            };

            // A fresh list is returned on each call, so each Measurement gets separate result
            // objects.
            return results;
        }
    }
}
