/*
 * Lays out the ModAcc settings in two tiers for the supplied panel builders. Tier one holds a
 * single row with the averaging flag and count, kept as AttributeTag values and converted to names
 * at call time. Tier two is one list item whose delegate builds grouped view-model attributes for
 * an ungrouped section, an Averaging section and an Advanced section.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.BT.Resources;
using NationalInstruments.InstrumentFramework.RFSigAn;

using Strings = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;


namespace NationalInstruments.InstrumentFramework.RFmx.BT.ModAcc.Internal
{
    internal sealed class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        /// <summary>
        /// One row of two columns; the same averaging tags also appear in tier two under the
        /// Averaging group.
        /// </summary>
        private static readonly AttributeTag[][] _tier1Tags = new AttributeTag[][]
        {
            new AttributeTag[]
            {
                AttributeTag.ModAcc_Averaging_Enabled,
                AttributeTag.ModAcc_Averaging_Count,
            },
        };

        /// <summary>
        /// Ungrouped tier-two tags: burst synchronization type and the EDR IQ origin offset
        /// correction flag.
        /// </summary>
        private static readonly AttributeTag[] _tier2Tags = new AttributeTag[]
        {
            AttributeTag.ModAcc_BurstSynchronizationType,
            AttributeTag.ModAcc_EDR_IQOriginOffsetCorrectionEnabled
        };

        private static readonly AttributeTag[] _tier2AveragingTags = new AttributeTag[]
        {
            AttributeTag.ModAcc_Averaging_Enabled,
            AttributeTag.ModAcc_Averaging_Count
        };

        private static readonly AttributeTag[] _tier2AdvancedTags = new AttributeTag[]
        {
            AttributeTag.ModAcc_AllTracesEnabled
        };

        private const string AveragingTier2GroupLabel = "Averaging";
        private const string AdvancedGroup = "Advanced";

        private static readonly Dictionary<string, IList<string>> _tier2GroupAttributesDictionary = new Dictionary<string, IList<string>> {
            { "", _tier2Tags.Select(x => x.ToString()).ToList() },
            { AveragingTier2GroupLabel, _tier2AveragingTags.Select(x => x.ToString()).ToList() },
            { AdvancedGroup, _tier2AdvancedTags.Select(x => x.ToString()).ToList() }
        };

        public SettingsPanel()
        {
        }

        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The nested Select lazily turns each row into its tag names. This gives the builder
            // the same row-of-strings shape that the Frequency Range panel stores directly.
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_tier1Tags.Select(row => row.Select(column => column.ToString())), attributeDictionary);
        }

        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Builds the group list only when invoked, using attributeDictionary as it stands at
            // that time.
            ViewModelAttributeListCreatorDelegate viewModelAttributeListCreatorDelegate =
                delegate
                {
                    var viewModelAttributeList = new List<IViewModelAttribute>();
                    viewModelAttributeList.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, _tier2GroupAttributesDictionary));
                    return viewModelAttributeList;
                };

            // Strings here is the RFSigAn resource class through the alias, so Strings.ModAcc
            // comes from there despite the BT.Resources import; the second label is
            // Measurement.MeasurementName.
            return new IInstrumentPanelsTierTwoListItem[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.ModAcc, Measurement.MeasurementName, viewModelAttributeListCreatorDelegate)
            };
        }
    }
}
