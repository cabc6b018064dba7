// Stand-in for the host application's framework: traces and trace data attributes (see README).

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Models measurement traces as lists of data attributes plus availability attributes, built by
    /// factory methods that keep only the identifier, label, availability attributes and data
    /// attributes. A trace counts as available when all its availability attributes are boolean
    /// attributes that are on, so a trace with none is available. Fetching a trace walks its data
    /// attributes in order and collects one data object from each. The trace keeps the first
    /// non-zero status it meets. Each data attribute stores what it fetched, so its Value shows the
    /// last fetch. The data comes from a fetch delegate given one or more selector strings. The
    /// mode operations build those strings from the attribute's selector keys and then add snapshot
    /// specifiers.
    /// </summary>
    public enum PlotType
    {
        SCATTER_WITH_LINE
    }

    public enum AxisType
    {
        BLOCK
    }

    /// <summary>
    /// A trace of a measurement: the attributes that hold its data and those that decide
    /// whether it is available.
    /// </summary>
    public interface ITrace
    {
        string Identifier { get; }

        string Label { get; }

        IEnumerable<IDriverAttribute> DataAttributes { get; }

        /// <summary>
        /// True while every availability attribute is a boolean attribute that is on.
        /// </summary>
        bool IsAvailable { get; }

        /// <summary>
        /// Fetches the data of each data attribute (in order) through its fetch delegate; returns
        /// the first non-zero status, or 0.
        /// </summary>
        int Fetch(IDriverOperations driverOperations, double timeout, out IList<object> data);
    }

    public class MeasurementTrace : ITrace
    {
        internal MeasurementTrace(string identifier, string label, IEnumerable<IDriverAttribute> attributesDeterminingAvailability, params IDriverAttribute[] dataAttributes)
        {
            Identifier = identifier;
            Label = label;
            AttributesDeterminingAvailability = attributesDeterminingAvailability;
            DataAttributes = dataAttributes;
        }

        public string Identifier { get; }

        public string Label { get; }

        public IEnumerable<IDriverAttribute> DataAttributes { get; }

        public IEnumerable<IDriverAttribute> AttributesDeterminingAvailability { get; }

        public bool IsAvailable
        {
            get { return AttributesDeterminingAvailability.All(attribute => attribute is IBooleanAttribute booleanAttribute && booleanAttribute.CurrentValue); }
        }

        public int Fetch(IDriverOperations driverOperations, double timeout, out IList<object> data)
        {
            int status = 0;
            data = new List<object>();
            foreach (ITraceAttribute attribute in DataAttributes)
            {
                int attributeStatus = attribute.Fetch(driverOperations, timeout, out object attributeData);
                status = status != 0 ? status : attributeStatus;
                data.Add(attributeData);
            }

            return status;
        }
    }

    /// <summary>
    /// Makes the traces. A trace keeps its identifier, label, data and availability attributes;
    /// nothing reads the other arguments.
    /// </summary>
    public static class TraceFactory
    {
        public static ITrace CreateAnalogPowerTrace(
            IDriverAttribute analogWaveformAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            bool isVisible,
            IMarkerCollection markerCollection,
            double xIncrementTimeAttributeValue,
            string traceLabel,
            string traceTypeTag,
            string administrativeID)
        {
            return new MeasurementTrace(administrativeID, traceLabel, attributesDeterminingTraceAvailability, analogWaveformAttribute);
        }

        /// <summary>
        /// The spectrum and the absolute power segments in one trace; the attributes passed as
        /// referenceLevelHeadroomAttribute decide its availability.
        /// </summary>
        public static ITrace CreateAcpTrace(
            IDriverAttribute spectrumAttribute,
            IDriverAttribute absolutePowerAttribute,
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> referenceLevelHeadroomAttribute,
            bool advanceToSignalAutostartAttribute,
            IMarkerCollection markerCollection,
            int xAttributeInformationIndex,
            string traceLabel,
            string traceColorAttributeName)
        {
            return new MeasurementTrace(traceColorAttributeName, traceLabel, referenceLevelHeadroomAttribute, spectrumAttribute, absolutePowerAttribute);
        }

        public static ITrace CreateFrequencyRangeTrace(
            IDriverAttribute spectrumAttribute,
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string traceLabel,
            string administrativeID)
        {
            return new MeasurementTrace(administrativeID, traceLabel, attributesDeterminingTraceAvailability, spectrumAttribute);
        }

        public static ITrace CreateTimeFrequencyPointTrace(
            IDriverAttribute pointWaveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string traceTitle,
            string traceTypeTag,
            string administrativeID)
        {
            return new MeasurementTrace(administrativeID, traceTitle, attributesDeterminingTraceAvailability, pointWaveformAttribute);
        }

        public static ITrace CreateModAccFrequencyTrace(
            IDriverAttribute analogWaveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string traceTitle,
            string administrativeID)
        {
            return new MeasurementTrace(administrativeID, traceTitle, attributesDeterminingTraceAvailability, analogWaveformAttribute);
        }

        public static ITrace CreateModAccTrace(
            IDriverAttribute analogWaveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string yAxisLabel,
            string traceTitle,
            string administrativeID,
            PlotType plotType)
        {
            return new MeasurementTrace(administrativeID, traceTitle, attributesDeterminingTraceAvailability, analogWaveformAttribute);
        }

        public static ITrace CreateModAccTrace(
            IDriverAttribute analogWaveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string yAxisLabel,
            string traceTitle,
            string administrativeID,
            AxisType axisType,
            PlotType plotType)
        {
            return CreateModAccTrace(analogWaveformAttribute, attributesDeterminingTraceAvailability, yAxisLabel, traceTitle, administrativeID, plotType);
        }

        public static ITrace CreateConstellationTrace(
            IDriverAttribute complexSingleArrayAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string traceTitle,
            string administrativeID)
        {
            return new MeasurementTrace(administrativeID, traceTitle, attributesDeterminingTraceAvailability, complexSingleArrayAttribute);
        }
    }

    /// <summary>
    /// Named X/Y points.
    /// </summary>
    public class PointWaveform
    {
        public PointWaveform(string name, Point[] data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; }

        public Point[] Data { get; }
    }

    /// <summary>
    /// Named samples of any type.
    /// </summary>
    public class GenericWaveform<T>
    {
        public GenericWaveform(string name, T[] data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; }

        public T[] Data { get; }
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// An attribute whose data is fetched through its fetch delegate.
    /// </summary>
    public interface ITraceAttribute : IDriverAttribute
    {
        int Fetch(IDriverOperations driverOperations, double timeout, out object data);
    }

    /// <summary>
    /// Builds the selector strings of an array fetch.
    /// </summary>
    public interface ISelectorStringsBuilder
    {
        string[] BuildSelectorStrings(IModeOperations modeOperations);
    }

    /// <summary>
    /// One selector string, from one selector dictionary.
    /// </summary>
    public class SingleElementSelectorStringsBuilder : ISelectorStringsBuilder
    {
        public SingleElementSelectorStringsBuilder(IDictionary<string, int> selectorStringDictionary)
        {
            SelectorStringDictionary = selectorStringDictionary;
        }

        public IDictionary<string, int> SelectorStringDictionary { get; }

        public string[] BuildSelectorStrings(IModeOperations modeOperations)
        {
            return new[] { TraceAttribute<object>.BuildSelectorString(modeOperations, SelectorStringDictionary) };
        }
    }

    /// <summary>
    /// A trace data attribute; Value is the data of the last fetch.
    /// </summary>
    public abstract class TraceAttribute<TData> : DriverAttribute, ITraceAttribute
    {
        private TData _data;

        public override object Value
        {
            get { return _data; }
        }

        public int Fetch(IDriverOperations driverOperations, double timeout, out object data)
        {
            int status = FetchData(driverOperations, timeout, out _data);
            data = _data;
            return status;
        }

        /// <summary>
        /// The selector string the mode builds for the keys, with its snapshot specifiers.
        /// </summary>
        internal static string BuildSelectorString(IModeOperations modeOperations, IDictionary<string, int> selectorStringDictionary)
        {
            modeOperations.GetSelectorString(selectorStringDictionary, out string selectorString);
            modeOperations.GetSnapshotStringSpecifiers(selectorStringDictionary, ref selectorString);
            return selectorString;
        }

        protected string BuildSelectorString(IDriverOperations driverOperations)
        {
            return BuildSelectorString(driverOperations.ModeOperations, InstrumentSelectorIDs);
        }

        protected abstract int FetchData(IDriverOperations driverOperations, double timeout, out TData data);
    }

    /// <summary>
    /// Fetched with the one selector string of its own selector keys (waveforms, spectra, points).
    /// </summary>
    public class SingleSelectorTraceAttribute<TData> : TraceAttribute<TData>
    {
        public delegate int FetchDelegate(IDriverOperations driverOperations, string selectorString, double timeout, ref TData data);

        private readonly FetchDelegate _fetch;

        public SingleSelectorTraceAttribute(FetchDelegate fetch)
        {
            _fetch = fetch;
        }

        protected override int FetchData(IDriverOperations driverOperations, double timeout, out TData data)
        {
            data = default(TData);
            return _fetch(driverOperations, BuildSelectorString(driverOperations), timeout, ref data);
        }
    }

    /// <summary>
    /// Fetched with the selector strings its builder makes (spectrum segments, constellations).
    /// </summary>
    public class SelectorArrayTraceAttribute<TData> : TraceAttribute<TData>
    {
        public delegate int FetchDelegate(IDriverOperations driverOperations, string[] selectorStrings, double timeout, out TData data);

        private readonly ISelectorStringsBuilder _selectorStringsBuilder;
        private readonly FetchDelegate _fetch;

        public SelectorArrayTraceAttribute(ISelectorStringsBuilder selectorStringsBuilder, FetchDelegate fetch)
        {
            _selectorStringsBuilder = selectorStringsBuilder;
            _fetch = fetch;
        }

        protected override int FetchData(IDriverOperations driverOperations, double timeout, out TData data)
        {
            return _fetch(driverOperations, _selectorStringsBuilder.BuildSelectorStrings(driverOperations.ModeOperations), timeout, out data);
        }
    }
}
