using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Strings = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TwentydBBandwidth.Internal
{
    /// <summary>
    /// Builds the single spectrum trace. It is placed using the mode's center frequency and its
    /// reference level in dBm.
    /// </summary>
    internal sealed class MeasurementTraces
    {
        private static readonly string _traceLabel = Strings.TraceLabel;
        private static readonly string _measurementTraceEnabledTag = AttributeTag.TwentydBBandwidth_AllTracesEnabled.ToString();
        private static readonly string _measurementEnabledTag = AttributeTag.TwentydBBandwidth_MeasurementEnabled.ToString();

        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection modeMarkerCollection)
        {
            // The mode attributes must contain the CenterFrequency and ReferenceLevelInDbmUnit
            // tags, because they are looked up here by name. The spectrum is laid out like the
            // frequency range one, so the same trace factory member builds it.
            return new List<ITrace>()
            {
             TraceFactory.CreateFrequencyRangeTrace(
             CreateSpectrumAttribute(),
             modeAttributes.GetAttributeFromTag(AttributeTag.CenterFrequency.ToString()),
             modeAttributes.GetAttributeFromTag(AttributeTag.ReferenceLevelInDbmUnit.ToString()),
             CreateAttributesDeterminingTraceAvailability(modeAttributes), _traceLabel, ConfigurationLexicon.TwentydBBandwidthTrace)
            };
        }

        /// <summary>
        /// The spectrum is in dBm and is fetched through
        /// StaticModeOperations.FetchTwentydBBandwidthSpectrum. Its state depends on both the
        /// measurement enabled tag and the all-traces tag.
        /// </summary>
        private static IDriverAttribute CreateSpectrumAttribute()
        {
            return AttributeFactory.CreateFloatSpectrumAttribute(
              AttributeAccess.Read, UpdateBehavior.CoerceOnSet, 0,
              new Dictionary<string, int>() { { "BTSignal", 0 }, { "BTResult", 0 } },
              true, "Spectrum Trace", AttributeTag.TwentydBBandwidth_Trace_SpectrumTrace.ToString(), string.Empty,
              new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag),
              new AttributeFactory.FetchSpectrumDelegate(StaticModeOperations.FetchTwentydBBandwidthSpectrum),
              new DefaultMetricUnitsChecker(Units.DecibelMilliwatts));
        }

        /// <summary>
        /// The trace is available only when these two attributes allow it. The order matches the
        /// tags given to the spectrum's state checker.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingTraceAvailability(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return new List<IDriverAttribute>()
            {
              modeAttributes.GetAttributeFromTag(_measurementEnabledTag),
              modeAttributes.GetAttributeFromTag(_measurementTraceEnabledTag)
            };
        }
    }
}
