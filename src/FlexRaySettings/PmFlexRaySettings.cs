/*
 * Exposes a device's FlexRay controller settings in two ways: to a property grid through the
 * public properties, and to COM automation clients through the explicit IPmFlexRaySettings
 * members. Each public property reads or writes a named device property through m_BasePlatform,
 * and the controller configuration is converted between enum members and the four display strings
 * the device stores. ControllerConfiguration drives the shared m_ShowConfigFileSelectionDialog
 * flag: the A2L-referenced Fibex method clears it and every other method sets it. That flag then
 * decides whether ExternalConfigurationFileFullPath may be written and whether
 * CommunicationControllerSettings is filled from the device or from an empty list. The interface
 * members first marshal onto the STA thread when needed, then call the matching public property
 * inside an AutomationFlag scope, and their setters also honour a configuration-allowed switch
 * kept in the AppDomain.
 */
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.FlexRay;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.FlexRaySettings
{
    /// <summary>
    /// COM clients get IPmFlexRaySettings as the default interface, and AutoDispatch also exposes a
    /// late-bound dispatch interface for the class itself.
    /// </summary>
    [ComDefaultInterface(typeof(IPmFlexRaySettings))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class PmFlexRaySettings : DeviceCallHelper, IPmFlexRaySettings, INotifyPropertyChanged
    {
        /// <summary>
        /// Keys passed to GetDevicePropertyValue and SetDevicePropertyValue. If the device object
        /// does not accept a key, the call returns false and the property throws COMException.
        /// </summary>
        private const String DEV_PROP_CONFIG_METHOD = "ConfigurationMethod";
        private const String DEV_PROP_CHI_FILENAME = "ChiFilename";
        private const String DEV_PROP_FBX_FILENAME_A2L = "FbxFilenameA2L";

        /// <summary>
        /// Texts stored in the configuration-method device property. ConfigMethod2String and
        /// String2ConfigMethod map them one to one to enum members, so editing a text means a value
        /// the device already stores no longer parses and the ControllerConfiguration getter throws
        /// ArgumentException.
        /// </summary>
        private const String CONFIG_METHOD_FBX_FILE_REF_BY_A2L = "Fibex File referenced by A2L";
        private const String CONFIG_METHOD_EXT_FIBEX_FILE = "External Fibex File";
        private const String CONFIG_METHOD_EXT_CHI_FILE = "External CHI File";
        private const String CONFIG_METHOD_EXT_TORNETEC_FILE = "External torneTec Configuration File";

        /// <summary>
        /// Created once in the constructor and refreshed in place on every
        /// CommunicationControllerSettings read, so all callers share this one instance.
        /// </summary>
        private PmFlexRayCommunicationControllerSettings m_ComControllerSettings;
        /// <summary>
        /// Backing store for ShowConfigFileSelectionDialog, which starts false until
        /// ControllerConfiguration is read or written or the flag is set directly.
        /// CommunicationControllerSettings reads the field itself, so the connected-state override
        /// in the property getter does not apply there.
        /// </summary>
        private bool m_ShowConfigFileSelectionDialog;
        /// <summary>
        /// The same instance is returned by every KeySlot read.
        /// </summary>
        private PmXCPonFlexRayKeySlotUsage m_KeySlot;

        /// <summary>
        /// One invoker per instance; each interface member asks it whether the call must be moved
        /// to another thread before touching the device.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Constructor

        public PmFlexRaySettings(DeviceExtensionBase basePlatform)
            : base(basePlatform)
        {
            // Both child objects receive the same base platform as this class, so they talk to the
            // same device object.
            m_ComControllerSettings = new PmFlexRayCommunicationControllerSettings(basePlatform);
            m_KeySlot = new PmXCPonFlexRayKeySlotUsage(basePlatform);
        }

        #endregion Constructor

        #region Member functions

        /// <summary>
        /// Maps an enum member to its stored text. Any member not listed in the switch throws
        /// ArgumentException, so a value that passes Enum.IsDefined in the ControllerConfiguration
        /// setter can still be rejected here.
        /// </summary>
        private String ConfigMethod2String(FlexRayControllerConfiguration enumValue)
        {
            String res = "";
            switch (enumValue)
            {
                case FlexRayControllerConfiguration.FlexRayControllerConfigurationA2L:
                    res = PmFlexRaySettings.CONFIG_METHOD_FBX_FILE_REF_BY_A2L;
                    break;
                case FlexRayControllerConfiguration.FlexRayControllerConfigurationFibexFile:
                    res = PmFlexRaySettings.CONFIG_METHOD_EXT_FIBEX_FILE;
                    break;
                case FlexRayControllerConfiguration.FlexRayControllerConfigurationChiFile:
                    res = PmFlexRaySettings.CONFIG_METHOD_EXT_CHI_FILE;
                    break;
                case FlexRayControllerConfiguration.FlexRayControllerConfigurationExternaldSPACEFile:
                    res = PmFlexRaySettings.CONFIG_METHOD_EXT_TORNETEC_FILE;
                    break;
                default:
                    throw new ArgumentException();
            }
            return res;
        }

        /// <summary>
        /// Inverse of ConfigMethod2String, using an exact, case-sensitive match. An unknown text,
        /// or null (which matches no case), falls to the default branch and throws
        /// ArgumentException.
        /// </summary>
        private FlexRayControllerConfiguration String2ConfigMethod(String stringValue)
        {
            FlexRayControllerConfiguration res = 0;

            switch (stringValue)
            {
                case PmFlexRaySettings.CONFIG_METHOD_FBX_FILE_REF_BY_A2L:
                    res = FlexRayControllerConfiguration.FlexRayControllerConfigurationA2L;
                    break;
                case PmFlexRaySettings.CONFIG_METHOD_EXT_FIBEX_FILE:
                    res = FlexRayControllerConfiguration.FlexRayControllerConfigurationFibexFile;
                    break;
                case PmFlexRaySettings.CONFIG_METHOD_EXT_CHI_FILE:
                    res = FlexRayControllerConfiguration.FlexRayControllerConfigurationChiFile;
                    break;
                case PmFlexRaySettings.CONFIG_METHOD_EXT_TORNETEC_FILE:
                    res = FlexRayControllerConfiguration.FlexRayControllerConfigurationExternaldSPACEFile;
                    break;
                default:
                    throw new ArgumentException();
            }
            return res;
        }

        #endregion Member functions

        #region IPmFlexRaySettings Members

        /// <summary>
        /// Hidden from the grid. ExternalConfigurationFileFullPath binds to this flag through
        /// DependencyInvokeBinding with the value true.
        /// </summary>
        [Browsable(false)]
        public bool ShowConfigFileSelectionDialog
        {
            get
            {
                // While the device is connected the flag always reads false, whatever is stored in
                // the field.
                if (ConnectionState == ConnectionState.Connected)
                    return false;
                return m_ShowConfigFileSelectionDialog;
            }

            set
            {
                // Raises notifications for the two dependent properties but not for this property
                // itself, because the path editor and the controller settings both depend on the
                // flag.
                m_ShowConfigFileSelectionDialog = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ExternalConfigurationFileFullPath"));
                    PropertyChanged(this, new PropertyChangedEventArgs("CommunicationControllerSettings"));
                }
            }
        }

        #endregion IPmFlexRaySettings Members

        #region All visible properties

        /// <summary>
        /// Hidden from the grid. ControllerConfiguration binds to it through
        /// DependencyInvokeBinding with the value Disconnected.
        /// </summary>
        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                ConnectionState conState = ConnectionState.Disconnected;

                // Any exception from the platform is swallowed and Disconnected is returned, so
                // reading this property never throws.
                try
                {
                    conState = m_BasePlatform.ConnectionState;
                }
                catch (Exception)
                { }

                return conState;
            }
        }

        [torneTec.Visualization.HelpID(50331656)]
        [torneTec.Visualization.PropertyGrid.DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [torneTec.Visualization.PropertyGrid.LocalizableDescription("IDS_DESCRIPTION_CONTROLLER_CONFIGURATION",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.LocalizableDisplayName("IDS_DISPLAY_NAME_CONTROLLER_CONFIGURATION",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.SortOrder(0)]
        public FlexRayControllerConfiguration ControllerConfiguration
        {
            get
            {
                FlexRayControllerConfiguration setting = 0;

                object value = null;

                // get value from device
                if (!m_BasePlatform.GetDevicePropertyValue(DEV_PROP_CONFIG_METHOD, out value))
                {
                    // A failed device read is reported as COMException with a resource message,
                    // and no conversion is attempted. A stored value that is not a string makes
                    // the cast below throw InvalidCastException.
                    throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // convert string value to enum value
                setting = String2ConfigMethod((String)value);

                // Reading has a side effect: it derives the flag again from the stored method, and
                // each read raises two PropertyChanged events through the flag setter. For
                // example, "External CHI File" maps to the CHI member and the flag becomes true.
                if (setting == FlexRayControllerConfiguration.FlexRayControllerConfigurationA2L)
                    this.ShowConfigFileSelectionDialog = false;
                else
                    this.ShowConfigFileSelectionDialog = true;

                return setting;
            }

            set
            {
                // Writing is only allowed while disconnected, and this check runs before the value
                // is validated.
                m_BasePlatform.CheckDeviceStateDisconnected();

                // Rejects integers cast to the enum that name no member, for example
                // (FlexRayControllerConfiguration)99, before the device is touched.
                if (Enum.IsDefined(typeof(FlexRayControllerConfiguration), value) == false)
                {
                    throw new ArgumentException();
                }

                // convert enum value to string value
                String val = ConfigMethod2String(value);

                // set value in device object
                if (!m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CONFIG_METHOD, val))
                {
                    throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }

                // The flag is derived from the string just written, so it follows exactly what the
                // device received.
                FlexRayControllerConfiguration configMethod = String2ConfigMethod(val);

                if (configMethod == FlexRayControllerConfiguration.FlexRayControllerConfigurationA2L)
                    this.ShowConfigFileSelectionDialog = false;
                else
                    this.ShowConfigFileSelectionDialog = true;

                // Fired only after a successful device write and after the flag has been updated.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ControllerConfiguration"));
                }
            }
        }

        [torneTec.Visualization.HelpID(50421761)]
        [torneTec.Visualization.PropertyGrid.LocalizableDescription("IDS_DESCRIPTION_FIBEX_FILE_REF_BY_A2L_FULL_PATH",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.LocalizableDisplayName("IDS_DISPLAY_NAME_FIBEX_FILE_REF_BY_A2L_FULL_PATH",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.SortOrder(-10)]
        public string FibexFileReferencedByA2LFullPath
        {
            get
            {
                object tempVal = null;

                // access path stored in A2L file from device object
                if (!m_BasePlatform.GetDevicePropertyValue(DEV_PROP_FBX_FILENAME_A2L, out tempVal))
                {
                    throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // A null device value passes the cast and is returned as null, because it matches
                // neither of the checks below.
                string val = (String)tempVal;
                if ((val == "") && (m_BasePlatform.IsAutomated == false))
                {
                    // return "not set" value, if value is not set and the user is the property grid user
                    return torneTec.PlatformObjects.Properties.Resources.IDS_PROPERTY_VALUE_NOT_SET;
                }
                if ((val == "---") && (m_BasePlatform.IsAutomated == true))
                {
                    // return "empty" value, if value is not set and the user is the automation controller user
                    return "";
                }

                // Worked cases: "" read by automation returns "", "---" read by the grid user
                // returns "---" unchanged, and any other path is returned exactly as stored.
                return val;
            }
        }

        /// <summary>
        /// Edited through a file selector dialog and bound to ShowConfigFileSelectionDialog being
        /// true.
        /// </summary>
        [torneTec.Visualization.HelpID(50421762)]
        [Editor(typeof(FileSelectorDialogUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [torneTec.Visualization.PropertyGrid.DependencyInvokeBinding("ShowConfigFileSelectionDialog", true)]
        [torneTec.Visualization.PropertyGrid.LocalizableDescription("IDS_DESCRIPTION_EXTERNAL_CONFIG_FILE_FULL_PATH",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.LocalizableDisplayName("IDS_DISPLAY_NAME_EXTERNAL_CONFIG_FILE_FULL_PATH",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.SortOrder(-20)]
        public String ExternalConfigurationFileFullPath
        {
            get
            {
                object value = null;

                // get path stored from device object
                if (!m_BasePlatform.GetDevicePropertyValue(DEV_PROP_CHI_FILENAME, out value))
                {
                    throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                string val = (String)value;
                // Only the empty value is mapped, and only for the grid user; there is no "---"
                // mapping as there is for the A2L path.
                if ((val == "") && (m_BasePlatform.IsAutomated == false))
                {
                    // return "not set" value, if value is not set and the user is the property grid user
                    return torneTec.PlatformObjects.Properties.Resources.IDS_PROPERTY_VALUE_NOT_SET;
                }
                else
                {
                    return val;
                }
            }

            set
            {
                // The disconnected check runs first, so the connected-state override of the flag
                // is never what rejects a write.
                m_BasePlatform.CheckDeviceStateDisconnected();

                // A write is accepted only while the flag is true, that is, after a method other
                // than the A2L-referenced one was last read or written. Otherwise
                // ArgumentException is thrown and nothing is written.
                if (this.ShowConfigFileSelectionDialog)
                {
                    // set value in device object
                    if (!m_BasePlatform.SetDevicePropertyValue(DEV_PROP_CHI_FILENAME, value))
                    {
                        throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }

                    // Notifies only this property; the controller settings are not refreshed by a
                    // path change.
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("ExternalConfigurationFileFullPath"));
                }
                else
                {
                    throw new ArgumentException();
                }
            }
        }

        /// <summary>
        /// Shown as an expandable sub-object in the grid.
        /// </summary>
        [torneTec.Visualization.HelpID(50331656 + 28)]
        [torneTec.Visualization.PropertyGrid.LocalizableDescription("IDS_DESCRIPTION_KEY_SLOT_USAGE",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.LocalizableDisplayName("IDS_DISPLAY_NAME_KEY_SLOT_USAGE",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [torneTec.Visualization.PropertyGrid.SortOrder(-30)]
        public PmXCPonFlexRayKeySlotUsage KeySlot
        {
            get
            {
                return m_KeySlot;
            }
        }

        [torneTec.Visualization.HelpID(50331655)]
        [torneTec.Visualization.PropertyGrid.LocalizableDescription("IDS_DESCRIPTION_COM_CONTROLLER_SETTINGS",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [torneTec.Visualization.PropertyGrid.LocalizableDisplayName("IDS_DISPLAY_NAME_COM_CONTROLLER_SETTINGS",
                                                                  "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [torneTec.Visualization.PropertyGrid.SortOrder(-40)]
        public PmFlexRayCommunicationControllerSettings CommunicationControllerSettings
        {
            // Returns the shared m_ComControllerSettings instance after refreshing it, so a
            // reference a caller kept earlier reflects the latest read.
            get
            {
                List<ParameterListEntry> parameterList;

                // If external configuration file shall not be used, get settings from device
                //else generate new output of default settings
                if (!m_ShowConfigFileSelectionDialog)
                {
                    GetCCParameterList(out parameterList);
                }
                else
                {
                    // When an external file is selected, the device list is not read; an empty
                    // list is passed instead.
                    parameterList = new List<ParameterListEntry>();
                }

                // Updates the shared instance in place with whichever list was chosen above.
                m_ComControllerSettings.UpdateControllerSettings(parameterList);

                return m_ComControllerSettings;
            }
        }

        #endregion All visible properties

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by the setters above. Each raise is guarded by a null check, so nothing happens
        /// when there are no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;

        #endregion

        #region IPmFlexRaySettings Members

        /// <summary>
        /// Automation entry point for ControllerConfiguration, used by COM callers through the
        /// interface.
        /// </summary>
        FlexRayControllerConfiguration IPmFlexRaySettings.ControllerConfiguration
        {
            get
            {
                // Off the STA thread, this builds a delegate to this same accessor by its full
                // metadata name and lets STAInvoker run it, so the call comes back here and takes
                // the direct path. The name must match the explicit implementation exactly,
                // otherwise CreateDelegate throws ArgumentException.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<FlexRayControllerConfiguration> staCaller =
                        (STAInvoker.STACallWrapper<FlexRayControllerConfiguration>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<FlexRayControllerConfiguration>), this,
                                                                                                            "torneTec.PlatformManagement.Automation.IPmFlexRaySettings.get_ControllerConfiguration");
                    return m_STAInvoker.Call<FlexRayControllerConfiguration>(staCaller);
                }
                FlexRayControllerConfiguration retVal;
                // The using block disposes the AutomationFlag even when the property throws.
                using (new AutomationFlag(true))
                {
                    retVal = ControllerConfiguration;
                }
                return retVal;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<FlexRayControllerConfiguration> staCaller =
                        (STAInvoker.STACallWrapperVoid<FlexRayControllerConfiguration>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<FlexRayControllerConfiguration>), this,
                                                                                                                "torneTec.PlatformManagement.Automation.IPmFlexRaySettings.set_ControllerConfiguration");
                    m_STAInvoker.Call<FlexRayControllerConfiguration>(staCaller, value);
                    return;
                }
                using (AutomationFlag af = new AutomationFlag(true))
                {
                    // Optional veto stored in the AppDomain. For example, {false, "busy"} throws
                    // InvalidOperationException("busy"), while {true, "busy"}, {false, 5}, a
                    // three-element array or no data at all let the write go ahead.
                    object[] cfgAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if ((cfgAllowed != null) &&
                        (cfgAllowed.Length == 2) &&
                        (cfgAllowed[0] is bool) &&
                        ((bool)cfgAllowed[0] == false))
                    {
                        string errorMsg = cfgAllowed[1] as string;
                        // If the second element is not a string, the veto is ignored and the write
                        // still happens.
                        if (errorMsg != null)
                        {
                            throw new InvalidOperationException(errorMsg);
                        }
                    }

                    // The public setter then applies its own checks: the disconnected state, a
                    // defined enum value, and a successful device write.
                    ControllerConfiguration = value;
                }
            }
        }

        /// <summary>
        /// Read-only automation path to the A2L-referenced Fibex path, using the same STA
        /// marshalling and AutomationFlag scope.
        /// </summary>
        string IPmFlexRaySettings.FibexFileReferencedByA2LFullPath
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> staCaller =
                        (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                                                                                    "torneTec.PlatformManagement.Automation.IPmFlexRaySettings.get_FibexFileReferencedByA2LFullPath");
                    return m_STAInvoker.Call<String>(staCaller);
                }
                String retVal;
                using (new AutomationFlag(true))
                {
                    retVal = FibexFileReferencedByA2LFullPath;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Automation path for the external file. Its getter and setter follow the marshalling and
        /// veto pattern of ControllerConfiguration.
        /// </summary>
        String IPmFlexRaySettings.ExternalConfigurationFileFullPath
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> staCaller =
                        (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                                                                                    "torneTec.PlatformManagement.Automation.IPmFlexRaySettings.get_ExternalConfigurationFileFullPath");
                    return m_STAInvoker.Call<String>(staCaller);
                }
                String retVal;
                using (new AutomationFlag(true))
                {
                    retVal = ExternalConfigurationFileFullPath;
                }
                return retVal;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<String> staCaller =
                        (STAInvoker.STACallWrapperVoid<String>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<String>), this,
                                                                                        "torneTec.PlatformManagement.Automation.IPmFlexRaySettings.set_ExternalConfigurationFileFullPath");
                    m_STAInvoker.Call<String>(staCaller, value);
                    return;
                }
                using (AutomationFlag af = new AutomationFlag(true))
                {
                    // Same AppDomain veto as the configuration setter; it is checked before the
                    // public setter's disconnected and flag checks.
                    object[] cfgAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if ((cfgAllowed != null) &&
                        (cfgAllowed.Length == 2) &&
                        (cfgAllowed[0] is bool) &&
                        ((bool)cfgAllowed[0] == false))
                    {
                        string errorMsg = cfgAllowed[1] as string;
                        if (errorMsg != null)
                        {
                            throw new InvalidOperationException(errorMsg);
                        }
                    }

                    // Still fails with ArgumentException when the flag is false, even if the veto
                    // allows the write.
                    ExternalConfigurationFileFullPath = value;
                }
            }
        }

        /// <summary>
        /// Returns the shared settings instance typed as its interface, after the public getter has
        /// refreshed it.
        /// </summary>
        IPmFlexRayCommunicationControllerSettings IPmFlexRaySettings.CommunicationControllerSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmFlexRayCommunicationControllerSettings> staCaller =
                        (STAInvoker.STACallWrapper<IPmFlexRayCommunicationControllerSettings>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmFlexRayCommunicationControllerSettings>), this,
                                                                                                                       "torneTec.PlatformManagement.Automation.IPmFlexRaySettings.get_CommunicationControllerSettings");
                    return m_STAInvoker.Call<IPmFlexRayCommunicationControllerSettings>(staCaller);
                }
                IPmFlexRayCommunicationControllerSettings retVal;
                using (new AutomationFlag(true))
                {
                    retVal = CommunicationControllerSettings;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Returns the single key-slot instance created in the constructor, typed as its interface.
        /// </summary>
        IPmXCPonFlexRayKeySlotUsage IPmFlexRaySettings.KeySlot
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayKeySlotUsage> staCaller =
                        (STAInvoker.STACallWrapper<IPmXCPonFlexRayKeySlotUsage>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayKeySlotUsage>), this,
                                                                                                         "torneTec.PlatformManagement.Automation.IPmFlexRaySettings.get_KeySlot");
                    return m_STAInvoker.Call<IPmXCPonFlexRayKeySlotUsage>(staCaller);
                }
                IPmXCPonFlexRayKeySlotUsage retVal;
                using (new AutomationFlag(true))
                {
                    retVal = KeySlot;
                }
                return retVal;
            }
        }

        #endregion IPmFlexRaySettings Members

    }
}
