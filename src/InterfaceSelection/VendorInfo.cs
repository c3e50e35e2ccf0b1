using System;
using torneTec.PlatformObjects.InterfaceSelection;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.InterfaceSelection
{
  /// <summary>
  /// Describes a vendor
  /// </summary>
  public struct VendorInfo
  {
    /// <summary>
    /// Name of the vendor
    /// </summary>
    public string Name;
    /// <summary>
    /// Index of the board
    /// </summary>
    public int Index;
  }
}
