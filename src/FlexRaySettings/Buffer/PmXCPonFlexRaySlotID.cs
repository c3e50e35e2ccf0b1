/*
 * Exposes a FlexRay slot ID as a COM-visible object whose value lives behind the get and set
 * delegates passed to the constructor. The public Value setter checks through the platform object
 * that the device is disconnected. It then passes the integer to FlexRayRangeCheckHelper with the
 * bounds 0 and 2047 and forwards the helper's result rather than the raw input. Type always reads
 * STATIC, and its setter only validates. The explicit interface accessors wrap these public
 * members with STAInvoker re-dispatch, an AutomationFlag scope and, for writes, the AppDomain
 * configuration lock.
 */
using System;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformObjects.FlexRay;

namespace torneTec.PlatformObjects.FlexRaySettings.Buffer
{

    using torneTec.Common.Automation;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(PlatformManagement.Automation.IPmXCPonFlexRaySlotID))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]

    public partial class PmXCPonFlexRaySlotID : IPmXCPonFlexRaySlotID
    {
        private DeviceExtensionBase m_platform;
        /// <summary>
        /// Called on every read of Value; the object caches nothing.
        /// </summary>
        private GetSlotID m_GetSlotId;
        private SetSlotID m_SetSlotId;

        #region IPmXCPonFlexRaySlotID Members

        Int32 IPmXCPonFlexRaySlotID.Value
        {
            get
            {
                // If InvokeRequired is true, the getter passes a delegate to itself to
                // m_STAInvoker.Call and returns that result without running the body below.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must match this explicit accessor's full name, namespace
                    // included, or CreateDelegate throws ArgumentException at run time.
                    STAInvoker.STACallWrapper<Int32> deleg = (STAInvoker.STACallWrapper<Int32>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<Int32>),
                                                          this,
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRaySlotID.get_Value");
                    return m_STAInvoker.Call(deleg);
                }
                Int32 value;
                using (new AutomationFlag(true))
                {
                    // Resolves to the public Value, whose getter calls m_GetSlotId directly, with
                    // no range check on reads.
                    value = this.Value;
                }
                return value;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Int32> deleg = (STAInvoker.STACallWrapperVoid<Int32>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<Int32>),
                                                          this,
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRaySlotID.set_Value");
                    m_STAInvoker.Call(deleg, value);
                    // Without this return the value would be written a second time by the body
                    // below.
                    return;
                }
                using (new AutomationFlag(true))
                {
                    // Writes are refused only if the AppDomain data under this key is a two-item
                    // object[] holding false first and a string second; that string becomes the
                    // InvalidOperationException message.
                    object[] args = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (args != null && args.Length == 2 && args[0] is bool && !(bool)args[0])
                    {
                        String msg = args[1] as String;
                        if (msg != null)
                        {
                            throw new InvalidOperationException(msg);
                        }
                    }
                    // The public setter still applies the disconnected-state check and the range
                    // check after the lock lets the write through.
                    this.Value = value;
                }
            }
        }

        /// <summary>
        /// Reads always return STATIC; a permitted write only passes through validation in the
        /// public Type setter.
        /// </summary>
        PlatformManagement.Automation.FlexRayLPDUItemType IPmXCPonFlexRaySlotID.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlatformManagement.Automation.FlexRayLPDUItemType> deleg = (STAInvoker.STACallWrapper<PlatformManagement.Automation.FlexRayLPDUItemType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<PlatformManagement.Automation.FlexRayLPDUItemType>),
                                                          this,
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRaySlotID.get_Type");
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
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRaySlotID.set_Type");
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
        /// <summary>
        /// Although it is declared after the interface members, the field initializer runs before
        /// the constructor body, so every accessor can use it.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        public PmXCPonFlexRaySlotID(DeviceExtensionBase platform, GetSlotID getSlotIdFkt, SetSlotID setSlotIdFkt)
        {
            m_platform = platform;
            m_GetSlotId = getSlotIdFkt;
            m_SetSlotId = setSlotIdFkt;
        }

        public Int32 Value
        {
            get
            {
                // Reads skip the range helper and return the delegate's value as is.
                return m_GetSlotId();
            }
            set
            {
                // The state check runs before the range check, so it applies to any input value.
                m_platform.CheckDeviceStateDisconnected();
                // The helper gets the bounds 0 and 2047 and m_platform; its return value, not
                // value itself, is what gets stored.
                int slotId = FlexRayRangeCheckHelper.DoIntRangeCheck(value, 0, 2047, m_platform);
                m_SetSlotId(slotId);
            }
        }

        public torneTec.PlatformManagement.Automation.FlexRayLPDUItemType Type
        {
            get
            {
                return PlatformManagement.Automation.FlexRayLPDUItemType.STATIC;
            }
            set
            {
                // Unlike the Value setter, this state check guards a setter that stores nothing.
                m_platform.CheckDeviceStateDisconnected();
                // no change for PmXCPonFlexRaySlotID object
                if (!Enum.IsDefined(typeof(PlatformManagement.Automation.FlexRayLPDUItemType), value))
                {
                    // Undefined enum values throw; defined ones are accepted and dropped.
                    throw new ArgumentException();
                }
            }
        }
    }
}
