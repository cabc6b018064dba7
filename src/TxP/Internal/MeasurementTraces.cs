/*
 * Builds the single transmit-power trace for a mode. It is an analog power trace whose waveform
 * attribute fetches data through StaticModeOperations.FetchTxPAnalogWaveform and whose
 * reference-level and availability attributes are looked up by tag among the mode's attributes.
 * The trace shares the mode's marker collection. The measurement-enabled and all-traces-enabled
 * tags drive both the waveform's visibility checker and the availability list, so both depend on
 * the same pair of attributes.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TxP.Internal
{
    internal sealed class MeasurementTraces
    {
        private static readonly string _measurementTraceEnabledTag = AttributeTag.TXP_AllTracesEnabled.ToString();
        private static readonly string _measurementEnabledTag = AttributeTag.TXP_MeasurementEnabled.ToString();

        /// <summary>
        /// Expects modeAttributes to hold the dBm reference-level attribute and both enabling
        /// attributes, since each is found by tag through AttributeUtility. The trace is created
        /// with isVisible false and uses the mode's marker collection rather than one of its own.
        /// </summary>
        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection modeMarkerCollection)
        {
            return new List<ITrace>()
            {
                TraceFactory.CreateAnalogPowerTrace(
                        analogWaveformAttribute: CreateAnalogWaveformAttribute(),
                        referenceLevelAttribute: AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.ReferenceLevelInDbmUnit.ToString()),
                        attributesDeterminingTraceAvailability: CreateAttributesDeterminingTraceAvailability(modeAttributes),
                        isVisible: false,
                        markerCollection: modeMarkerCollection,
                        xIncrementTimeAttributeValue: -1,
                        traceLabel: Strings.TraceLabel,
                        traceTypeTag: Strings.TXP,
                        administrativeID: ConfigurationLexicon.TXPTrace
                    )
            };
        }

        /// <summary>
        /// The waveform is read-only, Multirecord and selected by BTSignal 0 and BTResult 0. Its y
        /// values are in dBm and its x values in seconds, and it has administrative ID 0 and an
        /// empty folder.
        /// </summary>
        private static IDriverAttribute CreateAnalogWaveformAttribute()
        {
            return AttributeFactory.CreateFloatWaveformAttribute(
                    accessMode: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.Multirecord,
                    administrativeID: 0,
                    instrumentSelectorIDs: new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 }, },
                    isLoggable: true,
                    name: "TxP Trace",
                    tag: AttributeTag.TXP_Trace_AnalogWaveformTrace.ToString(),
                    folder: string.Empty,
                    visibility: new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag),
                    fetchAnalogWaveformDelegate: new AttributeFactory.FetchAnalogWaveformDelegate(StaticModeOperations.FetchTxPAnalogWaveform),
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Dbm),
                    xUnit: Units.Seconds);
        }

        /// <summary>
        /// Returns the two enabling attributes in a fixed order, measurement enabled first and then
        /// all traces enabled. These are the same tags the waveform's MeasurementTraceStateChecker
        /// is given.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingTraceAvailability(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return new List<IDriverAttribute>()
            {
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementEnabledTag),
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementTraceEnabledTag)
            };
        }
    }
}
