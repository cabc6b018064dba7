namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// Provides access to configuration lexicon.
  /// </summary>
  public static class ConfigurationLexicon
  {
    #region Private Constants
    /// <summary>
    /// These strings are stored keys for trace names, so renaming one breaks lookups by the old
    /// key.
    /// </summary>
    private const string ACPTraceKey = "ACPTrace";
    private const string TXPTraceKey = "TXPTrace";
    private const string FrequencyRangeTraceKey = "FrequencyRangeTrace";
    /// <summary>
    /// The key starts with a digit, unlike the property name TwentydBBandwidthTrace, so the two
    /// must not be derived from each other.
    /// </summary>
    private const string TwentydBBandwidthTraceKey = "20dBBandwidthTrace";
    private const string ModAccConstellationTraceKey = "ModAccConstellationTrace";
    private const string ModAccDf1maxTraceKey = "ModAccDf1maxTrace";
    private const string ModAccDf2maxTraceKey = "ModAccDf2maxTrace";
    private const string ModAccFrequencyErrorBRTraceKey = "ModAccFrequencyErrorBRTrace";
    private const string ModAccFrequencyErrorLETraceKey = "ModAccFrequencyErrorLETrace";
    /// <summary>
    /// The key spells "WiPlusW0" while the summary says "W1 + w0"; the key string is what gets
    /// matched.
    /// </summary>
    private const string ModAccFrequencyErrorWiPlusW0EDRTraceKey = "ModAccFrequencyErrorWiPlusW0EDRTrace";
    private const string ModAccFrequencyTraceKey = "ModAccFrequencyTrace";
    private const string ModAccDEVMPerSymbolTraceKey = "ModAccDEVMPerSymbolTrace";
    private const string ModAccRmsDEVMTraceKey = "ModAccRmsDEVMTrace";
    /// <summary>
    /// The three CS keys drop the "Trace" suffix that their property names carry, so a key cannot
    /// be built by appending "Trace".
    /// </summary>
    private const string ModAccCSDetrendedPhaseKey = "ModAccCSDetrendedPhase";
    private const string ModAccCSToneAmplitudeKey = "ModAccCSToneAmplitude";
    private const string ModAccCSTonePhaseKey = "ModAccCSTonePhase";
    #endregion

    /// <summary>
    /// Gets the value associated with ACP Trace configuration lexicon.
    /// </summary>
    public static string ACPTrace
    {
      // Each property returns its constant unchanged, so callers and stored settings share one
      // spelling per trace.
      get { return ACPTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with TXP Trace configuration lexicon.
    /// </summary>
    public static string TXPTrace
    {
      get { return TXPTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Frequency Range Trace configuration lexicon.
    /// </summary>
    public static string FrequencyRangeTrace
    {
      get { return FrequencyRangeTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with 20dB Bandwidth Trace configuration lexicon.
    /// </summary>
    public static string TwentydBBandwidthTrace
    {
      get { return TwentydBBandwidthTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc Constellation Trace configuration lexicon.
    /// </summary>
    public static string ModAccConstellationTrace
    {
      get { return ModAccConstellationTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc DF1max Trace configuration lexicon.
    /// </summary>
    public static string ModAccDf1maxTrace
    {
      get { return ModAccDf1maxTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc DF2max Trace configuration lexicon.
    /// </summary>
    public static string ModAccDf2maxTrace
    {
      get { return ModAccDf2maxTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc FrequencyError LETrace configuration lexicon.
    /// </summary>
    public static string ModAccFrequencyErrorLETrace
    {
      // The LE, BR and EDR frequency-error keys are separate, so each standard keeps its own trace
      // name.
      get { return ModAccFrequencyErrorLETraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc FrequencyError BRTrace configuration lexicon.
    /// </summary>
    public static string ModAccFrequencyErrorBRTrace
    {
      get { return ModAccFrequencyErrorBRTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc Frequency ErrorW1 + w0EDRTrace configuration lexicon.
    /// </summary>
    public static string ModAccFrequencyErrorWiPlusW0EDRTrace
    {
      get { return ModAccFrequencyErrorWiPlusW0EDRTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc FrequencyTrace configuration lexicon.
    /// </summary>
    public static string ModAccFrequencyTrace
    {
      get { return ModAccFrequencyTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc DEVMPer SymbolTrace configuration lexicon.
    /// </summary>
    public static string ModAccDEVMPerSymbolTrace
    {
      get { return ModAccDEVMPerSymbolTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc Rms DEVMTrace configuration lexicon.
    /// </summary>
    public static string ModAccRmsDEVMTrace
    {
      get { return ModAccRmsDEVMTraceKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc Detrended Phase Trace configuration lexicon.
    /// </summary>
    public static string ModAccCSDetrendedPhaseTrace
    {
      // Property name and returned key differ here, so search by key string when tracing usage.
      get { return ModAccCSDetrendedPhaseKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc Tone Amplitude Trace configuration lexicon.
    /// </summary>
    public static string ModAccCSToneAmplitudeTrace
    {
      get { return ModAccCSToneAmplitudeKey; }
    }

    /// <summary>
    /// Gets the value associated with Mod Acc Tone Phase Trace configuration lexicon.
    /// </summary>
    public static string ModAccCSTonePhaseTrace
    {
      get { return ModAccCSTonePhaseKey; }
    }
  }
}
