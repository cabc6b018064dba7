/*
 * Gives FrequencyRange results a formatter type whose behavior comes wholly from
 * BaseMeasurementResultsFormatter, with nothing overridden here.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    /// <summary>
    /// Formatter for FrequencyRange measurements.
    /// </summary>
    internal class MeasurementResultsFormatter
        : BaseMeasurementResultsFormatter
    {
        /// <summary>
        /// The empty body leaves construction entirely to the base class.
        /// </summary>
        public MeasurementResultsFormatter()
        {
        }
    }
}
