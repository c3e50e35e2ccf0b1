using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.FlexRaySettings
{
  /// <summary>
  /// The settings of the communication controller, one PmFlexRayCommunicationControllerProperty per
  /// parameter the device lists.
  /// </summary>
  [ComDefaultInterfaceAttribute(typeof(IPmFlexRayCommunicationControllerSettings))]
  [ClassInterfaceAttribute(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  public class PmFlexRayCommunicationControllerSettings : System.Collections.ArrayList, IPmFlexRayCommunicationControllerSettings, IPropertyGridBaseList
  {
    private DeviceExtensionBase m_BasePlatform;
    // The listed properties by their full parameter names
    private Dictionary<string, PmFlexRayCommunicationControllerProperty> m_PropertiesByName = new Dictionary<string, PmFlexRayCommunicationControllerProperty>();

    /// <summary>
    /// Creates an empty list; PmFlexRaySettings fills it from the device.
    /// </summary>
    public PmFlexRayCommunicationControllerSettings(DeviceExtensionBase basePlatform)
    {
      m_BasePlatform = basePlatform;
    }

    /// <summary>
    /// Makes the list hold exactly the given parameters: known ones take the new value, new ones are
    /// added and those no longer given are dropped.
    /// </summary>
    public void UpdateControllerSettings(List<ParameterListEntry> parameters)
    {
      Dictionary<string, PmFlexRayCommunicationControllerProperty> knownProperties = m_PropertiesByName;
      m_PropertiesByName = new Dictionary<string, PmFlexRayCommunicationControllerProperty>();
      Clear();
      foreach (ParameterListEntry parameter in parameters)
      {
        PmFlexRayCommunicationControllerProperty property;
        if (knownProperties.TryGetValue(parameter.Name, out property))
        {
          property.UpdateValue(parameter.Value);
        }
        else
        {
          property = new PmFlexRayCommunicationControllerProperty(this, parameter, m_BasePlatform);
        }
        m_PropertiesByName[parameter.Name] = property;
        Add(property);
      }
    }

    /// <summary>
    /// Tells whether a parameter of the given (shortened) name is listed.
    /// </summary>
    public bool Contains(string name)
    {
      foreach (PmFlexRayCommunicationControllerProperty property in this)
      {
        if (property.Name == name)
        {
          return true;
        }
      }
      return false;
    }
  }
}
