using System.Collections.Generic;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.FlexRay;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// Helper class to communicate with the *.dll library.
    /// </summary>
    public class DeviceCallHelper : DeviceCallHelperBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DeviceCallHelper class for a specific platform.
        /// </summary>
        /// <param name="basePlatform">Link to the platform.</param>
        public DeviceCallHelper(DeviceExtensionBase basePlatform)
            : base(basePlatform)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the pool buffer information.
        /// </summary>
        /// <param name="poolBuffers">result list</param>
        public void GetPoolBufferInfo(out List<FlexRayPoolBufferInfo> poolBuffers)
        {           
            // The list is created before the device check so the out parameter is always assigned,
            // even when the device is not a FlexRay platform.
            poolBuffers = new List<FlexRayPoolBufferInfo>();
            IFlexRayPlatformBase devFR = m_BasePlatform.Device as IFlexRayPlatformBase;
            if (devFR != null)
            {
                // get pool buffer list
                //------------------------------
                object[] result;
                int error = 0;
                // A nonzero error is not passed to HandleStack here; the method then simply
                // returns an empty list, so callers cannot tell a failure from a device with no
                // pool buffers.
                error = devFR.GetPoolBufferInfoList(out result);

                if (error == 0 && result != null)
                {
                    // Each row is an object[] of eight boxed values in fixed order: buffer ID, XCP
                    // packet type, slot ID, offset, cycle repetition, channel, maximum length,
                    // packet assignment type. A row with fewer than eight entries throws
                    // IndexOutOfRangeException, and a boxed value of a type other than int throws
                    // InvalidCastException on unboxing.
                    foreach (object[] poolBufferInfo in result)
                    {
                        FlexRayPoolBufferInfo poolBuffer = new FlexRayPoolBufferInfo();
                        poolBuffer.FLX_BUF_ID = (int)poolBufferInfo[0];
                        poolBuffer.XCP_PACKET_TYPE = (int)poolBufferInfo[1];
                        poolBuffer.FLX_SLOT_ID = (int)poolBufferInfo[2];
                        poolBuffer.OFFSET = (int)poolBufferInfo[3];
                        poolBuffer.CYCLE_REPETITION = (FlexRayCycleRepetitionCount)poolBufferInfo[4];
                        poolBuffer.FLX_CHANNEL = (FlexRayChannel)poolBufferInfo[5];
                        poolBuffer.MAX_FLX_LEN_BUF_x = (int)poolBufferInfo[6];
                        poolBuffer.PACKET_ASSIGNMENT_TYPE = (FlexRayPacketAssignmentType)poolBufferInfo[7];
                        poolBuffers.Add(poolBuffer);
                    }
                }
            }
        }
        /// <summary>
        /// Sets the pool buffer information.
        /// </summary>
        /// <param name="poolBufferInfo">pool buffer information structure</param>
        public void SetPoolBufferInfo(FlexRayPoolBufferInfo poolBufferInfo)
        {
            // When the device is not a FlexRay platform the call does nothing and reports no
            // error.
            IFlexRayPlatformBase devFR = m_BasePlatform.Device as IFlexRayPlatformBase;
            if (devFR != null)
            {
                //-----------------------------------
                // set pool buffer info
                //-----------------------------------
                int error = 0;
                int channel = (int)poolBufferInfo.FLX_CHANNEL;
                // change old to new pool buffer id
                error = devFR.SetPoolBufferParameter((int)poolBufferInfo.FLX_SLOT_ID,
                    (int)poolBufferInfo.OFFSET, (int)poolBufferInfo.CYCLE_REPETITION, channel,
                    (int)poolBufferInfo.MAX_FLX_LEN_BUF_x, (int)poolBufferInfo.FLX_BUF_ID,
                    (int)poolBufferInfo.XCP_PACKET_TYPE,
                    (int)poolBufferInfo.PACKET_ASSIGNMENT_TYPE,
                    (int)poolBufferInfo.NewFLX_BUF_ID);

                ((COMUsingPlatform)m_BasePlatform).HandleStack(error);
            }
        }
        /// <summary>
        /// Adds a pool buffer.
        /// </summary>
        /// <param name="poolBufferInfo">pool buffer information structure</param>
        public void AddPoolBuffer(FlexRayPoolBufferInfo poolBufferInfo)
        {
            IFlexRayPlatformBase devFR = m_BasePlatform.Device as IFlexRayPlatformBase;
            if (devFR != null)
            {
                //-----------------------------------
                // add pool buffer to stack
                //-----------------------------------
                int error = 0;
                int channel = (int)poolBufferInfo.FLX_CHANNEL;
                // Same argument order as SetPoolBufferParameter without the new ID; the buffer is
                // created under FLX_BUF_ID.
                error = devFR.AddPoolBuffer((int)poolBufferInfo.FLX_SLOT_ID,
                    (int)poolBufferInfo.OFFSET, (int)poolBufferInfo.CYCLE_REPETITION, channel,
                    (int)poolBufferInfo.MAX_FLX_LEN_BUF_x, (int)poolBufferInfo.FLX_BUF_ID,
                    (int)poolBufferInfo.XCP_PACKET_TYPE,
                    (int)poolBufferInfo.PACKET_ASSIGNMENT_TYPE);
                
                ((COMUsingPlatform)m_BasePlatform).HandleStack(error);
            }
        }

        /// <summary>
        /// Removes the pool buffer.
        /// </summary>
        /// <param name="poolBufferInfo">pool buffer information structure</param>
        public void RemovePoolBuffer(FlexRayPoolBufferInfo poolBufferInfo)
        {
            IFlexRayPlatformBase devFR = m_BasePlatform.Device as IFlexRayPlatformBase;
            if (devFR != null)
            {
                //-----------------------------------
                // remove pool buffer
                //-----------------------------------
                int error = 0;
                // remove pool buffer from stack
                error = devFR.RemovePoolBuffer(poolBufferInfo.FLX_BUF_ID);

                ((COMUsingPlatform)m_BasePlatform).HandleStack(error);
            }
        }
        #endregion
    }
}
