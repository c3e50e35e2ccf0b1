using System;
using System.Runtime.InteropServices;
using DEVICELib;

using torneTec.PlatformManagement.Automation;
using torneTec.Common.Automation;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.PlatformObjects.FlexRaySettings.Buffer
{
    /// <summary>Delegate for the get_SlotID function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate int GetSlotID();

    /// <summary>Delegate for the get_CycleRepetition function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate FlexRayCycleRepetitionCount GetCycleRepetition();

    /// <summary>Delegate for the get_Offset function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate int GetOffset();

    /// <summary>Delegate for the get_Length function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate int GetLength();

    /// <summary>Delegate for the get_Channel function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate FlexRayChannel GetChannel();

    /// <summary>Delegate for the set_SlotID function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate void SetSlotID(int newSlotID);

    /// <summary>Delegate for the set_CycleRepetition function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate void SetCycleRepetition(FlexRayCycleRepetitionCount newCycleRepetition);

    /// <summary>Delegate for the set_Offset function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate void SetOffset(int newOffset);

    /// <summary>Delegate for the set_Length function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate void SetLength(int newLength);

    /// <summary>Delegate for the set_Channel function of the <see cref="PmFlexRayTxBuffer"/> class.</summary>
    public delegate void SetChannel(FlexRayChannel newChannel);

    /// <summary>
    /// Implementation of the <see cref="IPmXCPonFlexRayCycleRepetition"/> interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComDefaultInterface(typeof(IPmXCPonFlexRayCycleRepetition))]
    public class PmXCPonFlexRayCycleRepetition : IPmXCPonFlexRayCycleRepetition
    {
        private DeviceExtensionBase m_platform;
        private GetCycleRepetition m_GetCycleRepetition;
        private SetCycleRepetition m_SetCycleRepetition;
        /// <summary>
        /// Each instance has its own invoker, which decides per call whether marshalling is
        /// required.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>Creates a PmXCPonFlexRayCycleRepetition object.</summary>
        /// <param name="platform">FlexRay bus manager.</param>
        /// <param name="getCycleRepetitionFkt">Delegate for the get method.</param>
        /// <param name="setCycleRepetitionFkt">Delegate for the set method.</param>
        public PmXCPonFlexRayCycleRepetition(DeviceExtensionBase platform
            , GetCycleRepetition getCycleRepetitionFkt, SetCycleRepetition setCycleRepetitionFkt)
        {
            m_platform = platform;
            m_GetCycleRepetition = getCycleRepetitionFkt;
            m_SetCycleRepetition = setCycleRepetitionFkt;
        }

        #region IPmFlexRayCycleRepetition Members

        /// <summary>
        /// <para>Gets the identifier of either each cycle or the even or odd cycle in which 
        /// the FlexRay bus manager sends the L-PDU to which the TxBuffer object is assigned.</para>
        /// <para>[Supported on: PLAIN, RTI, AUTOSAR, PLAIN MICROAUTOSAR, RTI MICROAUTOSAR]</para>
        /// </summary>
        /// <remarks>
        /// <para>Always set the cycle repetition as follows:</para>
        /// <list type="bullet">
        ///  <item>The cycle repetition must be a power of 2 between 1 and 64.</item>
        /// </list>
        /// </remarks>
        /// <value>Value identifying the number of the cycle.</value>
        public FlexRayCycleRepetitionCount Value
        {
            get
            {
                return m_GetCycleRepetition();
            }
            set
            {
                // The device state is checked before any range check, so a connected device
                // reports that error even for an invalid value.
                m_platform.CheckDeviceStateDisconnected();

                // Check cycle repetition boundaries
                int cycleRepetition = FlexRay.FlexRayRangeCheckHelper.DoIntRangeCheck(value, 1,
                    64, m_platform);

                // check for power of 2
                cycleRepetition = FlexRay.FlexRayRangeCheckHelper.DoPow2RangeCheck(cycleRepetition, m_platform);

                // The checked integer is cast back to the enum, so each enum value must equal the
                // repetition count it names, for example 8 for every eighth cycle.
                this.m_SetCycleRepetition((FlexRayCycleRepetitionCount)cycleRepetition);
            }
        }

        /// <summary>
        /// <para>Not supported.</para>
        /// <para>Type of the L-PDU to which the TxBuffer object should be assigned to.</para>
        /// <para>[Supported on: PLAIN, RTI, AUTOSAR, PLAIN MICROAUTOSAR, RTI MICROAUTOSAR]</para>
        /// </summary>
        /// <remarks>
        /// Only the L-PDU type Static is supported. That's why 
        /// you cannot set this property.
        /// </remarks>
        /// <value>Defines the type of the L-PDU.</value>
        public FlexRayLPDUItemType Type
        {
            get
            {
                // Only static L-PDUs are supported, so the getter returns this fixed value
                // whatever was set.
                return FlexRayLPDUItemType.FlexRayStaticLPDUItem;
            }
            set
            {
                // is config allowed
                m_platform.CheckDeviceStateDisconnected();

                // check for correct val
                if (!Enum.IsDefined(typeof(FlexRayLPDUItemType), value))
                {
                    throw new ArgumentException();
                }
            }
        }

        #endregion

        #region IPmXCPonFlexRayCycleRepetition Members

        /// <summary>
        /// COM clients reach this class through these explicit interface members, which add thread
        /// marshalling and the configuration check around the public members.
        /// </summary>
        FlexRayCycleRepetitionCount torneTec.PlatformManagement.Automation.IPmXCPonFlexRayCycleRepetition.Value
        {
            get
            {
                // COM clients may call from a thread other than the one the invoker belongs to.
                // The call is then re-run on that thread through the interface member, so the same
                // flag and checks apply there.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<FlexRayCycleRepetitionCount>(new STAInvoker.STACallWrapper<FlexRayCycleRepetitionCount>(() => ((IPmXCPonFlexRayCycleRepetition)this).Value));
                }
                // The public member is run inside the automation flag scope, which ends when the
                // using block is disposed.
                using (new AutomationFlag(true))
                {
                    return this.Value;
                }
            }
            set
            {
                // The value is forwarded to the thread-bound call, which re-enters this setter
                // through the interface and takes the else branch.
                if (this.m_STAInvoker.InvokeRequired)
                {
                    this.m_STAInvoker.Call<FlexRayCycleRepetitionCount>(new STAInvoker.STACallWrapperVoid<FlexRayCycleRepetitionCount>(v => ((IPmXCPonFlexRayCycleRepetition)this).Value = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // The application domain configuration check runs before the public
                        // setter, so it takes precedence over the disconnected-state and range
                        // errors.
                        CheckConfigurationAllowed();
                        this.Value = value;
                    }
                }
            }
        }

        FlexRayLPDUItemType torneTec.PlatformManagement.Automation.IPmXCPonFlexRayCycleRepetition.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<FlexRayLPDUItemType>(new STAInvoker.STACallWrapper<FlexRayLPDUItemType>(() => ((IPmXCPonFlexRayCycleRepetition)this).Type));
                }
                using (new AutomationFlag(true))
                {
                    return this.Type;
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    this.m_STAInvoker.Call<FlexRayLPDUItemType>(new STAInvoker.STACallWrapperVoid<FlexRayLPDUItemType>(v => ((IPmXCPonFlexRayCycleRepetition)this).Type = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        CheckConfigurationAllowed();
                        this.Type = value;
                    }
                }
            }
        }

        #endregion

        /// <summary>Throws if the application domain currently forbids configuration changes.</summary>
        private static void CheckConfigurationAllowed()
        {
            // The setting is read per call, so changes to the application domain data take effect
            // on the next property set without recreating this object.
            object[] configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
            // Configuration is blocked only when the data is an object array of exactly two
            // elements whose first element is the boolean false. Any other shape, or a missing
            // entry, lets the change through.
            if (configurationAllowed != null && configurationAllowed.Length == 2 && configurationAllowed[0] is bool && !(bool)configurationAllowed[0])
            {
                string message = configurationAllowed[1] as string;
                // A block is raised only when the second element is a string; that string becomes
                // the exception message.
                if (message != null)
                {
                    throw new InvalidOperationException(message);
                }
            }
        }
    }
}
