/*
 * Converts a loosely typed value to int and forces it into a valid set: a closed range, a power of
 * two, or an even number. If the platform reports IsAutomated, each check rejects a bad value with
 * ArgumentException. Otherwise it quietly corrects the value and returns it, so automation callers
 * see errors while interactive callers get an adjusted value.
 */
using System;
using torneTec.PlatformObjects.InterfaceSelection;

namespace torneTec.PlatformObjects.FlexRay
{
  internal static class FlexRayRangeCheckHelper
  {
    public static Int32 DoIntRangeCheck(object currentValue, int lowerLimit, int upperLimit, DeviceExtensionBase basePlatform)
    {
      int newIntValue = 0;
      try
      {
        // Only InvalidCastException is turned into ArgumentException here. A FormatException or
        // OverflowException from Convert.ChangeType passes through unchanged.
        newIntValue = (int) System.Convert.ChangeType(currentValue, typeof(int));
      }
      catch (System.InvalidCastException)
      {
        throw new System.ArgumentException();
      }
      // Example for limits 1..64: an input of 100 returns 64 and an input of 0 returns 1 when not
      // automated. An input of 32 returns unchanged.
      if (lowerLimit > newIntValue)
      {
        if (basePlatform.IsAutomated)
        {
          throw new System.ArgumentException();
        }
        newIntValue = lowerLimit;
      }
      else if (upperLimit < newIntValue)
      {
        if (basePlatform.IsAutomated)
        {
          throw new System.ArgumentException();
        }
        newIntValue = upperLimit;
      }
      return newIntValue;
    }
        
    public static Int32 DoPow2RangeCheck(object currentValue, DeviceExtensionBase basePlatform)
    {
      int newIntValue = 0;
      try
      {
        newIntValue = (int) System.Convert.ChangeType(currentValue, typeof(int));
      }
      catch (System.InvalidCastException)
      {
        throw new System.ArgumentException();
      }
      int binVal = 1;
      if (newIntValue < 1)
      {
        if (basePlatform.IsAutomated)
        {
          throw new System.ArgumentException();
        }
        newIntValue = binVal;
      }
      else
      {
        // Rounds up to the next power of two. An input of 5 is compared with 1, 2 and 4, stops at
        // 8 and returns 8. An input above 2^30 leaves the loop without a match and is returned
        // unchanged.
        for (int i = 1; i<32; i++)
        {
          if (newIntValue == binVal) 
          {
            break;
          } 
          else if (newIntValue < binVal)
          {
            if (basePlatform.IsAutomated)
            {
              throw new System.ArgumentException();
            }
            newIntValue = binVal;
            break;
          }
          binVal = binVal * 2;
        }
      }
      return newIntValue;
    }
    
    public static Int32 DoModulo2RangeCheck(object currentValue, int OldValue, DeviceExtensionBase basePlatform)
    {
      int newIntValue = 0;
      try
      {
        newIntValue = (int) System.Convert.ChangeType(currentValue, typeof(int));
      }
      catch (System.InvalidCastException)
      {
        throw new System.ArgumentException();
      }
      // Moves an odd value one step further in the direction of the change. Old 4 with new 5 gives
      // 6, old 6 with new 5 gives 4, and old 5 with new 5 also gives 4.
      if (newIntValue % 2 != 0)
      {
        if (basePlatform.IsAutomated)
        {
          throw new System.ArgumentException();
        }
        else if (OldValue < newIntValue)
        {
          newIntValue++;
        }
        else
        {
          newIntValue--;
        }
      }
      return newIntValue;
    }
  }
}
