// Stand-in for the host application's framework: state checkers (see README).

using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Decides from the current values of the attributes whether an attribute is visible and
    /// enabled.
    /// </summary>
    public interface IStateChecker
    {
        void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled);

        /// <summary>
        /// The attributes whose changes can change the state.
        /// </summary>
        IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes);

        /// <summary>
        /// Whether the attribute must be configured again after the changed attributes changed.
        /// </summary>
        bool CheckForConfigure(IDriverAttribute currentAttribute, IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, IDeviceCapabilities deviceCapabilities);
    }

    /// <summary>
    /// Base of the state checkers: visible and enabled, depending on nothing.
    /// </summary>
    public abstract class BaseEnabledStateChecker : IStateChecker
    {
        public virtual void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            visible = true;
            enabled = true;
        }

        public virtual IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return Enumerable.Empty<IDriverAttribute>();
        }

        /// <summary>
        /// True when the attribute is enabled and one of the attributes it depends on changed.
        /// </summary>
        public virtual bool CheckForConfigure(IDriverAttribute currentAttribute, IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, IDeviceCapabilities deviceCapabilities)
        {
            CheckState(attributes, deviceCapabilities, out _, out bool enabled);
            return enabled && GetAttributesCausingVisibilityChange(attributes).Any(changedAttributes.Contains);
        }

        /// <summary>
        /// The boolean attribute with the tag; throws if it is missing or not boolean.
        /// </summary>
        protected static bool IsOn(IEnumerable<IDriverAttribute> attributes, string tag)
        {
            return ((IBooleanAttribute)attributes.GetAttributeFromTag(tag)).CurrentValue;
        }

        protected static IEnumerable<IDriverAttribute> Find(IEnumerable<IDriverAttribute> attributes, params string[] tags)
        {
            return tags.Select(tag => attributes.GetAttributeFromTag(tag)).ToList();
        }
    }

    public class DefaultStateChecker : BaseEnabledStateChecker
    {
    }

    /// <summary>
    /// Always visible and enabled: the stand-in has no device that lacks a headroom setting.
    /// </summary>
    public class ReferenceLevelHeadroomStateChecker : BaseEnabledStateChecker
    {
    }

    /// <summary>
    /// A result: visible and enabled while the measurement's enabled attribute is on.
    /// </summary>
    public class MeasurementResultStateChecker : BaseEnabledStateChecker
    {
        public MeasurementResultStateChecker(string measurementEnabledAttributeTag)
        {
            MeasurementEnabledAttributeTag = measurementEnabledAttributeTag;
        }

        public string MeasurementEnabledAttributeTag { get; }

        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            visible = IsOn(attributes, MeasurementEnabledAttributeTag);
            enabled = visible;
        }

        public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return Find(attributes, MeasurementEnabledAttributeTag);
        }
    }

    /// <summary>
    /// A trace: visible and enabled while the measurement and its all-traces switch are on.
    /// </summary>
    public class MeasurementTraceStateChecker : BaseEnabledStateChecker
    {
        public MeasurementTraceStateChecker(string measurementEnabledAttributeTag, string allTracesEnabledAttributeTag)
        {
            MeasurementEnabledAttributeTag = measurementEnabledAttributeTag;
            AllTracesEnabledAttributeTag = allTracesEnabledAttributeTag;
        }

        public string MeasurementEnabledAttributeTag { get; }

        public string AllTracesEnabledAttributeTag { get; }

        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            visible = IsOn(attributes, MeasurementEnabledAttributeTag) && IsOn(attributes, AllTracesEnabledAttributeTag);
            enabled = visible;
        }

        public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return Find(attributes, MeasurementEnabledAttributeTag, AllTracesEnabledAttributeTag);
        }
    }

    /// <summary>
    /// Visible while the trigger type attribute has the given type.
    /// </summary>
    public class TriggerTypeStateChecker : BaseEnabledStateChecker
    {
        public TriggerTypeStateChecker(string triggerTypeAttributeTag, RFmxTriggerType triggerType)
        {
            TriggerTypeAttributeTag = triggerTypeAttributeTag;
            TriggerType = triggerType;
        }

        public string TriggerTypeAttributeTag { get; }

        public RFmxTriggerType TriggerType { get; }

        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            var triggerType = (IEnumAttribute<long>)attributes.GetAttributeFromTag(TriggerTypeAttributeTag);
            visible = triggerType.CurrentValue == (long)TriggerType;
            enabled = true;
        }

        public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return Find(attributes, TriggerTypeAttributeTag);
        }
    }

    /// <summary>
    /// Visible always; enabled while the trigger type is not None.
    /// </summary>
    public class TriggerEnabledStateChecker : BaseEnabledStateChecker
    {
        public TriggerEnabledStateChecker(string triggerTypeAttributeTag)
        {
            TriggerTypeAttributeTag = triggerTypeAttributeTag;
        }

        public string TriggerTypeAttributeTag { get; }

        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            var triggerType = (IEnumAttribute<long>)attributes.GetAttributeFromTag(TriggerTypeAttributeTag);
            visible = true;
            enabled = triggerType.CurrentValue != (long)RFmxTriggerType.None;
        }

        public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return Find(attributes, TriggerTypeAttributeTag);
        }
    }

    /// <summary>
    /// The minimum quiet time: visible where the trigger type checker shows it; enabled where
    /// that checker enables it and the auto mode attribute is off.
    /// </summary>
    public class MinQuietTimeStateChecker : BaseEnabledStateChecker
    {
        public MinQuietTimeStateChecker(string minimumQuietTimeModeAttributeTag, IStateChecker triggerTypeStateChecker)
        {
            MinimumQuietTimeModeAttributeTag = minimumQuietTimeModeAttributeTag;
            TriggerTypeStateChecker = triggerTypeStateChecker;
        }

        public string MinimumQuietTimeModeAttributeTag { get; }

        public IStateChecker TriggerTypeStateChecker { get; }

        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            TriggerTypeStateChecker.CheckState(attributes, deviceCapabilities, out visible, out enabled);
            enabled = enabled && !IsOn(attributes, MinimumQuietTimeModeAttributeTag);
        }

        public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return TriggerTypeStateChecker.GetAttributesCausingVisibilityChange(attributes).Concat(Find(attributes, MinimumQuietTimeModeAttributeTag)).ToList();
        }
    }

    /// <summary>
    /// Visible while the enum attribute's value is one of the given values.
    /// </summary>
    public class EnumValueBasedVisibilityStateChecker<T> : BaseEnabledStateChecker
    {
        public EnumValueBasedVisibilityStateChecker(string attributeTag, params T[] valuesDeterminingVisibility)
        {
            AttributeTag = attributeTag;
            ValuesDeterminingVisibility = valuesDeterminingVisibility;
        }

        public string AttributeTag { get; }

        public IEnumerable<T> ValuesDeterminingVisibility { get; }

        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            var attribute = (IEnumAttribute<T>)attributes.GetAttributeFromTag(AttributeTag);
            visible = ValuesDeterminingVisibility.Contains(attribute.CurrentValue);
            enabled = true;
        }

        public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return Find(attributes, AttributeTag);
        }
    }

    public enum LogicalOperation
    {
        And,
        Or,
        OR = Or
    }

    /// <summary>
    /// Combines checkers: visible and enabled each with AND (default) or OR.
    /// </summary>
    public class VisibilityStateChecker : BaseEnabledStateChecker
    {
        public VisibilityStateChecker(IEnumerable<IStateChecker> stateCheckers, LogicalOperation logicalOperation = LogicalOperation.And)
        {
            StateCheckers = stateCheckers.ToList();
            LogicalOperation = logicalOperation;
        }

        public IEnumerable<IStateChecker> StateCheckers { get; }

        public LogicalOperation LogicalOperation { get; }

        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            bool isOr = LogicalOperation == LogicalOperation.Or;
            visible = !isOr;
            enabled = !isOr;
            foreach (var stateChecker in StateCheckers)
            {
                stateChecker.CheckState(attributes, deviceCapabilities, out bool checkerVisible, out bool checkerEnabled);
                visible = isOr ? visible || checkerVisible : visible && checkerVisible;
                enabled = isOr ? enabled || checkerEnabled : enabled && checkerEnabled;
            }
        }

        public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
        {
            return StateCheckers.SelectMany(stateChecker => stateChecker.GetAttributesCausingVisibilityChange(attributes)).Distinct().ToList();
        }
    }

    /// <summary>
    /// All given checkers must pass (AND of visible and of enabled).
    /// </summary>
    public class CompositeStateChecker : VisibilityStateChecker
    {
        public CompositeStateChecker(params IStateChecker[] stateCheckers)
            : base(stateCheckers)
        {
        }
    }
}
