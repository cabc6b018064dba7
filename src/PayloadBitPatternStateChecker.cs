/*
 * Shows a control only when the base checker allows it and the current payload bit pattern
 * attribute matches one of the patterns passed to the constructor. The attribute is located by tag
 * on first use and cached. It is also returned from GetAttributesCausingVisibilityChange, so
 * visibility is recomputed when the pattern changes.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// Provides capabilities to check visibility state of controls based on payload bit pattern
  /// </summary>
  public class PayloadBitPatternStateChecker
    : BaseEnabledStateChecker
  {
    #region Private Members
    private readonly IEnumerable<PayloadBitPattern> _payloadBitPatternsDeterminingVisibility;
    private readonly string _payloadBitPatternAttributeTag = AttributeTag.Packet_PayloadBitPattern.ToString();
    private IEnumAttribute<long> _payloadBitPatternAttribute;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="PayloadBitPatternStateChecker" /> class.
    /// </summary>
    /// <param name="payloadBitPatternsDeterminingVisibility">Specifies list of payload bit pattern type values for visibility state check.</param>
    public PayloadBitPatternStateChecker(params PayloadBitPattern[] payloadBitPatternsDeterminingVisibility)
    {
      // The params array is stored as is. Calling with no arguments gives an empty array, which
      // hides the control any time the base would show it.
      _payloadBitPatternsDeterminingVisibility = payloadBitPatternsDeterminingVisibility;
    }

    /// <inheritdoc />
    public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
    {
      base.CheckState(attributes, deviceCapabilities, out visible, out enabled);

      // Skipping the lookup when the base already hides the control leaves visible false.
      if (visible)
      {
        _payloadBitPatternAttribute = _payloadBitPatternAttribute ?? (IEnumAttribute<long>)RFmx.RFSigAn.AttributeUtility.GetAttributeFromTag(attributes, _payloadBitPatternAttributeTag);
        visible = _payloadBitPatternsDeterminingVisibility.Contains((PayloadBitPattern)_payloadBitPatternAttribute.CurrentValue);
      }
    }

    /// <inheritdoc />
    public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
    {
      // Shares the cached field with CheckState, so whichever method runs first fixes the
      // attribute instance both use.
      _payloadBitPatternAttribute = _payloadBitPatternAttribute ?? (IEnumAttribute<long>)RFmx.RFSigAn.AttributeUtility.GetAttributeFromTag(attributes, _payloadBitPatternAttributeTag);
      return new List<IDriverAttribute>
      {
        _payloadBitPatternAttribute
      };
    }
    #endregion

  }
}
