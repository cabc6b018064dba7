/*
 * Adds no members beyond a constructor, so all of its formatting behavior is inherited from
 * BaseMeasurementResultsFormatter.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Acp.Internal
{
    /// <summary>
    /// Formatter for Acp measurements.
    /// </summary>
    internal class MeasurementResultsFormatter
        : BaseMeasurementResultsFormatter
    {
        /// <summary>
        /// Does nothing beyond the implicit base constructor call.
        /// </summary>
        public MeasurementResultsFormatter()
        {
        }
    }
}
