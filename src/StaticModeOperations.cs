/*
 * Exposes fetch calls as static helpers that take an IDriverOperations and forward to the internal
 * mode-operations interface. Every method casts driverOperations.ModeOperations to
 * IModeOperationsInternal, calls the matching internal fetch with the same selector string or
 * selector array, timeout and output argument, and returns that call's integer status unchanged.
 * No state is held here, so each result depends only on the driver session the caller passes in.
 */
#region Using directives

using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.RFmx.BT.Internal;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

#endregion

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
    /// <summary>
    /// In every method below, the cast throws InvalidCastException when ModeOperations does not
    /// implement IModeOperationsInternal, and a null driverOperations throws NullReferenceException
    /// before any fetch runs.
    /// </summary>
    public static class StaticModeOperations
    {
        /// <summary>
        /// Spectrum is passed by ref in both directions, so the caller's existing instance reaches
        /// the internal fetch, which may fill it or replace it.
        /// </summary>
        public static int FetchFrequencyRangeSpectrum(IDriverOperations driverOperations, string selectorString, double timeout, ref Spectrum<float> spectrum)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchFrequencyRangeSpectrum(selectorString, timeout, ref spectrum);
        }

        /// <summary>
        /// The parameter is ref here but forwarded as out, so any PointWaveform the caller supplies
        /// is never read. The internal call must assign it before returning, and the caller sees
        /// that assigned value.
        /// </summary>
        public static int FetchModAccDf1maxWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref PointWaveform pointWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccDf1maxWaveform(selectorString, timeout, out pointWaveform);
        }

        /// <summary>
        /// Same ref-to-out forwarding as the Df1max fetch: the caller's incoming waveform is
        /// discarded and overwritten.
        /// </summary>
        public static int FetchModAccDf2maxWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref PointWaveform pointWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccDf2maxWaveform(selectorString, timeout, out pointWaveform);
        }

        /// <summary>
        /// Same ref-to-out forwarding: the incoming waveform is not read, only the one the internal
        /// fetch assigns comes back.
        /// </summary>
        public static int FetchModAccFrequencyErrorBRWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref PointWaveform pointWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccFrequencyErrorBRWaveform(selectorString, timeout, out pointWaveform);
        }

        /// <summary>
        /// Same ref-to-out forwarding as the other PointWaveform fetches.
        /// </summary>
        public static int FetchModAccFrequencyErrorLEWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref PointWaveform pointWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccFrequencyErrorLEWaveform(selectorString, timeout, out pointWaveform);
        }

        /// <summary>
        /// Same ref-to-out forwarding as the other PointWaveform fetches.
        /// </summary>
        public static int FetchModAccFrequencyErrorWiPlusW0EdrWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref PointWaveform pointWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccFrequencyErrorWiPlusW0EdrWaveform(selectorString, timeout, out pointWaveform);
        }

        /// <summary>
        /// The analog waveform goes through by ref, so the caller's instance is handed to the
        /// internal fetch for reuse or replacement.
        /// </summary>
        public static int FetchModAccFrequencyWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccFrequencyWaveform(selectorString, timeout, ref analogWaveform);
        }

        /// <summary>
        /// Takes an array of selectors instead of one string and yields an enumeration of
        /// constellation waveforms through out. How many waveforms come back for a given selector
        /// array is decided by the internal call.
        /// </summary>
        public static int FetchModAccConstellationTrace(IDriverOperations driverOperations, string[] selectorStrings, double timeout, out IEnumerable<GenericWaveform<ComplexSingle>> constellationArray)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccConstellationTrace(selectorStrings, timeout, out constellationArray);
        }

        public static int FetchModAccDEVMPerSymbolWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccDEVMPerSymbolWaveform(selectorString, timeout, ref analogWaveform);
        }

        public static int FetchModAccRmsDEVMWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccRmsDEVMWaveform(selectorString, timeout, ref analogWaveform);
        }

        /// <summary>
        /// The public name drops the ModAcc prefix and forwards to
        /// FetchModAccCSDetrendedPhaseWaveform, so a rename on either side must keep this mapping
        /// in step.
        /// </summary>
        public static int FetchCSDetrendedPhaseWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccCSDetrendedPhaseWaveform(selectorString, timeout, ref analogWaveform);
        }

        /// <summary>
        /// Forwards to FetchModAccCSToneAmplitudeWaveform despite the shorter public name.
        /// </summary>
        public static int FetchCSToneAmplitudeWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccCSToneAmplitudeWaveform(selectorString, timeout, ref analogWaveform);
        }

        /// <summary>
        /// Forwards to FetchModAccCSTonePhaseWaveform despite the shorter public name.
        /// </summary>
        public static int FetchCSTonePhaseWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchModAccCSTonePhaseWaveform(selectorString, timeout, ref analogWaveform);
        }

        public static int FetchTxPAnalogWaveform(IDriverOperations driverOperations, string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchTxPAnalogWaveform(selectorString, timeout, ref analogWaveform);
        }

        public static int FetchTwentydBBandwidthSpectrum(IDriverOperations driverOperations, string selectorString, double timeout, ref Spectrum<float> spectrum)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchTwentydBBandwidthSpectrum(selectorString, timeout, ref spectrum);
        }

        public static int FetchAcpSpectrum(IDriverOperations driverOperations, string selectorString, double timeout, ref Spectrum<float> spectrum)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchAcpSpectrum(selectorString, timeout, ref spectrum);
        }

        /// <summary>
        /// Like the constellation fetch, this takes a selector array and returns an array of
        /// spectrums through out, whose contents are set by the internal call.
        /// </summary>
        public static int FetchAbsolutePowerTrace(IDriverOperations driverOperations, string[] selectorStrings, double timeout, out Spectrum<float>[] spectrums)
        {
            return ((IModeOperationsInternal) driverOperations.ModeOperations).FetchAbsolutePowerTrace(selectorStrings, timeout, out spectrums);
        }
    }
}
