/*
 * Exposes the XCP on FlexRay settings of a device as one object, serving both COM automation
 * clients and a property grid that reads its display attributes. Each scalar setting is read and
 * written through m_BasePlatform's device property store under a fixed key. Setters check that the
 * device is disconnected, validate the value where a range or enum applies, write it, and then
 * raise PropertyChanged. The explicit IPmXCPonFlexRaySettings members form the automation path:
 * they marshal through the STA invoker when needed, let an AppDomain slot veto writes, and then
 * delegate to the public properties inside an AutomationFlag scope. The three buffer objects are
 * built once in the constructor, and the pool buffers are refreshed from the device on every read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.FlexRay;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.FlexRaySettings
{
  /// <summary>
  /// PmXCPonFlexRaySettings encapsulates the XCP on FlexRay Settings of any simulator.
  /// </summary>
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IPmXCPonFlexRaySettings))]
  public class PmXCPonFlexRaySettings : DeviceCallHelper, IPmXCPonFlexRaySettings, INotifyPropertyChanged
  {
    /// <summary>
    /// Keys into the device property store. DEV_PROP_NAX, DEV_PROP_T1_FLX and
    /// DEV_PROP_PACKET_ALIGNMENT also serve as the PropertyChanged names of their properties, so
    /// changing one of those values alters both the device key and the name listeners receive.
    /// </summary>
    private const string DEV_PROP_FLX_CLUSTER_NAME     = "FlxClusterName";
    private const string DEV_PROP_FLX_HEADER           = "FlxHeader";
    private const string DEV_PROP_FLX_CONTROLLER_NODE  = "FlxControllerNode";
    private const string DEV_PROP_NAX                  = "NAX";
    private const string DEV_PROP_PACKET_ALIGNMENT     = "PacketAlignment";
    private const string DEV_PROP_T1_FLX               = "T1_FLX";
    
    /// <summary>
    /// Shown as the unit of T1_FLX through its Unit attribute.
    /// </summary>
    private const string UNIT_MS                       = "ms";

    /// <summary>
    /// Consulted by every explicit interface member. When it reports InvokeRequired, the member
    /// re-enters itself through m_STAInvoker.Call instead of reaching the device from the current
    /// thread.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// Child objects created once in the constructor and never reassigned in this class, so every
    /// read returns the same instance for the object's lifetime.
    /// </summary>
    private PmXCPonFlexRayInitialCMDBuffer   m_InitialCMDBuffer;
    private PmXCPonFlexRayInitialRES_ERRBuffer   m_InitialRES_ERRBuffer;
    private PmXCPonFlexRayPoolBuffers m_PoolBuffers;

    /// <summary>Occurs when a property value changes.</summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>Initializes a new instance of the PmXCPonFlexRaySettings class.</summary>
    /// <param name="basePlatform">DeviceExtension, which holds the DeviceExtensionBase.</param>
    public PmXCPonFlexRaySettings(DeviceExtensionBase basePlatform)
      : base(basePlatform)
    {
      // All three children receive the same base platform as this object, so they address the same
      // device.
      m_InitialCMDBuffer = new PmXCPonFlexRayInitialCMDBuffer(basePlatform);
      m_InitialRES_ERRBuffer = new PmXCPonFlexRayInitialRES_ERRBuffer(basePlatform);
      m_PoolBuffers = new PmXCPonFlexRayPoolBuffers(basePlatform);
    }

    #region IPmXCPonFlexRaySettings Members

    /// <summary>
    /// This explicit implementation has only a getter, so automation clients can read the cluster
    /// identifier here, while the public property below also has a setter.
    /// </summary>
    string IPmXCPonFlexRaySettings.SelectedClusterIdentifier
    {
      get
      {
        // When a thread switch is required, a delegate that re-reads this same interface member is
        // passed to m_STAInvoker.Call, and its result is returned. The public property is read
        // directly only on the path where InvokeRequired is false.
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> wrapper = delegate {return ((IPmXCPonFlexRaySettings) this).SelectedClusterIdentifier;};

          return m_STAInvoker.Call(wrapper);
        }

        // The AutomationFlag lives in a using block, so it is disposed whether the read returns or
        // throws.
        using (new AutomationFlag(true))
        {
          return SelectedClusterIdentifier;
        }
      }
    }

    /// <summary>
    /// Follows the same marshal-then-read pattern; the master controller node is read-only both
    /// here and on the public property.
    /// </summary>
    string IPmXCPonFlexRaySettings.SelectedMasterControllerNode
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> wrapper = delegate { return ((IPmXCPonFlexRaySettings)this).SelectedMasterControllerNode; };

          return m_STAInvoker.Call(wrapper);
        }

        using (new AutomationFlag(true))
        {
          return SelectedMasterControllerNode;
        }
      }
    }

    /// <summary>
    /// Returns the cached child through the same pattern; this path never calls into the device
    /// store.
    /// </summary>
    IPmXCPonFlexRayInitialCMDBuffer IPmXCPonFlexRaySettings.InitialCMDBuffer
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmXCPonFlexRayInitialCMDBuffer> wrapper = delegate { return ((IPmXCPonFlexRaySettings)this).InitialCMDBuffer; };
          return m_STAInvoker.Call(wrapper);
        }

        using (new AutomationFlag(true))
        {
          return InitialCMDBuffer;
        }
      }
    }

    /// <summary>
    /// Same pattern as InitialCMDBuffer, returning the constructor-created RES_ERR buffer object.
    /// </summary>
    IPmXCPonFlexRayInitialRES_ERRBuffer IPmXCPonFlexRaySettings.InitialRES_ERRBuffer
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmXCPonFlexRayInitialRES_ERRBuffer> wrapper = delegate { return ((IPmXCPonFlexRaySettings)this).InitialRES_ERRBuffer; };
          return m_STAInvoker.Call(wrapper);
        }

        using (new AutomationFlag(true))
        {
          return InitialRES_ERRBuffer;
        }
      }
    }

    /// <summary>
    /// The getter follows the read pattern; the setter adds the configuration veto check before
    /// assigning.
    /// </summary>
    int IPmXCPonFlexRaySettings.T1_FLX
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<int> wrapper = delegate { return ((IPmXCPonFlexRaySettings)this).T1_FLX; };
          return m_STAInvoker.Call(wrapper);
        }

        using (new AutomationFlag(true))
        {
          return T1_FLX;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The value travels as the invoker's argument, and the method returns right afterwards,
          // so the assignment is not repeated on the calling thread.
          STAInvoker.STACallWrapperVoid<int> wrapper = delegate(int x) { ((IPmXCPonFlexRaySettings)this).T1_FLX = x; };
          m_STAInvoker.Call(wrapper, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Only a two-element object[] whose first element is boxed false and whose second is a
          // string blocks the write, throwing InvalidOperationException with that string. For
          // example {false, "text"} throws with "text". In contrast, {true, "text"}, {false,
          // null}, an array of another length, or an unset slot all fall through, and the write
          // proceeds.
          var automationParameters = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          if (automationParameters != null)
          {
            if (automationParameters.Length == 2)
            {
              if (automationParameters[0] is bool)
              {
                if (!((bool)automationParameters[0]))
                {
                  var error = automationParameters[1] as string;
                  if (error != null)
                  {
                    throw new System.InvalidOperationException(error);
                  }
                }
              }
            }
          }
          // Assigns the public property, which still runs its own disconnected-state and range
          // checks, so an automation write must pass both the veto above and those checks.
          T1_FLX = value; 
        }

      }
    }

    /// <summary>
    /// Same structure as T1_FLX; the public setter narrows accepted values to 0 through 255.
    /// </summary>
    int IPmXCPonFlexRaySettings.NAX
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<int> wrapper = delegate { return ((IPmXCPonFlexRaySettings)this).NAX; };
          return m_STAInvoker.Call(wrapper);
        }

        using (new AutomationFlag(true))
        {
          return NAX;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // Marshals the write with the value as the delegate argument and returns, exactly as the
          // T1_FLX setter does.
          STAInvoker.STACallWrapperVoid<int> wrapper = delegate(int x) { ((IPmXCPonFlexRaySettings)this).NAX = x; };
          m_STAInvoker.Call(wrapper, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Same veto check as in T1_FLX: only {false, message} with a string message stops the
          // write.
          var automationParameters = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          if (automationParameters != null)
          {
            if (automationParameters.Length == 2)
            {
              if (automationParameters[0] is bool)
              {
                if (!((bool)automationParameters[0]))
                {
                  var error = automationParameters[1] as string;
                  if (error != null)
                  {
                    throw new System.InvalidOperationException(error);
                  }
                }
              }
            }
          }
          // Reaches the public setter, where the state check and the range check against 0 to 255
          // apply.
          NAX = value; 
        }

      }
    }
    
    /// <summary>
    /// Enum-typed setting; values without a named member are rejected by the public setter, not by
    /// this wrapper.
    /// </summary>
    torneTec.PlatformManagement.Automation.FlexRayHeaderType IPmXCPonFlexRaySettings.HeaderType
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.FlexRayHeaderType> wrapper = delegate { return ((IPmXCPonFlexRaySettings)this).HeaderType; };
          return m_STAInvoker.Call(wrapper);
        }

        using (new AutomationFlag(true))
        {
          return HeaderType;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<torneTec.PlatformManagement.Automation.FlexRayHeaderType> wrapper = delegate(torneTec.PlatformManagement.Automation.FlexRayHeaderType x) { ((IPmXCPonFlexRaySettings)this).HeaderType = x; };
          m_STAInvoker.Call(wrapper, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Same configuration veto as the other writable members, evaluated before any device
          // access.
          var automationParameters = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          if (automationParameters != null)
          {
            if (automationParameters.Length == 2)
            {
              if (automationParameters[0] is bool)
              {
                if (!((bool)automationParameters[0]))
                {
                  var error = automationParameters[1] as string;
                  if (error != null)
                  {
                    throw new System.InvalidOperationException(error);
                  }
                }
              }
            }
          }
          // The public setter checks the connection state before the enum validation, so a
          // connected device reports the state error first.
          HeaderType = value; 
        }

      }
    }
    
    /// <summary>
    /// Same automation wrapper shape as HeaderType, for the packet alignment enum.
    /// </summary>
    FlexRayPacketAlignment IPmXCPonFlexRaySettings.PacketAlignment
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<FlexRayPacketAlignment> wrapper = delegate { return ((IPmXCPonFlexRaySettings)this).PacketAlignment; };
          return m_STAInvoker.Call(wrapper);
        }

        using (new AutomationFlag(true))
        {
          return PacketAlignment;
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<FlexRayPacketAlignment> wrapper = delegate(FlexRayPacketAlignment x) { ((IPmXCPonFlexRaySettings)this).PacketAlignment = x; };
          m_STAInvoker.Call(wrapper, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          // Same veto check, repeated independently in each writable member.
          var automationParameters = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          if (automationParameters != null)
          {
            if (automationParameters.Length == 2)
            {
              if (automationParameters[0] is bool)
              {
                if (!((bool)automationParameters[0]))
                {
                  var error = automationParameters[1] as string;
                  if (error != null)
                  {
                    throw new System.InvalidOperationException(error);
                  }
                }
              }
            }
          }
          // Delegates to the public setter's state check, enum check and device write.
          PacketAlignment = value; 
        }

      }
    }
    
    /// <summary>
    /// Reading PoolBuffers through automation also triggers the device refresh done by the public
    /// getter before the object is returned.
    /// </summary>
    IPmXCPonFlexRayPoolBuffers IPmXCPonFlexRaySettings.PoolBuffers
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmXCPonFlexRayPoolBuffers> wrapper = delegate { return ((IPmXCPonFlexRaySettings)this).PoolBuffers; };
          return m_STAInvoker.Call(wrapper);
        }

        using (new AutomationFlag(true))
        {
          return PoolBuffers;
        }
      }
    }
    #endregion IPmXCPonFlexRaySettings Members

    #region IPlatformObject Members
    /// <summary>
    /// Browsable(false) keeps the connection state out of the property grid listing.
    /// </summary>
    [Browsable(false)]
    public ConnectionState ConnectionState
    {
      get
      {
        // Defaults to Disconnected, so any exception from m_BasePlatform.ConnectionState is
        // swallowed and reported as Disconnected instead of propagating to the caller.
        ConnectionState conState = ConnectionState.Disconnected;
        try
        {
          conState = m_BasePlatform.ConnectionState;
        }
        catch (System.Exception)
        {
        }

        return conState;
      }
    }
    #endregion IPlatformObject Members

    #region IPfPlatformObject Members

    /// <summary>Gets or sets the value of the SelectedClusterIdentifier.</summary>
    /// <value>Set of allowed Cluster Identifier.</value>
    /// <exception cref="InvalidOperationException">
    /// If <see cref="ConnectionState"/> is not disconnected
    /// </exception>  
    [LocalizableDescription("IDS_DESCRIPTION_CLUSTER_ID", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_CLUSTER_ID", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.Disconnected)]
    [SortOrder(90)]
    [HelpID(50331678)]
    public string SelectedClusterIdentifier
    {
      // A false return from GetDevicePropertyValue becomes a COMException carrying the read-error
      // resource text.
      get
      {
        object outValue = null;
        if (!m_BasePlatform.GetDevicePropertyValue(DEV_PROP_FLX_CLUSTER_NAME, out outValue))
        {
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
        }

        // Reference cast: a null stored value comes back as null, and a non-string value throws
        // InvalidCastException.
        return (string)outValue;
      }
      set
      {
        // The state check runs before the write, so, per the documented InvalidOperationException,
        // nothing is written while connected. No further validation is applied to the identifier.
        m_BasePlatform.CheckDeviceStateDisconnected();

        if (!m_BasePlatform.SetDevicePropertyValue(DEV_PROP_FLX_CLUSTER_NAME, value))
        {
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
        }

        // Raised only after the device write reported success. A failed write throws before any
        // listener is notified.
        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs("SelectedClusterIdentifier"));
        }
      }
    }

    /// <summary>Gets the value of the SelectedMasterControllerNode.</summary>
    /// <value>Selected Master controller node</value>
    [LocalizableDescription("IDS_DESCRIPTION_MASTER_CONTROLLER_NODE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_MASTER_CONTROLLER_NODE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.Disconnected)]
    [SortOrder(80)]
    [HelpID(50331679)]
    public string SelectedMasterControllerNode
    {
      // Read-only on the public API too; the value only ever comes from the device store.
      get
      {
        object outValue = null;
        if (!m_BasePlatform.GetDevicePropertyValue(DEV_PROP_FLX_CONTROLLER_NODE, out outValue))
        {
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
        }

        return (string) outValue;
      }
    }

    /// <summary>Gets or sets the value of the NAX.</summary>
    /// <value>NAX</value>
    /// <exception cref="InvalidOperationException">
    /// If <see cref="ConnectionState"/> is not disconnected
    /// </exception>  
    [LocalizableDescription("IDS_DESCRIPTION_NAX", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_NAX", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.Disconnected)]
    [SortOrder(70)]
    [DisplayFormat(DisplayFormat.DECIMAL_FORMAT)]
    [HelpID(50331680)]
    public int NAX
        {
            get
            {
                object outValue = null;
                if (!m_BasePlatform.GetDevicePropertyValue(DEV_PROP_NAX, out outValue))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                // Unboxing cast: the stored object must be a boxed int. A null value throws
                // NullReferenceException, and any other type throws InvalidCastException.
                return (int)outValue;
            }
            set
            {
                // Ordering matters: the connection check precedes the range check, so a connected
                // device fails on state even for an out-of-range value.
                m_BasePlatform.CheckDeviceStateDisconnected();

                // The helper's return value, not value itself, is what gets written. The accepted
                // range is 0 to 255 inclusive, so 255 passes unchanged, and the outcome for 256 is
                // decided by the helper.
                int newValue = FlexRayRangeCheckHelper.DoIntRangeCheck(value, 0, 255, m_BasePlatform);

                if (!m_BasePlatform.SetDevicePropertyValue(DEV_PROP_NAX, newValue))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }

                if (PropertyChanged != null)
                {
                    // Uses the key constant as the notified property name, which matches the
                    // property name NAX.
                    PropertyChanged(this, new PropertyChangedEventArgs(DEV_PROP_NAX));
                }
            }
        }

    /// <summary>Gets or sets the value of the T1_FLX.</summary>
    /// <value>T1_FLX</value>
    /// <exception cref="InvalidOperationException">
    /// If <see cref="ConnectionState"/> is not disconnected
    /// </exception>  
    /// <exception cref = "ArgumentOutOfRangeException"></exception>
    [LocalizableDescription("IDS_DESCRIPTION_T1_FLX", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_T1_FLX", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [Unit(UNIT_MS)]
    [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.Disconnected)]
    [SortOrder(60)]
    [HelpID(50331681)]
        public int T1_FLX
        {
            get
            {
                object outValue = null;
                // Same read-and-unbox pattern as NAX, under the T1_FLX key.
                if (!m_BasePlatform.GetDevicePropertyValue(DEV_PROP_T1_FLX, out outValue))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
                }

                return (int)outValue;
            }
            set
            {
                // Connection state is checked before the range, as in NAX.
                m_BasePlatform.CheckDeviceStateDisconnected();

                // Accepted range is 1 to 65535, in the ms unit shown by the attribute. Unlike NAX,
                // zero is excluded, so 0 is handed to the helper as out of range, while 1 passes.
                int newValue = FlexRayRangeCheckHelper.DoIntRangeCheck(value, 1, 65535, m_BasePlatform);

                if (!m_BasePlatform.SetDevicePropertyValue(DEV_PROP_T1_FLX, newValue))
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
                }

                if (PropertyChanged != null)
                {
                    // Notifies with the key constant, whose value equals the property name T1_FLX.
                    PropertyChanged(this, new PropertyChangedEventArgs(DEV_PROP_T1_FLX));
                }
            }
        }

    /// <summary>Gets or sets the value of the HeaderType.</summary>
    /// <value>Header type</value>
    /// <exception cref="InvalidOperationException">
    /// If <see cref="ConnectionState"/> is not disconnected
    /// </exception>  
    /// <exception cref = "ArgumentException"></exception>
    [LocalizableDescription("IDS_DESCRIPTION_HEADER_TYPE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_HEADER_TYPE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.Disconnected)]
    [SortOrder(50)]
    [HelpID(50331682)]
    public torneTec.PlatformManagement.Automation.FlexRayHeaderType HeaderType
    {
      get
      {
        object outValue = null;
        if (!m_BasePlatform.GetDevicePropertyValue(DEV_PROP_FLX_HEADER, out outValue))
        {
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
        }

        // Unboxing to the enum succeeds when the stored object is a boxed value of that enum or of
        // its underlying integer type; other types throw InvalidCastException.
        return (torneTec.PlatformManagement.Automation.FlexRayHeaderType)outValue;
      }
      set
      {
        m_BasePlatform.CheckDeviceStateDisconnected();

        // Enum.IsDefined rejects any numeric value without a named member, such as an arbitrary
        // integer cast to the enum, and then an ArgumentException without a message is thrown.
        if (!Enum.IsDefined(typeof(torneTec.PlatformManagement.Automation.FlexRayHeaderType), value))
        {
          throw new ArgumentException();
        }

        // The enum value is passed to the store as is, boxed, not converted to an integer first.
        if (!m_BasePlatform.SetDevicePropertyValue(DEV_PROP_FLX_HEADER, value))
        {
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
        }

        if (PropertyChanged != null)
        {
          // A literal name is used here, since no key constant matches HeaderType.
          PropertyChanged(this, new PropertyChangedEventArgs("HeaderType"));
        }
      }
    }

    /// <summary>Gets or sets the value of the PacketAlignment.</summary>
    /// <value>Packet alignment</value>
    /// <exception cref="InvalidOperationException">
    /// If <see cref="ConnectionState"/> is not disconnected
    /// </exception>  
    /// <exception cref = "ArgumentException"></exception>
    [LocalizableDescription("IDS_DESCRIPTION_PACKET_ALIGNMENT", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_PACKET_ALIGNMENT", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [DependencyInvokeBinding("ConnectionState", torneTec.PlatformManagement.Automation.ConnectionState.Disconnected)]
    [SortOrder(40)]
    [HelpID(50331683)]
    public FlexRayPacketAlignment PacketAlignment
    {
      get
      {
        object outValue = null;
        // Same read pattern under the PacketAlignment key; the cast rules of HeaderType apply.
        if (!m_BasePlatform.GetDevicePropertyValue(DEV_PROP_PACKET_ALIGNMENT, out outValue))
        {
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
        }

        return (FlexRayPacketAlignment)outValue;
      }
      set
      {
        m_BasePlatform.CheckDeviceStateDisconnected();

        // Same named-member check as HeaderType, performed after the connection check and before
        // the write.
        if (!Enum.IsDefined(typeof(FlexRayPacketAlignment), value))
        {
          throw new ArgumentException();
        }

        if (!m_BasePlatform.SetDevicePropertyValue(DEV_PROP_PACKET_ALIGNMENT, value))
        {
          throw new COMException(CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
        }

        if (PropertyChanged != null)
        {
          // Notifies with the key constant, whose value equals the property name PacketAlignment.
          PropertyChanged(this, new PropertyChangedEventArgs(DEV_PROP_PACKET_ALIGNMENT));
        }
      }
    }
  
    /// <summary>Gets the value of the InitialCMDBuffer.</summary>
    /// <value>PmXCPonFlexRayInitialCMDBuffer</value>
    [LocalizableDescription("IDS_DESCRIPTION_INITIAL_CMD_BUFFER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_INITIAL_CMD_BUFFER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [SortOrder(20)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [HelpID(50331685)]
    public PmXCPonFlexRayInitialCMDBuffer InitialCMDBuffer
    {
      // Returns the constructor-created instance without touching the device; the
      // ExpandableObjectConverter lets the grid show its members nested.
      get
      {
        return m_InitialCMDBuffer;
      }
    }

    /// <summary>Gets the value of the InitialRES_ERRBuffer.</summary>
    /// <value>PmXCPonFlexRayInitialRES_ERRBuffer</value>
    [LocalizableDescription("IDS_DESCRIPTION_INITIAL_RES_ERR_BUFFER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_INITIAL_RES_ERR_BUFFER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [SortOrder(10)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [HelpID(50331686)]
    public PmXCPonFlexRayInitialRES_ERRBuffer InitialRES_ERRBuffer
    {
      get
      {
        // Same as InitialCMDBuffer: the cached RES_ERR buffer object, with no device access.
        return m_InitialRES_ERRBuffer;
      }
    }

    /// <summary>Gets the value of the PoolBuffers.</summary>
    /// <value>IPmXCPonFlexRayPoolBuffers</value>
    [LocalizableDescription("IDS_DESCRIPTION_POOL_BUFFER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_POOL_BUFFER", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [SortOrder(0)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [HelpID(50331687)]
    public PmXCPonFlexRayPoolBuffers PoolBuffers
    {
      get
      {
        // Every read first fills a fresh list through GetPoolBufferInfo and passes it to
        // UpdatePoolBuffers. The returned object is always the same cached instance, refreshed in
        // place rather than replaced.
        List<FlexRayPoolBufferInfo> pPoolBufferInfoList;

        GetPoolBufferInfo(out pPoolBufferInfoList);

        m_PoolBuffers.UpdatePoolBuffers(pPoolBufferInfoList);

        return m_PoolBuffers;
      }
    }
    #endregion
  }
}
