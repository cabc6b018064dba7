/*
 * Turns fixed tables of transmit-power attribute tags into settings-panel content through the
 * builders passed in, handing each tag over as its enum name (ToString) together with the
 * attribute dictionary. Tier one is built at once from a table of rows. Tier two returns one list
 * item whose attributes are made later by a delegate from a map of group names to tag names. The
 * averaging tags appear in both tiers.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.TxP.Internal
{
    /// <summary>
    /// Settings panel for transmit power: averaging in the first tier; burst synchronization type,
    /// averaging and advanced groups in the second.
    /// </summary>
    internal sealed class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        /// <summary>
        /// One inner array per row; here there is a single row holding the averaging enable and
        /// count tags.
        /// </summary>
        private static readonly AttributeTag[][] _tier1Tags = new AttributeTag[][]
        {
            new AttributeTag[]
            {
                AttributeTag.TXP_Averaging_Enabled,
                AttributeTag.TXP_Averaging_Count
            }
        };

        private static readonly AttributeTag[] _tier2Tags = new AttributeTag[]
        {
            AttributeTag.TXP_BurstSynchronizationType
        };

        private static readonly AttributeTag[] _tier2AveragingTags = new AttributeTag[]
        {
            AttributeTag.TXP_Averaging_Enabled,
            AttributeTag.TXP_Averaging_Count
        };

        private static readonly AttributeTag[] _tier2AdvancedTags = new AttributeTag[]
        {
            AttributeTag.TXP_AllTracesEnabled
        };

        private const string AveragingGroup = "Averaging";
        private const string AdvancedGroup = "Advanced";

        /// <summary>
        /// Group name to tag names for tier two; the empty-string key holds the burst
        /// synchronization tag apart from the Averaging and Advanced groups. The tag arrays must
        /// stay declared above this field, because static fields are initialized in textual order;
        /// otherwise Select would get null and type initialization would fail.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _tier2GroupAttributesDictionary = new Dictionary<string, IList<string>>
        {
            { string.Empty, _tier2Tags.Select(x => x.ToString()).ToList() },
            { AveragingGroup, _tier2AveragingTags.Select(x => x.ToString()).ToList() },
            { AdvancedGroup, _tier2AdvancedTags.Select(x => x.ToString()).ToList() }
        };

        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Keeps the row structure: each row becomes a sequence of tag names.
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_tier1Tags.Select(row => row.Select(column => column.ToString())), attributeDictionary);
        }

        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The attributes are made only when the delegate runs, from the builder and dictionary
            // it captures, and each run makes a new list.
            ViewModelAttributeListCreatorDelegate viewModelAttributeListCreatorDelegate =
                delegate
                {
                    var viewModelAttributeList = new List<IViewModelAttribute>();
                    viewModelAttributeList.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, _tier2GroupAttributesDictionary));
                    return viewModelAttributeList;
                };

            return new IInstrumentPanelsTierTwoListItem[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.TXP, Measurement.MeasurementName, viewModelAttributeListCreatorDelegate)
            };
        }
    }
}
