using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.BT;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.BTMX;
using NationalInstruments.RFmx.InstrMX;
using Xunit;

namespace BT.Tests
{
    /// <summary>
    /// The plug-in joined as the host joins it: MEF composition of its assembly, the "BT" mode
    /// factory, the mode's and every measurement's settings, results, result collections and
    /// traces, and mode operations initialized on a simulated instrument session (signal "sig").
    /// </summary>
    internal sealed class Plugin
    {
        public const string SignalName = "sig";

        /// <summary>Mono's MEF builds its metadata view types unsafely across threads; tests run in parallel.</summary>
        private static readonly object CompositionLock = new object();

        public readonly CompositionContainer Container = new CompositionContainer(new AssemblyCatalog(typeof(ModeFactory).Assembly));
        public readonly IModeFactory Mode;
        public readonly List<IDriverAttribute> ModeAttributes;
        public readonly List<IMeasurement> Measurements;

        /// <summary>Mode settings, the host's port and de-embedding settings, and every measurement's settings.</summary>
        public readonly List<IDriverAttribute> Settings = new List<IDriverAttribute>();
        public readonly List<IDriverAttribute> Results = new List<IDriverAttribute>();
        public readonly Dictionary<string, List<IRepeatedAttributesCollection>> Collections = new Dictionary<string, List<IRepeatedAttributesCollection>>();
        public readonly List<ITrace> Traces = new List<ITrace>();

        public readonly RFmxInstrMX Session = new RFmxInstrMX("SimulatedInstrument", string.Empty);
        public readonly IModeOperations Ops;
        public readonly RFmxBTMX Signal;

        public Plugin()
        {
            lock (CompositionLock)
            {
                Mode = Container.GetExports<IModeFactory, IModeFactoryInformation>().Single(export => export.Metadata.ModeName == "BT").Value;
            }

            var creationInfo = new AttributeCreationInfo();
            var markers = Mode.CreateModeMarkerCollection();
            ModeAttributes = Mode.CreateModeAttributes(creationInfo).ToList();
            Measurements = Mode.CreateMeasurements(ModeAttributes, markers, creationInfo).ToList();

            Settings.AddRange(ModeAttributes);
            // The host makes the port and de-embedding settings from the mode's attribute infos.
            Settings.Add(HostAttribute(Mode.SelectedPortAttributeInfo));
            Settings.Add(HostAttribute(Mode.DeembeddingFilePathAttributeInfo));
            Measurements.ForEach(measurement => Settings.AddRange(measurement.CreateAttributes()));
            foreach (var measurement in Measurements)
            {
                Results.AddRange(measurement.CreateResults());
                Collections[measurement.Name] = measurement.CreateResultCollections().ToList();
                Traces.AddRange(measurement.CreateTraces(Settings, Collections[measurement.Name], markers));
            }

            Signal = Session.GetBTSignalConfiguration(SignalName);
            Ops = Mode.CreateModeOperations();
            Ops.Initialize(SignalName, Session);
        }

        public IEnumerable<IDriverAttribute> All => Settings.Concat(Results);

        /// <summary>The settings by tag, as the host hands them to the mode and the panels.</summary>
        public Dictionary<string, IDriverAttribute> ByTag => Settings.ToDictionary(attribute => attribute.Tag);

        public IDriverAttribute this[AttributeTag tag] => All.GetAttributeFromTag(tag.ToString());

        public void Set<T>(AttributeTag tag, T value) => ((DriverAttribute<T>)this[tag]).CurrentValue = value;

        public void SetPacket(PacketTypeEnum packetType) => Set(AttributeTag.Packet_Type, (long)packetType);

        public (bool Visible, bool Enabled) State(IDriverAttribute attribute)
        {
            attribute.StateChecker.CheckState(All, null, out bool visible, out bool enabled);
            return (visible, enabled);
        }

        public bool Visible(AttributeTag tag) => State(this[tag]).Visible;

        public IMeasurement Measurement(string name) => Measurements.Single(measurement => measurement.Name == name);

        public ITrace Trace(string identifier) => Traces.Single(trace => trace.Identifier == identifier);

        /// <summary>Whether the trace's (first) data attribute is visible.</summary>
        public bool Visible(ITrace trace) => State(trace.DataAttributes.First()).Visible;

        public IList<object> Fetch(string traceIdentifier)
        {
            Assert.Equal(0, Trace(traceIdentifier).Fetch(new DriverOperations(Ops), 10.0, out IList<object> data));
            return data;
        }

        /// <summary>"Group:Tag" of each view model ("Tag" when untitled), space separated.</summary>
        public static string Tags(IEnumerable<IViewModelAttribute> viewModels) =>
            string.Join(" ", viewModels.Select(viewModel => (viewModel.GroupTitle.Length > 0 ? viewModel.GroupTitle + ":" : string.Empty) + viewModel.Tag));

        /// <summary>"row.column=Tag" of each tier-1 cell, space separated.</summary>
        public static string Cells(IEnumerable<IViewModelAttribute> viewModels) =>
            string.Join(" ", viewModels.Select(viewModel => $"{viewModel.Row}.{viewModel.Column}={viewModel.Tag}"));

        /// <summary>The tier-2 list of a measurement's settings panel (its single item).</summary>
        public IInstrumentPanelsTierTwoListItem TierTwo(IMeasurement measurement) =>
            ((IMeasurementSettingsPanelMultipleMeasurements)measurement.SettingsPanel)
                .CreateTierTwoListItems(new TierTwoSettingsPanelBuilder(), ByTag, new Dictionary<string, IRepeatedAttributesCollection>()).Single();

        public IEnumerable<IViewModelAttribute> TierOne(IMeasurement measurement) =>
            ((IMeasurementSettingsPanelMultipleMeasurements)measurement.SettingsPanel)
                .CreateTier1ViewModelAttributes(new TierOneSettingsPanelBuilder(), ByTag, new Dictionary<string, IRepeatedAttributesCollection>());

        private static IDriverAttribute HostAttribute(RFmxAttributeInfo info) =>
            AttributeFactory.CreateStringAttribute(AttributeAccess.ReadWrite, UpdateBehavior.None, info.AttributeIdentifier,
                new Dictionary<string, int> { { info.SignalSpecifier, 0 } }, true, true, info.Tag, info.Tag, string.Empty, new DefaultStateChecker(), string.Empty, true);
    }
}
