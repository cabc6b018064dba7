/*
 * Exists as a TwentydBBandwidth-specific formatter type while inheriting every behavior,
 * unchanged, from BaseMeasurementResultsFormatter.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TwentydBBandwidth.Internal
{
    /// <summary>
    /// Formatter for TwentydBBandwidth measurements.
    /// </summary>
    internal class MeasurementResultsFormatter
        : BaseMeasurementResultsFormatter
    {
        /// <summary>
        /// No setup happens here beyond the base constructor.
        /// </summary>
        public MeasurementResultsFormatter()
        {
        }
    }
}
