// Stand-in for the host application's framework: range checkers, units checkers and value
// formatters (see README).

using System;
using System.Collections.Generic;
using System.Globalization;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Tells whether a value is allowed.
    /// </summary>
    public interface IRangeChecker
    {
        bool IsInRange(double value);
    }

    /// <summary>
    /// Any value from Minimum to Maximum (both included). Without bounds, any number but NaN.
    /// </summary>
    public class DefaultDoubleRangeChecker : IRangeChecker
    {
        public DefaultDoubleRangeChecker()
            : this(double.NegativeInfinity, double.PositiveInfinity)
        {
        }

        public DefaultDoubleRangeChecker(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; }

        public double Maximum { get; }

        public virtual bool IsInRange(double value)
        {
            return value >= Minimum && value <= Maximum;
        }
    }

    /// <summary>
    /// Whole numbers from Minimum to Maximum (both included).
    /// </summary>
    public class DefaultIntegerRangeChecker : DefaultDoubleRangeChecker
    {
        public DefaultIntegerRangeChecker(long minimum, long maximum)
            : base(minimum, maximum)
        {
        }

        public override bool IsInRange(double value)
        {
            return value == Math.Floor(value) && base.IsInRange(value);
        }
    }

    /// <summary>
    /// The whole numbers of a range (both ends included).
    /// </summary>
    public class Range : DefaultIntegerRangeChecker
    {
        public Range(long minimum, long maximum)
            : base(minimum, maximum)
        {
        }
    }

    /// <summary>
    /// Gives the units of an attribute's value.
    /// </summary>
    public interface IUnitsChecker
    {
        /// <summary>
        /// The units, from the current values of the attributes where they depend on them.
        /// </summary>
        Units GetUnits(IEnumerable<IDriverAttribute> attributes);
    }

    public class DefaultMetricUnitsChecker : IUnitsChecker
    {
        public DefaultMetricUnitsChecker()
            : this(Units.None)
        {
        }

        public DefaultMetricUnitsChecker(Units units)
        {
            Units = units;
        }

        public Units Units { get; }

        public Units GetUnits(IEnumerable<IDriverAttribute> attributes)
        {
            return Units;
        }
    }

    /// <summary>
    /// A reference level is in dBm.
    /// </summary>
    public class ReferenceLevelUnitsChecker : IUnitsChecker
    {
        public Units GetUnits(IEnumerable<IDriverAttribute> attributes)
        {
            return Units.DecibelMilliwatts;
        }
    }

    /// <summary>
    /// A trigger level: dB when the level type attribute is Relative, dBm when Absolute.
    /// </summary>
    public class LevelTypeUnitsChecker : IUnitsChecker
    {
        public LevelTypeUnitsChecker(string levelTypeAttributeTag)
        {
            LevelTypeAttributeTag = levelTypeAttributeTag;
        }

        public string LevelTypeAttributeTag { get; }

        public Units GetUnits(IEnumerable<IDriverAttribute> attributes)
        {
            var levelType = (IEnumAttribute<long>)attributes.GetAttributeFromTag(LevelTypeAttributeTag);
            return levelType.CurrentValue == (long)RFmxLevelType.Absolute ? Units.DecibelMilliwatts : Units.Decibels;
        }
    }

    /// <summary>
    /// Turns a value into display text.
    /// </summary>
    public interface IValueFormatter
    {
        string Format(double value, Units units);
    }

    public enum DoubleFormattingMode
    {
        Number,
        CustomPrecision
    }

    /// <summary>
    /// Engineering notation with a metric prefix, e.g. 2.402e9 Hz gives "2.402 GHz".
    /// </summary>
    public class FrequencyFormatter : IValueFormatter
    {
        public virtual string Format(double value, Units units)
        {
            return UnitsText.WithPrefix(value, units == Units.None ? Units.Hertz : units);
        }
    }

    /// <summary>
    /// Engineering notation in seconds, e.g. 5e-5 gives "50 µs".
    /// </summary>
    public class SecondsFormatter : IValueFormatter
    {
        public string Format(double value, Units units)
        {
            return UnitsText.WithPrefix(value, Units.Seconds);
        }
    }

    /// <summary>
    /// Two decimals and the units, e.g. "-20.00 dBm", "3.00 dB".
    /// </summary>
    public class LogUnitsFormatter : IValueFormatter
    {
        public string Format(double value, Units units)
        {
            return UnitsText.Join(value.ToString("0.00", CultureInfo.InvariantCulture), units);
        }
    }

    /// <summary>
    /// A power level: two decimals, dBm unless other units are given.
    /// </summary>
    public class PowerLevelFormatter : IValueFormatter
    {
        public string Format(double value, Units units)
        {
            return UnitsText.Join(value.ToString("0.00", CultureInfo.InvariantCulture), units == Units.None ? Units.DecibelMilliwatts : units);
        }
    }

    /// <summary>
    /// A percentage with two decimals, e.g. "12.50 %".
    /// </summary>
    public class PercentageFormatter : IValueFormatter
    {
        public string Format(double value, Units units)
        {
            return UnitsText.Join(value.ToString("0.00", CultureInfo.InvariantCulture), Units.Percentage);
        }
    }

    /// <summary>
    /// A whole number in hexadecimal, e.g. "0x71764129".
    /// </summary>
    public class HexadecimalValueFormatter : IValueFormatter
    {
        public string Format(double value, Units units)
        {
            return "0x" + ((long)value).ToString("X", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Number mode: up to DecimalPrecisionMaximum decimals; CustomPrecision mode: exactly that
    /// many. The units follow.
    /// </summary>
    public class PrecisionValueFormatter : IValueFormatter
    {
        public PrecisionValueFormatter(int decimalPrecisionMaximum, DoubleFormattingMode formattingMode)
        {
            DecimalPrecisionMaximum = decimalPrecisionMaximum;
            FormattingMode = formattingMode;
        }

        public int DecimalPrecisionMaximum { get; }

        public DoubleFormattingMode FormattingMode { get; }

        public string Format(double value, Units units)
        {
            char digit = FormattingMode == DoubleFormattingMode.CustomPrecision ? '0' : '#';
            string format = "0." + new string(digit, DecimalPrecisionMaximum);
            return UnitsText.Join(value.ToString(format, CultureInfo.InvariantCulture), units);
        }
    }

    /// <summary>
    /// Unit symbols and metric prefixes for the formatters.
    /// </summary>
    internal static class UnitsText
    {
        private static readonly string[] _prefixes = { "p", "n", "µ", "m", "", "k", "M", "G", "T" };

        public static string Symbol(Units units)
        {
            switch (units)
            {
                case Units.Hertz: return "Hz";
                case Units.Seconds: return "s";
                case Units.Decibels: return "dB";
                case Units.DecibelMilliwatts: return "dBm";
                case Units.DecibelsRelativeToCarrier: return "dBc";
                case Units.Percentage: return "%";
                case Units.Degrees: return "deg";
                case Units.Radians: return "rad";
                case Units.Volts: return "V";
                case Units.PartsPerMillion: return "ppm";
                case Units.FullScale: return "FS";
                case Units.Bytes: return "B";
                default: return string.Empty;
            }
        }

        public static string Join(string number, Units units)
        {
            string symbol = Symbol(units);
            return symbol.Length == 0 ? number : number + " " + symbol;
        }

        /// <summary>
        /// Scales the value to 1 &lt;= |x| &lt; 1000 with a metric prefix and up to six
        /// significant decimals.
        /// </summary>
        public static string WithPrefix(double value, Units units)
        {
            int exponent = 0;
            if (value != 0 && !double.IsNaN(value) && !double.IsInfinity(value))
            {
                exponent = (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3) * 3;
                exponent = Math.Max(-12, Math.Min(12, exponent));
            }

            double scaled = Math.Round(value / Math.Pow(10, exponent), 6);
            string number = scaled.ToString("0.######", CultureInfo.InvariantCulture);
            return number + " " + _prefixes[exponent / 3 + 4] + Symbol(units);
        }
    }
}

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public static class NumericValueFormatterFactory
    {
        public static IValueFormatter CreateHexadecimalValueFormatter()
        {
            return new HexadecimalValueFormatter();
        }
    }
}
