/*
 * Registers the transmit power measurement for the "BT" mode and creates its Measurement objects.
 * The name and the enabled-attribute identifier are forwarded from Measurement, so both values are
 * defined in one place.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.RFmx.BT.TxP.Internal;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TxP
{
    [ExportMeasurementFactory("Transmit Power", "BT")]
    public sealed class MeasurementFactory : IMeasurementFactory
    {
        #region IMeasurementFactory Members

        public string MeasurementName
        {
            get { return Measurement.MeasurementName; }
        }

        public int MeasurementEnabledAttributeIdentifier
        {
            get { return Measurement.MeasurementEnabledAttributeIdentifier; }
        }

        /// <summary>
        /// Each call returns a new Measurement, so attributes and traces cached in one instance are
        /// never shared with another.
        /// </summary>
        public IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
        {
            return new Measurement(modeAttributes, modeMarkerCollection, attributeCreationInfo);
        }

        #endregion
    }
}
