// Stand-in for the host application's framework: driver attributes (see README).

using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx
{
    /// <summary>
    /// How the host may use an attribute. Read and ReadOnly are one value.
    /// </summary>
    public enum AttributeAccess
    {
        Read,
        ReadOnly = Read,
        ReadWrite,
        WriteResetCache
    }

    /// <summary>
    /// What a change of an attribute does to the configuration and results.
    /// </summary>
    [Flags]
    public enum UpdateBehavior
    {
        None = 0,
        NoSideEffects = 1 << 0,
        InvalidatesConfiguration = 1 << 1,
        Multirecord = 1 << 2,
        Singlerecord = 1 << 3,
        Offline = 1 << 4,
        Separate = 1 << 5,
        Cache = 1 << 6,
        CoerceOnSet = 1 << 7,
        MeasurementResult = 1 << 8,
        AcquisitionDependent = 1 << 9,
        UpdateRequired = 1 << 10,
        ExternalConditioningSufficient = 1 << 11,
        Standard = 1 << 12
    }

    /// <summary>
    /// A setting or result of the mode, as the host keeps it.
    /// </summary>
    public interface IDriverAttribute
    {
        string Tag { get; }

        string DisplayName { get; }

        /// <summary>
        /// The driver's attribute identifier (0 when the attribute has none).
        /// </summary>
        int Identifier { get; }

        /// <summary>
        /// The selector keys of the attribute (e.g. "BTSignal", "BTResult") with their indices.
        /// </summary>
        IDictionary<string, int> InstrumentSelectorIDs { get; }

        IStateChecker StateChecker { get; }

        /// <summary>
        /// Null where the attribute has none; likewise RangeChecker and Formatter.
        /// </summary>
        IUnitsChecker UnitsChecker { get; }

        IRangeChecker RangeChecker { get; }

        IValueFormatter Formatter { get; }

        /// <summary>
        /// The current value, untyped.
        /// </summary>
        object Value { get; }
    }
}

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IBooleanAttribute : IDriverAttribute
    {
        bool CurrentValue { get; set; }
    }

    public interface IDoubleAttribute : IDriverAttribute
    {
        double CurrentValue { get; set; }
    }

    public interface IIntegerAttribute : IDriverAttribute
    {
        long CurrentValue { get; set; }
    }

    public interface IEnumAttribute<T> : IDriverAttribute
    {
        T CurrentValue { get; set; }

        /// <summary>
        /// Each allowed value with its display name.
        /// </summary>
        IDictionary<T, string> ValueMap { get; }
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Common part of the host's attributes. The factory fills the properties.
    /// </summary>
    public abstract class DriverAttribute : IDriverAttribute
    {
        public string Tag { get; internal set; }

        public string DisplayName { get; internal set; }

        public int Identifier { get; internal set; }

        public IDictionary<string, int> InstrumentSelectorIDs { get; internal set; } = new Dictionary<string, int>();

        public IStateChecker StateChecker { get; internal set; } = new DefaultStateChecker();

        public IUnitsChecker UnitsChecker { get; internal set; }

        public IRangeChecker RangeChecker { get; internal set; }

        public IValueFormatter Formatter { get; internal set; }

        public abstract object Value { get; }
    }

    /// <summary>
    /// An attribute with a typed current value that starts at the default value.
    /// </summary>
    public abstract class DriverAttribute<T> : DriverAttribute
    {
        private T _currentValue;

        protected DriverAttribute(T defaultValue)
        {
            _currentValue = defaultValue;
        }

        public T CurrentValue
        {
            get { return _currentValue; }
            set
            {
                _currentValue = value;
                OnCurrentValueSet();
            }
        }

        public override object Value
        {
            get { return CurrentValue; }
        }

        /// <summary>
        /// Runs after each set of CurrentValue.
        /// </summary>
        protected virtual void OnCurrentValueSet()
        {
        }
    }

    public class DoubleAttribute : DriverAttribute<double>, IDoubleAttribute
    {
        public DoubleAttribute(double defaultValue)
            : base(defaultValue)
        {
        }
    }

    public class IntegerAttribute : DriverAttribute<long>, IIntegerAttribute
    {
        public IntegerAttribute(long defaultValue)
            : base(defaultValue)
        {
        }
    }

    public class BooleanAttribute : DriverAttribute<bool>, IBooleanAttribute
    {
        public BooleanAttribute(bool defaultValue)
            : base(defaultValue)
        {
        }
    }

    /// <summary>
    /// A boolean shown as a choice of two values.
    /// </summary>
    public class BooleanEnumAttribute : BooleanAttribute
    {
        public BooleanEnumAttribute(bool defaultValue)
            : base(defaultValue)
        {
        }
    }

    public class EnumAttribute<T> : DriverAttribute<T>, IEnumAttribute<T>
    {
        public EnumAttribute(IDictionary<T, string> valueMap, T defaultValue)
            : base(defaultValue)
        {
            ValueMap = valueMap;
        }

        public IDictionary<T, string> ValueMap { get; }
    }

    public class StringAttribute : DriverAttribute<string>
    {
        public StringAttribute(string defaultValue)
            : base(defaultValue)
        {
        }
    }

    /// <summary>
    /// A button: Invoke runs its action.
    /// </summary>
    public class ActionAttribute : DriverAttribute
    {
        private readonly Action _action;

        public ActionAttribute(Action action)
        {
            _action = action;
        }

        public override object Value
        {
            get { return null; }
        }

        public void Invoke()
        {
            _action();
        }
    }

    /// <summary>
    /// Setting it to true runs AutoLevel on the mode operations the host has handed in
    /// (ModeOperations), with the current measurement interval.
    /// </summary>
    public class AutoLevelAttribute : BooleanAttribute
    {
        public AutoLevelAttribute(IDoubleAttribute measurementIntervalAttribute)
            : base(false)
        {
            MeasurementIntervalAttribute = measurementIntervalAttribute;
        }

        public IDoubleAttribute MeasurementIntervalAttribute { get; }

        /// <summary>
        /// Set by the host; while null, setting the attribute only stores the value.
        /// </summary>
        public IModeOperations ModeOperations { get; set; }

        protected override void OnCurrentValueSet()
        {
            if (CurrentValue && ModeOperations != null)
            {
                // The host has no measurement bandwidth of its own to pass.
                ModeOperations.AutoLevel(MeasurementIntervalAttribute.CurrentValue, double.NaN);
            }
        }
    }

    /// <summary>
    /// The force-trigger switch of the trigger section; usable while a trigger is set.
    /// </summary>
    public class ForceTriggerAttribute : BooleanAttribute
    {
        public const string ForceTriggerAttributeTag = "ForceTrigger";

        public ForceTriggerAttribute(string triggerTypeAttributeTag)
            : base(false)
        {
            Tag = ForceTriggerAttributeTag;
            DisplayName = "Force Trigger";
            StateChecker = new TriggerEnabledStateChecker(triggerTypeAttributeTag);
        }
    }

    public static class AttributeUtility
    {
        /// <summary>
        /// The first attribute with the tag, or null.
        /// </summary>
        public static IDriverAttribute GetAttributeFromTag(this IEnumerable<IDriverAttribute> attributes, string tag)
        {
            return attributes.FirstOrDefault(attribute => attribute.Tag == tag);
        }
    }
}
