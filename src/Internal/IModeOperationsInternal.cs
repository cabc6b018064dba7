/*
 * Extends the host's mode operations with one fetch per trace of the BT measurements: transmit
 * power, frequency range, 20dB bandwidth, the ACP spectrum and absolute power, and the ModAcc
 * traces. Every method takes a timeout and returns an int status, and hands its trace back through
 * a ref or out parameter. The single-selector analog waveform and spectrum fetches use ref, so the
 * caller passes in a variable the implementation may fill or replace; the point waveforms,
 * absolute power spectra and constellation come back through out.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Internal
{
    /// <summary>
    /// The mode operations as StaticModeOperations sees them: the host's IModeOperations and the
    /// trace fetches that ModeOperations implements.
    /// </summary>
    internal interface IModeOperationsInternal : IModeOperations
    {
        int FetchTxPAnalogWaveform(string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform);

        int FetchFrequencyRangeSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum);

        int FetchTwentydBBandwidthSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum);

        int FetchAcpSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum);

        /// <summary>
        /// Takes several selector strings and returns an array of spectra, which the example
        /// describes as segments.
        /// </summary>
        int FetchAbsolutePowerTrace(string[] selectorStrings, double timeout, out Spectrum<float>[] spectrums);

        int FetchModAccDf1maxWaveform(string selectorString, double timeout, out PointWaveform pointWaveform);

        int FetchModAccDf2maxWaveform(string selectorString, double timeout, out PointWaveform pointWaveform);

        int FetchModAccFrequencyErrorBRWaveform(string selectorString, double timeout, out PointWaveform pointWaveform);

        int FetchModAccFrequencyErrorLEWaveform(string selectorString, double timeout, out PointWaveform pointWaveform);

        int FetchModAccFrequencyErrorWiPlusW0EdrWaveform(string selectorString, double timeout, out PointWaveform pointWaveform);

        int FetchModAccFrequencyWaveform(string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform);

        /// <summary>
        /// Also takes several selector strings, and returns a sequence of complex waveforms rather
        /// than one trace.
        /// </summary>
        int FetchModAccConstellationTrace(string[] selectorStrings, double timeout, out IEnumerable<GenericWaveform<ComplexSingle>> modAccConstellationArray);

        int FetchModAccDEVMPerSymbolWaveform(string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform);

        int FetchModAccRmsDEVMWaveform(string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform);

        int FetchModAccCSDetrendedPhaseWaveform(string selectorString, double timeout, ref AnalogWaveform<float> csDetrendedPhase);

        int FetchModAccCSToneAmplitudeWaveform(string selectorString, double timeout, ref AnalogWaveform<float> csToneAmplitude);

        int FetchModAccCSTonePhaseWaveform(string selectorString, double timeout, ref AnalogWaveform<float> csTonePhase);
    }
}
