using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.ModAcc
{
    /// <summary>
    /// Metadata Attribute of this measurement.
    /// </summary>
    [ExportMeasurementFactory("ModAcc", "BT")]
    public sealed class MeasurementFactory : IMeasurementFactory
    {
        /// <summary>
        /// Gets the measurement name.
        /// </summary>
        /// <value>
        /// The name of the measurement.
        /// </value>
        public string MeasurementName => Internal.Measurement.MeasurementName;

        /// <summary>
        /// Gets the measurement enabled attribute identifier
        /// </summary>
        public int MeasurementEnabledAttributeIdentifier => Internal.Measurement.MeasurementEnabledAttributeIdentifier;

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
            // Internal.Measurement resolves to the ModAcc.Internal type. Each call returns a new
            // measurement built from the same mode attributes, markers and creation info that were
            // passed in.
            return new Internal.Measurement(
                modeAttributes,
                modeMarkerCollection,
                attributeCreationInfo);
        }
    }
}
