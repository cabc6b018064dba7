/*
 * Builds the fixed set of twelve ModAcc measurement trace descriptions and returns them in the
 * order they are added. Each trace pairs a read-only, acquisition-dependent driver attribute with
 * the measurement-enabled and all-traces-enabled attributes looked up from the caller's mode
 * attributes. One of three private helpers creates each attribute from a label, a tag, a fetch
 * delegate and, for two of the helpers, a state checker. State checkers built from the standard,
 * the payload bit pattern and the channel sounding packet format decide when each trace applies,
 * and two checkers are built once per call and shared by several traces. The only data kept
 * between calls are the static tag strings and selector map, so CreateMeasurementTraces builds new
 * checkers and lists each time it runs.
 */
using System.Collections.Generic;
using System.Linq;

using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using RSA = NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.ModAcc.Internal
{
    /// <summary>
    /// Provides a method that creates the measurement traces.
    /// </summary>
    internal sealed class MeasurementTraces
    {
        #region Fields

        /// <summary>
        /// Tag of the all-traces-enabled switch, converted from the enum once and cached. Every
        /// MeasurementTraceStateChecker in this class receives it.
        /// CreateAttributesDeterminingTraceAvailability also uses it as a lookup key, so both
        /// places name the same attribute.
        /// </summary>
        private static readonly string _measurementTraceEnabledTag =
            AttributeTag.ModAcc_AllTracesEnabled.ToString();

        /// <summary>
        /// Tag of the measurement-enabled switch. It is always passed as the first tag to
        /// MeasurementTraceStateChecker and is looked up first in the availability list, paired
        /// with the tag above.
        /// </summary>
        private static readonly string _measurementEnabledTag =
            AttributeTag.ModAcc_MeasurementEnabled.ToString();

        /// <summary>
        /// Selector map with BTSignal and BTResult both set to 0. Only the constellation attribute
        /// uses this instance, passing the same object both as its selector map and to its
        /// SingleElementSelectorStringsBuilder. The other two helpers build their own dictionaries
        /// with the same entries. Being static readonly fixes only the reference, so changing an
        /// entry here affects every constellation attribute created afterwards.
        /// </summary>
        private static readonly
            Dictionary<string, int> _selectorString
                = new Dictionary<string, int>()
                {
                    { "BTSignal", 0 },
                    { "BTResult", 0 },
                };

        #endregion

        #region Methods

        /// <summary>
        /// Creates the measurement traces.
        /// </summary>
        /// <param name="modeAttributes">The attributes of type <see cref="IDriverAttribute"/>.</param>
        /// <param name="measurementResultCollections">
        /// <para>The attributes collections of type <see cref="IRepeatedAttributesCollection"/>.</para>
        /// <para>
        /// Example: The pin measurement configures the pins that should be measured. For each enabled
        /// pin, an <see cref="IRepeatedAttributesCollection"/> is added, which describes the measurement
        /// results for that pin.
        /// </para>
        /// </param>
        /// <param name="modeMarkerCollection">The mode marker collection.</param>
        /// <returns>The created traces.</returns>
        public static IEnumerable<ITrace> CreateMeasurementTraces(
            IEnumerable<IDriverAttribute> modeAttributes,
            IEnumerable<IRepeatedAttributesCollection> measurementResultCollections,
            IMarkerCollection modeMarkerCollection)
        {
            // Channel sounding tone and phase traces are visible only for LE CS packets of the listed packet formats.
            var stateCheckerForCsTraces = new RSA.CompositeStateChecker(
                           new RSA.MeasurementTraceStateChecker(
                               _measurementEnabledTag,
                               _measurementTraceEnabledTag),
                            new StandardBasedPacketStateChecker(
                                new Standard[]
                                {
                                    Standard.LECS,
                                }),
                            new RSA.EnumValueBasedVisibilityStateChecker<long>(
                                AttributeTag.Packet_ChannelSounding_PacketFormat.ToString(),
                                new long[]
                                {
                                    (long)ChannelSoundingPacketFormat.PI,
                                    (long)ChannelSoundingPacketFormat.R,
                                    (long)ChannelSoundingPacketFormat.RI,
                                }));

            // Frequency traces of LE CS packets are visible only for the listed packet formats.
            var stateCheckerForCsFrequency = new RSA.CompositeStateChecker(
                new StandardBasedPacketStateChecker(
                    new Standard[]
                    {
                        Standard.LECS,
                    }),
                new RSA.EnumValueBasedVisibilityStateChecker<long>(
                AttributeTag.Packet_ChannelSounding_PacketFormat.ToString(),
                new long[]
                {
                    (long)ChannelSoundingPacketFormat.I,
                    (long)ChannelSoundingPacketFormat.R,
                    (long)ChannelSoundingPacketFormat.RI,
                }));

            // Traces are appended one at a time, and the caller receives them in this order. Each
            // entry gets its own availability list from
            // CreateAttributesDeterminingTraceAvailability rather than sharing one list.
            var measurementTraces = new List<ITrace>();
            // df1max point trace. Its checker lists three conditions: the measurement and its
            // traces are enabled, the packet is BR or LE, and the payload bit pattern is 11110000
            // or the standard-defined pattern. LECS is not among its standards, and neither shared
            // CS checker is used here.
            measurementTraces.Add(
            TraceFactory.CreateTimeFrequencyPointTrace(
                   CreateModAccPointWaveformAttribute(
                        "df1max",
                        AttributeTag.ModAcc_Trace_Df1maxTrace.ToString(),
                        StaticModeOperations.FetchModAccDf1maxWaveform,
                        new RSA.VisibilityStateChecker(
                            new RSA.IStateChecker[]
                            {
                                new RSA.MeasurementTraceStateChecker(
                                    _measurementEnabledTag,
                                    _measurementTraceEnabledTag),
                                new StandardBasedPacketStateChecker(
                                    new Standard[]
                                    {
                                        Standard.BR,
                                        Standard.LE,
                                    }),
                                new PayloadBitPatternStateChecker(
                                    new PayloadBitPattern[]
                                    {
                                        PayloadBitPattern.BT11110000,
                                        PayloadBitPattern.BTStandardDefined,
                                    }),
                            })),
                   CreateAttributesDeterminingTraceAvailability(modeAttributes),
                   "df1max", // Trace title
                   Strings.ModAcc,
                   ConfigurationLexicon.ModAccDf1maxTrace));

            // df2max differs from df1max in that its checker lists no standard at all, only the
            // enable switches and the 10101010 payload pattern. Whether it applies therefore rests
            // on the payload pattern alone once the measurement and traces are enabled.
            measurementTraces.Add(
            TraceFactory.CreateTimeFrequencyPointTrace(
                   CreateModAccPointWaveformAttribute(
                        "df2max",
                        AttributeTag.ModAcc_Trace_Df2max_Trace.ToString(),
                        StaticModeOperations.FetchModAccDf2maxWaveform,
                        new RSA.VisibilityStateChecker(
                            new RSA.IStateChecker[]
                            {
                                new RSA.MeasurementTraceStateChecker(
                                    _measurementEnabledTag,
                                    _measurementTraceEnabledTag),
                                new PayloadBitPatternStateChecker(
                                    new PayloadBitPattern[]
                                    {
                                        PayloadBitPattern.BT10101010,
                                    }),
                            })),
                   CreateAttributesDeterminingTraceAvailability(modeAttributes),
                   "df2max", // Trace title
                   Strings.ModAcc,
                   ConfigurationLexicon.ModAccDf2maxTrace));

            measurementTraces.Add(
                TraceFactory.CreateModAccFrequencyTrace(
                   CreateAnalogWaveformAttribute(
                        "Frequency",
                        AttributeTag.ModAcc_Trace_FrequencyTrace.ToString(),
                        StaticModeOperations.FetchModAccFrequencyWaveform,
                        new RSA.CompositeStateChecker(
                            new RSA.MeasurementTraceStateChecker(
                                _measurementEnabledTag,
                                _measurementTraceEnabledTag),
                            new RSA.VisibilityStateChecker(
                                new RSA.IStateChecker[]
                                {
                                    new StandardBasedPacketStateChecker(
                                        new Standard[]
                                        {
                                            Standard.BR,
                                            Standard.LE,
                                        }),
                                    stateCheckerForCsFrequency,
                                },
                                RSA.LogicalOperation.OR)),
                        NationalInstruments.Units.Hertz),
                   CreateAttributesDeterminingTraceAvailability(modeAttributes),
                   "Frequency", // Trace title
                   ConfigurationLexicon.ModAccFrequencyTrace));

            // First of three traces that share the single stateCheckerForCsTraces instance. A
            // change to that checker changes the detrended phase, tone amplitude and tone phase
            // traces together. Values are in radians, drawn as scatter with line on a block axis.
            measurementTraces.Add(TraceFactory.CreateModAccTrace(
                CreateAnalogWaveformAttribute(
                       "CS Detrended Phase",
                       AttributeTag.ModAcc_Trace_CSDetrendedPhase.ToString(),
                       StaticModeOperations.FetchCSDetrendedPhaseWaveform,
                       stateCheckerForCsTraces,
                       NationalInstruments.Units.Radians),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                Strings.SecondsAxisLabel, // Y-Axis label
                "CS Detrended Phase", // Trace title
                ConfigurationLexicon.ModAccCSDetrendedPhaseTrace,
                AxisType.BLOCK,
                plotType: PlotType.SCATTER_WITH_LINE));

            // DEVM per symbol applies to EDR packets only and is reported in dBc. Unlike the CS
            // traces, this call passes no AxisType argument, so CreateModAccTrace decides the axis
            // type.
            measurementTraces.Add(
            TraceFactory.CreateModAccTrace(
                CreateAnalogWaveformAttribute(
                     "DEVM per Symbol",
                     AttributeTag.ModAcc_Trace_DEVMPerSymbolTrace.ToString(),
                     StaticModeOperations.FetchModAccDEVMPerSymbolWaveform,
                     new RSA.VisibilityStateChecker(
                         new RSA.IStateChecker[]
                         {
                             new RSA.MeasurementTraceStateChecker(
                                 _measurementEnabledTag,
                                 _measurementTraceEnabledTag),
                             new StandardBasedPacketStateChecker(
                                 new Standard[]
                                 {
                                     Standard.EDR,
                                 }),
                         }),
                     NationalInstruments.Units.DecibelsRelativeToCarrier),
            CreateAttributesDeterminingTraceAvailability(modeAttributes),
               "Symbol", // Y-Axis label
               "DEVM per Symbol", // Trace title
               ConfigurationLexicon.ModAccDEVMPerSymbolTrace,
               plotType: PlotType.SCATTER_WITH_LINE));

            // Constellation is the only trace whose call passes no state checker.
            // CreateComplexSingleArrayAttribute builds a fixed EDR-only checker itself, so
            // changing when the constellation applies means editing that helper, not this call.
            measurementTraces.Add(
            TraceFactory.CreateConstellationTrace(
                   CreateComplexSingleArrayAttribute(
                        "Constellation",
                        AttributeTag.ModAcc_Trace_ConstellationTrace.ToString(),
                        StaticModeOperations.FetchModAccConstellationTrace),
                     CreateAttributesDeterminingTraceAvailability(modeAttributes),
                     "Constellation", // Trace title
                     ConfigurationLexicon.ModAccConstellationTrace));

            // RMS DEVM uses the same EDR-only conditions and dBc units as DEVM per Symbol. Its
            // Y-axis label is Block instead of Symbol, and it also passes no AxisType.
            measurementTraces.Add(TraceFactory.CreateModAccTrace(
            CreateAnalogWaveformAttribute(
                    "RMS DEVM",
                    AttributeTag.ModAcc_Trace_RmsDEVMTrace.ToString(),
                    StaticModeOperations.FetchModAccRmsDEVMWaveform,
                    new RSA.VisibilityStateChecker(
                        new RSA.IStateChecker[]
                        {
                            new RSA.MeasurementTraceStateChecker(
                                _measurementEnabledTag,
                                _measurementTraceEnabledTag),
                            new StandardBasedPacketStateChecker(
                                new Standard[]
                                {
                                    Standard.EDR,
                                }),
                        }),
                    NationalInstruments.Units.DecibelsRelativeToCarrier),
            CreateAttributesDeterminingTraceAvailability(modeAttributes),
                "Block", // Y-Axis label
                "RMS DEVM", // Trace title
                ConfigurationLexicon.ModAccRmsDEVMTrace,
                plotType: PlotType.SCATTER_WITH_LINE));

            // Frequency error for BR packets only. The point waveform helper fixes the default
            // units to hertz, which is why no units are passed for any point trace.
            measurementTraces.Add(
            TraceFactory.CreateTimeFrequencyPointTrace(
                    CreateModAccPointWaveformAttribute(
                        "Frequency Error BR",
                        AttributeTag.ModAcc_Trace_FrequencyErrorBRTrace.ToString(),
                        StaticModeOperations.FetchModAccFrequencyErrorBRWaveform,
                        new RSA.VisibilityStateChecker(
                            new RSA.IStateChecker[]
                            {
                                new RSA.MeasurementTraceStateChecker(
                                    _measurementEnabledTag,
                                    _measurementTraceEnabledTag),
                                new StandardBasedPacketStateChecker(
                                    new Standard[]
                                    {
                                        Standard.BR,
                                    }),
                            })),
                        CreateAttributesDeterminingTraceAvailability(modeAttributes),
                        "Frequency Error BR", // Trace title
                        Strings.ModAcc,
                        ConfigurationLexicon.ModAccFrequencyErrorBRTrace));

            // LE frequency error uses the same nested checker shape as the Frequency trace, but
            // its non-CS branch lists LE only, without BR. BR packets are covered by the separate
            // BR error trace above. The OR join means either branch, plain LE or LE CS in format
            // I, R or RI, can satisfy the inner checker.
            measurementTraces.Add(
           TraceFactory.CreateTimeFrequencyPointTrace(
                  CreateModAccPointWaveformAttribute(
                       "Frequency Error LE",
                       AttributeTag.ModAcc_Trace_FrequencyErrorLETrace.ToString(),
                       StaticModeOperations.FetchModAccFrequencyErrorLEWaveform,
                       new RSA.CompositeStateChecker(
                           new RSA.MeasurementTraceStateChecker(
                               _measurementEnabledTag,
                               _measurementTraceEnabledTag),
                           new RSA.VisibilityStateChecker(
                               new RSA.IStateChecker[]
                               {
                                   new StandardBasedPacketStateChecker(
                                       new Standard[]
                                       {
                                           Standard.LE,
                                       }),
                                   stateCheckerForCsFrequency,
                               },
                               RSA.LogicalOperation.OR))),
                    CreateAttributesDeterminingTraceAvailability(modeAttributes),
                    "Frequency Error LE", // Trace title
                    Strings.ModAcc,
                    ConfigurationLexicon.ModAccFrequencyErrorLETrace));

            // Frequency error wi+w0 for EDR packets. It uses the same checker shape as the BR
            // error trace, with EDR in place of BR, and hertz as default units from the point
            // waveform helper.
            measurementTraces.Add(
            TraceFactory.CreateTimeFrequencyPointTrace(
                   CreateModAccPointWaveformAttribute(
                        "Frequency Error wi+w0 EDR",
                        AttributeTag.ModAcc_Trace_FrequencyErrorWiPlusW0EdrTrace.ToString(),
                        StaticModeOperations.FetchModAccFrequencyErrorWiPlusW0EdrWaveform,
                        new RSA.VisibilityStateChecker(
                            new RSA.IStateChecker[]
                            {
                                new RSA.MeasurementTraceStateChecker(
                                    _measurementEnabledTag,
                                    _measurementTraceEnabledTag),
                                new StandardBasedPacketStateChecker(
                                    new Standard[]
                                    {
                                        Standard.EDR,
                                    }),
                            })),
                   CreateAttributesDeterminingTraceAvailability(modeAttributes),
                   "Frequency Error wi+w0 EDR", // Trace title
                        Strings.ModAcc,
                   ConfigurationLexicon.ModAccFrequencyErrorWiPlusW0EDRTrace));

            // CS tone amplitude shares stateCheckerForCsTraces with the detrended phase and tone
            // phase traces, so all three apply to the same LE CS packet formats. It is the only
            // one of the three reported in volts.
            measurementTraces.Add(TraceFactory.CreateModAccTrace(
                 CreateAnalogWaveformAttribute(
                    "CS Tone Amplitude",
                    AttributeTag.ModAcc_Trace_CSToneAmplitude.ToString(),
                    StaticModeOperations.FetchCSToneAmplitudeWaveform,
                    stateCheckerForCsTraces,
                    NationalInstruments.Units.Volts),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                    Strings.SecondsAxisLabel, // Y-Axis label
                    "CS Tone Amplitude", // Trace title
                    ConfigurationLexicon.ModAccCSToneAmplitudeTrace,
                    AxisType.BLOCK,
                    plotType: PlotType.SCATTER_WITH_LINE));

            // CS tone phase matches the detrended phase trace in units, axis type and plot type.
            // Only the tag, fetch delegate, title and lexicon entry differ.
            measurementTraces.Add(TraceFactory.CreateModAccTrace(
            CreateAnalogWaveformAttribute(
                    "CS Tone Phase",
                    AttributeTag.ModAcc_Trace_CSTonePhase.ToString(),
                    StaticModeOperations.FetchCSTonePhaseWaveform,
                    stateCheckerForCsTraces,
                    NationalInstruments.Units.Radians),
            CreateAttributesDeterminingTraceAvailability(modeAttributes),
                Strings.SecondsAxisLabel, // Y-Axis label
                "CS Tone Phase", // Trace title
                ConfigurationLexicon.ModAccCSTonePhaseTrace,
                AxisType.BLOCK,
                plotType: PlotType.SCATTER_WITH_LINE));

            // The list is returned as IEnumerable, but it is already fully built, so nothing is
            // created lazily when the caller enumerates it.
            return measurementTraces;
        }

        /// <summary>
        /// Creates an X vs Y time trace attribute.
        /// </summary>
        private static IDriverAttribute CreateModAccPointWaveformAttribute(
            string label,
            string traceTag,
            RSA.AttributeFactory.FetchPointTraceDelegate fetchPointTraceDelegate,
            RSA.IStateChecker stateChecker)
        {
            // The point trace attribute is read only. It is refreshed on each acquisition and
            // reported in hertz by default.
            return RSA.AttributeFactory.CreatePointWaveformAttribute(
                        AttributeAccess.ReadOnly,
                        UpdateBehavior.AcquisitionDependent,
                        administrativeID: 0,
                        new Dictionary<string, int>()
                        {
                            { "BTSignal", 0 },
                            { "BTResult", 0 },
                        },
                        isLoggable: true,
                        label,
                        traceTag,
                        folder: string.Empty,
                        stateChecker,
                        fetchPointTraceDelegate,
                        NationalInstruments.Units.Unknown,
                        new RSA.DefaultMetricUnitsChecker(NationalInstruments.Units.Hertz));
        }

        /// <summary>
        /// Creates an X vs Y analog waveform trace attribute.
        /// </summary>
        private static IDriverAttribute CreateAnalogWaveformAttribute(
            string label,
            string traceTag,
            RSA.AttributeFactory.FetchAnalogWaveformDelegate fetchAnalogWaveformDelegate,
            RSA.IStateChecker stateChecker,
            Units units)
        {
            // Units are passed in per trace so that one helper serves hertz, radians, volts and
            // dBc waveforms. The attribute is read only and refreshed on each acquisition, and NaN
            // is passed as its final value.
            return RSA.AttributeFactory.CreateFloatWaveformAttribute(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.AcquisitionDependent,
                    administrativeID: 0,
                    new Dictionary<string, int>()
                    {
                        { "BTSignal", 0 },
                        { "BTResult", 0 },
                    },
                    isLoggable: true,
                    label,
                    traceTag,
                    folder: string.Empty,
                    stateChecker,
                    fetchAnalogWaveformDelegate,
                    new RSA.DefaultMetricUnitsChecker(units),
                     NationalInstruments.Units.Unknown,
                    double.NaN);
        }

        /// <summary>
        /// Creates an complex single array trace attribute.
        /// </summary>
        private static IDriverAttribute CreateComplexSingleArrayAttribute(
            string label,
            string traceTag,
            RSA.AttributeFactory.FetchComplexTraceArrayDelegate fetchComplexTraceArrayDelegate)
        {
            // The selector map and the map given to SingleElementSelectorStringsBuilder are the
            // same static _selectorString instance. The visibility checker is built inside this
            // helper and lists only the enable switches and EDR packets, so every attribute it
            // creates has those conditions. Default units are full scale, and an empty string
            // sequence fills the last argument.
            return RSA.AttributeFactory.CreateComplexSingleArrayAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.AcquisitionDependent,
                administrativeID: 0,
                _selectorString,
                isLoggable: true,
                label,
                traceTag,
                folder: string.Empty,
                new RSA.VisibilityStateChecker(
                    new RSA.IStateChecker[]
                    {
                        new RSA.MeasurementTraceStateChecker(
                            _measurementEnabledTag,
                            _measurementTraceEnabledTag),
                        new StandardBasedPacketStateChecker(
                            new Standard[]
                            {
                                 Standard.EDR,
                            }),
                    }),
                new RSA.SingleElementSelectorStringsBuilder(_selectorString),
                fetchComplexTraceArrayDelegate,
                new RSA.DefaultMetricUnitsChecker(NationalInstruments.Units.FullScale),
                Enumerable.Empty<string>());
        }

        /// <summary>
        /// Creates the collection of attributes that determine whether a measurement trace is visible.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingTraceAvailability(
            IEnumerable<IDriverAttribute> modeAttributes)
        {
            // Returns a new two-element list on each call: the measurement-enabled attribute
            // first, then the all-traces-enabled attribute, both found in modeAttributes by the
            // cached tag strings. The same two tags are given to every
            // MeasurementTraceStateChecker above, so this list and those checkers name the same
            // attributes.
            return new List<IDriverAttribute>()
            {
                RSA.AttributeUtility.GetAttributeFromTag(
                    modeAttributes,
                    _measurementEnabledTag),
                RSA.AttributeUtility.GetAttributeFromTag(
                    modeAttributes,
                    _measurementTraceEnabledTag)
            };
        }

        #endregion
    }
}
