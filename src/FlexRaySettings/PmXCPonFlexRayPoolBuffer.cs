using System;
using System.Collections.Generic;
using System.Linq;
using DEVICELib;
using torneTec.PlatformManagement.Automation;
using System.ComponentModel;
using torneTec.PlatformObjects;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformObjects.FlexRaySettings.Buffer;
using torneTec.PlatformObjects.FlexRay;
using torneTec.Common.Automation;

namespace torneTec.PlatformObjects.FlexRaySettings
{
    /// <summary>
    /// Pool buffer class for automation interface.
    /// It adds thread-safety for automation in STA apartment mode.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmXCPonFlexRayPoolBuffer))]
    public class PmXCPonFlexRayPoolBuffer :
        DeviceCallHelper,
       IPmXCPonFlexRayPoolBuffer, INotifyPropertyChanged
    {
        private DeviceExtensionBase m_basePlatform;
        private PmXCPonFlexRayPoolBuffers m_PoolBufferCollection;
        private int m_BufferIdentifier;
        private FlexRayChannel m_Channel;
        private FlexRayCycleRepetitionCount m_CycleRepetition;
        private FlexRayPacketAssignmentType m_DAQ;
        private int m_Length;
        private int m_Offset;
        private int m_SlotID;
        private PmXCPonFlexRaySlotID m_SlotIdForAutomation;
        private PmXCPonFlexRayCycleRepetition m_CycleRepetitionForAutomation;
        private PmXCPonFlexRayChannel m_ChannelForAutomation;
        private PmXCPonFlexRayLength m_LengthForAutomation;
        private PmXCPonFlexRayOffset m_OffsetForAutomation;
        private PropertyChangedEventHandler propertyChanged;
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Constructor

        /// <summary>
        /// Constructor of class PmXCPonFlexRayPoolBuffer. Usually used at platform initialization, when all pool buffers are re-created
        /// from the loaded XML configuration.
        /// </summary>
        /// <param name="basePlatform"></param>
        /// <param name="poolBuffers"></param>
        public PmXCPonFlexRayPoolBuffer(DeviceExtensionBase basePlatform, PmXCPonFlexRayPoolBuffers poolBuffers)
            : base(basePlatform)
        {
            m_basePlatform = basePlatform;
            m_PoolBufferCollection = poolBuffers;
            //set the id to the very first free starting from null
            m_BufferIdentifier = -1;

            // The new buffer takes the lowest id that has no item in the collection. For example,
            // if ids 0, 1 and 3 exist, it gets 2.
            for (int i = 0; i <= int.MaxValue; i++)
            {
                if (m_PoolBufferCollection.ItemByBufferIdentifier(i) == null)
                {
                    m_BufferIdentifier = i;
                    break;
                }
            }

            // Defaults for a fresh buffer: channel A, cycle repetition 1, STIM, length 2, offset
            // 0, slot 0. The constructor does not check the device state or call
            // SetPoolBufferInfo, so nothing is sent to the device here.
            m_Channel = FlexRayChannel.FlexRayChannelA;
            m_CycleRepetition = FlexRayCycleRepetitionCount.FlexRayCycleRepetitionCount1;
            m_DAQ = FlexRayPacketAssignmentType.STIM;
            m_Length = 2;
            m_Offset = 0;
            m_SlotID = 0;

            // Each automation wrapper receives delegates to this instance's internal getter and
            // setter. Grid writes, which go through the wrappers' Value, and automation writes
            // therefore share one setter with the disconnected check, device write and change
            // event.
            m_SlotIdForAutomation = new PmXCPonFlexRaySlotID(m_basePlatform, new GetSlotID(this.GetSlotIdInternal), new SetSlotID(this.SetSlotIdInternal));
            m_CycleRepetitionForAutomation = new PmXCPonFlexRayCycleRepetition(m_basePlatform, new GetCycleRepetition(this.GetCycleRepetitionInternal), new SetCycleRepetition(this.SetCycleRepetitionInternal));
            m_ChannelForAutomation = new PmXCPonFlexRayChannel(m_basePlatform, new GetChannel(this.GetChannelInternal), new SetChannel(this.SetChannelInternal));
            m_LengthForAutomation = new PmXCPonFlexRayLength(m_basePlatform, new GetLength(this.GetLengthInternal), new SetLength(this.SetLengthInternal));
            m_OffsetForAutomation = new PmXCPonFlexRayOffset(m_basePlatform, new GetOffset(this.GetOffsetInternal), new SetOffset(this.SetOffsetInternal));
        }

        /// <summary>
        /// Constructor of class PmXCPonFlexRayPoolBuffer. Usually used for new buffers created from the UI.
        /// </summary>
        /// <param name="bufferInfo"></param>
        /// <param name="basePlatform"></param>
        /// <param name="poolBuffers"></param>
        public PmXCPonFlexRayPoolBuffer(FlexRayPoolBufferInfo bufferInfo, DeviceExtensionBase basePlatform, PmXCPonFlexRayPoolBuffers poolBuffers)
            : base(basePlatform)
        {
            m_basePlatform = basePlatform;
            m_PoolBufferCollection = poolBuffers;
            // Values are taken from bufferInfo unchecked. There is no range check, no device write
            // and no free-id search, so the id can coincide with an existing item.
            m_BufferIdentifier = bufferInfo.FLX_BUF_ID;
            m_Channel = bufferInfo.FLX_CHANNEL;
            m_CycleRepetition = bufferInfo.CYCLE_REPETITION;
            m_DAQ = bufferInfo.PACKET_ASSIGNMENT_TYPE;
            m_Length = bufferInfo.MAX_FLX_LEN_BUF_x;
            m_Offset = bufferInfo.OFFSET;
            m_SlotID = bufferInfo.FLX_SLOT_ID;

            // The wrappers are created after the fields are filled, so their first read already
            // returns the loaded values.
            m_SlotIdForAutomation = new PmXCPonFlexRaySlotID(m_basePlatform, new GetSlotID(this.GetSlotIdInternal), new SetSlotID(this.SetSlotIdInternal));
            m_CycleRepetitionForAutomation = new PmXCPonFlexRayCycleRepetition(m_basePlatform, new GetCycleRepetition(this.GetCycleRepetitionInternal), new SetCycleRepetition(this.SetCycleRepetitionInternal));
            m_ChannelForAutomation = new PmXCPonFlexRayChannel(m_basePlatform, new GetChannel(this.GetChannelInternal), new SetChannel(this.SetChannelInternal));
            m_LengthForAutomation = new PmXCPonFlexRayLength(m_basePlatform, new GetLength(this.GetLengthInternal), new SetLength(this.SetLengthInternal));
            m_OffsetForAutomation = new PmXCPonFlexRayOffset(m_basePlatform, new GetOffset(this.GetOffsetInternal), new SetOffset(this.SetOffsetInternal));
        }

        #endregion



        #region private functions

        /// <summary>
        /// Returns a snapshot of the current settings, read through the wrapper objects. The
        /// setters call this only after updating the field, so the snapshot already holds the new
        /// value. XCP_PACKET_TYPE always mirrors the buffer id.
        /// </summary>
        public FlexRayPoolBufferInfo GetFlexRayPoolBufferInfo()
        {
            return new FlexRayPoolBufferInfo()
            {
                FLX_BUF_ID = this.BufferIdentifier,
                NewFLX_BUF_ID = this.BufferIdentifier,
                FLX_CHANNEL = Channel.Value,
                FLX_SLOT_ID = SlotIdentifier.Value,
                MAX_FLX_LEN_BUF_x = Length.Value,
                OFFSET = Offset.Value,
                PACKET_ASSIGNMENT_TYPE = DAQ,
                CYCLE_REPETITION = CycleRepetition.Value,
                XCP_PACKET_TYPE = this.BufferIdentifier
            };
        }


        /// <summary>
        /// Gets the connection state of the device as a ConnectionState value.
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformManagement.Automation.ConnectionState ConnectionState
        {
            get
            {
                // Any exception while reading the platform state is swallowed and reported as
                // Disconnected.
                torneTec.PlatformManagement.Automation.ConnectionState ret = torneTec.PlatformManagement.Automation.ConnectionState.Disconnected;
                try
                {
                    ret = m_basePlatform.ConnectionState;
                }
                catch (Exception)
                {
                }
                return ret;
            }
        }
        #endregion



        #region ICommonItem Members

        /// <summary>
        /// Returns the name of the object.
        /// This is necessary for the overall design and is used in the PropertyGrid.
        /// </summary>
        /// <returns>The object description.</returns>
        public override string ToString()
        {
            // A single space is returned, so every pool buffer shows the same label. Buffers are
            // told apart by BufferIdentifier.
            return " ";
        }

        #endregion

        #region BufferIdentifier

        /// <summary>
        /// Gets the buffer identifier
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_POOL_BUFFER_ID", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_POOL_BUFFER_ID", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [HelpID(0x03016009)]
        [SortOrder(0)]
        public int BufferIdentifier
        {
            get
            {
                return m_BufferIdentifier;
            }
            set
            {
                // guarantee the pool buffer (except the actual id) will be the same
                m_basePlatform.CheckDeviceStateDisconnected();
                // Everything after this point uses intValue, the result of the range check against
                // 0..255, and not the raw value.
                var intValue = FlexRayRangeCheckHelper.DoIntRangeCheck(value, ushort.MinValue, 255, this.m_basePlatform);
                // Re-setting the same id returns before any device write and raises no
                // PropertyChanged.
                if (m_BufferIdentifier == intValue)
                {
                    return;
                }
                // check if the id already exists
                // check the id backwards from the actual id
                // if all previous ids are used, then increase the value until we find an unused id
                // this should work fine, since there are some id values unused
                int nextFreeBufferId;
                int nextFreePreviousBufferId;
                // A taken id is not rejected in interactive use; it is moved to a nearby free id.
                // Example: this buffer has id 5, ids 0, 2, 3 and 5 are used, and 3 is requested.
                // The downward scan finds 1. If 0 to 3 are all used, the downward scan finds
                // nothing, and the upward scan from 3 yields 4.
                if (m_PoolBufferCollection.ItemByBufferIdentifier(intValue) != null)
                {
                    // Under automation a duplicate id raises a COMException instead of being
                    // silently remapped. The caller then never gets an id different from the one
                    // it asked for.
                    if (m_basePlatform.IsAutomated)
                    {
                        // buffer id has usually no influence on automation otherwise
                        throw new System.Runtime.InteropServices.COMException(Properties.Resources.IDS_EXCEPT_BUFFER_ID_EXISTS);
                    }
                    // The downward search runs only when the requested id is lower than the
                    // current one. A request for a higher taken id goes straight to the upward
                    // search.
                    if (intValue < m_BufferIdentifier)
                    {
                        for (nextFreePreviousBufferId = intValue - 1; nextFreePreviousBufferId > -1; nextFreePreviousBufferId--)
                        {
                            if (m_PoolBufferCollection.ItemByBufferIdentifier(nextFreePreviousBufferId) == null)
                            {
                                intValue = nextFreePreviousBufferId;
                                break;
                            }
                        }
                    }
                    // This is re-checked because the downward search may already have found a free
                    // id. The check is also reached when the downward search was skipped or found
                    // nothing.
                    if (m_PoolBufferCollection.ItemByBufferIdentifier(intValue) != null)
                    {
                        //get an available id, starting from the actual id
                        for (nextFreeBufferId = intValue + 1; nextFreeBufferId < byte.MaxValue; nextFreeBufferId++)
                        {
                            if (m_PoolBufferCollection.ItemByBufferIdentifier(nextFreeBufferId) == null)
                            {
                                intValue = nextFreeBufferId;
                                break;
                            }
                        }
                    }

                }

                // read everything that might be changed during identifier change
                // last not least set the new buffer identifier 
                FlexRayPoolBufferInfo bufferIdPoolBufferInfo = GetFlexRayPoolBufferInfo();
                bufferIdPoolBufferInfo.NewFLX_BUF_ID = intValue;
                SetPoolBufferInfo(bufferIdPoolBufferInfo);
                // The field is assigned only after SetPoolBufferInfo returns. If that call throws,
                // the object keeps its old identifier and no event is raised.
                m_BufferIdentifier = intValue;

                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs("BufferIdentifier"));
            }
        }

        #endregion // PmXCPonFlexRayPoolBuffer.BufferIdentifier

        #region slotID

        /// <summary>
        /// Gets the FlexRay slot identifier
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [HelpID(0x0301600A)]
        [DisplayFormat(DisplayFormat.Decimal)]
        [LocalizableDescription("IDS_DESCRIPTION_POOL_BUFFER_SLOT_ID", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_POOL_BUFFER_SLOT_ID", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [SortOrder(-10)]
        public int SlotIDForGrid
        {
            // Reads and writes go through the automation wrapper rather than m_SlotID, so a
            // wrapper that validates or transforms Value also affects the grid.
            get { return m_SlotIdForAutomation.Value; }
            set
            {
                m_SlotIdForAutomation.Value = value;
            }
        }

        /// <summary>
        /// Re-assigns the backing field of property SlotIDForGrid for a device specific property subclass
        /// </summary>
        /// <param name="newValue"></param>
        public void UpdateSlotID(int newValue)
        {
            // This assigns the field only. There is no connection check, no device write and no
            // PropertyChanged.
            m_SlotID = newValue;            
        }

        private int GetSlotIdInternal()
        {
            return m_SlotID;
        }
        private void SetSlotIdInternal(int value)
        {
            // The connection check runs before the field changes, so a refused write leaves the
            // value as it was.
            m_basePlatform.CheckDeviceStateDisconnected();
            UpdateSlotID(value);
            // The snapshot must be taken after UpdateSlotID, or the device would receive the
            // previous slot id.
            FlexRayPoolBufferInfo bufferIdInfo = this.GetFlexRayPoolBufferInfo();
            SetPoolBufferInfo(bufferIdInfo);
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs("SlotIDForGrid"));
        }

        /// <summary>
        /// Gets the FlexRay slot identifier
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [Browsable(false)]
        public PmXCPonFlexRaySlotID SlotIdentifier
        {
            get { return this.m_SlotIdForAutomation; }
        }

        #endregion // PmXCPonFlexRayPoolBuffer.SlotIdentifier

        #region offset

        /// <summary>
        /// Gets the FlexRay message byte elements identificators (EIDs) off-set.
        /// Note the position can be different from the measurement configuration's specified offset.
        /// Consider beforehand how the values were originally assigned.
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [SortOrder(-20)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_POOL_BUFFER_OFFSET", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [LocalizableDescription("IDS_DESCRIPTION_POOL_BUFFER_OFFSET", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [HelpID(0x0301600B)]
        public int OffsetForGrid
        {
            get { return m_OffsetForAutomation.Value; }
            set
            {
                m_OffsetForAutomation.Value = value;
            }
        }

        /// <summary>
        /// Re-assigns the backing field of property OffsetForGrid for a device specific property subclass
        /// </summary>
        /// <param name="newValue"></param>
        public void UpdateOffset(int newValue)
        {
            // This assigns the field only. There is no connection check, no device write and no
            // PropertyChanged.
            m_Offset = newValue;
        }

        private int GetOffsetInternal()
        {
            return m_Offset;
        }
        private void SetOffsetInternal(int value)
        {
            m_basePlatform.CheckDeviceStateDisconnected();
            UpdateOffset(value);
            // The snapshot is taken after UpdateOffset so the new offset is included.
            FlexRayPoolBufferInfo bufferIdInfo = this.GetFlexRayPoolBufferInfo();
            SetPoolBufferInfo(bufferIdInfo);
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs("OffsetForGrid"));
        }

        /// <summary>
        /// Gets the FlexRay message byte elements identificators (EIDs) off-set.
        /// Note the position can be different from the measurement configuration's specified offset.
        /// Consider beforehand how the values were originally assigned.
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRayOffset Offset
        {
            get { return m_OffsetForAutomation; }
        }

        #endregion // PmXCPonFlexRayPoolBuffer.Offset

        #region cycleRepetition

        /// <summary>
        /// Gets the FlexRay message cycle repetition.
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [HelpID(0x03000010)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_POOL_BUFFER_CYCLE_REPETITION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_POOL_BUFFER_CYCLE_REPETITION", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(-30)]
        public FlexRayCycleRepetitionCount CycleRepetitionForGrid
        {
            get { return m_CycleRepetitionForAutomation.Value; }
            set
            {
                m_CycleRepetitionForAutomation.Value = value;
            }
        }

        /// <summary>
        /// Re-assigns the backing field of property CycleRepetitionForGrid for a device specific property subclass
        /// </summary>
        /// <param name="newValue"></param>
        public void UpdateCycleRepetition(FlexRayCycleRepetitionCount newValue)
        {
            // This assigns the field only. There is no connection check, no device write and no
            // PropertyChanged.
            m_CycleRepetition = newValue;
        }

        private FlexRayCycleRepetitionCount GetCycleRepetitionInternal()
        {
            return m_CycleRepetition;
        }
        private void SetCycleRepetitionInternal(FlexRayCycleRepetitionCount value)
        {
            m_basePlatform.CheckDeviceStateDisconnected();
            UpdateCycleRepetition(value);
            // The snapshot is taken after UpdateCycleRepetition so the new value is included.
            FlexRayPoolBufferInfo bufferIdInfo = this.GetFlexRayPoolBufferInfo();
            SetPoolBufferInfo(bufferIdInfo);
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs("CycleRepetitionForGrid"));
        }

        /// <summary>
        /// Gets the FlexRay message cycle repetition.
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [Browsable(false)]
        public PmXCPonFlexRayCycleRepetition CycleRepetition
        {
            get {return m_CycleRepetitionForAutomation; }          
        }

        #endregion // PmXCPonFlexRayPoolBuffer.CycleRepetition

        #region channel


        /// <summary>
        /// Gets the channel on which the message has to be transmitted via this pool buffer
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_POOL_BUFFER_CHANNEL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [HelpID(0x03000011)]
        [SortOrder(-40)]
        [LocalizableDescription("IDS_DESCRIPTION_POOL_BUFFER_CHANNEL", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public FlexRayChannel ChannelForGrid
        {
            get { return m_ChannelForAutomation.Value; }
            set
            {
                m_ChannelForAutomation.Value = value;
            }
        }

        /// <summary>
        /// Re-assigns the backing field of property ChannelForGrid for a device specific property subclass
        /// </summary>
        /// <param name="newChannel"></param>
        public void UpdateChannel(FlexRayChannel newChannel)
        {
            m_Channel = newChannel;
        }

        private FlexRayChannel GetChannelInternal()
        {
            return m_Channel;
        }
        private void SetChannelInternal(FlexRayChannel value)
        {
            m_basePlatform.CheckDeviceStateDisconnected();
            // Integers cast to FlexRayChannel that match no member are rejected before the field
            // changes.
            if (!Enum.IsDefined(typeof(FlexRayChannel), value))
                throw new ArgumentException();
            UpdateChannel(value);
            // The snapshot is taken after UpdateChannel so the new channel is included.
            FlexRayPoolBufferInfo bufferIdInfo = this.GetFlexRayPoolBufferInfo();
            SetPoolBufferInfo(bufferIdInfo);
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs("ChannelForGrid"));

        }

        /// <summary>
        /// Gets the cannel on which the message has to be transmitted via this pool buffer
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [Browsable(false)]
        public PmXCPonFlexRayChannel Channel
        {
            get { return m_ChannelForAutomation; }          
        }

        #endregion // PmXCPonFlexRayPoolBuffer.Channel

        #region length

        /// <summary>
        /// Gets the buffers length
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [LocalizableDescription("IDS_DESCRIPTION_POOL_BUFFER_LENGTH", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(-50)]
        [HelpID(0x03000012)]
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_POOL_BUFFER_LENGTH", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        public int LengthForGrid
        {
            get { return m_LengthForAutomation.Value; }
            set
            {
                m_LengthForAutomation.Value = value;
            }
        }

        /// <summary>
        /// Re-assigns the backing field of property LengthForGrid for a device specific property subclass
        /// </summary>
        /// <param name="newValue"></param>
        public void UpdateLength(int newValue)
        {
            // This assigns the field only. There is no connection check, no device write and no
            // PropertyChanged.
            m_Length = newValue;
        }

        private int GetLengthInternal()
        {
            return m_Length;
        }
        private void SetLengthInternal(int value)
        {
            // No range check is made on the length here, only the connection state.
            m_basePlatform.CheckDeviceStateDisconnected();
            UpdateLength(value);
            FlexRayPoolBufferInfo bufferIdInfo = this.GetFlexRayPoolBufferInfo();
            SetPoolBufferInfo(bufferIdInfo);
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs("LengthForGrid"));
        }

        /// <summary>
        /// Gets the buffers length
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [Browsable(false)]
        public PmXCPonFlexRayLength Length
        {
            get { return m_LengthForAutomation; }          
        }

        #endregion // PmXCPonFlexRayPoolBuffer.Length

        #region DAQ

        /// <summary>
        /// Gets or sets the pool buffer's usage
        /// </summary>
        /// <remarks>
        /// This property cannot be changed if the device is online.
        /// </remarks>
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        [LocalizableDescription("IDS_DESCRIPTION_POOL_BUFFER_DAQ", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_POOL_BUFFER_DAQ", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(-60)]
        [HelpID(0x03000013)]
        public FlexRayPacketAssignmentType DAQ
        {
            get { return m_DAQ; }
            set
            {
                m_basePlatform.CheckDeviceStateDisconnected();
                // DAQ has no wrapper object, so this setter does its own connection and enum
                // checks. An undefined value is rejected before the field changes.
                if (!Enum.IsDefined(typeof(FlexRayPacketAssignmentType), value))
                    throw new ArgumentException();
                // The field is updated before the snapshot so SetPoolBufferInfo sees the new
                // usage.
                this.UpdateDAQ(value);
                FlexRayPoolBufferInfo bufferIdInfo = this.GetFlexRayPoolBufferInfo();
                SetPoolBufferInfo(bufferIdInfo);
                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs("DAQ"));
            }
        }

        /// <summary>
        /// Re-assigns the backing field of property DAQ, which is unreachable by automation, for a device specific property subclass
        /// </summary>
        /// <param name="newValue"></param>
        public void UpdateDAQ(FlexRayPacketAssignmentType newValue)
        {
            // This assigns the field only. There is no connection check, no device write and no
            // PropertyChanged.
            m_DAQ = newValue;
        }
        #endregion // PmXCPonFlexRayPoolBuffer.DAQ

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The handler list is replaced atomically. If another thread swapped the delegate between
        /// the read and the CompareExchange, the loop retries with the newer list, so no concurrent
        /// subscription is lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler1;
                PropertyChangedEventHandler propertyChanged1 = this.propertyChanged;
                do
                {
                    handler1 = propertyChanged1;
                    PropertyChangedEventHandler handler2 = (PropertyChangedEventHandler)Delegate.Combine(handler1, value);
                    propertyChanged1 = System.Threading.Interlocked.CompareExchange(ref propertyChanged, handler2, handler1);
                } while (!ReferenceEquals(propertyChanged1, handler1));
            }

            // The same compare-and-retry loop as add, using Delegate.Remove. Removing a handler
            // that was never added leaves the list unchanged.
            remove
            {
                PropertyChangedEventHandler handler1;
                PropertyChangedEventHandler propertyChanged1 = this.propertyChanged;
                do
                {
                    handler1 = propertyChanged1;
                    PropertyChangedEventHandler handler2 = (PropertyChangedEventHandler)Delegate.Remove(handler1, value);
                    propertyChanged1 = System.Threading.Interlocked.CompareExchange(ref propertyChanged, handler2, handler1);
                } while (!ReferenceEquals(propertyChanged1, handler1));
            }
        }
        #endregion


        #region IPmXCPonFlexRayPoolBuffer Members

        int IPmXCPonFlexRayPoolBuffer.BufferIdentifier
        {
            get
            {
                // Calls arriving on a thread other than the STA are forwarded through m_STAInvoker
                // and return its result.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The call is marshalled by binding to this explicit interface member through
                    // its full metadata name. The string must match the interface's namespace,
                    // name and accessor exactly. A rename compiles but fails at run time when
                    // CreateDelegate binds.
                    var func = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffer.get_BufferIdentifier");
                    return m_STAInvoker.Call(func);
                }
                // The public property runs inside an AutomationFlag scope. The using block
                // disposes it when the call returns or throws.
                using (new AutomationFlag(true))
                    return this.BufferIdentifier;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same name-based binding as the getter, for the set accessor. The value is
                    // forwarded, and the local path is skipped after the marshalled call returns.
                    var f = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffer.set_BufferIdentifier");
                    m_STAInvoker.Call(f, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    // Automation writes are refused only when the domain data is a two-element
                    // array holding false and a string. The string becomes the
                    // InvalidOperationException message. A missing entry, any other shape, true,
                    // or a non-string message lets the write through. Getters never look at this
                    // entry.
                    object[] allowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (allowed != null)
                    {
                        if (allowed.Length == 2 && allowed[0] is bool && (((bool)allowed[0]) == false))
                        {
                            string msg = allowed[1] as string;
                            if (msg != null)
                                throw new InvalidOperationException(msg);
                        }

                    }

                    this.BufferIdentifier = value;
                }
            }
        }

        /// <summary>
        /// Exposes DAQ directly as a value, unlike the other settings, which automation reaches
        /// through wrapper objects.
        /// </summary>
        FlexRayPacketAssignmentType IPmXCPonFlexRayPoolBuffer.DAQ
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var func = (STAInvoker.STACallWrapper<FlexRayPacketAssignmentType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<FlexRayPacketAssignmentType>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffer.get_DAQ");
                    return m_STAInvoker.Call(func);
                }
                using (new AutomationFlag(true))
                    return this.DAQ;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var f = (STAInvoker.STACallWrapperVoid<FlexRayPacketAssignmentType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<FlexRayPacketAssignmentType>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffer.set_DAQ");
                    m_STAInvoker.Call(f, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    // Same configuration gate as the BufferIdentifier setter. It applies to
                    // automation writes only, not to the grid property.
                    object[] allowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (allowed != null)
                    {
                        if (allowed.Length == 2 && allowed[0] is bool && (((bool)allowed[0]) == false))
                        {
                            string msg = allowed[1] as string;
                            if (msg != null)
                                throw new InvalidOperationException(msg);
                        }

                    }

                    this.DAQ = value;
                }
            }
        }



        /// <summary>
        /// Returns the same wrapper instance on every call, so automation clients share one object
        /// per setting.
        /// </summary>
        IPmXCPonFlexRaySlotID IPmXCPonFlexRayPoolBuffer.SlotIdentifier
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var func = (STAInvoker.STACallWrapper<IPmXCPonFlexRaySlotID>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRaySlotID>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffer.get_SlotIdentifier");
                    return m_STAInvoker.Call(func);
                }
                using (new AutomationFlag(true))
                    return this.SlotIdentifier;
            }
        }

        IPmXCPonFlexRayOffset IPmXCPonFlexRayPoolBuffer.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var func = (STAInvoker.STACallWrapper<IPmXCPonFlexRayOffset>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayOffset>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffer.get_Offset");
                    return m_STAInvoker.Call(func);
                }
                using (new AutomationFlag(true))
                    return this.Offset;
            }
        }

        IPmXCPonFlexRayCycleRepetition IPmXCPonFlexRayPoolBuffer.CycleRepetition
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var func = (STAInvoker.STACallWrapper<IPmXCPonFlexRayCycleRepetition>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayCycleRepetition>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffer.get_CycleRepetition");
                    return m_STAInvoker.Call(func);
                }
                using (new AutomationFlag(true))
                    return this.CycleRepetition;
            }
        }

        IPmXCPonFlexRayChannel IPmXCPonFlexRayPoolBuffer.Channel
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var func = (STAInvoker.STACallWrapper<IPmXCPonFlexRayChannel>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayChannel>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffer.get_Channel");
                    return m_STAInvoker.Call(func);
                }
                using (new AutomationFlag(true))
                    return this.Channel;
            }
        }

        IPmXCPonFlexRayLength IPmXCPonFlexRayPoolBuffer.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var func = (STAInvoker.STACallWrapper<IPmXCPonFlexRayLength>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayLength>), this, "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayPoolBuffer.get_Length");
                    return m_STAInvoker.Call(func);
                }
                using (new AutomationFlag(true))
                    return this.Length;
            }
        }

        #endregion
    }
}
