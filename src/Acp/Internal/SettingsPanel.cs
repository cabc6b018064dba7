/*
 * Lays out the ACP settings for two panel tiers. Tier 1 is one row holding averaging enabled and
 * count. Tier 2 is one list item whose attributes come from a delegate that groups tags by
 * heading: offset channel mode, number of offsets and burst synchronization with no heading,
 * averaging under "Averaging", and measurement interval under "Advanced". The averaging tags
 * therefore appear in both tiers.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Acp.Internal
{
    internal sealed class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        /// <summary>
        /// Outer array is rows and inner array is columns; currently one row of two.
        /// </summary>
        private static readonly AttributeTag[][] _tier1Tags = new AttributeTag[][]
            {
                new AttributeTag[]
                {
                    AttributeTag.ACP_Averaging_Enabled,
                    AttributeTag.ACP_Averaging_Count
                }
            };

        private static readonly AttributeTag[] _tier2Tags = new AttributeTag[]
        {
            AttributeTag.ACP_OffsetChannelMode,
            AttributeTag.ACP_NumberofOffsets,
            AttributeTag.ACP_BurstSynchronizationType
        };

        private static readonly AttributeTag[] _tier2AveragingTags = new AttributeTag[]
        {
            AttributeTag.ACP_Averaging_Enabled,
            AttributeTag.ACP_Averaging_Count
        };

        private static readonly AttributeTag[] _tier2AdvancedTags = new AttributeTag[]
        {
            AttributeTag.ACP_AdvancedSettings_MeasurementInterval
        };

        /// <summary>
        /// This field must stay below the three tag arrays, because static initializers run in
        /// textual order and would otherwise see null arrays. The group constants can sit anywhere,
        /// since they are compile-time constants. The empty-string key holds the tags that have no
        /// group heading.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _tier2GroupAttributesDictionary = new Dictionary<string, IList<string>>
        {
            { string.Empty, _tier2Tags.Select(x => x.ToString()).ToList() },
            { AveragingGroup, _tier2AveragingTags.Select(x => x.ToString()).ToList() },
            { AdvancedGroup, _tier2AdvancedTags.Select(x => x.ToString()).ToList() }
        };
        private const string AveragingGroup = "Averaging";
        private const string OffsetBlock = "Offset Settings";
        private const string AdvancedGroup = "Advanced";

        /// <summary>
        /// Converts each tag to its string name row by row, then lets the builder resolve those
        /// names against the attribute dictionary.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(
                _tier1Tags.Select(row => row.Select(column => column.ToString())), attributeDictionary);
        }

        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The lambda captures the builder and the attribute dictionary, and it builds a new
            // attribute list on each call.
            ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator = () =>
            {
                List<IViewModelAttribute> attributeList = new List<IViewModelAttribute>();
                attributeList.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, _tier2GroupAttributesDictionary));

                return attributeList;
            };

            return new IInstrumentPanelsTierTwoListItem[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.ACP, Measurement.MeasurementName, viewModelAttributeListCreator)
            };
        }
    }
}
