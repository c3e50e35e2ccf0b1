/*
 * Exposes a FlexRay channel setting as a COM-visible object that stores nothing itself: reads and
 * writes of Value go through the get and set delegates passed to the constructor. Type always
 * reads STATIC, and its setter only validates. Each member has two layers. The public properties
 * do the work: they check through the platform object that the device is disconnected and reject
 * undefined enum values. The explicit interface members are the automation entry points: they
 * re-dispatch through the STAInvoker when it reports InvokeRequired, then run under an
 * AutomationFlag scope and honour an AppDomain-wide configuration lock on writes before calling
 * the public property.
 */
using System;
using torneTec.PlatformManagement.Automation;
using System.Reflection;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformObjects.FlexRay;

namespace torneTec.PlatformObjects.FlexRaySettings.Buffer
{

    using torneTec.Common.Automation;
    using STACallWrapper = torneTec.Common.Automation.STAInvoker.STACallWrapper<PlatformManagement.Automation.FlexRayChannel>;
    using STACallWrapperVoid = torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<PlatformManagement.Automation.FlexRayChannel>;

    [System.Runtime.InteropServices.ComDefaultInterface(typeof(PlatformManagement.Automation.IPmXCPonFlexRayChannel))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class PmXCPonFlexRayChannel : IPmXCPonFlexRayChannel

    {
        /// <summary>
        /// Supplies CheckDeviceStateDisconnected, which every public setter calls before doing
        /// anything else; the constructor does not check it for null.
        /// </summary>
        private DeviceExtensionBase m_platform;
        /// <summary>
        /// Source of the channel value; the object keeps no copy, so each Value read calls this
        /// delegate.
        /// </summary>
        private GetChannel m_GetChannel;
        private SetChannel m_SetChannel;
        /// <summary>
        /// Shared by all four explicit accessors to decide whether a call must be re-dispatched;
        /// each object gets its own instance from the field initializer before the constructor body
        /// runs.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        public PmXCPonFlexRayChannel(DeviceExtensionBase platform, GetChannel getChannelFkt, SetChannel setChannelFkt)
        {
            m_platform = platform;
            m_GetChannel = getChannelFkt;
            m_SetChannel = setChannelFkt;
        }

        public PlatformManagement.Automation.FlexRayLPDUItemType Type
        {
            get
            {
                // Fixed result: whatever was last written to Type, reads still return STATIC.
                return PlatformManagement.Automation.FlexRayLPDUItemType.STATIC;
            }
            set
            {
                // The state check runs first, ahead of any validation of value.
                m_platform.CheckDeviceStateDisconnected();
                // no change for PmXCPonFlexRayChannel object
                if (!Enum.IsDefined(typeof(PlatformManagement.Automation.FlexRayLPDUItemType), value))
                {
                    // Undefined values, such as an integer cast to the enum that matches no
                    // member, are rejected; defined ones pass and are discarded, so setting Type
                    // has no lasting effect.
                    throw new ArgumentException();
                }
            }
            
        }

        public PlatformManagement.Automation.FlexRayChannel Value
        {
            get
            {
                return m_GetChannel();
            }
            set
            {
                m_platform.CheckDeviceStateDisconnected();
                // Enum.IsDefined only accepts a value equal to a single named member, so a
                // combination or an arbitrary cast integer raises ArgumentException before the
                // delegate is called.
                if(!Enum.IsDefined(typeof(PlatformManagement.Automation.FlexRayChannel), value))
                {
                    throw new ArgumentException();
                }
                // Reached only after both checks pass; what is stored, and where, is up to the
                // delegate supplied at construction.
                m_SetChannel(value);
            }
        }
        #region IPmXCPonFlexRayChannel Members

        PlatformManagement.Automation.FlexRayChannel IPmXCPonFlexRayChannel.Value
        {
            get
            {
                // When InvokeRequired is true, the getter passes a delegate to itself to
                // m_STAInvoker.Call and returns that result instead of running the body below.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate is bound to this explicit accessor by its full name, namespace
                    // included; if the interface or namespace is renamed, CreateDelegate throws
                    // ArgumentException at run time.
                    STACallWrapper deleg = (STACallWrapper)Delegate.CreateDelegate(typeof(STACallWrapper),
                                                          this,
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayChannel.get_Value");
                    return m_STAInvoker.Call(deleg);
                }
                PlatformManagement.Automation.FlexRayChannel value;
                // The AutomationFlag is held only while the public getter runs, and the using
                // block disposes it even if the getter throws.
                using (new AutomationFlag(true))
                {
                    // Accessed through the class type, this.Value resolves to the public property,
                    // not back to this explicit member, so there is no recursion.
                    value = this.Value;
                }
                return value;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapperVoid deleg = (STACallWrapperVoid)Delegate.CreateDelegate(typeof(STACallWrapperVoid),
                                                          this,
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayChannel.set_Value");
                    m_STAInvoker.Call(deleg, value);
                    // The return is needed: without it the setter would also run the body below
                    // and apply the value a second time.
                    return;
                }
                using (new AutomationFlag(true))
                {
                    // The lock is read from AppDomain data on every write; it blocks only when the
                    // stored value is an object[] of exactly two items whose first is the bool
                    // false.
                    object[] args = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (args != null && args.Length == 2 && args[0] is bool && !(bool)args[0])
                    {
                        String msg = args[1] as String;
                        // If the first item is false but the second is not a string, no exception
                        // is thrown and the write goes ahead.
                        if (msg != null)
                        {
                            throw new InvalidOperationException(msg);
                        }
                    }
                    // Goes through the public setter, so the disconnected-state check and enum
                    // validation still apply after the lock lets the write through.
                    this.Value = value;
                }
            }
        }

        /// <summary>
        /// Uses the same dispatch and lock pattern as Value, but the public Type it forwards to
        /// ignores the written value, so a permitted set changes nothing that can be read back.
        /// </summary>
        PlatformManagement.Automation.FlexRayLPDUItemType IPmXCPonFlexRayChannel.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlatformManagement.Automation.FlexRayLPDUItemType> deleg = (STAInvoker.STACallWrapper<PlatformManagement.Automation.FlexRayLPDUItemType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<PlatformManagement.Automation.FlexRayLPDUItemType>),
                                                          this,
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayChannel.get_Type");
                    return m_STAInvoker.Call(deleg);
                }
                PlatformManagement.Automation.FlexRayLPDUItemType value;
                using (new AutomationFlag(true))
                {
                    value = this.Type;
                }
                return value;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<PlatformManagement.Automation.FlexRayLPDUItemType> deleg = (STAInvoker.STACallWrapperVoid<PlatformManagement.Automation.FlexRayLPDUItemType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<PlatformManagement.Automation.FlexRayLPDUItemType>),
                                                          this,
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayChannel.set_Type");
                    m_STAInvoker.Call(deleg, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    object[] args = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (args != null && args.Length == 2 && args[0] is bool && !(bool)args[0])
                    {
                        String msg = args[1] as String;
                        if (msg != null)
                        {
                            throw new InvalidOperationException(msg);
                        }
                    }
                    this.Type = value;
                }
            }
        }

        #endregion
    }
}
