// Stand-in for the host application's framework: MEF contracts of modes and measurements
// (see README).

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;

namespace NationalInstruments.InstrumentFramework.RFmx.Mode
{
    /// <summary>
    /// A mode (personality) of the host: its settings, panels, measurements and operations.
    /// </summary>
    public interface IModeFactory
    {
        IDictionary<string, int> MeasurementEnabledAttributeIdentifiersByName { get; }

        bool IsCaptureRawIQDataSupported { get; }

        bool IsImportGenerationConfigurationFileSupported { get; }

        bool IsForceAllTracesEnabledSupported { get; }

        RFmxAttributeInfo SelectedPortAttributeInfo { get; }

        RFmxAttributeInfo DeembeddingFilePathAttributeInfo { get; }

        RFmxEnumAttributeInfo LimitedConfigurationChangeAttributeInfo { get; }

        IModeOperations CreateModeOperations();

        IEnumerable<IDriverAttribute> CreateModeAttributes(AttributeCreationInfo attributeCreationInfo);

        IEnumerable<IRepeatedAttributesCollection> CreateModeRepeatedAttributesCollections(IEnumerable<IDriverAttribute> modeAttributes);

        IModeSettingsPanel CreateSettingsPanel();

        IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault(IDictionary<string, IDriverAttribute> modeAttributesByTag, IDictionary<string, IRepeatedAttributesCollection> modeRepeatedAttributesCollectionsByIndexTag);

        IEnumerable<IDriverAttribute> GetAttributesThatNeedToBeQueriedInErroredState(IDictionary<string, IDriverAttribute> modeAttributesByTag, IEnumerable<IDriverAttribute> attributes);

        IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        IMarkerCollection CreateModeMarkerCollection();

        IEnumerable<IMeasurement> CreateMeasurements(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo);

        IEnumerable<string> GetSupportedMeasurements();
    }

    /// <summary>
    /// MEF metadata of an exported mode factory (see ExportModeFactoryAttribute).
    /// </summary>
    public interface IModeFactoryInformation
    {
        string ModeName { get; }

        RFmxInstrMXPersonalities Personality { get; }

        string DisplayName { get; }

        string ShortName { get; }

        string PackageName { get; }

        string RegistryLocation { get; }

        string ApplicationName { get; }

        double Weight { get; }

        bool IsEnabled { get; }
    }

    public interface IMeasurementFactory
    {
        string MeasurementName { get; }

        int MeasurementEnabledAttributeIdentifier { get; }

        IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo);
    }

    /// <summary>
    /// MEF metadata of an exported measurement factory (see ExportMeasurementFactoryAttribute).
    /// </summary>
    public interface IMeasurementFactoryInformation
    {
        string MeasurementName { get; }

        string ModeName { get; }
    }

    /// <summary>
    /// Exports a class as IModeFactory with IModeFactoryInformation metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportModeFactoryAttribute : ExportAttribute
    {
        public ExportModeFactoryAttribute(string modeName, RFmxInstrMXPersonalities personality, string displayName, string shortName, string packageName, string registryLocation, string applicationName, double weight, bool isEnabled)
            : base(typeof(IModeFactory))
        {
            ModeName = modeName;
            Personality = personality;
            DisplayName = displayName;
            ShortName = shortName;
            PackageName = packageName;
            RegistryLocation = registryLocation;
            ApplicationName = applicationName;
            Weight = weight;
            IsEnabled = isEnabled;
        }

        public string ModeName { get; }

        public RFmxInstrMXPersonalities Personality { get; }

        public string DisplayName { get; }

        public string ShortName { get; }

        public string PackageName { get; }

        public string RegistryLocation { get; }

        public string ApplicationName { get; }

        public double Weight { get; }

        public bool IsEnabled { get; }
    }

    /// <summary>
    /// Exports a class as IMeasurementFactory with IMeasurementFactoryInformation metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportMeasurementFactoryAttribute : ExportAttribute
    {
        public ExportMeasurementFactoryAttribute(string measurementName, string modeName)
            : base(typeof(IMeasurementFactory))
        {
            MeasurementName = measurementName;
            ModeName = modeName;
        }

        public string MeasurementName { get; }

        public string ModeName { get; }
    }
}
