/*
 * Exposes the key slot usage of a FlexRay device extension, made up of the slot ID and the usage
 * type, as a COM-visible object for the property grid. The public properties read and write named
 * device properties through the DeviceExtensionBase passed to the constructor. The Type property
 * converts between the enum and the device strings, and both setters raise PropertyChanged only
 * after a successful write. The explicit interface members are the COM entry points: off the STA
 * thread they re-dispatch themselves through STAInvoker, and otherwise they run inside an
 * AutomationFlag scope. Their setters also check an AppDomain "ConfigurationAllowed" entry before
 * forwarding to the public properties.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.Common.Automation;

using torneTec.Visualization.PropertyGrid;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.FlexRay;
using torneTec.Visualization;


namespace torneTec.PlatformObjects.FlexRaySettings
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmXCPonFlexRayKeySlotUsage))]
    public class PmXCPonFlexRayKeySlotUsage : IPmXCPonFlexRayKeySlotUsage, INotifyPropertyChanged
    {
        #region member of IPmXCPonFlexRayKeySlotUsage

        FlexRayKeySlotUsageType IPmXCPonFlexRayKeySlotUsage.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The method name string must match the metadata name of this explicit
                    // interface accessor, because CreateDelegate throws ArgumentException at
                    // runtime when it cannot bind the name. The delegate points back at this same
                    // accessor, so the call re-enters it through m_STAInvoker.
                    STAInvoker.STACallWrapper<FlexRayKeySlotUsageType> dlg =
                        (STAInvoker.STACallWrapper<FlexRayKeySlotUsageType>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapper<FlexRayKeySlotUsageType>), this,
                            "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayKeySlotUsage.get_Type");
                    return m_STAInvoker.Call<FlexRayKeySlotUsageType>(dlg);
                }
                else
                {
                    // The flag lives only for the duration of the call and is disposed on leaving
                    // the using block, even when an exception is thrown.
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        return this.Type;
                    }
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<FlexRayKeySlotUsageType> dlg =
                        (STAInvoker.STACallWrapperVoid<FlexRayKeySlotUsageType>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapperVoid<FlexRayKeySlotUsageType>), this,
                            "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayKeySlotUsage.set_Type");
                    m_STAInvoker.Call<FlexRayKeySlotUsageType>(dlg, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        // check configuration is allowed
                        object[] caData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (caData != null && caData.Length == 2 && caData[0] is bool)
                        {
                            if (((bool)caData[0]) == false)
                            {
                                string exceptionMessage = caData[1] as string;
                                if (exceptionMessage != null)
                                {
                                    throw new InvalidOperationException(exceptionMessage);
                                }
                            }
                        }
                        // This forwards to the public setter, which still performs its own
                        // disconnected-state and enum checks.
                        this.Type = value;
                    }
                }
            }
        }

        /// <summary>
        /// This follows the same dispatch, flag and configuration-check pattern as Type, with int
        /// as the value type.
        /// </summary>
        int IPmXCPonFlexRayKeySlotUsage.SlotIdentifier
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> dlg =
                        (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapper<int>), this,
                            "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayKeySlotUsage.get_SlotIdentifier");
                    return m_STAInvoker.Call<int>(dlg);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        return this.SlotIdentifier;
                    }
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> dlg =
                        (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapperVoid<int>), this,
                            "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayKeySlotUsage.set_SlotIdentifier");
                    m_STAInvoker.Call<int>(dlg, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        // check configuration is allowed
                        object[] caData = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (caData != null && caData.Length == 2 && caData[0] is bool)
                        {
                            if (((bool)caData[0]) == false)
                            {
                                string exceptionMessage = caData[1] as string;
                                if (exceptionMessage != null)
                                {
                                    throw new InvalidOperationException(exceptionMessage);
                                }
                            }
                        }
                        this.SlotIdentifier = value;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// These are the device property names used to store the two values through m_Platform.
        /// </summary>
        const string DEV_PROP_KEY_SLOT_USAGE_SLOT_ID = "KeySlotUsageSlotId";
        const string DEV_PROP_KEY_SLOT_USAGE_TYPE = "KeySlotUsageType";

        /// <summary>
        /// These are the device-side strings for the usage type. The empty string is accepted only
        /// when reading; writing never produces it.
        /// </summary>
        const string KEY_SLOT_USAGE_TYPE_NONE = "NONE";
        const string KEY_SLOT_USAGE_TYPE_EMPTY = "";
        const string KEY_SLOT_USAGE_TYPE_SYNC = "SYNC";
        const string KEY_SLOT_USAGE_TYPE_STARTUP_SYNC = "STARTUP-SYNC";

        /// <summary>
        /// This is the storage for both properties. Every access dereferences it, and only
        /// ConnectionState tolerates a failure here.
        /// </summary>
        private DeviceExtensionBase m_Platform;

        /// <summary>
        /// App independant utility for invoking STA thread
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// helps to convert the XCP on FlexRay key slot usage type,
        /// enumeration value --> device string value
        /// </summary>
        /// <param name="enumValue">the given XCP on FlexRay key slot usage type</param>
        /// <returns>the string value representing the enumValue, otherwise throw an exception</returns>
        private string KeySlotUsageType2String(FlexRayKeySlotUsageType enumValue)
        {
            string conv = "";

            // Any value other than the three listed cases throws, so even a defined enum member
            // without a mapping is rejected here.
            switch (enumValue)
            {
                case FlexRayKeySlotUsageType.FlexRayKSU_None:
                    conv = KEY_SLOT_USAGE_TYPE_NONE;
                    break;

                case FlexRayKeySlotUsageType.FlexRayKSU_Sync:
                    conv = KEY_SLOT_USAGE_TYPE_SYNC;
                    break;

                case FlexRayKeySlotUsageType.FlexRayKSU_StartupSync:
                    conv = KEY_SLOT_USAGE_TYPE_STARTUP_SYNC;
                    break;

                default:
                    throw new ArgumentException();
            }

            return conv;
        }

        /// <summary>
        /// helps to convert the XCP on FlexRay key slot usage type,
        /// device string value --> enumeration value
        /// </summary>
        /// <param name="stringValue">the XCP on FlexRay key slot usage type device string value</param>
        /// <returns>the FlexRayKeySlotUsageType, otherwise throw an exception</returns>
        private FlexRayKeySlotUsageType String2KeySlotUsageType(string stringValue)
        {
            FlexRayKeySlotUsageType enumValue = FlexRayKeySlotUsageType.FlexRayKSU_None;

            // Both "" and "NONE" map to None, so reading an empty device value and writing it back
            // stores "NONE". A null string matches no case and reaches default, which throws
            // ArgumentException.
            switch (stringValue)
            {
                case KEY_SLOT_USAGE_TYPE_EMPTY:
                    enumValue = FlexRayKeySlotUsageType.FlexRayKSU_None;
                    break;

                case KEY_SLOT_USAGE_TYPE_NONE:
                    enumValue = FlexRayKeySlotUsageType.FlexRayKSU_None;
                    break;

                case KEY_SLOT_USAGE_TYPE_SYNC:
                    enumValue = FlexRayKeySlotUsageType.FlexRayKSU_Sync;
                    break;

                case KEY_SLOT_USAGE_TYPE_STARTUP_SYNC:
                    enumValue = FlexRayKeySlotUsageType.FlexRayKSU_StartupSync;
                    break;

                default:
                    throw new ArgumentException();
            }

            return enumValue;
        }

        /// <summary>
        /// forward connection state of DeviceExtensionBase or if disposed don't fail
        /// </summary>
        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                // default value
                ConnectionState conState = ConnectionState.ConnectionStateDisconnected;

                try
                {
                    // Any exception from this call, including one caused by a null m_Platform,
                    // leaves the default value ConnectionStateDisconnected in place.
                    conState = m_Platform.ConnectionState;
                }
                catch (Exception)
                {
                    // if disposed, return default value (dtor last op)
                }

                return conState;
            }
        }

        /// <summary>
        /// constructor, with parameter
        /// </summary>
        /// <param name="platform"></param>
        public PmXCPonFlexRayKeySlotUsage(DeviceExtensionBase platform)
        {
            // There is no null check, so with a null platform every property except
            // ConnectionState throws on access.
            m_Platform = platform;
        }

        [LocalizableDisplayNameAttribute(
            "IDS_DISPLAY_NAME_KSU_KEY_SLOT_ID",
            "torneTec.PlatformObjects.Properties.Resources",
            "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.ConnectionStateDisconnected)]
        [SortOrder(10)]
        [LocalizableDescriptionAttribute(
            "IDS_DESCRIPTION_KSU_KEY_SLOT_ID",
            "torneTec.PlatformObjects.Properties.Resources",
            "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [HelpID(50331659)]
        [DisplayFormatAttribute(DisplayFormat.Decimal)]
        public int SlotIdentifier
        {
            get
            {
                object result = null;
                // A false return becomes a COMException carrying the read-error message. The (int)
                // cast unboxes the result, so a non-int value throws InvalidCastException and null
                // throws NullReferenceException.
                if (m_Platform.GetDevicePropertyValue(DEV_PROP_KEY_SLOT_USAGE_SLOT_ID, out result) == false)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                return (int)result;
            }

            set
            {
                // This runs before the range check and the write, so the device property is
                // written only after both checks have passed.
                m_Platform.CheckDeviceStateDisconnected();

                // The bounds 0 and 2047 are passed along with m_Platform. The value that gets
                // written is the helper's return value, not value itself.
                int slotID = FlexRayRangeCheckHelper.DoIntRangeCheck(value,
                    0, 2047, m_Platform);

                if (m_Platform.SetDevicePropertyValue(DEV_PROP_KEY_SLOT_USAGE_SLOT_ID, slotID) == false)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }

                // fire event
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SlotIdentifier"));
                }
            }
        }

        [SortOrder(0)]
        [HelpID(50331660)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.ConnectionStateDisconnected)]
        [LocalizableDisplayNameAttribute(
            "IDS_DISPLAY_NAME_KSU_KEY_SLOT_USAGE_TYPE",
            "torneTec.PlatformObjects.Properties.Resources",
            "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescriptionAttribute(
            "IDS_DESCRIPTION_KSU_KEY_SLOT_USAGE_TYPE",
            "torneTec.PlatformObjects.Properties.Resources",
            "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        public FlexRayKeySlotUsageType Type
        {
            get
            {
                object result = null;
                if (m_Platform.GetDevicePropertyValue(DEV_PROP_KEY_SLOT_USAGE_TYPE, out result) == false)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // A non-string result throws InvalidCastException. A null result casts to a null
                // string and then throws ArgumentException in String2KeySlotUsageType.
                return String2KeySlotUsageType((string)result);
            }

            set
            {
                m_Platform.CheckDeviceStateDisconnected();

                // check that enumeration type is defined
                if (!Enum.IsDefined(typeof(FlexRayKeySlotUsageType), value))
                {
                    throw new ArgumentException();
                }
                // get string representing new value
                object newValue = KeySlotUsageType2String(value);

                // For example, FlexRayKSU_StartupSync is stored as "STARTUP-SYNC" under
                // "KeySlotUsageType", and reading it back maps it to the same member.
                if (m_Platform.SetDevicePropertyValue(DEV_PROP_KEY_SLOT_USAGE_TYPE, newValue) == false)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }

                // fire event
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Type"));
                }
            }
        }

        /// <summary>
        /// event notifying subscribers that a property has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
