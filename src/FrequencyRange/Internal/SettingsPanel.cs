/*
 * Lays out the Frequency Range settings in two tiers. Tier one is a grid of tag rows that the
 * supplied builder turns into view-model attributes. Tier two is one list item whose delegate,
 * when invoked, builds grouped view-model attributes from a map of group label to tag names.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;

using Strings = NationalInstruments.InstrumentFramework.RFmx.BT.Resources.Strings;


namespace NationalInstruments.InstrumentFramework.RFmx.BT.FrequencyRange.Internal
{
    internal sealed class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        /// <summary>
        /// Each inner array is one row of the tier-one grid. Span sits beside an empty string in
        /// the first row, which keeps two columns, and the averaging flag and count share the
        /// second row.
        /// </summary>
        private static readonly string[][] _tier1Tags = new string[][]
        {
            new string[]
            {
                AttributeTag.FrequencyRange_Span.ToString(),
                ""
            },
            new string[]
            {
                AttributeTag.FrequencyRange_Averaging_Enabled.ToString(),
                AttributeTag.FrequencyRange_Averaging_Count.ToString()
            }
        };

        /// <summary>
        /// Tags shown without a group label in tier two.
        /// </summary>
        private static readonly AttributeTag[] _tier2Tags = new AttributeTag[]
        {
            AttributeTag.FrequencyRange_Span
        };

        private static readonly AttributeTag[] _tier2AveragingTags = new AttributeTag[]
        {
            AttributeTag.FrequencyRange_Averaging_Enabled,
            AttributeTag.FrequencyRange_Averaging_Count
        };

        private static readonly AttributeTag[] _tier2AdvancedTags = new AttributeTag[]
        {
            AttributeTag.FrequencyRange_AllTracesEnabled
        };

        private const string AveragingGroup = "Averaging";
        private const string AdvancedGroup = "Advanced";

        /// <summary>
        /// Maps group label to tag names; the empty-string key holds the ungrouped tags. The
        /// sections are therefore Span, Averaging and Advanced, with the all-traces flag listed
        /// only under Advanced in this panel.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _tier2GroupAttributesDictionary = new Dictionary<string, IList<string>> {
            { "", _tier2Tags.Select(x => x.ToString()).ToList() },
            { AveragingGroup, _tier2AveragingTags.Select(x => x.ToString()).ToList() },
            { AdvancedGroup, _tier2AdvancedTags.Select(x => x.ToString()).ToList() }
        };

        public SettingsPanel()
        {
        }

        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_tier1Tags, attributeDictionary);
        }

        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The list is built only when the delegate runs, reading attributeDictionary at that
            // time rather than when CreateTierTwoListItems returns.
            ViewModelAttributeListCreatorDelegate viewModelAttributeListCreatorDelegate =
                delegate
                {
                    var viewModelAttributeList = new List<IViewModelAttribute>();
                    viewModelAttributeList.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, _tier2GroupAttributesDictionary));
                    return viewModelAttributeList;
                };

            // Exactly one tier-two item. Both labels passed are Strings.FrequencyRange, the second
            // through Measurement.MeasurementName.
            return new IInstrumentPanelsTierTwoListItem[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.FrequencyRange, Measurement.MeasurementName, viewModelAttributeListCreatorDelegate)
            };
        }
    }
}
