/*
 * Holds the signal selector key used in every attribute selector.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.BT.Internal
{
    internal sealed class Constants
    {
        public const string SignalSpecifier = "BTSignal";
    }
}
