using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using System;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.InterfaceSelection
{
  /// <summary>
  /// A vendor of FlexRay hardware with the interfaces found for it; created by
  /// PmFlexRayInterfaceSelection for each vendor name the device reports.
  /// </summary>
  [ComDefaultInterface(typeof(IPmFlexRayInterfaceVendor))]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
  public class PmFlexRayInterfaceVendor : IPmFlexRayInterfaceVendor
  {
    #region Private members
    private string m_Name;
    private PmFlexRayInterfaces m_Interfaces;

    // for automation
    private STAInvoker m_STAInvoker = new STAInvoker();
    #endregion

    #region Public interface
    /// <summary>
    /// Creates a vendor without interfaces.
    /// </summary>
    public PmFlexRayInterfaceVendor(DeviceExtensionBase basePlatform, string vendorName)
    {
      m_Name = vendorName;
      m_Interfaces = new PmFlexRayInterfaces();
    }

    /// <summary>
    /// name of the vendor
    /// </summary>
    public string Name
    {
      get
      {
        return m_Name;
      }
    }

    /// <summary>
    /// The offline configuration of this vendor: the configuration used without its hardware.
    /// </summary>
    public object OfflineConfiguration
    {
      get
      {
        return m_Name + ", " + InterfaceSelectionResource.FlexRayInterfaceSelectionControl_OfflineConfigurationNodeText;
      }
    }

    /// <summary>
    /// Interfaces of this vendor
    /// </summary>
    public PmFlexRayInterfaces AvailableInterfaces
    {
      get
      {
        return m_Interfaces;
      }
    }

    /// <summary>
    /// Overrides the ToString() method
    /// </summary>
    public override string ToString()
    {
      return m_Name;
    }
    #endregion

    #region IPmFlexRayInterfaceVendor Members
    string IPmFlexRayInterfaceVendor.Name
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<String>(() => ((IPmFlexRayInterfaceVendor)this).Name));
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            return this.Name;
          }
        }
      }
    }

    object IPmFlexRayInterfaceVendor.OfflineConfiguration
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<Object>(() => ((IPmFlexRayInterfaceVendor)this).OfflineConfiguration));
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            return this.OfflineConfiguration;
          }
        }
      }
    }
    #endregion
  }
}
