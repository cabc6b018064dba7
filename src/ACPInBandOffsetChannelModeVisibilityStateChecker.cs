/*
 * Shows a control only while the ACP offset channel mode attribute is set to in-band, in addition
 * to whatever visibility the base checker decides. The mode attribute is looked up by tag once and
 * cached in a field. CheckState and the dependency report both use that cached attribute, so the
 * framework re-evaluates visibility when the mode changes.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// Provides capabilities to check visibility of in band offset channel mode settings
  /// </summary>
  public sealed class ACPInBandOffsetChannelModeVisibilityStateChecker
    : BaseEnabledStateChecker
  {
    #region Private Members
    private readonly string _offsetChannelModeAttributeTag = AttributeTag.ACP_OffsetChannelMode.ToString();
    private EnumAttribute<long> _offsetChannelModeAttribute;
    #endregion

    #region Public Methods

    /// <inheritdoc />
    public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
    {
      base.CheckState(attributes, deviceCapabilities, out visible, out enabled);

      // If the base hides the control, it stays hidden and the mode attribute is not read.
      if (visible)
      {
        // The first lookup is cached, so later calls ignore the attributes passed in and keep
        // reading the same attribute instance.
        _offsetChannelModeAttribute = _offsetChannelModeAttribute ?? (EnumAttribute<long>)AttributeUtility.GetAttributeFromTag(attributes, _offsetChannelModeAttributeTag);
        visible = _offsetChannelModeAttribute.CurrentValue == (long)ACPOffsetChannelMode.InBand;
      }
    }

    /// <inheritdoc />
    public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
    {
      _offsetChannelModeAttribute = _offsetChannelModeAttribute ?? (EnumAttribute<long>)AttributeUtility.GetAttributeFromTag(attributes, _offsetChannelModeAttributeTag);
      return new List<IDriverAttribute>
      {
        _offsetChannelModeAttribute
      };
    }
    #endregion
  }
}
