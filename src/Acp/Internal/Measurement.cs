/*
 * Connects the Bluetooth ACP (adjacent channel power) measurement to the base measurement
 * framework. It does this by delegating the creation of attributes, results, result collections
 * and traces to static factory classes. It then keeps references to a few items picked out of what
 * those factories return. The enabled attribute, the primary results and the default visible
 * traces are stored only when CreateAttributes, CreateResults and CreateTraces run, so the
 * matching properties return null before those calls. The settings panel is built once, in the
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Acp.Internal
{
    internal sealed class Measurement : BaseMeasurement
    {
        /// <summary>
        /// Created once per measurement, so SettingsPanel returns the same instance on every read.
        /// </summary>
        private readonly IMeasurementSettingsPanel _settingsPanel;
        /// <summary>
        /// Set by CreateAttributes; MeasurementEnabledAttribute is null until that method has run.
        /// </summary>
        private IDriverAttribute _measurementEnabledAttribute;
        private IEnumerable<ITrace> _defaultVisibleTraces;
        /// <summary>
        /// Set by CreateResults, holding one looked-up result for each entry of
        /// _primaryResultsTags, in the same order.
        /// </summary>
        private IEnumerable<IDriverAttribute> _primaryResults;
        /// <summary>
        /// Matched as strings against the tags given in MeasurementResults, so each entry must
        /// equal a tag string used there.
        /// </summary>
        private readonly IEnumerable<string> _primaryResultsTags = new List<string>
        {
            AttributeTag.ACP_Results_ReferenceChannelPower.ToString()
        };

        private readonly string _measurementEnabledTag = AttributeTag.ACP_MeasurementEnabled.ToString();

        public Measurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
            : base(modeAttributes, modeMarkerCollection, attributeCreationInfo)
        {
            _settingsPanel = new SettingsPanel();
        }

        public static string MeasurementName => NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.AdjacentChannelPower;

        /// <summary>
        /// MeasurementAttributes passes this as the enabled attribute's identifier, so the value is
        /// defined in one place for both classes.
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier => 11554816; // ACP_MeasurementEnabled

        public override string Name => MeasurementName;

        public override string ShortName => NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.ACP;

        public override bool SupportsCompositeMeasurement => true;

        public override IDriverAttribute MeasurementEnabledAttribute => _measurementEnabledAttribute;

        public override IMeasurementSettingsPanel SettingsPanel => _settingsPanel;

        public override IEnumerable<ITrace> DefaultVisibleTraces => _defaultVisibleTraces;

        public override IEnumerable<IDriverAttribute> PrimaryResultsAttributes => _primaryResults;

        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            var attributes = MeasurementAttributes.CreateMeasurementAttributes();
            // Finds the enabled attribute by tag string rather than by list position, so the order
            // in which MeasurementAttributes adds attributes does not matter here.
            _measurementEnabledAttribute = AttributeUtility.GetAttributeFromTag(attributes, _measurementEnabledTag);
            return attributes;
        }

        /// <summary>
        /// Converts each enum tag with ToString, giving the strings "ACP_Averaging_Enabled" and
        /// "ACP_Averaging_Count", which match the tag strings MeasurementAttributes assigns to the
        /// averaging attributes.
        /// </summary>
        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag() => _attributesForDataCaptureConfiguration.Select(x => x.ToString());

        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            var results = MeasurementResults.CreateMeasurementResults();
            // ToArray runs the tag lookups now, against this call's results list, instead of
            // lazily on each enumeration of PrimaryResultsAttributes.
            _primaryResults = _primaryResultsTags.Select(resultsTag => AttributeUtility.GetAttributeFromTag(results, resultsTag)).ToArray();

            return results;
        }

        /// <summary>
        /// No repeated attribute collections are defined for ACP, so an empty sequence is returned.
        /// </summary>
        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo) => Enumerable.Empty<IRepeatedAttributesCollection>();

        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections() => MeasurementResultsCollections.CreateResultsCollections();

        public override IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
        {
            var traces = MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);
            // Every created trace is treated as visible by default; the same sequence is stored
            // and returned.
            _defaultVisibleTraces = traces;
            return traces;
        }

        // Properties for the attributes which requires re-configure
        private static readonly AttributeTag[] _attributesForDataCaptureConfiguration =
            {
                AttributeTag.ACP_Averaging_Enabled,
                AttributeTag.ACP_Averaging_Count
            };
    }
}
