// Stand-in for the host application's framework: units of measure (see README).

namespace NationalInstruments
{
    /// <summary>
    /// Units of a value. Names that the plug-in spells two ways are one value.
    /// </summary>
    public enum Units
    {
        None,
        Unknown,
        Hertz,
        Seconds,
        Decibels,
        Decibel = Decibels,
        DecibelMilliwatts,
        DecibelMilliWatts = DecibelMilliwatts,
        Dbm = DecibelMilliwatts,
        DecibelsRelativeToCarrier,
        DecibelRelativeToCarrier = DecibelsRelativeToCarrier,
        Percentage,
        Percent = Percentage,
        Degrees,
        Radians,
        Volts,
        PartsPerMillion,
        FullScale,
        Points,
        Bytes
    }
}
