namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// Packet types of the Packet Type setting.
  /// </summary>
  public enum PacketTypeEnum
  {
    DH1,
    DH3,
    DH5,
    DM1,
    DM3,
    DM5,
    TWO_DH1,
    TWO_DH3,
    TWO_DH5,
    THREE_DH1,
    THREE_DH3,
    THREE_DH5,
    TWO_EV3,
    TWO_EV5,
    THREE_EV3,
    THREE_EV5,
    LE,
    LECS
  }

  /// <summary>
  /// Bluetooth standards; StandardBasedPacketStateChecker maps each to its packet types.
  /// </summary>
  public enum Standard
  {
    BR,
    EDR,
    LE,
    LECS
  }

  /// <summary>
  /// Values of the Direction Finding Mode setting.
  /// </summary>
  public enum DirectionFindingModeEnum
  {
    Disabled,
    AngleOfArrival,
    AngleOfDeparture
  }

  /// <summary>
  /// Values of the channel sounding Packet Format setting.
  /// </summary>
  public enum PacketFormatEnum
  {
    SYNC,
    TONE,
    TONEAFTERSYNC,
    TONEBEFORESYNC
  }

  /// <summary>
  /// Values of the channel sounding SYNC Sequence setting.
  /// </summary>
  public enum SyncSequenceEnum
  {
    NONE,
    BITS32,
    BITS96
  }

  /// <summary>
  /// Values of the channel sounding Tone Extension Slot setting.
  /// </summary>
  public enum SlotExtensionEnum
  {
    OFF,
    ON
  }

  /// <summary>
  /// Payload bit patterns. Each value equals its RFmxBTMXPayloadBitPattern value, because
  /// PayloadBitPatternStateChecker casts the Payload Bit Pattern setting's value to this type.
  /// </summary>
  public enum PayloadBitPattern
  {
    BTStandardDefined = (int)RFSigAn.RFmxBTMXPayloadBitPattern.StandardDefined,
    BT11110000 = (int)RFSigAn.RFmxBTMXPayloadBitPattern.Pattern11110000,
    BT10101010 = (int)RFSigAn.RFmxBTMXPayloadBitPattern.Pattern10101010
  }

  /// <summary>
  /// Channel sounding packet formats as the ModAcc results and traces name them. The first four
  /// equal the Packet Format values they stand for: I the SYNC packet, PI the CS tone, R the CS tone
  /// after SYNC and RI the CS tone before SYNC.
  /// </summary>
  public enum ChannelSoundingPacketFormat
  {
    I = (int)PacketFormatEnum.SYNC,
    PI = (int)PacketFormatEnum.TONE,
    R = (int)PacketFormatEnum.TONEAFTERSYNC,
    RI = (int)PacketFormatEnum.TONEBEFORESYNC,
    RTTParticipant,
    RTTReflector,
    RTTLeader
  }

  /// <summary>
  /// Channel sounding sync sequences as the ModAcc results name them. None of them is a value of
  /// the SYNC Sequence setting (SyncSequenceEnum).
  /// </summary>
  public enum ChannelSoundingSyncSequence
  {
    MultisymbolMinusOne = (int)SyncSequenceEnum.BITS96 + 1,
    MultisymbolPlusMinusOne,
    Multisymbol2Plus2Minus1
  }
}
