/*
 * Loads a firmware-to-drive-reference mapping from a binary file and filters those references by
 * firmware, power and voltage; it also shows a partial factory setting warning dialog.
 * LoadReferenceDependancies deserializes a FirmwareReferenceInfoCollection through a binder that
 * limits which types the stream may name. PopulateReferenceDependancies then picks the references
 * for one firmware and groups them by power and by voltage. The two GetFilteredReference methods
 * read those groupings, so they need that call first. The "All.." sentinel stands for no filter
 * throughout. The dialog is opened through a function manager brick and reports its outcome as a
 * ModalResult.
 */
using System;
using GUILibrary;
using GUILibraryInterfaces;
using System.Windows.Forms;
using System.Collections.Generic;
using ParametersManager;
using GUILibraryInterfaces.Common.PropertyModel;
using System.IO;
using FilesManager;
using Linker;
using System.ComponentModel;
using System.Diagnostics;
using d3p1 = ATV71Dtm.Drive.DeviceServices.Common;
using System.Collections;
using System.Drawing;
using ArchitectureLayer.Architecture;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ATV71TopologyPanel
{
    /// <summary>
    /// Holds the loaded mapping and the power and voltage groupings rebuilt by each
    /// PopulateReferenceDependancies call, so the filter methods always reflect the last firmware
    /// populated.
    /// </summary>
    public class ReferenceFilterUtility
    {
        #region Constants
        /// <summary>
        /// Sentinel meaning no filter; it appears as a firmware list entry, as the Reference, Power
        /// and Voltage of the default entry, and as a grouping key.
        /// </summary>
        private const string DEFAULT_ALL = "All..";        
        #endregion
        #region Member Variabes

        private FirmwareReferenceInfoCollection _firmWareReferenceInfoMapping;
        /// <summary>
        /// Maps a power value to the references with that power, each list headed by the shared
        /// default entry; the voltage dictionary below does the same by voltage.
        /// </summary>
        private Dictionary<string, List<ReferenceInfo>> powerDependeciesDict;
        private Dictionary<string, List<ReferenceInfo>> voltageDependeciesDict;
        private List<string> firmWareVersions;
        /// <summary>
        /// Records Reference values already taken while references from all firmware entries are
        /// merged, so each Reference appears once.
        /// </summary>
        private Dictionary<string, ReferenceInfo> referenceDict;
        private ReferenceInfo _referenceInfoDefault;
        #endregion
        #region Properties

        public FirmwareReferenceInfoCollection FirmWareReferenceInfoMapping
        {
            get { return _firmWareReferenceInfoMapping; }
            set { _firmWareReferenceInfoMapping = value; }
        }

        /// <summary>
        /// Created on first read and then reused, so one default instance heads every grouping list
        /// and is the one inserted into reference lists.
        /// </summary>
        private ReferenceInfo ReferenceInfoDefault
        {
            get
            {
                if (_referenceInfoDefault == null)
                {
                    _referenceInfoDefault = new ReferenceInfo();
                    _referenceInfoDefault.Reference = DEFAULT_ALL;
                    _referenceInfoDefault.Power = DEFAULT_ALL;
                    _referenceInfoDefault.Voltage = DEFAULT_ALL;                    
                }
                return _referenceInfoDefault;
            }
            set { _referenceInfoDefault = value; }
        }
        #endregion


        /// <summary>
        /// Returns true only when the file exists and deserializes to a non-null collection; a
        /// missing file or any exception returns false and leaves the previous mapping in place.
        /// </summary>
        public bool LoadReferenceDependancies(string binaryFilePath)
        {
            bool returnValue = false;
            try
            {
                if (System.IO.File.Exists(binaryFilePath))
                {
                    Trace.WriteLine("TOPO LOADING: b4 file.open ");
                    using (Stream openFileStream = System.IO.File.Open(binaryFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                    {
                        Trace.WriteLine("TOPO LOADING: after file.open ");
                        BinaryFormatter b = new BinaryFormatter();
                        b.Binder = new ReferenceDependanciesBinder();
                        this.FirmWareReferenceInfoMapping = (FirmwareReferenceInfoCollection)b.Deserialize(openFileStream);
                        Trace.WriteLine("TOPO LOADING: FirmWareReferenceInfoMapping " + FirmWareReferenceInfoMapping);
                        openFileStream.Close();
                    }
                    if (FirmWareReferenceInfoMapping != null)
                    {
                        returnValue = true;
                    }
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TOPO LOADING: returnValue " + returnValue + " ex.Message " + ex.Message);
                Trace.WriteLine(ex.GetType());                   
                return returnValue;
            }

        }

        /// <summary>
        /// Returning null for types in this namespace and for generic lists of them keeps the
        /// formatter's default type lookup; any other type name, including null, stops
        /// deserialization with a SerializationException.
        /// </summary>
        private sealed class ReferenceDependanciesBinder : SerializationBinder
        {
            private const string OwnTypePrefix = "ATV71TopologyPanel.";
            private const string OwnListPrefix = "System.Collections.Generic.List`1[[ATV71TopologyPanel.";

            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName != null && (typeName.StartsWith(OwnTypePrefix, StringComparison.Ordinal) || typeName.StartsWith(OwnListPrefix, StringComparison.Ordinal)))
                {
                    return null;
                }
                throw new SerializationException("Unexpected type in reference dependancies file: " + typeName);
            }
        }


        /// <summary>
        /// Appends to the caller's list without removing duplicates, adding the sentinel only if
        /// absent; needs a loaded mapping. A combined entry such as "V1|V2" adds "V1" and "V2"
        /// separately.
        /// </summary>
        public void PoplulateFirmwareVersions(ref List<string> firmwareVersionsList)
        {
            if (!firmwareVersionsList.Contains(DEFAULT_ALL))
            {
                firmwareVersionsList.Add(DEFAULT_ALL);
            }

            foreach (FirmWareReferenceInfo item in this.FirmWareReferenceInfoMapping.FirmWareReferenceInfoCollObj)
            {
                if (item.FirmWareVersion.Contains("|"))
                {
                    char[] c = new char[] { '|' };
                    string[] fwList = item.FirmWareVersion.Split(c);
                    for (int i = 0; i < fwList.Length; i++)
                    {
                        firmwareVersionsList.Add(fwList[i]);                        
                    }
                }
                else
                {
                    firmwareVersionsList.Add(item.FirmWareVersion);                    
                }
            }
        }

        /// <summary>
        /// refInfoList receives the matched entry's own list, not a copy, so the default inserted
        /// below stays in the mapping; the Contains check keeps later calls from inserting it
        /// again.
        /// </summary>
        public void PopulateReferenceDependancies(string selectedFirmware, ref List<ReferenceInfo> refInfoList, ref List<string> powerList, ref List<string> voltageList)
        {
            if (powerDependeciesDict == null)
            {
                powerDependeciesDict = new Dictionary<string, List<ReferenceInfo>>();
            }
            else
            {
                powerDependeciesDict.Clear();
            }

            if (voltageDependeciesDict == null)
            {
                voltageDependeciesDict = new Dictionary<string, List<ReferenceInfo>>();
            }
            else
            {
                voltageDependeciesDict.Clear();
            }

            if (powerList == null)
            {
                powerList = new List<string>();
            }
            else
            {
                powerList.Clear();
            }

            if (voltageList == null)
            {
                voltageList = new List<string>();
            }
            else
            {
                voltageList.Clear();
            }

            Trace.WriteLine("TOPO LOADING: PopulateReferenceDependancies FirmWareReferenceInfoMapping.FirmWareReferenceInfoCollObj " + this.FirmWareReferenceInfoMapping.FirmWareReferenceInfoCollObj.Count);
            foreach (FirmWareReferenceInfo item in this.FirmWareReferenceInfoMapping.FirmWareReferenceInfoCollObj)
            {
                // Recreated for each entry, so after the loop it is an empty dictionary ready for
                // the merge below.
                referenceDict = new Dictionary<string, ReferenceInfo>();
                // First match wins: an exact version, or the version found inside a '|'-joined
                // entry.
                if (item.FirmWareVersion == selectedFirmware)
                {
                    refInfoList = item.ReferenceInfoCollection;
                    break;
                }
                else if (item.FirmWareVersion.Contains("|"))
                {
                    if (Array.IndexOf(item.FirmWareVersion.Split('|'), selectedFirmware) >= 0)
                    {
                        refInfoList = item.ReferenceInfoCollection;
                        break;
                    }
                }
            }

            // The merge runs only when the caller passed null and no entry matched, such as when
            // the sentinel is selected; a non-null list passed in is kept as is. Sentinel
            // references are skipped and later duplicates of a Reference are dropped.
            if (refInfoList == null)
            {
                refInfoList = new List<ReferenceInfo>();
                foreach (FirmWareReferenceInfo item in this.FirmWareReferenceInfoMapping.FirmWareReferenceInfoCollObj)
                {
                    List<ReferenceInfo> temp = item.ReferenceInfoCollection;
                    foreach (ReferenceInfo refInfoItem in temp)
                    {
                        if (refInfoItem.Reference != DEFAULT_ALL && !referenceDict.ContainsKey(refInfoItem.Reference))
                        {
                            refInfoList.Add(refInfoItem);
                            referenceDict.Add(refInfoItem.Reference, refInfoItem);
                        }
                    }
                }
            }

            // Contains compares by Reference, so any entry whose Reference is the sentinel counts
            // as the default already being present.
            if (refInfoList != null && !refInfoList.Contains(this.ReferenceInfoDefault))
            {
                refInfoList.Insert(0, this.ReferenceInfoDefault);
            }
            PopulateVolateAndPowerMappingList(refInfoList, ref powerList, ref voltageList);
        }

        /// <summary>
        /// A new key's list starts with the default entry; the item is added unless its value is
        /// the sentinel, which keeps the default from appearing twice. Example: [default, A(0.75,
        /// 400), B(0.75, 230), C(1.5, 400)] gives power keys All.. → [default], 0.75 → [default, A,
        /// B], 1.5 → [default, C].
        /// </summary>
        private void PopulateVolateAndPowerMappingList(List<ReferenceInfo> refInfoList, ref List<string> powerList, ref List<string> voltageList)
        {

            if (refInfoList != null)
            {
                List<ReferenceInfo> temp;
                foreach (ReferenceInfo refInfoItem in refInfoList)
                {
                    if (!this.powerDependeciesDict.ContainsKey(refInfoItem.Power))
                    {
                        temp = new List<ReferenceInfo>();
                        temp.Add(ReferenceInfoDefault);
                        if (refInfoItem.Power != DEFAULT_ALL)
                        {
                            temp.Add(refInfoItem);
                        }
                        this.powerDependeciesDict.Add(refInfoItem.Power, temp);
                    }
                    else
                    {
                        temp = powerDependeciesDict[refInfoItem.Power];
                        temp.Add(refInfoItem);
                    }

                    if (!this.voltageDependeciesDict.ContainsKey(refInfoItem.Voltage))
                    {
                        temp = new List<ReferenceInfo>();
                        temp.Add(ReferenceInfoDefault);
                        if (refInfoItem.Voltage != DEFAULT_ALL)
                        {
                            temp.Add(refInfoItem);
                        }
                        this.voltageDependeciesDict.Add(refInfoItem.Voltage, temp);
                    }
                    else
                    {
                        temp = voltageDependeciesDict[refInfoItem.Voltage];
                        temp.Add(refInfoItem);
                    }
                }

                // Keys are appended in the dictionary's enumeration order to the lists the caller
                // cleared beforehand.
                foreach (String power in powerDependeciesDict.Keys)
                {
                    powerList.Add(power);
                }

                foreach (String voltage in voltageDependeciesDict.Keys)
                {
                    voltageList.Add(voltage);
                }

            }

        }


        /// <summary>
        /// selectedVoltage must be a key from the last populated voltage list, or the indexer
        /// throws KeyNotFoundException; unfiltered requests get the group's own list.
        /// </summary>
        public List<ReferenceInfo> GetFilteredReferenceForSelectedVoltage(string selectedVoltage, string currentPower)
        {
            List<ReferenceInfo> temp = this.voltageDependeciesDict[selectedVoltage];
            if (currentPower == DEFAULT_ALL)
            {
                return temp;
            }

            List<ReferenceInfo> listRefInfo = new List<ReferenceInfo>();

            foreach (ReferenceInfo refInfoItem in temp)
            {
                // Keeps items with the current power, plus any whose Voltage is the sentinel,
                // which is the default heading the group.
                if (refInfoItem.Power == currentPower || refInfoItem.Voltage == DEFAULT_ALL)
                {
                    listRefInfo.Add(refInfoItem);
                }
            }

            // Only the default surviving means no match, so the whole group is returned. Example:
            // group 400 → [default, A(0.75), C(1.5)] with power 1.5 gives [default, C]; with power
            // 3 it gives the full group.
            if (listRefInfo.Count > 1)
            {
                return listRefInfo;
            }
            else
            {
                return temp;
            }

        }

        /// <summary>
        /// Mirror of the voltage filter: selectedPower must be a key from the last populated power
        /// list, and unfiltered or unmatched requests get the group's own list.
        /// </summary>
        public List<ReferenceInfo> GetFilteredReferenceForSelectedPower(string selectedPower, string currentVoltage)
        {
            List<ReferenceInfo> temp = this.powerDependeciesDict[selectedPower];
            if (currentVoltage == DEFAULT_ALL)
            {
                return temp;
            }

            List<ReferenceInfo> listRefInfo = new List<ReferenceInfo>();
            foreach (ReferenceInfo refInfoItem in temp)
            {
                if (refInfoItem.Voltage == currentVoltage || refInfoItem.Voltage == DEFAULT_ALL)
                {
                    listRefInfo.Add(refInfoItem);
                }
            }

            // A count of one means only the default matched, so the full group is returned.
            if (listRefInfo.Count > 1)
            {
                return listRefInfo;
            }
            else
            {
                return temp;
            }
        }

        /// <summary>
        /// Starts with the sentinel, which is all it returns when no mapping is loaded. Entries are
        /// matched by Reference through ReferenceInfo.Equals, and their versions are added without
        /// removing duplicates.
        /// </summary>
        public List<string> GetFirmWareListForReference(ReferenceInfo refInfo)
        {
            List<string> filteredFirmwareVersionsList = new List<string>();

            if (!filteredFirmwareVersionsList.Contains(DEFAULT_ALL))
            {
                filteredFirmwareVersionsList.Add(DEFAULT_ALL);
            }

            if (FirmWareReferenceInfoMapping != null)
            {
                foreach (FirmWareReferenceInfo item in this.FirmWareReferenceInfoMapping.FirmWareReferenceInfoCollObj)
                {
                    if (item.ReferenceInfoCollection.Contains(refInfo))
                    {
                        if (item.FirmWareVersion.Contains("|"))
                        {
                            char[] c = new char[] { '|' };
                            string[] fwList = item.FirmWareVersion.Split(c);
                            for (int i = 0; i < fwList.Length; i++)
                            {
                                filteredFirmwareVersionsList.Add(fwList[i]);
                            }
                        }
                        else
                        {
                            filteredFirmwareVersionsList.Add(item.FirmWareVersion);
                        }
                    }
                }
            }
            return filteredFirmwareVersionsList;
        }

        /// <summary>
        /// Like the single-reference overload, but skips sentinel references and adds each version
        /// once, giving the firmware versions that support any reference in the list.
        /// </summary>
        public List<string> GetFirmWareListForReference(List<ReferenceInfo> listReferenceInfo)
        {
            List<string> filteredFirmwareVersionsList = new List<string>();

            if (!filteredFirmwareVersionsList.Contains(DEFAULT_ALL))
            {
                filteredFirmwareVersionsList.Add(DEFAULT_ALL);
            }

            if (FirmWareReferenceInfoMapping != null)
            {
                foreach (FirmWareReferenceInfo item in this.FirmWareReferenceInfoMapping.FirmWareReferenceInfoCollObj)
                {
                    foreach (ReferenceInfo refInfo in listReferenceInfo)
                    {
                        if (refInfo.Reference != DEFAULT_ALL && item.ReferenceInfoCollection.Contains(refInfo))
                        {
                            if (item.FirmWareVersion.Contains("|"))
                            {
                                char[] c = new char[] { '|' };
                                string[] fwList = item.FirmWareVersion.Split(c);
                                for (int i = 0; i < fwList.Length; i++)
                                {
                                    if (!filteredFirmwareVersionsList.Contains(fwList[i]))
                                    {
                                        filteredFirmwareVersionsList.Add(fwList[i]);
                                    }
                                }
                            }
                            else
                            {
                                if (!filteredFirmwareVersionsList.Contains(item.FirmWareVersion))
                                {
                                    filteredFirmwareVersionsList.Add(item.FirmWareVersion);
                                }
                            }
                        }
                    }
                }
            }

            return filteredFirmwareVersionsList;
        }

    }
 

    /// <summary>
    /// Confirmation dialog with OK and Cancel whose message comes from the user data; callers open
    /// it through ShowModal.
    /// </summary>
    public class PartialFactorySettingSafetyWarning : PSDialogBoxGeneric
    {
        /// <summary>
        /// Filled with the kernel's domain id to locate the function manager brick.
        /// </summary>
        private const string cFunctionManagerBrickPath = "{0}#FunctionModule#FunctionModule.DD.UserFunctions";

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.PictureBox pictureBoxExclam;
        private System.Windows.Forms.Label confirmationLabel;

        public PartialFactorySettingSafetyWarning()
        {
            this.InitializeComponent();
            this.ShowTitleBar = true;
        }

        /// <summary>
        /// Designer layout: the message label beside an icon, with OK and Cancel below.
        /// </summary>
        private void InitializeComponent()
        {

            ComponentResourceManager resources = new ComponentResourceManager(typeof(PartialFactorySettingSafetyWarning));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.pictureBoxExclam = new System.Windows.Forms.PictureBox();
            this.confirmationLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExclam)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(192, 89);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(98, 89);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 18;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // pictureBoxExclam
            // 
            this.pictureBoxExclam.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxExclam.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxExclam.Image")));
            this.pictureBoxExclam.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxExclam.InitialImage = null;
            this.pictureBoxExclam.Location = new System.Drawing.Point(9, 9);
            this.pictureBoxExclam.Name = "pictureBoxExclam";
            this.pictureBoxExclam.Size = new System.Drawing.Size(50, 45);
            this.pictureBoxExclam.TabIndex = 16;
            this.pictureBoxExclam.TabStop = false;
            // 
            // confirmationLabel
            // 
            this.confirmationLabel.BackColor = System.Drawing.SystemColors.Control;
            this.confirmationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.confirmationLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.confirmationLabel.Location = new System.Drawing.Point(69, 9);
            this.confirmationLabel.Name = "confirmationLabel";
            this.confirmationLabel.Size = new System.Drawing.Size(254, 63);
            this.confirmationLabel.TabIndex = 17;
            this.confirmationLabel.Text = "DT_???";
            // 
            // PartialFactorySettingSafetyWarning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pictureBoxExclam);
            this.Controls.Add(this.confirmationLabel);
            this.Name = "PartialFactorySettingSafetyWarning";
            this.PSBackColor.AttributeName = "";
            this.PSBackColor.AttributeType = "";
            this.PSBackColor.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.Undefined;
            this.PSVisible.AttributeName = "";
            this.PSVisible.AttributeType = "";
            this.PSVisible.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.Undefined;
            this.PSWidgetIdentifer.AttributeName = "";
            this.PSWidgetIdentifer.AttributeType = "";
            this.PSWidgetIdentifer.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.Undefined;
            this.Size = new System.Drawing.Size(336, 125);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExclam)).EndInit();
            this.ResumeLayout(false);

        }

        public override void BuildLayout(string context)
        {
            base.BuildLayout(context);
        }

        /// <summary>
        /// Returns mrNone when the kernel or brick is missing or no result comes back, and mrError
        /// on any exception. Otherwise it returns the first result value cast to ModalResult, so 1
        /// and 0 read as mrOk and mrCancel.
        /// </summary>
        public static ModalResult ShowModal(IKernel kernel, object[] userData)
        {
            ModalResult result = ModalResult.mrNone;
            try
            {
                if (null != kernel)
                {
                    DD.FM.Architecture.FunctionsManagerBrick fmBrick = kernel.ElementsProvider.GetElement<DD.FM.Architecture.FunctionsManagerBrick>(string.Format(cFunctionManagerBrickPath, kernel.DomainId));

                    if (fmBrick != null)
                    {
                        object[] r = fmBrick.DisplayComplexDialogBox("PartialFactorySettingSafetyWarning", userData);
                        if (r != null && r.Length > 0)
                            result = (ModalResult)r[0];
                    }
                }
            }
            catch (Exception)
            {
                result = ModalResult.mrError;
            }
            return result;
        }


        /// <summary>
        /// userData[0] must be an IList&lt;string&gt;; exactly one string replaces the label text,
        /// and any other count keeps the designer text.
        /// </summary>
        public override void SetUserData(params object[] userData)
        {
            base.SetUserData(userData);
            IList<string> stuff = userData[0] as IList<string>;
            if (stuff.Count == 1)
            {
                this.confirmationLabel.Text = stuff[0];
            }
        }

        /// <summary>
        /// Writes 1, the value of mrOk, into the first slot of Result, which must already be an
        /// object array.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            ((object[])Result)[0] = 1;
            this.CloseDialogBox();
        }

        /// <summary>
        /// Writes 0, the value of mrCancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ((object[])Result)[0] = 0;
            this.CloseDialogBox();
        }

        /// <summary>
        /// Implicit values 0 to 3; the buttons rely on mrCancel being 0 and mrOk being 1.
        /// </summary>
        public enum ModalResult
        {
            mrCancel,
            mrOk,
            mrNone,
            mrError
        }
    }


    /// <summary>
    /// FirmWareVersion may hold several versions joined with '|', all sharing one reference list.
    /// </summary>
    [Serializable]
    public class FirmWareReferenceInfo
    {
        /// <summary>
        /// BinaryFormatter does not run this constructor, so deserialized objects get their list
        /// from the stream.
        /// </summary>
        public FirmWareReferenceInfo()
        {
            ReferenceInfoCollection = new List<ReferenceInfo>();
        }

        public List<ReferenceInfo> ReferenceInfoCollection
        {
            get;
            set;
        }

        public string FirmWareVersion
        {
            get;
            set;
        }

    }

    [Serializable]
    public class ReferenceInfo
    {
        public string Reference
        {
            get;
            set;
        }

        public string Voltage
        {
            get;
            set;
        }

        public string Power
        {
            get;
            set;
        }

        /// <summary>
        /// Equality uses Reference alone, compared ordinally, and ignores Power and Voltage. The
        /// other side needs a non-empty Reference. This side needs a non-null Reference when the
        /// other's is non-empty, or a NullReferenceException is thrown. List.Contains relies on
        /// this when matching references across firmware entries.
        /// </summary>
        public override bool Equals(object obj)
        {
            ReferenceInfo other = null;

            if (obj != null)
                other = obj as ReferenceInfo;

            return other != null && !string.IsNullOrEmpty(other.Reference) && this.Reference.Equals(other.Reference);
        }
    }


    /// <summary>
    /// Root object of the binary file read by LoadReferenceDependancies.
    /// </summary>
    [Serializable]
    public class FirmwareReferenceInfoCollection
    {
        public FirmwareReferenceInfoCollection()
        {
            this.FirmWareReferenceInfoCollObj = new List<FirmWareReferenceInfo>();
        }
        public List<FirmWareReferenceInfo> FirmWareReferenceInfoCollObj
        {
            get;
            set;
        }

        public string DefaultSelectedFirmWare
        {
            get;
            set;
        }
    }

}
