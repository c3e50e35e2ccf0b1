/*
 * Holds the FlexRay controllers of one interface as an ArrayList and exposes them to COM
 * automation. Each explicit IPmFlexRayControllers member first checks STAInvoker.InvokeRequired.
 * If it is set, the member re-calls itself through the invoker's Call. Otherwise it runs the
 * public implementation inside an AutomationFlag(true) scope that is disposed when the call
 * returns. The platform passed to the constructor decides whether a failed lookup by controller
 * index throws or returns null.
 */
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.InterfaceSelection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.InterfaceSelection
{
  [ComDefaultInterface(typeof(IPmFlexRayControllers))]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
  public class PmFlexRayControllers : System.Collections.ArrayList, IPmFlexRayControllers
  {
    #region Private members
    /// <summary>
    /// Read only for IsAutomated, after ItemByControllerIndex finds no match.
    /// </summary>
    private DeviceExtensionBase m_basePlatform;

    // for automation
    private STAInvoker m_STAInvoker = new STAInvoker();
    #endregion

    #region Public interface
    /// <summary>
    /// Creates an object that is stored by PmFlexRayInterface
    /// </summary>
    public PmFlexRayControllers(DeviceExtensionBase basePlatform, PmFlexRayInterfaceVendor m_Vendor)
    {
        m_basePlatform = basePlatform;
    }

    /// <summary>
    /// Removes an object directly from the list, checks if the correct type is given
    /// </summary>
    public override void Remove(object obj)
    {
      // Only an object whose exact type is PmFlexRayController is removed. Null (TypeCode.Empty),
      // strings, numbers, subclasses and any other type raise ArgumentException, rather than being
      // ignored as ArrayList.Remove would do.
      switch (System.Convert.GetTypeCode(obj))
      {
        case System.TypeCode.Object:
          if (typeof(PmFlexRayController) == obj.GetType())
          {
            base.Remove(obj);
          }
          else
          {
            throw new System.ArgumentException();
          }
          break;
        default:
          throw new System.ArgumentException();
      }
    }
    #endregion

    #region IPmFlexRayControllers Members
    #region Accessing
    public IPmFlexRayController Item(object Index)
    {
      try
      {
        // Index is a zero-based list position converted from whatever COM passes, such as a short
        // or a numeric string. A position outside the list raises the ArrayList's
        // ArgumentOutOfRangeException, not ArgumentException.
        int iConvIndex = (int) System.Convert.ChangeType(Index, typeof(int));
        return (IPmFlexRayController) this[iConvIndex];
      }
      catch (System.InvalidCastException)
      {
        throw new System.ArgumentException();
      }
    }

    public IPmFlexRayController ItemByControllerIndex(int Index)
    {
      int iConvIndex = 0;
      try
      {
        iConvIndex = (int) System.Convert.ChangeType(Index, typeof(int));
        // Matches on each controller's ControllerIndex, not on its list position. The first match
        // wins, so a later controller with the same index is never returned.
        foreach (IPmFlexRayController ctrl in this)
        {
          if (iConvIndex == ctrl.ControllerIndex)
          {
            return ctrl;
          }
        }
      }
      catch (System.InvalidCastException)
      {
        throw new System.ArgumentException();
      }
      // On a miss, an automated caller gets ArgumentException only for indices outside 1..99. Any
      // other miss returns null. For example, an automated lookup of 5 with no match returns null,
      // but a lookup of 0 throws.
      if (m_basePlatform.IsAutomated)
      {
        if (iConvIndex < 1 || iConvIndex > 99)
        {
          throw new System.ArgumentException();
        }
      }
      return null;
    }

    // The Item method implementation
    IPmFlexRayController IPmFlexRayControllers.Item(object Index)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        // Passes Index through the invoker to this same explicit member, and the invoker hands
        // back its result.
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IPmFlexRayController, Object> (index => ((IPmFlexRayControllers)this).Item(index)), Index);
      }
      else
      {
        // Disposing the flag at the end of the using block runs even when Item throws.
        using (AutomationFlag flag = new AutomationFlag(true))
        {
          return this.Item(Index);
        }
      }
    }

    // The ItemByControllerIndex method implementation
    IPmFlexRayController IPmFlexRayControllers.ItemByControllerIndex(int ControllerIndex)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IPmFlexRayController, int> (index => ((IPmFlexRayControllers)this).ItemByControllerIndex(index)), ControllerIndex);
      }
      else
      {
        using (AutomationFlag flag = new AutomationFlag(true))
        {
          return this.ItemByControllerIndex(ControllerIndex);
        }
      }
    }

    #endregion 
    #region Properties
    /// <summary>
    /// Get the amount of stored elements
    /// </summary>
    int IPmFlexRayControllers.Count
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<int> (() => ((IPmFlexRayControllers)this).Count));
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            // this.Count binds to ArrayList.Count, because the explicit interface member is
            // reachable only through an IPmFlexRayControllers reference, so this does not recurse.
            return this.Count;
          }
        }
      }
    }

    System.Collections.IEnumerator IPmFlexRayControllers.GetEnumerator()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<System.Collections.IEnumerator> (() => ((IPmFlexRayControllers)this).GetEnumerator()));
      }
      else
      {
        using (AutomationFlag flag = new AutomationFlag(true))
        {
          // Likewise binds to ArrayList.GetEnumerator, which enumerates the stored controllers in
          // list order.
          return this.GetEnumerator();
        }
      }
    }
    #endregion

    #endregion
  }
}
