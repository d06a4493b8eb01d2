/*
 * Checks that the panel writes the user's choices into the model and reads them back. Each test
 * drives the combos through PanelHost.Choose, which sets the item and raises the commit event as a
 * click does. Results are read either from the controls or from model attributes through their
 * element paths. The first test opens a second panel on the same kernel, and the second answers
 * confirmation dialogs through AnswerDialogs so that no user is needed.
 */
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using ParametersManager.Valorizations;
using Xunit;
using static GUIDeviceLibrary.TopologyPanel.TopologyControl;

namespace ATV71TopologyPanel.Tests
{
    public class ModelWriteTests
    {
        /// <summary>
        /// Path of the device name attribute under the environment brick prefix; the first test
        /// compares it with the text typed into the device name box.
        /// </summary>
        private const string DeviceName = PanelHost.Environment + "CFG#ProjectInformation|ATB#DeviceName";

        /// <summary>
        /// Each row pairs a firmware with the suffix of the reference attribute it is expected to
        /// be stored under: V6.5IEXX goes to Reference_RSX, and V2.7IEXX goes to the plain
        /// Reference attribute.
        /// </summary>
        [Theory]
        [InlineData("V6.5IEXX", "DRV-T220-400", "_RSX")]
        [InlineData("V5.7IEXX", "DRV-T220-400", "_Fusion")]
        [InlineData("V1.3IEXX.S383", "DRV-M150-230", "_S383")]
        [InlineData("V2.7IEXX", "DRV-T075-400", "")]
        public void OkWritesTheChoicesAndTheyOpenAgainInModify(string firmware, string reference, string referenceAttribute)
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology))
            {
                host.Choose("comboBoxVersion", firmware);
                host.Choose("comboBoxReference", reference);
                host.Choose("comboBoxSlot1", "Ethernet");
                host.Choose("comboBoxSlot2", "IO extended");
                host.Get<TextBox>("textBoxDeviceName").Text = "Conveyor drive 12";
                host.Get<Button>("psButtonOK").PerformClick();

                Assert.Equal(DialogResult.OK, host.Form.DialogResult);
                Assert.Equal(firmware, host.Model(PanelHost.Drive + "Version"));
                Assert.Equal(firmware, host.Model(PanelHost.Drive + "Product Version"));
                Assert.Equal(reference, host.Model(PanelHost.Drive + "DisplayedReference"));
                Assert.Equal(reference, host.Model(PanelHost.Drive + "Reference" + referenceAttribute));
                // The expected voltage follows the end of the reference: DRV-T220-400 gives 400V
                // and DRV-M150-230 gives 230V.
                Assert.Equal(reference.EndsWith("400") ? "400V" : "230V", host.Model(PanelHost.Drive + "Voltage"));
                Assert.Equal("IO extended", host.Model(Example.SampleDeviceModel.TopologyBrickId + "|MDL#Topology|CFG#RsxOB2_Temp|PRM#RsxOB2_Identification|ATB#RsxOB2_Name"));
                Assert.Equal("Conveyor drive 12", host.Model(DeviceName));

                // Reusing host.Kernel makes the second panel open on what OK stored, so each
                // assertion below checks a round trip.
                using (PanelHost again = new PanelHost(host.Kernel, TopologyEditionMode.ModifyTopology))
                {
                    Assert.Equal(firmware, again.Selected("comboBoxVersion"));
                    Assert.Equal(reference, again.Selected("comboBoxReference"));
                    Assert.Equal("Ethernet", again.Selected("comboBoxSlot1"));
                    Assert.Equal("IO extended", again.Selected("comboBoxSlot2"));
                    Assert.Equal("Conveyor drive 12", again.Get<TextBox>("textBoxDeviceName").Text);
                }
            }
        }

        [Fact]
        public void AChangeInModifyAsksOnceAndCancelPutsTheOldValueBack()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.ModifyTopology))
            {
                // The list fills while Choose runs, because the timer clicks btnCancel and records
                // the dialog's confirmationLabel text; the assertions right after Choose depend on
                // that.
                var cancelled = host.AnswerDialogs("btnCancel");
                host.Choose("comboBoxReference", "DRV-T220-400");
                Assert.Equal(new[] { "Part of the drive's settings go back to their factory values.\r\n\r\nChange the topology?" }, cancelled);
                Assert.Equal("DRV-T150-400", host.Selected("comboBoxReference"));
                Assert.Equal("1.5kW", host.Selected("cmbPower"));
                Assert.False(host.OkEnabled);

                host.Choose("comboBoxSlot2", "IO extended");
                // After a cancel, a new change asks again, so the list holds two texts.
                Assert.Equal(2, cancelled.Count);
                Assert.Equal("IO basic", host.Selected("comboBoxSlot2"));

                // AnswerDialogs disposes the cancelling timer first, so from here on dialogs are
                // accepted and the cancelled list stops growing.
                var accepted = host.AnswerDialogs("btnOk");
                host.Choose("comboBoxReference", "DRV-T220-400");
                Assert.Single(accepted);
                Assert.Equal("DRV-T220-400", host.Selected("comboBoxReference"));
                Assert.Equal("2.2kW", host.Selected("cmbPower"));
                Assert.True(host.OkEnabled);

                // Once a change has been accepted, later changes raise no dialog, so the accepted
                // list keeps one text.
                host.Choose("comboBoxEncoderSlot", "None");
                host.Choose("cmbPower", "2.2kW");
                Assert.Single(accepted);
            }

            // A stored reference that the catalogue lacks leaves the firmware open to a change.
            IKernel kernel = Example.SampleDeviceModel.CreateKernel(TopologyEditionMode.ModifyTopology, Example.SampleDeviceModel.PanelFolder, new string[0]);
            // Reference_RSX is the attribute the first test pairs with V6.5IEXX, which is the
            // version the panel then opens on.
            ElementPath.GetAttribute(PanelHost.Drive + "Reference_RSX", kernel).ChangeFrom(null, "DRV-T900-400");
            using (PanelHost host = new PanelHost(kernel, TopologyEditionMode.ModifyTopology))
            {
                var cancelled = host.AnswerDialogs("btnCancel");
                host.Choose("comboBoxVersion", "V2.7IEXX");
                Assert.Single(cancelled);
                Assert.Equal("V6.5IEXX", host.Selected("comboBoxVersion"));
            }
        }

        [Fact]
        public void EditingTheDeviceNameInModifyEnablesOk()
        {
            // With an empty ControlParameters setting, the device name box is enabled in modify
            // mode; the default opening keeps it disabled.
            using (PanelHost host = new PanelHost(TopologyEditionMode.ModifyTopology, "ControlParameters="))
            {
                TextBox deviceName = host.Get<TextBox>("textBoxDeviceName");
                Assert.True(deviceName.Enabled);
                // A mouse down on an unchanged name leaves OK disabled, and the same event enables
                // it only once the text differs.
                host.Raise(deviceName, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.False(host.OkEnabled);

                deviceName.Text = "Pump station 4";
                host.Raise(deviceName, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.True(host.OkEnabled);
            }
            using (PanelHost host = new PanelHost(TopologyEditionMode.ModifyTopology, "ControlParameters="))
            {
                // A key press alone enables OK, even though the text stays as stored.
                host.Raise(host.Get<TextBox>("textBoxDeviceName"), "OnKeyPress", new KeyPressEventArgs('x'));
                Assert.True(host.OkEnabled);
            }
        }
    }
}
