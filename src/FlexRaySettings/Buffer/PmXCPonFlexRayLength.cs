/*
 * Exposes a length setting whose value is held by the owner, not by this object. Reads and writes
 * of Value go through the getter and setter delegates passed to the constructor. A write first
 * checks that the device is disconnected and then runs two range checks. Each explicit interface
 * member either re-dispatches itself through m_STAInvoker when InvokeRequired is set, or runs
 * inside an AutomationFlag scope and forwards to the public member. The setters also consult the
 * ConfigurationAllowed slot of the current AppDomain before forwarding.
 */
namespace torneTec.PlatformObjects.FlexRaySettings.Buffer
{
    using torneTec.Common.Automation;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformObjects.FlexRay;
    using System;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.AutoDispatch), ComDefaultInterface(typeof(IPmXCPonFlexRayLength)), ComVisible(true)]
    public class PmXCPonFlexRayLength : IPmXCPonFlexRayLength
    {
        /// <summary>
        /// Supplies the disconnected-state check and is handed to each range-check helper.
        /// </summary>
        private DeviceExtensionBase m_platform;
        /// <summary>
        /// Reads the current length from the owner; this class keeps no copy of it.
        /// </summary>
        private GetLength m_GetLength;
        /// <summary>
        /// Writes the checked length back to the owner.
        /// </summary>
        private SetLength m_SetLength;
        private STAInvoker m_STAInvoker = new STAInvoker();

        public PmXCPonFlexRayLength(DeviceExtensionBase platform, GetLength getLengthFkt, SetLength setLengthFkt)
        {
            this.m_platform = platform;
            this.m_GetLength = getLengthFkt;
            this.m_SetLength = setLengthFkt;
        }

        /// <summary>
        /// Reads always report Fixed; the setter only validates its argument and stores nothing, so
        /// a later read still yields Fixed.
        /// </summary>
        public FlexRayLPDUItemType Type
        {
            get
            {
                return FlexRayLPDUItemType.Fixed;
            }
            set
            {
                this.m_platform.CheckDeviceStateDisconnected();
                // Rejects an integer cast to the enum that has no defined member.
                if (!Enum.IsDefined(typeof(FlexRayLPDUItemType), value))
                {
                    throw new ArgumentException();
                }
            }
        }

        public int Value
        {
            get
            {
                return this.m_GetLength();
            }
            set
            {
                this.m_platform.CheckDeviceStateDisconnected();
                // The incoming value is first bounded to 0..254, with the platform passed along to
                // the helper.
                int length = FlexRayRangeCheckHelper.DoIntRangeCheck(value, 0, 254, this.m_platform);
                // The second check also receives the length the owner currently holds, read
                // through m_GetLength before anything is written. Its result, not the raw input,
                // is what gets stored.
                length = FlexRayRangeCheckHelper.DoModulo2RangeCheck(length, this.m_GetLength(), this.m_platform);
                this.m_SetLength(length);
            }
        }

        FlexRayLPDUItemType IPmXCPonFlexRayLength.Type
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // A delegate bound by name to this same explicit getter is run through
                    // m_STAInvoker. The name string must match the interface member exactly, or
                    // CreateDelegate throws.
                    STAInvoker.STACallWrapper<FlexRayLPDUItemType> method = (STAInvoker.STACallWrapper<FlexRayLPDUItemType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<FlexRayLPDUItemType>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayLength.get_Type");
                    return this.m_STAInvoker.Call<FlexRayLPDUItemType>(method);
                }
                // The AutomationFlag scope is disposed even if the forwarded getter throws.
                using (new AutomationFlag(true))
                {
                    return this.Type;
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<FlexRayLPDUItemType> method = (STAInvoker.STACallWrapperVoid<FlexRayLPDUItemType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<FlexRayLPDUItemType>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayLength.set_Type");
                    this.m_STAInvoker.Call<FlexRayLPDUItemType>(method, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // The write is refused only when the slot holds a two-element array whose
                        // first item is false and whose second item is a non-null string, which
                        // becomes the exception message. Any other shape lets the write through,
                        // including false with a null message.
                        object[] data = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (((data != null) && (data.Length == 2)) && (data[0] is bool))
                        {
                            if (!((bool)data[0]))
                            {
                                string message = data[1] as string;
                                if (message != null)
                                {
                                    throw new InvalidOperationException(message);
                                }
                            }
                        }
                        this.Type = value;
                    }
                }
            }
        }

        int IPmXCPonFlexRayLength.Value
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> method = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayLength.get_Value");
                    return this.m_STAInvoker.Call<int>(method);
                }
                using (new AutomationFlag(true))
                {
                    return this.Value;
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> method = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayLength.set_Value");
                    // The setter re-enters itself through the invoker, so the configuration gate
                    // below runs on that path rather than here.
                    this.m_STAInvoker.Call<int>(method, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        object[] data = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (((data != null) && (data.Length == 2)) && (data[0] is bool))
                        {
                            if (!((bool)data[0]))
                            {
                                string message = data[1] as string;
                                if (message != null)
                                {
                                    throw new InvalidOperationException(message);
                                }
                            }
                        }
                        // Forwards to the public setter, which still applies the disconnected
                        // check and both range checks.
                        this.Value = value;
                    }
                }
            }
        }
    }
}
