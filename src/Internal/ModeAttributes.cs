/*
 * Builds the set of driver attributes for the BT signal mode and exposes fixed subsets of them
 * looked up by tag. CreateModeAttributes makes each attribute through the RFSigAn attribute
 * factory, giving it a default, a units checker, a range checker and a formatter. It also gives
 * each one a state checker that reads other attributes by tag name, such as trigger type, packet
 * type, direction finding mode and packet format, so that a setting only applies when the settings
 * it depends on are in force. The three auto-level attributes are built in dependency order so the
 * action button can switch on the auto-level flag, which holds the measurement interval. The other
 * static methods turn fixed tag arrays into names, or into attributes found in a caller's
 * dictionary keyed by those same names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Internal
{
    /// <summary>
    /// Holds no instance state. The only shared data are the readonly tag arrays, so each call to
    /// CreateModeAttributes returns fresh attribute objects, and the lookup methods depend only on
    /// the dictionary they are given.
    /// </summary>
    internal static class ModeAttributes
    {
        /// <summary>
        /// Passed as the folder argument to every attribute built inline in CreateModeAttributes,
        /// so all of them are grouped under one folder name. The auto-level and force-trigger
        /// attributes are built through other factory calls that take no folder here.
        /// </summary>
        const string ModeFolder = "BT Personality";
        /// <summary>
        /// Read in this order by GetAttributesThatOverrideDriverDefault, which returns the matching
        /// attributes in the same order. Each entry must be a key in the dictionary passed there,
        /// or the lookup throws. SelectedPort also appears in the data capture list below.
        /// </summary>
        static readonly AttributeTag[] _attributeTagsThatOverrideDriverDefault = new AttributeTag[]
        {
            AttributeTag.TXP_MeasurementEnabled,
            AttributeTag.ACP_MeasurementEnabled,
            AttributeTag.ACP_AllTracesEnabled,
            AttributeTag.FrequencyRange_AllTracesEnabled,
            AttributeTag.ModAcc_AllTracesEnabled,
            AttributeTag.TwentydBBandwidth_AllTracesEnabled,
            AttributeTag.TXP_AllTracesEnabled,
            AttributeTag.SelectedPort
        };

        /// <summary>
        /// Turned into tag-name strings by GetDataCaptureConfigurationAttributesTag. The list
        /// covers port, frequency, level, attenuation, the trigger settings and the packet
        /// settings. Entries are matched by AttributeTag.ToString(), so renaming an enum member
        /// changes the string every consumer sees.
        /// </summary>
        static readonly AttributeTag[] _attributesForDataCaptureConfiguration = new AttributeTag[]
        {
            AttributeTag.SelectedPort,
            AttributeTag.CenterFrequency,
            AttributeTag.ReferenceLevel,
            AttributeTag.ExternalAttenuation,
            AttributeTag.Trigger_Type,
            AttributeTag.Trigger_DigitalEdge_Source,
            AttributeTag.Trigger_IQPowerEdge_Level,
            AttributeTag.Trigger_Delay,
            AttributeTag.Packet_Type,
            AttributeTag.Packet_DataRate,
            AttributeTag.Packet_PayloadBitPattern,
            AttributeTag.Packet_DirectionFinding_Mode,
        };

        /// <summary>
        /// Returns a new list each call, in a fixed order: the inline attributes in declaration
        /// order, then the auto-level action, the measurement interval, the auto-level flag and the
        /// force-trigger attribute. Attributes link to each other only by tag-name strings in their
        /// state checkers. A tag used by a checker must therefore match the name given to the
        /// attribute that supplies it, or the dependent attribute's state cannot follow it.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateModeAttributes(AttributeCreationInfo attributeCreationInfo)
        {
            // One instance is shared by every attribute that has no condition on its state.
            // Channel Number and the auto-level flag are each given their own new instance
            // instead.
            var defaultStateChecker = new RFmx.RFSigAn.DefaultStateChecker();
            // Shared by the IQ power edge source, level, level type, slope and auto minimum quiet
            // time attributes. It is also wrapped inside the minimum quiet time duration checker,
            // so all of these follow the Trigger_Type value in the same way.
            RFmx.RFSigAn.TriggerTypeStateChecker triggerTypeIqPowerEdgeStateChecker = new RFmx.RFSigAn.TriggerTypeStateChecker(AttributeTag.Trigger_Type.ToString(), RFmx.RFSigAn.RFmxTriggerType.IQPowerEdge);
            // Shared by the digital edge source and edge attributes, which both depend on
            // Trigger_Type being DigitalEdge.
            RFmx.RFSigAn.TriggerTypeStateChecker triggerTypeDigitalEdgeStateChecker = new RFmx.RFSigAn.TriggerTypeStateChecker(AttributeTag.Trigger_Type.ToString(), RFmx.RFSigAn.RFmxTriggerType.DigitalEdge);
            // Combines two conditions: a direction finding mode of Angle of Departure or Angle of
            // Arrival, and an LE packet type. CTE length, CTE slot duration and CTE number of
            // transmit slots all use it. With the packet type set to DH1, or the mode set to
            // Disabled, none of the three CTE settings is in force.
            RFmx.RFSigAn.VisibilityStateChecker directionFindingVisibilityStateChecker = new RFmx.RFSigAn.VisibilityStateChecker(
                new List<RFmx.RFSigAn.IStateChecker>()
                {
                    new DirectionFindingModeBasedVisibilityStateChecker(new DirectionFindingModeEnum[] {
                        DirectionFindingModeEnum.AngleOfDeparture,
                        DirectionFindingModeEnum.AngleOfArrival,
                    }),
                    new PacketBasedVisibilityStateChecker(new PacketTypeEnum[]{ PacketTypeEnum.LE })
                }
            );
            // Limits visibility to the LE-CS packet type; the channel sounding settings below share
            // it.
            var channelSoundingVisibilityStateChecker = new PacketBasedVisibilityStateChecker(new PacketTypeEnum[] { PacketTypeEnum.LECS });

            // Created first because the auto-level flag takes it as a constructor argument. It is
            // kept as a DoubleAttribute rather than IDriverAttribute so that it can be passed
            // where an IDoubleAttribute is expected.
            RFmx.RFSigAn.DoubleAttribute measurementIntervalAttribute = CreateMeasurementIntervalAttribute();
            // Depends on the interval attribute above, and the action below depends on this one,
            // so these three lines cannot be reordered.
            IDriverAttribute autoLevelAttribute = CreateAutoLevelAttribute(measurementIntervalAttribute);
            // The action button captures this auto-level attribute, so pressing it changes this
            // same object. A separately created auto-level attribute would not be affected.
            IDriverAttribute autoLevelActionAttribute = CreateAutoLevelActionAttribute(autoLevelAttribute);

            // All the inline entries use the same "BTSignal" to 0 map and the NoSideEffects |
            // InvalidatesConfiguration flags. The trigger type entry is given 11534341 and
            // 11534343, the same values used by the digital edge source and IQ power edge source
            // entries further down. The dBm reference level entry reuses 11534338 from Reference
            // Level. Data Rate keys are bit rates, for example 125000 for "125 kbps", and Data
            // Rate applies only when the packet's standard is LE or LE-CS. Payload bit pattern
            // applies only to the BR, EDR and LE standards.
            var modeAttributes = new List<IDriverAttribute>()
            {
                RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534337,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Center Frequency",
                    AttributeTag.CenterFrequency.ToString(),
                    ModeFolder,
                    defaultStateChecker,
                    2.402e9,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.Hertz),
                    new RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new RFmx.RFSigAn.FrequencyFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534338,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Reference Level",
                    AttributeTag.ReferenceLevel.ToString(),
                    ModeFolder,
                    defaultStateChecker,
                    0,
                    new RFmx.RFSigAn.ReferenceLevelUnitsChecker(),
                    new RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new RFmx.RFSigAn.PowerLevelFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateReferenceLevelInDbmUnitAttribute
                (
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    AttributeTag.ReferenceLevelInDbmUnit.ToString(),
                    ModeFolder,
                    11534338
                ),
                RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534339,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "External Attenuation",
                    AttributeTag.ExternalAttenuation.ToString(),
                    ModeFolder,
                    defaultStateChecker,
                    0,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.Decibels),
                    new RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new RFmx.RFSigAn.LogUnitsFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11538428,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Reference Level Headroom",
                    AttributeTag.ReferenceLevelHeadroom.ToString(),
                    ModeFolder,
                    new RFmx.RFSigAn.ReferenceLevelHeadroomStateChecker(),
                    0,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.Decibels),
                    new RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new RFmx.RFSigAn.LogUnitsFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11538430,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Reference Level Units",
                    AttributeTag.ReferenceLevelUnits.ToString(),
                    ModeFolder,
                    defaultStateChecker,
                    new Dictionary<long, string>
                    {
                        { (long)RflevelUnits.DBM,"dBm"},
                        { (long)RflevelUnits.DBW,"dBW"},
                        { (long)RflevelUnits.DBV,"dBV"},
                        { (long)RflevelUnits.DBMV,"dBmV"},
                        { (long)RflevelUnits.DBUV,"dBuV"},
                        { (long)RflevelUnits.WATTS,"W"},
                        { (long)RflevelUnits.VOLTS,"Volts"},
                        { (long)RflevelUnits.VOLTS_SQUARED,"Volts Squared"}
                    },
                    (long)RflevelUnits.DBM,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateTriggerTypeAttribute
                (
                    11534340,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    AttributeTag.Trigger_Type.ToString(),
                    ModeFolder,
                    (long)RFmx.RFSigAn.RFmxTriggerType.IQPowerEdge,
                    11534341,
                    11534343
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<string>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534341,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Source",
                    AttributeTag.Trigger_DigitalEdge_Source.ToString(),
                    ModeFolder,
                    triggerTypeDigitalEdgeStateChecker,
                    RFmx.RFSigAn.Constants.DigitalEdgeSourceValuesDictionary,
                    "PXI_Trig0",
                    true,
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534342,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Edge",
                    AttributeTag.Trigger_DigitalEdge_Edge.ToString(),
                    ModeFolder,
                    triggerTypeDigitalEdgeStateChecker,
                    new Dictionary<long, string>
                    {
                        {(long) RFmx.RFSigAn.RFmxDigitalEdgeTriggerEdge.Rising,"Rising Edge"},
                        {(long) RFmx.RFSigAn.RFmxDigitalEdgeTriggerEdge.Falling,"Falling Edge"}
                    },
                    (long)RFmx.RFSigAn.RFmxDigitalEdgeTriggerEdge.Rising,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateStringAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534343,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Source",
                    AttributeTag.Trigger_IQPowerEdge_Source.ToString(),
                    ModeFolder,
                    triggerTypeIqPowerEdgeStateChecker,
                    "0",
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534344,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Level",
                    AttributeTag.Trigger_IQPowerEdge_Level.ToString(),
                    ModeFolder,
                    triggerTypeIqPowerEdgeStateChecker,
                    -20,
                    new RFmx.RFSigAn.LevelTypeUnitsChecker(AttributeTag.Trigger_IQPowerEdge_LevelType.ToString()),
                    new RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new RFmx.RFSigAn.LogUnitsFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11538431,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Level Type",
                    AttributeTag.Trigger_IQPowerEdge_LevelType.ToString(),
                    ModeFolder,
                    triggerTypeIqPowerEdgeStateChecker,
                    new Dictionary<long, string>
                    {
                        {(long)RFmx.RFSigAn.RFmxLevelType.Relative,"Relative"},
                        {(long)RFmx.RFSigAn.RFmxLevelType.Absolute,"Absolute"}
                    },
                    (long)RFmx.RFSigAn.RFmxLevelType.Relative,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534345,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Slope",
                    AttributeTag.Trigger_IQPowerEdge_Slope.ToString(),
                    ModeFolder,
                    triggerTypeIqPowerEdgeStateChecker,
                    new Dictionary<long, string>
                    {
                        {(long) RFmx.RFSigAn.RFmxIQPowerEdgeTriggerSlope.Rising,"Rising Slope"},
                        {(long) RFmx.RFSigAn.RFmxIQPowerEdgeTriggerSlope.Falling,"Falling Slope"}
                    },
                    (long)RFmx.RFSigAn.RFmxIQPowerEdgeTriggerSlope.Rising,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534346,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Delay",
                    AttributeTag.Trigger_Delay.ToString(),
                    ModeFolder,
                    new RFmx.RFSigAn.TriggerEnabledStateChecker(AttributeTag.Trigger_Type.ToString()),
                    0,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.Seconds),
                    new RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new RFmx.RFSigAn.SecondsFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateBooleanEnumAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534347,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Auto Min Quiet Time",
                    AttributeTag.Trigger_MinimumQuietTime_Mode.ToString(),
                    ModeFolder,
                    triggerTypeIqPowerEdgeStateChecker,
                    true,
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534348,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Min Quiet Time",
                    AttributeTag.Trigger_MinimumQuietTime_Duration.ToString(),
                    ModeFolder,
                    new RFmx.RFSigAn.MinQuietTimeStateChecker(
                        AttributeTag.Trigger_MinimumQuietTime_Mode.ToString(),
                        triggerTypeIqPowerEdgeStateChecker),
                    5e-5,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.Seconds),
                    new RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new RFmx.RFSigAn.SecondsFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534349,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Packet Type",
                    AttributeTag.Packet_Type.ToString(),
                    ModeFolder,
                    defaultStateChecker,
                    new Dictionary<long, string>
                    {
                        {(long) PacketTypeEnum.DH1,"DH1"},
                        {(long) PacketTypeEnum.DH3,"DH3"},
                        {(long) PacketTypeEnum.DH5,"DH5"},
                        {(long) PacketTypeEnum.DM1,"DM1"},
                        {(long) PacketTypeEnum.DM3,"DM3"},
                        {(long) PacketTypeEnum.DM5,"DM5"},
                        {(long) PacketTypeEnum.TWO_DH1,"2-DH1"},
                        {(long) PacketTypeEnum.TWO_DH3,"2-DH3"},
                        {(long) PacketTypeEnum.TWO_DH5,"2-DH5"},
                        {(long) PacketTypeEnum.THREE_DH1,"3-DH1"},
                        {(long) PacketTypeEnum.THREE_DH3,"3-DH3"},
                        {(long) PacketTypeEnum.THREE_DH5,"3-DH5"},
                        {(long) PacketTypeEnum.TWO_EV3,"2-EV3"},
                        {(long) PacketTypeEnum.TWO_EV5,"2-EV5"},
                        {(long) PacketTypeEnum.THREE_EV3,"3-EV3"},
                        {(long) PacketTypeEnum.THREE_EV5,"3-EV5"},
                        {(long) PacketTypeEnum.LE,"LE"},
                        {(long) PacketTypeEnum.LECS,"LE-CS"},
                    },
                    (long)PacketTypeEnum.DH1,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534350,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Data Rate",
                    AttributeTag.Packet_DataRate.ToString(),
                    ModeFolder,
                    new StandardBasedPacketStateChecker(
                        new Standard[] {
                            Standard.LE,
                            Standard.LECS
                        }
                    ),
                    new Dictionary<long, string>
                    {
                        {125000L, "125 kbps" },
                        {500000L, "500 kbps" },
                        {1000000L, "1 Mbps"},
                        {2000000L, "2 Mbps"},
                    },
                    1000000L,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateIntegerAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534351,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "BD Address LAP",
                    AttributeTag.Packet_BDAddress_LAP.ToString(),
                    ModeFolder,
                    defaultStateChecker,
                    0,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.None),
                    new RFmx.RFSigAn.DefaultIntegerRangeChecker(0, 0xFFFFFF),
                    NumericValueFormatterFactory.CreateHexadecimalValueFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateIntegerAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534353,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Access Address",
                    AttributeTag.Packet_AccessAddress.ToString(),
                    ModeFolder,
                    defaultStateChecker,
                    0x71764129,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.None),
                    new RFmx.RFSigAn.DefaultIntegerRangeChecker(0, int.MaxValue),
                    NumericValueFormatterFactory.CreateHexadecimalValueFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534354,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Payload Bit Pattern",
                    AttributeTag.Packet_PayloadBitPattern.ToString(),
                    ModeFolder,
                    new StandardBasedPacketStateChecker(
                        new Standard[] {
                            Standard.BR,
                            Standard.EDR,
                            Standard.LE
                        }
                    ),
                    new Dictionary<long, string>
                    {
                        {(long) RFmx.RFSigAn.RFmxBTMXPayloadBitPattern.StandardDefined,"Standard Defined"},
                        {(long) RFmx.RFSigAn.RFmxBTMXPayloadBitPattern.Pattern11110000,"11110000"},
                        {(long) RFmx.RFSigAn.RFmxBTMXPayloadBitPattern.Pattern10101010,"10101010"}
                    },
                    (long)RFmx.RFSigAn.RFmxBTMXPayloadBitPattern.StandardDefined,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateBooleanEnumAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534355,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Payload Length Mode",
                    AttributeTag.Packet_AutoPayloadLength.ToString(),
                    ModeFolder,
                    defaultStateChecker,
                    true,
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateIntegerAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534356,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Payload Length",
                    AttributeTag.Packet_PayloadLength.ToString(),
                    ModeFolder,
                    new PayloadLengthModeStateChecker(),
                    10,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.Bytes),
                    new RFmx.RFSigAn.DefaultIntegerRangeChecker(0, int.MaxValue),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateIntegerAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534359,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Channel Number",
                    AttributeTag.Channel_Number.ToString(),
                    ModeFolder,
                    new RFmx.RFSigAn.DefaultStateChecker(),
                    0,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.None),
                    new RFmx.RFSigAn.DefaultIntegerRangeChecker(0, 78),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534380,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Direction Finding Mode",
                    AttributeTag.Packet_DirectionFinding_Mode.ToString(),
                    ModeFolder,
                    new PacketBasedVisibilityStateChecker(new PacketTypeEnum[] { PacketTypeEnum.LE }),
                    new Dictionary<long, string>
                    {
                        {(long)DirectionFindingModeEnum.Disabled, "Disabled"},
                        {(long)DirectionFindingModeEnum.AngleOfArrival, "Angle of Arrival"},
                        {(long)DirectionFindingModeEnum.AngleOfDeparture, "Angle of Departure"}
                    },
                    (long)DirectionFindingModeEnum.Disabled,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534381,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "CTE Length",
                    AttributeTag.Packet_DirectionFinding_CTELength.ToString(),
                    ModeFolder,
                    directionFindingVisibilityStateChecker,
                    160e-6,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.Seconds),
                    new RFmx.RFSigAn.DefaultDoubleRangeChecker(16e-6, 160e-6),
                    new RFmx.RFSigAn.SecondsFormatter(),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<double>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534382,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "CTE Slot Duration",
                    AttributeTag.Packet_DirectionFinding_CTESlotDuration.ToString(),
                    ModeFolder,
                    directionFindingVisibilityStateChecker,
                    new Dictionary<double, string>
                    {
                        {1e-6, "1us"},
                        {2e-6, "2us"},
                    },
                    1e-6,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateIntegerAttribute
                (
                    AttributeAccess.Read,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534383,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "CTE Number of Transmit Slots",
                    AttributeTag.Packet_DirectionFinding_CTENumberOfTransmitSlots.ToString(),
                    ModeFolder,
                    directionFindingVisibilityStateChecker,
                    0,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.None),
                    new RFmx.RFSigAn.DefaultIntegerRangeChecker(int.MinValue, int.MaxValue),
                    true
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534384,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Packet Format",
                    AttributeTag.Packet_ChannelSounding_PacketFormat.ToString(),
                    ModeFolder,
                    channelSoundingVisibilityStateChecker,
                    new Dictionary<long, string>
                    {
                        { (long)PacketFormatEnum.SYNC, "SYNC"},
                        { (long)PacketFormatEnum.TONE, "CS Tone"},
                        { (long)PacketFormatEnum.TONEAFTERSYNC, "CS Tone after SYNC"},
                        { (long)PacketFormatEnum.TONEBEFORESYNC, "CS Tone before SYNC"}
                    },
                    (long)PacketFormatEnum.SYNC,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534385,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "SYNC Sequence",
                    AttributeTag.Packet_ChannelSounding_SyncSequence.ToString(),
                    ModeFolder,
                    new RFmx.RFSigAn.CompositeStateChecker(
                        channelSoundingVisibilityStateChecker,
                        new RFmx.RFSigAn.EnumValueBasedVisibilityStateChecker<long>(
                            AttributeTag.Packet_ChannelSounding_PacketFormat.ToString(),
                            (long)PacketFormatEnum.SYNC,
                            (long)PacketFormatEnum.TONEAFTERSYNC,
                            (long)PacketFormatEnum.TONEBEFORESYNC
                        )
                    ),
                    new Dictionary<long, string>
                    {
                        { (long) SyncSequenceEnum.NONE, "None"},
                        { (long) SyncSequenceEnum.BITS32, "32-bit Sounding Sequence"},
                        { (long) SyncSequenceEnum.BITS96, "96-bit Sounding Sequence"},
                    },
                    (long)SyncSequenceEnum.NONE,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<double>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534386,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Phase Measurement Period",
                    AttributeTag.Packet_ChannelSounding_PhaseMeasurementPeriod.ToString(),
                    ModeFolder,
                    new RFmx.RFSigAn.CompositeStateChecker(
                        channelSoundingVisibilityStateChecker,
                        new RFmx.RFSigAn.EnumValueBasedVisibilityStateChecker<long>(
                            AttributeTag.Packet_ChannelSounding_PacketFormat.ToString(),
                            (long)PacketFormatEnum.TONE,
                            (long)PacketFormatEnum.TONEAFTERSYNC,
                            (long)PacketFormatEnum.TONEBEFORESYNC
                        )
                    ),
                    new Dictionary<double, string>
                    {
                        { 10e-6, "10 us"},
                        { 20e-6, "20 us"},
                        { 40e-6, "40 us"},
                    },
                    10e-6,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateEnumAttribute<long>
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11534387,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Tone Extension Slot",
                    AttributeTag.Packet_ChannelSounding_ToneExtensionSlot.ToString(),
                    ModeFolder,
                    new RFmx.RFSigAn.CompositeStateChecker(
                        channelSoundingVisibilityStateChecker,
                        new RFmx.RFSigAn.EnumValueBasedVisibilityStateChecker<long>(
                            AttributeTag.Packet_ChannelSounding_PacketFormat.ToString(),
                            (long)PacketFormatEnum.TONE,
                            (long)PacketFormatEnum.TONEAFTERSYNC,
                            (long)PacketFormatEnum.TONEBEFORESYNC
                        )
                    ),
                    new Dictionary<long, string>
                    {
                        { (long) SlotExtensionEnum.OFF, "Disabled"},
                        { (long) SlotExtensionEnum.ON, "Enabled"},
                    },
                    (long)SlotExtensionEnum.OFF,
                    true,
                    false
                ),
                RFmx.RFSigAn.AttributeFactory.CreateDoubleAttribute
                (
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration,
                    11587585,
                    new Dictionary<string, int>{ {"BTSignal", 0}},
                    true,
                    false,
                    "Initial Reference Level",
                    AttributeTag.Advanced_AutoLevelInitialReferenceLevel.ToString(),
                    ModeFolder,
                    defaultStateChecker,
                    30,
                    new RFmx.RFSigAn.DefaultMetricUnitsChecker(Units.DecibelMilliwatts),
                    new RFmx.RFSigAn.DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new RFmx.RFSigAn.LogUnitsFormatter(),
                    true
                ),
                autoLevelActionAttribute,
                measurementIntervalAttribute,
                autoLevelAttribute,
                new RFmx.RFSigAn.ForceTriggerAttribute(AttributeTag.Trigger_Type.ToString())
            };

            // Returned as IEnumerable, but the object is the List built above, so callers receive
            // every attribute already constructed rather than a deferred sequence.
            return modeAttributes;
        }

        /// <summary>
        /// Used only by GetAttributesThatNeedToBeQueriedInErroredState. At present it holds one
        /// tag, and that tag is not one of the attributes CreateModeAttributes builds.
        /// </summary>
        static readonly AttributeTag[] _attributeTagsThatNeedToBeQueriedInErroredState = new AttributeTag[]
        {
            AttributeTag.DeembeddingFilePath,
        };

        /// <summary>
        /// Finds each tag from the override array in the caller's dictionary, using the tag's
        /// ToString() name as the key. The result keeps the array's order, for example
        /// TXP_MeasurementEnabled first and SelectedPort last.
        /// </summary>
        public static IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault(
            IDictionary<string, IDriverAttribute> modeAttributesByTag)
        {
            // Builds the list eagerly, so every lookup happens during this call.
            var attributes = new List<IDriverAttribute>();
            // Goes through the array in declaration order. There are no duplicate tags, so each
            // attribute appears at most once.
            foreach (var tag in _attributeTagsThatOverrideDriverDefault)
            {
                // The dictionary indexer throws KeyNotFoundException for an absent name, so the
                // caller's dictionary must contain every tag in the array. If one is missing, the
                // whole call fails and no partial list is returned.
                attributes.Add(modeAttributesByTag[tag.ToString()]);
            }
            // The returned list is new on each call, but its elements are the caller's own
            // attribute objects, not copies.
            return attributes;
        }

        /// <summary>
        /// Only the dictionary and the fixed tag array affect the result; the attributes argument
        /// is not read.
        /// </summary>
        public static IEnumerable<IDriverAttribute> GetAttributesThatNeedToBeQueriedInErroredState(
            IDictionary<string, IDriverAttribute> modeAttributesByTag,
            IEnumerable<IDriverAttribute> attributes)
        {
            // Select runs lazily, so the dictionary lookups happen only when the result is
            // enumerated, and again on each enumeration. An absent tag name throws
            // KeyNotFoundException at that point rather than here. Changes made to the dictionary
            // before enumeration are reflected in the result.
            return _attributeTagsThatNeedToBeQueriedInErroredState.Select(tag => modeAttributesByTag[tag.ToString()]);
        }

        /// <summary>
        /// Returns names, not attributes, so callers can match them against the same ToString() tag
        /// names the attributes were created with.
        /// </summary>
        public static IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            // Deferred projection of the fixed array. Each enumeration yields the twelve names in
            // declaration order, starting with SelectedPort and ending with
            // Packet_DirectionFinding_Mode.
            return _attributesForDataCaptureConfiguration.Select(x => x.ToString());
        }

        /// <summary>
        /// Wraps the action that sets the auto-level flag into the button attribute. The given
        /// attribute must be the auto-level flag itself, because the action casts it to
        /// IBooleanAttribute.
        /// </summary>
        static IDriverAttribute CreateAutoLevelActionAttribute(IDriverAttribute autoLevelAttribute)
        {
            // The action is created here, once, and passed to the factory. It holds a reference to
            // autoLevelAttribute rather than reading that attribute's value at this point.
            return RFmx.RFSigAn.AttributeFactory.CreateAutoLevelActionAttribute(
                AttributeTag.AutoLevel_ActionButton.ToString(),
                CreateAutoLevelAction(autoLevelAttribute));
        }

        /// <summary>
        /// The default interval is 0.01. The range checker sets a lower bound of 1E-12 and an upper
        /// bound of double.MaxValue, which leaves out zero, negative values and infinity.
        /// </summary>
        static RFmx.RFSigAn.DoubleAttribute CreateMeasurementIntervalAttribute()
        {
            // Uses the same "BTSignal" to 0 map as the inline attributes. It is built through a
            // dedicated factory method, so no folder or display name is passed from this file.
            return RFmx.RFSigAn.AttributeFactory.CreateAutoLevelMeasurementIntervalAttribute(
                new Dictionary<string, int> { { "BTSignal", 0 } },
                AttributeTag.AutoLevel_Measurement_Interval.ToString(),
                0.01,
                new RFmx.RFSigAn.DefaultDoubleRangeChecker(1E-12, double.MaxValue));
        }

        /// <summary>
        /// Takes the interval as IDoubleAttribute. The DoubleAttribute from
        /// CreateMeasurementIntervalAttribute is passed in here, so the flag and the interval are
        /// linked at construction.
        /// </summary>
        static IDriverAttribute CreateAutoLevelAttribute(IDoubleAttribute measurementIntervalAttribute)
        {
            // Gets its own DefaultStateChecker rather than the shared instance used in
            // CreateModeAttributes, so its state condition has no dependency on other attributes.
            return RFmx.RFSigAn.AttributeFactory.CreateAutoLevelAttribute(
                AttributeTag.AutoLevel.ToString(), new RFmx.RFSigAn.DefaultStateChecker(), measurementIntervalAttribute);
        }

        /// <summary>
        /// Returns a delegate instead of setting the value now, so the auto-level flag changes only
        /// when the action button runs it. Each run sets the flag to true again.
        /// </summary>
        static Action CreateAutoLevelAction(IDriverAttribute autoLevelAttribute)
        {
            // The cast throws InvalidCastException when the delegate runs if the captured
            // attribute does not implement IBooleanAttribute. The action only ever sets true and
            // never clears the flag.
            return () => ((IBooleanAttribute)autoLevelAttribute).CurrentValue = true;
        }
    }
}
