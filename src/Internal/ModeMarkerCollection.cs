/*
 * Supplies this mode's marker collection by returning the framework's default marker collection,
 * with no changes.
 */
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Internal
{
    internal static class ModeMarkerCollection
    {
        public static IMarkerCollection CreateModeMarkerCollection()
        {
            return MarkerCollectionFactory.CreateDefaultMarkerCollection();
        }
    }
}
