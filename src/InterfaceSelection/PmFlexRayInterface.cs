using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.InterfaceSelection;
using System;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.InterfaceSelection
{
  /// <summary>
  /// Exposed to COM scripts through IPmFlexRayInterface; the explicit interface members below are
  /// the automation entry points.
  /// </summary>
  [ComDefaultInterface(typeof(IPmFlexRayInterface))]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
  public class PmFlexRayInterface : IPmFlexRayInterface
  {
    #region Private members
    private DeviceExtensionBase m_BasePlatform;
    private string m_Name;
    private string m_SerialNumber;
    private string m_UserIdentifier;
    private PmFlexRayInterfaceVendor m_Vendor;
    private PmFlexRayControllers m_Controllers;
    private bool m_bUserIdentifierSupported;

    // for automation
    private STAInvoker m_STAInvoker = new STAInvoker();
    #endregion

    #region Public interface
    /// <summary>
    /// The PmFlexRayInterface object will be created by a PmFlexRayInterfaceVendor object.
    /// Each object is creating and maintaining automation access to given "Real" hardware.
    /// An object stores "real" access information
    /// - real world interfaces do not need additional parameters, the interface name and device type is sufficient to identify the interface
    /// </summary>
    /// 
    /// <param name="basePlatform">
    /// The object will get the platform, where this interface is being used.
    /// </param>
    /// <param name="CtrInfo">
    /// Information about the hardware
    /// </param>
    /// <param name="Vendor">
    /// Identifies the vendor
    /// </param>
    public PmFlexRayInterface(DeviceExtensionBase basePlatform, FlexRayCtrInfo CtrInfo, PmFlexRayInterfaceVendor Vendor)
    {
      // Each instance starts with exactly one controller taken from CtrInfo; further controllers
      // must be added through Controllers.
      m_BasePlatform     = basePlatform;
      m_Name             = CtrInfo.InterfaceName;
      m_SerialNumber     = CtrInfo.InterfaceSerialNumber;
      m_Vendor           = Vendor;
      // User identifiers start unsupported and empty, whatever CtrInfo says, until the setters are
      // used.
      m_bUserIdentifierSupported = false;
      m_UserIdentifier   = "";
      m_Controllers      = new PmFlexRayControllers(m_BasePlatform, m_Vendor);
      m_Controllers.Add(new PmFlexRayController(m_BasePlatform, CtrInfo.CtrIndex, this));
    }

    #region Public and private properties
    /// <summary>
    /// name of the interface
    /// </summary>
    public string Name
    {
      get 
      {
        return m_Name;
      }
    }

    /// <summary>
    /// serial number of the interface, empty string if not available
    /// </summary>
    public string SerialNumber
    {
      get
      {
        return m_SerialNumber;
      }
    }

    /// <summary>
    /// User-defined identifier of the interface, empty string if not available
    /// </summary>
    public string UserIdentifier
    {
      get
      {
        return m_UserIdentifier;
      }
      set
      {
        m_UserIdentifier = value;
      }
    }

    /// <summary>
    /// User-defined identifier of the interface supported
    /// </summary>
    public bool UserIdentifierSupported
    {
      get
      {
        return m_bUserIdentifierSupported;
      }
      set
      {
        m_bUserIdentifierSupported = value;
      }
    }

    /// <summary>
    /// gets vendor
    /// </summary>
    public IPmFlexRayInterfaceVendor Vendor
    {
      get
      {
        return m_Vendor;
      }
    }

    /// <summary>
    /// Controllers stored by the interface
    /// </summary>
    public IPmFlexRayControllers Controllers
    {
      get
      {
        return m_Controllers;
      }
    }

    /// <summary>
    /// Overrides the ToString() method
    /// </summary>
    public override string ToString()
    {
      // With no serial number only Name is shown, even when a user identifier is set, e.g. "IF1"
      // instead of "MyId (S/N: 123)".
      if ("" == this.SerialNumber)
      {
        return this.Name;
      }
      else
      {
        // The user identifier replaces Name only when it is both supported and non-empty, e.g.
        // "MyId (S/N: 123)".
        if (UserIdentifierSupported && this.UserIdentifier != "")
        {
          return string.Format("{0} (S/N: {1})", this.UserIdentifier, this.SerialNumber);
        }
        else
        {
          return string.Format("{0} (S/N: {1})", this.Name, this.SerialNumber);
        }
      }
    }
  
    /// <summary>
    /// Overrides the GetHashCode() method
    /// </summary>
    public override int GetHashCode()
    {
      // Equal instances, and a string equal to the serial number, share the serial number's hash.
      return m_SerialNumber == null ? 0 : m_SerialNumber.GetHashCode ();
    }

    /// <summary>
    /// Overrides the Equals() method
    /// </summary>
    public override bool Equals(object obj)
    {
      // Equals also accepts a plain string and matches it against the serial number alone.
      switch (System.Convert.GetTypeCode(obj))
      {
        case System.TypeCode.String:
          // A string equal to the serial number counts as equal; any other string falls back to
          // reference equality, which is false for a string.
          if (this.m_SerialNumber == (string) obj)
          {
              return true;
          }
          else
          {
              return base.Equals(obj);
          }
        case System.TypeCode.Object:
          if (typeof(PmFlexRayInterface) == obj.GetType())
          {
            PmFlexRayInterface objComp = (PmFlexRayInterface) obj;
            // Instances match on Name and SerialNumber; vendor and controllers are ignored.
            if (objComp.Name == this.Name && objComp.SerialNumber == this.SerialNumber)
            {
              return true;
            }
            else
            {
              return false;
            }
          }
          else 
          {
            return false;
          }
        default:
          return false;
      }
    }
    #endregion
    #endregion

    #region IPmFlexRayInterface Members
    // Name Property Implementation
    string IPmFlexRayInterface.Name
    {
      get
      {
        // Calls arriving off the UI thread are re-run there through the same explicit member,
        // which then takes the else branch.
        if (m_STAInvoker.InvokeRequired)
        {
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<String>(() => ((IPmFlexRayInterface)this).Name));
        }
        else
        {
          // Marks the access as automation-driven for its duration; the flag is reset on dispose,
          // even when the getter throws.
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            return this.Name;
          }
        }
      }
    }

    // get_SerialNumber Property Implementation
    string IPmFlexRayInterface.SerialNumber
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<String>(() => ((IPmFlexRayInterface)this).SerialNumber));
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            return this.SerialNumber;
          }
        }
      }
    }

    // Vendor Property Implementation
    IPmFlexRayInterfaceVendor IPmFlexRayInterface.Vendor
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IPmFlexRayInterfaceVendor>(() => ((IPmFlexRayInterface)this).Vendor));
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            return this.Vendor;
          }
        }
      }
    }

    // Controllers Property Implementation
    IPmFlexRayControllers IPmFlexRayInterface.Controllers
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IPmFlexRayControllers>(() => ((IPmFlexRayInterface)this).Controllers));
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            return this.Controllers;
          }
        }
      }
    }
    #endregion
  }
}
