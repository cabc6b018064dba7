/*
 * Exercises the BT mode's mode operations against a simulated session, each test on a fresh
 * Plugin: which signal and result are current, the order of the result list, how selector strings
 * are built, how run-control calls reach the signal configuration, and the refusal of spectrum
 * data. The only thing tests share is the static IQ waveform, which no test changes. Selector
 * strings come from GetSelectorString followed by GetSnapshotStringSpecifiers, the same two steps
 * Selector takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments;
using NationalInstruments.InstrumentFramework.RFmx.BT;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using NationalInstruments.RFmx.BTMX;
using NationalInstruments.RFmx.InstrMX;
using Xunit;

namespace BT.Tests
{
    public class ModeOperationsTests
    {
        /// <summary>
        /// A single-sample waveform is enough because the tests only check that this same instance
        /// reaches the signal configuration (Assert.Same), not its values.
        /// </summary>
        private static readonly ComplexWaveform<ComplexSingle> IQ = ComplexWaveform<ComplexSingle>.FromArray1D(new[] { new ComplexSingle(1, -1) });

        /// <summary>
        /// Projecting to tuples lets one Assert.Equal check the whole list, including its order.
        /// </summary>
        private static IEnumerable<(string, string, ResultType)> Listed(Plugin p) =>
            p.Ops.GetAllResults().Select(result => (result.ResultName, result.DisplayName, result.ResultType));

        /// <summary>
        /// Builds the selector in two passes: GetSelectorString makes the base string from the
        /// keys, then GetSnapshotStringSpecifiers rewrites it by ref, which is where snapshot
        /// results gain their result part.
        /// </summary>
        private static string Selector(Plugin p, IDictionary<string, int> keys)
        {
            p.Ops.GetSelectorString(keys, out string selector);
            p.Ops.GetSnapshotStringSpecifiers(keys, ref selector);
            return selector;
        }

        [Fact]
        public void SignalAndResults_FollowTheCommittedSignalsActiveResultAndTheChosenResult()
        {
            var p = new Plugin();
            // Right after Initialize, the signal name is the one passed in and no result is chosen
            // yet.
            Assert.Equal((Plugin.SignalName, ""), (p.Ops.ActiveSignalName, p.Ops.CurrentResultName));

            // Initiating on the signal itself makes "run1" its active result;
            // ChangeSignalConfigurationName then reads that back as the current, Active result.
            p.Signal.Initiate("", "run1");
            p.Ops.ChangeSignalConfigurationName(Plugin.SignalName, p.Session);
            Assert.Equal(("run1", ResultType.Active), (p.Ops.CurrentResultName, p.Ops.CurrentResult.ResultType));
            p.Ops.ChangeResult(new Result("stored", ResultType.Persistent));
            Assert.Equal("stored", p.Ops.CurrentResultName);

            // Only a committed signal has an active result name: a changed one gets the unnamed result.
            p.Ops.EnableDefaultMeasurement();
            // EnableDefaultMeasurement changes the signal configuration, so it is no longer
            // committed when the name is re-read.
            p.Ops.ChangeSignalConfigurationName(Plugin.SignalName, p.Session);
            Assert.Equal("", p.Ops.CurrentResultName);

            var snapshot = new Result("snap", ResultType.Snapshot);
            // Monitor mode sets both the signal name and the current result directly, and the
            // given snapshot heads the result list as the same object.
            p.Ops.InitializeForMonitorMode("other", snapshot, p.Session);
            Assert.Equal("other", p.Ops.ActiveSignalName);
            Assert.Same(snapshot, p.Ops.CurrentResult);
            Assert.Same(snapshot, p.Ops.GetAllResults().First());
        }

        [Fact]
        public void GetAllResults_PutsTheActiveResultFirstOnce_AndNamesTheUnnamedResult()
        {
            var p = new Plugin();
            p.Signal.Initiate("", "r0");
            p.Signal.Initiate("", "");
            p.Signal.Initiate("", "r1");
            // r1, the last one initiated, is the active result; the unnamed one is listed with the
            // display name "**Result".
            p.Ops.ChangeSignalConfigurationName(Plugin.SignalName, p.Session);

            Assert.Equal(
                new[] { ("r1", "r1", ResultType.Active), ("r0", "r0", ResultType.Persistent), ("", "**Result", ResultType.Persistent) },
                Listed(p));
        }

        [Fact]
        public void GetAllResults_ListsAnUnnamedActiveResultOnlyOnce_First()
        {
            var p = new Plugin();
            p.Ops.AnalyzeIQWaveform(IQ);
            p.Ops.ChangeResult(new Result("named", ResultType.Persistent));
            // The unnamed active result left by the first analysis shows up once, as Active, and
            // not again as a persistent "**Result" entry.
            p.Ops.AnalyzeIQWaveform(IQ);

            Assert.Equal(new[] { ("", "", ResultType.Active), ("named", "named", ResultType.Persistent) }, Listed(p));
        }

        [Fact]
        public void SelectorStrings_PutTheSignalBeforeTheAppendedPartsAndTheResultAfter()
        {
            var p = new Plugin();
            p.Ops.ChangeResult(new Result("r", ResultType.Persistent));
            var actions = new SelectorStringActionBuilder();
            // The appended action adds a "port::p0" part; the expected string shows it lands
            // between the signal part and the result part.
            actions.ModeSelectorStringAppendActions.Add((IModeOperations ops, IDictionary<string, int> keys, ref string selector) => selector = SelectorStringUtility.AppendSelectorString(selector, "port::p0"));

            Assert.Equal(0, p.Ops.GetSelectorString(new Dictionary<string, int> { { "BTSignal", 0 }, { "BTResult", 0 } }, out string value, actions));
            Assert.Equal("signal::sig/port::p0/result::r", value);
            // With no BTSignal key, only the result part is produced.
            Assert.Equal("result::r", Selector(p, new Dictionary<string, int> { { "BTResult", 0 } }));
        }

        [Fact]
        public void GetSelectorString_NestsTheOffsetAndSlotKeysOfRepeatedResults()
        {
            var p = new Plugin();
            p.Ops.ChangeResult(new Result("r", ResultType.Persistent));
            var offsets = p.Collections["Adjacent Channel Power"].Single();
            var slots = p.Collections["Transmit Power"].Single();
            ((IIntegerAttribute)slots.NumberOfRepeatedAttributesIndicatorAttribute).CurrentValue = 2;

            // A setting in a repeated collection (offset frequency) gets the signal part and the
            // offset index but no result part.
            Assert.Equal("signal::sig/offset2", Selector(p, offsets.Instances[2].Attributes.GetAttributeFromTag(AttributeTag.ACP_OffsetFrequency.ToString()).InstrumentSelectorIDs));
            // A result in the same collection gets the result part before the offset index.
            Assert.Equal("signal::sig/result::r/offset3", Selector(p, offsets.Instances[3].Attributes.GetAttributeFromTag(AttributeTag.ACP_Results_UpperOffset_Margin.ToString()).InstrumentSelectorIDs));
            // The slot count indicator is set to 2 before instance 1 of the Transmit Power
            // collection is addressed.
            Assert.Equal("signal::sig/result::r/slot1", Selector(p, slots.Instances[1].Attributes.First().InstrumentSelectorIDs));
        }

        [Theory]
        [InlineData(ResultType.Snapshot, false, "signal::sig/result::snap")]
        [InlineData(ResultType.Snapshot, true, "signal::sig/result::snap")]
        [InlineData(ResultType.Persistent, false, "signal::sig")]
        public void SnapshotResults_AreAddressedOnceThroughTheirSnapshotName(ResultType resultType, bool withResultKey, string expected)
        {
            var p = new Plugin();
            p.Ops.ChangeResult(new Result("snap", resultType));
            // For a snapshot result, the result part appears whether or not a BTResult key is
            // given, and only once when it is.
            var keys = new Dictionary<string, int> { { "BTSignal", 0 } };
            if (withResultKey)
            {
                keys.Add("BTResult", 0);
            }

            Assert.Equal(expected, Selector(p, keys));
        }

        [Fact]
        public void RunControl_DrivesTheInstrumentsSignalConfiguration()
        {
            var p = new Plugin();
            p.Ops.ChangeResult(new Result("r", ResultType.Persistent));

            // The default measurement is Txp with all traces enabled.
            Assert.Equal(0, p.Ops.EnableDefaultMeasurement());
            Assert.Equal((RFmxBTMXMeasurementTypes.Txp, true), (p.Signal.SelectedMeasurements, p.Signal.AllTracesEnabled));
            // Initiate commits the signal and makes the current result "r" its active result name.
            Assert.Equal(0, p.Ops.Initiate());
            Assert.Equal((RFmxInstrMXSignalConfigurationState.Committed, "r"), (p.Signal.State, p.Signal.ActiveResultName));
            Assert.Equal(0, p.Ops.WaitForMeasurementComplete(10.0, null));
            Assert.True(p.Ops.IsMeasurementDone());
            // Aborting clears the done state that WaitForMeasurementComplete set.
            Assert.Equal(0, p.Ops.AbortMeasurements(""));
            Assert.False(p.Ops.IsMeasurementDone());

            // The "signal::sig/" part of the selector is removed, and the numeric id is passed on
            // unchanged as the property id.
            Assert.Equal(0, p.Ops.ResetAttribute("signal::sig/offset1", 11554819));
            Assert.Equal(("offset1", (RFmxBTMXPropertyId)11554819), p.Signal.ResetAttributes.Single());
            Assert.Equal(0, p.Ops.Commit(""));
            Assert.Equal(RFmxInstrMXSignalConfigurationState.Committed, p.Signal.State);

            ((AutoLevelAttribute)p[AttributeTag.AutoLevel]).ModeOperations = p.Ops;
            p.Set(AttributeTag.AutoLevel_Measurement_Interval, 0.02);
            ((ActionAttribute)p[AttributeTag.AutoLevel_ActionButton]).Invoke();
            Assert.Equal(new[] { 0.02 }, p.Signal.AutoLevelIntervals);

            p.Signal.SelectedPorts = "rf0/in0";
            p.Ops.GetSelectedPorts(out string ports);
            Assert.Equal("rf0/in0", ports);
            p.Ops.SendSoftwareEdgeTrigger();
            Assert.Equal(1, p.Signal.SoftwareEdgeTriggerCount);
            p.Ops.AnalyzeIQWaveform(IQ);
            // The waveform is recorded under the current result's name.
            Assert.Same(IQ, p.Signal.AnalyzedIQWaveforms["r"]);

            p.Ops.Dispose();
            Assert.True(p.Signal.IsDisposed);
        }

        [Fact]
        public void AnalyzeSpectrumWaveform_RefusesWithTheHostsMessage()
        {
            var p = new Plugin();

            // The refusal is a plain Exception carrying the resource string as its message.
            var refusal = Assert.Throws<Exception>(() => p.Ops.AnalyzeSpectrumWaveform(new Spectrum<float>(4)));
            Assert.Equal(Strings.SpectrumDataNotSupported, refusal.Message);
        }
    }
}
