/*
 * Shows a control only when the base checker allows it and the current packet type attribute is
 * one of the values given at construction. The packet type attribute is found by tag once and
 * cached. It is also reported as the attribute whose changes should trigger a new visibility
 * check. Derived checkers such as the standard-based one supply the value list.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// Provides capabilities to check visibility state of controls based on packet type
  /// </summary>
  public class PacketBasedVisibilityStateChecker
    : BaseEnabledStateChecker
  {
    #region Private Members
    private readonly IEnumerable<PacketTypeEnum> _packetTypeValuesDeterminingVisibility;
    private readonly string _packetTypeAttributeTag = AttributeTag.Packet_Type.ToString();
    private IEnumAttribute<long> _packetTypeAttribute;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="PacketBasedVisibilityStateChecker" /> class.
    /// </summary>
    /// <param name="packetTypeValuesDeterminingVisibility">Specifies list of packet type values for visibility state check.</param>
    public PacketBasedVisibilityStateChecker(IEnumerable<PacketTypeEnum> packetTypeValuesDeterminingVisibility)
    {
      // The collection is kept by reference, not copied, and is enumerated on every check, so
      // later changes to it affect visibility.
      _packetTypeValuesDeterminingVisibility = packetTypeValuesDeterminingVisibility;
    }
    #endregion

    #region Public Methods

    /// <inheritdoc />
    public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
    {
      base.CheckState(attributes, deviceCapabilities, out visible, out enabled);

      if (visible)
      {
        _packetTypeAttribute = _packetTypeAttribute ?? (IEnumAttribute<long>)RFmx.RFSigAn.AttributeUtility.GetAttributeFromTag(attributes, _packetTypeAttributeTag);
        // The long value is cast to the enum and tested against the list, and an empty list hides
        // the control whenever the base would show it. For example, with the list {DM1, DH1} and
        // the attribute at DH3, visible becomes false.
        visible = _packetTypeValuesDeterminingVisibility.Contains((PacketTypeEnum)_packetTypeAttribute.CurrentValue);
      }
    }

    /// <inheritdoc />
    public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
    {
      _packetTypeAttribute = _packetTypeAttribute ?? (IEnumAttribute<long>)RFmx.RFSigAn.AttributeUtility.GetAttributeFromTag(attributes, _packetTypeAttributeTag);
      return new List<IDriverAttribute>
      {
        _packetTypeAttribute
      };
    }

    #endregion
  }
}
