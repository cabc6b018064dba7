/*
 * Narrows the packet-type visibility check to whole test standards. Each standard maps to a fixed
 * list of packet types, and the lists for the chosen standards are concatenated once at
 * construction. The result is handed to the packet-based checker, which then does all the
 * visibility work against the packet type attribute.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// Provides capabilities to check visibility state of controls based on standard values
  /// </summary>
  public class StandardBasedPacketStateChecker
    : PacketBasedVisibilityStateChecker
  {
    #region Private Members
    /// <summary>
    /// These static lists must stay declared above the dictionary, because static readonly fields
    /// are initialized in textual order and the dictionary would otherwise capture null entries.
    /// </summary>
    private static readonly IEnumerable<PacketTypeEnum> _brPacketTypes = new List<PacketTypeEnum>{
                                                                                                    PacketTypeEnum.DM1,
                                                                                                    PacketTypeEnum.DM3,
                                                                                                    PacketTypeEnum.DM5,
                                                                                                    PacketTypeEnum.DH1,
                                                                                                    PacketTypeEnum.DH3,
                                                                                                    PacketTypeEnum.DH5 };
    private static readonly IEnumerable<PacketTypeEnum> _edrPacketTypes = new List<PacketTypeEnum> {
                                                                                                      PacketTypeEnum.TWO_EV3,
                                                                                                      PacketTypeEnum.TWO_EV5,
                                                                                                      PacketTypeEnum.TWO_DH1,
                                                                                                      PacketTypeEnum.TWO_DH3,
                                                                                                      PacketTypeEnum.TWO_DH5,
                                                                                                      PacketTypeEnum.THREE_EV3,
                                                                                                      PacketTypeEnum.THREE_EV5,
                                                                                                      PacketTypeEnum.THREE_DH1,
                                                                                                      PacketTypeEnum.THREE_DH3,
                                                                                                      PacketTypeEnum.THREE_DH5 };
    /// <summary>
    /// LE and LECS each map to a single packet type.
    /// </summary>
    private static readonly IEnumerable<PacketTypeEnum> _lePacketTypes = new List<PacketTypeEnum> {
                                                                                                    PacketTypeEnum.LE,
                                                                                                  };
    private static readonly IEnumerable<PacketTypeEnum> _lecsPacketTypes = new List<PacketTypeEnum> {
                                                                                                    PacketTypeEnum.LECS,
                                                                                                  };

    /// <summary>
    /// The lookup has entries for BR, EDR, LE and LECS only. Any other Standard value makes the
    /// indexer in GetPacketTypesBasedOnStandards throw KeyNotFoundException during construction.
    /// </summary>
    private static readonly Dictionary<Standard, IEnumerable<PacketTypeEnum>> _packetTypesDictionary = new Dictionary<Standard, IEnumerable<PacketTypeEnum>>
                                                                      {
                                                                        {Standard.BR, _brPacketTypes},
                                                                        {Standard.EDR, _edrPacketTypes},
                                                                        {Standard.LE, _lePacketTypes},
                                                                        {Standard.LECS, _lecsPacketTypes}
                                                                      };
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="StandardBasedPacketStateChecker" /> class.
    /// </summary>
    /// <param name="standardsDeterminingVisibility">Specifies list of configurable test standards for visibility state check.</param>
    public StandardBasedPacketStateChecker(params Standard[] standardsDeterminingVisibility)
      : base(GetPacketTypesBasedOnStandards(standardsDeterminingVisibility))
    {

    }

    /// <summary>
    /// Static because it is evaluated in the base-constructor argument list, where instance members
    /// cannot be used.
    /// </summary>
    private static IEnumerable<PacketTypeEnum> GetPacketTypesBasedOnStandards(params Standard[] standardsDeterminingVisibility)
    {
      var packetTypes = new List<PacketTypeEnum>();
      foreach(var standard in standardsDeterminingVisibility)
      {
        // Lists are appended in argument order without removing duplicates. For example, (BR, LE)
        // yields the six BR types followed by LE, seven in all. (BR, BR) yields twelve entries,
        // which is harmless for the base class's Contains test.
        packetTypes.AddRange(_packetTypesDictionary[standard]);
      }

      // An empty argument list returns an empty list, so the base checker hides the control
      // whenever it reaches its packet-type test.
      return packetTypes;
    }
    #endregion
  }
}
