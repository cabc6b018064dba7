// Stand-in for the host application's framework: attribute factory (see README).

using System;
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Plugin;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Makes the host's attributes. Parameter names are those most callers use; several
    /// members keep a parameter under a caller's name although it holds the default value
    /// (range, coercionRange, coercedToPacket, persisted).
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
            double range,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            IValueFormatter formatter,
            bool saveToWorkspace)
        {
            return Fill(new DoubleAttribute(range), accessMode, updateBehavior, administrativeID, instrumentSelectorIDs, name, tag, folder, visibility, unitsChecker, rangeChecker, formatter);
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
            double coercionRange,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            int decimalPrecisionMaximum,
            DoubleFormattingMode formattingMode,
            bool saveToWorkspace)
        {
            return Fill(new DoubleAttribute(coercionRange), driverAttributeAccess, updateBehavior, attributeID, selectorString, description, attributeTag, folderName, stateChecker, unitsChecker, rangeChecker, new PrecisionValueFormatter(decimalPrecisionMaximum, formattingMode));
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
            return Fill(new IntegerAttribute(defaultValue), accessibility, updateBehavior, attributeIdentifier, supportedSignals, displayName, tag, folderTag, stateChecker, unitsChecker, rangeChecker, null);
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
            return Fill(new IntegerAttribute(defaultValue), accessibility, updateBehavior, attributeIdentifier, supportedSignals, displayName, tag, folderTag, stateChecker, unitsChecker, rangeChecker, formatter);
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
            long range,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            bool dataHasError)
        {
            return Fill(new IntegerAttribute(range), accessMode, updateBehavior, administrativeID, instrumentSelectorIDs, name, tag, folder, visibility, unitsChecker, rangeChecker, null);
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
            return Fill(new BooleanAttribute(defaultValue), accessibility, updateBehavior, attributeIdentifier, supportedSignals, name, attributeTag, folderString, stateChecker, null, null, null);
        }

        /// <summary>
        /// coercedToPacket is the default value.
        /// </summary>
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
            bool coercedToPacket,
            bool monotonic)
        {
            return Fill(new BooleanEnumAttribute(coercedToPacket), accessibility, updateBehavior, attributeIdentifier, supportedSignals, name, attributeTag, folderString, stateChecker, null, null, null);
        }

        /// <summary>
        /// The enabled switch of a measurement; persisted is its default value.
        /// </summary>
        public static MeasurementEnabledBooleanAttribute CreateMeasurementEnabledAttribute(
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
            bool persisted)
        {
            return Fill(new MeasurementEnabledBooleanAttribute(persisted, attributeIdentifierDriver), accessibility, updateBehavior, attributeIdentifier, supportedSignals, measurementName, attributeTag, folderString, stateChecker, null, null, null);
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
            return Fill(new EnumAttribute<T>(valueList, defaultValue), accessibility, updateBehavior, attributeIdentifier, supportedSignals, displayName, tag, folderTag, stateChecker, null, null, null);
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
            return Fill(new EnumAttribute<T>(valueDescriptionMapping, defaultValue), accessMode, updateBehavior, administrativeID, instrumentSelectorIDs, name, tag, folder, visibility, null, null, null);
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
            return Fill(new StringAttribute(defaultValue), accessMode, updateBehavior, administrativeID, instrumentSelectorIDs, name, tag, folder, visibility, null, null, null);
        }

        /// <summary>
        /// The reference level in dBm, read through the driver's reference level attribute.
        /// </summary>
        public static DoubleAttribute CreateReferenceLevelInDbmUnitAttribute(IDictionary<string, int> instrumentSelectorIDs, string tag, string folder, int administrativeID)
        {
            return Fill(new DoubleAttribute(0), AttributeAccess.ReadWrite, UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration, administrativeID, instrumentSelectorIDs, "Reference Level (dBm)", tag, folder, new DefaultStateChecker(), new DefaultMetricUnitsChecker(Units.DecibelMilliwatts), new DefaultDoubleRangeChecker(), new PowerLevelFormatter());
        }

        /// <summary>
        /// The trigger type (values of RFmxTriggerType). The identifiers of the digital edge and
        /// IQ power edge source attributes are kept with it.
        /// </summary>
        public static TriggerTypeAttribute CreateTriggerTypeAttribute(int administrativeID, IDictionary<string, int> instrumentSelectorIDs, string tag, string folder, long defaultValue, int digitalEdgeSourceIdentifier, int iqPowerEdgeSourceIdentifier)
        {
            var valueMap = new Dictionary<long, string>
            {
                { (long)RFmxTriggerType.None, "None" },
                { (long)RFmxTriggerType.DigitalEdge, "Digital Edge" },
                { (long)RFmxTriggerType.IQPowerEdge, "IQ Power Edge" },
                { (long)RFmxTriggerType.Software, "Software" }
            };
            var attribute = new TriggerTypeAttribute(valueMap, defaultValue, digitalEdgeSourceIdentifier, iqPowerEdgeSourceIdentifier);
            return Fill(attribute, AttributeAccess.ReadWrite, UpdateBehavior.NoSideEffects | UpdateBehavior.InvalidatesConfiguration, administrativeID, instrumentSelectorIDs, "Type", tag, folder, new DefaultStateChecker(), null, null, null);
        }

        public static ActionAttribute CreateAutoLevelActionAttribute(string tag, Action action)
        {
            return Fill(new ActionAttribute(action), AttributeAccess.ReadWrite, UpdateBehavior.None, 0, new Dictionary<string, int>(), "Auto Level", tag, string.Empty, new DefaultStateChecker(), null, null, null);
        }

        public static DoubleAttribute CreateAutoLevelMeasurementIntervalAttribute(IDictionary<string, int> instrumentSelectorIDs, string tag, double defaultValue, IRangeChecker rangeChecker)
        {
            return Fill(new DoubleAttribute(defaultValue), AttributeAccess.ReadWrite, UpdateBehavior.NoSideEffects, 0, instrumentSelectorIDs, "Measurement Interval", tag, string.Empty, new DefaultStateChecker(), new DefaultMetricUnitsChecker(Units.Seconds), rangeChecker, new SecondsFormatter());
        }

        public static AutoLevelAttribute CreateAutoLevelAttribute(string tag, IStateChecker stateChecker, IDoubleAttribute measurementIntervalAttribute)
        {
            return Fill(new AutoLevelAttribute(measurementIntervalAttribute), AttributeAccess.ReadWrite, UpdateBehavior.NoSideEffects, 0, measurementIntervalAttribute.InstrumentSelectorIDs, "Auto Level", tag, string.Empty, stateChecker, null, null, null);
        }

        public static AnalogWaveformAttribute CreateFloatWaveformAttribute(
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
            var attribute = Fill(new AnalogWaveformAttribute(fetchAnalogWaveformDelegate), accessMode, updateBehavior, administrativeID, instrumentSelectorIDs, name, tag, folder, visibility, unitsChecker, null, null);
            attribute.XUnits = xUnit;
            return attribute;
        }

        public static AnalogWaveformAttribute CreateFloatWaveformAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int teardownIndex,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isInMemoryOnly,
            string name,
            string tag,
            string description,
            IStateChecker visibility,
            FetchAnalogWaveformDelegate fetchAnalogWaveformDelegate,
            IUnitsChecker unitsChecker,
            Units xUnit,
            double xIncrement)
        {
            var attribute = Fill(new AnalogWaveformAttribute(fetchAnalogWaveformDelegate), accessMode, updateBehavior, teardownIndex, instrumentSelectorIDs, name, tag, string.Empty, visibility, unitsChecker, null, null);
            attribute.XUnits = xUnit;
            return attribute;
        }

        public static PointWaveformAttribute CreatePointWaveformAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int teardownIndex,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isInMemoryOnly,
            string name,
            string tag,
            string description,
            IStateChecker visibility,
            FetchPointTraceDelegate fetchPointTraceDelegate,
            Units xUnit,
            IUnitsChecker unitsChecker)
        {
            var attribute = Fill(new PointWaveformAttribute(fetchPointTraceDelegate), accessMode, updateBehavior, teardownIndex, instrumentSelectorIDs, name, tag, string.Empty, visibility, unitsChecker, null, null);
            attribute.XUnits = xUnit;
            return attribute;
        }

        public static ComplexSingleArrayAttribute CreateComplexSingleArrayAttribute(
            AttributeAccess accessMode,
            UpdateBehavior updateBehavior,
            int teardownIndex,
            IDictionary<string, int> instrumentSelectorIDs,
            bool isInMemoryOnly,
            string name,
            string tag,
            string description,
            IStateChecker visibility,
            ISelectorStringsBuilder selectorStringsBuilder,
            FetchComplexTraceArrayDelegate fetchComplexTraceArrayDelegate,
            IUnitsChecker unitsChecker,
            IEnumerable<string> traceNames)
        {
            return Fill(new ComplexSingleArrayAttribute(selectorStringsBuilder, fetchComplexTraceArrayDelegate), accessMode, updateBehavior, teardownIndex, instrumentSelectorIDs, name, tag, string.Empty, visibility, unitsChecker, null, null);
        }

        public static SpectrumAttribute CreateFloatSpectrumAttribute(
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
            var attribute = Fill(new SpectrumAttribute(fetchMethod), driverAttributeAccess, updateBehavior, attributeID, selectorString, description, attributeTag, folderName, stateChecker, unitsChecker, null, null);
            attribute.XUnits = Units.Hertz;
            return attribute;
        }

        public static SpectrumArrayAttribute CreateFloatSpectrumArrayAttribute(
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
            var attribute = Fill(new SpectrumArrayAttribute(selectorStringsBuilder, fetchMethod), driverAttributeAccess, updateBehavior, attributeID, selectorString, description, attributeTag, folderName, stateChecker, unitsChecker, null, null);
            attribute.XUnits = Units.Hertz;
            return attribute;
        }

        internal static TAttribute Fill<TAttribute>(
            TAttribute attribute,
            AttributeAccess access,
            UpdateBehavior updateBehavior,
            int identifier,
            IDictionary<string, int> instrumentSelectorIDs,
            string displayName,
            string tag,
            string folder,
            IStateChecker stateChecker,
            IUnitsChecker unitsChecker,
            IRangeChecker rangeChecker,
            IValueFormatter formatter)
            where TAttribute : DriverAttribute
        {
            attribute.Access = access;
            attribute.UpdateBehavior = updateBehavior;
            attribute.Identifier = identifier;
            attribute.InstrumentSelectorIDs = instrumentSelectorIDs;
            attribute.DisplayName = displayName;
            attribute.Tag = tag;
            attribute.Folder = folder;
            attribute.StateChecker = stateChecker;
            attribute.UnitsChecker = unitsChecker;
            attribute.RangeChecker = rangeChecker;
            attribute.Formatter = formatter;
            return attribute;
        }
    }
}
