/*
 * Holds the identity of one FlexRay controller on an interface: its index, the interface's name,
 * serial number, vendor and user ID, and whether user IDs are supported. Equality looks at only
 * part of these fields.
 */
namespace torneTec.PlatformObjects
{
  public struct FlexRayCtrInfo
  {
    public int CtrIndex; 
                            
    public string InterfaceName; 
    public string InterfaceSerialNumber; 
    public string VendorName; 
    public string InterfaceUserID; 
    public bool InterfaceSupportsUserID; 

    public override int GetHashCode()
    {
      return base.GetHashCode ();
    }

    public override bool Equals(object obj)
    {
      // Null gives TypeCode.Empty and fails here, and only a boxed FlexRayCtrInfo passes.
      // InterfaceUserID and InterfaceSupportsUserID do not take part in the comparison.
      if ((System.TypeCode.Object == System.Convert.GetTypeCode(obj)) &&
          (typeof(FlexRayCtrInfo) == obj.GetType()))
      {
        FlexRayCtrInfo compObj = (FlexRayCtrInfo) obj;
        if (this.InterfaceName == compObj.InterfaceName &&
            this.VendorName == compObj.VendorName &&
            this.CtrIndex == compObj.CtrIndex &&
            this.InterfaceSerialNumber == compObj.InterfaceSerialNumber)
        {
          return true;
        }
      }
      return false;
    }
  }
}
