using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using Example;
using ParametersManager.Valorizations;
using static GUIDeviceLibrary.TopologyPanel.TopologyControl;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ATV71TopologyPanel.Tests
{
    /// <summary>
    /// Opens the panel on the example's sample model, in the example's host form, and acts on it
    /// as a user does.
    /// </summary>
    public sealed class PanelHost : IDisposable
    {
        public const string Drive = SampleDeviceModel.TopologyBrickId + "|MDL#Topology|CFG#Drive_Temp|PRM#Drive_Identification|ATB#Drive_";
        public const string Environment = SampleDeviceModel.EnvironmentBrickId + "|MDL#Environment|";

        public PanelHost(TopologyEditionMode mode, params string[] settings)
            : this(mode, new DirectoryInfo(SampleDeviceModel.PanelFolder), settings)
        {
        }

        public PanelHost(TopologyEditionMode mode, DirectoryInfo dataFolder, params string[] settings)
            : this(SampleDeviceModel.CreateKernel(mode, dataFolder.FullName, settings), mode)
        {
        }

        /// <summary>Opens the panel again on a model that an earlier panel wrote.</summary>
        public PanelHost(IKernel kernel, TopologyEditionMode mode)
        {
            Kernel = kernel;
            Form = SampleDeviceModel.CreateHostForm(Kernel, mode);
            Form.Show();
            Application.DoEvents();
        }

        public IKernel Kernel { get; private set; }
        public Form Form { get; private set; }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        private ComboBox Combo(string name)
        {
            return Get<ComboBox>(name);
        }

        public List<string> Items(string comboName)
        {
            ComboBox combo = Combo(comboName);
            return combo.Items.Cast<object>().Select(combo.GetItemText).ToList();
        }

        public string Selected(string comboName)
        {
            ComboBox combo = Combo(comboName);
            return combo.SelectedItem == null ? null : combo.GetItemText(combo.SelectedItem);
        }

        public bool OkEnabled
        {
            get { return Get<Button>("psButtonOK").Enabled; }
        }

        /// <summary>Picks an entry by its text and commits it, as a click in the drop-down does.</summary>
        public void Choose(string comboName, string text)
        {
            ComboBox combo = Combo(comboName);
            combo.SelectedItem = combo.Items.Cast<object>().Single(item => combo.GetItemText(item) == text);
            Raise(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
        }

        /// <summary>Raises a control's event as the user's mouse or keyboard does.</summary>
        public void Raise(Control control, string onEvent, EventArgs e)
        {
            control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        /// <summary>Red or green, as the notifier beside a combo shows it.</summary>
        public Color Notifier(string pictureBoxName)
        {
            return ((Bitmap)Get<PictureBox>(pictureBoxName).Image).GetPixel(0, 0);
        }

        public object Model(string fullPath)
        {
            return ElementPath.GetAttribute(fullPath, Kernel).AsObject();
        }

        /// <summary>
        /// From now on, answers each dialog that opens by clicking the named button; gives the
        /// texts that the answered dialogs showed.
        /// </summary>
        public List<string> AnswerDialogs(string buttonName)
        {
            if (answering != null)
                answering.Dispose();
            List<string> shown = new List<string>();
            answering = new Timer { Interval = 50 };
            answering.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    Control[] buttons = open.Controls.Find(buttonName, true);
                    if (open != Form && buttons.Length == 1 && open.Visible)
                    {
                        shown.Add(open.Controls.Find("confirmationLabel", true).Single().Text);
                        ((Button)buttons[0]).PerformClick();
                    }
                }
            };
            answering.Start();
            return shown;
        }

        private Timer answering;

        /// <summary>What the host's services print while the action runs.</summary>
        public static string ConsoleOutput(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        public void Dispose()
        {
            if (answering != null)
                answering.Dispose();
            if (!Form.IsDisposed)
                Form.Close();
            Form.Dispose();
        }
    }
}
