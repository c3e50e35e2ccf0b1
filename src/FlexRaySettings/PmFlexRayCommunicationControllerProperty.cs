/*
 * Wraps one communication controller parameter, read from a ParameterListEntry, as a property-grid
 * and COM-visible object with a name and a string value. Writing Value first calls the device's
 * disconnected check. Then, only if the owning settings collection contains the short name, it
 * stores the value, forwards it with the full stored name through SetCCParameter and raises
 * PropertyChanged. UpdateValue changes the stored value without that forwarding or event. The
 * explicit interface accessors marshal onto the STA thread when required and otherwise run the
 * public members inside an AutomationFlag scope; the Value setter first checks an AppDomain flag
 * that can forbid configuration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.FlexRay;

namespace torneTec.PlatformObjects.FlexRaySettings
{
  /// <summary>
  /// This class represents a property of a communication controller (cc) which shall be handled.
  /// </summary>
  [ComDefaultInterfaceAttribute(typeof(IPmFlexRayCommunicationControllerProperty))]
  [ClassInterfaceAttribute(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  public class PmFlexRayCommunicationControllerProperty : DeviceCallHelper, IPmFlexRayCommunicationControllerProperty, INotifyPropertyChanged
  {
    /// <summary>
    /// Full parameter name as received; Name shows it without its first 34 characters, while
    /// SetCCParameter is given this full form.
    /// </summary>
    private string m_Name;
    private string m_Value;
    /// <summary>
    /// Owning settings collection, consulted by the Value setter to decide whether a write is
    /// accepted.
    /// </summary>
    private PmFlexRayCommunicationControllerSettings m_CCCollection;

    /// <summary>
    /// Gets the connection state of the platform (device).
    /// </summary>
    [Browsable(false)]
    public ConnectionState ConnectionState
    {
      get
      {
        ConnectionState connectionState = ConnectionState.Disconnected;
        // Any exception from the platform, including one from a null m_BasePlatform, leaves the
        // result at Disconnected.
        try
        {
          connectionState = m_BasePlatform.ConnectionState;
        }
        catch (Exception)
        {
          // ignore resp. ConnectionState remains ConnectionState.Disconnected
        }
        return connectionState;
      }
    }


    /// <summary>
    /// Constructor of this class.
    /// </summary>
    /// <param name="CCCollection">Reference to the collection of this communication controller.</param>
    /// <param name="parameter">The parameter as list entry.</param>
    /// <param name="basePlatform">The platform (device) this communication controller setting belongs to.</param>
    public PmFlexRayCommunicationControllerProperty(PmFlexRayCommunicationControllerSettings CCCollection, ParameterListEntry parameter, DeviceExtensionBase basePlatform) :
      base(basePlatform)
    {
      m_CCCollection = CCCollection;
      m_Name = parameter.Name;
      m_Value = parameter.Value;
    }

    /// <summary>
    /// Overrides ToString.
    /// </summary>
    /// <returns>ToString of the Parameter</returns>
    public override string ToString()
    {
      return Name;
    }

    /// <summary>
    /// Gets the parameter name.
    /// </summary>
    [Browsable(false)]
    public string Name
    {
      get
      {
        // Drops the first 34 characters; a stored name shorter than that makes String.Remove throw
        // ArgumentOutOfRangeException, which ToString also hits.
        return m_Name.Remove(0, 34);
      }
    }

    /// <summary>
    /// Sets or Gets the value of the parameter.
    /// </summary>
    [HelpIDAttribute(50421768)]
    [DependencyInvokeBinding("ConnectionState", ConnectionState.Disconnected)]
    [LocalizableDescription("IDS_DESCRIPTION_COM_CONTROLLER_SETTING_VALUE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_COM_CONTROLLER_SETTING_VALUE", "torneTec.PlatformObjects.Properties.Resources", "torneTec.Platform.XcpOnFlexRayDeviceExtension")]
    public string Value
    {
      get
      {
        return m_Value;
      }
      set
      {
        m_BasePlatform.CheckDeviceStateDisconnected();
        // Looked up by the shortened name; when it is missing, the write is dropped silently
        // unless the platform is automated, in which case an ArgumentException is thrown.
        if (m_CCCollection.Contains(Name))
        {
          m_Value = value;
          // Passes the full m_Name, not the shortened Name, together with the value just stored.
          SetCCParameter(m_Name, Value);
          if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("Value"));
        }
        else if (m_BasePlatform.IsAutomated)
          throw new ArgumentException();
      }
    }

    /// <summary>
    /// Updates the value of the parameter.
    /// </summary>
    /// <param name="newValue"></param>
    public void UpdateValue(string newValue)
    {
      // Unlike the Value setter, this skips the device state check, the collection lookup,
      // SetCCParameter and PropertyChanged, so it only refreshes the local copy.
      m_Value = newValue;
    }

    /// <summary>
    /// Shared by all explicit interface accessors below to detect when a switch to the STA thread
    /// is needed and to perform it.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    string IPmFlexRayCommunicationControllerProperty.Name
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> DelegatePmFlexRayCommunicationControllerProperty_get_Name;
          // Binds a delegate to this same explicit accessor by its full interface method name, so
          // m_STAInvoker can run the accessor again on its own thread.
          DelegatePmFlexRayCommunicationControllerProperty_get_Name = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmFlexRayCommunicationControllerProperty.get_Name");
          return m_STAInvoker.Call<string>(DelegatePmFlexRayCommunicationControllerProperty_get_Name);
        }
         
        // The flag stays set for the whole public getter call and is disposed when it returns.
        using (AutomationFlag disableTracking = new AutomationFlag(true))
        return this.Name;
       
      }
    }
    
    string IPmFlexRayCommunicationControllerProperty.Value
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> DelegatePmFlexRayCommunicationControllerProperty_get_Value;
          DelegatePmFlexRayCommunicationControllerProperty_get_Value = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmFlexRayCommunicationControllerProperty.get_Value");
          return m_STAInvoker.Call<string>(DelegatePmFlexRayCommunicationControllerProperty_get_Value);
        }
         
        using (AutomationFlag disableTracking = new AutomationFlag(true))
        return this.Value;
       
      }
      
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<string> DelegatePmFlexRayCommunicationControllerProperty_set_Value;
          DelegatePmFlexRayCommunicationControllerProperty_set_Value = (STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.PlatformManagement.Automation.IPmFlexRayCommunicationControllerProperty.set_Value");
          // The setter returns right after the marshalled call, so the configuration check below
          // runs in the re-entered call, not on the calling thread.
          m_STAInvoker.Call<string>(DelegatePmFlexRayCommunicationControllerProperty_set_Value, value);
          return;
        }

        using (AutomationFlag disableTracking = new AutomationFlag(true))
        {
          // check if configuration is allowed
          object[] configAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
          // Configuration is refused only when the AppDomain data is a two-element array holding
          // false and a string; that string becomes the exception message. Missing or differently
          // shaped data lets the write through.
          if (configAllowed != null && configAllowed.Length == 2 && configAllowed[0] is bool && !((bool)configAllowed[0]) && configAllowed[1] is string)
            throw new InvalidOperationException(configAllowed[1] as string);

          // Goes through the public setter, so the device state check and the collection lookup
          // still apply.
          this.Value = value;
        }
      }
      
    }

    
    /// <summary>
    /// Event which announces all changes on this object.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
  }
}
