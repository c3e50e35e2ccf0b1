/*
 * Exposes an offset setting as a COM-visible automation object whose value is not held here but
 * read and written through delegates passed in by the creator. The public properties do the work:
 * the Value setter requires a disconnected device, runs the value through a 0 to 63 range check
 * and hands the result to the set delegate, while Type always reads Frame and its setter only
 * validates. The explicit interface members are the COM entry points: each moves the call onto the
 * STA thread when needed, wraps it in an AutomationFlag scope and then calls the public property.
 * The interface setters first consult an AppDomain data slot that can refuse configuration with a
 * message.
 */
using System;
using torneTec.PlatformManagement.Automation;
using torneTec.Common;
using torneTec.PlatformObjects.FlexRay;

namespace torneTec.PlatformObjects.FlexRaySettings.Buffer
{
    #region Class PmXCPonFlexRayOffset


    /// <summary>
    /// Implements the IPmXCPonFlexRayOffset interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmXCPonFlexRayOffset))]
    public class PmXCPonFlexRayOffset : IPmXCPonFlexRayOffset
    {
    	#region Constructor(s)

        /// <summary>
        /// Used by both public setters for the disconnected-state check and the range check; the
        /// getters never touch it.
        /// </summary>
        DeviceExtensionBase m_platform;
        /// <summary>
        /// Value's getter calls this on every read, so nothing is cached and the source of truth
        /// stays with the creator.
        /// </summary>
        GetOffset m_GetOffset;
        SetOffset m_SetOffset;
        
        public PmXCPonFlexRayOffset(DeviceExtensionBase platform, GetOffset getOffsetFkt, SetOffset setOffsetFkt)
        {
            m_platform = platform;
            m_GetOffset = getOffsetFkt;
            m_SetOffset = setOffsetFkt;
        }

        /// <summary>
        /// Gets or sets the type of the XCPonFlexRay offset.
        /// </summary>
        /// <value>The type.</value>.
        public torneTec.PlatformManagement.Automation.FlexRayLPDUItemType Type
        {
            get
            {
                // Fixed result: whatever was assigned, reads return Frame.
                return FlexRayLPDUItemType.Frame;
            }
            set
            {
                // Nothing is stored; the setter only rejects a connected device and then any value
                // outside the enum's defined members, such as a cast integer with no named member.
                m_platform.CheckDeviceStateDisconnected();
                if (!Enum.IsDefined(typeof(FlexRayLPDUItemType), value)) throw new ArgumentException();
            }
        }

        /// <summary>
        /// Gets or sets the offset for the next XCPonFlexRay frame or signal type.
        /// </summary>
        /// <value>The value.</value>.
        public int Value
        {
            get
            {
                return m_GetOffset();
            }
            set
            {
                // Runs before the range check, so while connected even an in-range value is
                // rejected.
                m_platform.CheckDeviceStateDisconnected();
                // The value returned by the range check with bounds 0 and 63, not the raw input,
                // is what reaches the set delegate.
                int newValue = FlexRayRangeCheckHelper.DoIntRangeCheck(value, 0, 63, m_platform);
                m_SetOffset(newValue);
            }
        }
        #endregion

        #region IPmXCPonFlexRayOffset Members

        /// <summary>
        /// One invoker per instance, shared by all four interface accessors to decide whether to
        /// marshal.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        int IPmXCPonFlexRayOffset.Value
        {
            get
            {
                // Off the STA thread, a delegate is bound to this same accessor and rerun through
                // the invoker, which then takes the direct path below.
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<int> deleg;
                    // The name must match the explicit member's metadata name exactly; renaming
                    // the interface or its namespace breaks the binding only at run time.
                    deleg = (torneTec.Common.Automation.STAInvoker.STACallWrapper<int>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayOffset.get_Value");
                    return this.m_STAInvoker.Call<System.Int32>(deleg);
                }

                int ret;
                // The using scope ends the flag even if the public getter throws.
                using (new torneTec.Common.Automation.AutomationFlag (true))
                {
                    ret = this.Value;
                }
                return ret;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int> deleg;
                    deleg = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayOffset.set_Value");
                    this.m_STAInvoker.Call<System.Int32>(deleg, value);
                    return;
                }

                using (new torneTec.Common.Automation.AutomationFlag (true))
                {
                    // now check if interface access is allowed in this platform state
                    object[] configAllowed = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (configAllowed != null)
                    {
                        if ((configAllowed.Length == 2) && (configAllowed[0] is bool) && !((bool)configAllowed[0]))
                        {
                            string message = configAllowed[1] as string;
                            if (message != null)
                                throw new InvalidOperationException(message);
                        }
                    }

                    // Going through the public setter keeps the disconnected-state and range
                    // checks after the veto check.
                    this.Value = value;
                }
            }
        }

        torneTec.PlatformManagement.Automation.FlexRayLPDUItemType IPmXCPonFlexRayOffset.Type
        {
            get
            {
                // Same marshalling pattern as Value, bound to the Type accessors by name.
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.FlexRayLPDUItemType> deleg;
                    deleg = (torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.FlexRayLPDUItemType>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.FlexRayLPDUItemType>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayOffset.get_Type");
                    return this.m_STAInvoker.Call<torneTec.PlatformManagement.Automation.FlexRayLPDUItemType>(deleg);
                }

                torneTec.PlatformManagement.Automation.FlexRayLPDUItemType ret;
                using (new torneTec.Common.Automation.AutomationFlag (true))
                {
                    ret = this.Type;
                }
                return ret;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<torneTec.PlatformManagement.Automation.FlexRayLPDUItemType> deleg;
                    deleg = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<torneTec.PlatformManagement.Automation.FlexRayLPDUItemType>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<torneTec.PlatformManagement.Automation.FlexRayLPDUItemType>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayOffset.set_Type");
                    this.m_STAInvoker.Call<torneTec.PlatformManagement.Automation.FlexRayLPDUItemType>(deleg, value);
                    return;
                }

                using (new torneTec.Common.Automation.AutomationFlag (true))
                {
                    // now check if interface access is allowed in this platform state
                    object[] configAllowed = System.AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (configAllowed != null)
                    {
                        // Same veto rule as the Value setter: false plus a message throws,
                        // anything else falls through.
                        if ((configAllowed.Length == 2) && (configAllowed[0] is bool) && !((bool)configAllowed[0]))
                        {
                            string message = configAllowed[1] as string;
                            if (message != null)
                                throw new InvalidOperationException(message);
                        }
                    }

                    // Reaches the public setter, which validates but stores nothing, so later
                    // reads still return Frame.
                    this.Type = value;
                }
            }
        }
        #endregion
    }

    #endregion
}
