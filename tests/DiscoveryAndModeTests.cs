/*
 * Checks how the BT plug-in is assembled and how its mode behaves. Each test builds its own Plugin
 * harness and inspects its Mode, its Measurements, the ByTag settings lookup and the mode settings
 * panel, so no state carries between tests. Discovery is checked by comparing two name lists that
 * spell the same measurements differently. The settings tests compare defaults and query lists
 * against the settings the harness created. The panel tests render layouts to strings through
 * Plugin.Cells and Plugin.Tags, so any reordering of rows, cells or groups shows up as a string
 * mismatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.BT;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Xunit;

namespace BT.Tests
{
    public class DiscoveryAndModeTests
    {
        [Fact]
        public void Discovery_ComposesTheBTModeFactoryWithItsSixMeasurementFactories()
        {
            var p = new Plugin();

            // Factory metadata names are sorted ordinally before comparing, so the factory order
            // does not matter; digits sort before letters, which puts "20dB Bandwidth" first.
            Assert.Equal(
                new[] { "20dB Bandwidth", "Adjacent Channel Power", "Frequency Range", "ModAcc", "Power Ramp", "Transmit Power" },
                ((ModeFactory)p.Mode).MeasurementFactories.Select(factory => factory.Metadata.MeasurementName).OrderBy(name => name, StringComparer.Ordinal));
            // The supported-measurement names are a second spelling of the same six measurements,
            // for example "Modulation Accuracy" for "ModAcc" and "TwentyDBBandwidth" for "20dB
            // Bandwidth"; the mode and its factories must not be assumed to share names.
            var names = new[] { "Adjacent Channel Power", "FrequencyRange", "Modulation Accuracy", "PowerRamp", "Transmit Power", "TwentyDBBandwidth" };
            // Both sides are sorted, so the mode may return its names in any order.
            Assert.Equal(names, p.Mode.GetSupportedMeasurements().OrderBy(name => name, StringComparer.Ordinal));
            // Each name maps to the identifier of that measurement's enabled setting.
            Assert.Equal(
                p.Measurements.ToDictionary(measurement => measurement.Name, measurement => measurement.MeasurementEnabledAttribute.Identifier).OrderBy(pair => pair.Key, StringComparer.Ordinal),
                p.Mode.MeasurementEnabledAttributeIdentifiersByName.OrderBy(pair => pair.Key, StringComparer.Ordinal));
            // One identifier is pinned to a literal so that a dictionary built consistently from
            // wrong identifiers still fails.
            Assert.Equal(11538432, p.Mode.MeasurementEnabledAttributeIdentifiersByName["Transmit Power"]);
        }

        [Fact]
        public void ModeSettings_StartAtTheirDefaults_AndTheHostsQueriesResolveToCreatedSettings()
        {
            var p = new Plugin();

            // The mode starts at a 2.402e9 Hz centre frequency with the DH1 packet type.
            Assert.Equal(2.402e9, ((IDoubleAttribute)p[AttributeTag.CenterFrequency]).CurrentValue);
            Assert.Equal((long)PacketTypeEnum.DH1, ((IEnumAttribute<long>)p[AttributeTag.Packet_Type]).CurrentValue);
            // ValueMap holds display text, so the LECS value is shown as "LE-CS".
            Assert.Equal("LE-CS", ((IEnumAttribute<long>)p[AttributeTag.Packet_Type]).ValueMap[(long)PacketTypeEnum.LECS]);
            // Single fails unless the de-embedding file path is the only setting re-queried after
            // an error.
            Assert.Same(p.ByTag["DeembeddingFilePath"], p.Mode.GetAttributesThatNeedToBeQueriedInErroredState(p.ByTag, p.Settings).Single());
            // Every data-capture tag of the mode and of the measurements names a created setting.
            var captureTags = p.Mode.GetDataCaptureConfigurationAttributesTag().ToList();
            // The mode contributes exactly twelve capture tags of its own.
            Assert.Equal(12, captureTags.Count);
            // Mode and measurement capture tags together must each name a key in ByTag, so any tag
            // without a created setting fails here.
            Assert.All(captureTags.Concat(p.Measurements.SelectMany(measurement => measurement.GetDataCaptureConfigurationAttributesTag())), tag => Assert.Contains(tag, p.ByTag.Keys));
            // SelectedPort carries its identifier and exactly one selector key, "BTSignal".
            Assert.Equal((11538429, "BTSignal"), (p.ByTag["SelectedPort"].Identifier, p.ByTag["SelectedPort"].InstrumentSelectorIDs.Keys.Single()));
            Assert.Equal(11587584, p.Ops.LimitedConfigurationChangeAttributeInfo.AttributeIdentifier);
        }

        [Fact]
        public void ModeSettingsPanel_LaysOutTierOneRowsTheTriggerSectionAndTheTierTwoItems()
        {
            var p = new Plugin();
            var panel = (IModeSettingsPanelMultipleMeasurements)p.Mode.CreateSettingsPanel();
            var tierOne = new TierOneSettingsPanelBuilder();
            var tierTwo = new TierTwoSettingsPanelBuilder();
            var collections = new Dictionary<string, IRepeatedAttributesCollection>();

            // Cells renders "row.column=Tag"; an empty name after "=" is a blank cell, so centre
            // frequency sits alone in row 0 while the other rows hold pairs.
            Assert.Equal(
                "0.0=CenterFrequency 0.1= 1.0=ReferenceLevel 1.1=AutoLevel_ActionButton 2.0=Packet_Type 2.1=Packet_DataRate 3.0=Packet_PayloadBitPattern 3.1=Packet_DirectionFinding_Mode",
                Plugin.Cells(panel.CreatePersonalityTier1ViewModelAttributes(tierOne, p.ByTag)));
            var section = new SettingsPanelViewModelAttributeBuilder();
            // The callback opens a section named "Trigger", which is why every item below carries
            // the "Trigger:" prefix.
            panel.CreateTriggerSection(section, tierOne, p.ByTag, (type, force) => section.BeginSection("Trigger", type, force));
            Assert.Equal("Trigger:Trigger_IQPowerEdge_Level Trigger:Trigger_Delay Trigger:Trigger_MinimumQuietTime_Duration Trigger:Trigger_DigitalEdge_Source", Plugin.Tags(section.Items));
            // Header attributes are compared in order: trigger type first, then the force-trigger
            // setting.
            Assert.Equal(new[] { p[AttributeTag.Trigger_Type], p.ByTag[ForceTriggerAttribute.ForceTriggerAttributeTag] }, section.HeaderAttributes);

            // Each tier-two creator returns a delegate that is invoked at once with "()" to get
            // its list.
            Assert.Equal("CenterFrequency", Plugin.Tags(panel.CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(tierTwo, p.ByTag, collections)()));
            // Items without a prefix are ungrouped; a prefix such as "Auto Level:" names the group
            // an item sits in.
            Assert.Equal(
                "ReferenceLevel ExternalAttenuation ReferenceLevelHeadroom Auto Level:AutoLevel_ActionButton Auto Level:AutoLevel_Measurement_Interval Auto Level:Advanced_AutoLevelInitialReferenceLevel De-embedding:DeembeddingFilePath",
                Plugin.Tags(panel.CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(tierTwo, p.ByTag, collections)()));
            Assert.Equal(
                "Trigger_Type Trigger_IQPowerEdge_Source Trigger_IQPowerEdge_LevelType Trigger_IQPowerEdge_Level Trigger_IQPowerEdge_Slope Trigger_DigitalEdge_Source Trigger_DigitalEdge_Edge Trigger_Delay Trigger_MinimumQuietTime_Mode Trigger_MinimumQuietTime_Duration",
                Plugin.Tags(panel.CreateTriggerTier2ViewModelAttributeListCreatorDelegate(tierTwo, p.ByTag)()));

            // Single requires exactly one extra tier-two item, and it must be the personality item
            // that uses the panel's own identifier.
            var item = panel.CreateAdditionalModeTierTwoListItems(tierTwo, p.ByTag, collections).Single();
            Assert.Equal(("BT", panel.PersonalityTier2PanelIdentifier, true), (item.Title, item.Identifier, item.IsPersonalityItem));
            var list = item.CreateList().ToList();
            // Channel_Number comes last and has no group prefix.
            Assert.Equal(
                "Packet:Packet_Type Packet:Packet_DataRate Packet:Packet_BDAddress_LAP Packet:Packet_AccessAddress Payload:Packet_PayloadBitPattern Payload:Packet_PayloadLength " +
                "Direction Finding:Packet_DirectionFinding_Mode Direction Finding:Packet_DirectionFinding_CTELength Direction Finding:Packet_DirectionFinding_CTESlotDuration Direction Finding:Packet_DirectionFinding_CTENumberOfTransmitSlots " +
                "Channel Sounding:Packet_ChannelSounding_PacketFormat Channel Sounding:Packet_ChannelSounding_PhaseMeasurementPeriod Channel Sounding:Packet_ChannelSounding_SyncSequence Channel Sounding:Packet_ChannelSounding_ToneExtensionSlot Channel_Number",
                Plugin.Tags(list));
            // The payload-length row carries the auto-payload-length setting as its auto
            // attribute.
            Assert.Same(p[AttributeTag.Packet_AutoPayloadLength], list.Single(viewModel => viewModel.Tag == AttributeTag.Packet_PayloadLength.ToString()).AutoAttribute);
        }

        [Fact]
        public void AttributesThatOverrideDriverDefault_AreTakenFromTheFullAttributeSetInTheirOrder()
        {
            var p = new Plugin();
            var tags = new[]
            {
                AttributeTag.TXP_MeasurementEnabled, AttributeTag.ACP_MeasurementEnabled, AttributeTag.ACP_AllTracesEnabled, AttributeTag.FrequencyRange_AllTracesEnabled,
                AttributeTag.ModAcc_AllTracesEnabled, AttributeTag.TwentydBBandwidth_AllTracesEnabled, AttributeTag.TXP_AllTracesEnabled, AttributeTag.SelectedPort
            };

            // Assert.Equal on sequences checks order: the two enabled settings, then five
            // all-traces settings, then SelectedPort, each resolved from the full set.
            Assert.Equal(
                tags.Select(tag => p.ByTag[tag.ToString()]),
                p.Mode.GetAttributesThatOverrideDriverDefault(p.ByTag, new Dictionary<string, IRepeatedAttributesCollection>()));
        }
    }
}
