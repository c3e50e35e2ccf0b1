using torneTec.PlatformManagement.Automation;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.InterfaceSelection
{
  /// <summary>
  /// The selection PmFlexRayInterfaceSelection reports: either a controller or the offline
  /// configuration of a vendor, or nothing.
  /// </summary>
  [ComDefaultInterface(typeof(IPmFlexRaySelectedController))]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  public class PmFlexRaySelectedController : IPmFlexRaySelectedController
  {
    private PmFlexRayController m_Controller;
    private object m_OfflineConfiguration;

    /// <summary>
    /// Creates an empty selection.
    /// </summary>
    public PmFlexRaySelectedController(DeviceExtensionBase basePlatform)
    {
    }

    /// <summary>
    /// The selected controller; setting it leaves no offline configuration selected.
    /// </summary>
    public PmFlexRayController Controller
    {
      get
      {
        return m_Controller;
      }
      set
      {
        m_Controller = value;
        m_OfflineConfiguration = null;
      }
    }

    /// <summary>
    /// The selected offline configuration; setting it leaves no controller selected.
    /// </summary>
    public object OfflineConfiguration
    {
      get
      {
        return m_OfflineConfiguration;
      }
      set
      {
        m_OfflineConfiguration = value;
        m_Controller = null;
      }
    }

    /// <summary>
    /// Describes the selected controller or offline configuration.
    /// </summary>
    public override string ToString()
    {
      if (m_Controller != null)
      {
        return m_Controller.ToString();
      }
      if (m_OfflineConfiguration != null)
      {
        return m_OfflineConfiguration.ToString();
      }
      return torneTec.PlatformObjects.Properties.Resources.IDS_EXCEPTION_NO_CONTROLLER_SELECTED;
    }
  }
}
