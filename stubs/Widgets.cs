// Stand-in for the host framework's widgets and dialog service, which can't be had: the property
// bindings its designer code sets, a button, the generic dialog box and the functions brick that
// shows a registered dialog modally.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GUILibraryInterfaces.Common;
using GUILibraryInterfaces.Common.PropertyModel;

namespace GUILibraryInterfaces.Common.PropertyModel
{
    public enum OperationValue
    {
        Undefined,
        NONE
    }

    /// <summary>Binds a widget property to a model attribute; the stand-in only keeps it.</summary>
    public class PropertyBinding
    {
        public string AttributeName { get; set; }
        public string AttributeType { get; set; }
        public OperationValue Operation { get; set; }
    }
}

namespace GUILibraryInterfaces.Common
{
    public enum ActionType
    {
        BROWSER
    }

    public class EventBinding
    {
        public ActionType ActionType { get; set; }
        public string SynchronousServiceId { get; set; }
    }
}

namespace GUILibrary
{
    public class PSUserControl : UserControl
    {
        public PSUserControl()
        {
            PSBackColor = new PropertyBinding();
            PSVisible = new PropertyBinding();
            PSWidgetIdentifer = new PropertyBinding();
        }

        public PropertyBinding PSBackColor { get; private set; }
        public PropertyBinding PSVisible { get; private set; }
        public PropertyBinding PSWidgetIdentifer { get; private set; }
    }

    public class PSButton : Button
    {
        public PSButton()
        {
            EVTClick = new EventBinding();
            PSBitmap = new PropertyBinding();
            PSEnabled = new PropertyBinding();
            PSLabel = new PropertyBinding();
            PSToolTip = new PropertyBinding();
            PSVisible = new PropertyBinding();
        }

        public EventBinding EVTClick { get; private set; }
        public PropertyBinding PSBitmap { get; private set; }
        public PropertyBinding PSEnabled { get; private set; }
        public PropertyBinding PSLabel { get; private set; }
        public PropertyBinding PSToolTip { get; private set; }
        public PropertyBinding PSVisible { get; private set; }
    }

    public class PSDialogBoxGeneric : PSUserControl
    {
        public PSDialogBoxGeneric()
        {
            Result = new object[1];
        }

        public bool ShowTitleBar { get; set; }

        /// <summary>An object[] whose first element the dialog sets before it closes.</summary>
        public object Result { get; set; }

        public virtual void BuildLayout(string context)
        {
        }

        public virtual void SetUserData(params object[] userData)
        {
        }

        public void CloseDialogBox()
        {
            Form form = FindForm();
            if (form != null)
                form.Close();
        }
    }
}

namespace DD.FM.Architecture
{
    public class FunctionsManagerBrick
    {
        private readonly Dictionary<string, Func<GUILibrary.PSDialogBoxGeneric>> dialogs = new Dictionary<string, Func<GUILibrary.PSDialogBoxGeneric>>();

        public void RegisterDialogBox(string name, Func<GUILibrary.PSDialogBoxGeneric> create)
        {
            dialogs[name] = create;
        }

        /// <summary>Shows the dialog registered under that name modally and gives its Result.</summary>
        public object[] DisplayComplexDialogBox(string name, object[] userData)
        {
            GUILibrary.PSDialogBoxGeneric dialog = dialogs[name]();
            dialog.BuildLayout(name);
            dialog.SetUserData(userData);
            using (Form form = new Form())
            {
                form.Text = name;
                form.FormBorderStyle = dialog.ShowTitleBar ? FormBorderStyle.FixedDialog : FormBorderStyle.None;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ClientSize = dialog.Size;
                form.Controls.Add(dialog);
                form.ShowDialog();
            }
            return dialog.Result as object[];
        }
    }
}
