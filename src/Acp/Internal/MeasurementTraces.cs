/*
 * Builds the single ACP trace definition. It pairs a spectrum attribute and an absolute-power
 * array attribute created here with the center frequency and reference level attributes looked up
 * by tag among the mode attributes. Both created attributes use the same selector dictionary and a
 * MeasurementTraceStateChecker keyed on the measurement-enabled and all-traces-enabled tags. They
 * fetch their data through StaticModeOperations.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using Constants = NationalInstruments.InstrumentFramework.RFmx.BT.Internal.Constants;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Acp.Internal
{
    internal sealed class MeasurementTraces
    {
        private static readonly string _measurementTraceEnabledTag = AttributeTag.ACP_AllTracesEnabled.ToString();
        private static readonly string _measurementEnabledTag = AttributeTag.ACP_MeasurementEnabled.ToString();
        private static readonly string _traceLabel = Strings.TraceLabel;
        /// <summary>
        /// One dictionary instance is passed to both trace attributes and to the selector strings
        /// builder, so changing it affects all three.
        /// </summary>
        private static readonly Dictionary<string, int> _selectorString = new Dictionary<string, int>
        {
            {Constants.SignalSpecifier, 0}, {"BTResult", 0}
        };

        /// <summary>
        /// The modeAttributesCollections argument is not read. The mode attributes must include the
        /// center frequency, reference level in dBm and both enable tags, since each is looked up
        /// by tag.
        /// </summary>
        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> modeAttributesCollections, IMarkerCollection modeMarkerCollection)
        {
            return new List<ITrace>()
            {
                TraceFactory.CreateAcpTrace(
                    spectrumAttribute: CreateSpectrumAttribute(),
                    absolutePowerAttribute: CreateAbsolutePowerAttribute(),
                    centerFrequencyAttribute: AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.CenterFrequency.ToString()),
                    referenceLevelAttribute: AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.ReferenceLevelInDbmUnit.ToString()),
                    referenceLevelHeadroomAttribute: CreateAttributeDeterminingTraceAvailability(modeAttributes),
                    advanceToSignalAutostartAttribute: false,
                    markerCollection: modeMarkerCollection,
                    xAttributeInformationIndex: -1,
                    traceLabel: _traceLabel,
                    traceColorAttributeName: ConfigurationLexicon.ACPTrace)
            };
        }

        /// <summary>
        /// Returns the measurement-enabled attribute first and the all-traces-enabled attribute
        /// second. The pair is passed as referenceLevelHeadroomAttribute.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributeDeterminingTraceAvailability(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return new List<IDriverAttribute>()
            {
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementEnabledTag),
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementTraceEnabledTag)
            };
        }

        /// <summary>
        /// The spectrum is read through FetchAcpSpectrum, using ID 0 and an empty folder name.
        /// </summary>
        private static IDriverAttribute CreateSpectrumAttribute()
        {
            return AttributeFactory.CreateFloatSpectrumAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 0,
                selectorString: _selectorString,
                addToSessionInformation: true,
                description: "ACP Trace",
                attributeTag: AttributeTag.ACP_Trace_SpectrumTrace.ToString(),
                folderName: string.Empty,
                stateChecker: new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag),
                fetchMethod: StaticModeOperations.FetchAcpSpectrum,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelMilliWatts));
        }

        /// <summary>
        /// Unlike the spectrum attribute, this array attribute also takes a
        /// SingleElementSelectorStringsBuilder wrapping the same selector, and reads through
        /// FetchAbsolutePowerTrace.
        /// </summary>
        private static IDriverAttribute CreateAbsolutePowerAttribute()
        {
            return AttributeFactory.CreateFloatSpectrumArrayAttribute(
                driverAttributeAccess: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.Separate,
                attributeID: 0,
                selectorString: _selectorString,
                addToSessionInformation: true,
                description: "ACP Absolute Power Trace",
                attributeTag: AttributeTag.ACP_Trace_AbsolutePowerTrace.ToString(),
                folderName: string.Empty,
                stateChecker: new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag),
                selectorStringsBuilder: new SingleElementSelectorStringsBuilder(_selectorString),
                fetchMethod: StaticModeOperations.FetchAbsolutePowerTrace,
                unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelMilliWatts));
        }
    }
}
