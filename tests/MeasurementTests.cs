/*
 * Checks each of the six BT measurements end to end: which settings and repeated collections it
 * creates, when its results and traces become visible, what Fetch returns for raw results, and how
 * its tier-one and tier-two panels are laid out. Tests write driver-like results straight into the
 * result objects under p.Signal, then call p.Fetch with a trace identifier and unwrap the returned
 * object array. Visibility tests follow one order: assert hidden, set the measurement's enabled
 * setting, then assert shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments;
using NationalInstruments.InstrumentFramework.RFmx.BT;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using Xunit;

namespace BT.Tests
{
    public class MeasurementTests
    {
        /// <summary>
        /// Twelve ModAcc trace identifiers; the first six are the default visible ones, and in the
        /// fetch test the trace at position k (counting from 1) is given k points so its length
        /// identifies it.
        /// </summary>
        private static readonly string[] ModAccTraces =
        {
            ConfigurationLexicon.ModAccDf1maxTrace, ConfigurationLexicon.ModAccDf2maxTrace, ConfigurationLexicon.ModAccFrequencyTrace,
            ConfigurationLexicon.ModAccCSDetrendedPhaseTrace, ConfigurationLexicon.ModAccDEVMPerSymbolTrace, ConfigurationLexicon.ModAccConstellationTrace,
            ConfigurationLexicon.ModAccRmsDEVMTrace, ConfigurationLexicon.ModAccFrequencyErrorBRTrace, ConfigurationLexicon.ModAccFrequencyErrorLETrace,
            ConfigurationLexicon.ModAccFrequencyErrorWiPlusW0EDRTrace, ConfigurationLexicon.ModAccCSToneAmplitudeTrace, ConfigurationLexicon.ModAccCSTonePhaseTrace
        };

        /// <summary>
        /// Samples(3) gives {0, 1, 2}; only the count matters to the tests that use it.
        /// </summary>
        private static float[] Samples(int count) => Enumerable.Range(0, count).Select(i => (float)i).ToArray();

        private static Spectrum<float> Spectrum(params float[] samples) => Spectrum<float>.FromArray1D(samples);

        /// <summary>
        /// Anything that is not a spectrum is cast to an analog waveform, so any other fetched type
        /// throws and fails the test.
        /// </summary>
        private static float[] Fetched(object data) => data is Spectrum<float> spectrum ? spectrum.Samples.ToArray() : ((AnalogWaveform<float>)data).Samples.ToArray();

        [Fact]
        public void TransmitPower_CreatesItsSlotCollectionPowerTraceAndPanel()
        {
            var p = new Plugin();
            var txp = p.Measurement("Transmit Power");
            // Transmit Power owns one repeated collection; setting its indicator to 2 makes two
            // slot instances.
            var slots = p.Collections[txp.Name].Single();
            ((IIntegerAttribute)slots.NumberOfRepeatedAttributesIndicatorAttribute).CurrentValue = 2;

            // Distinct().Single() requires every attribute in a slot to share one TXPSlotResult
            // index, and the two slots must use 0 and 1.
            Assert.Equal(new[] { 0, 1 }, slots.Instances.Select(slot => slot.Attributes.Select(attribute => attribute.InstrumentSelectorIDs["TXPSlotResult"]).Distinct().Single()));
            Assert.Same(p[AttributeTag.TXP_Results_AveragePowerMean], txp.PrimaryResultsAttributes.Single());
            // The trace becomes available only once a power trace result is present.
            p.Signal.Txp.Results.PowerTrace = AnalogWaveform<float>.FromArray1D(new[] { -10f, -11f });
            Assert.True(p.Trace(ConfigurationLexicon.TXPTrace).IsAvailable);
            Assert.Equal(new[] { -10f, -11f }, Fetched(p.Fetch(ConfigurationLexicon.TXPTrace).Single()));
            // Averaging enabled and count share row 0 of the tier-one panel.
            Assert.Equal("0.0=TXP_Averaging_Enabled 0.1=TXP_Averaging_Count", Plugin.Cells(p.TierOne(txp)));
            var item = p.TierTwo(txp);
            Assert.Equal(("TXP", "Transmit Power"), (item.Title, item.Identifier));
            Assert.Equal("TXP_BurstSynchronizationType Averaging:TXP_Averaging_Enabled Averaging:TXP_Averaging_Count Advanced:TXP_AllTracesEnabled", Plugin.Tags(item.CreateList()));
        }

        [Fact]
        public void TxPPowerTrace_IsRenamedToTheHostsPowerTraceLabel()
        {
            var p = new Plugin();
            p.Signal.Txp.Results.PowerTrace = AnalogWaveform<float>.FromArray1D(new[] { 1f });
            p.Signal.Txp.Results.PowerTrace.ChannelName = "Channel 0";

            // A channel name set by the driver, here "Channel 0", is replaced by the host's
            // power-trace label on fetch.
            Assert.Equal(Strings.PowerTrace, ((AnalogWaveform<float>)p.Fetch(ConfigurationLexicon.TXPTrace).Single()).ChannelName);
        }

        [Fact]
        public void AdjacentChannelPower_CreatesItsOffsetsSpectrumTraceAndPanel()
        {
            var p = new Plugin();
            var acp = p.Measurement("Adjacent Channel Power");
            var offsets = p.Collections[acp.Name].Single();

            // Five offsets are created, and the first attribute of each carries offset index 0 to
            // 4.
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, offsets.Instances.Select(offset => offset.Attributes.First().InstrumentSelectorIDs["BToffset"]));
            // The remaining attributes of an offset are its results, and their result index must
            // equal the offset's own index, here 3.
            Assert.All(offsets.Instances[3].Attributes.Skip(1), result => Assert.Equal(3, result.InstrumentSelectorIDs["BToffsetResult"]));
            Assert.Same(p[AttributeTag.ACP_Results_ReferenceChannelPower], acp.PrimaryResultsAttributes.Single());
            var reference = p[AttributeTag.ACP_Results_ReferenceChannelPower];
            // With units taken from the full settings, -12.5 formats to two decimals with a dBm
            // suffix.
            Assert.Equal("-12.50 dBm", reference.Formatter.Format(-12.5, reference.UnitsChecker.GetUnits(p.All)));
            p.Signal.Acp.Results.Spectrum = Spectrum(-50f, -40f);
            Assert.True(p.Trace(ConfigurationLexicon.ACPTrace).IsAvailable);
            // ACP fetch returns two entries: the spectrum, then an array of segments built from
            // the absolute power trace.
            var data = p.Fetch(ConfigurationLexicon.ACPTrace);
            Assert.Equal(new[] { -50f, -40f }, Fetched(data[0]));
            // With no absolute power trace set, the segment array is empty rather than null.
            Assert.Empty((Spectrum<float>[])data[1]);
            Assert.Equal(("ACP", "Adjacent Channel Power"), (p.TierTwo(acp).Title, p.TierTwo(acp).Identifier));
            Assert.Equal(
                "ACP_OffsetChannelMode ACP_NumberofOffsets ACP_BurstSynchronizationType Averaging:ACP_Averaging_Enabled Averaging:ACP_Averaging_Count",
                Plugin.Tags(p.TierTwo(acp).CreateList()));
        }

        [Fact]
        public void AcpAbsolutePower_BecomesOneTwoPointSegmentPerBin_SixTenthsOfTheSpacingWide_CentredOnTheBin()
        {
            var p = new Plugin();
            var trace = Spectrum(-30f, -20f, -10f);
            trace.StartFrequency = 2.4e9;
            trace.FrequencyIncrement = 1e6;
            p.Signal.Acp.Results.AbsolutePowerTrace = trace;

            // Each bin becomes a segment 0.6 of the spacing wide, centred on the bin: bin 1 starts
            // at 2.4e9 + 1e6 - 0.3e6 = 2.4007e9 with a 0.6e6 step, so its two -20 samples span
            // 2.4007e9 to 2.4013e9.
            var segments = (Spectrum<float>[])p.Fetch(ConfigurationLexicon.ACPTrace)[1];
            Assert.Equal(3, segments.Length);
            for (int bin = 0; bin < 3; bin++)
            {
                Assert.Equal(new[] { trace.Samples[bin], trace.Samples[bin] }, segments[bin].Samples.ToArray());
                Assert.Equal(2.4e9 + bin * 1e6 - 0.3e6, segments[bin].StartFrequency, 1e-3);
                Assert.Equal(0.6e6, segments[bin].FrequencyIncrement, 1e-3);
                // Every segment is tagged with plot visual specifier 0.
                Assert.Equal(0, (int)segments[bin].ExtendedProperties["PlotVisualSpecifier"]);
            }
        }

        [Fact]
        public void ModAcc_FetchesEachOfItsTwelveTraces_AndShowsThoseOfTheCurrentPacket()
        {
            var p = new Plugin();
            // Each of the twelve traces is filled with as many points as its position in
            // ModAccTraces; the constellation gets six zero samples.
            var results = p.Signal.ModAcc.Results;
            (results.Df1maxTraceX, results.Df1maxTraceY) = (Samples(1), Samples(1));
            (results.Df2maxTraceX, results.Df2maxTraceY) = (Samples(2), Samples(2));
            results.FrequencyTrace = AnalogWaveform<float>.FromArray1D(Samples(3));
            results.CSDetrendedPhaseTrace = AnalogWaveform<float>.FromArray1D(Samples(4));
            results.DevmPerSymbolTrace = Samples(5);
            results.ConstellationTrace = new ComplexSingle[6];
            results.RmsDevmTrace = Samples(7);
            (results.FrequencyErrorTraceBRX, results.FrequencyErrorTraceBRY) = (Samples(8), Samples(8));
            (results.FrequencyErrorTraceLEX, results.FrequencyErrorTraceLEY) = (Samples(9), Samples(9));
            (results.FrequencyErrorWiPlusW0TraceEdrX, results.FrequencyErrorWiPlusW0TraceEdrY) = (Samples(10), Samples(10));
            results.CSToneAmplitudeTrace = AnalogWaveform<float>.FromArray1D(Samples(11));
            results.CSTonePhaseTrace = AnalogWaveform<float>.FromArray1D(Samples(12));

            // Only the first six traces are visible by default.
            Assert.Equal(ModAccTraces.Take(6), p.Measurement("Modulation Accuracy").DefaultVisibleTraces.Select(trace => trace.Identifier));
            // The switch maps each fetched object to its point count by kind, and -1 for an
            // unexpected kind, so the result must read exactly 1 to 12.
            Assert.Equal(Enumerable.Range(1, 12), ModAccTraces.Select(id => p.Fetch(id).Single() switch
            {
                PointWaveform points => points.Data.Length,
                AnalogWaveform<float> waveform => waveform.SampleCount,
                IEnumerable<GenericWaveform<ComplexSingle>> constellation => constellation.Single().Data.Length,
                _ => -1
            }));
            // With ModAcc enabled and an LE packet, only three of the twelve traces stay visible.
            p.Set(AttributeTag.ModAcc_MeasurementEnabled, true);
            p.SetPacket(PacketTypeEnum.LE);
            Assert.Equal(
                new[] { ConfigurationLexicon.ModAccDf1maxTrace, ConfigurationLexicon.ModAccFrequencyTrace, ConfigurationLexicon.ModAccFrequencyErrorLETrace },
                ModAccTraces.Where(id => p.Visible(p.Trace(id))));
            // Burst synchronisation and EDR IQ origin offset correction are ungrouped and come
            // before the Averaging and Advanced groups.
            Assert.Equal(
                "ModAcc_BurstSynchronizationType ModAcc_EDR_IQOriginOffsetCorrectionEnabled Averaging:ModAcc_Averaging_Enabled Averaging:ModAcc_Averaging_Count Advanced:ModAcc_AllTracesEnabled",
                Plugin.Tags(p.TierTwo(p.Measurement("Modulation Accuracy")).CreateList()));
        }

        [Fact]
        public void ModAccPointTraces_PairEachXWithItsY_UnderTheirOwnNames()
        {
            var p = new Plugin();
            // Trace k gets X values {k, k + 0.5} and Y values {10k, 10k + 1}, so trace 2 must pair
            // into (2, 20) and (2.5, 21).
            var results = p.Signal.ModAcc.Results;
            (results.Df1maxTraceX, results.Df1maxTraceY) = (new[] { 1f, 1.5f }, new[] { 10f, 11f });
            (results.Df2maxTraceX, results.Df2maxTraceY) = (new[] { 2f, 2.5f }, new[] { 20f, 21f });
            (results.FrequencyErrorTraceBRX, results.FrequencyErrorTraceBRY) = (new[] { 3f, 3.5f }, new[] { 30f, 31f });
            (results.FrequencyErrorTraceLEX, results.FrequencyErrorTraceLEY) = (new[] { 4f, 4.5f }, new[] { 40f, 41f });
            (results.FrequencyErrorWiPlusW0TraceEdrX, results.FrequencyErrorWiPlusW0TraceEdrY) = (new[] { 5f, 5.5f }, new[] { 50f, 51f });

            var traces = new[]
            {
                (ConfigurationLexicon.ModAccDf1maxTrace, "Df1max"), (ConfigurationLexicon.ModAccDf2maxTrace, "Df2max"),
                (ConfigurationLexicon.ModAccFrequencyErrorBRTrace, "FrequencyErrorBR"), (ConfigurationLexicon.ModAccFrequencyErrorLETrace, "FrequencyErrorLE"),
                (ConfigurationLexicon.ModAccFrequencyErrorWiPlusW0EDRTrace, "FrequencyErrorWiPlusW0EDR")
            };
            // k counts from 1 to match the values above, so traces[k - 1] is the trace built for
            // that k.
            for (int k = 1; k <= traces.Length; k++)
            {
                var waveform = (PointWaveform)p.Fetch(traces[k - 1].Item1).Single();
                // Each point waveform carries its own name rather than the identifier it was
                // fetched by.
                Assert.Equal(traces[k - 1].Item2, waveform.Name);
                Assert.Equal(new[] { new Point(k, 10 * k), new Point(k + 0.5, 10 * k + 1) }, waveform.Data);
            }
        }

        [Fact]
        public void ModAccDevmTraces_AreIndexedBySymbol_StartingAtZeroInStepsOfOne()
        {
            var p = new Plugin();
            // The DEVM results are plain arrays with no timing of their own.
            p.Signal.ModAcc.Results.DevmPerSymbolTrace = new[] { 0.5f, 1.5f, 2.5f };
            p.Signal.ModAcc.Results.RmsDevmTrace = new[] { 3f, 4f };

            foreach (var (id, expected) in new[] { (ConfigurationLexicon.ModAccDEVMPerSymbolTrace, new[] { 0.5f, 1.5f, 2.5f }), (ConfigurationLexicon.ModAccRmsDEVMTrace, new[] { 3f, 4f }) })
            {
                var waveform = (AnalogWaveform<float>)p.Fetch(id).Single();
                Assert.Equal(expected, waveform.Samples.ToArray());
                // Fetch wraps them as waveforms starting at 0 with a one-second interval, so
                // sample i sits at x = i, the symbol index.
                Assert.Equal((0.0, 1.0), (waveform.Timing.StartTime.TotalSeconds, waveform.Timing.SampleInterval.TotalSeconds));
            }
        }

        [Fact]
        public void FrequencyRange_ShowsResultsAndTraceOnceEnabled_FetchesItsSpectrum_AndHasItsPanel()
        {
            var p = new Plugin();
            var frequencyRange = p.Measurement("FrequencyRange");
            // Results and trace stay hidden until the measurement is enabled.
            Assert.False(p.Visible(AttributeTag.FrequencyRange_Results_LowFrequency));
            Assert.False(p.Trace(ConfigurationLexicon.FrequencyRangeTrace).IsAvailable);

            p.Set(AttributeTag.FrequencyRange_MeasurementEnabled, true);
            Assert.True(p.Visible(AttributeTag.FrequencyRange_Results_HighFrequency));
            Assert.True(p.Trace(ConfigurationLexicon.FrequencyRangeTrace).IsAvailable);
            p.Signal.FrequencyRange.Results.Spectrum = Spectrum(-60f, -50f, -40f);
            Assert.Equal(new[] { -60f, -50f, -40f }, Fetched(p.Fetch(ConfigurationLexicon.FrequencyRangeTrace).Single()));
            // Span sits alone in row 0, and averaging fills row 1.
            Assert.Equal("0.0=FrequencyRange_Span 0.1= 1.0=FrequencyRange_Averaging_Enabled 1.1=FrequencyRange_Averaging_Count", Plugin.Cells(p.TierOne(frequencyRange)));
            // Title and identifier are both "FrequencyRange".
            Assert.Equal(("FrequencyRange", "FrequencyRange"), (p.TierTwo(frequencyRange).Title, p.TierTwo(frequencyRange).Identifier));
            Assert.Equal(
                "FrequencyRange_Span Averaging:FrequencyRange_Averaging_Enabled Averaging:FrequencyRange_Averaging_Count Advanced:FrequencyRange_AllTracesEnabled",
                Plugin.Tags(p.TierTwo(frequencyRange).CreateList()));
        }

        [Fact]
        public void TwentydBBandwidth_ShowsResultsAndTraceOnceEnabled_FetchesItsSpectrum_AndHasItsPanel()
        {
            var p = new Plugin();
            var bandwidth = p.Measurement("TwentyDBBandwidth");
            Assert.False(p.Visible(AttributeTag.TwentydBBandwidth_Results_Bandwidth));
            Assert.False(p.Trace(ConfigurationLexicon.TwentydBBandwidthTrace).IsAvailable);

            p.Set(AttributeTag.TwentydBBandwidth_MeasurementEnabled, true);
            Assert.True(p.Visible(AttributeTag.TwentydBBandwidth_Results_PeakPower));
            Assert.True(p.Trace(ConfigurationLexicon.TwentydBBandwidthTrace).IsAvailable);
            p.Signal.TwentydBBandwidth.Results.Spectrum = Spectrum(-70f, -20f);
            Assert.Equal(new[] { -70f, -20f }, Fetched(p.Fetch(ConfigurationLexicon.TwentydBBandwidthTrace).Single()));
            // Unlike FrequencyRange, the tier-one panel holds only the averaging pair.
            Assert.Equal("0.0=TwentydBBandwidth_Averaging_Enabled 0.1=TwentydBBandwidth_Averaging_Count", Plugin.Cells(p.TierOne(bandwidth)));
            Assert.Equal(("TwentyDBBandwidth", "TwentyDBBandwidth"), (p.TierTwo(bandwidth).Title, p.TierTwo(bandwidth).Identifier));
            // Every item is grouped; there is no ungrouped setting.
            Assert.Equal(
                "Averaging:TwentydBBandwidth_Averaging_Enabled Averaging:TwentydBBandwidth_Averaging_Count Advanced:TwentydBBandwidth_AllTracesEnabled",
                Plugin.Tags(p.TierTwo(bandwidth).CreateList()));
        }

        [Fact]
        public void PowerRamp_ShowsItsResultsOnceEnabled_HasNoTraces_AndHasItsPanel()
        {
            var p = new Plugin();
            var powerRamp = p.Measurement("PowerRamp");
            var results = new[] { AttributeTag.PowerRamp_Results_RiseTimeMean, AttributeTag.PowerRamp_Results_FallTimeMean, AttributeTag.PowerRamp_Results_40dBFallTimeMean };
            // None of the three ramp results is visible before the measurement is enabled.
            Assert.DoesNotContain(results, tag => p.Visible(tag));

            p.Set(AttributeTag.PowerRamp_MeasurementEnabled, true);
            Assert.All(results, tag => Assert.True(p.Visible(tag)));
            // Power Ramp builds no traces even when given its collections and a mode marker
            // collection.
            Assert.Empty(powerRamp.CreateTraces(p.Settings, p.Collections[powerRamp.Name], p.Mode.CreateModeMarkerCollection()));
            Assert.Equal("0.0=PowerRamp_Averaging_Enabled 0.1=PowerRamp_Averaging_Count", Plugin.Cells(p.TierOne(powerRamp)));
            Assert.Equal(("PowerRamp", "PowerRamp"), (p.TierTwo(powerRamp).Title, p.TierTwo(powerRamp).Identifier));
            // Burst synchronisation is the only ungrouped item, and there is no Advanced group.
            Assert.Equal(
                "PowerRamp_BurstSynchronizationType Averaging:PowerRamp_Averaging_Enabled Averaging:PowerRamp_Averaging_Count",
                Plugin.Tags(p.TierTwo(powerRamp).CreateList()));
        }
    }
}
