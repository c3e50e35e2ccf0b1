/*
 * Reads and writes the initial response error buffer settings of an XCP-on-FlexRay device
 * (channel, cycle repetition, length, offset, slot id and DAQ packet assignment) as named device
 * properties on a platform object, for both a property grid and a COM automation interface. The
 * constructor builds one wrapper object per setting except DAQ, handing each one the platform and
 * a pair of private read/write methods. The grid-facing ...ForGrid properties only forward to
 * those wrappers. DAQ reads and writes the platform directly. Every write first calls the
 * platform's disconnected-state check, turns a failed write into a COMException, and raises
 * PropertyChanged only after a successful write. The explicit interface members at the end route
 * each call through an STAInvoker when marshalling is required, and otherwise run it under an
 * AutomationFlag.
 */
namespace torneTec.PlatformObjects.FlexRaySettings
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using torneTec.Common.Automation;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformObjects.Common.Resources;
    using torneTec.Visualization;
    using torneTec.Visualization.PropertyGrid;

    using torneTec.PlatformObjects.FlexRaySettings.Buffer;

    /// <summary>
    /// This class defines properties for the initial response error buffer.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "torneTec policy")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmXCPonFlexRayInitialRES_ERRBuffer))]
    public class PmXCPonFlexRayInitialRES_ERRBuffer : IPmXCPonFlexRayInitialRES_ERRBuffer, INotifyPropertyChanged
    {

        #region fields

        /// <summary>
        /// Keys of the device properties on the platform. Each key is shared by the getter and the
        /// setter of one setting, so changing a string changes which device property both
        /// directions touch.
        /// </summary>
        private const string DEV_PROP_INITIAL_RES_ERR_BUFFER_CHANNEL = "InitialResErrBufferChannel";
        private const string DEV_PROP_INITIAL_RES_ERR_BUFFER_CYCLE_REPETITION = "InitialResErrBufferCycleRepetition";
        private const string DEV_PROP_INITIAL_RES_ERR_BUFFER_LENGTH = "InitialResErrBufferLength";
        private const string DEV_PROP_INITIAL_RES_ERR_BUFFER_CYCLE_COUNTER = "InitialResErrBufferCycleCounter";
        private const string DEV_PROP_INITIAL_RES_ERR_BUFFER_SLOT_ID = "InitialResErrBufferSlotId";
        /// <summary>
        /// Used only by the DAQ property, which has no wrapper object and no private get/set pair.
        /// </summary>
        private const string DEV_PROP_DAQ_USAGE = "DAQUsage";

        /// <summary>
        /// Platform object that every read and write goes through, and that each wrapper also
        /// receives. It is not null-checked here, so a null platform only shows up when a property
        /// is first accessed.
        /// </summary>
        private DeviceExtensionBase m_Platform;

        private PmXCPonFlexRaySlotID m_SlotId;
        private PmXCPonFlexRayCycleRepetition m_CycleRepetition;
        private PmXCPonFlexRayChannel m_Channel;
        private PmXCPonFlexRayLength m_Length;
        private PmXCPonFlexRayOffset m_Offset;

        #endregion

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="platform">Reference to platform class.</param>
        public PmXCPonFlexRayInitialRES_ERRBuffer(DeviceExtensionBase platform)
        {
            // Assigned before the wrappers are built, so m_Platform is already set whenever the
            // delegates handed to them run.
            m_Platform = platform;
            // Each wrapper gets its matching pair of private accessors as delegates. These private
            // methods are referenced nowhere else in this class, so the wrappers are the only
            // route to them.
            m_SlotId = new PmXCPonFlexRaySlotID(platform, GetSlotIdInternal, SetSlotIdInternal);
            m_CycleRepetition = new PmXCPonFlexRayCycleRepetition(platform, GetCycleRepetitionInternal, SetCycleRepetitionInternal);
            m_Channel = new PmXCPonFlexRayChannel(platform, GetChannelInternal, SetChannelInternal);
            m_Length = new PmXCPonFlexRayLength(platform, GetLengthInternal, SetLengthInternal);
            m_Offset = new PmXCPonFlexRayOffset(platform, GetOffsetInternal, SetOffsetInternal);
        }
        #endregion

        #region public properties

        #region IXCPonFlexRayInitialRES_ERRBuffer members

        /// <summary>
        /// Getter for platform connection state
        /// </summary>
        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                // Defaults to Disconnected. Any exception, including one from a null m_Platform,
                // is swallowed and leaves that default, so this getter never throws.
                ConnectionState result = ConnectionState.Disconnected;
                try
                {
                    result = m_Platform.ConnectionState;
                }
                catch (Exception)
                { 
                   // Silence is golden
                }

                return result;
            }
        }

        /// <summary>
        ///Gets or sets the FlexRay Channel (A or B).
        /// </summary>
        [SortOrder(-3)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_REB_CHANNEL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_REB_CHANNEL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [HelpID(0x3016003)]
        public FlexRayChannel ChannelForGrid
        {
            // Only forwards to the wrapper's Value. Validation, device access and change
            // notification sit in GetChannelInternal and SetChannelInternal, which the wrapper was
            // given.
            get { return m_Channel.Value; }
            set { m_Channel.Value = value; }
        }

        /// <summary>
        /// Internal get function
        /// </summary>
        /// <returns>Returns channel value.</returns>
        private FlexRayChannel GetChannelInternal()
        {
            // A false return from the platform becomes a COMException carrying the shared
            // read-error text. A true return is accepted as is, and acc is then unboxed below.
            object acc = null;
            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_CHANNEL, out acc))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            // Unboxing cast on whatever object the platform produced. A null acc here would throw
            // NullReferenceException.
            return (FlexRayChannel)acc;
        }

        /// <summary>
        /// Internal set function
        /// </summary>
        /// <param name="value">Channel to be set.</param>
        private void SetChannelInternal(FlexRayChannel value)
        {
            // The state check runs before validation and the write, so whatever
            // CheckDeviceStateDisconnected enforces applies before the device property can change.
            m_Platform.CheckDeviceStateDisconnected();

            // Rejects values that are not named members, such as an arbitrary number cast to
            // FlexRayChannel. The ArgumentException carries no message and no parameter name.
            if (!Enum.IsDefined(typeof(FlexRayChannel), value))
            {
                throw new ArgumentException();
            }

            // On a failed write no event is raised, because the exception leaves the method before
            // the notification.
            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_CHANNEL, value))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            // The event names ChannelForGrid, the grid-facing property, rather than Channel.
            // Listeners bound to ChannelForGrid are therefore told about every successful write
            // that reaches this setter.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("ChannelForGrid"));
            }
        }

        /// <summary>
        /// Getter for channel
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRayChannel Channel
        {
            // Hands out the wrapper instance created in the constructor. The explicit interface
            // getter returns this same object.
            get { return m_Channel; }
        }

        /// <summary>
        /// Gets or sets cycle repetition
        /// </summary>
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_REB_CYCLE_REPETITION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_REB_CYCLE_REPETITION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [HelpID(0x3016004)]
        [SortOrder(-2)]
        public FlexRayCycleRepetitionCount CycleRepetitionForGrid
        {
            // Forwards to the cycle repetition wrapper, which holds GetCycleRepetitionInternal and
            // SetCycleRepetitionInternal.
            get { return m_CycleRepetition.Value; }
            set { m_CycleRepetition.Value = value; }
        }

        /// <summary>
        /// Internal get function for Cycle Repetition
        /// </summary>
        /// <returns>Returns cycle repetition.</returns>
        private FlexRayCycleRepetitionCount GetCycleRepetitionInternal()
        {
            object acc = null;
            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_CYCLE_REPETITION, out acc))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            return (FlexRayCycleRepetitionCount)acc;
        }

        /// <summary>
        /// Internal set function for cycle repetition
        /// </summary>
        /// <param name="value">Cycle repetition to be set.</param>
        private void SetCycleRepetitionInternal(FlexRayCycleRepetitionCount value)
        {
            // Unlike the channel and DAQ setters, no Enum.IsDefined check is made here. The value
            // reaches the platform exactly as given.
            m_Platform.CheckDeviceStateDisconnected();

            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_CYCLE_REPETITION, value))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("CycleRepetitionForGrid"));
            }
        }

        /// <summary>
        /// Getter for CycleRepetition
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRayCycleRepetition CycleRepetition
        {
            get { return m_CycleRepetition; }
        }

        /// <summary>
        ///Gets or sets the DAQ packet assignment. 
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_REB_DAQ", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(-5)]
        [LocalizableDescription("IDS_DESCRIPTION_REB_DAQ", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [HelpID(0x3016005)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public FlexRayPacketAssignmentType DAQ
        {
            get
            {
                object acc;

                // Starts at Static_Packet. Only the string branch relies on this default, because
                // the numeric branch always overwrites it.
                FlexRayPacketAssignmentType packetAssignment = FlexRayPacketAssignmentType.Static_Packet;
                if (!m_Platform.GetDevicePropertyValue(DEV_PROP_DAQ_USAGE, out acc))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // The platform may hand back the setting either as a string or as a number, and
                // the two forms are decoded differently.
                TypeCode accTypeCode = Convert.GetTypeCode(acc);
                if (TypeCode.String == accTypeCode)
                {
                    // Exact string equality: only "1" selects Daq_Packet. Values such as "0", "01"
                    // or " 1" keep Static_Packet.
                    if ("1" == (string)acc)
                    {
                        packetAssignment = FlexRayPacketAssignmentType.Daq_Packet;
                    }
                }
                else
                {
                    // Every non-string value, including a null acc whose type code is Empty, falls
                    // into this branch. Convert.ChangeType throws for values it cannot convert to
                    // int.
                    int daqUsage = (int)Convert.ChangeType(acc, typeof(int));
                    // Only bit 0 is kept and then cast to the enum. For example, 0, 2 or 6 give 0,
                    // while 1, 3 or 7 give 1, so higher bits of the stored value never affect the
                    // result.
                    packetAssignment = (FlexRayPacketAssignmentType)(daqUsage & 0x1);
                }
                return packetAssignment;
            }

            set
            {
                // Same order as the channel setter: state check, then enum validation, then the
                // write, then the event.
                m_Platform.CheckDeviceStateDisconnected();
                if (!Enum.IsDefined(typeof(FlexRayPacketAssignmentType), value))
                {
                    throw new ArgumentException();
                }

                // The enum value is written as it is, while the getter above accepts both string
                // and numeric forms on the way back.
                if (!m_Platform.SetDevicePropertyValue(DEV_PROP_DAQ_USAGE, value))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }
                // Raised under the name "DAQ", because this property has no separate grid variant.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DAQ"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the length of the initial response error buffer. 
        /// </summary>
        [LocalizableDescription("IDS_DESCRIPTION_REB_LENGTH", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(-4)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [HelpID(0x3016006)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_REB_LENGTH", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        public int LengthForGrid
        {
            // Forwards to the length wrapper. The int passes through without any range check in
            // this class, so zero or a negative value goes to the platform unchanged.
            get { return m_Length.Value; }
            set { m_Length.Value = value; }
        }

        /// <summary>
        /// Internal get function for Length
        /// </summary>
        /// <returns>Returns length.</returns>
        private int GetLengthInternal()
        {
            object acc = null;
            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_LENGTH, out acc))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            // Unboxed as int, so the platform must return a boxed int for this key. A boxed value
            // of another numeric type makes this cast throw InvalidCastException.
            return (int)acc;
        }

        /// <summary>
        /// Internal set function for Length. 
        /// </summary>
        /// <param name="value">Length to be set.</param>
        private void SetLengthInternal(int value)
        {
            // Same sequence as the other setters. The only difference between them is the key and
            // the event name.
            m_Platform.CheckDeviceStateDisconnected();
            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_LENGTH, value))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("LengthForGrid"));
            }
        }

        /// <summary>
        /// Getter for Length
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRayLength Length
        {
            get { return m_Length; }
        }

        /// <summary>
        /// Gets or sets the offset of the first XCP packet in the static area.
        /// </summary>
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [SortOrder(-1)]
        [HelpID(0x3016007)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_REB_OFFSET", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_REB_OFFSET", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        public int OffsetForGrid
        {
            // Forwards to the offset wrapper, which holds GetOffsetInternal and SetOffsetInternal.
            get { return m_Offset.Value; }
            set { m_Offset.Value = value; }
        }

        /// <summary>
        /// Internal get function for offset.
        /// </summary>
        /// <returns>Returns offset.</returns>
        private int GetOffsetInternal()
        {
            object acc = null;
            // The offset is stored under the key held in
            // DEV_PROP_INITIAL_RES_ERR_BUFFER_CYCLE_COUNTER. SetOffsetInternal uses the same key,
            // so reads and writes stay paired.
            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_CYCLE_COUNTER, out acc))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            return (int)acc;
        }

        /// <summary>
        /// Internal set function for Offset
        /// </summary>
        /// <param name="value">Offset to be set.</param>
        private void SetOffsetInternal(int value)
        {
            m_Platform.CheckDeviceStateDisconnected();
            // Any int is written unchanged. The event raised afterwards names OffsetForGrid.
            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_CYCLE_COUNTER, value))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("OffsetForGrid"));
            }
        }

        /// <summary>
        /// Getter for Offset
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRayOffset Offset
        {
            get { return m_Offset; }
        }

        /// <summary>
        /// Gets or sets the identifier for the slot.
        /// </summary>
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [SortOrder(0)]
        [HelpID(0x3000006)]
        [DisplayFormat(DisplayFormat.Hex)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_REB_SLOT_ID", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_REB_SLOT_ID", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        public int SlotIDForGrid
        {
            // Forwards to the slot id wrapper. The value is a plain int in both directions and is
            // unboxed as int in GetSlotIdInternal.
            get { return m_SlotId.Value; }
            set { m_SlotId.Value = value; }
        }

        /// <summary>
        /// Internal get function for Slot id
        /// </summary>
        /// <returns>Returns slot id.</returns>
        private int GetSlotIdInternal()
        {
            object acc = null;
            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_SLOT_ID, out acc))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            // Same unboxing rule as length: only a boxed int from the platform succeeds.
            return (int)acc;
        }

        /// <summary>
        /// Internal set function for Slot id.
        /// </summary>
        /// <param name="value">SlotId to be set.</param>
        private void SetSlotIdInternal(int value)
        {
            // State check, then the write, then the SlotIDForGrid event. There is no value check
            // between them.
            m_Platform.CheckDeviceStateDisconnected();
            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_RES_ERR_BUFFER_SLOT_ID, value))
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("SlotIDForGrid"));
            }
        }

        /// <summary>
        /// Getter for SlotIdentifier
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRaySlotID SlotIdentifier
        {
            // The public name is SlotIdentifier while the field is m_SlotId. The explicit
            // interface getter returns this same object.
            get { return m_SlotId; }
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Event handler for returning updated content
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #endregion

        #endregion

        #region STA interface members

        /// <summary>
        /// a member to invoke each method call
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// STA getter of DAQ
        /// </summary>
        FlexRayPacketAssignmentType IPmXCPonFlexRayInitialRES_ERRBuffer.DAQ
        {
            get
            {
                // When the current thread needs marshalling, a delegate to this same explicit
                // accessor is built and run through m_STAInvoker. Otherwise the read happens
                // directly in the else branch.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The accessor is found by its runtime name, which for explicit interface
                    // implementations is the interface's full name followed by get_DAQ. Renaming
                    // the interface or its namespace makes CreateDelegate throw ArgumentException
                    // when this runs, not when the code is built.
                    STAInvoker.STACallWrapper<FlexRayPacketAssignmentType> wrapper =
                      (STAInvoker.STACallWrapper<FlexRayPacketAssignmentType>)Delegate.CreateDelegate(
                      typeof(STAInvoker.STACallWrapper<FlexRayPacketAssignmentType>), this,
                      "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialRES_ERRBuffer.get_DAQ");
                    return m_STAInvoker.Call<FlexRayPacketAssignmentType>(wrapper);
                }
                else
                {
                    // AutomationFlag(true) is held for the whole read, and the using block
                    // disposes it even if DAQ throws.
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // Reads the public class property, not this interface member, so there is
                        // no recursion here.
                        return DAQ;
                    }
                }
            }
            set
            {
                // Same marshalling choice as the getter, using the void wrapper type because a
                // setter returns nothing.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<FlexRayPacketAssignmentType> wrapper =
                      (STAInvoker.STACallWrapperVoid<FlexRayPacketAssignmentType>)Delegate.CreateDelegate(
                      typeof(STAInvoker.STACallWrapperVoid<FlexRayPacketAssignmentType>), this,
                      "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialRES_ERRBuffer.set_DAQ");

                    // The value travels as the wrapper's argument, so the re-entered setter
                    // receives the same value.
                    m_STAInvoker.Call<FlexRayPacketAssignmentType>(wrapper, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // The AppDomain slot is read on every set. When it is missing or is not an
                        // object array, the write simply proceeds.
                        object[] configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        // The write is blocked only when the array has exactly two elements, a
                        // false bool first and a string second. For example, {false, "busy"}
                        // throws with "busy", while {false, null}, {true, "busy"} or a
                        // three-element array let the write through.
                        if (configurationAllowed != null && configurationAllowed.Length == 2 && configurationAllowed[0] is bool && !(bool)configurationAllowed[0])
                        {
                            string message = configurationAllowed[1] as string;
                            if (message != null)
                            {
                                throw new InvalidOperationException(message);
                            }
                        }
                        // Assigns through the class property, so the state check, enum validation,
                        // device write and PropertyChanged all still apply after the AppDomain
                        // check.
                        DAQ = value;
                    }
                }
            }
        }

        /// <summary>
        /// STA getter of slot identifier
        /// </summary>
        IPmXCPonFlexRaySlotID IPmXCPonFlexRayInitialRES_ERRBuffer.SlotIdentifier
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same pattern as DAQ, bound by the name get_SlotIdentifier. The interface
                    // side declares no setter for this member, so callers receive the wrapper
                    // object rather than assigning a slot id directly.
                    STAInvoker.STACallWrapper<IPmXCPonFlexRaySlotID> wrapper =
                      (STAInvoker.STACallWrapper<IPmXCPonFlexRaySlotID>)Delegate.CreateDelegate(
                      typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRaySlotID>), this,
                      "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialRES_ERRBuffer.get_SlotIdentifier");
                    return m_STAInvoker.Call<IPmXCPonFlexRaySlotID>(wrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // The class property is typed PmXCPonFlexRaySlotID and converts implicitly
                        // to IPmXCPonFlexRaySlotID here, so that class must implement the
                        // interface.
                        return SlotIdentifier;
                    }
                }
            }
        }

        /// <summary>
        /// STA getter of offset
        /// </summary>
        IPmXCPonFlexRayOffset IPmXCPonFlexRayInitialRES_ERRBuffer.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayOffset> wrapper =
                      (STAInvoker.STACallWrapper<IPmXCPonFlexRayOffset>)Delegate.CreateDelegate(
                      typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayOffset>), this,
                      "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialRES_ERRBuffer.get_Offset");
                    return m_STAInvoker.Call<IPmXCPonFlexRayOffset>(wrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // Returns the offset wrapper created in the constructor, typed as its
                        // interface.
                        return Offset;
                    }
                }
            }
        }

        /// <summary>
        /// STA getter of cycle repetition
        /// </summary>
        IPmXCPonFlexRayCycleRepetition IPmXCPonFlexRayInitialRES_ERRBuffer.CycleRepetition
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayCycleRepetition> wrapper =
                      (STAInvoker.STACallWrapper<IPmXCPonFlexRayCycleRepetition>)Delegate.CreateDelegate(
                      typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayCycleRepetition>), this,
                      "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialRES_ERRBuffer.get_CycleRepetition");
                    return m_STAInvoker.Call<IPmXCPonFlexRayCycleRepetition>(wrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // Returns the cycle repetition wrapper created in the constructor, typed
                        // as its interface.
                        return CycleRepetition;
                    }
                }
            }
        }

        /// <summary>
        /// STA getter for channel
        /// </summary>
        IPmXCPonFlexRayChannel IPmXCPonFlexRayInitialRES_ERRBuffer.Channel
        {
            get
            {
                    // Same marshalling pattern as the other getters, bound by the name
                    // get_Channel. Only the indentation differs.
                    if (m_STAInvoker.InvokeRequired)
                    {
                        STAInvoker.STACallWrapper<IPmXCPonFlexRayChannel> wrapper =
                          (STAInvoker.STACallWrapper<IPmXCPonFlexRayChannel>)Delegate.CreateDelegate(
                          typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayChannel>), this,
                          "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialRES_ERRBuffer.get_Channel");
                        return m_STAInvoker.Call<IPmXCPonFlexRayChannel>(wrapper);
                    }
                    else
                    {
                        using (AutomationFlag automationFlag = new AutomationFlag(true))
                        {
                            // Reads the class property, not this interface member, so the call
                            // does not re-enter this accessor.
                            return Channel;
                        }
                    }
            }
        }

        /// <summary>
        /// STA getter of initial response error buffer size
        /// </summary>
        IPmXCPonFlexRayLength IPmXCPonFlexRayInitialRES_ERRBuffer.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayLength> wrapper =
                      (STAInvoker.STACallWrapper<IPmXCPonFlexRayLength>)Delegate.CreateDelegate(
                      typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayLength>), this,
                      "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialRES_ERRBuffer.get_Length");
                    // The marshalled call returns the length wrapper typed as
                    // IPmXCPonFlexRayLength, and the direct branch returns the same wrapper.
                    return m_STAInvoker.Call<IPmXCPonFlexRayLength>(wrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // Returns the length wrapper created in the constructor while the
                        // AutomationFlag is held.
                        return Length;
                    }
                }
            }
        }
        #endregion
    }
}
