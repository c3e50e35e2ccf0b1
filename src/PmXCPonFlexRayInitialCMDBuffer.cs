/*
 * Exposes the initial command buffer settings of an XCP on FlexRay device extension to COM
 * automation and to a property grid, and adds a modal file-picker editor for grid properties. Each
 * of the five settings is held by a wrapper object built with a pair of delegates that point at
 * this class's private read and write methods. Those methods move the value to and from a named
 * device property on the shared platform object. Automation callers reach the wrappers through
 * explicit interface getters that switch to an STA thread when needed, while the grid edits plain
 * values through each wrapper's Value. Each setter first requires a disconnected device and, after
 * a successful write, raises PropertyChanged with the grid property's name.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Design;

using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.FlexRaySettings.Buffer;
using torneTec.PlatformObjects.Common;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// Property grid editor that lets the user pick a file in a standard open-file dialog; it
    /// returns either the chosen path as a string or the incoming value unchanged.
    /// </summary>
    internal class FileSelectorDialogUIEditor : UITypeEditor
    {
        /// <summary>
        /// Called by the grid when the editor's button is pressed; context and provider are not
        /// used, and the dialog is shown without an owner window.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
                    IServiceProvider provider, object value)
        {
            // Defaulting the result to the incoming value leaves the OK branch below as the only
            // place where the result changes.
            object returnVal = value;
            System.Windows.Forms.OpenFileDialog fileSelectorDialog = new System.Windows.Forms.OpenFileDialog();

            // A null value leaves InitialDirectory unset, so the dialog opens at its own default
            // location; otherwise the current value's text is used as the starting directory.
            if (value != null)
            {
                fileSelectorDialog.InitialDirectory = value.ToString();
            }
            // Adds one all-files filter entry: the text before the bar is shown to the user, and
            // the pattern after it, *.*, matches every file name.
            fileSelectorDialog.Filter = "All(*.*)|*.*";
            // Returns the current value unchanged when the user closes the dialog with anything
            // other than OK.
            if (fileSelectorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                returnVal = fileSelectorDialog.FileName;
            }
            // The dialog is disposed explicitly once its FileName has been read; nothing from it
            // is used after this point.
            fileSelectorDialog.Dispose();
            return returnVal;
        }

        /// <summary>
        /// Modal makes the grid show an ellipsis button that opens EditValue, rather than a
        /// drop-down list or inline editing.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

    }
}

namespace torneTec.PlatformObjects.FlexRaySettings
{
    /// <summary>
    /// This class represents the FlexRay initial command buffer. For example,
    /// the properties named SlotId, Channel belong to this initial command buffer.
    /// The initial command buffer updates some important information 
    /// on the used ECU for the automatic driver detection. Thus, 
    /// communication between the ECU and torneTec real-time hardware 
    /// can be established without specifying any driver manually.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComDefaultInterface(typeof(IPmXCPonFlexRayInitialCMDBuffer))]
    public class PmXCPonFlexRayInitialCMDBuffer : IPmXCPonFlexRayInitialCMDBuffer, INotifyPropertyChanged
    {
        /// <summary>
        /// Names of the device properties that the settings are stored under on the platform; each
        /// private read and write method below passes exactly one of these keys.
        /// </summary>
        private const string DEV_PROP_INITIAL_CMD_BUFFER_CHANNEL = "InitialCmdBufferChannel";
        private const string DEV_PROP_INITIAL_CMD_BUFFER_CYCLE_REPETITION = "InitialCmdBufferCycleRepetition";
        private const string DEV_PROP_INITIAL_CMD_BUFFER_LENGTH = "InitialCmdBufferLength";
        /// <summary>
        /// The Offset setting is read and written under this cycle-counter key, so the grid's
        /// Offset and the device's cycle counter are the same stored value.
        /// </summary>
        private const string DEV_PROP_INITIAL_CMD_BUFFER_CYCLE_COUNTER = "InitialCmdBufferCycleCounter";
        private const string DEV_PROP_INITIAL_CMD_BUFFER_SLOT_ID = "InitialCmdBufferSlotId";

        /// <summary>
        /// Per-instance helper used only by the explicit interface getters to find out whether the
        /// call must change threads and to run the getter on the STA thread when it must.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Platform object that owns the device properties; it is assigned once in the constructor,
        /// and every read, write and state check goes through it.
        /// </summary>
        private DeviceExtensionBase m_Platform = null;

        /// <summary>
        /// One wrapper per setting; each is created in the constructor and never reassigned, so the
        /// public getters return the same instance for the lifetime of this object.
        /// </summary>
        private PmXCPonFlexRaySlotID m_SlotId;
        private PmXCPonFlexRayCycleRepetition m_CycleRepetition;
        private PmXCPonFlexRayChannel m_Channel;
        private PmXCPonFlexRayLength m_Length;
        private PmXCPonFlexRayOffset m_Offset;

        /// <summary>
        /// This constructor creates a new instance of 
        /// PmXCPonFlexRayInitialCMDBuffer and assigns
        /// callbacks needed to read and write values of properties.
        /// </summary>
        public PmXCPonFlexRayInitialCMDBuffer(DeviceExtensionBase platform)
        {
            // The platform is stored before the wrappers are built, because the private callbacks
            // handed to them read m_Platform rather than the constructor argument.
            m_Platform = platform;

            // Each wrapper gets the platform plus getter and setter delegates bound to this
            // instance, which lets it reach the matching private method and, through it, that
            // method's device property key.
            m_SlotId = new PmXCPonFlexRaySlotID(
                platform,
                new GetSlotID(GetSlotIdInternal),
                new SetSlotID(SetSlotIdInternal));

            m_CycleRepetition = new PmXCPonFlexRayCycleRepetition(
                platform,
                new GetCycleRepetition(GetCycleRepetitionInternal),
                new SetCycleRepetition(SetCycleRepetitionInternal));

            m_Channel = new PmXCPonFlexRayChannel(
                platform,
                new GetChannel(GetChannelInternal),
                new SetChannel(SetChannelInternal));


            m_Length = new PmXCPonFlexRayLength(
                platform,
                new GetLength(GetLengthInternal),
                new SetLength(SetLengthInternal));

            // The Offset wrapper is wired to the methods that use the cycle-counter key, matching
            // the mapping noted on the constants.
            m_Offset = new PmXCPonFlexRayOffset(platform,
                new GetOffset(GetOffsetInternal),
                new SetOffset(SetOffsetInternal));
        }

        #region IPmXCPonFlexRayInitialCMDBuffer Members

        /// <summary>
        /// Automation entry point for the slot wrapper. Off the STA thread, a delegate bound by
        /// name to this same explicit getter is passed to the invoker so the getter runs on the STA
        /// thread; on that thread the class property is read inside an AutomationFlag scope.
        /// </summary>
        IPmXCPonFlexRaySlotID IPmXCPonFlexRayInitialCMDBuffer.SlotIdentifier
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The method name must be the fully qualified name of the explicit
                    // implementation, namespace and interface included, because the runtime names
                    // explicitly implemented members that way. A typo or a renamed interface makes
                    // CreateDelegate throw at run time instead of failing at compile time.
                    STAInvoker.STACallWrapper<IPmXCPonFlexRaySlotID> call =
                        (STAInvoker.STACallWrapper<IPmXCPonFlexRaySlotID>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRaySlotID>),
                            this,
                            "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialCMDBuffer.get_SlotIdentifier");
                    return m_STAInvoker.Call<IPmXCPonFlexRaySlotID>(call);
                }
                // The AutomationFlag is created with true and disposed when the using block exits,
                // including on the return inside it, so the flag covers only the read of the
                // wrapper.
                using (new AutomationFlag(true))
                {
                    return SlotIdentifier;
                }
            }
        }

        /// <summary>
        /// Uses the same marshalling pattern as SlotIdentifier; the name string must be updated
        /// together with the property if either is renamed.
        /// </summary>
        IPmXCPonFlexRayOffset IPmXCPonFlexRayInitialCMDBuffer.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayOffset> call =
                        (STAInvoker.STACallWrapper<IPmXCPonFlexRayOffset>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayOffset>),
                            this,
                            "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialCMDBuffer.get_Offset");
                    return m_STAInvoker.Call<IPmXCPonFlexRayOffset>(call);
                }
                using (new AutomationFlag(true))
                {
                    return Offset;
                }
            }
        }

        /// <summary>
        /// Cycle repetition getter with the same two paths; only the generic type argument and the
        /// method name string differ.
        /// </summary>
        IPmXCPonFlexRayCycleRepetition IPmXCPonFlexRayInitialCMDBuffer.CycleRepetition
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayCycleRepetition> call =
                        (STAInvoker.STACallWrapper<IPmXCPonFlexRayCycleRepetition>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayCycleRepetition>),
                            this,
                            "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialCMDBuffer.get_CycleRepetition");
                    return m_STAInvoker.Call<IPmXCPonFlexRayCycleRepetition>(call);
                }
                using (new AutomationFlag(true))
                {
                    return CycleRepetition;
                }
            }
        }

        /// <summary>
        /// Channel getter. When adding another setting, keep the generic type argument, the cast
        /// type and the name string in agreement, since only CreateDelegate detects a mismatch, and
        /// only at run time.
        /// </summary>
        IPmXCPonFlexRayChannel IPmXCPonFlexRayInitialCMDBuffer.Channel
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayChannel> call =
                        (STAInvoker.STACallWrapper<IPmXCPonFlexRayChannel>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayChannel>),
                            this,
                            "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialCMDBuffer.get_Channel");
                    return m_STAInvoker.Call<IPmXCPonFlexRayChannel>(call);
                }
                using (new AutomationFlag(true))
                {
                    return Channel;
                }
            }
        }

        /// <summary>
        /// Length getter, the last of the five; like the others it returns the wrapper object, not
        /// the numeric length.
        /// </summary>
        IPmXCPonFlexRayLength IPmXCPonFlexRayInitialCMDBuffer.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmXCPonFlexRayLength> call =
                        (STAInvoker.STACallWrapper<IPmXCPonFlexRayLength>)Delegate.CreateDelegate(
                            typeof(STAInvoker.STACallWrapper<IPmXCPonFlexRayLength>),
                            this,
                            "torneTec.PlatformManagement.Automation.IPmXCPonFlexRayInitialCMDBuffer.get_Length");
                    return m_STAInvoker.Call<IPmXCPonFlexRayLength>(call);
                }
                using (new AutomationFlag(true))
                {
                    return Length;
                }
            }
        }

        /// <summary>
        /// Hidden from the grid, but named by the DependencyInvokeBinding attribute on each grid
        /// property together with the value Disconnected.
        /// </summary>
        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                // Disconnected is the fallback: any exception from the platform lookup is
                // swallowed, including the one a null m_Platform would cause, and this default is
                // returned.
                ConnectionState state = ConnectionState.Disconnected;

                try
                {
                    state = m_Platform.ConnectionState;
                }
                catch (Exception)
                {
                }
                return state;
            }
        }

        /// <summary>
        /// Returns the PmXCPonFlexRaySlotID object.
        /// Enables getting and setting the FlexRay slot ID property.
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRaySlotID SlotIdentifier
        {
            get
            {
                return m_SlotId;
            }
        }

         /// <summary>
        /// Returns or sets the FlexRay slot ID property. 
        /// "Enumeration": the slot ID.
        /// FlexRay specifies that the slot IDs must be in the range from 
        /// 1 to 1999.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ICB_SLOT_ID",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_ICB_SLOT_ID",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(0)]
        [DisplayFormat(DisplayFormat.Decimal)]
        [HelpID(0x03016000)]    // 50421760
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public int SlotIDForGrid
        {
            // Grid-facing value: reads and writes go through the wrapper's Value, so the grid and
            // the automation interface share one wrapper and one device property.
            get
            {
                return  SlotIdentifier.Value;
            }
            set
            {
                SlotIdentifier.Value = value;
            }
        }

        /// <summary>
        /// Reads the slot ID from the device. A false result from the platform becomes a
        /// COMException with the shared read-error text; on success the boxed value is unboxed to
        /// int, which throws InvalidCastException if the platform stored another type.
        /// </summary>
        private int GetSlotIdInternal()
        {
            object value = null;
            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_SLOT_ID, out value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            return (int)value;
        }

        /// <summary>
        /// Writes the slot ID. The disconnected-state check runs first, so the state is checked
        /// before the platform is asked to store anything; this method itself checks no range.
        /// </summary>
        private void SetSlotIdInternal(int value)
        {
            m_Platform.CheckDeviceStateDisconnected();
            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_SLOT_ID, value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            // PropertyChanged is raised only after a successful write, and with the grid
            // property's name rather than SlotIdentifier, so listeners see the SlotIDForGrid row
            // change.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("SlotIDForGrid"));
            }
        }

        /// <summary>
        /// Returns the PmXCPonFlexRayOffset object.
        /// Enables getting and setting the FlexRay counter of 
        /// the progression property.
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRayOffset Offset
        {
            get
            {
                return m_Offset;
            }
        }

        /// <summary>
        /// Returns or sets the FlexRay counter of 
        /// the progression property. 
        /// "Enumeration": the counter of the progression.
        /// The counter of the progression specifies the cycle in 
        /// which the ECU has to access the buffer for the first time.
        /// This value shifts the cycles in which the buffer is 
        /// accessed.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ICB_OFFSET",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_ICB_OFFSET",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(-1)]
        [HelpID(0x03000015)]    // 50331669
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public int OffsetForGrid
        {
            // Exposed to the grid as a plain int, although the value reaches the device under the
            // cycle-counter key.
            get
            {
                return Offset.Value;
            }
            set
            {
                Offset.Value = value;
            }
        }

        /// <summary>
        /// Reads the Offset from the cycle-counter device property and fails with the read-error
        /// COMException, like the other private getters.
        /// </summary>
        private int GetOffsetInternal()
        {
            object value = null;

            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_CYCLE_COUNTER, out value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            return (int)value;
        }

        /// <summary>
        /// Offset write path: state check, write under the cycle-counter key, then notification for
        /// OffsetForGrid. A failed write throws before the notification, so listeners are not told
        /// of a change that did not happen.
        /// </summary>
        private void SetOffsetInternal(int value)
        {
            m_Platform.CheckDeviceStateDisconnected();
            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_CYCLE_COUNTER, value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("OffsetForGrid"));
            }
        }

        /// <summary>
        /// Returns the PmXCPonFlexRayCycleRepetition object.
        /// Enables getting and setting the FlexRay cycle 
        /// repetition property.
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRayCycleRepetition CycleRepetition
        {
            get
            {
                return m_CycleRepetition;
            }
        }

        /// <summary>
        /// Returns or sets the FlexRay cycle repetition property. 
        /// "Enumeration": the cycle repetition number.
        /// Defines in which cycles the ECU accesses the initial command buffer.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ICB_CYCLE_REPETITION",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_ICB_CYCLE_REPETITION",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(-2)]
        [HelpID(0x03000016)]    // 50331670
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public FlexRayCycleRepetitionCount CycleRepetitionForGrid
        {
            // Typed as the FlexRayCycleRepetitionCount enumeration, so the grid can offer its
            // named members instead of free numbers.
            get
            {
                return CycleRepetition.Value;
            }
            set
            {
                CycleRepetition.Value = value;
            }
        }

        private FlexRayCycleRepetitionCount GetCycleRepetitionInternal()
        {
            object value = null;
            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_CYCLE_REPETITION, out value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            // The unboxing cast succeeds if the platform returns a boxed value of this enumeration
            // or of its underlying integer type, and throws InvalidCastException for any other
            // type.
            return (FlexRayCycleRepetitionCount)value;
        }

        /// <summary>
        /// The value goes to the platform without being checked against the enumeration's named
        /// members; a rejection can only come from the platform's false result.
        /// </summary>
        private void SetCycleRepetitionInternal(FlexRayCycleRepetitionCount value)
        {
            m_Platform.CheckDeviceStateDisconnected();
            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_CYCLE_REPETITION, value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("CycleRepetitionForGrid"));
            }
        }

        /// <summary>
        /// Returns the FlexRay PmXCPonFlexRayChannel object.
        /// Enables getting and setting the FlexRay channel property.
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRayChannel Channel
        {
            get
            {
                return m_Channel;
            }
        }

        /// <summary>
        /// Returns or sets the FlexRay channel property. 
        /// "Enumeration": channel A or B.
        /// FlexRay specifies two logical channels of communication. 
        /// Depending on configuration, both channels are connected to 
        /// one or two ECUs for communication with ASAM MCD-1 XCP 
        /// signal access.
        /// This parameter defines the channel on which the ECU tries 
        /// to register its slot.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ICB_CHANNEL",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_ICB_CHANNEL",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(-3)]
        [HelpID(0x03000017)]    // 50331671
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public FlexRayChannel ChannelForGrid
        {
            // Channel values from the grid pass through the wrapper to SetChannelInternal, which
            // is the only private setter here that validates its argument.
            get
            {
                return Channel.Value;
            }
            set
            {
                Channel.Value = value;
            }
        }

        private FlexRayChannel GetChannelInternal()
        {
            object value = null;

            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_CHANNEL, out value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            // The unboxing cast has no IsDefined check, so a stored number outside the named
            // members is returned as it is.
            return (FlexRayChannel)value;
        }

        private void SetChannelInternal(FlexRayChannel value)
        {
            // If the state check throws, it does so before the argument is examined, so the caller
            // gets the state error even for an invalid channel.
            m_Platform.CheckDeviceStateDisconnected();
            // IsDefined accepts only values equal to a named member, so a number cast to
            // FlexRayChannel that matches no member is rejected before the device property is
            // written.
            if (!Enum.IsDefined(typeof(FlexRayChannel), value))
            {
                // This ArgumentException carries no message and no parameter name.
                throw new ArgumentException();
            }
            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_CHANNEL, value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            // Reached only after validation and the write have both succeeded; the event names
            // ChannelForGrid, not Channel.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("ChannelForGrid"));
            }
        }
       
        /// <summary>
        /// Returns the FlexRay PmXCPonFlexRayLength object.
        /// Enables getting and setting of this property.
        /// </summary>
        [Browsable(false)]
        public PmXCPonFlexRayLength Length
        {
            get { return m_Length; }
        }

        /// <summary>
        /// Returns or sets the FlexRay length of the initial CMD buffer.
        /// "Integer": length of initial CMD buffer.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ICB_LENGTH",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [LocalizableDescription("IDS_DESCRIPTION_ICB_LENGTH",
                                "torneTec.PlatformObjects.Properties.Resources",
                                "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
        [SortOrder(-4)]
        [HelpID(0x03000018)]    // 50331672
        [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
        public int LengthForGrid
        {
            get
            {
                // The length is a plain int, and this class applies no bounds to it on either the
                // read or the write path.
                return Length.Value;
            }
            set
            {
                Length.Value = value;
            }
        }

        /// <summary>
        /// Reads the buffer length; the platform must store it as a boxed int for the cast below to
        /// succeed.
        /// </summary>
        private int GetLengthInternal()
        {
            object value = null;

            if (!m_Platform.GetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_LENGTH, out value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            return (int)value;
        }

        /// <summary>
        /// Writes the buffer length in the same three steps as the other setters: require a
        /// disconnected device, store under the length key, then notify LengthForGrid.
        /// </summary>
        private void SetLengthInternal(int value)
        {
            m_Platform.CheckDeviceStateDisconnected();
            if (!m_Platform.SetDevicePropertyValue(DEV_PROP_INITIAL_CMD_BUFFER_LENGTH, value))
            {
                throw new COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
            // The event argument names the grid property, so a listener that filters by property
            // name must look for LengthForGrid, not Length.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("LengthForGrid"));
            }
        }

        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// This event is raised whenever the value of one of the initial command buffer properties is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
