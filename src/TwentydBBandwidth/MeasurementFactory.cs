using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TwentydBBandwidth
{
    /// <summary>
    /// Exported through the Managed Extensibility Framework under the "20dB Bandwidth" name for
    /// the "BT" mode, so the host can discover it without a direct reference.
    /// </summary>
    [ExportMeasurementFactory("20dB Bandwidth", "BT")]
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

        /// <summary>
        /// Lets the host find the enabled attribute by its number before any measurement instance
        /// exists.
        /// </summary>
        public int MeasurementEnabledAttributeIdentifier
        {
            get
            {
                return Internal.Measurement.MeasurementEnabledAttributeIdentifier;
            }
        }

        /// <summary>
        /// Every call returns a new measurement instance that wraps the mode's attributes and
        /// markers.
        /// </summary>
        public IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
        {
            return new Internal.Measurement(modeAttributes, modeMarkerCollection, attributeCreationInfo);
        }

        #endregion
    }
}
