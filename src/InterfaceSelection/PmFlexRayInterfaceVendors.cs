using torneTec.PlatformManagement.Automation;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.InterfaceSelection
{
  /// <summary>
  /// COM-visible list of the vendors known by PmFlexRayInterfaceSelection.
  /// </summary>
  [ComDefaultInterface(typeof(IPmFlexRayInterfaceVendors))]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
  public class PmFlexRayInterfaceVendors : System.Collections.ArrayList, IPmFlexRayInterfaceVendors
  {
    /// <summary>
    /// Creates an empty list; PmFlexRayInterfaceSelection fills it.
    /// </summary>
    public PmFlexRayInterfaceVendors(DeviceExtensionBase basePlatform)
    {
    }

    /// <summary>
    /// Gets the vendor of the given name, null if there is none.
    /// </summary>
    public PmFlexRayInterfaceVendor ItemInternal(string vendorName)
    {
      foreach (PmFlexRayInterfaceVendor vendor in this)
      {
        if (vendor.Name == vendorName)
        {
          return vendor;
        }
      }
      return null;
    }
  }
}
