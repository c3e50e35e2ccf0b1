using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.InterfaceSelection
{
  /// <summary>
  /// List of the interfaces of a vendor.
  /// </summary>
  [ComVisible(true)]
  [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
  public class PmFlexRayInterfaces : System.Collections.ArrayList
  {
    /// <summary>
    /// Gets the interface with the given serial number, null if there is none.
    /// </summary>
    public PmFlexRayInterface Item(string serialNumber)
    {
      foreach (PmFlexRayInterface flexRayInterface in this)
      {
        // PmFlexRayInterface.Equals matches a string against the serial number.
        if (flexRayInterface.Equals(serialNumber))
        {
          return flexRayInterface;
        }
      }
      return null;
    }
  }
}
