/*
 * Adds only a constructor, leaving TxP result formatting to what BaseMeasurementResultsFormatter
 * already provides.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TxP.Internal
{
    /// <summary>
    /// Formatter for TxP measurements.
    /// </summary>
    internal class MeasurementResultsFormatter
        : BaseMeasurementResultsFormatter
    {
        /// <summary>
        /// Runs the base constructor and performs no extra setup.
        /// </summary>
        public MeasurementResultsFormatter()
        {
        }
    }
}
