/*
 * Exposes a device platform's XCP-on-FlexRay transport layer settings to a property grid and to
 * COM automation. The public properties read and write named device properties through the
 * platform's GetDevicePropertyValue and SetDevicePropertyValue. They convert between typed values
 * and the stored forms: a boxed int, the strings "0"/"1", and thread-priority names. Each
 * successful write raises PropertyChanged. The explicit interface members are the automation entry
 * points: each moves to the STA thread through m_STAInvoker when needed, checks whether
 * configuration is allowed before writing, and then delegates to the matching public property.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using System.Security.Principal;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using torneTec.Common;
using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP;
using torneTec.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.XCP;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;






namespace torneTec.PlatformObjects
{
    /// <summary>
    /// AutoDispatch plus the default interface make the explicit
    /// IPmXCPonFlexRayTransportLayerSettings members the surface COM clients see, while the public
    /// properties below serve the grid and in-process callers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmXCPonFlexRayTransportLayerSettings))]
    public class PmXCPonFlexRayTransportLayerSettings
        : IPmXCPonFlexRayTransportLayerSettings, INotifyPropertyChanged
    {
        #region IPmXCPonFlexRayTransportLayerSettings members

        /// <summary>
        /// Automation entry point for the buffer size, delegating to the public MessageBufferSize
        /// once it runs on the STA thread.
        /// </summary>
        int IPmXCPonFlexRayTransportLayerSettings.MessageBufferSize
        {
            get
            {
                // When called off the STA thread, the same accessor is re-invoked on it through a
                // delegate found by name; the string must match this explicit member's name as
                // reflection sees it, so renaming the interface or its namespace breaks the call
                // at run time rather than at build time.
                if (m_STAInvoker.InvokeRequired)
                    return
                        m_STAInvoker.Call<int>
                            ((STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayTransportLayerSettings.get_MessageBufferSize"));
                else
                    using (new AutomationFlag(true)) { return MessageBufferSize; }
            }
            // Writes follow the same thread hop as reads, and only the STA-side call performs the
            // permission check and the write.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                    m_STAInvoker.Call<int>
                        ((STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayTransportLayerSettings.set_MessageBufferSize"), value);
                else
                    using (new AutomationFlag(true))
                    {
                        // The AppDomain slot is read on every write, so whatever sets it can block
                        // or allow configuration at any moment without this object knowing.
                        object[] checkResult =
                            AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        // The write is refused only for the exact shape { false, string }; a
                        // missing slot, a different length, a non-bool first element or true all
                        // let the write through.
                        if (checkResult != null &&
                            checkResult.Length == 2 &&
                            checkResult[0] is bool && !(bool)checkResult[0])
                        {
                            string errorMessage = checkResult[1] as string;
                            // For example, { false, null } or { false, 5 } passes the bool test
                            // but has no string message, so no exception is thrown and the value
                            // is still written.
                            if (errorMessage != null)
                            {
                                throw (new InvalidOperationException(errorMessage));
                            }
                        }

                        // Runs inside the AutomationFlag scope, which is disposed after the write,
                        // even when the setter throws.
                        MessageBufferSize = value;
                    }
            }
        }


        /// <summary>
        /// Automation entry point for the communication thread priority, following the same
        /// thread-hop and permission pattern as MessageBufferSize.
        /// </summary>
        XCPThreadPriority IPmXCPonFlexRayTransportLayerSettings.CommunicationThreadPriority
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return
                        m_STAInvoker.Call<XCPThreadPriority>
                            ((STAInvoker.STACallWrapper<XCPThreadPriority>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<XCPThreadPriority>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayTransportLayerSettings.get_CommunicationThreadPriority"));
                else
                    using (new AutomationFlag(true)) { return CommunicationThreadPriority; }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                    m_STAInvoker.Call<XCPThreadPriority>
                        ((STAInvoker.STACallWrapperVoid<XCPThreadPriority>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<XCPThreadPriority>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayTransportLayerSettings.set_CommunicationThreadPriority"), value);
                else
                    using (new AutomationFlag(true))
                    {
                        // Same ConfigurationAllowed rule as the other automation setters: only {
                        // false, string } blocks the write.
                        object[] checkResult =
                            AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (checkResult != null &&
                            checkResult.Length == 2 &&
                            checkResult[0] is bool && !(bool)checkResult[0])
                        {
                            string errorMessage = checkResult[1] as string;
                            if (errorMessage != null)
                            {
                                throw (new InvalidOperationException(errorMessage));
                            }
                        }

                        // An enum value that is not defined, or that has no priority string, is
                        // rejected by the public setter with ArgumentException.
                        CommunicationThreadPriority = value;
                    }
            }
        }

        /// <summary>
        /// Read-only for automation; it returns the nested counter settings object created in the
        /// constructor, typed as its automation interface.
        /// </summary>
        IPmXCPonFlexRayCounterSettings IPmXCPonFlexRayTransportLayerSettings.CounterSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return
                        m_STAInvoker.Call<IPmXCPonFlexRayCounterSettings>
                            ((STAInvoker.STACallWrapper<IPmXCPonFlexRayCounterSettings>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayCounterSettings>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayTransportLayerSettings.get_CounterSettings"));
                else
                    using (new AutomationFlag(true)) { return CounterSettings; }
            }
        }

        /// <summary>
        /// Automation entry point for timestamp interpolation, following the same thread-hop and
        /// permission pattern.
        /// </summary>
        bool IPmXCPonFlexRayTransportLayerSettings.InterpolateTimeStampValues
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return
                        m_STAInvoker.Call<bool>
                            ((STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayTransportLayerSettings.get_InterpolateTimeStampValues"));
                else
                    using (new AutomationFlag(true)) { return InterpolateTimeStampValues; }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                    m_STAInvoker.Call<bool>
                        ((STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayTransportLayerSettings.set_InterpolateTimeStampValues"), value);
                else
                    using (new AutomationFlag(true))
                    {
                        // Same ConfigurationAllowed rule as the other automation setters: only {
                        // false, string } blocks the write.
                        object[] checkResult =
                            AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (checkResult != null &&
                            checkResult.Length == 2 &&
                            checkResult[0] is bool && !(bool)checkResult[0])
                        {
                            string errorMessage = checkResult[1] as string;
                            if (errorMessage != null)
                            {
                                throw (new InvalidOperationException(errorMessage));
                            }
                        }

                        InterpolateTimeStampValues = value;
                    }
            }
        }

        /// <summary>
        /// Read-only for automation; it returns the logging object created in the constructor.
        /// </summary>
        IPmCalibrationPlatformTransportLayerLogging IPmXCPonFlexRayTransportLayerSettings.TransportLayerLogging
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return
                        m_STAInvoker.Call<IPmCalibrationPlatformTransportLayerLogging>
                            ((STAInvoker.STACallWrapper<IPmCalibrationPlatformTransportLayerLogging>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmCalibrationPlatformTransportLayerLogging>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayTransportLayerSettings.get_TransportLayerLogging"));
                else
                    using (new AutomationFlag(true)) { return TransportLayerLogging; }
            }
        }

        #endregion


        #region PmXCPonFlexRayTransportLayerSettings Members
        /// <summary>
        /// The counter settings and logging children are built once here around the same platform,
        /// so the grid and automation always see the same instances for the life of this object.
        /// </summary>
        public PmXCPonFlexRayTransportLayerSettings(XcpOnFlexRayPlatform basePlatform)
        {
            // Every property below reads and writes through this stored platform, so it must be
            // set before any property is used.
            m_basePlatform = basePlatform;
            m_CounterSettings = new PmXCPonFlexRayCounterSettings(basePlatform);
            m_TransportLayerLogging = new TransportLayerLogging(basePlatform);
        }

        #endregion


        #region private helper functions

        /// <summary>
        /// Maps the priority name stored on the device to the enum; a stored name other than the
        /// three constants throws ArgumentException, which the CommunicationThreadPriority getter
        /// passes on to its caller.
        /// </summary>
        private XCPThreadPriority TranslatePriority(string threadPriority)
        {
            // This default never reaches the return on its own, because every path either matches
            // a case or throws.
            XCPThreadPriority retPriority = XCPThreadPriority.ThreadPriorityNormal;
            switch (threadPriority)
            {
                case XCP_THREADPRIO_NORMAL_STR:
                    {
                        retPriority = XCPThreadPriority.ThreadPriorityNormal;
                        break;
                    }
                case XCP_THREADPRIO_ABOVE_STR:
                    {
                        retPriority = XCPThreadPriority.ThreadPriorityHigher;
                        break;
                    }
                case XCP_THREADPRIO_HIGH_STR:
                    {
                        retPriority = XCPThreadPriority.ThreadPriorityHighest;
                        break;
                    }
                // An unrecognised or null device string ends here, so corrupted device data shows
                // up as an exception rather than as Normal.
                default:
                    {
                        throw new ArgumentException();
                    }
            }
            return retPriority;
        }

        /// <summary>
        /// Inverse of the overload above, turning an enum value into the name the device stores;
        /// the two must stay in step so that a value written can be read back.
        /// </summary>
        private string TranslatePriority(XCPThreadPriority threadPriority)
        {
            // This empty default is never returned, because unmatched values throw below.
            string sRetPriority = "";
            switch (threadPriority)
            {
                case XCPThreadPriority.ThreadPriorityNormal:
                    {
                        sRetPriority = XCP_THREADPRIO_NORMAL_STR;
                        break;
                    }
                case XCPThreadPriority.ThreadPriorityHigher:
                    {
                        sRetPriority = XCP_THREADPRIO_ABOVE_STR;
                        break;
                    }
                case XCPThreadPriority.ThreadPriorityHighest:
                    {
                        sRetPriority = XCP_THREADPRIO_HIGH_STR;
                        break;
                    }
                default:
                    {
                        // This is reached by any enum value outside the three cases, even one that
                        // passed the Enum.IsDefined check in the setter.
                        throw new ArgumentException();
                    }
            }
            return sRetPriority;
        }

        /// <summary>
        /// Gets the connection state.
        /// </summary>
        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                // Disconnected is the fallback whenever the platform's ConnectionState getter
                // throws, so this property itself never throws.
                ConnectionState ret = ConnectionState.Disconnected;
                try
                {
                    ret = m_basePlatform.ConnectionState;
                }
                catch (System.Exception)
                {
                }
                return ret;
            }
        }

        /// <summary>
        /// Lets the device validate, and possibly adjust, a value before it is written. Returns
        /// false when the device is not an IXcpPlatformBase or refuses a value edited in the grid,
        /// and the caller then writes nothing. ValueToWrite is boxed and passed by ref so the
        /// verifier can substitute a corrected value.
        /// </summary>
        private bool VerifyDevicePropertyValueAndCorrect(int propertyId, ref Object ValueToWrite)
        {
            // All three locals start in their reject state, so a device that is not an
            // IXcpPlatformBase falls straight through to return false.
            IXcpPlatformBase xcpPlatform = null;
            Object correctedValue = null;
            bool isValueAccepted = false;
            xcpPlatform = m_basePlatform.Device as IXcpPlatformBase;

            if (xcpPlatform != null)
            {
                try
                {
                    // The device may set correctedValue to a replacement; left null, it means the
                    // value is accepted unchanged.
                    xcpPlatform.VerifyPropertyValue(propertyId, ValueToWrite, ref correctedValue);
                }
                catch (System.Exception e)
                {
                    // Under automation a rejection reaches the caller as the device's exception;
                    // from the grid it just returns false, so the caller writes nothing and raises
                    // no event.
                    if (m_basePlatform.IsAutomated)
                    {
                        throw e;
                    }
                    else
                        return false;
                }
                if (correctedValue != null)
                {
                    // Automation callers are never given a silently adjusted value: any correction
                    // becomes an ArgumentException, and ValueToWrite stays as passed.
                    if (m_basePlatform.IsAutomated)
                    {
                        throw new ArgumentException();
                    }
                    // In the grid the corrected value replaces the user's value, and the corrected
                    // value is the one written.
                    ValueToWrite = correctedValue;
                }
                // Accepted either as given or after correction, so the caller goes on to write
                // ValueToWrite.
                isValueAccepted = true;
            }
            return isValueAccepted;
        }

        #endregion


        #region XCP Transport Layer Settings

        /// <summary>
        /// Shown fourth in the grid (sort order 40); its display name and description come from the
        /// named resource set.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_MESSAGE_BUFFER_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(40)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [LocalizableDescription("IDS_DESCRIPTION_MESSAGE_BUFFER_SIZE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [HelpID(50331673)]
        public int MessageBufferSize
        {
            get
            {
                Object tValue = null;
                // The device stores the buffer size under the key "MessageBufferSize", and a
                // failed read becomes a COMException carrying the common read-error text.
                if (!m_basePlatform.GetDevicePropertyValue(DEV_PROP_FLX_MESSAGE_BUFFER_SIZE, out tValue))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                // Unboxing needs a boxed int exactly, so a value stored as another numeric type or
                // as null throws here instead of converting.
                return ((int)tValue);
            }
            set
            {
                // Boxed so that VerifyDevicePropertyValueAndCorrect can swap in a corrected object
                // by ref.
                Object ValueToWrite = value;
                // let the device check the new value
                if (this.VerifyDevicePropertyValueAndCorrect(134217729, ref ValueToWrite))
                {
                    // check whether the device is connected
                    m_basePlatform.CheckDeviceStateDisconnected();

                    // The connection check comes after verification here, so a value the device
                    // rejects is dropped before the connection state is even looked at.
                    if (!m_basePlatform.SetDevicePropertyValue(DEV_PROP_FLX_MESSAGE_BUFFER_SIZE, ValueToWrite))
                    {
                        throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                    }
                    if (PropertyChanged != null)
                    {
                        // The key constant is used as the event name; it only matches the property
                        // name because the key is spelled "MessageBufferSize".
                        PropertyChanged(this, new PropertyChangedEventArgs(DEV_PROP_FLX_MESSAGE_BUFFER_SIZE));
                    }
                }
            }
        }

        [HelpID(50331674)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [LocalizableDescription("IDS_DESCRIPTION_INTERPOLATE_TIMESTAMP_VALUES", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_INTERPOLATE_TIMESTAMP_VALUES", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(30)]
        public bool InterpolateTimeStampValues
        {
            // The device keeps this flag as a string, not a bool.
            get
            {
                Object tValue;
                if (
                    !m_basePlatform.GetDevicePropertyValue(
                        DEV_PROP_FLX_TIME_STAMPS_INTERPOLATION,
                        out tValue
                    )
                    )
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                // Anything other than the exact string "0" reads as true, so "1", "2" and null all
                // give true. A non-string stored value makes the cast throw InvalidCastException.
                return "0" != (string)tValue;
            }
            // Unlike MessageBufferSize, this setter has no device verification step: it checks the
            // connection and then writes.
            set
            {
                // check whether the device is connected
                m_basePlatform.CheckDeviceStateDisconnected();

                // Maps false to "0" and true to "1", so a written value reads back the same
                // through the getter above.
                Object tValue = ((value == false) ? "0" : "1");
                if (!m_basePlatform.SetDevicePropertyValue(DEV_PROP_FLX_TIME_STAMPS_INTERPOLATION, tValue))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("InterpolateTimeStampValues"));
                }
            }
        }

        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [HelpID(50331675)]
        [SortOrder(20)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_COMMUNICATION_THREAD_PRIORITY", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_COMMUNICATION_THREAD_PRIORITY", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        public XCPThreadPriority CommunicationThreadPriority
        {
            // The device stores the priority under the key "MeaurementThreadPriority" as one of
            // the three priority names.
            get
            {
                Object tempValue = null;
                if (!m_basePlatform.GetDevicePropertyValue(DEV_PROP_FLX_MEASUREMENT_THREAD_PRIO, out tempValue))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }
                // An unknown stored name throws ArgumentException from TranslatePriority, not a
                // COMException.
                return TranslatePriority((string)tempValue);
            }
            set
            {
                // check whether the device is connected
                m_basePlatform.CheckDeviceStateDisconnected();

                // Rejects integers cast to the enum that it does not define, such as
                // (XCPThreadPriority)99, before any translation or write.
                if (!Enum.IsDefined(typeof(XCPThreadPriority), value))
                {
                    throw new ArgumentException();
                }
                // The enum is written as its string name, for example ThreadPriorityHigher is
                // stored as "THREAD_PRIORITY_ABOVE_NORMAL".
                Object tValue = TranslatePriority(value);
                if (!m_basePlatform.SetDevicePropertyValue(DEV_PROP_FLX_MEASUREMENT_THREAD_PRIO, tValue))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CommunicationThreadPriority"));
                }
            }
        }

        /// <summary>
        /// ExpandableObjectConverter lets the grid expand this object and edit its own properties
        /// in place.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_COUNTER_SETTINGS", "torneTec.PlatformObjects.XCP.Resources.XcpResources", "torneTec.PlatformBase")]
        [HelpID(50331676)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [LocalizableDescription("IDS_DESCRIPTION_COUNTER_SETTINGS", "torneTec.PlatformObjects.XCP.Resources.XcpResources", "torneTec.PlatformBase")]
        [SortOrder(10)]
        public PmXCPonFlexRayCounterSettings CounterSettings
        {
            // Returns the instance built in the constructor, so changes made through the expanded
            // grid node act on that same object.
            get { return (m_CounterSettings); }
        }

        /// <summary>
        /// Sorted first (order 0) and also expandable in the grid; the instance is the one built in
        /// the constructor.
        /// </summary>
        [HelpID(50421772)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [LocalizableDescription("IDS_DESCRIPTION_TL_LOGGING", "torneTec.PlatformObjects.XCP.Resources.XcpResources", "torneTec.PlatformBase")]
        [SortOrder(0)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_TL_LOGGING", "torneTec.PlatformObjects.XCP.Resources.XcpResources", "torneTec.PlatformBase")]
        public TransportLayerLogging TransportLayerLogging
        {
            get { return (m_TransportLayerLogging); }
        }

        #endregion
        /// <summary>
        /// Keys passed to the platform's Get/SetDevicePropertyValue; each must match the name the
        /// device uses, spelling included, or reads and writes fail.
        /// </summary>
        private const string DEV_PROP_FLX_MEASUREMENT_THREAD_PRIO = "MeaurementThreadPriority";
        private const string DEV_PROP_FLX_TIME_STAMPS_INTERPOLATION = "TimeStampsInterpolation";
        private const string DEV_PROP_FLX_MESSAGE_BUFFER_SIZE = "MessageBufferSize";
        /// <summary>
        /// The priority names the device stores; both TranslatePriority overloads depend on these
        /// three strings.
        /// </summary>
        private const string XCP_THREADPRIO_NORMAL_STR = "THREAD_PRIORITY_NORMAL";
        private const string XCP_THREADPRIO_ABOVE_STR = "THREAD_PRIORITY_ABOVE_NORMAL";
        private const string XCP_THREADPRIO_HIGH_STR = "THREAD_PRIORITY_HIGHEST";

        /// <summary>
        /// Typed as the base class, so only its members are used here even though the constructor
        /// receives an XcpOnFlexRayPlatform.
        /// </summary>
        private DeviceExtensionBase m_basePlatform = null;
        private PmXCPonFlexRayCounterSettings m_CounterSettings = null;
        private TransportLayerLogging m_TransportLayerLogging = null;
        /// <summary>
        /// Raised only after a successful device write, with the property's name, so a rejected or
        /// failed write sends no notification.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Created per instance when the object is constructed, and used by every explicit
        /// interface member to decide whether to move the call to the STA thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
    }
}
