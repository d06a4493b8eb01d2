/*
 * Drives the topology panel through a host in first-topology mode: each test picks values in combo
 * boxes by control name, then checks the items, selections, information label and OK state that
 * follow. The tests cover how the firmware, reference, voltage, power, slot and encoder choices
 * narrow one another. One case instead runs on a small catalogue that Catalogue writes to a
 * temporary data folder, built from entries of the shipped catalogue.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;
using static GUIDeviceLibrary.TopologyPanel.TopologyControl;

namespace ATV71TopologyPanel.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// This is catalogue order, not sorted: V2.7 follows V6.5, and "All.." comes first.
        /// </summary>
        private static readonly string[] AllFirmwares = { "All..", "V6.1IEXX", "V6.5IEXX", "V2.7IEXX", "V5.7IEXX", "V1.3IEXX.S383", "V2.4IEXX.S383" };

        [Fact]
        public void ChoosingAFirmwareNarrowsTheReferencesAndAllBringsEveryFirmwareBack()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology))
            {
                Label information = host.Get<Label>("labelInformation");
                host.Choose("comboBoxVersion", "V2.7IEXX");
                // V2.7 holds two references, so voltage narrows to their two voltages; power
                // narrows to one value because both are 0.75 kW.
                Assert.Equal(new[] { "All..", "DRV-M075-230", "DRV-T075-400" }, host.Items("comboBoxReference"));
                Assert.Equal(new[] { "All..", "230V", "400V" }, host.Items("cmbVoltage"));
                Assert.Equal(new[] { "All..", "0.75kW" }, host.Items("cmbPower"));
                Assert.True(information.Visible);
                Assert.Equal("The selected firmware version does not support CANopen communication.", information.Text);

                host.Choose("comboBoxVersion", "V5.7IEXX");
                Assert.Equal(new[] { "All..", "DRV-T150-400", "DRV-T220-400" }, host.Items("comboBoxReference"));
                Assert.True(information.Visible);
                Assert.Equal("This firmware version is for drives of the Fusion range only.", information.Text);

                host.Choose("comboBoxVersion", "V6.5IEXX");
                // A firmware with no notice hides the label rather than leaving the previous text.
                Assert.False(information.Visible);

                host.Choose("comboBoxVersion", "All..");
                Assert.Equal(AllFirmwares, host.Items("comboBoxVersion"));
                // "All.." restores the full firmware list but selects the first real firmware, not
                // "All..".
                Assert.Equal("V6.1IEXX", host.Selected("comboBoxVersion"));
                // Seven items means "All.." plus six references, with no reference chosen.
                Assert.Equal(7, host.Items("comboBoxReference").Count);
                Assert.Equal("All..", host.Selected("comboBoxReference"));
            }

            // A firmware whose name begins a name in an earlier combined entry keeps its own
            // references.
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology, Catalogue(
                new[] { "V3.3IEXX.AFE|V3.6IEXX.Size5A", "DRV-T220-400" }, new[] { "V3.3IEXX", "DRV-T075-400", "DRV-T150-400" })))
            {
                host.Choose("comboBoxVersion", "V3.3IEXX");
                // DRV-T220-400, the one reference of the combined entry, must not appear.
                Assert.Equal(new[] { "All..", "DRV-T075-400", "DRV-T150-400" }, host.Items("comboBoxReference"));
            }
        }

        [Fact]
        public void TheSlotsAndTheEncoderFollowTheFirmware()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology))
            {
                // Communication boards come out in alphabetical order (EtherCAT before Ethernet),
                // although the model lists Ethernet first. There is no "empty", and Water
                // Solution, Multi Pump and Crane do not appear.
                Assert.Equal(new[] { "None", "EtherCAT", "Ethernet", "Ethernet/IP", "EthernetRSTP", "Profibus DP", "Profinet", "ATV IMC", "ATV IMC(G)", "Controller Inside", "IO basic", "IO extended" }, host.Items("comboBoxSlot1"));
                // Resolver is not in the model's encoder list; below, only the S383 firmwares show
                // it.
                Assert.DoesNotContain("Resolver", host.Items("comboBoxEncoderSlot"));

                host.Choose("comboBoxVersion", "V2.7IEXX");
                // V2.7 drops EtherCAT, EthernetRSTP and Profinet from the slot.
                Assert.Equal(new[] { "None", "Ethernet", "Ethernet/IP", "Profibus DP", "ATV IMC", "ATV IMC(G)", "Controller Inside", "IO basic", "IO extended" }, host.Items("comboBoxSlot1"));

                host.Choose("comboBoxVersion", "V1.3IEXX.S383");
                Assert.DoesNotContain("Ethernet/IP", host.Items("comboBoxSlot1"));
                Assert.Contains("Ethernet", host.Items("comboBoxSlot1"));
                Assert.Equal(new[] { "None", "Encoder RS422", "Encoder open collector", "Encoder push-pull", "Resolver" }, host.Items("comboBoxEncoderSlot"));

                host.Choose("comboBoxVersion", "V2.4IEXX.S383");
                // V2.4IEXX.S383 adds Universal on top of the V1.3 encoders.
                Assert.Equal(new[] { "None", "Encoder RS422", "Encoder open collector", "Encoder push-pull", "Resolver", "Universal" }, host.Items("comboBoxEncoderSlot"));

                host.Choose("comboBoxEncoderSlot", "Universal");
                host.Choose("comboBoxVersion", "V6.5IEXX");
                Assert.Equal(new[] { "None", "Encoder RS422", "Encoder open collector", "Encoder push-pull" }, host.Items("comboBoxEncoderSlot"));
                // The chosen encoder falls outside V6.5's list, so the selection falls back to
                // "None".
                Assert.Equal("None", host.Selected("comboBoxEncoderSlot"));
                Assert.Contains("Ethernet/IP", host.Items("comboBoxSlot1"));
                Assert.Contains("EtherCAT", host.Items("comboBoxSlot1"));
            }
        }

        [Fact]
        public void ChoosingAReferenceSelectsItsVoltageAndPowerAndNarrowsTheFirmwares()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology))
            {
                // A reference fixes a single voltage and power, which are then selected. The
                // firmware list is left whole because the firmwares are not narrowed yet.
                host.Choose("comboBoxReference", "DRV-M150-230");
                Assert.Equal(new[] { "All..", "230V" }, host.Items("cmbVoltage"));
                Assert.Equal("230V", host.Selected("cmbVoltage"));
                Assert.Equal(new[] { "All..", "1.5kW" }, host.Items("cmbPower"));
                Assert.Equal("1.5kW", host.Selected("cmbPower"));
                Assert.Equal(AllFirmwares, host.Items("comboBoxVersion"));

                // V1.3 also holds this reference, so the reference list stays; then a reference
                // that V1.3 lacks narrows the firmwares to those that hold it.
                host.Choose("comboBoxVersion", "V1.3IEXX.S383");
                Assert.Equal("DRV-M150-230", host.Selected("comboBoxReference"));
                host.Choose("comboBoxReference", "DRV-T220-400");
                Assert.Equal(new[] { "All..", "V6.1IEXX", "V6.5IEXX", "V5.7IEXX" }, host.Items("comboBoxVersion"));
                // The narrowed list no longer holds V1.3, so the firmware selection resets to
                // "All..".
                Assert.Equal("All..", host.Selected("comboBoxVersion"));
                Assert.Equal("400V", host.Selected("cmbVoltage"));
                Assert.Equal("2.2kW", host.Selected("cmbPower"));

                host.Choose("comboBoxReference", "DRV-T075-400");
                Assert.Equal(new[] { "All..", "V6.1IEXX", "V6.5IEXX", "V2.7IEXX" }, host.Items("comboBoxVersion"));
            }
        }

        [Fact]
        public void ChoosingAVoltageAndAPowerNarrowsTheReferencesToOne()
        {
            using (PanelHost host = new PanelHost(TopologyEditionMode.FirstTopology))
            {
                host.Choose("cmbVoltage", "400V");
                // Only the three 400 V references remain, and none is selected yet.
                Assert.Equal(new[] { "All..", "DRV-T075-400", "DRV-T150-400", "DRV-T220-400" }, host.Items("comboBoxReference"));
                Assert.Equal("All..", host.Selected("comboBoxReference"));
                Assert.Equal(new[] { "All..", "0.75kW", "1.5kW", "2.2kW" }, host.Items("cmbPower"));
                // OK stays disabled while no reference is chosen.
                Assert.False(host.OkEnabled);

                host.Choose("cmbPower", "2.2kW");
                Assert.Equal(new[] { "All..", "DRV-T220-400" }, host.Items("comboBoxReference"));
                // A single remaining reference is selected automatically, and it in turn narrows
                // the voltage list and picks a firmware.
                Assert.Equal("DRV-T220-400", host.Selected("comboBoxReference"));
                Assert.Equal(new[] { "All..", "400V" }, host.Items("cmbVoltage"));
                Assert.Equal("400V", host.Selected("cmbVoltage"));
                Assert.Equal("V6.1IEXX", host.Selected("comboBoxVersion"));
                Assert.True(host.OkEnabled);

                host.Choose("cmbVoltage", "All..");
                Assert.Equal(7, host.Items("comboBoxReference").Count);
                // Going back to all voltages also clears the power, so the reference is unchosen
                // again and OK turns off.
                Assert.Equal("All..", host.Selected("cmbPower"));
                Assert.False(host.OkEnabled);
            }
        }

        /// <summary>
        /// A data folder whose catalogue holds, for each given firmware entry, its version text
        /// then its references, taken from the shipped catalogue.
        /// </summary>
        private static DirectoryInfo Catalogue(params string[][] firmwares)
        {
            ReferenceFilterUtility shipped = new ReferenceFilterUtility();
            // Reads the catalogue shipped beside the panel assembly under data/TopologyFiles.
            shipped.LoadReferenceDependancies(Path.Combine(Example.SampleDeviceModel.PanelFolder, "data", "TopologyFiles", "ReferenceFilterConfiguration"));
            FirmwareReferenceInfoCollection catalogue = new FirmwareReferenceInfoCollection { DefaultSelectedFirmWare = "V3.3IEXX" };
            // Element 0 of each array is the version text and the rest are reference names.
            // References are copied from the shipped catalogue's first firmware entry; a name
            // missing there is silently dropped.
            foreach (string[] firmware in firmwares)
                catalogue.FirmWareReferenceInfoCollObj.Add(new FirmWareReferenceInfo
                {
                    FirmWareVersion = firmware[0],
                    ReferenceInfoCollection = shipped.FirmWareReferenceInfoMapping.FirmWareReferenceInfoCollObj[0].ReferenceInfoCollection.Where(reference => firmware.Contains(reference.Reference)).ToList()
                });
            // The fresh GUID folder keeps each call apart; the layout is
            // <temp>/<guid>/data/TopologyFiles.
            DirectoryInfo folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "data", "TopologyFiles"));
            using (FileStream stream = File.Create(Path.Combine(folder.FullName, "ReferenceFilterConfiguration")))
                new BinaryFormatter().Serialize(stream, catalogue);
            // Goes two levels up to the GUID folder, which holds "data" the way a panel data
            // folder does.
            return folder.Parent.Parent;
        }
    }
}
