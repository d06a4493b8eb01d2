/*
 * Checks what the panel shows when it opens and how it reads its data folder. Each PanelHost
 * builds a kernel from the sample model with the given settings and folder, then shows the host
 * form and pumps pending events, so the controls are filled before the first assertion. Console
 * output is captured with PanelHost.ConsoleOutput, which swaps Console.Out for the action and
 * restores it even when the action throws. Tests that need their own data get an empty folder
 * under the temp path from NewFolder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;
using static GUIDeviceLibrary.TopologyPanel.TopologyControl;

namespace ATV71TopologyPanel.Tests
{
    public class OpeningTests
    {
        /// <summary>
        /// The exact colours the notifiers draw. PanelHost.Notifier reads the top-left pixel of the
        /// picture box image, so any other shade fails the comparison.
        /// </summary>
        private static readonly Color Red = Color.FromArgb(0xd0, 0, 0);
        private static readonly Color Green = Color.FromArgb(0, 0xa0, 0);

        [Fact]
        public void FirstTopologyOpensWithTheCatalogueAndTheModel()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology))
            {
                // The first firmware after All.. is preselected, while the reference stays on
                // All.. until one is picked.
                Assert.Equal(new[] { "All..", "V6.1IEXX", "V6.5IEXX", "V2.7IEXX", "V5.7IEXX", "V1.3IEXX.S383", "V2.4IEXX.S383" }, host.Items("comboBoxVersion"));
                Assert.Equal("V6.1IEXX", host.Selected("comboBoxVersion"));
                Assert.Equal(7, host.Items("comboBoxReference").Count);
                Assert.Equal("All..", host.Selected("comboBoxReference"));
                Assert.Equal(new[] { "All..", "230V", "400V" }, host.Items("cmbVoltage"));
                Assert.Equal(new[] { "All..", "0.75kW", "1.5kW", "2.2kW" }, host.Items("cmbPower"));
                Assert.Equal("None", host.Selected("comboBoxSlot1"));
                Assert.Equal("None", host.Selected("comboBoxSlot2"));
                Assert.Equal(new[] { "None", "Encoder RS422", "Encoder open collector", "Encoder push-pull" }, host.Items("comboBoxEncoderSlot"));
                Assert.Equal("None", host.Selected("comboBoxEncoderSlot"));
                Assert.Equal("Drive of the nor", host.Get<TextBox>("textBoxDeviceName").Text);
                // Only the firmware notifier starts green. Reference, voltage and power are red,
                // and OK stays disabled until a reference is chosen, which turns the reference
                // notifier green.
                Assert.Equal(Green, host.Notifier("picBoxFirmwareVersion"));
                Assert.Equal(Red, host.Notifier("picBoxReferenceNotifier"));
                Assert.Equal(Red, host.Notifier("picBoxVoltageNotifier"));
                Assert.Equal(Red, host.Notifier("picBoxPowerNotifier"));
                Assert.False(host.OkEnabled);

                host.Choose("comboBoxReference", "DRV-T150-400");
                Assert.Equal(Green, host.Notifier("picBoxReferenceNotifier"));
                Assert.True(host.OkEnabled);
            }
        }

        [Fact]
        public void ModifyTopologyOpensOnTheStoredChoices()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.ModifyTopology))
            {
                Assert.Equal("V6.5IEXX", host.Selected("comboBoxVersion"));
                Assert.Equal("DRV-T150-400", host.Selected("comboBoxReference"));
                Assert.Equal("400V", host.Selected("cmbVoltage"));
                Assert.Equal("1.5kW", host.Selected("cmbPower"));
                Assert.Equal("Profinet", host.Selected("comboBoxSlot1"));
                Assert.Equal("IO basic", host.Selected("comboBoxSlot2"));
                Assert.Equal("Encoder RS422", host.Selected("comboBoxEncoderSlot"));
                TextBox deviceName = host.Get<TextBox>("textBoxDeviceName");
                Assert.Equal("Pump station 3", deviceName.Text);
                // In modify mode without extra settings, the device name box is disabled and OK
                // stays off until something changes.
                Assert.False(deviceName.Enabled);
                Assert.False(host.OkEnabled);
            }
        }

        [Fact]
        public void AnObserverCannotChangeTheDrive()
        {
            // Only the lowercase value observer disables the drive group; the capitalised Observer
            // below leaves it enabled, so the match is case-sensitive.
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology, "UserLevel=observer"))
            {
                Assert.False(host.Get<GroupBox>("groupBoxDrive").Enabled);
            }
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology, "UserLevel=Observer"))
            {
                Assert.True(host.Get<GroupBox>("groupBoxDrive").Enabled);
            }
        }

        [Fact]
        public void AMissingCatalogueIsReportedAndThePanelStillOpens()
        {
            string folder = NewFolder();
            // The panel is opened inside ConsoleOutput so that the message it prints for the empty
            // folder is captured.
            string output = PanelHost.ConsoleOutput(delegate
            {
                using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology, new DirectoryInfo(folder)))
                {
                    // Without a catalogue, the form still shows and the slot falls back to None.
                    Assert.True(host.Form.Visible);
                    Assert.Equal("None", host.Selected("comboBoxSlot1"));
                }
            });
            Assert.Contains("NOT_SAVED: The reference configuration file is missing", output);
        }

        [Fact]
        public void HelpAsksForThePanelsTopic()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology))
            {
                string output = PanelHost.ConsoleOutput(() => host.Get<Button>("psButtonHelp").PerformClick());
                Assert.Equal("Help: HHID=DTMHelp::IDH_EDIT_TOPOLOGY;", output.Trim());
            }
        }

        [Fact]
        public void ACatalogueWithAForeignTypeIsRefused()
        {
            // This file is serialized with BinaryFormatter but holds a plain string dictionary.
            // Loading it must return false and leave the mapping null, while the sample catalogue
            // still loads.
            string file = Path.Combine(NewFolder(), "catalogue");
            using (FileStream stream = File.Create(file))
                new BinaryFormatter().Serialize(stream, new Dictionary<string, string> { { "V6.1IEXX", "DRV-T150-400" } });

            ReferenceFilterUtility utility = new ReferenceFilterUtility();
            Assert.False(utility.LoadReferenceDependancies(file));
            Assert.Null(utility.FirmWareReferenceInfoMapping);
            Assert.True(utility.LoadReferenceDependancies(Path.Combine(Example.SampleDeviceModel.PanelFolder, "data", "TopologyFiles", "ReferenceFilterConfiguration")));
        }

        [Fact]
        public void AZippedDataFolderIsReadFromATemporaryFileThatIsDeletedOnClose()
        {
            string folder = NewFolder();
            // The folder holds only data.zip, with the catalogue under TopologyFiles, so the panel
            // can find the catalogue only inside the archive.
            using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "data.zip"), ZipArchiveMode.Create))
                zip.CreateEntryFromFile(Path.Combine(Example.SampleDeviceModel.PanelFolder, "data", "TopologyFiles", "ReferenceFilterConfiguration"), "TopologyFiles/ReferenceFilterConfiguration");
            // The count is reliable only because PanelHost's assembly attribute turns off parallel
            // test runs. The panel must add exactly one temp file while open and remove it on
            // Dispose.
            int tempFiles = Directory.GetFiles(Path.GetTempPath()).Length;

            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology, new DirectoryInfo(folder)))
            {
                Assert.Equal("V6.1IEXX", host.Selected("comboBoxVersion"));
                Assert.Equal(tempFiles + 1, Directory.GetFiles(Path.GetTempPath()).Length);
            }
            Assert.Equal(tempFiles, Directory.GetFiles(Path.GetTempPath()).Length);
        }

        private static string NewFolder()
        {
            // A GUID name gives each caller its own new, empty folder.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
