/*
 * Declares no fields or overrides, so ModAcc formatting works exactly as
 * BaseMeasurementResultsFormatter defines it.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.ModAcc.Internal
{
    /// <summary>
    /// Formatter for ModAcc measurements.
    /// </summary>
    internal class MeasurementResultsFormatter
        : BaseMeasurementResultsFormatter
    {
        /// <summary>
        /// Only chains to the parameterless base constructor.
        /// </summary>
        public MeasurementResultsFormatter()
        {
        }
    }
}
