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
    public enum PlotType
    {
        LINE,
        SCATTER_WITH_LINE
    }

    public enum AxisType
    {
        DEFAULT,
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

        IEnumerable<IDriverAttribute> AttributesDeterminingAvailability { get; }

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
        public string Identifier { get; internal set; }

        public string Label { get; internal set; }

        public string TraceTypeTag { get; internal set; }

        public string YAxisLabel { get; internal set; }

        public PlotType PlotType { get; internal set; }

        public AxisType AxisType { get; internal set; }

        public bool IsVisible { get; internal set; } = true;

        public IMarkerCollection MarkerCollection { get; internal set; }

        public IEnumerable<IDriverAttribute> DataAttributes { get; internal set; }

        /// <summary>
        /// Settings the trace is drawn against (centre frequency, reference level), where given.
        /// </summary>
        public IEnumerable<IDriverAttribute> ReferenceAttributes { get; internal set; } = Enumerable.Empty<IDriverAttribute>();

        public IEnumerable<IDriverAttribute> AttributesDeterminingAvailability { get; internal set; }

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
            return new MeasurementTrace
            {
                DataAttributes = new[] { analogWaveformAttribute },
                ReferenceAttributes = new[] { referenceLevelAttribute },
                AttributesDeterminingAvailability = attributesDeterminingTraceAvailability,
                IsVisible = isVisible,
                MarkerCollection = markerCollection,
                Label = traceLabel,
                TraceTypeTag = traceTypeTag,
                Identifier = administrativeID
            };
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
            return new MeasurementTrace
            {
                DataAttributes = new[] { spectrumAttribute, absolutePowerAttribute },
                ReferenceAttributes = new[] { centerFrequencyAttribute, referenceLevelAttribute },
                AttributesDeterminingAvailability = referenceLevelHeadroomAttribute,
                MarkerCollection = markerCollection,
                Label = traceLabel,
                Identifier = traceColorAttributeName
            };
        }

        public static ITrace CreateFrequencyRangeTrace(
            IDriverAttribute spectrumAttribute,
            IDriverAttribute centerFrequencyAttribute,
            IDriverAttribute referenceLevelAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string traceLabel,
            string administrativeID)
        {
            return new MeasurementTrace
            {
                DataAttributes = new[] { spectrumAttribute },
                ReferenceAttributes = new[] { centerFrequencyAttribute, referenceLevelAttribute },
                AttributesDeterminingAvailability = attributesDeterminingTraceAvailability,
                Label = traceLabel,
                Identifier = administrativeID
            };
        }

        public static ITrace CreateTimeFrequencyPointTrace(
            IDriverAttribute pointWaveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string traceTitle,
            string traceTypeTag,
            string administrativeID)
        {
            return new MeasurementTrace
            {
                DataAttributes = new[] { pointWaveformAttribute },
                AttributesDeterminingAvailability = attributesDeterminingTraceAvailability,
                Label = traceTitle,
                TraceTypeTag = traceTypeTag,
                Identifier = administrativeID
            };
        }

        public static ITrace CreateModAccFrequencyTrace(
            IDriverAttribute analogWaveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string traceTitle,
            string administrativeID)
        {
            return new MeasurementTrace
            {
                DataAttributes = new[] { analogWaveformAttribute },
                AttributesDeterminingAvailability = attributesDeterminingTraceAvailability,
                Label = traceTitle,
                Identifier = administrativeID
            };
        }

        public static ITrace CreateModAccTrace(
            IDriverAttribute analogWaveformAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string yAxisLabel,
            string traceTitle,
            string administrativeID,
            PlotType plotType)
        {
            return CreateModAccTrace(analogWaveformAttribute, attributesDeterminingTraceAvailability, yAxisLabel, traceTitle, administrativeID, AxisType.DEFAULT, plotType);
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
            return new MeasurementTrace
            {
                DataAttributes = new[] { analogWaveformAttribute },
                AttributesDeterminingAvailability = attributesDeterminingTraceAvailability,
                YAxisLabel = yAxisLabel,
                Label = traceTitle,
                Identifier = administrativeID,
                AxisType = axisType,
                PlotType = plotType
            };
        }

        public static ITrace CreateConstellationTrace(
            IDriverAttribute complexSingleArrayAttribute,
            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string traceTitle,
            string administrativeID)
        {
            return new MeasurementTrace
            {
                DataAttributes = new[] { complexSingleArrayAttribute },
                AttributesDeterminingAvailability = attributesDeterminingTraceAvailability,
                Label = traceTitle,
                Identifier = administrativeID
            };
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

        /// <summary>
        /// The units of the X axis, where given.
        /// </summary>
        public Units XUnits { get; internal set; }

        public override object Value
        {
            get { return _data; }
        }

        public int Fetch(IDriverOperations driverOperations, double timeout, out TData data)
        {
            int status = FetchData(driverOperations, timeout, out data);
            _data = data;
            return status;
        }

        int ITraceAttribute.Fetch(IDriverOperations driverOperations, double timeout, out object data)
        {
            int status = Fetch(driverOperations, timeout, out TData typedData);
            data = typedData;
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

    public class AnalogWaveformAttribute : TraceAttribute<AnalogWaveform<float>>
    {
        public AnalogWaveformAttribute(AttributeFactory.FetchAnalogWaveformDelegate fetchDelegate)
        {
            FetchDelegate = fetchDelegate;
        }

        public AttributeFactory.FetchAnalogWaveformDelegate FetchDelegate { get; }

        protected override int FetchData(IDriverOperations driverOperations, double timeout, out AnalogWaveform<float> data)
        {
            data = null;
            return FetchDelegate(driverOperations, BuildSelectorString(driverOperations), timeout, ref data);
        }
    }

    public class SpectrumAttribute : TraceAttribute<Spectrum<float>>
    {
        public SpectrumAttribute(AttributeFactory.FetchSpectrumDelegate fetchDelegate)
        {
            FetchDelegate = fetchDelegate;
        }

        public AttributeFactory.FetchSpectrumDelegate FetchDelegate { get; }

        protected override int FetchData(IDriverOperations driverOperations, double timeout, out Spectrum<float> data)
        {
            data = null;
            return FetchDelegate(driverOperations, BuildSelectorString(driverOperations), timeout, ref data);
        }
    }

    public class SpectrumArrayAttribute : TraceAttribute<Spectrum<float>[]>
    {
        public SpectrumArrayAttribute(ISelectorStringsBuilder selectorStringsBuilder, AttributeFactory.FetchSpectrumArrayDelegate fetchDelegate)
        {
            SelectorStringsBuilder = selectorStringsBuilder;
            FetchDelegate = fetchDelegate;
        }

        public ISelectorStringsBuilder SelectorStringsBuilder { get; }

        public AttributeFactory.FetchSpectrumArrayDelegate FetchDelegate { get; }

        protected override int FetchData(IDriverOperations driverOperations, double timeout, out Spectrum<float>[] data)
        {
            return FetchDelegate(driverOperations, SelectorStringsBuilder.BuildSelectorStrings(driverOperations.ModeOperations), timeout, out data);
        }
    }

    public class PointWaveformAttribute : TraceAttribute<PointWaveform>
    {
        public PointWaveformAttribute(AttributeFactory.FetchPointTraceDelegate fetchDelegate)
        {
            FetchDelegate = fetchDelegate;
        }

        public AttributeFactory.FetchPointTraceDelegate FetchDelegate { get; }

        protected override int FetchData(IDriverOperations driverOperations, double timeout, out PointWaveform data)
        {
            data = null;
            return FetchDelegate(driverOperations, BuildSelectorString(driverOperations), timeout, ref data);
        }
    }

    public class ComplexSingleArrayAttribute : TraceAttribute<IEnumerable<GenericWaveform<ComplexSingle>>>
    {
        public ComplexSingleArrayAttribute(ISelectorStringsBuilder selectorStringsBuilder, AttributeFactory.FetchComplexTraceArrayDelegate fetchDelegate)
        {
            SelectorStringsBuilder = selectorStringsBuilder;
            FetchDelegate = fetchDelegate;
        }

        public ISelectorStringsBuilder SelectorStringsBuilder { get; }

        public AttributeFactory.FetchComplexTraceArrayDelegate FetchDelegate { get; }

        protected override int FetchData(IDriverOperations driverOperations, double timeout, out IEnumerable<GenericWaveform<ComplexSingle>> data)
        {
            return FetchDelegate(driverOperations, SelectorStringsBuilder.BuildSelectorStrings(driverOperations.ModeOperations), timeout, out data);
        }
    }
}
