/*
 * Defines the Bluetooth mode's settings panel: tier-one sections for the main and trigger
 * settings, and tier-two pages for frequency, amplitude, bandwidth, trigger and a
 * Bluetooth-specific page. Static tag arrays and lists choose which driver attributes appear and
 * how they are grouped. Builder objects turn those tags into view-model attributes by looking them
 * up in the attribute dictionary. Each tier-two method returns a delegate that captures its
 * builder and dictionaries, so the attribute list is built each time the delegate is invoked
 * rather than when it is created. The file also declares a two-value ACP offset channel mode enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.BT.Internal;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.BT.Internal
{
    /// <summary>
    /// Adds Bluetooth-specific layouts on top of the shared RF signal analyzer panel base, which
    /// supplies the instrument-level groups (LO, reference, bandwidth, de-embedding, start and
    /// advance trigger) reused below.
    /// </summary>
    internal sealed class ModeSettingsPanel : BaseRFSigAnModeSettingsPanel, IModeSettingsPanelMultipleMeasurements
    {
        public ModeSettingsPanel(RFmxAttributeInfo selectedPortAttributeInfo, RFmxAttributeInfo deembeddingFilePathAttributeInfo) :
            base(selectedPortAttributeInfo, deembeddingFilePathAttributeInfo)
        {
        }

        /// <summary>
        /// Appends U+00AE, the registered sign, to the mode name shown to the user.
        /// </summary>
        public override string ModeName => @"Bluetooth" + "\u00AE";

        /// <summary>
        /// Same "BT" string that the additional tier-two list item below uses as its identifiers.
        /// </summary>
        public string PersonalityTier2PanelIdentifier => "BT";

        /// <summary>
        /// Block names become group headers. The dictionaries below use string.Empty as the key for
        /// tags listed outside a named block.
        /// </summary>
        private const string AdvancedBlock = @"Advanced";
        private const string AutoLevelBlock = @"Auto Level";
        private const string PacketBlock = @"Packet";
        private const string PayloadBlock = @"Payload";
        private const string DirectionFindingBlock = @"Direction Finding";
        private const string ChannelSoundingBlock = @"Channel Sounding";

        /// <summary>
        /// Passes the two-dimensional tag array to the builder unchanged; how inner arrays are laid
        /// out is decided by the builder.
        /// </summary>
        public IEnumerable<IViewModelAttribute> CreatePersonalityTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            List<IViewModelAttribute> attributes = new List<IViewModelAttribute>();
            attributes.AddRange(tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_personalitySectionTier1Tags, attributeDictionary));
            return attributes;
        }

        /// <summary>
        /// Builds the attribute list first, then adds it inside the header section scope, so every
        /// item is added before the disposable returned by the header callback is released.
        /// </summary>
        public override void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Func<IEnumAttribute<long>, IBooleanAttribute, IDisposable> createTriggerHeaderSectionAction)
        {
            List<IViewModelAttribute> attributes = new List<IViewModelAttribute>();
            attributes.AddRange(tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_triggerSectionTier1Tags, attributeDictionary));
            // The dictionary indexers throw if either tag is absent. The as casts yield null if an
            // entry is not of the expected attribute type. Trigger_Type is passed here as the
            // header's enum rather than being listed in the trigger tags.
            using (createTriggerHeaderSectionAction(attributeDictionary[AttributeTag.Trigger_Type.ToString()] as IEnumAttribute<long>, attributeDictionary[ForceTriggerAttribute.ForceTriggerAttributeTag] as IBooleanAttribute))
            {
                foreach (IViewModelAttribute attribute in attributes)
                {
                    builder.AddItem(attribute);
                }
            }
        }

        /// <summary>
        /// Page order: center frequency and IF output mode, then the base class's frequency
        /// reference, LO, repeated LO (the only group read from the collection dictionary) and
        /// frequency settling groups.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return new ViewModelAttributeListCreatorDelegate(() =>
            {
                List<IViewModelAttribute> attributes = new List<IViewModelAttribute>();
                attributes.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(_frequencyTier2Tags, attributeDictionary));
                attributes.AddRange(CreateInstrumentTier2FrequencyReferenceGroup(tierTwoSettingsPanelBuilder, attributeDictionary));
                attributes.AddRange(CreateInstrumentTier2LOGroup(tierTwoSettingsPanelBuilder, attributeDictionary));
                attributes.AddRange(CreateInstrumentTier2RepeatedLOGroup(tierTwoSettingsPanelBuilder, attributeCollectionDictionary));
                attributes.AddRange(CreateInstrumentTier2FrequencySettlingGroup(tierTwoSettingsPanelBuilder, attributeDictionary));
                return attributes;
            });
        }

        /// <summary>
        /// Produces reference level tags without a named block, then an Auto Level group, then the
        /// de-embedding list, then an Advanced group filled by the base class's amplitude
        /// attributes.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return new ViewModelAttributeListCreatorDelegate(() =>
            {
                List<IViewModelAttribute> attributes = new List<IViewModelAttribute>();
                attributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, _amplitudeTier2TagsBeforeAutoLevelAndAutoLevel));
                attributes.AddRange(CreateDeembeddingViewModelAttributeList(tierTwoSettingsPanelBuilder, attributeDictionary));
                attributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(AdvancedBlock, GetAmplitudeTier2Attributes(tierTwoSettingsPanelBuilder, attributeDictionary)));
                return attributes;
            });
        }

        /// <summary>
        /// Delegates wholly to the base bandwidth group and names its extra group Advanced. The
        /// collection dictionary is not used.
        /// </summary>
        public ViewModelAttributeListCreatorDelegate CreateBandwidthTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            return new ViewModelAttributeListCreatorDelegate(() =>
            {
                return CreateInstrumentTier2BandwidthGroup(tierTwoSettingsPanelBuilder, attributeDictionary, AdvancedBlock);
            });
        }
        /// <summary>
        /// Trigger tags come first, followed by the base class's start trigger and advance trigger
        /// groups.
        /// </summary>
        public override ViewModelAttributeListCreatorDelegate CreateTriggerTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            return new ViewModelAttributeListCreatorDelegate(() =>
            {
                List<IViewModelAttribute> attributes = new List<IViewModelAttribute>();
                attributes.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(_triggerTier2Tags, attributeDictionary));
                attributes.AddRange(CreateInstrumentTier2StartTriggerGroup(tierTwoSettingsPanelBuilder, attributeDictionary));
                attributes.AddRange(CreateInstrumentTier2AdvanceTriggerGroup(tierTwoSettingsPanelBuilder, attributeDictionary));
                return attributes;
            });
        }
        /// <summary>
        /// An iterator, so the single list item is only created when the result is enumerated. Its
        /// delegate builds, in order, the Packet group, the Payload group, and then the direction
        /// finding, channel sounding and channel number sections.
        /// </summary>
        public override IEnumerable<IInstrumentPanelsTierTwoListItem> CreateAdditionalModeTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            ViewModelAttributeListCreatorDelegate listCreator = new ViewModelAttributeListCreatorDelegate(() =>
            {
                // Keyed by block name. The channel number tags sit under string.Empty, meaning no
                // named block.
                Dictionary<string, IList<string>> miscellaneousSections = new Dictionary<string, IList<string>>()
                {
                    { DirectionFindingBlock, _directionFindingTier2Tags },
                    { ChannelSoundingBlock, _channelSoundingTier2Tags },
                    { string.Empty,  _personalityTier2Tags },
                };

                List<IViewModelAttribute> attributes = new List<IViewModelAttribute>();

                // Wraps the packet tags in a one-entry dictionary so they go through the same
                // grouped builder call as the other sections.
                attributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, new Dictionary<string, IList<string>> { { PacketBlock, _packetTier2Tags } }));

                {
                    // The Payload group mixes a plain tag with auto-composite attributes, so both
                    // lists are gathered first and then wrapped in one group.
                    List<IViewModelAttribute> payloadAttributes = new List<IViewModelAttribute>();
                    payloadAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(_payloadTier2Tags, attributeDictionary));
                    // Each tuple pairs an auto switch tag with the value tag it controls, here
                    // auto payload length with payload length.
                    payloadAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, _payloadTier2TagsWithAutoSwitch));
                    attributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(PayloadBlock, payloadAttributes));
                }
                attributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, miscellaneousSections));
                return attributes;
            });

            // Uses the same "BT" string for both identifier arguments. The second creator always
            // returns an empty sequence.
            yield return InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(@"BT", @"BT", listCreator, () => Enumerable.Empty<IViewModelAttribute>(), true);
        }

        /// <summary>
        /// Tier-one main section. Each inner array holds two entries, pairing, for example,
        /// reference level with the auto level action button.
        /// </summary>
        private static readonly string[][] _personalitySectionTier1Tags = new[]
        {
            new string[]{
                AttributeTag.CenterFrequency.ToString(),
                ""
            },
            new string[]{
                AttributeTag.ReferenceLevel.ToString(),
                AttributeTag.AutoLevel_ActionButton.ToString()
            },
            new string[]{
                AttributeTag.Packet_Type.ToString(),
                AttributeTag.Packet_DataRate.ToString()
            },
            new string[]{
                AttributeTag.Packet_PayloadBitPattern.ToString(),
                AttributeTag.Packet_DirectionFinding_Mode.ToString()
            }
        };

        /// <summary>
        /// A single inner array of four trigger values. The trigger type is left out because the
        /// header section in CreateTriggerSection carries it.
        /// </summary>
        private static readonly string[][] _triggerSectionTier1Tags = new[]
        {
            new string[]{
                AttributeTag.Trigger_IQPowerEdge_Level.ToString(),
                AttributeTag.Trigger_Delay.ToString(),
                AttributeTag.Trigger_MinimumQuietTime_Duration.ToString(),
                AttributeTag.Trigger_DigitalEdge_Source.ToString()
            }
        };

        /// <summary>
        /// Ungrouped first part of the amplitude page, used through the combined dictionary at the
        /// end of the class.
        /// </summary>
        private static readonly IList<string> _amplitudeTier2TagsBeforeAutoLevel = new List<string>
        {
            AttributeTag.ReferenceLevel.ToString(),
            AttributeTag.ExternalAttenuation.ToString(),
            AttributeTag.ReferenceLevelHeadroom.ToString()
        };

        /// <summary>
        /// Contents of the Auto Level group on the amplitude page.
        /// </summary>
        private static readonly IList<string> _autoLevelTier2Tags = new List<string>()
        {
            AttributeTag.AutoLevel_ActionButton.ToString(),
            AttributeTag.AutoLevel_Measurement_Interval.ToString(),
            AttributeTag.Advanced_AutoLevelInitialReferenceLevel.ToString()
        };

        /// <summary>
        /// Full tier-two trigger list. The last entry comes from InstrAttributeTag rather than the
        /// Bluetooth AttributeTag set.
        /// </summary>
        private static readonly IList<string> _triggerTier2Tags = new List<string>
        {
            AttributeTag.Trigger_Type.ToString(),
            AttributeTag.Trigger_IQPowerEdge_Source.ToString(),
            AttributeTag.Trigger_IQPowerEdge_LevelType.ToString(),
            AttributeTag.Trigger_IQPowerEdge_Level.ToString(),
            AttributeTag.Trigger_IQPowerEdge_Slope.ToString(),
            AttributeTag.Trigger_DigitalEdge_Source.ToString(),
            AttributeTag.Trigger_DigitalEdge_Edge.ToString(),
            AttributeTag.Trigger_Delay.ToString(),
            AttributeTag.Trigger_MinimumQuietTime_Mode.ToString(),
            AttributeTag.Trigger_MinimumQuietTime_Duration.ToString(),
            InstrAttributeTag.Instr_Trigger_OutputTerminal.ToString()
        };

        /// <summary>
        /// Contents of the Packet group.
        /// </summary>
        private static readonly IList<string> _packetTier2Tags = new List<string>()
        {
            AttributeTag.Packet_Type.ToString(),
            AttributeTag.Packet_DataRate.ToString(),
            AttributeTag.Packet_BDAddress_LAP.ToString(),
            AttributeTag.Packet_AccessAddress.ToString()
        };

        /// <summary>
        /// Plain payload tag, shown before the auto-switch pairs in the Payload group.
        /// </summary>
        private static readonly IList<string> _payloadTier2Tags = new List<string>()
        {
            AttributeTag.Packet_PayloadBitPattern.ToString(),
        };

        /// <summary>
        /// Consumed by CreateAutoCompositeViewModelAttributes, with each entry naming the switch
        /// tag and the value tag.
        /// </summary>
        private static readonly List<(string autoSwitch, string autoVal)> _payloadTier2TagsWithAutoSwitch = new List<(string autoSwitch, string autoVal)>()
        {
            (AttributeTag.Packet_AutoPayloadLength.ToString(), AttributeTag.Packet_PayloadLength.ToString()),
        };

        /// <summary>
        /// Contents of the Direction Finding section.
        /// </summary>
        private static readonly IList<string> _directionFindingTier2Tags = new List<string>()
        {
            AttributeTag.Packet_DirectionFinding_Mode.ToString(),
            AttributeTag.Packet_DirectionFinding_CTELength.ToString(),
            AttributeTag.Packet_DirectionFinding_CTESlotDuration.ToString(),
            AttributeTag.Packet_DirectionFinding_CTENumberOfTransmitSlots.ToString()
        };

        /// <summary>
        /// Contents of the Channel Sounding section.
        /// </summary>
        private static readonly IList<string> _channelSoundingTier2Tags = new List<string>()
        {
            AttributeTag.Packet_ChannelSounding_PacketFormat.ToString(),
            AttributeTag.Packet_ChannelSounding_PhaseMeasurementPeriod.ToString(),
            AttributeTag.Packet_ChannelSounding_SyncSequence.ToString(),
            AttributeTag.Packet_ChannelSounding_ToneExtensionSlot.ToString()
        };

        /// <summary>
        /// Listed under the string.Empty key, after the Direction Finding and Channel Sounding
        /// sections.
        /// </summary>
        private static readonly IList<string> _personalityTier2Tags = new List<string>()
        {
            AttributeTag.Channel_Number.ToString(),
        };

        /// <summary>
        /// Mixes the Bluetooth center frequency with an instrument-level IF output mode tag.
        /// </summary>
        private static readonly IList<string> _frequencyTier2Tags = new List<string>
        {
            AttributeTag.CenterFrequency.ToString(),
            InstrAttributeTag.Instr_IF_OutputMode.ToString()
        };

        /// <summary>
        /// Combines the ungrouped amplitude tags and the Auto Level tags for one
        /// CreateGroupViewModelAttributes call. It references the two lists declared above, so
        /// those static fields must be initialized before this one, which textual order guarantees.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _amplitudeTier2TagsBeforeAutoLevelAndAutoLevel = new Dictionary<string, IList<string>>
        {
          { string.Empty, _amplitudeTier2TagsBeforeAutoLevel },
          { AutoLevelBlock, _autoLevelTier2Tags },
        };
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.BT
{
    /// <summary>
    /// Values are fixed explicitly at 0 and 1, so the numeric value of each member is stable.
    /// </summary>
    public enum ACPOffsetChannelMode
    {
        Symmetric = 0,
        InBand = 1
    }
}
