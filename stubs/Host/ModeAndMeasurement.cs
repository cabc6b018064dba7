// Stand-in for the host application's framework: mode operations, measurements, results and
// the mode's shared definitions (see README).

using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// The operations the host runs on a mode's signal through the driver.
    /// </summary>
    public interface IModeOperations : IDisposable
    {
        string ActiveSignalName { get; }

        string CurrentResultName { get; }

        Result CurrentResult { get; }

        RFmxInstrMXPersonalities PersonalityID { get; }

        bool CachedResultAvailable { get; }

        RFmxAttributeInfo LimitedConfigurationChangeAttributeInfo { get; }

        void Initialize(string signalName, RFmxInstrMX instrSession);

        void InitializeForMonitorMode(string signalName, Result result, RFmxInstrMX instrSession);

        void ChangeSignalConfigurationName(string newSignalName, RFmxInstrMX instrSession);

        void ChangeResult(Result newResult);

        IEnumerable<Result> GetAllResults();

        int AbortMeasurements(string selectorString);

        int Commit(string selectorString);

        int GetSelectorString(IDictionary<string, int> selectorStringDictionary, out string value, SelectorStringActionBuilder selectorStringActionBuilder = null);

        void GetSnapshotStringSpecifiers(IDictionary<string, int> selectorStringDictionary, ref string selectorString);

        int Initiate();

        void AnalyzeIQWaveform(ComplexWaveform<ComplexSingle> waveform);

        void AnalyzeSpectrumWaveform(Spectrum<float> spectrum);

        int WaitForMeasurementComplete(double timeout, IInstrumentNotificationCollection notificationCollection);

        int ConfigureFrequencyStartStop(string selectorString, double startFrequency, double stopFrequency);

        int EnableDefaultMeasurement();

        int ResetAttribute(string selectorString, int identifier);

        int ImportGenerationConfiguration(string filePath);

        bool IsMeasurementDone();

        void AutoLevel(double measurementInterval, double measurementBandwidth);

        void GetSelectedPorts(out string selectedPorts);

        void SendSoftwareEdgeTrigger();
    }

    /// <summary>
    /// Notifications the host collects while it waits for a measurement.
    /// </summary>
    public interface IInstrumentNotificationCollection
    {
    }

    /// <summary>
    /// What the host knows of the device.
    /// </summary>
    public interface IDeviceCapabilities
    {
    }

    /// <summary>
    /// Information the host hands in when attributes are created.
    /// </summary>
    public sealed class AttributeCreationInfo
    {
    }

    /// <summary>
    /// The markers of a mode's traces.
    /// </summary>
    public interface IMarkerCollection
    {
    }

    public static class MarkerCollectionFactory
    {
        public static IMarkerCollection CreateDefaultMarkerCollection()
        {
            return new DefaultMarkerCollection();
        }

        private sealed class DefaultMarkerCollection : IMarkerCollection
        {
        }
    }

    /// <summary>
    /// A measurement of a mode: its settings, results, result collections and traces.
    /// </summary>
    public interface IMeasurement
    {
        string Name { get; }

        string ShortName { get; }

        bool SupportsCompositeMeasurement { get; }

        IDriverAttribute MeasurementEnabledAttribute { get; }

        IMeasurementSettingsPanel SettingsPanel { get; }

        IEnumerable<ITrace> DefaultVisibleTraces { get; }

        IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        IEnumerable<IDriverAttribute> CreateAttributes();

        IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        IEnumerable<IDriverAttribute> CreateResults();

        IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo);

        IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);
    }

    public enum RflevelUnits
    {
        DBM,
        DBW,
        DBV,
        DBMV,
        DBUV,
        WATTS,
        VOLTS,
        VOLTS_SQUARED
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// Removes the items that match; returns how many were removed.
        /// </summary>
        public static int RemoveWhere<T>(this ICollection<T> items, Func<T, bool> predicate)
        {
            var itemsToRemove = items.Where(predicate).ToList();
            itemsToRemove.ForEach(item => items.Remove(item));
            return itemsToRemove.Count;
        }

        /// <summary>
        /// A sequence of the one item.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            return new[] { item };
        }
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Base of a measurement.
    /// </summary>
    public abstract class BaseMeasurement : IMeasurement
    {
        protected BaseMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
        {
        }

        public abstract string Name { get; }

        public abstract string ShortName { get; }

        public abstract bool SupportsCompositeMeasurement { get; }

        public abstract IDriverAttribute MeasurementEnabledAttribute { get; }

        public abstract IMeasurementSettingsPanel SettingsPanel { get; }

        public abstract IEnumerable<ITrace> DefaultVisibleTraces { get; }

        public abstract IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        public abstract IEnumerable<IDriverAttribute> CreateAttributes();

        public abstract IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        public abstract IEnumerable<IDriverAttribute> CreateResults();

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo);

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        public abstract IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);
    }

    /// <summary>
    /// Base of a measurement's results formatter.
    /// </summary>
    public abstract class BaseMeasurementResultsFormatter
    {
    }

    /// <summary>
    /// Where a mode setting lives in the driver: identifier (0 when none), signal specifier and
    /// tag.
    /// </summary>
    public class RFmxAttributeInfo
    {
        public RFmxAttributeInfo(int attributeIdentifier, string signalSpecifier, string tag)
        {
            AttributeIdentifier = attributeIdentifier;
            SignalSpecifier = signalSpecifier;
            Tag = tag;
        }

        public RFmxAttributeInfo(string signalSpecifier, string tag)
            : this(0, signalSpecifier, tag)
        {
        }

        public int AttributeIdentifier { get; }

        public string SignalSpecifier { get; }

        public string Tag { get; }
    }

    /// <summary>
    /// An enum setting. Its supported values are given, not kept: nothing reads them.
    /// </summary>
    public class RFmxEnumAttributeInfo : RFmxAttributeInfo
    {
        public RFmxEnumAttributeInfo(int attributeIdentifier, string signalSpecifier, string tag, IDictionary<long, string> supportedEnumValuePairs)
            : base(attributeIdentifier, signalSpecifier, tag)
        {
        }
    }

    public static class LimitedConfigurationChangeAttribute
    {
        public const string LimitedConfigurationChangeAttributeTag = "LimitedConfigurationChange";
    }

    public static class Constants
    {
        public static readonly IDictionary<long, string> DefaultLimitedConfigurationChangeAttributeSupportedEnumValuePairs = new Dictionary<long, string>
        {
            { 0L, "Disabled" },
            { 1L, "No Change" }
        };

        /// <summary>
        /// Digital edge trigger sources: terminal name to display name.
        /// </summary>
        public static readonly IDictionary<string, string> DigitalEdgeSourceValuesDictionary = new Dictionary<string, string>
        {
            { "PFI0", "PFI 0" },
            { "PFI1", "PFI 1" },
            { "PXI_Trig0", "PXI Trigger Line 0" },
            { "PXI_Trig1", "PXI Trigger Line 1" },
            { "PXI_Trig2", "PXI Trigger Line 2" },
            { "PXI_Trig3", "PXI Trigger Line 3" },
            { "PXI_Trig4", "PXI Trigger Line 4" },
            { "PXI_Trig5", "PXI Trigger Line 5" },
            { "PXI_Trig6", "PXI Trigger Line 6" },
            { "PXI_Trig7", "PXI Trigger Line 7" },
            { "PXI_STAR", "PXI Star" }
        };
    }

    public enum RFmxTriggerType
    {
        None,
        DigitalEdge,
        IQPowerEdge,
        Software
    }

    public enum RFmxLevelType
    {
        Relative,
        Absolute
    }

    public enum RFmxDigitalEdgeTriggerEdge
    {
        Rising,
        Falling
    }

    public enum RFmxIQPowerEdgeTriggerSlope
    {
        Rising,
        Falling
    }

    public enum RFmxBTMXPayloadBitPattern
    {
        StandardDefined = 0,
        Pattern11110000 = 1,
        Pattern10101010 = 2
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.Mode
{
    public enum ResultType
    {
        Active,
        Persistent,
        Snapshot
    }

    /// <summary>
    /// A result of a signal configuration. A snapshot keeps its data in the driver under
    /// SnapshotResultName, which is the result's own name.
    /// </summary>
    public class Result
    {
        public Result(string resultName, ResultType resultType)
            : this(resultName, resultName, resultType)
        {
        }

        public Result(string resultName, string displayName, ResultType resultType)
        {
            ResultName = resultName;
            DisplayName = displayName;
            ResultType = resultType;
        }

        public string ResultName { get; }

        public string DisplayName { get; }

        public ResultType ResultType { get; }

        public string SnapshotResultName
        {
            get { return ResultName; }
        }

        public bool IsSnapshot()
        {
            return ResultType == ResultType.Snapshot;
        }
    }
}

namespace NationalInstruments.InstrumentFramework.Plugin
{
    /// <summary>
    /// What the host hands to a fetch delegate.
    /// </summary>
    public interface IDriverOperations
    {
        IModeOperations ModeOperations { get; }
    }

    public sealed class DriverOperations : IDriverOperations
    {
        public DriverOperations(IModeOperations modeOperations)
        {
            ModeOperations = modeOperations;
        }

        public IModeOperations ModeOperations { get; }
    }
}
