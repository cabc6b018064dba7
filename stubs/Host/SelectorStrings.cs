// Stand-in for the host application's framework: selector strings (see README).

using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Selector strings: parts such as "signal::name", "result::name", "offset0" joined with "/".
    /// </summary>
    public static class SelectorStringUtility
    {
        private const string SignalPrefix = "signal::";

        /// <summary>
        /// "" for a null or empty name, else "signal::" + name.
        /// </summary>
        public static string BuildSignalString(string signalName)
        {
            return string.IsNullOrEmpty(signalName) ? string.Empty : SignalPrefix + signalName;
        }

        /// <summary>
        /// The two selector strings joined with "/" (either alone when the other is empty), as
        /// the driver joins them.
        /// </summary>
        public static string AppendSelectorString(string selectorString, string selectorStringToAppend)
        {
            return Selector.Append(selectorString, selectorStringToAppend);
        }

        /// <summary>
        /// The selector string without its "signal::name" part.
        /// </summary>
        public static string RemoveSignalSpecifierFromSelectorString(string selectorString)
        {
            return string.Join("/", selectorString.Split('/').Where(part => part.Length > 0 && !part.StartsWith(SignalPrefix)));
        }
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.Mode
{
    /// <summary>
    /// Actions that add mode-specific parts to a selector string as the mode builds it.
    /// </summary>
    public class SelectorStringActionBuilder
    {
        public delegate void ModeSelectorStringBuilderDelegate(IModeOperations modeOperations, IDictionary<string, int> selectorStringDictionary, ref string selectorString);

        public List<ModeSelectorStringBuilderDelegate> ModeSelectorStringAppendActions { get; } = new List<ModeSelectorStringBuilderDelegate>();
    }
}
