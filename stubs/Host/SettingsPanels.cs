// Stand-in for the host application's framework: settings panels and their builders (see README).

using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// One setting of a settings panel.
    /// </summary>
    public interface IViewModelAttribute
    {
        /// <summary>
        /// The setting; null for an empty cell.
        /// </summary>
        IDriverAttribute Attribute { get; }

        /// <summary>
        /// The tag the setting was asked for; "" for an empty cell.
        /// </summary>
        string Tag { get; }

        string DisplayName { get; }

        /// <summary>
        /// The title of the group or section; "" when untitled.
        /// </summary>
        string GroupTitle { get; }

        /// <summary>
        /// Tier 1: the row and column of the cell. Tier 2: the position in the list it was
        /// made for, column 0.
        /// </summary>
        int Row { get; }

        int Column { get; }

        /// <summary>
        /// The auto switch of an auto/value pair (Attribute is then the value); otherwise null.
        /// </summary>
        IDriverAttribute AutoAttribute { get; }
    }

    public sealed class ViewModelAttribute : IViewModelAttribute
    {
        public ViewModelAttribute(IDriverAttribute attribute, string tag, int row, int column, IDriverAttribute autoAttribute = null)
        {
            Attribute = attribute;
            Tag = tag;
            Row = row;
            Column = column;
            AutoAttribute = autoAttribute;
        }

        public IDriverAttribute Attribute { get; }

        public string Tag { get; }

        public string DisplayName
        {
            get { return Attribute?.DisplayName ?? string.Empty; }
        }

        public string GroupTitle { get; internal set; } = string.Empty;

        public int Row { get; }

        public int Column { get; }

        public IDriverAttribute AutoAttribute { get; }
    }

    public delegate IEnumerable<IViewModelAttribute> ViewModelAttributeListCreatorDelegate();

    public interface ITierOneSettingsPanelBuilder
    {
        /// <summary>
        /// One view model per tag found in the dictionary, row by row; "" gives an empty cell,
        /// a tag not found is skipped.
        /// </summary>
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<IEnumerable<string>> tagRows, IDictionary<string, IDriverAttribute> attributeDictionary);
    }

    public interface ITierTwoSettingsPanelBuilder
    {
        /// <summary>
        /// One view model per tag found in the dictionary; "" gives an empty cell, a tag not
        /// found is skipped.
        /// </summary>
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<string> tags, IDictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// The view models of each group in turn, titled with the group's key ("" untitled).
        /// </summary>
        IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(IDictionary<string, IDriverAttribute> attributeDictionary, IDictionary<string, IList<string>> groups);

        /// <summary>
        /// The given view models, titled with the group title.
        /// </summary>
        IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string groupTitle, IEnumerable<IViewModelAttribute> attributes);

        /// <summary>
        /// One view model per (auto switch, value) pair whose two tags are both found.
        /// </summary>
        IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(IDictionary<string, IDriverAttribute> attributeDictionary, IEnumerable<(string autoSwitch, string autoValue)> autoSwitchAndValueTags);
    }

    public interface ISettingsPanelViewModelAttributeBuilder
    {
        void AddItem(IViewModelAttribute item);
    }

    public sealed class TierOneSettingsPanelBuilder : ITierOneSettingsPanelBuilder
    {
        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<IEnumerable<string>> tagRows, IDictionary<string, IDriverAttribute> attributeDictionary)
        {
            var viewModelAttributes = new List<IViewModelAttribute>();
            int row = 0;
            foreach (var tagRow in tagRows)
            {
                int column = 0;
                foreach (var tag in tagRow)
                {
                    var viewModelAttribute = SettingsPanelBuilding.Create(tag, attributeDictionary, row, column);
                    if (viewModelAttribute != null)
                    {
                        viewModelAttributes.Add(viewModelAttribute);
                    }

                    column++;
                }

                row++;
            }

            return viewModelAttributes;
        }
    }

    public sealed class TierTwoSettingsPanelBuilder : ITierTwoSettingsPanelBuilder
    {
        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<string> tags, IDictionary<string, IDriverAttribute> attributeDictionary)
        {
            var viewModelAttributes = new List<IViewModelAttribute>();
            foreach (var tag in tags)
            {
                var viewModelAttribute = SettingsPanelBuilding.Create(tag, attributeDictionary, viewModelAttributes.Count, 0);
                if (viewModelAttribute != null)
                {
                    viewModelAttributes.Add(viewModelAttribute);
                }
            }

            return viewModelAttributes;
        }

        public IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(IDictionary<string, IDriverAttribute> attributeDictionary, IDictionary<string, IList<string>> groups)
        {
            return groups.SelectMany(group => CreateGroupWithAttributes(group.Key, CreateViewModelAttributesFromTags(group.Value, attributeDictionary))).ToList();
        }

        public IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string groupTitle, IEnumerable<IViewModelAttribute> attributes)
        {
            var viewModelAttributes = attributes.ToList();
            foreach (ViewModelAttribute viewModelAttribute in viewModelAttributes)
            {
                viewModelAttribute.GroupTitle = groupTitle;
            }

            return viewModelAttributes;
        }

        public IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(IDictionary<string, IDriverAttribute> attributeDictionary, IEnumerable<(string autoSwitch, string autoValue)> autoSwitchAndValueTags)
        {
            var viewModelAttributes = new List<IViewModelAttribute>();
            foreach (var (autoSwitch, autoValue) in autoSwitchAndValueTags)
            {
                if (attributeDictionary.TryGetValue(autoSwitch, out var autoAttribute) && attributeDictionary.TryGetValue(autoValue, out var valueAttribute))
                {
                    viewModelAttributes.Add(new ViewModelAttribute(valueAttribute, autoValue, viewModelAttributes.Count, 0, autoAttribute));
                }
            }

            return viewModelAttributes;
        }
    }

    /// <summary>
    /// Collects the items a panel adds. Items added while a section is open (BeginSection, up
    /// to the Dispose of what it returns) take the section's title.
    /// </summary>
    public sealed class SettingsPanelViewModelAttributeBuilder : ISettingsPanelViewModelAttributeBuilder
    {
        private string _sectionTitle = string.Empty;

        public IList<IViewModelAttribute> Items { get; } = new List<IViewModelAttribute>();

        /// <summary>
        /// The header attributes of the sections opened so far.
        /// </summary>
        public IList<IDriverAttribute> HeaderAttributes { get; } = new List<IDriverAttribute>();

        public void AddItem(IViewModelAttribute item)
        {
            if (_sectionTitle.Length > 0)
            {
                ((ViewModelAttribute)item).GroupTitle = _sectionTitle;
            }

            Items.Add(item);
        }

        public IDisposable BeginSection(string title, params IDriverAttribute[] headerAttributes)
        {
            _sectionTitle = title;
            foreach (var headerAttribute in headerAttributes)
            {
                HeaderAttributes.Add(headerAttribute);
            }

            return new SectionEnd(this);
        }

        private sealed class SectionEnd : IDisposable
        {
            private readonly SettingsPanelViewModelAttributeBuilder _builder;

            public SectionEnd(SettingsPanelViewModelAttributeBuilder builder)
            {
                _builder = builder;
            }

            public void Dispose()
            {
                _builder._sectionTitle = string.Empty;
            }
        }
    }

    internal static class SettingsPanelBuilding
    {
        /// <summary>
        /// The view model of a tag: an empty cell for "", null when the tag is not found.
        /// </summary>
        public static ViewModelAttribute Create(string tag, IDictionary<string, IDriverAttribute> attributeDictionary, int row, int column)
        {
            if (tag.Length == 0)
            {
                return new ViewModelAttribute(null, tag, row, column);
            }

            return attributeDictionary.TryGetValue(tag, out var attribute) ? new ViewModelAttribute(attribute, tag, row, column) : null;
        }
    }

    /// <summary>
    /// An entry of the tier 2 list; its settings are built when asked (CreateList).
    /// </summary>
    public interface IInstrumentPanelsTierTwoListItem
    {
        string Title { get; }

        string Identifier { get; }

        bool IsPersonalityItem { get; }

        IEnumerable<IViewModelAttribute> CreateList();
    }

    public static class InstrumentPanelsTierTwoListItemFactory
    {
        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoListItem(string title, string identifier, ViewModelAttributeListCreatorDelegate listCreator)
        {
            return CreateInstrumentPanelsTierTwoListItem(title, identifier, listCreator, null, false);
        }

        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoListItem(string title, string identifier, ViewModelAttributeListCreatorDelegate listCreator, Func<IEnumerable<IViewModelAttribute>> summaryCreator, bool isPersonalityItem)
        {
            return new InstrumentPanelsTierTwoListItem
            {
                Title = title,
                Identifier = identifier,
                ListCreator = listCreator,
                IsPersonalityItem = isPersonalityItem
            };
        }

        private sealed class InstrumentPanelsTierTwoListItem : IInstrumentPanelsTierTwoListItem
        {
            public string Title { get; set; }

            public string Identifier { get; set; }

            public ViewModelAttributeListCreatorDelegate ListCreator { get; set; }

            public bool IsPersonalityItem { get; set; }

            public IEnumerable<IViewModelAttribute> CreateList()
            {
                return ListCreator();
            }
        }
    }

    public interface IMeasurementSettingsPanel
    {
    }

    public interface IMeasurementSettingsPanelMultipleMeasurements : IMeasurementSettingsPanel
    {
        IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    public interface IModeSettingsPanel
    {
        string ModeName { get; }
    }

    public interface IModeSettingsPanelMultipleMeasurements : IModeSettingsPanel
    {
        string PersonalityTier2PanelIdentifier { get; }

        IEnumerable<IViewModelAttribute> CreatePersonalityTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        /// <summary>
        /// Adds the trigger items to the builder inside the section the given function opens.
        /// </summary>
        void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Func<IEnumAttribute<long>, IBooleanAttribute, IDisposable> createTriggerHeaderSectionAction);

        ViewModelAttributeListCreatorDelegate CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        ViewModelAttributeListCreatorDelegate CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        ViewModelAttributeListCreatorDelegate CreateBandwidthTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        ViewModelAttributeListCreatorDelegate CreateTriggerTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateAdditionalModeTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    /// <summary>
    /// Base of a mode's settings panel. The instrument groups list the host's own instrument
    /// settings (InstrAttributeTag), so they hold only those found in the dictionary.
    /// </summary>
    public abstract class BaseRFSigAnModeSettingsPanel : IModeSettingsPanel
    {
        private const string RepeatedLOCollectionTag = "Instr_LO_Collection";

        protected BaseRFSigAnModeSettingsPanel(RFmxAttributeInfo selectedPortAttributeInfo, RFmxAttributeInfo deembeddingFilePathAttributeInfo)
        {
            DeembeddingFilePathAttributeInfo = deembeddingFilePathAttributeInfo;
        }

        public RFmxAttributeInfo DeembeddingFilePathAttributeInfo { get; }

        public abstract string ModeName { get; }

        public abstract void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Func<IEnumAttribute<long>, IBooleanAttribute, IDisposable> createTriggerHeaderSectionAction);

        public abstract ViewModelAttributeListCreatorDelegate CreateTriggerTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        public abstract IEnumerable<IInstrumentPanelsTierTwoListItem> CreateAdditionalModeTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2FrequencyReferenceGroup(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return CreateGroup(tierTwoSettingsPanelBuilder, attributeDictionary, "Frequency Reference", InstrAttributeTag.Instr_FrequencyReference_Source, InstrAttributeTag.Instr_FrequencyReference_Frequency);
        }

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2LOGroup(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return CreateGroup(tierTwoSettingsPanelBuilder, attributeDictionary, "LO", InstrAttributeTag.Instr_LO_Source, InstrAttributeTag.Instr_LO_Frequency);
        }

        /// <summary>
        /// The settings of each instance of the host's LO collection, where the dictionary holds
        /// it.
        /// </summary>
        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2RepeatedLOGroup(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            if (!attributeCollectionDictionary.TryGetValue(RepeatedLOCollectionTag, out var collection))
            {
                return Enumerable.Empty<IViewModelAttribute>();
            }

            return collection.Instances
                .SelectMany(instance => instance.Attributes)
                .Select((attribute, index) => (IViewModelAttribute)new ViewModelAttribute(attribute, attribute.Tag, index, 0) { GroupTitle = "LO" })
                .ToList();
        }

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2FrequencySettlingGroup(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return CreateGroup(tierTwoSettingsPanelBuilder, attributeDictionary, "Frequency Settling", InstrAttributeTag.Instr_FrequencySettling_Mode, InstrAttributeTag.Instr_FrequencySettling_Time);
        }

        /// <summary>
        /// The mode's de-embedding file path setting (tag of DeembeddingFilePathAttributeInfo).
        /// </summary>
        protected IEnumerable<IViewModelAttribute> CreateDeembeddingViewModelAttributeList(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return tierTwoSettingsPanelBuilder.CreateGroupWithAttributes("De-embedding", tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { DeembeddingFilePathAttributeInfo.Tag }, attributeDictionary));
        }

        /// <summary>
        /// The instrument's amplitude settings, untitled (the caller groups them).
        /// </summary>
        protected IEnumerable<IViewModelAttribute> GetAmplitudeTier2Attributes(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(new[] { InstrAttributeTag.Instr_Attenuation.ToString() }, attributeDictionary);
        }

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2BandwidthGroup(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, string advancedGroupTitle)
        {
            return CreateGroup(tierTwoSettingsPanelBuilder, attributeDictionary, string.Empty, InstrAttributeTag.Instr_IF_Bandwidth)
                .Concat(CreateGroup(tierTwoSettingsPanelBuilder, attributeDictionary, advancedGroupTitle, InstrAttributeTag.Instr_IF_FilterType))
                .ToList();
        }

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2StartTriggerGroup(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return CreateGroup(tierTwoSettingsPanelBuilder, attributeDictionary, "Start Trigger", InstrAttributeTag.Instr_StartTrigger_Type, InstrAttributeTag.Instr_StartTrigger_Source);
        }

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2AdvanceTriggerGroup(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return CreateGroup(tierTwoSettingsPanelBuilder, attributeDictionary, "Advance Trigger", InstrAttributeTag.Instr_AdvanceTrigger_Type, InstrAttributeTag.Instr_AdvanceTrigger_Source);
        }

        private static IEnumerable<IViewModelAttribute> CreateGroup(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, string groupTitle, params InstrAttributeTag[] tags)
        {
            return tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(groupTitle, tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(tags.Select(tag => tag.ToString()).ToList(), attributeDictionary));
        }
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Tags of the host's own instrument settings.
    /// </summary>
    public enum InstrAttributeTag
    {
        Instr_Trigger_OutputTerminal,
        Instr_IF_OutputMode,
        Instr_IF_Bandwidth,
        Instr_IF_FilterType,
        Instr_FrequencyReference_Source,
        Instr_FrequencyReference_Frequency,
        Instr_LO_Source,
        Instr_LO_Frequency,
        Instr_FrequencySettling_Mode,
        Instr_FrequencySettling_Time,
        Instr_Attenuation,
        Instr_StartTrigger_Type,
        Instr_StartTrigger_Source,
        Instr_AdvanceTrigger_Type,
        Instr_AdvanceTrigger_Source
    }
}
