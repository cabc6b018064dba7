/*
 * Plugs the Bluetooth mode into the instrument framework through MEF. The export attribute
 * registers this factory, and the imported measurement factories are filtered down to those whose
 * metadata names the "BT" mode. Every measurement-related member works from that filtered set.
 * Attribute, settings panel, operations and marker creation are handed off to internal classes,
 * while the fixed capability flags and attribute infos describe what this mode supports.
 */
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// The package name, registry location and weight come from the private constants below, which
  /// must stay compile-time constants to be usable as attribute arguments.
  /// </summary>
  [ExportModeFactory("BT", RFmxInstrMXPersonalities.RFmxBT, "Bluetooth®", "BT", PackageNameForBT, RegistryLocationForBTCRuntime, "NationalInstruments.InstrumentFramework.RFSigAn", Weight, true)]
  public sealed class ModeFactory
    : IModeFactory
  {
    #region Private Constants
    /// <summary>
    /// Arguments of the ExportModeFactory attribute above.
    /// </summary>
    private const string RegistryLocationForBTCRuntime = @"RFmx\BT\C Runtime Support";
    private const string PackageNameForBT = "ni-rfmx-bluetooth-c-runtime";
    private const double Weight = 100.0;
    #endregion

    #region Private Members
    /// <summary>
    /// Built on the first read of MeasurementEnabledAttributeIdentifiersByName and never rebuilt,
    /// so it reflects only the factories present at that moment.
    /// </summary>
    private Dictionary<string, int> _measurementEnabledAttributeIdentifiersByName;
    #endregion

    #region IModeFactory Members
    /// <summary>
    /// Gets or sets the measurements exported for this mode.
    /// </summary>
    [ImportMany]
    public IEnumerable<Lazy<IMeasurementFactory, IMeasurementFactoryInformation>> MeasurementFactories
    {
      // Filled by MEF composition through ImportMany, and every measurement member enumerates it,
      // so composition must have run before any of them is called.
      get;
      set;
    }

    /// <summary>
    /// Gets the collection of measurements exported for this mode along with their corresponding enable attribute identifiers as value.
    /// </summary>
    public IDictionary<string, int> MeasurementEnabledAttributeIdentifiersByName
    {
      get
      {
        if (_measurementEnabledAttributeIdentifiersByName == null)
        {
          _measurementEnabledAttributeIdentifiersByName = new Dictionary<string, int>();
          // Keys are measurement names, and Dictionary.Add throws if two BT factories report the
          // same name, so names must be unique within the mode.
          GetSupportedMeasurementFactories().ForEach(factory => _measurementEnabledAttributeIdentifiersByName.Add(factory.Value.MeasurementName, factory.Value.MeasurementEnabledAttributeIdentifier));
        }

        return _measurementEnabledAttributeIdentifiersByName;
      }
    }

    /// <inheritdoc />
    public bool IsCaptureRawIQDataSupported
    {
      get { return true; }
    }

    /// <inheritdoc />
    public bool IsImportGenerationConfigurationFileSupported
    {
      get { return false; }
    }

    /// <inheritdoc />
    public bool IsForceAllTracesEnabledSupported
    {
      get { return true; }
    }

    /// <inheritdoc />
    public RFmxAttributeInfo SelectedPortAttributeInfo
    {
      get
      {
        // Each read builds a new info object that pairs the BT signal name and the selected-port
        // tag with the fixed identifier given here.
        return new RFmxAttributeInfo(11538429, "BTSignal", AttributeTag.SelectedPort.ToString());
      }
    }

    /// <inheritdoc />
    public RFmxAttributeInfo DeembeddingFilePathAttributeInfo
    {
      get { return new RFmxAttributeInfo("BTSignal", AttributeTag.DeembeddingFilePath.ToString()); }
    }

    /// <inheritdoc />
    public RFmxEnumAttributeInfo LimitedConfigurationChangeAttributeInfo
    {
      get
      {
        // Uses the framework's default supported enum value pairs for the limited configuration
        // change attribute.
        return new RFmxEnumAttributeInfo(11587584, "BTSignal", LimitedConfigurationChangeAttribute.LimitedConfigurationChangeAttributeTag, Constants.DefaultLimitedConfigurationChangeAttributeSupportedEnumValuePairs);
      }
    }

    /// <inheritdoc/>
    public IModeOperations CreateModeOperations()
    {
      // The operations object is built from the same values that
      // LimitedConfigurationChangeAttributeInfo exposes, so both describe one attribute.
      return new Internal.ModeOperations(LimitedConfigurationChangeAttributeInfo);
    }

    /// <inheritdoc/>
    public IEnumerable<IDriverAttribute> CreateModeAttributes(AttributeCreationInfo attributeCreationInfo)
    {
      return Internal.ModeAttributes.CreateModeAttributes(attributeCreationInfo);
    }

    /// <inheritdoc/>
    public IEnumerable<IRepeatedAttributesCollection> CreateModeRepeatedAttributesCollections(IEnumerable<IDriverAttribute> modeAttributes)
    {
      // This mode contributes no repeated attribute collections, which is why
      // GetAttributesThatOverrideDriverDefault does not pass that argument on.
      return Enumerable.Empty<IRepeatedAttributesCollection>();
    }

    /// <inheritdoc/>
    public IModeSettingsPanel CreateSettingsPanel()
    {
      return new Internal.ModeSettingsPanel(SelectedPortAttributeInfo, DeembeddingFilePathAttributeInfo);
    }

    /// <inheritdoc/>
    public IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault(IDictionary<string, IDriverAttribute> modeAttributesByTag, IDictionary<string, IRepeatedAttributesCollection> modeRepeatedAttributesCollectionsByIndexTag)
    {
      return Internal.ModeAttributes.GetAttributesThatOverrideDriverDefault(modeAttributesByTag);
    }

    /// <inheritdoc/>
    public IEnumerable<IDriverAttribute> GetAttributesThatNeedToBeQueriedInErroredState(IDictionary<string, IDriverAttribute> modeAttributesByTag, IEnumerable<IDriverAttribute> attributes)
    {
      return Internal.ModeAttributes.GetAttributesThatNeedToBeQueriedInErroredState(modeAttributesByTag, attributes);
    }

    /// <inheritdoc/>
    public IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
    {
      return Internal.ModeAttributes.GetDataCaptureConfigurationAttributesTag();
    }

    /// <inheritdoc/>
    public IMarkerCollection CreateModeMarkerCollection()
    {
      return Internal.ModeMarkerCollection.CreateModeMarkerCollection();
    }

    /// <inheritdoc/>
    public IEnumerable<IMeasurement> CreateMeasurements(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
    {
      var measurements = new List<IMeasurement>();
      // Creates one new measurement per BT factory, in the factories' enumeration order, and each
      // call creates fresh measurements.
      foreach (var factory in GetSupportedMeasurementFactories())
      {
        measurements.Add(factory.Value.CreateMeasurement(modeAttributes, modeMarkerCollection, attributeCreationInfo));
      }

      return measurements;
    }

    /// <inheritdoc />
    public IEnumerable<string> GetSupportedMeasurements()
    {
      var measurements = new List<string>();
      GetSupportedMeasurementFactories().ForEach(factory => measurements.Add(factory.Value.MeasurementName));

      return measurements;
    }

    private IEnumerable<Lazy<IMeasurementFactory, IMeasurementFactoryInformation>> GetSupportedMeasurementFactories()
    {
      // Equals here is an ordinal, case-sensitive comparison, so metadata reading "bt" would be
      // left out.
      return MeasurementFactories.Where(factory => factory.Metadata.ModeName.Equals("BT"));
    }
    #endregion
  }
}
