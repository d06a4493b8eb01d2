/*
 * Edits a drive topology in a panel derived from TopologyPanel: firmware version, reference,
 * voltage, power, two option-board slots, an encoder slot and a device name. BuildLayout reads the
 * board lists and protocol state from the environment parameter model, links the three slot combos
 * to model attributes through Linker, and loads the reference filter file into a
 * ReferenceFilterUtility. In modify mode it then restores and snapshots the saved selection.
 * Choices in the version, reference, voltage and power combos go through Referece_Filter, which
 * narrows the other combos, and SetNotifierImages then colours the arrows and sets the OK-state
 * attribute. ClickingButtonOK writes the choices back to the model, and DestroyLayout deletes the
 * extracted file and unlinks the combos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using PresentationModel = GUILibraryInterfaces.Common.PropertyModel;
using GUILibraryInterfaces.Common;
using ArchitectureLayer.Architecture;
using ParametersManager.Architecture;
using ParametersManager.Valorizations;
using ParametersManager.Valorizations.Attributes;
using GUIDeviceLibrary.TopologyPanel;
using ATV71Dtm.Drive.DeviceServices.Common.Tools.ParametersManager;

using System.IO;
using FilesManager.Interfaces;
using ArchitectureLayer.Services;
using System.Diagnostics;
using static GUIDeviceLibrary.TopologyPanel.TopologyControl;

namespace ATV71TopologyPanel
{

    public class ATV71TopologyPanel : TopologyPanel
    {
        /// <summary>
        /// Key registered with Linker that pairs a combo with a property name, either "Items" or
        /// "SelectedItem". NotificationLinkedDataHasChanged unpacks it to learn which combo and
        /// which side the model changed. LinksComboBox and OnComboSelectedIndexChanged build new
        /// instances from the same two values instead of keeping the ones that were registered.
        /// </summary>
        private struct Identifier
        {
            private Control control;
            private string propertyName;

            public Identifier(Control control, string propertyName)
            {
                this.control = control;
                this.propertyName = propertyName;
            }

            public Control Control
            {
                get { return control; }
            }

            public string PropertyName
            {
                get { return propertyName; }
            }
        }

        #region constants
        /// <summary>
        /// Placeholder entry in the model's supported-value lists. It is stripped from the board
        /// lists before they reach a combo, and NotificationLinkedDataHasChanged skips it when it
        /// copies model items.
        /// </summary>
        private const string INVARIANT_EMPTY_ITEM = "empty";
        /// <summary>
        /// This entry and the Multi Pump and Crane entries are taken out of the option-board group
        /// lists at load time and again on each slot rebuild, so they are never offered from a
        /// group.
        /// </summary>
        private const string WARTER_SOLUTION_ITEM = "Water Solution";
        /// <summary>
        /// Removed from or added to each slot group list according to the firmware; see
        /// ExcludeEthernetIP_S383_VersionList.
        /// </summary>
        private const string ETHERNET_IP_ITEM = "Ethernet/IP";
        /// <summary>
        /// Encoder-slot entry that is present only while an S383 firmware (Version_S383 or
        /// Version_S383_V67) is selected.
        /// </summary>
        private const string RESOLVER_ITEM = "Resolver";
        /// <summary>
        /// Encoder-slot entry that is present only for firmwares in Version_S383_Exclude or
        /// Version_S383_V67, so V1.3IEXX.S383 gets Resolver but not Universal.
        /// </summary>
        private const string UNIVERSAL_ITEM = "Universal";
        /// <summary>
        /// EtherCAT, EthernetRSTP and Profinet are dropped from the slot group lists for firmwares
        /// in Versio_OLD_Version and added back, then sorted, for any other firmware.
        /// </summary>
        private const string ETHERCAT_ITEM = "EtherCAT";
        private const string RSTP_ITEM = "EthernetRSTP";
        private const string PROFINET_ITEM = "Profinet";
        private const string MULTI_PUMP_ITEM = "Multi Pump";
        private const string CRANE_ITEM = "Crane";
        /// <summary>
        /// Root of the topology paths below. Segments are joined with '|', and each carries a kind
        /// prefix such as MDL#, CFG#, PRM#, ATB# or PPT#. A trailing PPT#SupportedValues names the
        /// list of allowed values of an attribute.
        /// </summary>
        private const string TOPOLOGY_PROVIDER_PATH = "ATV71#SystemDeviceModule#SystemDeviceModule.CD.ParameterModel|";
        
        private const string PATH_TMP_DRIVE = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|";
        private const string PATH_TMP_DRIVE_IDENTIFICATION = PATH_TMP_DRIVE + "CFG#Drive_Temp|" + "PRM#Drive_Identification|";

        private const string PATH_TMP_DRIVE_OB1_IDENTIFICATION = PATH_TMP_DRIVE + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|";
        private const string PATH_TMP_DRIVE_OB2_IDENTIFICATION = PATH_TMP_DRIVE + "CFG#RsxOB2_Temp|" + "PRM#RsxOB2_Identification|";
        private const string PATH_TMP_DRIVE_EB_IDENTIFICATION = PATH_TMP_DRIVE + "CFG#RsxEB_Temp|" + "PRM#RsxEB_Identification|";   

        
        private const string REFERENCE_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference|" + "PPT#SupportedValues";
        private const string REFERENCE_ITEMS_PATH_VHP = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_VHP" + "|PPT#SupportedValues";
        private const string REFERENCE_ITEMS_PATH_WATERC = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_WaterC" + "|PPT#SupportedValues";
        private const string REFERENCE_ITEMS_PATH_S383 = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_S383" + "|PPT#SupportedValues";
        private const string REFERENCE_ITEMS_PATH_SIZE5A = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_Size5A" + "|PPT#SupportedValues";
        private const string REFERENCE_ITEMS_PATH_AFE = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_AFE" + "|PPT#SupportedValues";

        /// <summary>
        /// Attribute that holds the selected reference. The firmware decides which variant is used;
        /// this plain one is the fallback when the firmware matches none of the variants in
        /// InitializeModifyTopology and SetUserSelectedValueToModel.
        /// </summary>
        private const string REFERENCE_SELECTED_ITEM_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference";
        private const string REFERENCE_SELECTED_ITEM_PATH_VHP = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_VHP";
        private const string REFERENCE_SELECTED_ITEM_PATH_WATERC = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_WaterC";
        private const string REFERENCE_SELECTED_ITEM_PATH_S383 = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_S383";
        private const string REFERENCE_SELECTED_ITEM_PATH_S383_V67 = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_S383_V67";
        private const string REFERENCE_SELECTED_ITEM_PATH_SIZE5A = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_Size5A";
        private const string REFERENCE_SELECTED_ITEM_PATH_AFE = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_AFE";

        /// <summary>
        /// The Fusion variant is chosen for VERSION_FUSION, and the RSX variant for any entry of
        /// VERSION_RSX.
        /// </summary>
        private const string REFERENCE_SELECTED_ITEM_PATH_FUSION = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_Fusion";
        private const string REFERENCE_SELECTED_ITEM_PATH_RSX = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Reference_RSX";
        /// <summary>
        /// Displayed copy of the reference. It is written on OK and whenever the model pushes a new
        /// selected reference into comboBoxReference.
        /// </summary>
        private const string DISPLAYED_REFERENCE_SELECTED_ITEM_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_DisplayedReference";

        private const string FIRMWARE_VERSION_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Version" + "|PPT#SupportedValues";
        /// <summary>
        /// Saved firmware version. In modify mode it decides which combo entry is restored and
        /// which reference attribute is read.
        /// </summary>
        private const string FIRMWARE_VERSION_SELECTED_ITEM_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Version";
        /// <summary>
        /// Displayed copy of the firmware version, mirrored in the same two places as the displayed
        /// reference.
        /// </summary>
        private const string DISPLAYED_FIRMWARE_VERSION_SELECTED_ITEM_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Product Version";
        
        /// <summary>
        /// Both option-board slots link their Items to this single RsxOB1 list; only their
        /// selected-item paths differ. For these two slots the pushed items are not copied, and
        /// UpdateOptionBoardSlotsList rebuilds both lists instead.
        /// </summary>
        private const string SLOT_OB_NAME_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Name" + "|PPT#SupportedValues";
        private const string SLOT1_OB_NAME_SELECTED_ITEM_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Name";
        private const string SLOT2_OB_NAME_SELECTED_ITEM_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB2_Temp|" + "PRM#RsxOB2_Identification|" + "ATB#RsxOB2_Name";


        #region RsxOB1_Identification
        /// <summary>
        /// The four group lists are read in this order by BuildLayout into
        /// OB_ListOfgroupDeviceList. Index 0 is therefore the communication-board group, and the
        /// Ethernet/IP and protocol filters test that list.
        /// </summary>
        private readonly String[] SLOT_OB_GROUPS_ITEMS_PATH =
            {   TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Communication Board" + "|PPT#SupportedValues",
                TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Applicative Board" + "|PPT#SupportedValues",
                TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Basic I/O Board" + "|PPT#SupportedValues",
                TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Extended I/O Board" + "|PPT#SupportedValues"
            };

        /// <summary>
        /// Boards that belong to no group. UpdateOptionBoardSlotList puts them at the top of both
        /// slot lists with no filtering.
        /// </summary>
        private const string SLOT_OB_NOTCLASSIFIED_BOARD_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Not Classified Board" + "|PPT#SupportedValues";

        private const string SLOT_OB_COMMUNICATION_BOARD_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Communication Board" + "|PPT#SupportedValues";
        private const string SLOT_OB_APPLICATIVE_BOARD_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Applicative Board" + "|PPT#SupportedValues";
        private const string SLOT_OB_BASICIO_BOARD_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Basic I/O Board" + "|PPT#SupportedValues";
        private const string SLOT_OB_EXTENDEDIO_BOARD_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxOB1_Temp|" + "PRM#RsxOB1_Identification|" + "ATB#RsxOB1_Extended I/O Board" + "|PPT#SupportedValues";
        #endregion

        #region RsxEB_Identification
        /// <summary>
        /// The encoder combo links its Items and SelectedItem to these two RsxEB paths.
        /// </summary>
        private const string SLOT_EB_NAME_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxEB_Temp|" + "PRM#RsxEB_Identification|" + "ATB#RsxEB_Name" + "|PPT#SupportedValues";
        private const string SLOT_EB_NAME_SELECTED_ITEM_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxEB_Temp|" + "PRM#RsxEB_Identification|" + "ATB#RsxEB_Name";
        /// <summary>
        /// Boards placed at the top of the encoder combo each time the model pushes encoder items.
        /// </summary>
        private const string SLOT_EB_NOTCLASSIFIED_BOARD_ITEMS_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#RsxEB_Temp|" + "PRM#RsxEB_Identification|" + "ATB#RsxEB_Not Classified Board|" + "PPT#SupportedValues";
        #endregion
       
        /// <summary>
        /// Voltage and power attributes. They are written on OK only when the combo does not hold
        /// DEFAULT_ALL.
        /// </summary>
        private const string SUPPLY_SELECTED_ITEM_VOLTAGE_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Voltage";
        private const string POWER_SELECTED_ITEM_PATH = TOPOLOGY_PROVIDER_PATH + "MDL#Topology|" + "CFG#Drive_Temp|" + "PRM#Drive_Identification|" + "ATB#Drive_Power";
        

        /// <summary>
        /// Property-name halves of an Identifier. NotificationLinkedDataHasChanged branches on
        /// them.
        /// </summary>
        private const string IDENTIFIER_COMBO_ITEMS = "Items";

        private const string IDENTIFIER_COMBO_SELECTED_ITEM = "SelectedItem";

        /// <summary>
        /// Firmware strings that are matched exactly against the saved or selected version to pick
        /// the reference attribute.
        /// </summary>
        private const string VERSION_3_3 = "V3.3IEXX";
        private const string VERSION_VHP = "V2.9IEXX.VHP";
        private const string VERSION_WATER_COOLED = "V4.1IEXX.WC";
        private const string VERSION_SIZE5A = "V3.6IEXX.Size5A";
        private const string VERSION_AFE = "V3.3IEXX.AFE";
        /// <summary>
        /// Selecting this firmware shows labelInformation with the FUSION_INFORMATION text.
        /// </summary>
        private const string VERSION_FUSION  = "V5.7IEXX";
        /// <summary>
        /// Wildcard first entry of the filter combos. Choosing it resets the filtering. While
        /// voltage, power, reference or firmware holds it, the arrow turns red and the OK-state
        /// attribute is set false.
        /// </summary>
        private const string DEFAULT_ALL = "All..";

        /// <summary>
        /// Relative data path. kernel.GetFullAbsoluteDataPath resolves it, and it is extracted to
        /// isolated storage first when the data folder is zipped.
        /// </summary>
        private const string _ReferenceFilterConfigurationFilePath = @"data\TopologyFiles\ReferenceFilterConfiguration";

        /// <summary>
        /// These paths are relative to envPm, not to the kernel root.
        /// </summary>
        private const string deviceNamePATH = @"MDL#Environment|CFG#ProjectInformation|ATB#DeviceName";
        private const string dtmTagPATH = @"MDL#Environment|CFG#ProjectInformation|ATB#DtmTag";
        /// <summary>
        /// Compared with string.Equals, which is ordinal and case-sensitive. A match disables the
        /// whole groupBoxDrive.
        /// </summary>
        private const string observerUserLevel = "observer";
        /// <summary>
        /// Starts with '|' because it is appended directly to kernel.DomainId + _ExtraDataPath.
        /// </summary>
        private const string USER_LEVEL_ATT_PATH = @"|MDL#Environment|CFG#ProjectInformation|PRM#UserInformation|ATB#UserLevel";

        /// <summary>
        /// Attribute that carries the OK-button state. BuildLayout resets it to false, and most
        /// selection changes set it again.
        /// </summary>
        private string topology_btn_Ok_State = @"MDL#Environment|CFG#ApplicativeStates|PRM#Topology_OK_Button_State|ATB#value";
        /// <summary>
        /// Appended to kernel.DomainId to reach the environment parameter model that BuildLayout
        /// stores in envPm.
        /// </summary>
        private const string _ExtraDataPath = "#SystemDeviceModule#SystemDeviceModule.CD.ExtraData.ParameterModel";
        #endregion

        #region private variable declares

        /// <summary>
        /// Set in BuildLayout. The device-name, protocol and process-parameter helpers read from
        /// it, so they must run after BuildLayout.
        /// </summary>
        private ParametersManager.Architecture.ParametersManagerBrick envPm;

        /// <summary>
        /// OK-button state attribute, looked up in BuildLayout. SetNotifierImages,
        /// OnTopologySettingsModified, the text-box handlers, InitializeModifyTopology and
        /// CheckForPartialFactorySetting write it.
        /// </summary>
        private ParametersManager.Valorizations.Attributes.IAttribute topologyBtnState;

        /// <summary>
        /// Path of the functions-manager brick fetched in CheckForPartialFactorySetting.
        /// </summary>
        private string cFunctionManagerBrickPath = "ATV71#FunctionModule#FunctionModule.DD.UserFunctions";

        /// <summary>
        /// These fields are snapshots of the modify-mode selection taken by
        /// SetInforamtionForModifyTopology. CheckForPartialFactorySetting compares the new choice
        /// with them and writes the old value back when the user cancels.
        /// </summary>
        ReferenceInfo currentReferenceValue;

        String currentVersionValue = string.Empty;
        String currentSlot1Value = string.Empty;
        String currentSlot2Value = string.Empty;
        String currentEncoderValue = string.Empty;
        String currentPowerValue = string.Empty;
        String currentVoltageValue = string.Empty;
        /// <summary>
        /// Set once the user accepts the partial factory setting warning, so later changes in the
        /// same session skip the dialog. PopulateReferenceDependancies clears it again.
        /// </summary>
        bool isPartialFactoryMsgShown = false;
        /// <summary>
        /// Set while UpdateOptionBoardSlotsList rebuilds the slot lists.
        /// </summary>
        bool isUpdatingOptionBoardSlots = false;
        /// <summary>
        /// Protocol ids compared with activeProtocolString in OnTopologySettingsModified. Only
        /// MODBUS_TCP_ID and EtherNet_ID trigger the slot compatibility check there; any other
        /// non-empty id enables OK.
        /// </summary>
        const string MODBUS_TCP_ID               = "59629a41-285f-11db-a98b-0800200c9a66";
        const string MODBUS_SL_ID                = "59629a40-285f-11db-a98b-0800200c9a66";
        const string CANOPEN_ID                  = "5acf9421-8950-4d76-845d-0dba019a4944";
        const string EtherNet_ID                 = "6cd80f51-019d-4e60-aeac-b10144943b4b";
        /// <summary>
        /// Preferred source of the protocol id. currentProtocolID is used only when this one is
        /// empty.
        /// </summary>
        private ParametersManager.Valorizations.Attributes.IAttribute activeProtocolID;
        private string activeProtocolIDPath = "MDL#Environment|CFG#States|CFG#ApplicativeStates|ATB#CurrentCommProtocol";
        ParametersManager.Valorizations.Attributes.IAttribute currentProtocolID;
        /// <summary>
        /// Stays empty when both protocol attributes are empty, and OnTopologySettingsModified then
        /// leaves the OK state unchanged.
        /// </summary>
        string activeProtocolString = string.Empty;
        private string CURRENT_PROTOCOL_ID_PATH = "MDL#Environment|CFG#Communication|PRM#ActiveProtocol|ATB#ActiveProtocolId";
        /// <summary>
        /// Slot boards that satisfy the protocol check. At least one slot must hold one of these,
        /// and the other slot may hold one of these or a COMMONLYSupported entry.
        /// </summary>
        List<string> MODBUSTCPSupported = new List<string>()
        {
            "Ethernet",
            "Ethernet/IP",
            "EthernetRSTP",
            "EtherCAT",
            "Profinet"
        };

        /// <summary>
        /// Selecting one of these boards in either slot writes "true" to the
        /// ProcessParameterModified attribute.
        /// </summary>
        List<string> ProcessChannelSupportedList = new List<string>()
        {
            "Ethernet",
            "Ethernet/IP",
            "EthernetRSTP"
        };

        /// <summary>
        /// Boards accepted in a slot only when the other slot holds a MODBUSTCPSupported board. For
        /// example, "None" with "Profinet" passes, while "None" with "None" sets OK false.
        /// </summary>
        List<string> COMMONLYSupported = new List<string>()
        {
            "None",
            "ATV IMC",
            "ATV IMC(G)",
            "Controller Inside",
            "IO basic",
            "IO extended"
        };

        /// <summary>
        /// The four group lists in SLOT_OB_GROUPS_ITEMS_PATH order. UpdateOptionBoardSlotList edits
        /// them in place, so the filtering carries over from one rebuild to the next.
        /// </summary>
        List<List<string>> OB_ListOfgroupDeviceList = new List<List<String>>();

        const string procParamModifiedAttributePath = "MDL#Environment|CFG#States|CFG#ApplicativeStates|ATB#ProcessParameterModified";
        /// <summary>
        /// XML text parsed by ReadLockedForChanges to find whether DeviceName is locked.
        /// </summary>
        const string controlParametersPath = "MDL#Environment|CFG#States|CFG#ApplicativeStates|ATB#ControlParameters";
        /// <summary>
        /// Boards offered in both slots, read from the model in BuildLayout.
        /// </summary>
        List<String> OB_NotClassifiedDeviceList = new List<String>();

        List<String> EB_NotClassifiedDeviceList = new List<String>();

        /// <summary>
        /// voltageList and powerList are filled by
        /// referenceFilterUtility.PopulateReferenceDependancies through ref and then bound to
        /// cmbVoltage and cmbPower. SetFilterForSelectedReference declares locals with the same
        /// names that hide these fields.
        /// </summary>
        private List<string> voltageList = null;

        private List<string> powerList = null;

        /// <summary>
        /// A new instance is created each time the combos are linked, in
        /// LinkATV71TopologyInterface.
        /// </summary>
        ReferenceFilterUtility referenceFilterUtility = null;

        /// <summary>
        /// Firmwares that use the RSX reference attribute.
        /// </summary>
        List<string> VERSION_RSX = new List<string>() { "V6.1IEXX","V6.5IEXX" };
        /// <summary>
        /// S383 firmwares that use the S383 reference attribute and offer Resolver in the encoder
        /// slot.
        /// </summary>
        List<string> Version_S383 = new List<string>() { "V1.3IEXX.S383","V1.7IEXX.S383","V1.9IEXX.S383","V2.4IEXX.S383","V2.8IEXX.S383","V3.4IEXX.S383","V5.9IEXX.S383","V6.2IEXX.S383"};

        /// <summary>
        /// Uses its own reference attribute and offers both Resolver and Universal in the encoder
        /// slot.
        /// </summary>
        List<string> Version_S383_V67 = new List<string>() { "V6.7IEXX.S383" };

        /// <summary>
        /// Holds every Version_S383 entry except V1.3IEXX.S383; these firmwares add Universal to
        /// the encoder slot.
        /// </summary>
        List<string> Version_S383_Exclude = new List<string>() { "V1.7IEXX.S383", "V1.9IEXX.S383", "V2.4IEXX.S383", "V2.8IEXX.S383", "V3.4IEXX.S383", "V5.9IEXX.S383", "V6.2IEXX.S383" };

        /// <summary>
        /// Firmwares for which EtherCAT, EthernetRSTP and Profinet are removed from the slot group
        /// lists.
        /// </summary>
        List<string> Versio_OLD_Version = new List<string>() { "V4.1IEXX.WC", "V3.6IEXX.Size5A", "V3.3IEXX", "V2.9IEXX.VHP",
                                                               "V1.3IEXX.S383", "V1.7IEXX.S383", "V1.9IEXX.S383",
                                                                "V2.4IEXX.S383", "V2.8IEXX.S383", "V3.4IEXX.S383" ,
                                                                "V1.1IEXX", "V1.2IEXX", "V1.6IEXX","V2.5IEXX", "V2.7IEXX"
                                                              };

        /// <summary>
        /// Firmwares for which Ethernet/IP is removed from the slot group lists.
        /// </summary>
        List<string> ExcludeEthernetIP_S383_VersionList = new List<string>() { "V1.3IEXX.S383", "V1.7IEXX.S383", "V1.9IEXX.S383", "V2.4IEXX.S383" };

        /// <summary>
        /// Selecting one of these firmwares shows labelInformation with whatever text it currently
        /// holds.
        /// </summary>
        List<string> CanOPen_NotSupportedFWList = new List<string>() { "V1.1IEXX", "V1.2IEXX", "V1.6IEXX", "V2.5IEXX", "V2.7IEXX" };

        ATV71Dtm.Drive.DeviceServices.Common.Tools.ParametersManager.ParametersManagerTools parametersManagerTools;
        /// <summary>
        /// Filled by ExtractFileToIsoLatedStorage: index 0 is the extracted path that gets read,
        /// and index 1 is passed to DeleteIsolatedStorageFile in DestroyLayout.
        /// </summary>
        private string[] tempFileInformation = new string[2];
        /// <summary>
        /// Device name as loaded. The MouseDown handler compares the text box with it to tell
        /// whether the user edited the name.
        /// </summary>
        string textDeviceName = string.Empty;
        #endregion

        #region Constructor
        public ATV71TopologyPanel()
        {
            InitializeComponent();
            // UpdateOptionBoardSlotList casts DataSource to List<string> and refills that same
            // object, so each slot needs a bound list before its first rebuild.
            this.comboBoxSlot1.DataSource = new List<string>();
            this.comboBoxSlot2.DataSource = new List<string>();
            // Hooked here because psButtonHelp comes from the base panel rather than this class's
            // designer code.
            psButtonHelp.Click += new EventHandler(psButtonHelp_Click);
        }

        void psButtonHelp_Click(object sender, EventArgs e)
        {
            // The help id comes from groupBoxDrive.Tag, set in InitializeComponent.
            ShowHelp(groupBoxDrive.Tag.ToString());
        }
        #endregion //Constructor

        #region private fuctions

        /// <summary>
        /// Method to remove duplicate items from the supported 
        /// values list coming from the model.This duplicate items time
        /// as two devices with the same name.
        /// </summary>
        /// <param name="groupDeviceList">A List of supported devices</param>
        private void RemoveDuplicateItemsFromOBCLDeviceList(List<String> groupDeviceList)
        {
            // Keeps the first occurrence of each entry in its original order; for example [A, B,
            // A, C] becomes [A, B, C].
            List<string> tempDeviceList = new List<string>();
            foreach (String brickElement in groupDeviceList )
            {
                if (!tempDeviceList.Contains(brickElement))
                    tempDeviceList.Add(brickElement);
            }

            // The caller's list is cleared and refilled instead of replaced, so references to it
            // held in OB_ListOfgroupDeviceList see the result.
            groupDeviceList.Clear();
            foreach (String str in tempDeviceList)
                groupDeviceList.Add(str);
        }


        /// <summary>
        /// Returns false when kernel is null, when the user-level attribute is missing, or when its
        /// value is not exactly "observer".
        /// </summary>
        private bool IsUserObserver()
        {
            bool isObserver = false;
            if (kernel != null)
            {
                // Same root as envPm in BuildLayout, with USER_LEVEL_ATT_PATH appended.
                ParametersManager.Valorizations.Attributes.IAttribute userLevelAttribute = ParametersManager.Valorizations.ElementPath.GetAttribute(kernel.DomainId + _ExtraDataPath + USER_LEVEL_ATT_PATH, kernel);
                if (userLevelAttribute != null)
                    if (string.Equals(userLevelAttribute.AsString(), observerUserLevel))
                        isObserver = true;
            }
            return isObserver;
        }
        #endregion //private functions

        #region public functions
        /// <summary>
        /// The order matters. The protocol, button-state and board lists are read first because
        /// linking and the slot rebuilds use them. base.BuildLayout and the linking come next and
        /// fill the version and reference combos. Only then can the modify-mode steps find the
        /// saved values in those combos.
        /// </summary>
        public override void BuildLayout(string context)
        {
            #region Execution Time Measurement
            Stopwatch stopWatch1 = new Stopwatch();
            Stopwatch stopWatch2 = new Stopwatch();

            stopWatch2.Start();
            stopWatch1.Start();
            #endregion

            #region Get environment pm
            string _projectPath = kernel.DomainId + _ExtraDataPath;
            // Environment parameter model that later helpers read through envPm.
            envPm = kernel.ElementsProvider.GetElement<ParametersManagerBrick>(_projectPath);

            activeProtocolID = (IAttribute)envPm.GetElement(activeProtocolIDPath);
            currentProtocolID = (IAttribute)envPm.GetElement(CURRENT_PROTOCOL_ID_PATH);

            // A non-empty active protocol wins over the configured one; if both are empty,
            // activeProtocolString stays empty.
            if (!string.IsNullOrEmpty(activeProtocolID.AsString()))
            {
                activeProtocolString = activeProtocolID.AsString();
            }
            else if (!string.IsNullOrEmpty(currentProtocolID.AsString()))
            {
                activeProtocolString = currentProtocolID.AsString();
            }
            #endregion

            topologyBtnState = (IAttribute)envPm.GetElement(topology_btn_Ok_State);

            if (topologyBtnState != null)
            {
                // OK starts disabled. SetNotifierImages or a user edit enables it later.
                this.topologyBtnState.ChangeFrom(this, false);
            }

            if (IsUserObserver())
                groupBoxDrive.Enabled = false;

            #region Get referenece List from model
            ParametersManager.Valorizations.Attributes.IAttribute DC_consAtt =
            ParametersManager.Valorizations.ElementPath.GetExistingAttribute(SLOT_OB_NOTCLASSIFIED_BOARD_ITEMS_PATH, kernel);
            // Cleared so that the loop below appends exactly four group lists.
            OB_ListOfgroupDeviceList.Clear();

            OB_NotClassifiedDeviceList = (List<String>)DC_consAtt.AsObject();
            // Only the first placeholder is removed here; UpdateOptionBoardSlotList removes it
            // again before use.
            OB_NotClassifiedDeviceList.Remove(INVARIANT_EMPTY_ITEM);


            // The loop follows SLOT_OB_GROUPS_ITEMS_PATH order, which keeps index 0 as the
            // communication group.
            foreach (String value in SLOT_OB_GROUPS_ITEMS_PATH)
            {
                IAttribute slotOBGroupAttribute = ParametersManager.Valorizations.ElementPath.GetExistingAttribute(value, kernel);
                List<String> groupDeviceList = (List<String>)slotOBGroupAttribute.AsObject();
                groupDeviceList.Remove(INVARIANT_EMPTY_ITEM);
                // Duplicates come from several devices that share a name. The placeholder is
                // removed before deduplication, so it cannot remain.
                RemoveDuplicateItemsFromOBCLDeviceList(groupDeviceList);
                if (groupDeviceList.Contains(WARTER_SOLUTION_ITEM))
                    groupDeviceList.Remove(WARTER_SOLUTION_ITEM);
                if (groupDeviceList.Contains(MULTI_PUMP_ITEM))
                    groupDeviceList.Remove(MULTI_PUMP_ITEM);
                if (groupDeviceList.Contains(CRANE_ITEM))
                    groupDeviceList.Remove(CRANE_ITEM);
                OB_ListOfgroupDeviceList.Add(groupDeviceList);
            }

            ParametersManager.Valorizations.Attributes.IAttribute slotEBNotClassifiedAttribute =
           ParametersManager.Valorizations.ElementPath.GetExistingAttribute(SLOT_EB_NOTCLASSIFIED_BOARD_ITEMS_PATH, kernel);
            // Encoder boards put at the top of the encoder combo when the model pushes its items.
            EB_NotClassifiedDeviceList = (List<String>)slotEBNotClassifiedAttribute.AsObject();
            EB_NotClassifiedDeviceList.Remove(INVARIANT_EMPTY_ITEM);

            stopWatch1.Stop();
            stopWatch1.Reset();
            stopWatch1.Start();


            base.BuildLayout(context);
            // Links the slot and encoder combos, then builds a new ReferenceFilterUtility and
            // loads the version, reference, power and voltage combos.
            LinkATV71TopologyInterface(true);

            stopWatch1.Stop();
            stopWatch1.Reset();
            stopWatch1.Start();

            psButtonHelp.Visible = true;
            // Modify mode restores in this order. It selects the saved firmware and populates its
            // references, selects the saved reference and narrows voltage and power, snapshots the
            // result for the partial factory setting check, and finally loads the saved device
            // name.
            if(currentTopologyMode == TopologyEditionMode.ModifyTopology)
            {
                {
                    this.SetFirmwareForModifyTopology();
                    this.InitializeModifyTopology();                    
                    this.SetInforamtionForModifyTopology();
                    UpdateDeviceNameFromAttribute();
                }
            }
            // A new topology takes its device name from the DTM tag instead.
            if (currentTopologyMode == TopologyEditionMode.FirstTopology)
            {
                {
                    UpdateDeviceNameFromDTMTag();
                }
            }

            comboBoxVersion.Focus();
            comboBoxVersion.Select();

            #endregion

            stopWatch1.Stop();
            stopWatch2.Stop();
        }

       private void UpdateDeviceNameFromAttribute()
        {
            // Loads the saved device name into the text box and into textDeviceName, then applies
            // the DeviceName lock if ControlParameters is non-empty.
            ParametersManager.Valorizations.Attributes.IAttribute deviceName =(IAttribute)envPm.GetElement(deviceNamePATH);
            ParametersManager.Valorizations.Attributes.IAttribute controlParamAttrib = (IAttribute)envPm.GetElement(controlParametersPath);
            if(deviceName != null)
            {
                textBoxDeviceName.Text = deviceName.AsString();
                this.textDeviceName = textBoxDeviceName.Text;
                if (controlParamAttrib != null && (!string.IsNullOrEmpty(controlParamAttrib.AsString())))
                {
                    UpdateDeviceNameControlState(controlParamAttrib);
                }
            }
        }

        private void UpdateDeviceNameControlState(IAttribute controlParamAttrib)
        {
            Dictionary<string, string> ethernetParam = new System.Collections.Generic.Dictionary<string, string>();
            // Only a DeviceName entry is ever returned, so the dictionary holds at most that key.
            ReadLockedForChanges(controlParamAttrib.AsString(), out ethernetParam);
            if (ethernetParam.ContainsKey("DeviceName"))
            {
                // Convert.ToBoolean accepts "true" or "false" in any case, so "True" disables the
                // text box. A null value gives false and leaves it enabled.
                this.textBoxDeviceName.Enabled = !(Convert.ToBoolean(ethernetParam["DeviceName"]));
            }
        }

        /// <summary>
        /// Expects a root element whose children carry an id attribute. Inside the child with id
        /// "EthernetParameters", each node's id and lockedForChanges attributes are read. For
        /// example, a node with id="DeviceName" lockedForChanges="true" yields { DeviceName: "true"
        /// }.
        /// </summary>
        private void ReadLockedForChanges(string controlParameters, out Dictionary<string, string> lockStatusForEthernetParameters)
        {
            lockStatusForEthernetParameters = new Dictionary<string, string>();

            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities in the XML are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(controlParameters);
            if (doc.DocumentElement.ChildNodes.Count > 0)
            {
                foreach (XmlNode subNode in doc.DocumentElement.ChildNodes)
                {
                    string idvalue = subNode.Attributes["id"].Value;
                    if (idvalue == "EthernetParameters")
                    {
                        XmlNodeList paramNodeList = subNode.ChildNodes;
                        if (paramNodeList.Count > 0)
                        {

                            for (int i = 0; i < paramNodeList.Count; i++)
                            {
                                string id = null;
                                string lockedForChnages = null;
                                XmlNode singleParamNode = paramNodeList[i];
                                foreach (XmlAttribute attribute in singleParamNode.Attributes)
                                {
                                    if (attribute.Name == "id")
                                    {
                                        id = attribute.Value;

                                    }
                                    else if (attribute.Name == "lockedForChanges")
                                    {
                                        lockedForChnages = attribute.Value;
                                    }
                                }

                                // Other Ethernet parameters are read but not kept. A second
                                // DeviceName node makes Dictionary.Add throw ArgumentException.
                                if (id.Equals("DeviceName"))
                                {
                                    lockStatusForEthernetParameters.Add(id, lockedForChnages);
                                }
                            }
                        }
                    }
                }
            }
        }

       /// <summary>
        /// New Device Creation 
        /// Values are not set for text box device name so setting 
        /// the default value using the dtm Tag 
        /// </summary>
        private void UpdateDeviceNameFromDTMTag()
        {
            // Used for a new topology. The tag is cut to its first 16 characters, so a
            // 20-character tag keeps characters 0 to 15. An empty tag clears the box and skips the
            // lock check.
            ParametersManager.Valorizations.Attributes.IAttribute dtmTag = (IAttribute)envPm.GetElement(dtmTagPATH);
            ParametersManager.Valorizations.Attributes.IAttribute controlParamAttrib = (IAttribute)envPm.GetElement(controlParametersPath);

            if (dtmTag != null)
            {
                if(String.IsNullOrEmpty(dtmTag.AsString()))
                {
                    textBoxDeviceName.Text = string.Empty;
                }
                else
                {
                    textBoxDeviceName.Text = dtmTag.AsString().Length <= 16 ? dtmTag.AsString() : dtmTag.AsString().Substring(0,16);
                    if (controlParamAttrib != null && (!string.IsNullOrEmpty(controlParamAttrib.AsString())))
                    {
                        UpdateDeviceNameControlState(controlParamAttrib);
                    }
                }
                // Recorded even when empty, so the MouseDown comparison has a baseline.
                this.textDeviceName = textBoxDeviceName.Text;
            }
        }

        private void SetFirmwareForModifyTopology()
        {
           // Selects the saved firmware only if it is in the version combo. Otherwise the default
           // chosen by LoadReferenceInforamtion stays.
           ParametersManager.Valorizations.Attributes.IAttribute firmwareAttrib =
                    ParametersManager.Valorizations.ElementPath.GetAttribute(FIRMWARE_VERSION_SELECTED_ITEM_PATH, kernel);
            if(firmwareAttrib!=null)
            {
                if(comboBoxVersion.Items.Contains(firmwareAttrib.AsObject()))
                {
                    comboBoxVersion.SelectedItem = firmwareAttrib.AsObject();
                    // Repopulates the reference list for this firmware, so
                    // InitializeModifyTopology can find the saved reference among the combo items.
                    this.PopulateReferenceDependancies(comboBoxVersion.SelectedItem.ToString());
                }
            }
        }

        /// <summary>
        /// Takes a snapshot of the current selection of all seven combos. A combo with no selection
        /// keeps its previous snapshot value.
        /// </summary>
        private void SetInforamtionForModifyTopology()
        {
            #region to check partial factory setting
            if (comboBoxReference.SelectedItem != null)
            {
                ReferenceInfo comboReferenceInfo = comboBoxReference.SelectedItem as ReferenceInfo;
                if (comboReferenceInfo != null)
                {
                    currentReferenceValue = comboReferenceInfo;
                }
            }

            if (comboBoxVersion.SelectedItem != null)
            {
                currentVersionValue = comboBoxVersion.SelectedItem.ToString();
            }

            if (comboBoxSlot1.SelectedItem != null)
            {
                currentSlot1Value = comboBoxSlot1.SelectedItem.ToString();
            }

            if (comboBoxSlot2.SelectedItem != null)
            {
                currentSlot2Value = comboBoxSlot2.SelectedItem.ToString();                
            }

            if (comboBoxEncoderSlot.SelectedItem != null)
            {
                currentEncoderValue = comboBoxEncoderSlot.SelectedItem.ToString();
            }

            if(cmbPower.SelectedItem != null)
            {
                currentPowerValue = cmbPower.SelectedItem.ToString();
            }

            if(cmbVoltage.SelectedItem != null)
            {
                currentVoltageValue = cmbVoltage.SelectedItem.ToString();
            }
            #endregion
        }

        /// <summary>
        /// Resolves the reference filter file, extracting it first when the data folder is zipped.
        /// It loads the file into referenceFilterUtility and fills the version combo and the combos
        /// that depend on it. Any exception is traced and swallowed, which leaves the combos as
        /// they were.
        /// </summary>
        private void LoadReferenceInforamtion()
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            try
            {

                string binaryConfigFilePath = kernel.GetFullAbsoluteDataPath(null, _ReferenceFilterConfigurationFilePath);
                // The extracted copy replaces the path. Its storage id is kept in
                // tempFileInformation for DestroyLayout.
                if (kernel != null && kernel.FilesManager.DataFolderZipped == true)
                {
                    tempFileInformation = kernel.FilesManager.ExtractFileToIsoLatedStorage(binaryConfigFilePath);
                    binaryConfigFilePath = tempFileInformation[0];
                }

                System.Diagnostics.Trace.WriteLine("TOPO LOADING: binaryConfigFilePath: " + binaryConfigFilePath);


                // A missing file is reported to the services manager with ErrorLevel.NOT_SAVED.
                if (File.Exists(binaryConfigFilePath))
                {
                    referenceFilterUtility.LoadReferenceDependancies(binaryConfigFilePath);

                    // Populates only when the file produced a mapping. The version list comes
                    // first, so the default firmware can then drive the reference, power and
                    // voltage lists.
                    if (referenceFilterUtility.FirmWareReferenceInfoMapping != null)
                    {
                        this.PoplulateFirmwareVersions();
                        labelInformation.Visible = false;
                        this.PopulateReferenceDependancies(referenceFilterUtility.FirmWareReferenceInfoMapping.DefaultSelectedFirmWare);
                    }
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine("TOPO LOADING: LoadReferenceInforamtion REF_CONFIG_FILE_MISSING: " + global::ATV71TopologyPanel.Properties.Resources.REF_CONFIG_FILE_MISSING);
                    kernel.ServicesManager.NotifyError(ErrorLevel.NOT_SAVED, global::ATV71TopologyPanel.Properties.Resources.REF_CONFIG_FILE_MISSING);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("TOPO LOADING: LoadReferenceInforamtion ex.Message: " + ex.Message);
            }

            stopWatch.Stop();
        }

        /// <summary>
        /// Runs base.DestroyLayout first, then deletes the extracted file, then unlinks the combos.
        /// </summary>
        public override void DestroyLayout()
        {
            base.DestroyLayout();
            if (kernel != null && kernel.FilesManager.DataFolderZipped == true && tempFileInformation != null && tempFileInformation.Length > 0)
            {
                kernel.FilesManager.DeleteIsolatedStorageFile(tempFileInformation[1]);
                // Setting the array to null makes a second DestroyLayout skip the delete.
                tempFileInformation = null;
            }
            LinkATV71TopologyInterface(false);
        }

        private void LinkATV71TopologyInterface(bool linkState)
        {
            // Both option-board slots share one Items path but select into different attributes.
            LinksComboBox(linkState, comboBoxSlot1, SLOT_OB_NAME_ITEMS_PATH, SLOT1_OB_NAME_SELECTED_ITEM_PATH);
            LinksComboBox(linkState, comboBoxSlot2, SLOT_OB_NAME_ITEMS_PATH, SLOT2_OB_NAME_SELECTED_ITEM_PATH);
            LinksComboBox(linkState, comboBoxEncoderSlot, SLOT_EB_NAME_ITEMS_PATH, SLOT_EB_NAME_SELECTED_ITEM_PATH);
            // Reference data is loaded only when linking, never when unlinking.
            if (linkState == true)
            {
                referenceFilterUtility = new ReferenceFilterUtility();
                LoadReferenceInforamtion();
            }

        }

        /// <summary>
        /// When linking, it subscribes the selection handler and registers Items and SelectedItem
        /// with Linker; an empty itemsToLink skips the Items link. When unlinking, it removes the
        /// handler and both links. A new delegate for the same method and target removes the
        /// handler that was added.
        /// </summary>
        private void LinksComboBox(bool linkState, ComboBox comboBox, string itemsToLink, string selectedItemToLink)
        {
            Identifier itemsID = new Identifier(comboBox, IDENTIFIER_COMBO_ITEMS);
            Identifier selectedItemID = new Identifier(comboBox, IDENTIFIER_COMBO_SELECTED_ITEM);

            if (linkState == true)
            {
                comboBox.SelectedIndexChanged += new EventHandler(OnComboSelectedIndexChanged);

                if (itemsToLink != string.Empty)
                {
                    Linker.RegisterLink(itemsID, itemsToLink);
                }

                Linker.RegisterLink(selectedItemID, selectedItemToLink);

                // A new topology starts each linked combo at its first entry.
                if (EditionMode == TopologyEditionMode.FirstTopology && comboBox.Items.Count > 0)
                {
                    comboBox.SelectedIndex = 0;
                }
            }
            else
            {
                comboBox.SelectedIndexChanged -= new EventHandler(OnComboSelectedIndexChanged);

                if (this.Linker != null)
                {
                    Linker.UnRegisterLink(itemsID);
                    Linker.UnRegisterLink(selectedItemID);
                }
            }
        }
        /// <summary>
        /// Slot 2 is rebuilt first from slot 1's current selection, then slot 1 from slot 2's
        /// result. Mono raises SelectedIndexChanged on every CurrencyManager.Refresh, even for the
        /// same selection and while the other slot is still empty; OnComboSelectedIndexChanged
        /// lets the events raised while this runs pass.
        /// </summary>
        private void UpdateOptionBoardSlotsList()
        {
            // OnComboSelectedIndexChanged returns early while this flag is true, so the index
            // changes caused by the rebuild are not pushed to the model and do not start another
            // rebuild.
            isUpdatingOptionBoardSlots = true;
            UpdateOptionBoardSlotList(comboBoxSlot2);
            UpdateOptionBoardSlotList(comboBoxSlot1);
            isUpdatingOptionBoardSlots = false;
        }

        /// <summary>
        /// Adds or removes Resolver and Universal in the encoder combo for the selected firmware.
        /// For example, moving from V6.7IEXX.S383 to V6.1IEXX removes both, and if Resolver was the
        /// current text the first entry becomes selected.
        /// </summary>
        private void UpdateEncoderBoardList(ComboBox comboBox)
        {
            if (comboBox.Items.Contains(INVARIANT_EMPTY_ITEM))
            {
                comboBox.Items.Remove(INVARIANT_EMPTY_ITEM);
            }
            // Captured before any removal, because removing the selected entry changes Text.
            string currentValue = comboBox.Text;

            string strFirmVersion = string.Empty;
            if (comboBoxVersion.SelectedItem != null)
            {
                strFirmVersion = comboBoxVersion.SelectedItem.ToString();
            }
            // Resolver stays for all S383 firmwares, including V6.7.
            if (Version_S383.Contains(strFirmVersion) || Version_S383_V67.Contains(strFirmVersion))
            {
                if (!comboBox.Items.Contains(RESOLVER_ITEM))
                    comboBox.Items.Add(RESOLVER_ITEM);
            }
            else
            {
                if (comboBox.Items.Contains(RESOLVER_ITEM))
                {
                    comboBox.Items.Remove(RESOLVER_ITEM);
                    if (comboBox.Items.Count >= 0 && !string.IsNullOrEmpty(currentValue) && string.Equals(currentValue, RESOLVER_ITEM))
                        comboBox.SelectedIndex = 0;
                }
            }

            // Universal needs Version_S383_Exclude or V6.7. V1.3IEXX.S383 is in neither, so it
            // gets Resolver only.
            if (Version_S383_Exclude.Contains(strFirmVersion) || Version_S383_V67.Contains(strFirmVersion))
            {
                if (!comboBox.Items.Contains(UNIVERSAL_ITEM))
                    comboBox.Items.Add(UNIVERSAL_ITEM);
            }
            else
            {
                if (comboBox.Items.Contains(UNIVERSAL_ITEM))
                {
                    comboBox.Items.Remove(UNIVERSAL_ITEM);
                    if (comboBox.Items.Count >= 0 && !string.IsNullOrEmpty(currentValue) && string.Equals(currentValue, UNIVERSAL_ITEM))
                        comboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Rebuilds one slot's list from the not-classified boards plus every group list that does
        /// not contain the other slot's current text. So two boards from the same group cannot be
        /// chosen at once: if slot 1 holds Ethernet/IP, slot 2 gets no entry from the communication
        /// group. The earlier selection is then restored if it survived.
        /// </summary>
        private void UpdateOptionBoardSlotList(ComboBox comboBox)
        {
            // The other slot, whose text excludes a whole group from this slot.
            ComboBox targetComboBox = (comboBox == comboBoxSlot1) ? comboBoxSlot2 : comboBoxSlot1;
           
            // Captured before the list is cleared, because Text follows the bound list.
            string currentSelectedValue = comboBox.Text;

            // The list bound in the constructor. It is refilled in place and its CurrencyManager
            // is refreshed, instead of a new DataSource being bound.
            List<string> backupList = comboBox.DataSource as List<string>;
            CurrencyManager backupListInCurrencyManager = (CurrencyManager)comboBox.BindingContext[backupList];

            backupList.Clear();
            if (OB_NotClassifiedDeviceList.Contains(INVARIANT_EMPTY_ITEM))
                OB_NotClassifiedDeviceList.Remove(INVARIANT_EMPTY_ITEM);
            // Not-classified boards always head the list, before any group.
            backupList.AddRange(OB_NotClassifiedDeviceList.ToArray());

            string strFirmVersion = string.Empty;
            if (comboBoxVersion.SelectedItem != null)
            {
                strFirmVersion = comboBoxVersion.SelectedItem.ToString();
            }

            // Slot 2 gets group boards only while slot 1 is past its first entry. With slot 1 at
            // index 0, slot 2 lists only not-classified boards. Slot 1 always gets the groups.
            if ((comboBox != comboBoxSlot2) || (comboBoxSlot1.SelectedIndex != 0))
            {
                foreach (List<String> tempList in OB_ListOfgroupDeviceList)
                {
                    if (tempList.Contains(INVARIANT_EMPTY_ITEM))
                        tempList.Remove(INVARIANT_EMPTY_ITEM);

                    #region for ethernetIP filter
                    // Each firmware filter tests group list 0 and then edits the group being
                    // visited. The edits are made in place and persist into later rebuilds.
                    if (ExcludeEthernetIP_S383_VersionList.Contains(strFirmVersion))
                    {    
                        if(OB_ListOfgroupDeviceList[0].Contains(ETHERNET_IP_ITEM))
                        {
                            tempList.Remove(ETHERNET_IP_ITEM);
                        }  
                    }
                    else
                    {
                        if(!(OB_ListOfgroupDeviceList[0].Contains(ETHERNET_IP_ITEM)))
                        {
                            tempList.Add(ETHERNET_IP_ITEM);
                            tempList.Sort();
                        }
                    }
                    #endregion
                                
                    #region for commProtocol filter
                    // For older firmwares, the three newer protocol boards are taken out of the
                    // lists.
                    if(Versio_OLD_Version.Contains(strFirmVersion))
                    {
                        if (OB_ListOfgroupDeviceList[0].Contains(ETHERCAT_ITEM))
                        { 
                            tempList.Remove(ETHERCAT_ITEM);
                        }
                        if (OB_ListOfgroupDeviceList[0].Contains(RSTP_ITEM))
                        {
                            tempList.Remove(RSTP_ITEM);
                        }
                        if (OB_ListOfgroupDeviceList[0].Contains(PROFINET_ITEM))
                        {
                            tempList.Remove(PROFINET_ITEM);
                        }
                    }                       
                    else
                    {
                        if (!(OB_ListOfgroupDeviceList[0].Contains(ETHERCAT_ITEM)))
                        {
                            tempList.Add(ETHERCAT_ITEM);
                        }
                        if (!(OB_ListOfgroupDeviceList[0].Contains(RSTP_ITEM)))
                        {
                            tempList.Add(RSTP_ITEM);
                        }
                        if (!(OB_ListOfgroupDeviceList[0].Contains(PROFINET_ITEM)))
                        {
                            tempList.Add(PROFINET_ITEM);
                        }
                        // Re-sorted after additions, so added boards appear in alphabetical order.
                        tempList.Sort();
                    }
                    #endregion

                    // Removed again because the additions above can change the lists between
                    // loads.
                    if (tempList.Contains(WARTER_SOLUTION_ITEM))
                        tempList.Remove(WARTER_SOLUTION_ITEM);
                    if (tempList.Contains(MULTI_PUMP_ITEM))
                        tempList.Remove(MULTI_PUMP_ITEM);
                    if (tempList.Contains(CRANE_ITEM))
                        tempList.Remove(CRANE_ITEM);

                    #region ListOfgroupDevice
                    RemoveDuplicateItemsFromOBCLDeviceList(tempList);
                    // A group joins this slot's list only when the other slot's selection is not
                    // in it.
                    if (!tempList.Contains(targetComboBox.Text))
                        backupList.AddRange(tempList.ToArray());
                    #endregion
                }
            }

            // The list content changed while the DataSource stayed the same, so the
            // CurrencyManager has to reread it. IndexOf gives -1 when the previous selection was
            // filtered out. Mono's combo drops its selection on Refresh while the position stays,
            // so the selection is set again from the position.
            backupListInCurrencyManager.Refresh();
            backupListInCurrencyManager.Position = backupList.IndexOf(currentSelectedValue);
            // The position is -1 when the old value was filtered out, which leaves the slot with
            // no selection.
            comboBox.SelectedIndex = backupListInCurrencyManager.Position;


        }

        /// <summary>
        /// Raised for both slots and the encoder, and pushes the chosen text to the linked model
        /// attribute. A slot change rebuilds both slot lists, since each filters on the other.
        /// Under Mono it is also raised when the selected entry is removed, leaving no selection,
        /// and for each refresh while the slot lists are rebuilt; those events are let pass.
        /// </summary>
        private void OnComboSelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboSender = (ComboBox)sender;
            // Events with no selection, and events raised during a slot rebuild, are ignored.
            if (comboSender.SelectedIndex < 0 || isUpdatingOptionBoardSlots)
                return;

            if (comboSender == comboBoxSlot1 || comboSender == comboBoxSlot2)
            {
                if (comboSender.SelectedItem != null)
                {
                    // A process-channel board marks the process parameters as modified before the
                    // rebuild.
                    if (ProcessChannelSupportedList.Contains(comboSender.SelectedItem.ToString()))
                    {
                        updateProcessChannelAttribute();
                    }
                }
                // Both slots are rebuilt because each slot's list depends on the other's choice.
                UpdateOptionBoardSlotsList();                
            }
        

            Identifier identifier = new Identifier(comboSender, IDENTIFIER_COMBO_SELECTED_ITEM);
            // Reads the text through the index, which works for string items and bound items
            // alike.
            string strValue = (comboSender.Items[comboSender.SelectedIndex]).ToString();
            // The model receives the chosen text under the combo's SelectedItem link.
            Linker.ChangeModelData(identifier, (string)strValue);
            // Updates the arrows and the OK state after each accepted change.
            SetNotifierImages();     
       
        }

        /// <summary>
        /// Writes the string "true" to the ProcessParameterModified attribute. It does nothing when
        /// envPm is not set or the attribute is missing.
        /// </summary>
        private void updateProcessChannelAttribute()
        {
            if(envPm != null)
            {
                ParametersManager.Valorizations.Attributes.IAttribute procParametrAttribute = (IAttribute)envPm.GetElement(procParamModifiedAttributePath);
                if (procParametrAttribute != null)
                {
                    procParametrAttribute.ChangeFrom(this, "true");
                }
            }
        }

        /// <summary>
        /// Linker calls this when a linked model value changes. A Label receives the value as text.
        /// For an Identifier, an Items change refills the combo and a SelectedItem change selects
        /// the value; reference and version selections are also copied to their displayed
        /// attributes.
        /// </summary>
        public override void NotificationLinkedDataHasChanged(object objectId, object newValue)
        {
            if (objectId is Label)
            {     
                ((Label)objectId).Text = newValue.ToString();
            }

            if (objectId is Identifier)
            {
                Identifier identifier = (Identifier)objectId;

                if (identifier.Control is ComboBox)
                {
                    ComboBox comboBoxDestination = (ComboBox)identifier.Control;

                    if (identifier.PropertyName == IDENTIFIER_COMBO_ITEMS)
                    {
                     
                        // Slot combos ignore newValue and are rebuilt from the lists read in
                        // BuildLayout, since their contents depend on the firmware and on the
                        // other slot.
                        if (comboBoxDestination == comboBoxSlot1 || comboBoxDestination == comboBoxSlot2)
                        {
                            UpdateOptionBoardSlotsList();
                        }
                        else
                        {
                                // The pushed list is copied before the combo is cleared.
                                System.Collections.ArrayList ItemsList = new System.Collections.ArrayList((System.Collections.IList)newValue);
                                comboBoxDestination.Items.Clear();
                                if (comboBoxDestination == comboBoxEncoderSlot)
                                {
                                    // The encoder combo gets the not-classified boards first, then
                                    // the firmware-specific Resolver and Universal entries, then
                                    // the model's items below.
                                    comboBoxDestination.Items.AddRange(EB_NotClassifiedDeviceList.ToArray());
                                    comboBoxDestination.Items.Remove(INVARIANT_EMPTY_ITEM);
                                    this.UpdateEncoderBoardList(comboBoxEncoderSlot);

                                }


                                for (int i = 0; i < ItemsList.Count; i++)
                                {
                                    ItemsList[i] = CustomizeComboItem(false, comboBoxDestination, ItemsList[i].ToString());


                                }

                                foreach (object itemInList in ItemsList)
                                {

                                    // Model items are added after the placeholder is skipped and
                                    // entries already present are skipped, so none appears twice.
                                    if ((itemInList.ToString() != INVARIANT_EMPTY_ITEM) && (!(comboBoxDestination.Items.Contains(itemInList))))
                                    {
                                        comboBoxDestination.Items.Add(itemInList.ToString());                                        
                                    }
                                }

                            }
                        }

                    else if (identifier.PropertyName == IDENTIFIER_COMBO_SELECTED_ITEM)
                    {
                            // The model's selected value is applied through CustomizeComboItem.
                            comboBoxDestination.SelectedItem = CustomizeComboItem(false, comboBoxDestination, newValue.ToString());

                            if (comboBoxDestination == comboBoxReference)
                            {
                                ParametersManager.Valorizations.Attributes.IAttribute dispRefAssociated = ParametersManager.Valorizations.ElementPath.GetAttribute(DISPLAYED_REFERENCE_SELECTED_ITEM_PATH, kernel);
                                if (dispRefAssociated != null)
                                {
                                    // The displayed copy receives the raw value the model pushed.
                                    dispRefAssociated.ChangeFrom(this, newValue);
                                }
                            }

                            else if (comboBoxDestination == comboBoxVersion)
                            {
                                ParametersManager.Valorizations.Attributes.IAttribute dispFwAssociated = ParametersManager.Valorizations.ElementPath.GetAttribute(DISPLAYED_FIRMWARE_VERSION_SELECTED_ITEM_PATH, kernel);
                                if (dispFwAssociated != null)
                                {
                                    dispFwAssociated.ChangeFrom(this, newValue);
                                }
                            }


                    }
                }
            }
        }

        private string CustomizeComboItem(bool reset, ComboBox comboBox, string item)
        {
            string newComboItem = item;

            
            return newComboItem;
        }

        /// <summary>
        /// Locks the firmware combo outside a first topology. When a protocol id is active, it
        /// checks that the slots suit it. With MODBUS_TCP_ID or EtherNet_ID, for example, slot 1
        /// "Profinet" with slot 2 "None" sets OK true, and slot 1 "None" with slot 2 "None" sets it
        /// false. Any other non-empty id sets it true.
        /// </summary>
        private void OnTopologySettingsModified(object sender, EventArgs e)
        {
            if (currentTopologyMode != TopologyEditionMode.FirstTopology)
            {
                comboBoxVersion.Enabled = false; 
            }


            if (!string.IsNullOrEmpty(activeProtocolString))
            {
                if (activeProtocolString == MODBUS_TCP_ID ||
                    activeProtocolString == EtherNet_ID)
                {
                    // Slot 1 holds a MODBUSTCPSupported board, so slot 2 may hold an entry from
                    // either list.
                    if (MODBUSTCPSupported.Contains(comboBoxSlot1.SelectedItem.ToString()))
                    {
                        if (MODBUSTCPSupported.Contains(comboBoxSlot2.SelectedItem.ToString()) ||
                            COMMONLYSupported.Contains(comboBoxSlot2.SelectedItem.ToString()))
                        {
                            topologyBtnState.ChangeFrom(this, true);
                        }
                        else
                        {
                            topologyBtnState.ChangeFrom(this, false);

                        }

                    }
                    else if (COMMONLYSupported.Contains(comboBoxSlot1.SelectedItem.ToString()))
                    {
                        if (MODBUSTCPSupported.Contains(comboBoxSlot2.SelectedItem.ToString()))
                        {
                            topologyBtnState.ChangeFrom(this, true);
                        }
                        else
                        {
                            topologyBtnState.ChangeFrom(this, false);

                        }
                    }

                else
                    {
                        // Slot 1 holds a board in neither list, so OK is off whatever slot 2
                        // holds.
                        topologyBtnState.ChangeFrom(this, false);
                    }
                }
                else
                {
                    topologyBtnState.ChangeFrom(this, true);
                }
            }
          
        }

        /// <summary>
        /// Restores a saved topology. It rebuilds the slot and encoder lists for the saved
        /// firmware, picks the reference attribute for that firmware, and selects the matching
        /// ReferenceInfo. It then narrows voltage, power and, if needed, the firmware list. Nothing
        /// happens when the firmware attribute is missing.
        /// </summary>
        private void InitializeModifyTopology()
        {
            ParametersManager.Valorizations.Attributes.IAttribute firmwareAttrib =
                    ParametersManager.Valorizations.ElementPath.GetAttribute(FIRMWARE_VERSION_SELECTED_ITEM_PATH, kernel);
            ParametersManager.Valorizations.Attributes.IAttribute activeReferenceAttrib;
            string activeReference = string.Empty;
            ReferenceInfo tempRefInfo = null;

            if (firmwareAttrib != null)
            {
                this.UpdateOptionBoardSlotsList();
                this.UpdateEncoderBoardList(comboBoxEncoderSlot);

                // Exact versions are checked first, then the version lists, with the plain
                // reference attribute as the fallback. The lists are disjoint, so at most one
                // branch matches.
                if(firmwareAttrib.AsString() == VERSION_VHP)
                    activeReferenceAttrib = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_VHP, kernel);
                else if(firmwareAttrib.AsString() == VERSION_AFE)
                    activeReferenceAttrib = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_AFE, kernel);
                else if(firmwareAttrib.AsString() == VERSION_SIZE5A)
                    activeReferenceAttrib = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_SIZE5A, kernel);
                else if(String.Compare(firmwareAttrib.AsString(), VERSION_WATER_COOLED) == 0)
                   activeReferenceAttrib = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_WATERC, kernel);
                else if (Version_S383.Contains(firmwareAttrib.AsString()))
                    activeReferenceAttrib = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_S383, kernel);
                else if (firmwareAttrib.AsString() == VERSION_FUSION)
                    activeReferenceAttrib = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_FUSION, kernel);
                else if (VERSION_RSX.Contains(firmwareAttrib.AsString()))
                    activeReferenceAttrib = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_RSX, kernel);
                else if (Version_S383_V67.Contains(firmwareAttrib.AsString()))
                   activeReferenceAttrib = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_S383_V67, kernel);
                else
                    activeReferenceAttrib = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH, kernel);
                
                if (activeReferenceAttrib != null)
                {
                    activeReference = activeReferenceAttrib.AsString();
                }

                // Matches by the Reference string, not by object identity, since the combo holds
                // ReferenceInfo instances built from the filter file.
                foreach (var item in comboBoxReference.Items)
                {
                    ReferenceInfo refInfo = item as ReferenceInfo;
                    if (refInfo.Reference == activeReference)
                    {
                        tempRefInfo = refInfo;
                        break;
                    }
                }

                if (tempRefInfo != null)
                {
                    comboBoxReference.SelectedItem = tempRefInfo;
                    // Returns [voltages, powers] or [voltages, powers, firmwares]. Each of the
                    // first two holds "All.." plus the reference's own value.
                    List<List<String>> generatedList = SetFilterForSelectedReference(tempRefInfo);

                    #region regenerate for cmbVoltage
                    cmbVoltage.DataSource = null;
                    cmbVoltage.DataSource = generatedList[0];
                    // simulating user selection
                    if (cmbVoltage.Items.Count > 2)
                    {
                        cmbVoltage.SelectedIndex = 0;
                    }
                    else
                    {
                        cmbVoltage.SelectedIndex = 1;
                    }

                    #endregion

                    #region regenerate for cmbPower
                    cmbPower.DataSource = null;
                    cmbPower.DataSource = generatedList[1];
                    // simulating user selection
                    if (cmbPower.Items.Count > 2)
                    {
                        cmbPower.SelectedIndex = 0;
                    }
                    else
                    {
                        cmbPower.SelectedIndex = 1;
                    }

                    #endregion

                    #region regenerate for comboBoxVersion
                    // A third list exists only when the selected firmware does not support this
                    // reference, and then the version combo is rebound to that firmware list.
                    if (generatedList.Count > 2)
                    {
                        comboBoxVersion.DataSource = null;
                        comboBoxVersion.DataSource = generatedList[2];
                        // Rebinding the version combo can change the other two selections, so the
                        // reference's voltage and power are selected again.
                        cmbVoltage.SelectedIndex = 1;
                        cmbPower.SelectedIndex = 1;
                        // simulating user selection
                        if (comboBoxVersion.Items.Count > 2)
                        {
                            comboBoxVersion.SelectedIndex = 0;
                        }
                        else
                        {
                            comboBoxVersion.SelectedIndex = 1;
                        }
                    }

                    #endregion
                }
                SetNotifierImages();
                // After the restore, OK is forced off even if SetNotifierImages enabled it, so a
                // modify session needs a change before OK.
                topologyBtnState.ChangeFrom(this, false);
            }

        }

        /// <summary>
        /// Compares the combo's new value with its snapshot, found by the control's Name. A
        /// reference is compared by its Reference string; other combos compare ToString text. On a
        /// difference it shows the partial factory setting warning. Cancel writes the old value
        /// back; accepting re-snapshots, marks the warning as shown and enables OK.
        /// </summary>
        private void CheckForPartialFactorySetting(ComboBox cmbBox)
        {
            object oldValue = null;
            ReferenceInfo curReferenceInfo = null;
            bool showPartialFactorySettingWarning = false;
            #region  Getting old value of the control
            if (cmbBox.Name == "comboBoxReference")
            {
                // For the reference combo, the snapshot is the ReferenceInfo object itself; for
                // the others it is a string.
                oldValue = currentReferenceValue;
                if (cmbBox.SelectedItem != null)
                {
                    curReferenceInfo = cmbBox.SelectedItem as ReferenceInfo;
                }
            }
            else if (cmbBox.Name == "comboBoxVersion")
            {
                oldValue = currentVersionValue;
            }
            else if (cmbBox.Name == "comboBoxSlot1")
            {
                oldValue = currentSlot1Value;
            }
            else if (cmbBox.Name == "comboBoxSlot2")
            {
                oldValue = currentSlot2Value;
            }
            else if (cmbBox.Name == "comboBoxEncoderSlot")
            {
                oldValue = currentEncoderValue;
            }
            else if (cmbBox.Name == "cmbPower")
            {
                oldValue = currentPowerValue;
            }
            else if (cmbBox.Name == "cmbVoltage")
            {
                oldValue = currentVoltageValue;
            }


            #endregion
            if (cmbBox.SelectedItem != null)
            {
                #region comparision based on panel to find that the user has changed values to show the partial factory setting. 
                ReferenceInfo oldReferenceInfo = oldValue as ReferenceInfo;
                if (curReferenceInfo != null && curReferenceInfo.Reference != oldReferenceInfo.Reference)
                {
                    showPartialFactorySettingWarning = true;
                }
                else if (cmbBox.SelectedItem.ToString() != oldValue.ToString())
                {
                    showPartialFactorySettingWarning = true;
                }
                #endregion comparision based on panel.
                if (showPartialFactorySettingWarning == true)
                {
                    DD.FM.Architecture.FunctionsManagerBrick fMBrick = kernel.ElementsProvider.GetElement<DD.FM.Architecture.FunctionsManagerBrick>(cFunctionManagerBrickPath);

                    IList<string> labelsList = new List<string>();
                    string queryMessage = string.Empty;

                    if(comboBoxVersion.SelectedItem!=null && comboBoxVersion.SelectedItem.ToString().CompareTo(VERSION_FUSION) == 0)
                    {
                        queryMessage = global::ATV71TopologyPanel.Properties.Resources.PARTIAL_FACTORY_SETTINGS + "\r\n\r\n" + global::ATV71TopologyPanel.Properties.Resources.PARTIAL_FACTORY_SETTINGS_QES;
                    }
                    else
                    {
                        queryMessage = global::ATV71TopologyPanel.Properties.Resources.PARTIAL_FACTORY_SETTINGS + "\r\n\r\n" + global::ATV71TopologyPanel.Properties.Resources.PARTIAL_FACTORY_SETTINGS_QES;
                    }
                            

                    labelsList.Add(queryMessage);

                    // The dialog receives the message list wrapped in an object array.
                    if (PartialFactorySettingSafetyWarning.ModalResult.mrCancel == PartialFactorySettingSafetyWarning.ShowModal(kernel, new object[] { labelsList }))
                    {
                        // The flag stays false, so the next change asks again.
                        cmbBox.SelectedItem = oldValue;
                        isPartialFactoryMsgShown = false;


                    }
                    else
                    {
                        // The accepted values become the new baseline for later comparisons.
                        this.SetInforamtionForModifyTopology();
                        isPartialFactoryMsgShown = true;
                        topologyBtnState.ChangeFrom(this, true);
                    }
                }
            }
        }

        /// <summary>
        /// Bound to SelectionChangeCommitted on the slot and encoder combos, which WinForms raises
        /// only for user changes. In modify mode it runs the partial factory setting check and
        /// filters nothing.
        /// </summary>
        private void Modify_Topology(object sender, EventArgs e)
        {
            ComboBox comboBoxTemp = sender as ComboBox;
            if (currentTopologyMode == TopologyEditionMode.ModifyTopology)
            {
                if (isPartialFactoryMsgShown == false)
                {
                    this.CheckForPartialFactorySetting(comboBoxTemp);
                }
            }

        }
        
        private void comboBoxVersion_SelectedIndexChanged(object sender, EventArgs e)
        {         
                // Bound to SelectedIndexChanged, so it runs for programmatic changes as well and
                // keeps the arrows current.
                SetNotifierImages();              
        }
        /// <summary>
        /// Bound to SelectionChangeCommitted on the version, reference, voltage and power combos.
        /// In modify mode the warning comes first, and cancelling it skips all filtering for this
        /// event. Otherwise the changed combo narrows the others, choosing "All.." resets them, and
        /// the arrows and OK state are refreshed.
        /// </summary>
        private void Referece_Filter(object sender, EventArgs e)
        {
            ComboBox comboBoxTemp = sender as ComboBox;
            bool abortUserEvent = false;
            if (currentTopologyMode == TopologyEditionMode.ModifyTopology)
            {
                if (isPartialFactoryMsgShown == false)
                {
                    this.CheckForPartialFactorySetting(comboBoxTemp);
                    // Still false after the check means the dialog was cancelled or no change was
                    // found.
                    if (isPartialFactoryMsgShown == false)
                    {
                        abortUserEvent = true;
                    }
                }
            }

            if (!abortUserEvent)
            {
                if (comboBoxTemp.Name == "comboBoxVersion")
                {
               
                    if (comboBoxTemp.SelectedItem != null)
                    {
                        this.SetFilterForFirmwareVersion(comboBoxTemp.SelectedItem.ToString());
                    }
                }
           
       
                if (comboBoxTemp.Name == "comboBoxReference")
                {
                    ReferenceInfo referenceInfo = comboBoxTemp.SelectedItem as ReferenceInfo;
                    if (referenceInfo != null)
                    {
                        SetFilterForReference(referenceInfo);
                    }
                }
                else if (comboBoxTemp.Name == "cmbVoltage")
                {
                    if (comboBoxTemp.SelectedItem != null)
                    {
                        string selectedVoltage = comboBoxTemp.SelectedItem.ToString();
                        if (selectedVoltage != DEFAULT_ALL)
                        {
                            SetFilterForVoltage(selectedVoltage);
                        }
                        else
                        {
                            this.ReInitializeComboBoxs();
                        }
                    }
                }
                else if (comboBoxTemp.Name == "cmbPower")
                {
                    if (comboBoxTemp.SelectedItem != null)
                    {
                        string selectedPower = comboBoxTemp.SelectedItem.ToString();
                        if (selectedPower != DEFAULT_ALL)
                        {
                            this.SetFilterForPower(selectedPower);
                        }
                        else
                        {
                            this.ReInitializeComboBoxs();
                        }
                    }
                }
                SetNotifierImages();
            }
        }

        /// <summary>
        /// Narrows voltage, power and possibly firmware to the chosen reference. With voltage
        /// ["All..", value], Count 2 selects index 1, the reference's own value. Choosing "All.."
        /// as the reference resets the combos instead.
        /// </summary>
        private void SetFilterForReference(ReferenceInfo referenceInfo)
        {
            if ((referenceInfo.Reference != DEFAULT_ALL))
            {
                List<List<String>> generatedList = SetFilterForSelectedReference(referenceInfo);
                #region regenerate for cmbVoltage
                if (cmbVoltage != null)
                {
                    cmbVoltage.DataSource = null;
                    cmbVoltage.DataSource = generatedList[0];
                    // simulating user selection
                    if (cmbVoltage.Items.Count == 2)
                    {
                        cmbVoltage.SelectedIndex = 1;
                    }
                    else
                    {
                        cmbVoltage.SelectedIndex = 0;
                    }

                }
                #endregion

                #region regenerate for cmbPower
                if (cmbPower != null)
                {
                    cmbPower.DataSource = null;
                    cmbPower.DataSource = generatedList[1];
                    // simulating user selection
                    if (cmbPower.Items.Count == 2)
                    {
                        cmbPower.SelectedIndex = 1;
                    }
                    else
                    {
                        cmbPower.SelectedIndex = 0;
                    }
                }
                #endregion

                #region regenerate for comboBoxVersion
                if (comboBoxVersion != null)
                {
                    // The firmware combo changes only when SetFilterForSelectedReference added a
                    // third list, that is, when the current firmware does not support this
                    // reference.
                    if (generatedList.Count > 2)
                    {
                        comboBoxVersion.DataSource = null;
                        comboBoxVersion.DataSource = generatedList[2];
                        // simulating user selection
                        if (comboBoxVersion.Items.Count > 2)
                        {
                            comboBoxVersion.SelectedIndex = 0;
                        }
                        else
                        {
                            comboBoxVersion.SelectedIndex = 1;
                        }
                    }
                }
                #endregion

            }
            else
            {
                this.ReInitializeComboBoxs();
            }

        }

        /// <summary>
        /// Updates labelInformation for the firmware. It keeps the selected reference if that
        /// firmware's mapping entry lists it, otherwise it repopulates the references. In every
        /// case it rebuilds the slot and encoder lists. "All.." repopulates the versions and resets
        /// the combos.
        /// </summary>
        private void SetFilterForFirmwareVersion(string selectedFirmWareVersion)
        {
            if (selectedFirmWareVersion == DEFAULT_ALL)
            {
                this.PoplulateFirmwareVersions();
                this.ReInitializeComboBoxs();
            }
            else
            {
                if (selectedFirmWareVersion != VERSION_VHP)
                {
                   if(CanOPen_NotSupportedFWList.Contains(selectedFirmWareVersion))
                    {
                        labelInformation.Visible = true;
                    }
                   else if (selectedFirmWareVersion == VERSION_FUSION)
                    {
                        labelInformation.Visible = true;
                        labelInformation.Text = global::ATV71TopologyPanel.Properties.Resources.FUSION_INFORMATION;

                    }
                    else
                    {
                        labelInformation.Visible = false;
                    }
                }
                else
                {
                    labelInformation.Visible = false;
                }

                if (comboBoxReference.SelectedItem != null)
                {
                    ReferenceInfo refItem = comboBoxReference.SelectedItem as ReferenceInfo;
                    // A wildcard reference is always repopulated for the new firmware.
                    if (refItem.Reference == DEFAULT_ALL)
                    {
                        this.PopulateReferenceDependancies(selectedFirmWareVersion);
                    }
                    else
                    {
                        foreach (var firmWareObj in referenceFilterUtility.FirmWareReferenceInfoMapping.FirmWareReferenceInfoCollObj )
                        {                            
                            // The loop stops at the first entry that names this firmware, either
                            // exactly or within a '|' list.
                            if (firmWareObj.FirmWareVersion == selectedFirmWareVersion)
                            {
                                if (firmWareObj.ReferenceInfoCollection.Contains(refItem))
                                {
                                    break;
                                }
                                else
                                {
                                    this.PopulateReferenceDependancies(selectedFirmWareVersion);
                                    break;
                                }
                            }
                            else if (firmWareObj.FirmWareVersion.Contains("|"))
                            {
                                // An entry such as "V6.1IEXX|V6.5IEXX" covers each firmware in its
                                // split parts, so selecting V6.5IEXX matches it.
                                if (Array.IndexOf(firmWareObj.FirmWareVersion.Split('|'), selectedFirmWareVersion) >= 0)
                                {
                                    if (firmWareObj.ReferenceInfoCollection.Contains(refItem))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        this.PopulateReferenceDependancies(selectedFirmWareVersion);
                                        break;
                                    }
                                }                                
                            }
                        }
                    }
                }
            }

            // Slot and encoder contents depend on the firmware, so both are rebuilt after any
            // firmware change.
            this.UpdateOptionBoardSlotsList();
            this.UpdateEncoderBoardList(comboBoxEncoderSlot);
        }

        /// <summary>
        /// Filters references by the chosen power and the current voltage, and rebinds the
        /// reference combo. When exactly two entries remain it selects index 1 and lists that
        /// reference's firmwares; otherwise it selects index 0 and lists firmwares for the whole
        /// collection. The voltage combo is then rebuilt from the distinct voltages of the result.
        /// </summary>
        private void SetFilterForPower(string selectedPower)
        {
            if (cmbVoltage.SelectedItem != null)
            {
                string selectedVoltage = cmbVoltage.SelectedItem.ToString();
                List<ReferenceInfo> refCollection = referenceFilterUtility.GetFilteredReferenceForSelectedPower(selectedPower, selectedVoltage);
                List<string> filteredFirmwareList = null;
                comboBoxReference.DataSource = null;
                comboBoxReference.DataSource = refCollection;
                comboBoxReference.DisplayMember = "Reference";
                // simulating user selection
                if (comboBoxReference.Items.Count == 2)
                {
                    comboBoxReference.SelectedIndex = 1;
                    if (comboBoxReference.SelectedItem != null)
                    {
                        ReferenceInfo currentReferenceInfo = comboBoxReference.SelectedItem as ReferenceInfo;
                        filteredFirmwareList = referenceFilterUtility.GetFirmWareListForReference(currentReferenceInfo);
                    }
                }
                else
                {
                    comboBoxReference.SelectedIndex = 0;
                    filteredFirmwareList = referenceFilterUtility.GetFirmWareListForReference(refCollection);
                }

                if (filteredFirmwareList != null)
                {
                    // A concrete firmware that is still allowed is kept. It is replaced only when
                    // the filtered list lacks it.
                    if (comboBoxVersion.SelectedItem.ToString() != DEFAULT_ALL)
                    {
                        if (!filteredFirmwareList.Contains(comboBoxVersion.SelectedItem.ToString()))
                        {
                            comboBoxVersion.DataSource = null;
                            comboBoxVersion.DataSource = filteredFirmwareList;
                            // simulating user selection
                            if (comboBoxVersion.Items.Count == 2)
                            {
                                comboBoxVersion.SelectedIndex = 1;
                            }
                            else
                            {
                                comboBoxVersion.SelectedIndex = 0;
                            }
                        }
                    }
                    else
                    {
                        comboBoxVersion.DataSource = null;
                        comboBoxVersion.DataSource = filteredFirmwareList;
                    }
                }
                // DataSource is cleared first because Items cannot be edited while the combo is
                // data-bound.
                cmbVoltage.DataSource = null;
                cmbVoltage.Items.Clear();
                foreach (var item in refCollection)
                {
                    if (!cmbVoltage.Items.Contains(item.Voltage))
                    {
                        cmbVoltage.Items.Add(item.Voltage);
                    }
                }
                // simulating user selection
                if (cmbVoltage.Items.Count == 2)
                {
                    cmbVoltage.SelectedIndex = 1;
                }
                else
                {
                    cmbVoltage.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Mirrors SetFilterForPower with the roles swapped: references are filtered by the chosen
        /// voltage and current power, and the power combo is rebuilt from the distinct powers. Here
        /// the firmware combo also gets a selection after rebinding in the "All.." case.
        /// </summary>
        private void SetFilterForVoltage(string selectedVoltage)
        {
            if (cmbPower.SelectedItem != null)
            {
                string selectedPower = cmbPower.SelectedItem.ToString();
                List<ReferenceInfo> refCollection = referenceFilterUtility.GetFilteredReferenceForSelectedVoltage(selectedVoltage, selectedPower);
                List<string> filteredFirmwareList = null;
                comboBoxReference.DataSource = null;
                comboBoxReference.DataSource = refCollection;
                comboBoxReference.DisplayMember = "Reference";
                // simulating user selection
                if (comboBoxReference.Items.Count == 2)
                {
                    comboBoxReference.SelectedIndex = 1;
                    if (comboBoxReference.SelectedItem != null)
                    {
                        ReferenceInfo currentReferenceInfo = comboBoxReference.SelectedItem as ReferenceInfo;
                        filteredFirmwareList = referenceFilterUtility.GetFirmWareListForReference(currentReferenceInfo);
                    }
                }
                else
                {
                    comboBoxReference.SelectedIndex = 0;
                    filteredFirmwareList = referenceFilterUtility.GetFirmWareListForReference(refCollection);
                }

                if (filteredFirmwareList != null)
                {
                    if (comboBoxVersion.SelectedItem.ToString() != DEFAULT_ALL)
                    {
                        if (!filteredFirmwareList.Contains(comboBoxVersion.SelectedItem.ToString()))
                        {
                            comboBoxVersion.DataSource = null;
                            comboBoxVersion.DataSource = filteredFirmwareList;
                            // simulating user selection
                            if (comboBoxVersion.Items.Count == 2)
                            {
                                comboBoxVersion.SelectedIndex = 1;
                            }
                            else
                            {
                                comboBoxVersion.SelectedIndex = 0;
                            }
                        }
                    }
                    else
                    {
                        comboBoxVersion.DataSource = null;
                        comboBoxVersion.DataSource = filteredFirmwareList;
                        // simulating user selection
                        if (comboBoxVersion.Items.Count == 2)
                        {
                            comboBoxVersion.SelectedIndex = 1;
                        }
                        else
                        {
                            comboBoxVersion.SelectedIndex = 0;
                        }
                    }
                }

                cmbPower.DataSource = null;
                cmbPower.Items.Clear();
                foreach (var item in refCollection)
                {
                    if (!cmbPower.Items.Contains(item.Power))
                    {
                        cmbPower.Items.Add(item.Power);
                    }
                }
                // simulating user selection
                if (cmbPower.Items.Count == 2)
                {
                    cmbPower.SelectedIndex = 1;
                }
                else
                {
                    cmbPower.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Outside modify mode it repopulates the firmware list. Then it refills reference, power
        /// and voltage for the selected firmware. It does nothing when no firmware is selected.
        /// </summary>
        private void ReInitializeComboBoxs()
        {
            if (comboBoxVersion.SelectedItem != null)
            {
                if (currentTopologyMode != TopologyEditionMode.ModifyTopology)
                this.PoplulateFirmwareVersions();

                this.PopulateReferenceDependancies(comboBoxVersion.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Runs on OK. When reference data was loaded, it writes the firmware and its displayed
        /// copy. Unless the reference is "All..", it writes the displayed reference and the
        /// firmware-specific reference attribute, then slot 2's board. Voltage and power are then
        /// written unless they hold "All..".
        /// </summary>
        private void SetUserSelectedValueToModel()
        {
            if (referenceFilterUtility.FirmWareReferenceInfoMapping != null)
            {
                ParametersManager.Valorizations.Attributes.IAttribute activeFirmwarePathDisplay = ParametersManager.Valorizations.ElementPath.GetAttribute(DISPLAYED_FIRMWARE_VERSION_SELECTED_ITEM_PATH, kernel);
                ParametersManager.Valorizations.Attributes.IAttribute activeFirmwarePath = ParametersManager.Valorizations.ElementPath.GetAttribute(FIRMWARE_VERSION_SELECTED_ITEM_PATH, kernel);
                ParametersManager.Valorizations.Attributes.IAttribute activeReferencePath;
                string strFirmware = string.Empty;
                if (comboBoxVersion.SelectedItem != null)
                {
                  strFirmware = comboBoxVersion.SelectedItem.ToString();
                }

                //pushing slected value to  model
                if (activeFirmwarePath != null && comboBoxVersion.SelectedItem != null)
                {
                    activeFirmwarePath.ChangeFrom(this, strFirmware);
                }
                if (activeFirmwarePathDisplay != null && comboBoxVersion.SelectedItem != null)
                {
                    activeFirmwarePathDisplay.ChangeFrom(this, strFirmware);
                }
                ReferenceInfo refItem = null;
                refItem = comboBoxReference.SelectedItem as ReferenceInfo;
                if (refItem.Reference != DEFAULT_ALL)
                {
                    ParametersManager.Valorizations.Attributes.IAttribute dispRef = ParametersManager.Valorizations.ElementPath.GetAttribute(DISPLAYED_REFERENCE_SELECTED_ITEM_PATH, kernel);
                    if (dispRef != null)
                    {
                        dispRef.ChangeFrom(this, refItem.Reference);
                    }

                    // Same firmware-to-attribute choice as InitializeModifyTopology, so the value
                    // written here is the one read back in modify mode.
                    if (strFirmware == VERSION_VHP)
                    {
                        activeReferencePath = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_VHP, kernel);
                        if (activeReferencePath != null)
                        {
                            activeReferencePath.ChangeFrom(this, refItem.Reference);
                        }
                    }
                    else if (strFirmware == VERSION_AFE)
                    {
                        activeReferencePath = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_AFE, kernel);
                        if (activeReferencePath != null)
                        {
                            activeReferencePath.ChangeFrom(this, refItem.Reference);
                        }
                    }
                    else if (strFirmware == VERSION_SIZE5A)
                    {
                        activeReferencePath = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_SIZE5A, kernel);
                        if (activeReferencePath != null)
                        {
                            activeReferencePath.ChangeFrom(this, refItem.Reference);
                        }
                    }
                    else if (strFirmware == VERSION_WATER_COOLED)
                    {
                        activeReferencePath = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_WATERC, kernel);
                        if (activeReferencePath != null)
                        {
                            activeReferencePath.ChangeFrom(this, refItem.Reference);
                        }
                    }
                    else if (Version_S383.Contains(strFirmware))
                    {
                        activeReferencePath = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_S383, kernel);
                        if (activeReferencePath != null)
                        {
                            activeReferencePath.ChangeFrom(this, refItem.Reference);
                        }
                    }
                    else if (Version_S383_V67.Contains(strFirmware))
                    {
                        activeReferencePath = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_S383_V67, kernel);
                        if (activeReferencePath != null)
                        {
                            activeReferencePath.ChangeFrom(this, refItem.Reference);
                        }
                    }
                    else if (strFirmware == VERSION_FUSION)
                    {
                        activeReferencePath = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_FUSION, kernel);
                        if (activeReferencePath != null)
                        {
                            activeReferencePath.ChangeFrom(this, refItem.Reference);
                        }
                    }
                    else if (VERSION_RSX.Contains(strFirmware))
                    {
                        activeReferencePath = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH_RSX, kernel);
                        if (activeReferencePath != null)
                        {
                            activeReferencePath.ChangeFrom(this, refItem.Reference);
                        }
                    }
                    else
                    {
                        activeReferencePath = ParametersManager.Valorizations.ElementPath.GetAttribute(REFERENCE_SELECTED_ITEM_PATH, kernel);
                        if (activeReferencePath != null)
                        {
                            activeReferencePath.ChangeFrom(this, refItem.Reference);
                        }
                    }
                }

                // The slot combos also push each change through Linker in
                // OnComboSelectedIndexChanged.
                if (comboBoxSlot2.SelectedItem != null)
                {
                    ParametersManager.Valorizations.Attributes.IAttribute activeOptionBoardPath = ParametersManager.Valorizations.ElementPath.GetAttribute(SLOT2_OB_NAME_SELECTED_ITEM_PATH, kernel);
                    if (activeOptionBoardPath != null)
                    {
                        activeOptionBoardPath.ChangeFrom(this, comboBoxSlot2.SelectedItem.ToString());
                    }
                }               
            }

            if (cmbVoltage.SelectedItem.ToString() != DEFAULT_ALL)
            {
                ParametersManager.Valorizations.Attributes.IAttribute activeVoltagePath = ParametersManager.Valorizations.ElementPath.GetAttribute(SUPPLY_SELECTED_ITEM_VOLTAGE_PATH, kernel);
                if (activeVoltagePath != null)
                {
                    activeVoltagePath.ChangeFrom(this, cmbVoltage.SelectedItem.ToString());
                }
            }
            if (cmbPower.SelectedItem.ToString() != DEFAULT_ALL)
            {
                ParametersManager.Valorizations.Attributes.IAttribute activePowerPath = ParametersManager.Valorizations.ElementPath.GetAttribute(POWER_SELECTED_ITEM_PATH, kernel);
                if (activePowerPath != null)
                {
                    activePowerPath.ChangeFrom(this, cmbPower.SelectedItem.ToString());
                }
            }
        }

        /// <summary>
        /// Builds index 0 as ["All..", reference voltage] and index 1 as ["All..", reference
        /// power]. A firmware list is added as index 2 only when the current firmware is "All.." or
        /// does not support the reference, so callers test Count &gt; 2.
        /// </summary>
        private List<List<String>> SetFilterForSelectedReference(ReferenceInfo refInfo)
        {
            List<List<String>> generatedList = new List<List<string>>();

            List<string> voltageList = new List<string>();
            List<string> powerList = new List<string>();
            List<string> firmwareList = new List<string>();

            if (!voltageList.Contains(DEFAULT_ALL))
            {
                voltageList.Add(DEFAULT_ALL);
            }
            voltageList.Add(refInfo.Voltage);
            generatedList.Add(voltageList);

            if (!powerList.Contains(DEFAULT_ALL))
            {
                powerList.Add(DEFAULT_ALL);
            }
            powerList.Add(refInfo.Power);
            generatedList.Add(powerList);

            // With the wildcard firmware selected, the reference's firmware list is always added.
            if (comboBoxVersion.SelectedItem.ToString() == DEFAULT_ALL)
            {
                foreach (string firmWare in referenceFilterUtility.GetFirmWareListForReference(refInfo))
                {
                    firmwareList.Add(firmWare);
                }
                generatedList.Add(firmwareList);
            }
            else
            {
                if (comboBoxVersion.SelectedItem != null)
                {
                    string selectedFirmwareVersion = comboBoxVersion.SelectedItem.ToString();
                    List<string> tempFirmwareList = referenceFilterUtility.GetFirmWareListForReference(refInfo);
                    // dont regenerate as selected firmware is available on every 
                    if (!tempFirmwareList.Contains(selectedFirmwareVersion))
                    {
                        generatedList.Add(tempFirmwareList);
                    }
                }
            }
            return generatedList;
        }

        /// <summary>
        /// Rebinds the version combo to the utility's list. It selects the mapping's default
        /// firmware if present, otherwise the first entry. An empty list leaves the combo
        /// unchanged.
        /// </summary>
        private void PoplulateFirmwareVersions()
        {
            List<string> firmWareVersionsList = new List<string>();
            referenceFilterUtility.PoplulateFirmwareVersions(ref firmWareVersionsList);

            if (firmWareVersionsList.Count > 0)
            {
                System.Diagnostics.Trace.WriteLine("TOPO LOADING: PoplulateFirmwareVersions firmWareVersionsList.Count " + firmWareVersionsList.Count);

                this.comboBoxVersion.DataSource = null;
                this.comboBoxVersion.DataSource = firmWareVersionsList;

                if (comboBoxVersion.Items.Contains(this.referenceFilterUtility.FirmWareReferenceInfoMapping.DefaultSelectedFirmWare))
                {
                    comboBoxVersion.SelectedItem = this.referenceFilterUtility.FirmWareReferenceInfoMapping.DefaultSelectedFirmWare;
                }
                else
                {
                    comboBoxVersion.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Rebinds reference, power and voltage for the firmware, each at index 0, and refreshes
        /// the arrows. It also clears isPartialFactoryMsgShown, so the next modify-mode change
        /// warns again.
        /// </summary>
        private void PopulateReferenceDependancies(string selectedFirmware)
        {
            List<ReferenceInfo> collRefInfoList = null;
            // The utility fills the three lists through ref; a null list leaves its combo as it
            // was.
            referenceFilterUtility.PopulateReferenceDependancies(selectedFirmware, ref collRefInfoList, ref powerList, ref voltageList);

            if (collRefInfoList != null)
            {
                this.comboBoxReference.DataSource = collRefInfoList;
                this.comboBoxReference.DisplayMember = "Reference";
                this.comboBoxReference.SelectedIndex = 0;
            }

            if (powerList != null)
            {
                this.cmbPower.DataSource = null;
                this.cmbPower.DataSource = powerList;
                if (powerList.Count >= 0)
                {
                    this.cmbPower.SelectedIndex = 0;
                }
            }

            if (voltageList != null)
            {
                this.cmbVoltage.DataSource = null;
                this.cmbVoltage.DataSource = voltageList;
                if (voltageList.Count >= 0)
                {
                    this.cmbVoltage.SelectedIndex = 0;
                }
            }

            SetNotifierImages();
            isPartialFactoryMsgShown = false;
        }

        /// <summary>
        /// Shows a red arrow for each of power, voltage, reference and firmware that holds "All.."
        /// and a green one otherwise. A combo with no selection keeps its image and does not block
        /// readiness. OK is set to true only when none holds "All..", and then the protocol check
        /// may override it.
        /// </summary>
        private void SetNotifierImages()
        { 
            bool isTopologyReady = true;
            if (cmbPower.SelectedItem != null)
            {
                if (cmbPower.SelectedItem.ToString() == DEFAULT_ALL)
                {
                    picBoxPowerNotifier.Image = global::ATV71TopologyPanel.Properties.Resources.Dropdown_Arrow_red_3d;
                    isTopologyReady = false;
                }
                else
                {
                    picBoxPowerNotifier.Image = global::ATV71TopologyPanel.Properties.Resources.Dropdown_Arrow_green_3d;
                }
            }

            if (cmbVoltage.SelectedItem != null)
            {
                if (cmbVoltage.SelectedItem.ToString() == DEFAULT_ALL)
                {
                    picBoxVoltageNotifier.Image = global::ATV71TopologyPanel.Properties.Resources.Dropdown_Arrow_red_3d;
                    isTopologyReady = false;
                }
                else
                {
                    picBoxVoltageNotifier.Image = global::ATV71TopologyPanel.Properties.Resources.Dropdown_Arrow_green_3d;
                }
            }
           
            if (comboBoxReference.SelectedItem != null )
            {
                ReferenceInfo refInfo = comboBoxReference.SelectedItem as ReferenceInfo;
                if (refInfo.Reference == DEFAULT_ALL)
                {
                    picBoxReferenceNotifier.Image = global::ATV71TopologyPanel.Properties.Resources.Dropdown_Arrow_red_3d;
                    isTopologyReady = false;
                }
                else
                {
                    picBoxReferenceNotifier.Image = global::ATV71TopologyPanel.Properties.Resources.Dropdown_Arrow_green_3d;
                }
            }

            if (comboBoxVersion.SelectedItem != null)
            {
                string currentFirmware = comboBoxVersion.SelectedItem.ToString();
                if (currentFirmware == DEFAULT_ALL)
                {
                    picBoxFirmwareVersion.Image = global::ATV71TopologyPanel.Properties.Resources.Dropdown_Arrow_red_3d;
                    isTopologyReady = false;
                }
                else
                {
                    picBoxFirmwareVersion.Image = global::ATV71TopologyPanel.Properties.Resources.Dropdown_Arrow_green_3d;
                }
            }
            // OnTopologySettingsModified runs after this write, so the protocol check can turn OK
            // off again.
            topologyBtnState.ChangeFrom(this, isTopologyReady);

            if (isTopologyReady)
            {
                this.OnTopologySettingsModified(null, null);
            }
        }
        #endregion //public functions

        #region OK Cancel Button
        /// <summary>
        /// Model values and the device name are written before base.ClickingButtonOK.
        /// </summary>
        protected override void ClickingButtonOK()
        {
            SetUserSelectedValueToModel();
            UpdateDeviceName();
            base.ClickingButtonOK();
        }

        private void UpdateDeviceName()
        {
            ParametersManager.Valorizations.Attributes.IAttribute deviceName = (IAttribute)envPm.GetElement(deviceNamePATH);
            if (deviceName != null)
            {
                // Written as text, whether or not the user edited the name.
                deviceName.ChangeFromString(this, textBoxDeviceName.Text);
            }
        }


        #endregion

        #region Eventhandlers

        /// <summary>
        /// KeyPress fires for any key before the text changes, so in modify mode OK is enabled even
        /// if the name ends up unchanged.
        /// </summary>
        private void textBoxDeviceName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (currentTopologyMode == TopologyEditionMode.ModifyTopology)
            {
                topologyBtnState.ChangeFrom(this, true);
            }
            OnTopologySettingsModified(null, null);
        }

        private void textBoxDeviceName_MouseDown(object sender, MouseEventArgs e)
        {
            // Enables OK only when the text differs from the name loaded at start, the reverse of
            // KeyPress.
            if((currentTopologyMode == TopologyEditionMode.ModifyTopology)&&(!(this.textDeviceName.Equals(textBoxDeviceName.Text))))
            {
                topologyBtnState.ChangeFrom(this, true);
            }
            OnTopologySettingsModified(null, null);
        }
        #endregion EventHandlers

        #region Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components, then lets the base panel release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ATV71TopologyPanel));
            this.groupBoxDrive = new System.Windows.Forms.GroupBox();
            this.textBoxDeviceName = new System.Windows.Forms.TextBox();
            this.labelDeviceName = new System.Windows.Forms.Label();
            this.picBoxFirmwareVersion = new System.Windows.Forms.PictureBox();
            this.picBoxPowerNotifier = new System.Windows.Forms.PictureBox();
            this.picBoxVoltageNotifier = new System.Windows.Forms.PictureBox();
            this.picBoxReferenceNotifier = new System.Windows.Forms.PictureBox();
            this.cmbPower = new System.Windows.Forms.ComboBox();
            this.cmbVoltage = new System.Windows.Forms.ComboBox();
            this.TopologyPicture = new System.Windows.Forms.PictureBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.comboBoxEncoderSlot = new System.Windows.Forms.ComboBox();
            this.comboBoxSlot2 = new System.Windows.Forms.ComboBox();
            this.comboBoxSlot1 = new System.Windows.Forms.ComboBox();
            this.comboBoxVersion = new System.Windows.Forms.ComboBox();
            this.labelEncoderSlot = new System.Windows.Forms.Label();
            this.labelSlot2 = new System.Windows.Forms.Label();
            this.labelSlot1 = new System.Windows.Forms.Label();
            this.labelNominalPower = new System.Windows.Forms.Label();
            this.labelVoltage = new System.Windows.Forms.Label();
            this.comboBoxReference = new System.Windows.Forms.ComboBox();
            this.labelReference = new System.Windows.Forms.Label();
            this.labelInformation = new System.Windows.Forms.Label();
            this.panelTopologyActions.SuspendLayout();
            this.groupBoxDrive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxFirmwareVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPowerNotifier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxVoltageNotifier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxReferenceNotifier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopologyPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTopologyActions
            // 
            resources.ApplyResources(this.panelTopologyActions, "panelTopologyActions");
            // 
            // psButtonHelp
            // 
            this.psButtonHelp.EVTClick.ActionType = GUILibraryInterfaces.Common.ActionType.BROWSER;
            this.psButtonHelp.EVTClick.SynchronousServiceId = "";
            resources.ApplyResources(this.psButtonHelp, "psButtonHelp");
            this.psButtonHelp.PSBitmap.AttributeName = "";
            this.psButtonHelp.PSBitmap.AttributeType = "";
            this.psButtonHelp.PSBitmap.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonHelp.PSEnabled.AttributeName = "";
            this.psButtonHelp.PSEnabled.AttributeType = "";
            this.psButtonHelp.PSEnabled.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonHelp.PSLabel.AttributeName = "";
            this.psButtonHelp.PSLabel.AttributeType = "";
            this.psButtonHelp.PSLabel.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonHelp.PSToolTip.AttributeName = "";
            this.psButtonHelp.PSToolTip.AttributeType = "";
            this.psButtonHelp.PSToolTip.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonHelp.PSVisible.AttributeName = "";
            this.psButtonHelp.PSVisible.AttributeType = "";
            this.psButtonHelp.PSVisible.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            // 
            // psButtonCancel
            // 
            this.psButtonCancel.EVTClick.ActionType = GUILibraryInterfaces.Common.ActionType.BROWSER;
            this.psButtonCancel.EVTClick.SynchronousServiceId = "";
            resources.ApplyResources(this.psButtonCancel, "psButtonCancel");
            this.psButtonCancel.PSBitmap.AttributeName = "";
            this.psButtonCancel.PSBitmap.AttributeType = "";
            this.psButtonCancel.PSBitmap.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonCancel.PSEnabled.AttributeName = "";
            this.psButtonCancel.PSEnabled.AttributeType = "";
            this.psButtonCancel.PSEnabled.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonCancel.PSLabel.AttributeName = "";
            this.psButtonCancel.PSLabel.AttributeType = "";
            this.psButtonCancel.PSLabel.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonCancel.PSToolTip.AttributeName = "";
            this.psButtonCancel.PSToolTip.AttributeType = "";
            this.psButtonCancel.PSToolTip.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonCancel.PSVisible.AttributeName = "";
            this.psButtonCancel.PSVisible.AttributeType = "";
            this.psButtonCancel.PSVisible.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            // 
            // psButtonOK
            // 
            this.psButtonOK.EVTClick.ActionType = GUILibraryInterfaces.Common.ActionType.BROWSER;
            this.psButtonOK.EVTClick.SynchronousServiceId = "";
            resources.ApplyResources(this.psButtonOK, "psButtonOK");
            this.psButtonOK.PSBitmap.AttributeName = "";
            this.psButtonOK.PSBitmap.AttributeType = "";
            this.psButtonOK.PSBitmap.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonOK.PSEnabled.AttributeName = "";
            this.psButtonOK.PSEnabled.AttributeType = "";
            this.psButtonOK.PSEnabled.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonOK.PSLabel.AttributeName = "";
            this.psButtonOK.PSLabel.AttributeType = "";
            this.psButtonOK.PSLabel.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonOK.PSToolTip.AttributeName = "";
            this.psButtonOK.PSToolTip.AttributeType = "";
            this.psButtonOK.PSToolTip.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.psButtonOK.PSVisible.AttributeName = "";
            this.psButtonOK.PSVisible.AttributeType = "";
            this.psButtonOK.PSVisible.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            // 
            // groupBoxDrive
            // 
            resources.ApplyResources(this.groupBoxDrive, "groupBoxDrive");
            this.groupBoxDrive.Controls.Add(this.textBoxDeviceName);
            this.groupBoxDrive.Controls.Add(this.labelDeviceName);
            this.groupBoxDrive.Controls.Add(this.picBoxFirmwareVersion);
            this.groupBoxDrive.Controls.Add(this.picBoxPowerNotifier);
            this.groupBoxDrive.Controls.Add(this.picBoxVoltageNotifier);
            this.groupBoxDrive.Controls.Add(this.picBoxReferenceNotifier);
            this.groupBoxDrive.Controls.Add(this.cmbPower);
            this.groupBoxDrive.Controls.Add(this.cmbVoltage);
            this.groupBoxDrive.Controls.Add(this.TopologyPicture);
            this.groupBoxDrive.Controls.Add(this.labelVersion);
            this.groupBoxDrive.Controls.Add(this.comboBoxEncoderSlot);
            this.groupBoxDrive.Controls.Add(this.comboBoxSlot2);
            this.groupBoxDrive.Controls.Add(this.comboBoxSlot1);
            this.groupBoxDrive.Controls.Add(this.comboBoxVersion);
            this.groupBoxDrive.Controls.Add(this.labelEncoderSlot);
            this.groupBoxDrive.Controls.Add(this.labelSlot2);
            this.groupBoxDrive.Controls.Add(this.labelSlot1);
            this.groupBoxDrive.Controls.Add(this.labelNominalPower);
            this.groupBoxDrive.Controls.Add(this.labelVoltage);
            this.groupBoxDrive.Controls.Add(this.comboBoxReference);
            this.groupBoxDrive.Controls.Add(this.labelReference);
            this.groupBoxDrive.Name = "groupBoxDrive";
            this.groupBoxDrive.TabStop = false;
            this.groupBoxDrive.Tag = "HHID=DTMHelp::IDH_EDIT_TOPOLOGY;";
            // 
            // textBoxDeviceName
            // 
            resources.ApplyResources(this.textBoxDeviceName, "textBoxDeviceName");
            this.textBoxDeviceName.Name = "textBoxDeviceName";
            this.textBoxDeviceName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxDeviceName_MouseDown);
            this.textBoxDeviceName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDeviceName_KeyPress);
            // 
            // labelDeviceName
            // 
            resources.ApplyResources(this.labelDeviceName, "labelDeviceName");
            this.labelDeviceName.BackColor = System.Drawing.Color.PaleTurquoise;
            this.labelDeviceName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelDeviceName.MinimumSize = new System.Drawing.Size(120, 20);
            this.labelDeviceName.Name = "labelDeviceName";
            // 
            // picBoxFirmwareVersion
            // 
            resources.ApplyResources(this.picBoxFirmwareVersion, "picBoxFirmwareVersion");
            this.picBoxFirmwareVersion.Name = "picBoxFirmwareVersion";
            this.picBoxFirmwareVersion.TabStop = false;
            // 
            // picBoxPowerNotifier
            // 
            resources.ApplyResources(this.picBoxPowerNotifier, "picBoxPowerNotifier");
            this.picBoxPowerNotifier.Name = "picBoxPowerNotifier";
            this.picBoxPowerNotifier.TabStop = false;
            // 
            // picBoxVoltageNotifier
            // 
            resources.ApplyResources(this.picBoxVoltageNotifier, "picBoxVoltageNotifier");
            this.picBoxVoltageNotifier.Name = "picBoxVoltageNotifier";
            this.picBoxVoltageNotifier.TabStop = false;
            // 
            // picBoxReferenceNotifier
            // 
            this.picBoxReferenceNotifier.Image = global::ATV71TopologyPanel.Properties.Resources.Dropdown_Arrow_red_3d;
            resources.ApplyResources(this.picBoxReferenceNotifier, "picBoxReferenceNotifier");
            this.picBoxReferenceNotifier.Name = "picBoxReferenceNotifier";
            this.picBoxReferenceNotifier.TabStop = false;
            // 
            // cmbPower
            // 
            this.cmbPower.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPower.FormattingEnabled = true;
            resources.ApplyResources(this.cmbPower, "cmbPower");
            this.cmbPower.Name = "cmbPower";
            this.cmbPower.Tag = "";
            this.cmbPower.SelectionChangeCommitted += new System.EventHandler(this.Referece_Filter);
            // 
            // cmbVoltage
            // 
            this.cmbVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVoltage.FormattingEnabled = true;
            resources.ApplyResources(this.cmbVoltage, "cmbVoltage");
            this.cmbVoltage.Name = "cmbVoltage";
            this.cmbVoltage.Tag = "";
            this.cmbVoltage.SelectionChangeCommitted += new System.EventHandler(this.Referece_Filter);
            // 
            // TopologyPicture
            // 
            resources.ApplyResources(this.TopologyPicture, "TopologyPicture");
            this.TopologyPicture.Name = "TopologyPicture";
            this.TopologyPicture.TabStop = false;
            // 
            // labelVersion
            // 
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.BackColor = System.Drawing.Color.PaleTurquoise;
            this.labelVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelVersion.MinimumSize = new System.Drawing.Size(120, 20);
            this.labelVersion.Name = "labelVersion";
            // 
            // comboBoxEncoderSlot
            // 
            this.comboBoxEncoderSlot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncoderSlot.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxEncoderSlot, "comboBoxEncoderSlot");
            this.comboBoxEncoderSlot.Name = "comboBoxEncoderSlot";
            this.comboBoxEncoderSlot.SelectionChangeCommitted += new System.EventHandler(this.Modify_Topology);
            // 
            // comboBoxSlot2
            // 
            this.comboBoxSlot2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSlot2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSlot2, "comboBoxSlot2");
            this.comboBoxSlot2.Name = "comboBoxSlot2";
            this.comboBoxSlot2.SelectionChangeCommitted += new System.EventHandler(this.Modify_Topology);
            // 
            // comboBoxSlot1
            // 
            this.comboBoxSlot1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSlot1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSlot1, "comboBoxSlot1");
            this.comboBoxSlot1.Name = "comboBoxSlot1";
            this.comboBoxSlot1.SelectionChangeCommitted += new System.EventHandler(this.Modify_Topology);
            // 
            // comboBoxVersion
            // 
            this.comboBoxVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVersion.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxVersion, "comboBoxVersion");
            this.comboBoxVersion.Name = "comboBoxVersion";
            this.comboBoxVersion.SelectionChangeCommitted += new System.EventHandler(this.Referece_Filter);
            this.comboBoxVersion.SelectedIndexChanged += new System.EventHandler(this.comboBoxVersion_SelectedIndexChanged);
            // 
            // labelEncoderSlot
            // 
            resources.ApplyResources(this.labelEncoderSlot, "labelEncoderSlot");
            this.labelEncoderSlot.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(230)))), ((int)(((byte)(254)))));
            this.labelEncoderSlot.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEncoderSlot.MinimumSize = new System.Drawing.Size(120, 20);
            this.labelEncoderSlot.Name = "labelEncoderSlot";
            // 
            // labelSlot2
            // 
            resources.ApplyResources(this.labelSlot2, "labelSlot2");
            this.labelSlot2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(178)))), ((int)(((byte)(233)))));
            this.labelSlot2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSlot2.MinimumSize = new System.Drawing.Size(120, 20);
            this.labelSlot2.Name = "labelSlot2";
            // 
            // labelSlot1
            // 
            resources.ApplyResources(this.labelSlot1, "labelSlot1");
            this.labelSlot1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(152)))), ((int)(((byte)(208)))));
            this.labelSlot1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSlot1.MinimumSize = new System.Drawing.Size(120, 20);
            this.labelSlot1.Name = "labelSlot1";
            // 
            // labelNominalPower
            // 
            resources.ApplyResources(this.labelNominalPower, "labelNominalPower");
            this.labelNominalPower.BackColor = System.Drawing.Color.PowderBlue;
            this.labelNominalPower.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelNominalPower.MinimumSize = new System.Drawing.Size(120, 20);
            this.labelNominalPower.Name = "labelNominalPower";
            // 
            // labelVoltage
            // 
            resources.ApplyResources(this.labelVoltage, "labelVoltage");
            this.labelVoltage.BackColor = System.Drawing.Color.LightBlue;
            this.labelVoltage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelVoltage.MinimumSize = new System.Drawing.Size(120, 20);
            this.labelVoltage.Name = "labelVoltage";
            // 
            // comboBoxReference
            // 
            this.comboBoxReference.DisplayMember = "Reference";
            this.comboBoxReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReference.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxReference, "comboBoxReference");
            this.comboBoxReference.MinimumSize = new System.Drawing.Size(120, 0);
            this.comboBoxReference.Name = "comboBoxReference";
            this.comboBoxReference.Tag = "";
            this.comboBoxReference.SelectionChangeCommitted += new System.EventHandler(this.Referece_Filter);
            // 
            // labelReference
            // 
            resources.ApplyResources(this.labelReference, "labelReference");
            this.labelReference.BackColor = System.Drawing.Color.LightSkyBlue;
            this.labelReference.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelReference.MinimumSize = new System.Drawing.Size(120, 20);
            this.labelReference.Name = "labelReference";
            // 
            // labelInformation
            // 
            resources.ApplyResources(this.labelInformation, "labelInformation");
            this.labelInformation.Name = "labelInformation";
            // 
            // ATV71TopologyPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelInformation);
            this.Controls.Add(this.groupBoxDrive);
            this.Name = "ATV71TopologyPanel";
            this.PSBackColor.AttributeName = "";
            this.PSBackColor.AttributeType = "";
            this.PSBackColor.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.PSVisible.AttributeName = "";
            this.PSVisible.AttributeType = "";
            this.PSVisible.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.PSWidgetIdentifer.AttributeName = "";
            this.PSWidgetIdentifer.AttributeType = "";
            this.PSWidgetIdentifer.Operation = GUILibraryInterfaces.Common.PropertyModel.OperationValue.NONE;
            this.Controls.SetChildIndex(this.groupBoxDrive, 0);
            this.Controls.SetChildIndex(this.labelInformation, 0);
            this.Controls.SetChildIndex(this.panelTopologyActions, 0);
            this.panelTopologyActions.ResumeLayout(false);
            this.groupBoxDrive.ResumeLayout(false);
            this.groupBoxDrive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxFirmwareVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPowerNotifier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxVoltageNotifier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxReferenceNotifier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopologyPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Holds designer components for Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disabled as a whole for observers. Its Tag carries the help id used by psButtonHelp.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxDrive;
        private System.Windows.Forms.Label labelVersion;
        /// <summary>
        /// Linked to the RsxEB attributes. Its items are the not-classified encoder boards,
        /// firmware entries and model items, in that order.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxEncoderSlot;
        /// <summary>
        /// Both slot combos are bound to List&lt;string&gt; objects that UpdateOptionBoardSlotList
        /// refills in place.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxSlot2;
        private System.Windows.Forms.ComboBox comboBoxSlot1;
        /// <summary>
        /// Bound to firmware strings from ReferenceFilterUtility. It is disabled by
        /// OnTopologySettingsModified outside a first topology.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxVersion;
        private System.Windows.Forms.Label labelEncoderSlot;
        private System.Windows.Forms.Label labelSlot2;
        private System.Windows.Forms.Label labelSlot1;
        private System.Windows.Forms.Label labelNominalPower;
        private System.Windows.Forms.Label labelVoltage;
        /// <summary>
        /// Holds ReferenceInfo items shown through DisplayMember "Reference", so SelectedItem must
        /// be cast back to ReferenceInfo.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxReference;
        private System.Windows.Forms.Label labelReference;
        private System.Windows.Forms.PictureBox TopologyPicture;
        /// <summary>
        /// Shown for Fusion and for the firmwares in CanOPen_NotSupportedFWList, and hidden
        /// otherwise.
        /// </summary>
        private System.Windows.Forms.Label labelInformation;
        /// <summary>
        /// Bound to power strings with "All.." as the wildcard. It is rebuilt as unbound items in
        /// SetFilterForVoltage.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbPower;
        /// <summary>
        /// Bound to voltage strings with "All.." as the wildcard. It is rebuilt as unbound items in
        /// SetFilterForPower.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbVoltage;
        /// <summary>
        /// Starts with the red arrow set in InitializeComponent until SetNotifierImages first runs.
        /// </summary>
        private System.Windows.Forms.PictureBox picBoxReferenceNotifier;
        private System.Windows.Forms.PictureBox picBoxVoltageNotifier;
        private System.Windows.Forms.PictureBox picBoxPowerNotifier;
        private System.Windows.Forms.PictureBox picBoxFirmwareVersion;
        private System.Windows.Forms.Label labelDeviceName;
        /// <summary>
        /// Filled from the saved name or the truncated DTM tag, and disabled when ControlParameters
        /// locks DeviceName.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxDeviceName;
        #endregion
    }
}
