/*
 * Implements the 20dB bandwidth measurement by handing its parts to helper classes:
 * MeasurementAttributes builds the configuration settings, MeasurementResults the four result
 * values and MeasurementTraces the single spectrum trace, while SettingsPanel supplies the panel.
 * The measurement keeps two references from those calls: the enabled attribute, picked out when
 * CreateAttributes runs, and the trace list, stored when CreateTraces runs. So CreateAttributes
 * must be called before MeasurementEnabledAttribute is read, and CreateTraces before
 * DefaultVisibleTraces, or both return null. It has no attribute or result collections and no
 * primary results.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.BT.Resources;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TwentydBBandwidth.Internal
{
    /// <summary>
    /// 20dB bandwidth measurement. It configures averaging, reports the bandwidth, the peak power
    /// and the low and high frequency, and exposes one spectrum trace.
    /// </summary>
    internal sealed class Measurement : BaseMeasurement
    {
        #region Constants

        private readonly IMeasurementSettingsPanel _settingsPanel;

        private IDriverAttribute _measurementEnabledAttribute;

        private IEnumerable<ITrace> _defaultVisibleTraces;

        /// <summary>
        /// Used to find the enabled attribute in the list CreateAttributes builds;
        /// MeasurementAttributes gives that attribute the same tag.
        /// </summary>
        private readonly string _measurementEnabledTag = AttributeTag.TwentydBBandwidth_MeasurementEnabled.ToString();

        /// <summary>
        /// The two averaging settings whose tags GetDataCaptureConfigurationAttributesTag reports.
        /// </summary>
        private static readonly AttributeTag[] _attributesForDataCaptureConfiguration =
        new AttributeTag[]
        {
            AttributeTag.TwentydBBandwidth_Averaging_Enabled,
            AttributeTag.TwentydBBandwidth_Averaging_Count
        };

        #endregion

        public Measurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo) :
            base(modeAttributes, modeMarkerCollection, attributeCreationInfo)
        {
            _settingsPanel = new SettingsPanel();
        }

        public static string MeasurementName
        {
            get { return Strings.TwentyDBBandwidth; }
        }

        /// <summary>
        /// MeasurementAttributes passes this number as the enabled attribute's identifier.
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier
        {
            get { return 11542528; }
        }

        public override string Name
        {
            get { return MeasurementName; }
        }

        public override string ShortName
        {
            get { return MeasurementName; }
        }

        public override bool SupportsCompositeMeasurement
        {
            get { return true; }
        }

        public override IDriverAttribute MeasurementEnabledAttribute
        {
            get { return _measurementEnabledAttribute; }
        }

        public override IMeasurementSettingsPanel SettingsPanel
        {
            get { return _settingsPanel; }
        }

        public override IEnumerable<ITrace> DefaultVisibleTraces
        {
            get { return _defaultVisibleTraces; }
        }

        public override IEnumerable<IDriverAttribute> PrimaryResultsAttributes
        {
            get { return Enumerable.Empty<IDriverAttribute>(); }
        }

        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            IEnumerable<IDriverAttribute> attributes = MeasurementAttributes.CreateMeasurementAttributes();
            _measurementEnabledAttribute = attributes.GetAttributeFromTag(_measurementEnabledTag);

            return attributes;
        }

        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            // Deferred: the tag strings are produced each time the sequence is enumerated.
            return _attributesForDataCaptureConfiguration.Select(x => x.ToString());
        }

        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            // Each call builds new result attributes.
            return MeasurementResults.CreateMeasurementResults();
        }

        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo)
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public override IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
        {
            IEnumerable<ITrace> measurementTraces = MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);
            // Every trace created is also default visible; a later call replaces the stored list.
            _defaultVisibleTraces = measurementTraces;

            return measurementTraces;
        }

    }
}
