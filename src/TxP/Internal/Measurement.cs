/*
 * Describes the transmit power measurement to the framework: its names, settings panel, enabling
 * attribute, primary result and traces. CreateAttributes, CreateResults and CreateTraces build
 * their objects through the TxP helper classes and cache the pieces this class later exposes.
 * MeasurementEnabledAttribute, PrimaryResultsAttributes and DefaultVisibleTraces therefore return
 * null until the matching Create call has run. Attributes are located by the tag strings held in
 * fields, so those tags must match what MeasurementAttributes and MeasurementResults create.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TxP.Internal
{
    internal sealed class Measurement : BaseMeasurement
    {
        /// <summary>
        /// Tag used by CreateAttributes to find the enabled switch among the attributes
        /// MeasurementAttributes creates.
        /// </summary>
        private readonly string _measurementEnabledTag = AttributeTag.TXP_MeasurementEnabled.ToString();
        /// <summary>
        /// Only the average power mean is primary. Adding a tag here adds a primary result, but
        /// only if MeasurementResults creates an attribute with that tag.
        /// </summary>
        private readonly IEnumerable<string> _primaryResultsTags = new List<string> { AttributeTag.TXP_Results_AveragePowerMean.ToString() };
        private readonly IMeasurementSettingsPanel _settingsPanel;
        private IDriverAttribute _measurementEnabledAttribute;
        private IEnumerable<IDriverAttribute> _primaryResultsAttributes;
        private IEnumerable<ITrace> _defaultVisibleTraces;

        /// <summary>
        /// Returned as enum names by GetDataCaptureConfigurationAttributesTag. All three tags also
        /// appear in MeasurementAttributes.
        /// </summary>
        private static readonly AttributeTag[] _attributesForDataCaptureConfiguration =
        {
            AttributeTag.TXP_Averaging_Enabled,
            AttributeTag.TXP_Averaging_Count,
            AttributeTag.TXP_BurstSynchronizationType,
        };

        public Measurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
            : base(modeAttributes, modeMarkerCollection, attributeCreationInfo)
        {
            _settingsPanel = new SettingsPanel();
        }

        public static string MeasurementName
        {
            get { return Strings.TransmitPower; }
        }

        /// <summary>
        /// The same identifier is passed as the enabled attribute's id in MeasurementAttributes and
        /// reported by MeasurementFactory, so changing it here changes all three.
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier
        {
            get { return 11538432; }
        }

        public override string Name
        {
            get { return MeasurementName; }
        }

        public override string ShortName
        {
            get { return Strings.TXP; }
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
            get { return _primaryResultsAttributes; }
        }

        /// <summary>
        /// Each call builds a fresh attribute list and repoints _measurementEnabledAttribute at the
        /// enabled attribute of that new list.
        /// </summary>
        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            var measurementAttributes = MeasurementAttributes.CreateMeasurementAttributes();
            _measurementEnabledAttribute = AttributeUtility.GetAttributeFromTag(measurementAttributes, _measurementEnabledTag);
            return measurementAttributes;
        }

        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            return _attributesForDataCaptureConfiguration.Select(x => x.ToString());
        }

        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            var measurementResults = MeasurementResults.CreateMeasurementResults();
            // ToArray performs the tag lookups once, here, rather than on every enumeration of
            // PrimaryResultsAttributes, and ties the cached attributes to this set of results.
            _primaryResultsAttributes = _primaryResultsTags.Select(resultsTag => AttributeUtility.GetAttributeFromTag(measurementResults, resultsTag)).ToArray();
            return measurementResults;
        }

        /// <summary>
        /// This measurement has no repeated settings collections, though its results do have
        /// collections.
        /// </summary>
        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo)
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            return MeasurementResultsCollections.CreateResultsCollections();
        }

        /// <summary>
        /// Every created trace is cached as visible by default, not a subset.
        /// </summary>
        public override IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
        {
            var traces = MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);
            _defaultVisibleTraces = traces;
            return traces;
        }
    }
}
