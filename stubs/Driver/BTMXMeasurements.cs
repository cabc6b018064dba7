// Stand-in for the instrument driver's Bluetooth measurement objects and their results (simulated
// instrument), see README. Each Results object holds the captured trace data that the example or a
// test loads into its settable members; a fetch hands back a copy. The result named in a selector
// is ignored: a signal holds one data set.
namespace NationalInstruments.RFmx.BTMX
{
    /// <summary>A measurement of a signal: its results.</summary>
    public sealed class RFmxBTMXMeasurement<TResults>
        where TResults : new()
    {
        public TResults Results { get; } = new TResults();
    }

    /// <summary>The results of a measurement with a spectrum trace (Frequency Range, 20dB Bandwidth; ACP adds its own).</summary>
    public class RFmxBTMXSpectrumResults
    {
        public Spectrum<float> Spectrum { get; set; } = new Spectrum<float>(0);

        /// <summary>
        /// Like every fetch in this stub, it ignores the timeout and returns the loaded data at
        /// once with status 0, whereas the driver's fetch waits up to the timeout, in seconds, for
        /// the measurement to complete before returning results.
        /// </summary>
        public int FetchSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum)
        {
            spectrum = Spectrum.Copy();
            return 0;
        }
    }

    public sealed class RFmxBTMXTxpResults
    {
        public AnalogWaveform<float> PowerTrace { get; set; } = new AnalogWaveform<float>(0);

        public int FetchPowerTrace(string selectorString, double timeout, ref AnalogWaveform<float> power)
        {
            power = PowerTrace.Copy();
            return 0;
        }
    }

    public sealed class RFmxBTMXAcpResults : RFmxBTMXSpectrumResults
    {
        public Spectrum<float> AbsolutePowerTrace { get; set; } = new Spectrum<float>(0);

        public int FetchAbsolutePowerTrace(string selectorString, double timeout, ref Spectrum<float> absolutePowerTrace)
        {
            absolutePowerTrace = AbsolutePowerTrace.Copy();
            return 0;
        }
    }

    public sealed class RFmxBTMXModAccResults
    {
        public float[] Df1maxTraceX { get; set; } = new float[0];
        public float[] Df1maxTraceY { get; set; } = new float[0];

        public float[] Df2maxTraceX { get; set; } = new float[0];
        public float[] Df2maxTraceY { get; set; } = new float[0];

        public float[] FrequencyErrorTraceBRX { get; set; } = new float[0];
        public float[] FrequencyErrorTraceBRY { get; set; } = new float[0];

        public float[] FrequencyErrorTraceLEX { get; set; } = new float[0];
        public float[] FrequencyErrorTraceLEY { get; set; } = new float[0];

        public float[] FrequencyErrorWiPlusW0TraceEdrX { get; set; } = new float[0];
        public float[] FrequencyErrorWiPlusW0TraceEdrY { get; set; } = new float[0];

        public AnalogWaveform<float> FrequencyTrace { get; set; } = new AnalogWaveform<float>(0);

        public ComplexSingle[] ConstellationTrace { get; set; } = new ComplexSingle[0];

        public float[] DevmPerSymbolTrace { get; set; } = new float[0];

        public float[] RmsDevmTrace { get; set; } = new float[0];

        public AnalogWaveform<float> CSDetrendedPhaseTrace { get; set; } = new AnalogWaveform<float>(0);

        public AnalogWaveform<float> CSToneAmplitudeTrace { get; set; } = new AnalogWaveform<float>(0);

        public AnalogWaveform<float> CSTonePhaseTrace { get; set; } = new AnalogWaveform<float>(0);

        public int FetchDf1maxTrace(string selectorString, double timeout, ref float[] x, ref float[] y)
        {
            return CopyPair(Df1maxTraceX, Df1maxTraceY, ref x, ref y);
        }

        public int FetchDf2maxTrace(string selectorString, double timeout, ref float[] x, ref float[] y)
        {
            return CopyPair(Df2maxTraceX, Df2maxTraceY, ref x, ref y);
        }

        public int FetchFrequencyErrorTraceBR(string selectorString, double timeout, ref float[] x, ref float[] y)
        {
            return CopyPair(FrequencyErrorTraceBRX, FrequencyErrorTraceBRY, ref x, ref y);
        }

        public int FetchFrequencyErrorTraceLE(string selectorString, double timeout, ref float[] x, ref float[] y)
        {
            return CopyPair(FrequencyErrorTraceLEX, FrequencyErrorTraceLEY, ref x, ref y);
        }

        public int FetchFrequencyErrorWiPlusW0TraceEdr(string selectorString, double timeout, ref float[] x, ref float[] y)
        {
            return CopyPair(FrequencyErrorWiPlusW0TraceEdrX, FrequencyErrorWiPlusW0TraceEdrY, ref x, ref y);
        }

        public int FetchFrequencyTrace(string selectorString, double timeout, ref AnalogWaveform<float> frequency)
        {
            frequency = FrequencyTrace.Copy();
            return 0;
        }

        public int FetchConstellationTrace(string selectorString, double timeout, ref ComplexSingle[] constellation)
        {
            constellation = (ComplexSingle[])ConstellationTrace.Clone();
            return 0;
        }

        public int FetchDevmPerSymbolTrace(string selectorString, double timeout, ref float[] devmPerSymbol)
        {
            devmPerSymbol = (float[])DevmPerSymbolTrace.Clone();
            return 0;
        }

        public int FetchRmsDevmTrace(string selectorString, double timeout, ref float[] rmsDevm)
        {
            rmsDevm = (float[])RmsDevmTrace.Clone();
            return 0;
        }

        public int FetchCSDetrendedPhaseTrace(string selectorString, double timeout, ref AnalogWaveform<float> csDetrendedPhase)
        {
            csDetrendedPhase = CSDetrendedPhaseTrace.Copy();
            return 0;
        }

        public int FetchCSToneTrace(string selectorString, double timeout, ref AnalogWaveform<float> csToneAmplitude, ref AnalogWaveform<float> csTonePhase)
        {
            csToneAmplitude = CSToneAmplitudeTrace.Copy();
            csTonePhase = CSTonePhaseTrace.Copy();
            return 0;
        }

        private static int CopyPair(float[] xData, float[] yData, ref float[] x, ref float[] y)
        {
            x = (float[])xData.Clone();
            y = (float[])yData.Clone();
            return 0;
        }
    }
}
