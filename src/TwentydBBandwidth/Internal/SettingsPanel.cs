using System.Collections.Generic;
using System.Linq;

using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TwentydBBandwidth.Internal
{
    /// <summary>
    /// Builder class for the TwentydBBandwidth Measurement.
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
                AttributeTag.TwentydBBandwidth_Averaging_Enabled,
                AttributeTag.TwentydBBandwidth_Averaging_Count
            }
        };

        /// <summary>
        /// Tier2 attributes
        /// </summary>
        private static readonly AttributeTag[] _tier2AveragingTags =
        {
            AttributeTag.TwentydBBandwidth_Averaging_Enabled,
            AttributeTag.TwentydBBandwidth_Averaging_Count
        };

        /// <summary>
        /// Only the all-traces switch sits in the Advanced group. It appears on tier 2 only, never
        /// on tier 1.
        /// </summary>
        private static readonly AttributeTag[] _tier2AdvancedTags =
        {
            AttributeTag.TwentydBBandwidth_AllTracesEnabled,
        };

        /// <summary>
        /// Maps each tier 2 group title to the tag names shown under it. The tags are converted
        /// with ToString so they match the string keys of attributeDictionary. The averaging tags
        /// also appear in _tier1Tags, so those two settings show on both tiers.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _tier2GroupAttributesDictionary = new()
        {
            { AveragingGroup,  _tier2AveragingTags.Select(x => x.ToString()).ToList() },
            { AdvancedGroup,  _tier2AdvancedTags.Select(x => x.ToString()).ToList() },
        };

        /// <summary>
        /// These are compile-time constants, so the static dictionary above can use them even
        /// though they are declared after it.
        /// </summary>
        private const string AveragingGroup = "Averaging";
        private const string AdvancedGroup = "Advanced";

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
            // Each inner array of _tier1Tags becomes one sequence of tag names. There is only one
            // row here, holding the averaging enable and count.
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(
                _tier1Tags.Select(row => row.Select(column => column.ToString())),
                attributeDictionary);
        }

        /// <summary>
        /// Create ViewModelAttributes that are placed on the tier2 panel.
        /// Attributes that are NOT measurement specific should be placed on tier 1.
        /// Attributes that are more complicated and still need to be available to the user should be placed in tier 2.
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
            // The delegate is handed to the list item instead of a ready list, so the view models
            // are built only when the item invokes it. They are built again on each call.
            ViewModelAttributeListCreatorDelegate measurementSettings = () =>
            {
                var viewModelAttributeList = new List<IViewModelAttribute>();
                // The view models come from the group dictionary, so a tag missing from it never
                // appears on tier 2.
                viewModelAttributeList.AddRange(
                    tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(
                        attributeDictionary,
                        _tier2GroupAttributesDictionary));
                return viewModelAttributeList;
            };

            // There is a single tier 2 entry for this measurement, titled from the localized
            // string and keyed by Measurement.MeasurementName.
            return new[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
                    NationalInstruments.InstrumentFramework.RFmx.BT.Resources.Strings.TwentyDBBandwidth,
                    Measurement.MeasurementName,
                    measurementSettings)
            };
        }
    }
}
