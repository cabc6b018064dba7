/*
 * Enables a control only while the ACP offset channel mode attribute equals symmetric and the base
 * checker also reports it enabled. Visibility comes from the base unchanged, and the mode
 * attribute is fetched by tag on first use and then cached.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// Provides capabilities to check enabled state with respect to symmetric offset channels mode
  /// </summary>
  public sealed class ACPSymmetricOffsetChannelModeEnabledStateChecker
    : BaseEnabledStateChecker
  {
    #region Private Members
    private readonly string _offsetChannelModeAttributeTag = AttributeTag.ACP_OffsetChannelMode.ToString();
    private EnumAttribute<long> _offsetChannelModeAttribute;
    #endregion

    #region IEnabledStateChecker Members

    /// <inheritdoc />
    public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
    {
      base.CheckState(attributes, deviceCapabilities, out visible, out enabled);

      // A control the base disables stays disabled, and the mode attribute is not read.
      if (enabled)
      {
        _offsetChannelModeAttribute = _offsetChannelModeAttribute ?? (EnumAttribute<long>)AttributeUtility.GetAttributeFromTag(attributes, _offsetChannelModeAttributeTag);
        // Any other mode value, in-band included, disables the control.
        enabled = _offsetChannelModeAttribute.CurrentValue == (long)ACPOffsetChannelMode.Symmetric;
      }
    }
    #endregion

  }
}
