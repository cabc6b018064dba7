/*
 * Enables a control only when auto payload length is off and the base checker also enables it. It
 * asks for reconfiguration only when that flag itself is among the changed attributes. The flag
 * attribute is looked up by tag once and cached.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// Provides capabilities to check enabled state with respect to payload length setting
  /// </summary>
  public class PayloadLengthModeStateChecker
    : BaseEnabledStateChecker
  {
    #region Private Constants
    private readonly string _autoPayloadLengthAttributeTag = AttributeTag.Packet_AutoPayloadLength.ToString();
    #endregion

    #region Private Members
    private BooleanEnumAttribute _autoPayloadLengthAttribute;
    #endregion

    #region Public Methods

    /// <inheritdoc />
    public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
    {
      base.CheckState(attributes, deviceCapabilities, out visible, out enabled);

      if (enabled)
      {
        _autoPayloadLengthAttribute = _autoPayloadLengthAttribute ?? (BooleanEnumAttribute)AttributeUtility.GetAttributeFromTag(attributes, _autoPayloadLengthAttributeTag);
        // Auto payload length set to true disables the control, and false leaves it enabled.
        enabled = !_autoPayloadLengthAttribute.CurrentValue;
      }
    }

    /// <inheritdoc />
    public override bool CheckForConfigure(IDriverAttribute currentAttribute, IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, IDeviceCapabilities deviceCapabilities)
    {
      bool enabled;
      bool ignored;
      CheckState(attributes, deviceCapabilities, out ignored, out enabled);

      // The visibility result from CheckState is discarded. For example, turning auto payload
      // length from true to false puts its tag in the changed list and makes enabled true, so this
      // returns true. A change to any other attribute alone returns false.
      return enabled && changedAttributes.Any(attribute => attribute.Tag == _autoPayloadLengthAttributeTag);
    }
    #endregion
  }
}
