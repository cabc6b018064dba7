// Stand-in for the instrument driver's common data types (waveforms, spectra, complex samples,
// timing), see README. Plain in-memory containers.
using System;
using System.Collections.Generic;
using NationalInstruments.DataInfrastructure;

namespace NationalInstruments
{
    /// <summary>A complex sample of two single-precision parts.</summary>
    public struct ComplexSingle
    {
        public ComplexSingle(float real, float imaginary)
        {
            Real = real;
            Imaginary = imaginary;
        }

        public float Real { get; }

        public float Imaginary { get; }
    }

    /// <summary>A time span in seconds.</summary>
    public struct PrecisionTimeSpan
    {
        public PrecisionTimeSpan(double seconds)
        {
            TotalSeconds = seconds;
        }

        public double TotalSeconds { get; }
    }

    /// <summary>Regular-interval timing of a waveform: start time and sample interval.</summary>
    public sealed class PrecisionWaveformTiming
    {
        private PrecisionWaveformTiming(PrecisionTimeSpan sampleInterval, PrecisionTimeSpan startTime)
        {
            SampleInterval = sampleInterval;
            StartTime = startTime;
        }

        public PrecisionTimeSpan SampleInterval { get; }

        public PrecisionTimeSpan StartTime { get; }

        public static PrecisionWaveformTiming CreateWithRegularInterval(PrecisionTimeSpan sampleInterval, PrecisionTimeSpan startTime)
        {
            return new PrecisionWaveformTiming(sampleInterval, startTime);
        }
    }

    /// <summary>A waveform of real samples with a channel name and timing.</summary>
    public sealed class AnalogWaveform<T> : IServiceProvider, Restricted.IAnalogWaveformService2<T>
    {
        public AnalogWaveform(int sampleCount)
        {
            Samples = new Buffer<T>(new T[sampleCount]);
        }

        private AnalogWaveform(Buffer<T> samples)
        {
            Samples = samples;
        }

        public Buffer<T> Samples { get; }

        public int SampleCount
        {
            get { return Samples.Count; }
        }

        public string ChannelName { get; set; } = string.Empty;

        /// <summary>Start time and sample interval; null until set.</summary>
        public PrecisionWaveformTiming Timing { get; set; }

        /// <summary>Makes a waveform holding a copy of the given values.</summary>
        public static AnalogWaveform<T> FromArray1D(T[] data)
        {
            return new AnalogWaveform<T>(new Buffer<T>((T[])data.Clone()));
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(Restricted.IAnalogWaveformService2<T>) ? this : null;
        }

        void Restricted.IAnalogWaveformService2<T>.SetTimingNoChangedEvent(PrecisionWaveformTiming timing)
        {
            Timing = timing;
        }

        internal AnalogWaveform<T> Copy()
        {
            AnalogWaveform<T> copy = FromArray1D(Samples.ToArray());
            copy.ChannelName = ChannelName;
            copy.Timing = Timing;
            return copy;
        }
    }

    /// <summary>A waveform of complex (IQ) samples. The stand-in keeps none: nothing reads them back.</summary>
    public sealed class ComplexWaveform<T>
    {
        private ComplexWaveform()
        {
        }

        public static ComplexWaveform<T> FromArray1D(T[] data)
        {
            return new ComplexWaveform<T>();
        }
    }

    /// <summary>A spectrum: samples at StartFrequency + i * FrequencyIncrement.</summary>
    public sealed class Spectrum<T>
    {
        public Spectrum(int sampleCount)
            : this(new Buffer<T>(new T[sampleCount]))
        {
        }

        private Spectrum(Buffer<T> samples)
        {
            Samples = samples;
        }

        public Buffer<T> Samples { get; }

        public int SampleCount
        {
            get { return Samples.Count; }
        }

        public double StartFrequency { get; set; }

        public double FrequencyIncrement { get; set; }

        public Dictionary<string, object> ExtendedProperties { get; } = new Dictionary<string, object>();

        /// <summary>Makes a spectrum holding a copy of the given values.</summary>
        public static Spectrum<T> FromArray1D(T[] data)
        {
            return new Spectrum<T>(new Buffer<T>((T[])data.Clone()));
        }

        internal Spectrum<T> Copy()
        {
            Spectrum<T> copy = FromArray1D(Samples.ToArray());
            copy.StartFrequency = StartFrequency;
            copy.FrequencyIncrement = FrequencyIncrement;
            foreach (KeyValuePair<string, object> property in ExtendedProperties)
            {
                copy.ExtendedProperties.Add(property.Key, property.Value);
            }
            return copy;
        }
    }
}

namespace NationalInstruments.Restricted
{
    /// <summary>Lets a waveform's timing be set without raising a changed event.</summary>
    public interface IAnalogWaveformService2<T>
    {
        void SetTimingNoChangedEvent(PrecisionWaveformTiming timing);
    }
}

namespace NationalInstruments.DataInfrastructure
{
    /// <summary>A fixed-size block of samples with an indexer.</summary>
    public sealed class Buffer<T>
    {
        private readonly T[] _data;

        internal Buffer(T[] data)
        {
            _data = data;
        }

        public T this[int index]
        {
            get { return _data[index]; }
        }

        public int Count
        {
            get { return _data.Length; }
        }

        /// <summary>Returns a copy of the samples.</summary>
        public T[] ToArray()
        {
            return (T[])_data.Clone();
        }
    }
}
