// Stand-in for the instrument driver's Bluetooth signal configuration (simulated instrument), see
// README. It records what it is asked to do and hands back the captured data loaded into it; it
// computes no Bluetooth measurement.
using System;
using System.Collections.Generic;
using NationalInstruments.RFmx.InstrMX;

namespace NationalInstruments.RFmx.BTMX
{
    [Flags]
    public enum RFmxBTMXMeasurementTypes
    {
        Txp = 1
    }

    /// <summary>Driver attribute identifiers; the plug-in casts its int identifiers to it.</summary>
    public enum RFmxBTMXPropertyId
    {
    }

    public static class RFmxInstrMXBTExtensions
    {
        /// <summary>The default signal configuration (created on first use).</summary>
        public static RFmxBTMX GetBTSignalConfiguration(this RFmxInstrMX instrSession)
        {
            return instrSession.GetOrCreateBTSignal(string.Empty);
        }

        /// <summary>The named signal configuration (created on first use); one name, one object.</summary>
        public static RFmxBTMX GetBTSignalConfiguration(this RFmxInstrMX instrSession, string signalName)
        {
            return instrSession.GetOrCreateBTSignal(signalName ?? string.Empty);
        }
    }

    /// <summary>A BT signal configuration of the simulated instrument.</summary>
    public sealed class RFmxBTMX : IDisposable
    {
        private readonly List<string> _namedResultNames = new List<string>();

        internal RFmxBTMX()
        {
        }

        public RFmxInstrMXSignalConfigurationState State { get; private set; } = RFmxInstrMXSignalConfigurationState.None;

        /// <summary>The result name of the last Initiate ("" = the unnamed result).</summary>
        public string ActiveResultName { get; private set; } = string.Empty;

        public IReadOnlyList<string> NamedResultNames
        {
            get { return _namedResultNames; }
        }

        public bool UnnamedResultExists { get; private set; }

        public bool IsMeasurementDone { get; private set; }

        public RFmxBTMXMeasurementTypes SelectedMeasurements { get; private set; }

        public bool AllTracesEnabled { get; private set; }

        /// <summary>Each ResetAttribute call: the selector string and the attribute.</summary>
        public List<(string SelectorString, RFmxBTMXPropertyId PropertyId)> ResetAttributes { get; } = new List<(string, RFmxBTMXPropertyId)>();

        /// <summary>The reference level (dBm) that AutoLevel answers.</summary>
        public double ReferenceLevel { get; set; }

        /// <summary>The measurement interval of each AutoLevel call.</summary>
        public List<double> AutoLevelIntervals { get; } = new List<double>();

        /// <summary>The ports GetSelectedPorts answers.</summary>
        public string SelectedPorts { get; set; } = string.Empty;

        public int SoftwareEdgeTriggerCount { get; private set; }

        /// <summary>The IQ record each AnalyzeIQ1Waveform call was given, by result name.</summary>
        public Dictionary<string, ComplexWaveform<ComplexSingle>> AnalyzedIQWaveforms { get; } = new Dictionary<string, ComplexWaveform<ComplexSingle>>();

        public bool IsDisposed { get; private set; }

        public RFmxBTMXMeasurement<RFmxBTMXTxpResults> Txp { get; } = new RFmxBTMXMeasurement<RFmxBTMXTxpResults>();

        public RFmxBTMXMeasurement<RFmxBTMXAcpResults> Acp { get; } = new RFmxBTMXMeasurement<RFmxBTMXAcpResults>();

        public RFmxBTMXMeasurement<RFmxBTMXModAccResults> ModAcc { get; } = new RFmxBTMXMeasurement<RFmxBTMXModAccResults>();

        public RFmxBTMXMeasurement<RFmxBTMXSpectrumResults> FrequencyRange { get; } = new RFmxBTMXMeasurement<RFmxBTMXSpectrumResults>();

        public RFmxBTMXMeasurement<RFmxBTMXSpectrumResults> TwentydBBandwidth { get; } = new RFmxBTMXMeasurement<RFmxBTMXSpectrumResults>();

        internal bool HasRun { get; private set; }

        /// <summary>"" for a null or empty name, else "result::" + name.</summary>
        public static string BuildResultString(string resultName)
        {
            return string.IsNullOrEmpty(resultName) ? string.Empty : "result::" + resultName;
        }

        public static string BuildOffsetString(string selectorString, int offsetNumber)
        {
            return Selector.Append(selectorString, "offset" + offsetNumber);
        }

        public static string BuildSlotString(string selectorString, int slotNumber)
        {
            return Selector.Append(selectorString, "slot" + slotNumber);
        }

        public int GetAllNamedResultNames(string selectorString, out string[] resultNames, out bool defaultResultExists)
        {
            resultNames = _namedResultNames.ToArray();
            defaultResultExists = UnnamedResultExists;
            return 0;
        }

        public int Commit(string selectorString)
        {
            State = RFmxInstrMXSignalConfigurationState.Committed;
            return 0;
        }

        /// <summary>Commits, makes resultName the active result and completes at once.</summary>
        public int Initiate(string selectorString, string resultName)
        {
            State = RFmxInstrMXSignalConfigurationState.Committed;
            ActiveResultName = resultName ?? string.Empty;
            AddResult(ActiveResultName);
            HasRun = true;
            IsMeasurementDone = true;
            return 0;
        }

        public int WaitForMeasurementComplete(string selectorString, double timeout)
        {
            return 0;
        }

        public int CheckMeasurementStatus(string selectorString, out bool isDone)
        {
            isDone = IsMeasurementDone;
            return 0;
        }

        public int AbortMeasurements(string selectorString)
        {
            IsMeasurementDone = false;
            return 0;
        }

        public int SelectMeasurements(string selectorString, RFmxBTMXMeasurementTypes measurements, bool enableAllTraces)
        {
            SelectedMeasurements = measurements;
            AllTracesEnabled = enableAllTraces;
            MarkChanged();
            return 0;
        }

        public int ResetAttribute(string selectorString, RFmxBTMXPropertyId attributeId)
        {
            ResetAttributes.Add((selectorString, attributeId));
            MarkChanged();
            return 0;
        }

        public int AutoLevel(string selectorString, double measurementInterval, out double referenceLevel)
        {
            AutoLevelIntervals.Add(measurementInterval);
            referenceLevel = ReferenceLevel;
            return 0;
        }

        public int GetSelectedPorts(string selectorString, out string selectedPorts)
        {
            selectedPorts = SelectedPorts;
            return 0;
        }

        public int SendSoftwareEdgeTrigger()
        {
            SoftwareEdgeTriggerCount++;
            return 0;
        }

        /// <summary>Keeps the record for the result and marks that result as existing.</summary>
        public int AnalyzeIQ1Waveform(string selectorString, string resultName, ComplexWaveform<ComplexSingle> iq, bool reset, long reserved)
        {
            string name = resultName ?? string.Empty;
            AnalyzedIQWaveforms[name] = iq;
            AddResult(name);
            return 0;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }

        private void AddResult(string resultName)
        {
            if (resultName.Length == 0)
            {
                UnnamedResultExists = true;
            }
            else if (!_namedResultNames.Contains(resultName))
            {
                _namedResultNames.Add(resultName);
            }
        }

        private void MarkChanged()
        {
            if (State == RFmxInstrMXSignalConfigurationState.Committed)
            {
                State = RFmxInstrMXSignalConfigurationState.Changed;
            }
        }
    }
}
