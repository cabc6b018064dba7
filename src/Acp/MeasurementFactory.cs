/*
 * Exposes the Acp measurement under the "Adjacent Channel Power" name for "BT". Both properties
 * read straight through to static members of Internal.Measurement in this namespace, and each
 * CreateMeasurement call builds a separate instance from the caller's arguments.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Acp
{
    [ExportMeasurementFactory("Adjacent Channel Power", "BT")]
    public sealed class MeasurementFactory : IMeasurementFactory
    {
        #region IMeasurementFactory Members

        public string MeasurementName
        {
            get
            {
                return Internal.Measurement.MeasurementName;
            }
        }

        public int MeasurementEnabledAttributeIdentifier
        {
            get
            {
                return Internal.Measurement.MeasurementEnabledAttributeIdentifier;
            }
        }

        /// <summary>
        /// Returns a new instance on every call; the factory keeps no state of its own.
        /// </summary>
        public IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
        {
            return new Internal.Measurement(modeAttributes, modeMarkerCollection, attributeCreationInfo);
        }

        #endregion
    }
}
