using System.Collections.Generic;
using System.Linq;

using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.PowerRamp.Internal
{
    /// <summary>
    /// Builder class for the BT PowerRamp Measurement.
    /// </summary>
    internal sealed class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        /// <summary>
        /// Tier1 attributes
        /// </summary>
        private static readonly AttributeTag[][] _tier1Tags =
        {
            new AttributeTag[]
            {
                AttributeTag.PowerRamp_Averaging_Enabled,
                AttributeTag.PowerRamp_Averaging_Count
            }
        };

        /// <summary>
        /// Tier2 attributes
        /// </summary>
        private static readonly AttributeTag[] _tier2Tags =
        {
            AttributeTag.PowerRamp_BurstSynchronizationType
        };

        /// <summary>
        /// Tier2 attributes
        /// </summary>
        private static readonly AttributeTag[] _tier2AveragingTags =
        {
            AttributeTag.PowerRamp_Averaging_Enabled,
            AttributeTag.PowerRamp_Averaging_Count
        };

        /// <summary>
        /// Burst synchronization type is keyed by string.Empty instead of a named group title. The
        /// averaging pair sits under "Averaging".
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _tier2GroupAttributesDictionary = new()
        {
            { string.Empty,  _tier2Tags.Select(x => x.ToString()).ToList() },
            { AveragingGroup,  _tier2AveragingTags.Select(x => x.ToString()).ToList() }
        };

        /// <summary>
        /// This is a compile-time constant, so its use in the static dictionary above is valid
        /// despite being declared later.
        /// </summary>
        private const string AveragingGroup = "Averaging";

        /// <summary>
        /// Create ViewModelAttributes that are placed on the main settings panel.
        /// Basic information, such Selected Ports and Acquisition Time should be placed on tier 1.
        /// </summary>
        /// <param name="tierOneSettingsPanelBuilder"> Builder for creating the languages supported models for tier 1. </param>
        /// <param name="attributeDictionary"> List of attributes for this measurement. </param>
        /// <param name="attributeCollectionDictionary"> List of attribute collections for this measurement. </param>
        /// <returns> tierOne ViewModelAttributes are created for this setting panel. </returns>
        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // This is one tier 1 row with averaging enable and count. Burst synchronization type
            // is left for tier 2.
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(
                _tier1Tags.Select(row => row.Select(column => column.ToString())),
                attributeDictionary);
        }

        /// <summary>
        /// Create ViewModelAttributes that are placed on the tier2 panel.
        /// </summary>
        /// <param name="tierTwoSettingsPanelBuilder"> Builder for creating the languages supported models for tier 2. </param>
        /// <param name="attributeDictionary"> List of attributes for this measurement. </param>
        /// <param name="attributeCollectionDictionary"> List of attribute collections for this measurement. </param>
        /// <returns> tierTwo ViewModelAttributes are created for this setting panel. </returns>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(
            ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The delegate defers building the view models until the tier 2 item calls it, and
            // rebuilds them on each call.
            ViewModelAttributeListCreatorDelegate measurementSettings = () =>
            {
                var viewModelAttributeList = new List<IViewModelAttribute>();
                // Only tags in _tier2GroupAttributesDictionary are shown. The key for each tag
                // must exist in attributeDictionary, which is built from MeasurementAttributes.
                viewModelAttributeList.AddRange(
                    tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(
                        attributeDictionary,
                        _tier2GroupAttributesDictionary));
                return viewModelAttributeList;
            };

            // This gives one tier 2 entry, titled by the localized PowerRamp string and identified
            // by Measurement.MeasurementName.
            return new[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
                    NationalInstruments.InstrumentFramework.RFmx.BT.Resources.Strings.PowerRamp,
                    Measurement.MeasurementName,
                    measurementSettings)
            };
        }
    }
}
