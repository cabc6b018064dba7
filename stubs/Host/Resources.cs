// Stand-in for the host application's framework: its display strings (see README).

namespace NationalInstruments.InstrumentFramework.RFSigAn.Resources
{
    public static class Strings
    {
        public static string TransmitPower => "Transmit Power";

        public static string TXP => "TXP";

        public static string AdjacentChannelPower => "Adjacent Channel Power";

        public static string ACP => "ACP";

        public static string ModulationAccuracy => "Modulation Accuracy";

        public static string ModAcc => "ModAcc";

        public static string TraceLabel => "Trace";

        public static string PowerTrace => "Power Trace";

        public static string SecondsAxisLabel => "Time (s)";

        public static string SpectrumDataNotSupported => "Spectrum data is not supported in this mode.";
    }
}
