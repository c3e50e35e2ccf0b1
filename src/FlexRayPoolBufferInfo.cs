/*
 * Describes one FlexRay pool buffer as a struct with sequential layout, holding a buffer ID, slot,
 * offset, channel, cycle repetition, length and packet assignment. Equality and hashing both fall
 * back to the default field-by-field value-type behaviour, so two instances compare equal exactly
 * when all their fields match.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.FlexRay;

namespace torneTec.PlatformObjects
{
    #region FlexRayPoolBufferInfo
    [StructLayout(LayoutKind.Sequential)]
    public struct FlexRayPoolBufferInfo
    {
        public int FLX_BUF_ID;
        public int XCP_PACKET_TYPE;
        public int FLX_SLOT_ID;
        public int OFFSET;
        public FlexRayCycleRepetitionCount CYCLE_REPETITION;
        public FlexRayChannel FLX_CHANNEL;
        public int MAX_FLX_LEN_BUF_x;
        public FlexRayPacketAssignmentType PACKET_ASSIGNMENT_TYPE;
        public int NewFLX_BUF_ID;

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // For a null argument Convert.GetTypeCode returns TypeCode.Empty, so null falls
            // through to false and obj.GetType() is never called on it.
            TypeCode typeCode = Convert.GetTypeCode(obj);

            // Only another FlexRayPoolBufferInfo takes this branch; it is equal when every field
            // is, as the default value-type hash expects.
            if (typeCode == TypeCode.Object &&
                typeof(FlexRayPoolBufferInfo) == obj.GetType())
            {
                return base.Equals(obj);
            }

            return false;
        }
    }
    #endregion
}
