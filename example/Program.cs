// The example that plays the host application (see README): it composes the BT plug-in with MEF,
// creates the mode's and measurements' settings, results and traces, applies Tag=Value arguments,
// prints the settings panels, and runs the enabled measurements on the stand-in instrument.

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;
using NationalInstruments;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.BT;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.BTMX;
using NationalInstruments.RFmx.InstrMX;

/// <summary>
/// Drives the BT mode plug-in end to end from the console. It finds the mode factory exported under
/// the name "BT" in the plug-in assembly and asks it for the mode settings, markers, measurements
/// and each measurement's settings, results and traces. It then applies Tag=Value command-line
/// arguments and prints the mode panels and the panels of enabled measurements. Finally it opens an
/// RFmx session on the resource "SimulatedInstrument", commits, writes computed samples into the BT
/// results, runs, and prints the available traces of enabled measurements and the result list.
/// Main's order matters: measurement attributes exist before traces are created and enabled flags
/// read, and arguments are applied before the enabled measurements are chosen.
/// </summary>
internal static class Program
{
    /// <summary>All settings, mode and measurement ones, as the host hands them to the plug-in.</summary>
    private static readonly List<IDriverAttribute> _settings = new List<IDriverAttribute>();

    private static void Main(string[] args)
    {
        // Makes string interpolation, Convert.ToString and the G6 formatting in Samples use '.' as
        // the decimal separator whatever the machine's locale; Apply already parses with the
        // invariant culture explicitly.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        // 1. Discovery.
        var container = new CompositionContainer(new AssemblyCatalog(typeof(ModeFactory).Assembly));
        // Single throws if the catalog exports no mode factory named "BT", or more than one.
        var export = container.GetExports<IModeFactory, IModeFactoryInformation>().Single(e => e.Metadata.ModeName == "BT");
        IModeFactory mode = export.Value;
        Console.WriteLine("Mode: " + export.Metadata.ModeName);
        Console.WriteLine("Supported measurements: " + string.Join(", ", mode.GetSupportedMeasurements()));

        // 2. Settings, results and traces.
        var creationInfo = new AttributeCreationInfo();
        _settings.AddRange(mode.CreateModeAttributes(creationInfo));
        IMarkerCollection markers = mode.CreateModeMarkerCollection();
        // The measurements get a copy holding only the mode attributes, because their own
        // attributes are created on the next line.
        List<IMeasurement> measurements = mode.CreateMeasurements(_settings.ToList(), markers, creationInfo).ToList();
        // CreateAttributes also records each measurement's enabled attribute (see the 20dB
        // bandwidth Measurement), so it must run before MeasurementEnabledAttribute is read below.
        measurements.ForEach(measurement => _settings.AddRange(measurement.CreateAttributes()));
        var traces = new Dictionary<IMeasurement, List<ITrace>>();
        foreach (IMeasurement measurement in measurements)
        {
            // Results are only counted here; they are not added to _settings, so no result can be
            // set or shown by tag.
            List<IDriverAttribute> results = measurement.CreateResults().ToList();
            List<IRepeatedAttributesCollection> resultCollections = measurement.CreateResultCollections().ToList();
            // Gets the whole _settings list, now including the measurement attributes: the 20dB
            // bandwidth trace looks up its measurement's enabled and all-traces tags in it,
            // besides the mode's center frequency and reference level.
            traces[measurement] = measurement.CreateTraces(_settings, resultCollections, markers).ToList();
            Console.WriteLine($"  {measurement.Name}: {results.Count} results, {resultCollections.Count} result collections, {traces[measurement].Count} traces");
        }

        // 3. Tag=Value arguments.
        foreach (string argument in args)
        {
            // Splits at the first '=': "TwentydBBandwidth_Averaging_Count=20" gives tag
            // "TwentydBBandwidth_Averaging_Count" and text "20". An argument with no '=' is taken
            // whole as the tag with empty text, and a value may itself contain '='.
            int equals = argument.IndexOf('=');
            string tag = equals < 0 ? argument : argument.Substring(0, equals);
            string text = equals < 0 ? string.Empty : argument.Substring(equals + 1);
            IDriverAttribute setting = _settings.GetAttributeFromTag(tag);
            // A tag that finds no setting is reported as refused instead of reaching Apply.
            string refusal = setting == null ? "there is no setting with this tag" : Apply(setting, text);
            Console.WriteLine(refusal == null ? $"Set {tag} = {text}" : $"Refused {tag}={text}: {refusal}");
        }

        // 4. Settings panels.
        Dictionary<string, IDriverAttribute> settingsByTag = _settings.ToDictionary(setting => setting.Tag);
        // Never filled in this example; the panel builders receive it empty.
        var collectionsByTag = new Dictionary<string, IRepeatedAttributesCollection>();
        var tierOne = new TierOneSettingsPanelBuilder();
        var tierTwo = new TierTwoSettingsPanelBuilder();
        // A direct cast: it throws InvalidCastException if the mode panel lacks the
        // multiple-measurements interface.
        var modePanel = (IModeSettingsPanelMultipleMeasurements)mode.CreateSettingsPanel();
        Print($"Tier 1: {modePanel.ModeName}", modePanel.CreatePersonalityTier1ViewModelAttributes(tierOne, settingsByTag), true);
        var sectionBuilder = new SettingsPanelViewModelAttributeBuilder();
        // The callback opens a section named "Trigger" on the same builder, so its header
        // attributes and items are read from sectionBuilder afterwards.
        modePanel.CreateTriggerSection(sectionBuilder, tierOne, settingsByTag, (type, force) => sectionBuilder.BeginSection("Trigger", type, force));
        Print("Tier 1: trigger section; header: " + string.Join(", ", sectionBuilder.HeaderAttributes.Select(header => $"{header.DisplayName} = {Show(header)}")), sectionBuilder.Items, true);
        // Only the additional Tier 2 items whose Identifier is "BT" are printed.
        foreach (var item in modePanel.CreateAdditionalModeTierTwoListItems(tierTwo, settingsByTag, collectionsByTag).Where(item => item.Identifier == "BT"))
        {
            Print($"Tier 2: {item.Title}", item.CreateList(), false);
        }

        // Read after the arguments were applied, so setting a measurement's enabled tag to false
        // on the command line drops its panels and traces below. The cast expects every enabled
        // attribute to be boolean.
        List<IMeasurement> enabled = measurements.Where(measurement => ((IBooleanAttribute)measurement.MeasurementEnabledAttribute).CurrentValue).ToList();
        foreach (IMeasurement measurement in enabled)
        {
            var panel = (IMeasurementSettingsPanelMultipleMeasurements)measurement.SettingsPanel;
            Print($"Tier 1: {measurement.Name}", panel.CreateTier1ViewModelAttributes(tierOne, settingsByTag, collectionsByTag), true);
            foreach (var item in panel.CreateTierTwoListItems(tierTwo, settingsByTag, collectionsByTag))
            {
                Print($"Tier 2: {item.Title}", item.CreateList(), false);
            }
        }

        // 5. A run on the stand-in instrument.
        using (var session = new RFmxInstrMX("SimulatedInstrument", string.Empty))
        using (IModeOperations operations = mode.CreateModeOperations())
        {
            operations.Initialize(string.Empty, session);
            ((AutoLevelAttribute)_settings.GetAttributeFromTag(AttributeTag.AutoLevel.ToString())).ModeOperations = operations;
            operations.EnableDefaultMeasurement();
            Console.WriteLine("Enabled measurements: " + string.Join(", ", enabled.Select(measurement => measurement.Name)));
            // Commits the configuration for the selector string of the active signal.
            operations.Commit(SelectorStringUtility.BuildSignalString(operations.ActiveSignalName));

            Console.WriteLine("Loading simulated captured data (computed in this example, not measured) into the stand-in instrument.");
            // The computed samples are written after Commit and before Initiate and the fetches
            // below.
            LoadCapturedData(session.GetBTSignalConfiguration());

            operations.Initiate();
            // Waits with a timeout of 10.0 before any trace is fetched.
            operations.WaitForMeasurementComplete(10.0, null);
            var driverOperations = new DriverOperations(operations);
            foreach (IMeasurement measurement in enabled)
            {
                // Traces whose IsAvailable is false are skipped without a fetch.
                foreach (ITrace trace in traces[measurement].Where(trace => trace.IsAvailable))
                {
                    // The status is printed alongside the data; the data is enumerated whatever
                    // the status is.
                    int status = trace.Fetch(driverOperations, 10.0, out IList<object> data);
                    Console.WriteLine($"Trace {measurement.Name} / {trace.Label} ({trace.Identifier}), status {status}:");
                    foreach (object item in data)
                    {
                        Console.WriteLine("    " + Describe(item));
                    }
                }
            }

            Console.WriteLine("Results:");
            foreach (Result result in operations.GetAllResults())
            {
                Console.WriteLine($"  \"{result.ResultName}\" shown as \"{result.DisplayName}\": {result.ResultType}");
            }
        }
    }

    /// <summary>Sets the setting from the text; returns why it was refused, or null.</summary>
    private static string Apply(IDriverAttribute setting, string text)
    {
        // Parsed once before the switch so the double and integer cases share the value;
        // NumberStyles.Float accepts signs, decimals and exponents, so "1e3" yields 1000.
        bool isNumber = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number);
        switch (setting)
        {
            // bool.TryParse ignores case, so "True" and "false" both work.
            case IBooleanAttribute boolean when bool.TryParse(text, out bool flag):
                boolean.CurrentValue = flag;
                return null;
            // A boolean setting whose text did not parse ends here, because the case above matched
            // its type but failed its guard.
            case IBooleanAttribute _:
                return "expected true or false";
            // With no RangeChecker the comparison is null != false, which is true, so the value is
            // accepted unchecked; a checker that returns false makes the case fail and fall
            // through to the message below.
            case IDoubleAttribute real when isNumber && setting.RangeChecker?.IsInRange(number) != false:
                real.CurrentValue = number;
                return null;
            // Only whole numbers pass: "2.5" fails because Floor gives 2, while "1e1" passes as
            // 10. With the 20dB bandwidth Averaging Count range of 1 to int.MaxValue, "0" is
            // refused.
            case IIntegerAttribute integer when isNumber && number == Math.Floor(number) && setting.RangeChecker?.IsInRange(number) != false:
                integer.CurrentValue = (long)number;
                return null;
            case IDoubleAttribute _:
            case IIntegerAttribute _:
                return $"\"{text}\" is not a number the setting allows";
            default:
                // SetEnum returns null for a setting of another value type, so ?? moves on to the
                // next type; a name-mismatch message stops the chain, and if no enum type matches,
                // the final fallback message is returned.
                string refusal = SetEnum<long>(setting, text) ?? SetEnum<double>(setting, text) ?? SetEnum<string>(setting, text) ?? "this setting takes no value from the command line";
                // SetEnum reports success with the empty string, which becomes null here.
                return refusal.Length == 0 ? null : refusal;
        }
    }

    /// <summary>
    /// For an enum setting of T: sets the value with that display name ("") or says which names are
    /// allowed; null for a setting of another type.
    /// </summary>
    private static string SetEnum<T>(IDriverAttribute setting, string displayName)
    {
        if (!(setting is IEnumAttribute<T> enumSetting))
        {
            return null;
        }
        // Matches the map's values, the display names, with an exact, case-sensitive comparison.
        if (!enumSetting.ValueMap.Any(pair => pair.Value == displayName))
        {
            return $"\"{displayName}\" is not one of {string.Join(", ", enumSetting.ValueMap.Values)}";
        }
        // Sets the key of the first pair carrying that display name.
        enumSetting.CurrentValue = enumSetting.ValueMap.First(pair => pair.Value == displayName).Key;
        return string.Empty;
    }

    private static void Print(string title, IEnumerable<IViewModelAttribute> items, bool showRows)
    {
        Console.WriteLine(title);
        // Items without an attribute are skipped.
        foreach (IViewModelAttribute item in items.Where(item => item.Attribute != null))
        {
            // The row number appears only when showRows is set (the Tier 1 calls), and the group
            // title with " / " only when it is not empty.
            string place = (showRows ? $"row {item.Row}: " : string.Empty) + (item.GroupTitle.Length > 0 ? item.GroupTitle + " / " : string.Empty);
            // When an item has an automatic companion setting, that setting's name, value and
            // state are appended in brackets.
            string auto = item.AutoAttribute == null ? string.Empty : $" [{item.AutoAttribute.DisplayName} = {Show(item.AutoAttribute)}, {State(item.AutoAttribute)}]";
            Console.WriteLine($"  {place}{item.DisplayName} = {Show(item.Attribute)} ({State(item.Attribute)}){auto}");
        }
    }

    private static string State(IDriverAttribute setting)
    {
        // The second argument is null; visibility and enabled state come back through the out
        // parameters.
        setting.StateChecker.CheckState(_settings, null, out bool visible, out bool enabled);
        return (visible ? "visible" : "hidden") + ", " + (enabled ? "enabled" : "disabled");
    }

    private static string Show(IDriverAttribute setting)
    {
        if (setting.Formatter != null)
        {
            // A formatted setting's value is converted to double and formatted with the units its
            // UnitsChecker gives for the current settings, or Units.None when it has no checker.
            return setting.Formatter.Format(Convert.ToDouble(setting.Value), setting.UnitsChecker?.GetUnits(_settings) ?? Units.None);
        }
        // Otherwise tries enum display names for long, double and string keys in that order; a
        // setting whose value is null is shown as "(action)".
        return EnumName<long>(setting) ?? EnumName<double>(setting) ?? EnumName<string>(setting) ?? (setting.Value == null ? "(action)" : Convert.ToString(setting.Value));
    }

    private static string EnumName<T>(IDriverAttribute setting)
    {
        // Null when the setting is not an enum of T or its current value has no name in the map,
        // which lets Show fall through to the next type.
        return setting is IEnumAttribute<T> enumSetting && enumSetting.ValueMap.TryGetValue(enumSetting.CurrentValue, out string name) ? name : null;
    }

    /// <summary>A few samples per trace: lines and peaks, computed here.</summary>
    private static void LoadCapturedData(RFmxBTMX bt)
    {
        // Six evenly spaced values: Line(160e3f, 1e3f) gives 160000, 161000, up to 165000.
        float[] Line(float first, float step) => Enumerable.Range(0, 6).Select(i => first + step * i).ToArray();
        // Seven values rising to top at index 3 and falling 10 per step on both sides: Peak(-1f)
        // gives -31, -21, -11, -1, -11, -21, -31.
        float[] Peak(float top) => Enumerable.Range(0, 7).Select(i => top - 10f * Math.Abs(i - 3)).ToArray();
        // Adds a start frequency and spacing to the samples: Spectrum(Peak(-5f), 2.399e9, 1e6)
        // spans 2.399 GHz to 2.405 GHz in seven points.
        Spectrum<float> Spectrum(float[] samples, double start, double increment)
        {
            var spectrum = Spectrum<float>.FromArray1D(samples);
            spectrum.StartFrequency = start;
            spectrum.FrequencyIncrement = increment;
            return spectrum;
        }

        bt.Txp.Results.PowerTrace = AnalogWaveform<float>.FromArray1D(Peak(-1f));
        bt.Acp.Results.Spectrum = Spectrum(Peak(-5f), 2.399e9, 1e6);
        bt.Acp.Results.AbsolutePowerTrace = Spectrum(Peak(-3f), 2.399e9, 1e6);
        bt.FrequencyRange.Results.Spectrum = Spectrum(Peak(-8f), 2.397e9, 1e6);
        // Seven points 100 kHz apart, from 2.4015 GHz to 2.4021 GHz.
        bt.TwentydBBandwidth.Results.Spectrum = Spectrum(Peak(-6f), 2.4015e9, 1e5);
        var modAcc = bt.ModAcc.Results;
        // The chained assignment evaluates Line(0f, 1f) once and assigns that one array, 0 to 5,
        // to all five X properties.
        modAcc.Df1maxTraceX = modAcc.Df2maxTraceX = modAcc.FrequencyErrorTraceBRX = modAcc.FrequencyErrorTraceLEX = modAcc.FrequencyErrorWiPlusW0TraceEdrX = Line(0f, 1f);
        modAcc.Df1maxTraceY = Line(160e3f, 1e3f);
        modAcc.Df2maxTraceY = Line(140e3f, -1e3f);
        modAcc.FrequencyErrorTraceBRY = modAcc.FrequencyErrorTraceLEY = modAcc.FrequencyErrorWiPlusW0TraceEdrY = Line(-2e3f, 800f);
        modAcc.FrequencyTrace = AnalogWaveform<float>.FromArray1D(Line(-250e3f, 100e3f));
        // Four points on the unit circle at 0, 90, 180 and 270 degrees.
        modAcc.ConstellationTrace = new[] { new ComplexSingle(1f, 0f), new ComplexSingle(0f, 1f), new ComplexSingle(-1f, 0f), new ComplexSingle(0f, -1f) };
        modAcc.DevmPerSymbolTrace = Line(0.02f, 0.01f);
        modAcc.RmsDevmTrace = Line(0.05f, 0.002f);
        modAcc.CSDetrendedPhaseTrace = AnalogWaveform<float>.FromArray1D(Line(-0.3f, 0.1f));
        modAcc.CSToneAmplitudeTrace = AnalogWaveform<float>.FromArray1D(Line(0.9f, 0.01f));
        modAcc.CSTonePhaseTrace = AnalogWaveform<float>.FromArray1D(Line(0.5f, -0.2f));
    }

    private static string Describe(object data)
    {
        // Chooses the description by runtime type; null and any unlisted type give "no data".
        switch (data)
        {
            case AnalogWaveform<float> waveform:
                return Samples($"waveform {waveform.ChannelName}", waveform.Samples.ToArray());
            case Spectrum<float> spectrum:
                return Samples($"spectrum from {spectrum.StartFrequency} Hz", spectrum.Samples.ToArray());
            case Spectrum<float>[] segments:
                // Shows only the first sample of each segment.
                return Samples("segments, first values", segments.Select(segment => segment.Samples[0]));
            case PointWaveform points:
                return Samples($"points \"{points.Name}\"", points.Data.Select(point => $"({point.X}, {point.Y})"));
            case IEnumerable<GenericWaveform<ComplexSingle>> complexWaveforms:
                // Only the first waveform is described; First throws if the sequence is empty.
                GenericWaveform<ComplexSingle> first = complexWaveforms.First();
                return Samples($"complex \"{first.Name}\"", first.Data.Select(sample => $"({sample.Real}, {sample.Imaginary})"));
            default:
                return "no data";
        }
    }

    private static string Samples<T>(string name, IEnumerable<T> samples)
    {
        List<T> list = samples.ToList();
        // Prints the count and at most the first four samples in G6, so a float of 2.399e9 shows
        // as 2.399E+09; the point and complex cases pass ready-made strings, on which the G6
        // format has no effect.
        return $"{name}: {list.Count} samples, first {string.Join(", ", list.Take(4).Select(sample => string.Format("{0:G6}", sample)))}";
    }
}
