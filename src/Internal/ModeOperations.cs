/*
 * Connects a Bluetooth signal configuration, held in the BT property, to the mode operations
 * interface. Initialization takes the named or default signal configuration from an instrument
 * session, and most measurement, commit, fetch and status calls are passed on to it. Shared state
 * is the active signal name plus two results: the active result, read from the session, and the
 * current result, which picks the result used by Initiate, the status calls and the selector
 * strings. Initialize or InitializeForMonitorMode must run before any pass-through method, because
 * BT is null until then and again after Dispose. Fetch methods remove the signal specifier from
 * their selector strings and reshape raw trace arrays into waveform types used for plotting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.RFmx.BTMX;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.BT.Resources;
using NationalInstruments.RFmx.InstrMX;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Internal
{
    internal sealed class ModeOperations : IModeOperationsInternal
    {
        /// <summary>
        /// Key under which FetchAbsolutePowerTrace stores a plot visual specifier value of 0 on
        /// each segment spectrum it builds.
        /// </summary>
        private const string PlotVisualSpecifierTag = "PlotVisualSpecifier";
        /// <summary>
        /// Name given to the single waveform that FetchModAccConstellationTrace returns.
        /// </summary>
        private const string ModAccConstellation = "Constellation";

        private readonly RFmxInstrMXPersonalities _personalityID = RFmxInstrMXPersonalities.BT;
        /// <summary>
        /// An empty name means the session's default BT signal configuration is used, as both
        /// initialization paths show.
        /// </summary>
        private string _activeSignalName = "";
        /// <summary>
        /// _currentResult is the result that measurements and selector strings use. _activeResult
        /// is the session's active result and is always placed first by GetAllResults. Both start
        /// as an unnamed active result.
        /// </summary>
        private Result _currentResult = new Result(string.Empty, ResultType.Active);
        private Result _activeResult = new Result(string.Empty, ResultType.Active);

        public ModeOperations(RFmxAttributeInfo limitedConfigurationChangeAttributeInfo)
        {
            LimitedConfigurationChangeAttributeInfo = limitedConfigurationChangeAttributeInfo;
        }

        public string ActiveSignalName
        {
            get { return _activeSignalName; }
        }

        public string CurrentResultName
        {
            get { return _currentResult.ResultName; }
        }

        public Result CurrentResult
        {
            get { return _currentResult; }
        }

        public RFmxInstrMXPersonalities PersonalityID
        {
            get { return _personalityID; }
        }

        /// <summary>
        /// Always false, because this class keeps no cached result.
        /// </summary>
        public bool CachedResultAvailable
        {
            get 
            { 
                return false;
            }
        }

        public RFmxAttributeInfo LimitedConfigurationChangeAttributeInfo { get; }

        /// <summary>
        /// The signal configuration that every pass-through method acts on. It is null before
        /// initialization and after Dispose, so those methods would throw on a null reference.
        /// </summary>
        private RFmxBTMX BT { get; set; }

        /// <summary>
        /// Full initialization is the same as switching to signalName, so the active result is also
        /// read back from the session here.
        /// </summary>
        public void Initialize(string signalName, RFmxInstrMX instrSession)
        {
            ChangeSignalConfigurationName(signalName, instrSession);
        }

        /// <summary>
        /// Unlike ChangeSignalConfigurationName, this does not ask the session for the active
        /// result. The caller's result becomes both the active result and the current result.
        /// </summary>
        public void InitializeForMonitorMode(string signalName, Result result, RFmxInstrMX instrSession)
        {
            _activeSignalName = signalName;
            if (string.IsNullOrEmpty(signalName))
            {
                this.BT = instrSession.GetBTSignalConfiguration();
            }
            else
            {
                this.BT = instrSession.GetBTSignalConfiguration(signalName);
            }
            _activeResult = result;
            _currentResult = result;
        }

        /// <summary>
        /// Rebinds BT to the named configuration, or to the default one when the name is null or
        /// empty, then sets both results. Only a Committed configuration gets the session's active
        /// result name. Any other state, including a failed query, gives an unnamed active result.
        /// The current result is reset to the active one, which drops any earlier ChangeResult
        /// choice.
        /// </summary>
        public void ChangeSignalConfigurationName(string newSignalName, RFmxInstrMX instrSession)
        {
            _activeSignalName = newSignalName;
            if (string.IsNullOrEmpty(newSignalName))
            {
                this.BT = instrSession.GetBTSignalConfiguration();
            }
            else
            {
                this.BT = instrSession.GetBTSignalConfiguration(newSignalName);
            }

            RFmxInstrMXSignalConfigurationState state = RFmxInstrMXSignalConfigurationState.None;
            ulong numberOfResults = 0;

            // If the query throws, state stays None, and the code below takes the unnamed-result
            // branch.
            try
            {
                string signalString = SelectorStringUtility.BuildSignalString(_activeSignalName);
                instrSession.GetSignalConfigurationState(signalString, _personalityID, out state, out numberOfResults);
            }
            catch (Exception)
            {
                // Personality is not configured
            }
            if (state == RFmxInstrMXSignalConfigurationState.Committed)
            {
                _activeResult = new Result(GetActiveResultName(instrSession), ResultType.Active);
            }
            else
            {
                _activeResult = new Result("", ResultType.Active);
            }
            _currentResult = _activeResult;
        }

        /// <summary>
        /// Changes only the result that later measurement calls address. The active result and BT
        /// stay unchanged.
        /// </summary>
        public void ChangeResult(Result newResult)
        {
            _currentResult = newResult;
        }

        /// <summary>
        /// Each named result is marked Active when its name equals the active result's name, and
        /// Persistent otherwise. An unnamed result gets an empty name and the display text
        /// "**Result". All matches are then removed and the active result is put at index 0.
        /// Example: names {"A","B"} with active "A" give [A (Active), B (Persistent)]. With an
        /// unnamed active result and no results in the session, the list holds only that unnamed
        /// active result.
        /// </summary>
        public IEnumerable<Result> GetAllResults()
        {
            string[] allNamedResults = new string[] { };
            bool unnamedResultExists = false;

            // When this call throws, the array stays empty and the flag stays false, so the
            // returned list holds only the active result.
            try
            {
                this.BT.GetAllNamedResultNames(string.Empty, out allNamedResults, out unnamedResultExists);
            }
            catch (Exception)
            {
                // Personality is not configured, no results are available
            }

            List<Result> results = new List<Result>();
            foreach (string resultName in allNamedResults)
            {
                ResultType type = resultName.Equals(_activeResult.ResultName) ? ResultType.Active : ResultType.Persistent;
                results.Add(new Result(resultName, type));
            }

            if (unnamedResultExists)
            {
                string unnamedResultName = string.Empty;
                ResultType unnamedResultType = unnamedResultName.Equals(_activeResult.ResultName) ? ResultType.Active : ResultType.Persistent;
                results.Add(new Result(unnamedResultName, "**Result", unnamedResultType));
            }

            // To avoid duplicates in the results list, remove the result that has the same name as the active result
            results.RemoveWhere(result => { return result.ResultName.Equals(_activeResult.ResultName); });
            results.Insert(0, _activeResult);
            return results;
        }

        public int AbortMeasurements(string selectorString)
        {
            return this.BT.AbortMeasurements(selectorString);
        }

        public int Commit(string selectorString)
        {
            return this.BT.Commit(selectorString);
        }

        public void Dispose()
        {
            if (this.BT != null)
            {
                this.BT.Dispose();
                this.BT = null;
            }
        }

        /// <summary>
        /// Signal and result parts come from GetStringSpecifiers. Then each other key adds an
        /// offset or slot specifier with its value, in dictionary enumeration order. Example:
        /// {"BTSignal": 0, "offset": 2} gives the active signal string followed by an offset
        /// specifier for 2. The method always returns 0.
        /// </summary>
        public int GetSelectorString(IDictionary<string, int> selectorStringDictionary, out string value, SelectorStringActionBuilder selectorStringActionBuilder = null)
        {
            // A null builder counts as having no append actions.
            string stringSpecifiers = GetStringSpecifiers(selectorStringDictionary, selectorStringActionBuilder?.ModeSelectorStringAppendActions ?? new List<SelectorStringActionBuilder.ModeSelectorStringBuilderDelegate>());

            // BTSignal and BTResult are skipped because GetStringSpecifiers has already added
            // them.
            foreach (KeyValuePair<string, int> kvp in selectorStringDictionary)
            {
                if (!kvp.Key.Equals("BTSignal") &&
                    !kvp.Key.Equals("BTResult"))
                {
                    // The match is case-sensitive and checks "offset" first, so a key containing
                    // both words becomes an offset specifier. A key matching neither word leaves
                    // the string unchanged.
                    if (kvp.Key.Contains("offset"))
                    {
                        stringSpecifiers = RFmxBTMX.BuildOffsetString(stringSpecifiers, kvp.Value);
                    }
                    else if (kvp.Key.Contains("Slot"))
                    {
                        stringSpecifiers = RFmxBTMX.BuildSlotString(stringSpecifiers, kvp.Value);
                    }
                    else
                    {
                        stringSpecifiers += string.Empty;
                    }
                }
            }
            value = stringSpecifiers;
            return 0;
        }

        /// <summary>
        /// The snapshot result specifier is appended only for a snapshot current result and a
        /// dictionary that has the signal key but no result key. When BTResult is present,
        /// GetStringSpecifiers has already added the snapshot name.
        /// </summary>
        public void GetSnapshotStringSpecifiers(IDictionary<string, int> selectorStringDictionary, ref string selectorString)
        {
            if (_currentResult.IsSnapshot() && selectorStringDictionary.ContainsKey("BTSignal") && !selectorStringDictionary.ContainsKey("BTResult"))
            {
                string snapshotResultName = CurrentResult.SnapshotResultName;
                selectorString = SelectorStringUtility.AppendSelectorString(selectorString, RFmxBTMX.BuildResultString(snapshotResultName));
            }
        }

        /// <summary>
        /// Uses the current result name, so Initiate, WaitForMeasurementComplete and
        /// IsMeasurementDone all address the result chosen by ChangeResult or by initialization.
        /// </summary>
        public int Initiate()
        {
            return this.BT.Initiate(string.Empty, CurrentResultName);
        }

        /// <summary>
        /// Analysis results are stored under the current result name, where later fetches for that
        /// result read them.
        /// </summary>
        public void AnalyzeIQWaveform(NationalInstruments.ComplexWaveform<NationalInstruments.ComplexSingle> waveform)
        {
            this.BT.AnalyzeIQ1Waveform(string.Empty, CurrentResultName, waveform, true, 0);
        }

        public void AnalyzeSpectrumWaveform(NationalInstruments.Spectrum<float> spectrum)
        {
            // Spectrum input is not accepted in this mode, so every call throws with the
            // framework's message.
            throw new Exception(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.SpectrumDataNotSupported);
        }

        public int WaitForMeasurementComplete(double timeout, IInstrumentNotificationCollection notificationCollection)
        {
            return this.BT.WaitForMeasurementComplete(RFmxBTMX.BuildResultString(CurrentResultName), timeout);
        }

        /// <summary>
        /// Returns 0 and leaves the configuration unchanged.
        /// </summary>
        public int ConfigureFrequencyStartStop(string selectorString, double startFrequency, double stopFrequency)
        {
            return 0;
        }

        /// <summary>
        /// Selects Txp as the measurement for the whole signal, using an empty selector.
        /// </summary>
        public int EnableDefaultMeasurement()
        {
            return this.BT.SelectMeasurements(string.Empty, RFmxBTMXMeasurementTypes.Txp, true);
        }

        public int ResetAttribute(string selectorString, int identifier)
        {
            // The framework passes the identifier as an int, and it is cast to a BT property id
            // here. The signal part is removed because BT already addresses one signal
            // configuration.
            return this.BT.ResetAttribute(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), (RFmxBTMXPropertyId)identifier);
        }

        /// <summary>
        /// Returns 0 and imports nothing.
        /// </summary>
        public int ImportGenerationConfiguration(string filePath)
        {
            return 0;
        }

        public bool IsMeasurementDone()
        {
            // Stays false unless the status check sets it.
            bool isDone = false;
            this.BT.CheckMeasurementStatus(RFmxBTMX.BuildResultString(CurrentResultName), out isDone);
            return isDone;
        }

        public void AutoLevel(double measurementInterval, double measurementBandwidth)
        {
            double tempReferenceLevel;
            // Auto-levels over measurementInterval. The reference level this call reports is not
            // returned to the caller.
            this.BT.AutoLevel(string.Empty, measurementInterval, out tempReferenceLevel);
        }

        public void GetSelectedPorts(out string selectedPorts)
        {
            this.BT.GetSelectedPorts(string.Empty, out selectedPorts);
        }

        /// <summary>
        /// Fetches the power trace into the caller's waveform and then gives it the framework's
        /// power-trace channel name.
        /// </summary>
        public int FetchTxPAnalogWaveform(string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            int returnVal = this.BT.Txp.Results.FetchPowerTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref analogWaveform);
            analogWaveform.ChannelName = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.PowerTrace;
            return returnVal;
        }

        public int FetchFrequencyRangeSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum)
        {
            return this.BT.FrequencyRange.Results.FetchSpectrum(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref spectrum);
        }

        public int FetchTwentydBBandwidthSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum)
        {
            return this.BT.TwentydBBandwidth.Results.FetchSpectrum(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref spectrum);
        }

        public int FetchAcpSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum)
        {
            return this.BT.Acp.Results.FetchSpectrum(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref spectrum);
        }

        /// <summary>
        /// Turns one absolute power trace into one two-point spectrum per sample, so each frequency
        /// bin is drawn as a flat segment. Only the first selector string is used. Example: start
        /// 1000 Hz, increment 10 Hz, i = 2 gives a segment width of 6 Hz and a segment from 1017 Hz
        /// to 1023 Hz, centred on the 1020 Hz bin.
        /// </summary>
        public int FetchAbsolutePowerTrace(string[] selectorStrings, double timeout, out Spectrum<float>[] spectrums)
        {
            Spectrum<float> trace = new Spectrum<float>(0);
            int returnVal = this.BT.Acp.Results.FetchAbsolutePowerTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorStrings[0]), timeout, ref trace);

            int plotVisualSpecifier = 0;
            spectrums = new Spectrum<float>[trace.SampleCount];
            double freqIncr = trace.FrequencyIncrement;
            double startFreq = trace.StartFrequency;
            NationalInstruments.DataInfrastructure.Buffer<float> power = trace.Samples;
            // At 0.6 of a bin, adjacent segments leave a gap of 0.4 bin between them and do not
            // touch.
            double segmentWidth = 0.6 * freqIncr; //avoiding scalloping effect
            for (int i = 0; i < trace.SampleCount; i++)
            {
                // Repeating the same power value twice draws a horizontal line across the segment.
                float[] dataArray = new[] { power[i], power[i] };
                spectrums[i] = Spectrum<float>.FromArray1D(dataArray);
                // Subtracting half the width centres the segment on the bin frequency startFreq +
                // i * freqIncr.
                spectrums[i].StartFrequency = startFreq + i * freqIncr - segmentWidth / 2.0f;
                spectrums[i].FrequencyIncrement = segmentWidth;
                spectrums[i].ExtendedProperties.Add(PlotVisualSpecifierTag, plotVisualSpecifier);
            }

            return returnVal;
        }

        /// <summary>
        /// Pairs the fetched x and y arrays into points, using x's length, so y must be at least as
        /// long as x or the indexing throws. The waveform is labelled with the Df1max resource
        /// string.
        /// </summary>
        public int FetchModAccDf1maxWaveform(string selectorString, double timeout, out PointWaveform pointWaveform)
        {
            float[] x = null;
            float[] y = null;

            int returnVal = this.BT.ModAcc.Results.FetchDf1maxTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref x, ref y);

            Point[] points = new Point[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                points[i].X = x[i];
                points[i].Y = y[i];
            }

            pointWaveform = new PointWaveform(Strings.Df1max, points);
            return returnVal;
        }

        /// <summary>
        /// Same x/y pairing as the Df1max fetch, labelled Df2max.
        /// </summary>
        public int FetchModAccDf2maxWaveform(string selectorString, double timeout, out PointWaveform pointWaveform)
        {
            float[] x = null;
            float[] y = null;

            int returnVal = this.BT.ModAcc.Results.FetchDf2maxTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref x, ref y);

            Point[] points = new Point[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                points[i].X = x[i];
                points[i].Y = y[i];
            }

            pointWaveform = new PointWaveform(Strings.Df2max, points);
            return returnVal;
        }

        /// <summary>
        /// Same x/y pairing, using the BR frequency error trace.
        /// </summary>
        public int FetchModAccFrequencyErrorBRWaveform(string selectorString, double timeout, out PointWaveform pointWaveform)
        {
            float[] x = null;
            float[] y = null;

            int returnVal = this.BT.ModAcc.Results.FetchFrequencyErrorTraceBR(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref x, ref y);

            Point[] points = new Point[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                points[i].X = x[i];
                points[i].Y = y[i];
            }

            pointWaveform = new PointWaveform(Strings.FrequencyErrorBR, points);
            return returnVal;
        }

        /// <summary>
        /// Same x/y pairing, using the LE frequency error trace.
        /// </summary>
        public int FetchModAccFrequencyErrorLEWaveform(string selectorString, double timeout, out PointWaveform pointWaveform)
        {
            float[] x = null;
            float[] y = null;

            int returnVal = this.BT.ModAcc.Results.FetchFrequencyErrorTraceLE(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref x, ref y);

            Point[] points = new Point[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                points[i].X = x[i];
                points[i].Y = y[i];
            }

            pointWaveform = new PointWaveform(Strings.FrequencyErrorLE, points);
            return returnVal;
        }

        /// <summary>
        /// Same x/y pairing, using the EDR frequency error trace.
        /// </summary>
        public int FetchModAccFrequencyErrorWiPlusW0EdrWaveform(string selectorString, double timeout, out PointWaveform pointWaveform)
        {
            float[] x = null;
            float[] y = null;

            int returnVal = this.BT.ModAcc.Results.FetchFrequencyErrorWiPlusW0TraceEdr(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref x, ref y);

            Point[] points = new Point[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                points[i].X = x[i];
                points[i].Y = y[i];
            }

            pointWaveform = new PointWaveform(Strings.FrequencyErrorWiPlusW0EDR, points);
            return returnVal;
        }

        public int FetchModAccFrequencyWaveform(string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            return this.BT.ModAcc.Results.FetchFrequencyTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref analogWaveform);
        }

        /// <summary>
        /// Only the first selector string is used. The whole trace is wrapped into one named
        /// waveform and returned as a sequence with a single item.
        /// </summary>
        public int FetchModAccConstellationTrace(string[] selectorStrings, double timeout, out IEnumerable<GenericWaveform<ComplexSingle>> modAccConstellationArray)
        {
            ComplexSingle[] constellationTrace = new ComplexSingle[0];

            int returnVal = this.BT.ModAcc.Results.FetchConstellationTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorStrings[0]), timeout, ref constellationTrace);
            modAccConstellationArray = new GenericWaveform<ComplexSingle>(ModAccConstellation, constellationTrace).ToEnumerable();

            return returnVal;
        }

        /// <summary>
        /// The raw per-symbol array has no timing, so it is wrapped with index timing, which puts
        /// symbol k at x = k.
        /// </summary>
        public int FetchModAccDEVMPerSymbolWaveform(string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            float[] data = null;

            int returnVal = this.BT.ModAcc.Results.FetchDevmPerSymbolTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref data);

            analogWaveform = CreateAnalogWaveformFromDataArray(data);

            return returnVal;
        }

        /// <summary>
        /// Same wrapping as the per-symbol DEVM fetch, so the horizontal axis is the sample index.
        /// </summary>
        public int FetchModAccRmsDEVMWaveform(string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform)
        {
            float[] data = null;

            int returnVal = this.BT.ModAcc.Results.FetchRmsDevmTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref data);

            analogWaveform = CreateAnalogWaveformFromDataArray(data);

            return returnVal;
        }

        public int FetchModAccCSDetrendedPhaseWaveform(string selectorString, double timeout, ref AnalogWaveform<float> csDetrendedPhase)
        {
            return this.BT.ModAcc.Results.FetchCSDetrendedPhaseTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref csDetrendedPhase);
        }

        /// <summary>
        /// FetchCSToneTrace returns amplitude and phase together. The phase goes into a local
        /// variable and is discarded.
        /// </summary>
        public int FetchModAccCSToneAmplitudeWaveform(string selectorString, double timeout, ref AnalogWaveform<float> csToneAmplitude)
        {
            AnalogWaveform<float> csTonePhase = null;

            return this.BT.ModAcc.Results.FetchCSToneTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref csToneAmplitude, ref csTonePhase);
        }

        /// <summary>
        /// Mirror of the amplitude fetch: here the amplitude is fetched into a local variable and
        /// discarded.
        /// </summary>
        public int FetchModAccCSTonePhaseWaveform(string selectorString, double timeout, ref AnalogWaveform<float> csTonePhase)
        {
            AnalogWaveform<float> csToneAmplitude = null;

            return this.BT.ModAcc.Results.FetchCSToneTrace(SelectorStringUtility.RemoveSignalSpecifierFromSelectorString(selectorString), timeout, ref csToneAmplitude, ref csTonePhase);
        }

        public void SendSoftwareEdgeTrigger()
        {
            this.BT.SendSoftwareEdgeTrigger();
        }

        /// <summary>
        /// Gives the array regular timing with an increment of 1.0 starting at 0.0. A 5-sample
        /// array therefore plots at x = 0 through 4. The timing is set through the waveform's
        /// service interface without raising a changed event.
        /// </summary>
        private AnalogWaveform<float> CreateAnalogWaveformFromDataArray(float[] dataArray)
        {
            var analogWaveform = AnalogWaveform<float>.FromArray1D(dataArray);
            var analogWaveformSvc = ((IServiceProvider)analogWaveform).GetService(typeof(NationalInstruments.Restricted.IAnalogWaveformService2<float>)) as NationalInstruments.Restricted.IAnalogWaveformService2<float>;
            PrecisionTimeSpan waveformIncrement = new PrecisionTimeSpan(1.0);
            PrecisionTimeSpan waveformStartTime = new PrecisionTimeSpan(0.0);
            analogWaveformSvc.SetTimingNoChangedEvent(PrecisionWaveformTiming.CreateWithRegularInterval(waveformIncrement, waveformStartTime));
            return analogWaveform;
        }

        /// <summary>
        /// Reads the session's active result name for the active signal. Any exception returns an
        /// empty name, which is the same as the unnamed result.
        /// </summary>
        private string GetActiveResultName(RFmxInstrMX instrSession)
        {
            string resultName = string.Empty;
            int initialResult = 0;
            try
            {
                string signalString = SelectorStringUtility.BuildSignalString(ActiveSignalName);
                instrSession.GetActiveResultName(signalString, PersonalityID, out resultName, out initialResult);
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return resultName;
        }

        /// <summary>
        /// Builds the specifier in a fixed order. First, each append action runs in turn and may
        /// rewrite the text through the ref argument. Next, the active signal string is put in
        /// front of that text. Last, the result string is added at the end. Example: an action that
        /// yields X, with signal S and result R, gives signal(S), then X, then result(R).
        /// </summary>
        private string GetStringSpecifiers(
            IDictionary<string, int> selectorStringDictionary,
            IEnumerable<SelectorStringActionBuilder.ModeSelectorStringBuilderDelegate> stringAppendActions)
        {
            string stringSpecifiers = string.Empty;

            foreach (var stringAppendAction in stringAppendActions)
            {
                stringAppendAction.Invoke(this, selectorStringDictionary, ref stringSpecifiers);
            }

            if (selectorStringDictionary.ContainsKey("BTSignal"))
            {
                stringSpecifiers = SelectorStringUtility.AppendSelectorString(SelectorStringUtility.BuildSignalString(_activeSignalName), stringSpecifiers);
            }
            if (selectorStringDictionary.ContainsKey("BTResult"))
            {
                // Snapshot results are addressed by their snapshot result name, and all other
                // results by their ordinary name.
                var resultName = CurrentResult.ResultType == ResultType.Snapshot ? CurrentResult.SnapshotResultName : CurrentResult.ResultName;
                stringSpecifiers = SelectorStringUtility.AppendSelectorString(stringSpecifiers, RFmxBTMX.BuildResultString(resultName));
            }

            return stringSpecifiers;
        }
    }
}
