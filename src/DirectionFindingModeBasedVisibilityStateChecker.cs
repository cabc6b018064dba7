using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
  /// <summary>
  /// Provides capabilities to check visibility state of controls based on direction finding mode settings
  /// </summary>
  public class DirectionFindingModeBasedVisibilityStateChecker
    : BaseEnabledStateChecker
  {
    #region Private Members
    /// <summary>
    /// Visibility holds when the current direction-finding mode is any value in this set.
    /// </summary>
    private readonly IEnumerable<DirectionFindingModeEnum> _directionFindingModeValuesDeterminingVisibility;
    private readonly string _directionFindingModeAttributeTag = AttributeTag.Packet_DirectionFinding_Mode.ToString();
    private IEnumAttribute<long> _directionFindingModeAttribute;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="DirectionFindingModeBasedVisibilityStateChecker" /> class.
    /// </summary>
    /// <param name="directionFindingModeValueDeterminingVisibility">Specifies direction finding mode value for visibility state check.</param>
    public DirectionFindingModeBasedVisibilityStateChecker(DirectionFindingModeEnum directionFindingModeValueDeterminingVisibility)
      : this(new List<DirectionFindingModeEnum> { directionFindingModeValueDeterminingVisibility })
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DirectionFindingModeBasedVisibilityStateChecker" /> class.
    /// </summary>
    /// <param name="directionFindingModeValuesDeterminingVisibility">Specifies list of direction finding modes value for visibility state check.</param>
    public DirectionFindingModeBasedVisibilityStateChecker(IEnumerable<DirectionFindingModeEnum> directionFindingModeValuesDeterminingVisibility)
    {
      _directionFindingModeValuesDeterminingVisibility = directionFindingModeValuesDeterminingVisibility;
    }

    /// <inheritdoc />
    public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
    {
      bool baseVisible;
      // The base visibility goes into a local so the mode test can be ANDed with it below.
      base.CheckState(attributes, deviceCapabilities, out baseVisible, out enabled);

      // Unlike the other checkers, the lookup and cast run even when the base result is hidden, so
      // the mode attribute must exist.
      _directionFindingModeAttribute = _directionFindingModeAttribute ?? (IEnumAttribute<long>)RFmx.RFSigAn.AttributeUtility.GetAttributeFromTag(attributes, _directionFindingModeAttributeTag);
      // The long value is cast to the enum without range checking; an undefined value simply fails
      // Contains.
      visible = baseVisible && _directionFindingModeValuesDeterminingVisibility.Contains((DirectionFindingModeEnum)_directionFindingModeAttribute.CurrentValue);
    }

    /// <inheritdoc />
    public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
    {
      // The cached mode attribute is the one whose changes cause visibility to be re-evaluated.
      _directionFindingModeAttribute = _directionFindingModeAttribute ?? (IEnumAttribute<long>)RFmx.RFSigAn.AttributeUtility.GetAttributeFromTag(attributes, _directionFindingModeAttributeTag);
      return new List<IDriverAttribute>
      {
        _directionFindingModeAttribute
      };
    }

    #endregion
  }
}
