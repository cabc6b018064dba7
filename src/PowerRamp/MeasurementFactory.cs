using System.Collections.Generic;
using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.PowerRamp
{
    /// <summary>
    /// Metadata Attribute of this measurement.
    /// </summary>
    [ExportMeasurementFactory("Power Ramp", "BT")]
    [PartMetadata("RequiredFeatureToggle", "InstrumentFramework.RFSigAn.FeatureToggle.RFmx240Features")]
    public sealed class MeasurementFactory : IMeasurementFactory
    {
        /// <summary>
        /// Gets the measurement name.
        /// </summary>
        /// <value>
        /// The name of the measurement.
        /// </value>
        public string MeasurementName => Measurement.MeasurementName;

        /// <summary>
        /// Gets the measurement enabled attribute identifier
        /// </summary>
        public int MeasurementEnabledAttributeIdentifier => Measurement.MeasurementEnabledAttributeIdentifier;

        /// <summary>
        /// Creates an instance of <see cref="IMeasurement"/>
        /// </summary>
        /// <param name="modeAttributes">Instances of modeAttributes</param>
        /// <param name="modeMarkerCollection">The IMarkerCollection to be used by the measurement.</param>
        /// <param name="attributeCreationInfo">An instance with miscellaneous information for attribute creation.</param>
        public IMeasurement CreateMeasurement(
            IEnumerable<IDriverAttribute> modeAttributes,
            IMarkerCollection modeMarkerCollection,
            AttributeCreationInfo attributeCreationInfo)
        {
            // Each call returns a new Measurement with its own settings panel and no cached
            // enabled attribute until CreateAttributes is called on it.
            return new Measurement(
                modeAttributes,
                modeMarkerCollection,
                attributeCreationInfo);
        }
    }
}
