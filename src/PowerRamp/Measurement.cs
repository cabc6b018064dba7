using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using NationalInstruments.InstrumentFramework.RFmx.BT.PowerRamp.Internal;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.PowerRamp
{
    /// <summary>
    /// BT PowerRamp Measurement class implementation.
    /// </summary>
    internal sealed class Measurement : BaseMeasurement
    {
        /// <summary>
        /// Attributes exposed in the measurement data capture configuration.
        /// This order is maintained as is here.
        /// </summary>
        private static readonly AttributeTag[] _attributesForDataCaptureConfiguration =
        {
            AttributeTag.PowerRamp_Averaging_Enabled,
            AttributeTag.PowerRamp_Averaging_Count
        };

        /// <summary>
        /// The settings panel
        /// </summary>
        private readonly IMeasurementSettingsPanel _settingsPanel;
        
        /// <summary>
        /// This stays null until CreateAttributes runs, so MeasurementEnabledAttribute returns null
        /// before that call.
        /// </summary>
        private IDriverAttribute _measurementEnabledAttribute;

        /// <summary>
        /// The tag of the measurement enabled attribute.
        /// </summary>
        private readonly string _measurementEnabledTag = AttributeTag.PowerRamp_MeasurementEnabled.ToString();

        /// <summary>
        /// The default visible traces collection
        /// </summary>
        private readonly IEnumerable<ITrace> _defaultVisibleTraces = Enumerable.Empty<ITrace>();

        /// <summary>
        /// The primary results list
        /// </summary>
        private readonly IEnumerable<IDriverAttribute> _primaryResults = Enumerable.Empty<IDriverAttribute>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Measurement"/> class.
        /// </summary>
        public Measurement(
            IEnumerable<IDriverAttribute> modeAttributes,
            IMarkerCollection modeMarkerCollection,
            AttributeCreationInfo attributeCreationInfo)
            : base(modeAttributes, modeMarkerCollection, attributeCreationInfo)
        {
            // The fully qualified name picks the PowerRamp panel, because another SettingsPanel
            // type exists in the TwentydBBandwidth namespace.
            _settingsPanel = new NationalInstruments.InstrumentFramework.RFmx.BT.PowerRamp.Internal.SettingsPanel();
        }

        /// <summary>
        /// Gets the measurement name.
        /// </summary>
        /// <value>
        /// The name of the measurement.
        /// </value>
        public static string MeasurementName => Resources.Strings.PowerRamp;

        /// <summary>
        /// Gets the measurement enabled attribute identifier
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier => 11591680;

        /// <summary>
        /// Gets the displayed name of this measurement.
        /// </summary>
        public override string Name => MeasurementName;

        /// <summary>
        /// Gets the displayed short name of this measurement.
        /// </summary>
        public override string ShortName => Name;

        /// <summary>
        /// Gets the value indicating whether this measurement supports use in composite measurements.
        /// </summary>
        public override bool SupportsCompositeMeasurement => true;

        /// <summary>
        /// Gets the measurement enabled attribute, which is an attribute named "&lt;MeasurementName&gt;Enabled".
        /// </summary>
        /// <value>
        /// The measurement enabled attribute.
        /// </value>
        public override IDriverAttribute MeasurementEnabledAttribute => _measurementEnabledAttribute;


        /// <summary>
        /// Gets the settings panel.
        /// </summary>
        /// <value>
        /// The multiple measurements settings panel.
        /// </value>
        public override IMeasurementSettingsPanel SettingsPanel => _settingsPanel;

        /// <summary>
        /// Gets the default visible traces.
        /// </summary>
        /// <value>
        /// The default visible traces.
        /// </value>
        public override IEnumerable<ITrace> DefaultVisibleTraces => _defaultVisibleTraces;

        /// <summary>
        /// Gets when results are available, this method returns a list of user-visible results that represent
        /// the result of this measurement operation.
        /// </summary>
        /// <value>
        /// The primary results attributes.
        /// </value>
        public override IEnumerable<IDriverAttribute> PrimaryResultsAttributes => _primaryResults;

        /// <summary>
        /// Creates the IDriverAttributes for this measurement.
        /// </summary>
        /// <returns>
        /// The attributes.
        /// </returns>
        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            // A new attribute list is built on every call. The cached enabled attribute always
            // refers to the most recent list.
            IEnumerable<IDriverAttribute> measurementAttributes = MeasurementAttributes.CreateMeasurementAttributes();
            // The tag must match the one MeasurementAttributes uses for its boolean attribute. If
            // it does not, the lookup finds nothing to cache.
            _measurementEnabledAttribute = measurementAttributes.GetAttributeFromTag(_measurementEnabledTag);
            // The same list is returned so that callers and _measurementEnabledAttribute share the
            // same instance.
            return measurementAttributes;
        }

        /// <summary>
        /// Gets the measurement attributes to include/exclude from DataCaptureConfiguration.
        /// </summary>
        /// <returns>
        /// The attributes tag.
        /// </returns>
        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            // Only averaging enable and count are listed, in the order of the array. Burst
            // synchronization type is not included.
            return _attributesForDataCaptureConfiguration.Select(x => x.ToString());
        }

        /// <summary>
        /// Creates the results.
        /// </summary>
        /// <returns>
        /// The Created Attributes
        /// </returns>
        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            // This returns the three mean results: rise time, fall time and 40 dB fall time.
            return MeasurementResults.CreateMeasurementResults();
        }

        /// <summary>
        /// Creates the attribute collections.
        /// </summary>
        /// <param name="attributeCreationInfo">An instance with miscellaneous information for attribute creation.</param>
        /// <returns>
        /// The Created Attributes Collections
        /// </returns>
        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo)
        {
            // The measurement has no repeated attribute collections, so there is nothing to pass
            // to the settings panel's collection dictionary.
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        /// <summary>
        /// Creates the result collections.
        /// </summary>
        /// <returns>
        /// The Created Attributes Collections
        /// </returns>
        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            // There are no result collections either, so CreateTraces receives an empty sequence.
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        /// <summary>
        /// Creates the traces.
        /// </summary>
        /// <param name="modeAttributes">The mode attributes.</param>
        /// <param name="measurementResultCollections">The measurement result collections</param>
        /// <param name="markerCollection">The marker collection.</param>
        /// <returns>
        /// The Created Traces
        /// </returns>
        public override IEnumerable<ITrace> CreateTraces(
            IEnumerable<IDriverAttribute> modeAttributes,
            IEnumerable<IRepeatedAttributesCollection> measurementResultCollections,
            IMarkerCollection markerCollection)
        {
            // No traces are produced, which matches the empty DefaultVisibleTraces.
            return Enumerable.Empty<ITrace>();
        }
    }
}
