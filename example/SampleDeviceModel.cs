/*
 * Builds the sample host: a kernel holding a topology brick, an environment brick and a functions
 * brick, and a form that holds the panel. ModifyTopology fills the drive, slot and encoder
 * attributes with a sample device; FirstTopology leaves them as empty strings. Command-line
 * settings replace environment values, matched by the end of the attribute's path. The kernel must
 * exist before CreateHostForm, because the panel reads it in BuildLayout.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using DD.FM.Architecture;
using ParametersManager.Architecture;
using static GUIDeviceLibrary.TopologyPanel.TopologyControl;

namespace Example
{
    /// <summary>
    /// The host's part: a kernel holding a sample device model, and the panel joined to it.
    /// </summary>
    public static class SampleDeviceModel
    {
        public const string TopologyBrickId = "ATV71#SystemDeviceModule#SystemDeviceModule.CD.ParameterModel";
        /// <summary>
        /// The stub panel looks up its OK state under the kernel's domain id ("ATV71") followed by
        /// "#SystemDeviceModule#SystemDeviceModule.CD.ExtraData.ParameterModel". This id and the
        /// domain id given to the kernel must therefore stay in step, or the OK button is never
        /// enabled.
        /// </summary>
        public const string EnvironmentBrickId = "ATV71#SystemDeviceModule#SystemDeviceModule.CD.ExtraData.ParameterModel";
        public const string FunctionsBrickId = "ATV71#FunctionModule#FunctionModule.DD.UserFunctions";

        /// <summary>
        /// Each prefix ends mid-name, so Drive + "Version" gives the attribute "ATB#Drive_Version".
        /// </summary>
        private const string Drive = "MDL#Topology|CFG#Drive_Temp|PRM#Drive_Identification|ATB#Drive_";
        private const string Slot1 = "MDL#Topology|CFG#RsxOB1_Temp|PRM#RsxOB1_Identification|ATB#RsxOB1_";
        private const string Slot2 = "MDL#Topology|CFG#RsxOB2_Temp|PRM#RsxOB2_Identification|ATB#RsxOB2_";
        private const string Encoder = "MDL#Topology|CFG#RsxEB_Temp|PRM#RsxEB_Identification|ATB#RsxEB_";
        /// <summary>
        /// Appended to an attribute path, this gives the attribute that holds that attribute's
        /// allowed values.
        /// </summary>
        private const string Supported = "|PPT#SupportedValues";

        public static Kernel CreateKernel(TopologyEditionMode mode, string dataFolder, IEnumerable<string> settings)
        {
            Kernel kernel = new Kernel("ATV71", dataFolder);
            bool modify = mode == TopologyEditionMode.ModifyTopology;

            ParametersManagerBrick topology = new ParametersManagerBrick();
            topology.Add(Drive + "Version", modify ? "V6.5IEXX" : "");
            topology.Add(Drive + "Product Version", modify ? "V6.5IEXX" : "");
            // Nine reference attributes, from "ATB#Drive_Reference" to "ATB#Drive_Reference_RSX".
            // In modify mode only the "_RSX" one gets "DRV-T150-400"; the others stay empty in
            // both modes.
            foreach (string variant in new[] { "", "_VHP", "_WaterC", "_S383", "_S383_V67", "_Size5A", "_AFE", "_Fusion", "_RSX" })
                topology.Add(Drive + "Reference" + variant, modify && variant == "_RSX" ? "DRV-T150-400" : "");
            topology.Add(Drive + "DisplayedReference", modify ? "DRV-T150-400" : "");
            topology.Add(Drive + "Voltage", modify ? "400V" : "");
            topology.Add(Drive + "Power", modify ? "1.5kW" : "");

            // List puts "empty" first, so notClassified is ["empty", "None"].
            List<string> notClassified = List("None");
            List<string> communication = List("Ethernet", "Ethernet/IP", "EthernetRSTP", "EtherCAT", "Profinet", "Profibus DP");
            List<string> applicative = List("ATV IMC", "ATV IMC(G)", "Controller Inside", "Water Solution", "Multi Pump", "Crane");
            // The list of all boards starts as ["empty", "None"]. Each group is then appended
            // without its own leading "empty", via GetRange(1, Count - 1). The result holds one
            // "empty", then None, the six communication boards, the six applicative boards, IO
            // basic and IO extended.
            List<string> boards = new List<string>(notClassified);
            foreach (List<string> group in new[] { communication, applicative, List("IO basic"), List("IO extended") })
                boards.AddRange(group.GetRange(1, group.Count - 1));
            topology.Add(Slot1 + "Name", modify ? "Profinet" : "");
            topology.Add(Slot1 + "Name" + Supported, boards);
            topology.Add(Slot1 + "Not Classified Board" + Supported, notClassified);
            topology.Add(Slot1 + "Communication Board" + Supported, communication);
            topology.Add(Slot1 + "Applicative Board" + Supported, applicative);
            topology.Add(Slot1 + "Basic I/O Board" + Supported, List("IO basic"));
            topology.Add(Slot1 + "Extended I/O Board" + Supported, List("IO extended"));
            topology.Add(Slot2 + "Name", modify ? "IO basic" : "");
            topology.Add(Encoder + "Name", modify ? "Encoder RS422" : "");
            topology.Add(Encoder + "Name" + Supported, List("None", "Encoder RS422", "Encoder open collector", "Encoder push-pull"));
            topology.Add(Encoder + "Not Classified Board" + Supported, List("None"));

            ParametersManagerBrick environment = new ParametersManagerBrick();
            environment.Add("MDL#Environment|CFG#States|CFG#ApplicativeStates|ATB#CurrentCommProtocol", "");
            environment.Add("MDL#Environment|CFG#Communication|PRM#ActiveProtocol|ATB#ActiveProtocolId", "");
            // This is a bool, and the stub panel enables OK only when the value equals true. A
            // "value=true" setting would store the string "true" here instead.
            environment.Add("MDL#Environment|CFG#ApplicativeStates|PRM#Topology_OK_Button_State|ATB#value", false);
            environment.Add("MDL#Environment|CFG#ProjectInformation|PRM#UserInformation|ATB#UserLevel", "expert");
            environment.Add("MDL#Environment|CFG#ProjectInformation|ATB#DeviceName", modify ? "Pump station 3" : "");
            environment.Add("MDL#Environment|CFG#ProjectInformation|ATB#DtmTag", "Drive of the north conveyor line");
            // Unlike Topology_OK_Button_State, this flag is kept as a string.
            environment.Add("MDL#Environment|CFG#States|CFG#ApplicativeStates|ATB#ProcessParameterModified", "false");
            environment.Add("MDL#Environment|CFG#States|CFG#ApplicativeStates|ATB#ControlParameters", modify
                ? "<ControlParameters><Group id=\"EthernetParameters\"><Parameter id=\"IPAddress\" lockedForChanges=\"false\"/><Parameter id=\"DeviceName\" lockedForChanges=\"true\"/></Group></ControlParameters>"
                : "");

            // Settings are applied before any panel links to the bricks. Add puts a new attribute
            // object in place of the old one, so a handler on the old one would no longer hear
            // changes.
            foreach (string setting in settings)
            {
                // The count of 2 keeps later '=' signs in the value: "DeviceName=a=b" sets
                // DeviceName to "a=b".
                string[] nameValue = setting.Split(new[] { '=' }, 2);
                // Add on a path that already exists does not grow Paths, so the loop can change
                // values while it enumerates. A name that ends no path sets nothing; one that ends
                // several paths sets them all.
                foreach (string path in environment.Paths)
                    if (path.EndsWith("ATB#" + nameValue[0]))
                        environment.Add(path, nameValue[1]);
            }

            FunctionsManagerBrick functions = new FunctionsManagerBrick();
            // The factory is called for each display, so each display gets a fresh dialog
            // instance.
            functions.RegisterDialogBox("PartialFactorySettingSafetyWarning", () => new ATV71TopologyPanel.PartialFactorySettingSafetyWarning());

            // These are the ids that the panel and Program look bricks up by; registering an id
            // again replaces the earlier brick.
            kernel.ElementsProvider.Register(TopologyBrickId, topology);
            kernel.ElementsProvider.Register(EnvironmentBrickId, environment);
            kernel.ElementsProvider.Register(FunctionsBrickId, functions);
            return kernel;
        }

        /// <summary>
        /// Creates the panel as the host does, in the host's form: kernel and edition mode set,
        /// then BuildLayout; DestroyLayout when the form closes.
        /// </summary>
        public static Form CreateHostForm(IKernel kernel, TopologyEditionMode mode)
        {
            ATV71TopologyPanel.ATV71TopologyPanel panel = new ATV71TopologyPanel.ATV71TopologyPanel();
            Form form = new Form();
            form.Text = "Topology";
            // The form takes the panel's own default size.
            form.ClientSize = panel.Size;
            form.Controls.Add(panel);
            // Kernel and mode must be set before BuildLayout, which creates the linker from the
            // kernel and reads its DomainId to find the OK state.
            panel.kernel = kernel;
            panel.EditionMode = mode;
            panel.BuildLayout(string.Empty);
            // DestroyLayout detaches the panel's handler from the OK-state attribute, which
            // outlives the form inside the kernel.
            form.FormClosed += delegate { panel.DestroyLayout(); };
            return form;
        }

        public static string PanelFolder
        {
            // The panel's data ("data" or "data.zip") is looked for beside the panel's assembly,
            // so this folder is also the kernel's data folder.
            get { return Path.GetDirectoryName(typeof(ATV71TopologyPanel.ATV71TopologyPanel).Assembly.Location); }
        }

        private static List<string> List(params string[] values)
        {
            // Every list made here therefore begins with "empty", ahead of the given values.
            List<string> list = new List<string> { "empty" };
            list.AddRange(values);
            return list;
        }
    }
}
