/*
 * Makes the inherited XCP counter settings available to COM automation, and implements
 * PacketCounterValidation from IPmXCPonFlexRayCounterSettings. The explicit accessors forward to
 * the base class property. They first re-dispatch through the STAInvoker when it reports
 * InvokeRequired, then run under an AutomationFlag scope. Writes are refused with
 * InvalidOperationException when the AppDomain configuration lock holds a false flag and a
 * message.
 */
using System;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.XCP;
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformObjects
{
    using System.Runtime.InteropServices;
    using torneTec.Common.Automation;

    [ComDefaultInterface(typeof(IPmXCPonFlexRayCounterSettings))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class PmXCPonFlexRayCounterSettings : XCP.XCPCounterSettingsInternal, IPmXCPonFlexRayCounterSettings
    {
        /// <summary>
        /// Each settings object has its own invoker, which both accessors use to decide whether to
        /// re-dispatch.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region IPmXCPonFlexRayCounterSettings Members

        bool IPmXCPonFlexRayCounterSettings.PacketCounterValidation
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> deleg = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>),
                                                          this,
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayCounterSettings.get_PacketCounterValidation");
                    return m_STAInvoker.Call(deleg);
                }
                bool value;
                using (new AutomationFlag(true))
                {
                    // base. reaches the inherited property; this explicit interface member cannot
                    // be reached by that name, so there is no recursion.
                    value = base.PacketCounterValidation;
                }
                return value;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> deleg = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>),
                                                          this,
                                                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayCounterSettings.set_PacketCounterValidation");
                    m_STAInvoker.Call(deleg, value);
                    // Returning after the invoker call keeps the value from being written a second
                    // time below.
                    return;
                }
                using (new AutomationFlag(true))
                {
                    object[] args = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // Only a two-item object[] holding the bool false first and a string second
                    // blocks the write; any other shape lets it proceed.
                    if (args != null && args.Length == 2 && args[0] is bool && !(bool)args[0])
                    {
                        String msg = args[1] as String;
                        if (msg != null)
                        {
                            throw new InvalidOperationException(msg);
                        }
                    }
                    base.PacketCounterValidation = value;
                }
            }
        }

        #endregion


        /// <summary>
        /// The platform is only passed to the base constructor; this class keeps no reference of
        /// its own.
        /// </summary>
        public PmXCPonFlexRayCounterSettings(DeviceExtensionBase platform) : base(platform)
        { }
    }
}
