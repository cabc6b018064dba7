// Stand-in for the instrument driver's session (simulated instrument), see README. It holds its
// signal configurations in memory and measures nothing itself.
using System;
using System.Collections.Generic;
using NationalInstruments.RFmx.BTMX;

namespace NationalInstruments.RFmx.InstrMX
{
    public enum RFmxInstrMXPersonalities
    {
        BT = 1,
        RFmxBT = BT
    }

    public enum RFmxInstrMXSignalConfigurationState
    {
        /// <summary>Never committed.</summary>
        None,
        /// <summary>Committed, unchanged since.</summary>
        Committed,
        /// <summary>Committed once, changed since (a measurement selection or attribute reset).</summary>
        Changed
    }

    /// <summary>An instrument session holding BT signal configurations by name ("" = default).</summary>
    public sealed class RFmxInstrMX : IDisposable
    {
        internal readonly Dictionary<string, RFmxBTMX> BTSignals = new Dictionary<string, RFmxBTMX>();

        public RFmxInstrMX(string resourceName, string optionString)
        {
        }

        /// <summary>Throws for a signal this session does not know.</summary>
        public int GetSignalConfigurationState(string selectorString, RFmxInstrMXPersonalities personality, out RFmxInstrMXSignalConfigurationState signalConfigurationState, out ulong numberOfResults)
        {
            RFmxBTMX signal = FindSignal(selectorString);
            signalConfigurationState = signal.State;
            numberOfResults = (ulong)(signal.NamedResultNames.Count + (signal.UnnamedResultExists ? 1 : 0));
            return 0;
        }

        /// <summary>
        /// Answers the signal's active result name; isInitialResult is 1 while no measurement has
        /// run on the signal yet. Throws for a signal this session does not know.
        /// </summary>
        public int GetActiveResultName(string selectorString, RFmxInstrMXPersonalities personality, out string resultName, out int isInitialResult)
        {
            RFmxBTMX signal = FindSignal(selectorString);
            resultName = signal.ActiveResultName;
            isInitialResult = signal.HasRun ? 0 : 1;
            return 0;
        }

        public void Dispose()
        {
            BTSignals.Clear();
        }

        internal RFmxBTMX GetOrCreateBTSignal(string signalName)
        {
            RFmxBTMX signal;
            if (!BTSignals.TryGetValue(signalName, out signal))
            {
                signal = new RFmxBTMX();
                BTSignals.Add(signalName, signal);
            }
            return signal;
        }

        private RFmxBTMX FindSignal(string selectorString)
        {
            string signalName = Selector.GetName(selectorString, "signal::");
            RFmxBTMX signal;
            if (!BTSignals.TryGetValue(signalName, out signal))
            {
                throw new InvalidOperationException("The signal configuration '" + signalName + "' does not exist for this personality.");
            }
            return signal;
        }
    }

    /// <summary>Reads and builds selector strings ("signal::a/result::b/offset0").</summary>
    internal static class Selector
    {
        /// <summary>The name of the part that starts with prefix, or "" when there is none.</summary>
        internal static string GetName(string selectorString, string prefix)
        {
            foreach (string part in (selectorString ?? string.Empty).Split('/'))
            {
                if (part.StartsWith(prefix, StringComparison.Ordinal))
                {
                    return part.Substring(prefix.Length);
                }
            }
            return string.Empty;
        }

        internal static string Append(string selectorString, string part)
        {
            if (string.IsNullOrEmpty(part))
            {
                return selectorString;
            }
            if (string.IsNullOrEmpty(selectorString))
            {
                return part;
            }
            return selectorString + "/" + part;
        }
    }
}
