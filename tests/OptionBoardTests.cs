/*
 * Checks the option board slots: which boards each combo offers, how a choice reaches the model,
 * how model changes reach the open panel, and how the communication protocol setting gates OK. The
 * name constants are the model attributes the three slot combos write. ProcessParameterModified is
 * the environment flag that a later slot change sets.
 */
using System.Collections.Generic;
using ParametersManager.Valorizations;
using Xunit;
using static GUIDeviceLibrary.TopologyPanel.TopologyControl;

namespace ATV71TopologyPanel.Tests
{
    public class OptionBoardTests
    {
        private const string Slot1Name = Example.SampleDeviceModel.TopologyBrickId + "|MDL#Topology|CFG#RsxOB1_Temp|PRM#RsxOB1_Identification|ATB#RsxOB1_Name";
        private const string Slot2Name = Example.SampleDeviceModel.TopologyBrickId + "|MDL#Topology|CFG#RsxOB2_Temp|PRM#RsxOB2_Identification|ATB#RsxOB2_Name";
        private const string EncoderName = Example.SampleDeviceModel.TopologyBrickId + "|MDL#Topology|CFG#RsxEB_Temp|PRM#RsxEB_Identification|ATB#RsxEB_Name";
        private const string ProcessParameterModified = PanelHost.Environment + "CFG#States|CFG#ApplicativeStates|ATB#ProcessParameterModified";

        [Fact]
        public void TheSlotsOfferBoardsByGroupAndWriteTheChoiceToTheModel()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology))
            {
                // Slot 2 offers only None until slot 1 holds a board; picking Profinet fills it.
                Assert.Equal(new[] { "None" }, host.Items("comboBoxSlot2"));

                host.Choose("comboBoxSlot1", "Profinet");
                Assert.Equal(new[] { "None", "ATV IMC", "ATV IMC(G)", "Controller Inside", "IO basic", "IO extended" }, host.Items("comboBoxSlot2"));
                Assert.Equal("Profinet", host.Model(Slot1Name));
                // The first pick leaves ProcessParameterModified false, and replacing Profinet
                // with Ethernet below sets it to true.
                Assert.Equal("false", host.Model(ProcessParameterModified));

                host.Choose("comboBoxSlot2", "ATV IMC");
                Assert.Equal("ATV IMC", host.Model(Slot2Name));
                // With ATV IMC in slot 2, slot 1 no longer offers Controller Inside but still
                // offers IO basic.
                Assert.DoesNotContain("Controller Inside", host.Items("comboBoxSlot1"));
                Assert.Contains("IO basic", host.Items("comboBoxSlot1"));

                host.Choose("comboBoxEncoderSlot", "Encoder push-pull");
                Assert.Equal("Encoder push-pull", host.Model(EncoderName));

                host.Choose("comboBoxSlot1", "Ethernet");
                Assert.Equal("true", host.Model(ProcessParameterModified));
            }
        }

        [Fact]
        public void AChangeTheHostMakesInTheModelReachesTheOpenPanel()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology))
            {
                // The change comes from the test rather than the panel, and the combo follows it
                // without any Choose call.
                ElementPath.GetAttribute(Slot1Name, host.Kernel).ChangeFrom(this, "Profibus DP");
                Assert.Equal("Profibus DP", host.Selected("comboBoxSlot1"));

                // The supported values are set before the value, so Encoder sin/cos is already
                // offered when it is selected. The empty entry does not appear among the combo
                // items.
                ElementPath.GetAttribute(EncoderName + "|PPT#SupportedValues", host.Kernel)
                    .ChangeFrom(this, new List<string> { "empty", "None", "Encoder RS422", "Encoder sin/cos" });
                ElementPath.GetAttribute(EncoderName, host.Kernel).ChangeFrom(this, "Encoder sin/cos");
                Assert.Equal(new[] { "None", "Encoder RS422", "Encoder sin/cos" }, host.Items("comboBoxEncoderSlot"));
                Assert.Equal("Encoder sin/cos", host.Selected("comboBoxEncoderSlot"));
            }
        }

        [Theory]
        [InlineData("CurrentCommProtocol=59629a41-285f-11db-a98b-0800200c9a66")]
        [InlineData("ActiveProtocolId=6cd80f51-019d-4e60-aeac-b10144943b4b")]
        public void AnEthernetProtocolNeedsAnEthernetBoard(string protocol)
        {
            // With either protocol setting, a reference alone is not enough for OK. It needs
            // Ethernet/IP in slot 1 or EtherCAT in slot 2, and IO basic in slot 1 turns it off
            // again.
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology, protocol))
            {
                host.Choose("comboBoxReference", "DRV-T150-400");
                Assert.False(host.OkEnabled);

                host.Choose("comboBoxSlot1", "Ethernet/IP");
                Assert.True(host.OkEnabled);

                host.Choose("comboBoxSlot1", "IO basic");
                Assert.False(host.OkEnabled);

                host.Choose("comboBoxSlot2", "EtherCAT");
                Assert.True(host.OkEnabled);
            }
        }

        [Fact]
        public void AnotherProtocolNeedsNoBoard()
        {
            // With this protocol setting, a reference alone enables OK and no board is needed.
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology, "CurrentCommProtocol=5acf9421-8950-4d76-845d-0dba019a4944"))
            {
                host.Choose("comboBoxReference", "DRV-T150-400");
                Assert.True(host.OkEnabled);
            }
        }
    }
}
