/*
 * Starts the topology panel from the command line and prints the results. It takes the edition
 * mode from the first argument and passes each argument that contains '=' on as a setting. It then
 * runs the host form until it closes, and prints how the form closed and every attribute of the
 * topology and environment bricks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using ParametersManager.Architecture;
using ParametersManager.Valorizations.Attributes;
using static GUIDeviceLibrary.TopologyPanel.TopologyControl;

namespace Example
{
    /// <summary>
    /// Starts the topology panel as its host does. Arguments: "first" (the default) or "modify",
    /// then any NAME=VALUE to set the environment attribute whose path ends in ATB#NAME.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // No arguments, or any first argument other than "modify", gives FirstTopology.
            TopologyEditionMode mode = args.Length > 0 && args[0] == "modify" ? TopologyEditionMode.ModifyTopology : TopologyEditionMode.FirstTopology;
            // The '=' filter keeps "modify" and any other bare word out of the settings, which
            // each need an '=' to split on.
            Kernel kernel = SampleDeviceModel.CreateKernel(mode, SampleDeviceModel.PanelFolder, args.Where(a => a.Contains("=")));

            Application.EnableVisualStyles();
            Form form = SampleDeviceModel.CreateHostForm(kernel, mode);
            Application.Run(form);
            // The panel's OK and Cancel buttons set this to OK or Cancel before they close the
            // form.
            Console.WriteLine("Closed: " + form.DialogResult);
            // The bricks are printed after Run returns, so they show whatever the panel wrote back
            // while it was open.
            Print(kernel, SampleDeviceModel.TopologyBrickId);
            Print(kernel, SampleDeviceModel.EnvironmentBrickId);
        }

        private static void Print(IKernel kernel, string brickId)
        {
            ParametersManagerBrick brick = kernel.ElementsProvider.GetElement<ParametersManagerBrick>(brickId);
            foreach (string path in brick.Paths)
            {
                object value = ((IAttribute)brick.GetElement(path)).AsObject();
                // List values print joined, for example "empty, None"; strings and bools print as
                // they are.
                IList<string> list = value as IList<string>;
                Console.WriteLine(path + " = " + (list != null ? string.Join(", ", list) : value));
            }
        }
    }
}
