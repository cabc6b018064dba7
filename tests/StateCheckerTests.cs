/*
 * Checks the visibility and enabled state that the BT attributes' state checkers compute from
 * other settings: packet type, direction finding mode, payload bit pattern, auto payload length
 * and ACP offset channel mode. Each test builds a Plugin, sets the driving attributes, then reads
 * State, which runs an attribute's checker over all of the plug-in's settings and results.
 * VisibleFor sweeps packet types in a fixed order (BR, EDR, LE, LECS), so every expected array
 * must list types in that order.
 */
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx;
using NationalInstruments.InstrumentFramework.RFmx.BT;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using Xunit;

namespace BT.Tests
{
    public class StateCheckerTests
    {
        /// <summary>
        /// The BR packet types, in the order VisibleFor tries them.
        /// </summary>
        private static readonly PacketTypeEnum[] BR = { PacketTypeEnum.DH1, PacketTypeEnum.DH3, PacketTypeEnum.DH5, PacketTypeEnum.DM1, PacketTypeEnum.DM3, PacketTypeEnum.DM5 };

        /// <summary>
        /// The EDR packet types; the EV packets are included with the DH ones.
        /// </summary>
        private static readonly PacketTypeEnum[] EDR =
        {
            PacketTypeEnum.TWO_DH1, PacketTypeEnum.TWO_DH3, PacketTypeEnum.TWO_DH5, PacketTypeEnum.THREE_DH1, PacketTypeEnum.THREE_DH3, PacketTypeEnum.THREE_DH5,
            PacketTypeEnum.TWO_EV3, PacketTypeEnum.TWO_EV5, PacketTypeEnum.THREE_EV3, PacketTypeEnum.THREE_EV5
        };

        /// <summary>The packet types, of all the BR, EDR, LE and LE-CS ones, for which the attribute is visible.</summary>
        private static PacketTypeEnum[] VisibleFor(Plugin p, IDriverAttribute attribute) =>
            BR.Concat(EDR).Concat(new[] { PacketTypeEnum.LE, PacketTypeEnum.LECS }).Where(packetType =>
            {
                // This changes the plug-in's packet type as a side effect, so after a sweep the
                // packet type is left at LECS.
                p.SetPacket(packetType);
                return p.State(attribute).Visible;
            }).ToArray();

        [Fact]
        public void PacketTypeChecker_ShowsDirectionFindingForLEAndChannelSoundingForLECSOnly()
        {
            var p = new Plugin();

            // Direction finding is visible only for LE, and channel sounding only for LECS, not
            // for each other.
            Assert.Equal(new[] { PacketTypeEnum.LE }, VisibleFor(p, p[AttributeTag.Packet_DirectionFinding_Mode]));
            Assert.Equal(new[] { PacketTypeEnum.LECS }, VisibleFor(p, p[AttributeTag.Packet_ChannelSounding_PacketFormat]));
        }

        [Fact]
        public void StandardChecker_ShowsSettingsAndResultsForThePacketTypesOfTheirStandards()
        {
            var p = new Plugin();
            // ModAcc is switched on before the sweeps, so the ModAcc setting, result and trace
            // below are checked with the measurement enabled.
            p.Set(AttributeTag.ModAcc_MeasurementEnabled, true);

            Assert.Equal(new[] { PacketTypeEnum.LE, PacketTypeEnum.LECS }, VisibleFor(p, p[AttributeTag.Packet_DataRate]));
            // Payload bit pattern is visible for every type except LECS.
            Assert.Equal(BR.Concat(EDR).Append(PacketTypeEnum.LE).ToArray(), VisibleFor(p, p[AttributeTag.Packet_PayloadBitPattern]));
            Assert.Equal(EDR, VisibleFor(p, p[AttributeTag.ModAcc_EDR_IQOriginOffsetCorrectionEnabled]));
            Assert.Equal(EDR, VisibleFor(p, p[AttributeTag.TXP_Results_EDRGFSKAveragePowerMean]));
            // The BR frequency error trace's single data attribute is visible only for the six BR
            // types.
            Assert.Equal(BR, VisibleFor(p, p.Trace(ConfigurationLexicon.ModAccFrequencyErrorBRTrace).DataAttributes.Single()));
        }

        [Theory]
        [InlineData(PacketTypeEnum.LE, DirectionFindingModeEnum.Disabled, false, false)]
        [InlineData(PacketTypeEnum.LE, DirectionFindingModeEnum.AngleOfArrival, true, false)]
        [InlineData(PacketTypeEnum.LE, DirectionFindingModeEnum.AngleOfDeparture, true, true)]
        [InlineData(PacketTypeEnum.DH1, DirectionFindingModeEnum.AngleOfDeparture, false, false)]
        public void DirectionFindingChecker_ShowsCteSettingsForEitherAngle_AndCteResultsForDepartureOnly_OnLEPackets(
            PacketTypeEnum packetType, DirectionFindingModeEnum mode, bool cteSettingsVisible, bool cteResultsVisible)
        {
            var p = new Plugin();
            p.SetPacket(packetType);
            // The mode is stored as a long, as the enum attribute holds it.
            p.Set(AttributeTag.Packet_DirectionFinding_Mode, (long)mode);

            // CTE length is visible for either angle mode on LE, and never on DH1.
            Assert.Equal(cteSettingsVisible, p.Visible(AttributeTag.Packet_DirectionFinding_CTELength));
            Assert.Equal(cteResultsVisible, p.Visible(AttributeTag.TXP_Results_LECTEReferencePeriodAveragePowerMean));
            // The Transmit Power collection's count indicator follows the same rule as the CTE
            // results: visible only for angle of departure on LE.
            Assert.Equal(cteResultsVisible, p.State(p.Collections["Transmit Power"].Single().NumberOfRepeatedAttributesIndicatorAttribute).Visible);
        }

        [Fact]
        public void PayloadBitPatternChecker_ShowsDf1ResultsForStandardDefinedAnd11110000_AndDf2ResultsFor10101010()
        {
            var p = new Plugin();
            p.Set(AttributeTag.ModAcc_MeasurementEnabled, true);
            p.SetPacket(PacketTypeEnum.LE);
            var pattern = (IEnumAttribute<long>)p[AttributeTag.Packet_PayloadBitPattern];

            // Each choice is applied in turn, and the two visibilities are keyed by the choice's
            // display text.
            var shown = pattern.ValueMap.ToDictionary(choice => choice.Value, choice =>
            {
                pattern.CurrentValue = choice.Key;
                return (p.Visible(AttributeTag.ModAcc_Results_dfdf1avgMean), p.Visible(AttributeTag.ModAcc_Results_dfdf2avgMean));
            });
            Assert.Equal((true, false), shown["Standard Defined"]);
            Assert.Equal((true, false), shown["11110000"]);
            Assert.Equal((false, true), shown["10101010"]);
        }

        [Fact]
        public void PayloadLengthModeChecker_EnablesTheLengthWhileAutoIsOff_AndAsksForConfigureWhenAutoChanges()
        {
            var p = new Plugin();
            var length = p[AttributeTag.Packet_PayloadLength];
            var auto = p[AttributeTag.Packet_AutoPayloadLength];
            Assert.False(p.State(length).Enabled);
            // With auto payload length on by default, the length is disabled, and a change to auto
            // alone does not ask for configure.
            Assert.False(length.StateChecker.CheckForConfigure(length, p.All, new[] { auto }, null));

            p.Set(AttributeTag.Packet_AutoPayloadLength, false);
            Assert.True(p.State(length).Enabled);
            Assert.True(length.StateChecker.CheckForConfigure(length, p.All, new[] { auto }, null));
            // Once auto is off, only a change to auto asks for configure; a change to the packet
            // type does not.
            Assert.False(length.StateChecker.CheckForConfigure(length, p.All, new[] { p[AttributeTag.Packet_Type] }, null));
        }

        [Theory]
        [InlineData("Symmetric", true, false)]
        [InlineData("In-band", false, true)]
        public void AcpOffsetChannelMode_EnablesTheNumberOfOffsetsWhenSymmetric_AndShowsStatusAndMarginsWhenInBand(string modeName, bool offsetsEnabled, bool inBandResultsVisible)
        {
            var p = new Plugin();
            var mode = (IEnumAttribute<long>)p[AttributeTag.ACP_OffsetChannelMode];
            // The key is looked up by display text, so the test fails if no choice has exactly
            // that name.
            mode.CurrentValue = mode.ValueMap.Single(choice => choice.Value == modeName).Key;

            Assert.Equal(offsetsEnabled, p.State(p[AttributeTag.ACP_NumberofOffsets]).Enabled);
            Assert.Equal(inBandResultsVisible, p.Visible(AttributeTag.ACP_Results_MeasurementStatus));
            // Instance 0 of the ACP offsets collection shows whether per-offset margins follow the
            // same in-band rule as the measurement status.
            var offset = p.Collections["Adjacent Channel Power"].Single().Instances[0].Attributes;
            Assert.Equal(inBandResultsVisible, p.State(offset.GetAttributeFromTag(AttributeTag.ACP_Results_LowerOffset_Margin.ToString())).Visible);
        }
    }
}
