// Stand-in for the host framework's topology panel, which can't be had: the base of a device's
// topology panel, with its action buttons, its linker and the OK state that the model holds.
using System;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using GUILibrary;
using ParametersManager.Valorizations;
using ParametersManager.Valorizations.Attributes;

namespace GUIDeviceLibrary.TopologyPanel
{
    public class TopologyControl
    {
        public enum TopologyEditionMode
        {
            FirstTopology,
            ModifyTopology
        }
    }

    public class TopologyPanel : PSUserControl
    {
        /// <summary>The environment attribute that tells whether OK is enabled.</summary>
        private const string OK_STATE_PATH = "#SystemDeviceModule#SystemDeviceModule.CD.ExtraData.ParameterModel|MDL#Environment|CFG#ApplicativeStates|PRM#Topology_OK_Button_State|ATB#value";

        protected Panel panelTopologyActions;
        protected PSButton psButtonHelp;
        protected PSButton psButtonCancel;
        protected PSButton psButtonOK;
        private IAttribute okState;

        public TopologyPanel()
        {
            panelTopologyActions = new Panel();
            psButtonHelp = new PSButton();
            psButtonCancel = new PSButton();
            psButtonOK = new PSButton();
            psButtonHelp.Name = "psButtonHelp";
            psButtonCancel.Name = "psButtonCancel";
            psButtonOK.Name = "psButtonOK";
            psButtonOK.Enabled = false;
            panelTopologyActions.Name = "panelTopologyActions";
            panelTopologyActions.Controls.Add(psButtonHelp);
            panelTopologyActions.Controls.Add(psButtonCancel);
            panelTopologyActions.Controls.Add(psButtonOK);
            Controls.Add(panelTopologyActions);
            psButtonOK.Click += delegate { ClickingButtonOK(); };
            psButtonCancel.Click += delegate { CloseHostForm(DialogResult.Cancel); };
        }

        public IKernel kernel { get; set; }

        /// <summary>The edition mode the host sets; currentTopologyMode is the same value.</summary>
        public TopologyControl.TopologyEditionMode EditionMode { get; set; }

        protected TopologyControl.TopologyEditionMode currentTopologyMode
        {
            get { return EditionMode; }
        }

        public Linker.DataLinker Linker { get; private set; }

        public virtual void BuildLayout(string context)
        {
            Linker = new Linker.DataLinker(this, kernel);
            okState = ElementPath.GetAttribute(kernel.DomainId + OK_STATE_PATH, kernel);
            if (okState != null)
            {
                okState.Changed += OnOkStateChanged;
                OnOkStateChanged(this, EventArgs.Empty);
            }
        }

        public virtual void DestroyLayout()
        {
            if (okState != null)
                okState.Changed -= OnOkStateChanged;
        }

        public virtual void NotificationLinkedDataHasChanged(object objectId, object newValue)
        {
        }

        /// <summary>Closes the host's form as accepted.</summary>
        protected virtual void ClickingButtonOK()
        {
            CloseHostForm(DialogResult.OK);
        }

        /// <summary>The help viewer can't be had: the topic asked for is printed.</summary>
        public void ShowHelp(string topic)
        {
            Console.WriteLine("Help: " + topic);
        }

        private void OnOkStateChanged(object sender, EventArgs e)
        {
            psButtonOK.Enabled = true.Equals(okState.AsObject());
        }

        private void CloseHostForm(DialogResult result)
        {
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }
    }
}
