/*
 * Describes the modulation accuracy measurement to the base measurement framework: its names,
 * settings panel, attributes, results and traces. Attributes, results and traces come from sibling
 * factory classes. CreateAttributes caches the enabled attribute and CreateTraces caches the
 * default visible traces, so MeasurementEnabledAttribute and DefaultVisibleTraces return null
 * until those calls have run. No primary results and no repeated attribute or result collections
 * are exposed.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.ModAcc.Internal
{
    internal sealed class Measurement : BaseMeasurement
    {
        /// <summary>
        /// Built from the same enum member as the tag that MeasurementAttributes gives the enabled
        /// attribute, so the string lookup in CreateAttributes finds that attribute.
        /// </summary>
        private readonly string _measurementEnabledTag = AttributeTag.ModAcc_MeasurementEnabled.ToString();

        private readonly IMeasurementSettingsPanel _settingsPanel;
        private IDriverAttribute _measurementEnabledAttribute;
        private IEnumerable<ITrace> _defaultVisibleTraces;

        /// <summary>
        /// These are the tags of the two averaging attributes;
        /// GetDataCaptureConfigurationAttributesTag hands them to the framework as strings.
        /// </summary>
        private static readonly AttributeTag[] _attributesForDataCaptureConfiguration = new AttributeTag[]
        {
            AttributeTag.ModAcc_Averaging_Enabled,
            AttributeTag.ModAcc_Averaging_Count
        };


        public Measurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo) : base(modeAttributes, modeMarkerCollection, attributeCreationInfo)
        {
            _settingsPanel = new SettingsPanel();
        }

        public static string MeasurementName
        {
            get { return Strings.ModulationAccuracy; }
        }

        /// <summary>
        /// MeasurementAttributes passes this value as the enabled attribute's identifier, so both
        /// classes refer to the same attribute.
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier
        {
            get { return 0xb04000; }
        }

        public override string Name
        {
            get { return MeasurementName; }
        }

        public override string ShortName
        {
            get { return Strings.ModAcc; }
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
            get
            {
                return Enumerable.Empty<IDriverAttribute>();
            }
        }

        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            IEnumerable<IDriverAttribute> attributes = MeasurementAttributes.CreateMeasurementAttributes();
            // This looks up the enabled attribute in the list just created. Each call replaces the
            // cached attribute with the one from the newest list.
            _measurementEnabledAttribute = attributes.GetAttributeFromTag(_measurementEnabledTag);
            return attributes;
        }

        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            // Select is deferred, so the strings are built again each time the caller enumerates.
            // The two tags in the array yield two strings.
            return _attributesForDataCaptureConfiguration.Select(x => x.ToString());
        }

        public override IEnumerable<IDriverAttribute> CreateResults()
        {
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
            var traces = MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);
            // Take is deferred, so the cached sequence reads traces again each time it is
            // enumerated. It yields the first six traces, or all of them if there are fewer than
            // six.
            _defaultVisibleTraces = traces.Take(6);
            return traces;
        }
    }
}
