// Stand-in for the host application's framework: attribute factory (see README).

using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Makes the host's attributes. Parameter names are those most callers use. An attribute
    /// keeps its identifier, selector keys, display name, tag and checkers; nothing reads the
    /// other arguments.
    /// </summary>
    public static class AttributeFactory
    {
        public delegate int FetchAnalogWaveformDelegate(IDriverOperations driverOperations, string selectorString, double timeout, ref AnalogWaveform<float> analogWaveform);

        public delegate int FetchSpectrumDelegate(IDriverOperations driverOperations, string selectorString, double timeout, ref Spectrum<float> spectrum);

        public delegate int FetchSpectrumArrayDelegate(IDriverOperations driverOperations, string[] selectorStrings, double timeout, out Spectrum<float>[] spectrums);

        public delegate int FetchPointTraceDelegate(IDriverOperations driverOperations, string selectorString, double timeout, ref PointWaveform pointWaveform);

        public delegate int FetchComplexTraceArrayDelegate(IDriverOperations driverOperations, string[] selectorStrings, double timeout, out IEnumerable<GenericWaveform<ComplexSingle>> complexWaveforms);

        public static DoubleAttribute CreateDoubleAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int administrativeID,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isLoggable,
            bool isVisible,
            string name,
            string tag,
            string folder,
            IStateChecker visibility,
            double defaultValue,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            IValueFormatter formatter,
            bool saveToWorkspace)
        {
            return Fill(new DoubleAttribute(defaultValue), administrativeID, instrumentSelectorIDs, name, tag, visibility, unitsChecker, rangeChecker, formatter);
        }

        public static DoubleAttribute CreateDoubleAttribute(
            AttributeAccess driverAttributeAccess,
            UpdateBehavior updateBehavior,
            int attributeID,
            IDictionary<string, int> selectorString,
            bool addToSessionInformation,
            bool visible,
            string description,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            double defaultValue,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            int decimalPrecisionMaximum,
            DoubleFormattingMode formattingMode,
            bool saveToWorkspace)
        {
            return Fill(new DoubleAttribute(defaultValue), attributeID, selectorString, description, attributeTag, stateChecker, unitsChecker, rangeChecker, new PrecisionValueFormatter(decimalPrecisionMaximum, formattingMode));
        }

        public static IntegerAttribute CreateIntegerAttribute(
            AttributeAccess accessibility,
            UpdateBehavior updateBehavior,
            int attributeIdentifier,
            IDictionary<string, int> supportedSignals,
            bool isCapabilityEnabled,
            bool isMerged,
            string displayName,
            string tag,
            string folderTag,
            IStateChecker stateChecker,
            long defaultValue,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            bool isHardware)
        {
            return Fill(new IntegerAttribute(defaultValue), attributeIdentifier, supportedSignals, displayName, tag, stateChecker, unitsChecker, rangeChecker);
        }

        public static IntegerAttribute CreateIntegerAttribute(
            AttributeAccess accessibility,
            UpdateBehavior updateBehavior,
            int attributeIdentifier,
            IDictionary<string, int> supportedSignals,
            bool isCapabilityEnabled,
            bool isMerged,
            string displayName,
            string tag,
            string folderTag,
            IStateChecker stateChecker,
            long defaultValue,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            IValueFormatter formatter,
            bool isHardware)
        {
            return Fill(new IntegerAttribute(defaultValue), attributeIdentifier, supportedSignals, displayName, tag, stateChecker, unitsChecker, rangeChecker, formatter);
        }

        /// <summary>
        /// An integer whose value the driver may coerce (e.g. a count of repeated results).
        /// </summary>
        public static IntegerAttribute CreateIntegerCoercibleAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int administrativeID,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isLoggable,
            bool isVisible,
            string name,
            string tag,
            string folder,
            IStateChecker visibility,
            long defaultValue,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            bool dataHasError)
        {
            return Fill(new IntegerAttribute(defaultValue), administrativeID, instrumentSelectorIDs, name, tag, visibility, unitsChecker, rangeChecker);
        }

        public static BooleanAttribute CreateBooleanAttribute(
            AttributeAccess accessibility,
            UpdateBehavior updateBehavior,
            int attributeIdentifier,
            IDictionary<string, int> supportedSignals,
            bool visible,
            bool coercionRecommended,
            string name,
            string attributeTag,
            string folderString,
            IStateChecker stateChecker,
            bool defaultValue,
            bool monotonic)
        {
            return Fill(new BooleanAttribute(defaultValue), attributeIdentifier, supportedSignals, name, attributeTag, stateChecker);
        }

        public static BooleanEnumAttribute CreateBooleanEnumAttribute(
            AttributeAccess accessibility,
            UpdateBehavior updateBehavior,
            int attributeIdentifier,
            IDictionary<string, int> supportedSignals,
            bool visible,
            bool coercionRecommended,
            string name,
            string attributeTag,
            string folderString,
            IStateChecker stateChecker,
            bool defaultValue,
            bool monotonic)
        {
            return Fill(new BooleanEnumAttribute(defaultValue), attributeIdentifier, supportedSignals, name, attributeTag, stateChecker);
        }

        /// <summary>
        /// The enabled switch of a measurement.
        /// </summary>
        public static BooleanAttribute CreateMeasurementEnabledAttribute(
            AttributeAccess accessibility,
            UpdateBehavior updateBehavior,
            int attributeIdentifier,
            int attributeIdentifierDriver,
            IDictionary<string, int> supportedSignals,
            bool visible,
            bool coercionRecommended,
            string measurementName,
            string attributeTag,
            string folderString,
            IStateChecker stateChecker,
            bool defaultValue)
        {
            return Fill(new BooleanAttribute(defaultValue), attributeIdentifier, supportedSignals, measurementName, attributeTag, stateChecker);
        }

        public static EnumAttribute<T> CreateEnumAttribute<T>(
            AttributeAccess accessibility,
            UpdateBehavior updateBehavior,
            int attributeIdentifier,
            IDictionary<string, int> supportedSignals,
            bool isCapabilityEnabled,
            bool isMerged,
            string displayName,
            string tag,
            string folderTag,
            IStateChecker stateChecker,
            IDictionary<T, string> valueList,
            T defaultValue,
            bool isHardware,
            bool isUIVisible)
        {
            return Fill(new EnumAttribute<T>(valueList, defaultValue), attributeIdentifier, supportedSignals, displayName, tag, stateChecker);
        }

        public static EnumAttribute<T> CreateEnumAttribute<T>(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int administrativeID,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isLoggable,
            bool isVisible,
            string name,
            string tag,
            string folder,
            IStateChecker visibility,
            IDictionary<T, string> valueDescriptionMapping,
            T defaultValue,
            bool dataHasError)
        {
            return Fill(new EnumAttribute<T>(valueDescriptionMapping, defaultValue), administrativeID, instrumentSelectorIDs, name, tag, visibility);
        }

        public static StringAttribute CreateStringAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int administrativeID,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isLoggable,
            bool isVisible,
            string name,
            string tag,
            string folder,
            IStateChecker visibility,
            string defaultValue,
            bool saveToWorkspace)
        {
            return Fill(new StringAttribute(defaultValue), administrativeID, instrumentSelectorIDs, name, tag, visibility);
        }

        /// <summary>
        /// The reference level in dBm, read through the driver's reference level attribute.
        /// </summary>
        public static DoubleAttribute CreateReferenceLevelInDbmUnitAttribute(IDictionary<string, int> instrumentSelectorIDs, string tag, string folder, int administrativeID)
        {
            return Fill(new DoubleAttribute(0), administrativeID, instrumentSelectorIDs, "Reference Level (dBm)", tag, new DefaultStateChecker(), new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(), new PowerLevelFormatter());
        }

        /// <summary>
        /// The trigger type (values of RFmxTriggerType).
        /// </summary>
        public static EnumAttribute<long> CreateTriggerTypeAttribute(int administrativeID, IDictionary<string, int> instrumentSelectorIDs, string tag, string folder, long defaultValue, int digitalEdgeSourceIdentifier, int iqPowerEdgeSourceIdentifier)
        {
            var valueMap = new Dictionary<long, string>
            {
                { (long)RFmxTriggerType.None, "None" },
                { (long)RFmxTriggerType.DigitalEdge, "Digital Edge" },
                { (long)RFmxTriggerType.IQPowerEdge, "IQ Power Edge" },
                { (long)RFmxTriggerType.Software, "Software" }
            };
            return Fill(new EnumAttribute<long>(valueMap, defaultValue), administrativeID, instrumentSelectorIDs, "Type", tag, new DefaultStateChecker());
        }

        public static ActionAttribute CreateAutoLevelActionAttribute(string tag, Action action)
        {
            return Fill(new ActionAttribute(action), 0, new Dictionary<string, int>(), "Auto Level", tag, new DefaultStateChecker());
        }

        public static DoubleAttribute CreateAutoLevelMeasurementIntervalAttribute(IDictionary<string, int> instrumentSelectorIDs, string tag, double defaultValue, IRangeChecker rangeChecker)
        {
            return Fill(new DoubleAttribute(defaultValue), 0, instrumentSelectorIDs, "Measurement Interval", tag, new DefaultStateChecker(), new DefaultMetricUnitsChecker(Units.Seconds), rangeChecker, new SecondsFormatter());
        }

        public static AutoLevelAttribute CreateAutoLevelAttribute(string tag, IStateChecker stateChecker, IDoubleAttribute measurementIntervalAttribute)
        {
            return Fill(new AutoLevelAttribute(measurementIntervalAttribute), 0, measurementIntervalAttribute.InstrumentSelectorIDs, "Auto Level", tag, stateChecker);
        }

        public static SingleSelectorTraceAttribute<AnalogWaveform<float>> CreateFloatWaveformAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int administrativeID,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isLoggable,
            string name,
            string tag,
            string folder,
            IStateChecker visibility,
            FetchAnalogWaveformDelegate fetchAnalogWaveformDelegate,
            IUnitsChecker unitsChecker,
            Units xUnit)
        {
            return Fill(new SingleSelectorTraceAttribute<AnalogWaveform<float>>(fetchAnalogWaveformDelegate.Invoke), administrativeID, instrumentSelectorIDs, name, tag, visibility, unitsChecker);
        }

        public static SingleSelectorTraceAttribute<AnalogWaveform<float>> CreateFloatWaveformAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int administrativeID,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isLoggable,
            string name,
            string tag,
            string folder,
            IStateChecker visibility,
            FetchAnalogWaveformDelegate fetchAnalogWaveformDelegate,
            IUnitsChecker unitsChecker,
            Units xUnit,
            double xIncrement)
        {
            return Fill(new SingleSelectorTraceAttribute<AnalogWaveform<float>>(fetchAnalogWaveformDelegate.Invoke), administrativeID, instrumentSelectorIDs, name, tag, visibility, unitsChecker);
        }

        public static SingleSelectorTraceAttribute<PointWaveform> CreatePointWaveformAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int administrativeID,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isLoggable,
            string name,
            string tag,
            string folder,
            IStateChecker visibility,
            FetchPointTraceDelegate fetchPointTraceDelegate,
            Units xUnit,
            IUnitsChecker unitsChecker)
        {
            return Fill(new SingleSelectorTraceAttribute<PointWaveform>(fetchPointTraceDelegate.Invoke), administrativeID, instrumentSelectorIDs, name, tag, visibility, unitsChecker);
        }

        public static SelectorArrayTraceAttribute<IEnumerable<GenericWaveform<ComplexSingle>>> CreateComplexSingleArrayAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int administrativeID,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isLoggable,
            string name,
            string tag,
            string folder,
            IStateChecker visibility,
            ISelectorStringsBuilder selectorStringsBuilder,
            FetchComplexTraceArrayDelegate fetchComplexTraceArrayDelegate,
            IUnitsChecker unitsChecker,
            IEnumerable<string> traceNames)
        {
            return Fill(new SelectorArrayTraceAttribute<IEnumerable<GenericWaveform<ComplexSingle>>>(selectorStringsBuilder, fetchComplexTraceArrayDelegate.Invoke), administrativeID, instrumentSelectorIDs, name, tag, visibility, unitsChecker);
        }

        public static SingleSelectorTraceAttribute<Spectrum<float>> CreateFloatSpectrumAttribute(
            AttributeAccess driverAttributeAccess,
            UpdateBehavior updateBehavior,
            int attributeID,
            IDictionary<string, int> selectorString,
            bool addToSessionInformation,
            string description,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            FetchSpectrumDelegate fetchMethod,
            IUnitsChecker unitsChecker)
        {
            return Fill(new SingleSelectorTraceAttribute<Spectrum<float>>(fetchMethod.Invoke), attributeID, selectorString, description, attributeTag, stateChecker, unitsChecker);
        }

        public static SelectorArrayTraceAttribute<Spectrum<float>[]> CreateFloatSpectrumArrayAttribute(
            AttributeAccess driverAttributeAccess,
            UpdateBehavior updateBehavior,
            int attributeID,
            IDictionary<string, int> selectorString,
            bool addToSessionInformation,
            string description,
            string attributeTag,
            string folderName,
            IStateChecker stateChecker,
            ISelectorStringsBuilder selectorStringsBuilder,
            FetchSpectrumArrayDelegate fetchMethod,
            IUnitsChecker unitsChecker)
        {
            return Fill(new SelectorArrayTraceAttribute<Spectrum<float>[]>(selectorStringsBuilder, fetchMethod.Invoke), attributeID, selectorString, description, attributeTag, stateChecker, unitsChecker);
        }

        private static TAttribute Fill<TAttribute>(
            TAttribute attribute,
            int identifier,
            IDictionary<string, int> instrumentSelectorIDs,
            string displayName,
            string tag,
            IStateChecker stateChecker,
            IUnitsChecker unitsChecker = null,
            IRangeChecker rangeChecker = null,
            IValueFormatter formatter = null)
            where TAttribute : DriverAttribute
        {
            attribute.Identifier = identifier;
            attribute.InstrumentSelectorIDs = instrumentSelectorIDs;
            attribute.DisplayName = displayName;
            attribute.Tag = tag;
            attribute.StateChecker = stateChecker;
            attribute.UnitsChecker = unitsChecker;
            attribute.RangeChecker = rangeChecker;
            attribute.Formatter = formatter;
            return attribute;
        }
    }
}
