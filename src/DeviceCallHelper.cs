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
                int error = devFR.GetPoolBufferInfoList(out result);
                ((COMUsingPlatform)m_BasePlatform).HandleStack(error);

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
                // change old to new pool buffer id
                int error = devFR.SetPoolBufferParameter(poolBufferInfo.FLX_SLOT_ID,
                    poolBufferInfo.OFFSET, (int)poolBufferInfo.CYCLE_REPETITION, (int)poolBufferInfo.FLX_CHANNEL,
                    poolBufferInfo.MAX_FLX_LEN_BUF_x, poolBufferInfo.FLX_BUF_ID,
                    poolBufferInfo.XCP_PACKET_TYPE,
                    (int)poolBufferInfo.PACKET_ASSIGNMENT_TYPE,
                    poolBufferInfo.NewFLX_BUF_ID);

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
                // Same argument order as SetPoolBufferParameter without the new ID; the buffer is
                // created under FLX_BUF_ID.
                int error = devFR.AddPoolBuffer(poolBufferInfo.FLX_SLOT_ID,
                    poolBufferInfo.OFFSET, (int)poolBufferInfo.CYCLE_REPETITION, (int)poolBufferInfo.FLX_CHANNEL,
                    poolBufferInfo.MAX_FLX_LEN_BUF_x, poolBufferInfo.FLX_BUF_ID,
                    poolBufferInfo.XCP_PACKET_TYPE,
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
                // remove pool buffer from stack
                int error = devFR.RemovePoolBuffer(poolBufferInfo.FLX_BUF_ID);

                ((COMUsingPlatform)m_BasePlatform).HandleStack(error);
            }
        }
        #endregion

        #region Controller selection and communication controller parameters

        // Device properties holding the controller selection.
        private const string DEV_PROP_VENDOR_NAME = "FlxVendorName";
        private const string DEV_PROP_INTERFACE_NAME = "FlxInterfaceName";
        private const string DEV_PROP_INTERFACE_SERIAL_NUMBER = "FlxInterfaceSerialNumber";
        private const string DEV_PROP_CONTROLLER_INDEX = "FlxControllerIndex";
        private const string DEV_PROP_AUTOMATIC_ASSIGNMENT = "FlxAutomaticAssignment";
        private const string DEV_PROP_OFFLINE_CONFIGURATION = "FlxOfflineConfiguration";

        /// <summary>
        /// Gets the vendors and the controllers of the FlexRay hardware the device finds.
        /// </summary>
        /// <param name="vendorNames">names of the vendors</param>
        /// <param name="controllers">one entry per controller</param>
        public void GetHwInfo(out List<string> vendorNames, out List<FlexRayCtrInfo> controllers)
        {
            vendorNames = new List<string>();
            controllers = new List<FlexRayCtrInfo>();
            IFlexRayPlatformBase devFR = m_BasePlatform.Device as IFlexRayPlatformBase;
            if (devFR != null)
            {
                object[] vendors;
                object[] rows;
                ((COMUsingPlatform)m_BasePlatform).HandleStack(devFR.GetHardwareInfo(out vendors, out rows));
                foreach (object vendor in vendors)
                {
                    vendorNames.Add((string)vendor);
                }
                // Each row holds vendor name, interface name, serial number and controller index.
                foreach (object[] row in rows)
                {
                    FlexRayCtrInfo ctrInfo = new FlexRayCtrInfo();
                    ctrInfo.VendorName = (string)row[0];
                    ctrInfo.InterfaceName = (string)row[1];
                    ctrInfo.InterfaceSerialNumber = (string)row[2];
                    ctrInfo.CtrIndex = (int)row[3];
                    ctrInfo.InterfaceUserID = "";
                    controllers.Add(ctrInfo);
                }
            }
        }

        /// <summary>
        /// Gets the parameter list of the communication controller.
        /// </summary>
        /// <param name="parameterList">name and value of each parameter</param>
        public void GetCCParameterList(out List<ParameterListEntry> parameterList)
        {
            parameterList = new List<ParameterListEntry>();
            IFlexRayPlatformBase devFR = m_BasePlatform.Device as IFlexRayPlatformBase;
            if (devFR != null)
            {
                object[] rows;
                ((COMUsingPlatform)m_BasePlatform).HandleStack(devFR.GetCCParameterList(out rows));
                foreach (object[] row in rows)
                {
                    ParameterListEntry entry = new ParameterListEntry();
                    entry.Name = (string)row[0];
                    entry.Value = (string)row[1];
                    parameterList.Add(entry);
                }
            }
        }

        /// <summary>
        /// Sets a parameter of the communication controller.
        /// </summary>
        /// <param name="name">full name of the parameter</param>
        /// <param name="value">new value</param>
        public void SetCCParameter(string name, string value)
        {
            IFlexRayPlatformBase devFR = m_BasePlatform.Device as IFlexRayPlatformBase;
            if (devFR != null)
            {
                ((COMUsingPlatform)m_BasePlatform).HandleStack(devFR.SetCCParameter(name, value));
            }
        }

        /// <summary>
        /// Gets the controller stored as selected in the device.
        /// </summary>
        public FlexRayCtrInfo GetSelectedDeviceControllerProperties()
        {
            FlexRayCtrInfo ctrInfo = new FlexRayCtrInfo();
            ctrInfo.VendorName = (string)ReadDeviceProperty(DEV_PROP_VENDOR_NAME);
            ctrInfo.InterfaceName = (string)ReadDeviceProperty(DEV_PROP_INTERFACE_NAME);
            ctrInfo.InterfaceSerialNumber = (string)ReadDeviceProperty(DEV_PROP_INTERFACE_SERIAL_NUMBER);
            ctrInfo.CtrIndex = (int)ReadDeviceProperty(DEV_PROP_CONTROLLER_INDEX);
            ctrInfo.InterfaceUserID = "";
            return ctrInfo;
        }

        /// <summary>
        /// Stores the controller as selected in the device.
        /// </summary>
        public void SetSelectedDeviceControllerProperties(FlexRayCtrInfo ctrInfo)
        {
            WriteDeviceProperty(DEV_PROP_VENDOR_NAME, ctrInfo.VendorName);
            WriteDeviceProperty(DEV_PROP_INTERFACE_NAME, ctrInfo.InterfaceName);
            WriteDeviceProperty(DEV_PROP_INTERFACE_SERIAL_NUMBER, ctrInfo.InterfaceSerialNumber);
            WriteDeviceProperty(DEV_PROP_CONTROLLER_INDEX, ctrInfo.CtrIndex);
        }

        /// <summary>
        /// Gets the vendor name stored with the selection.
        /// </summary>
        public string GetVendorNameProperty()
        {
            return (string)ReadDeviceProperty(DEV_PROP_VENDOR_NAME);
        }

        public bool IsAutomaticAssignmentActive()
        {
            return (int)ReadDeviceProperty(DEV_PROP_AUTOMATIC_ASSIGNMENT) == 1;
        }

        public void SetAutomaticAssignmentProperty(bool value)
        {
            WriteDeviceProperty(DEV_PROP_AUTOMATIC_ASSIGNMENT, value ? 1 : 0);
        }

        public bool IsOfflineConfiguration()
        {
            return (int)ReadDeviceProperty(DEV_PROP_OFFLINE_CONFIGURATION) == 1;
        }

        public void SetOfflineConfigurationProperty(bool value)
        {
            WriteDeviceProperty(DEV_PROP_OFFLINE_CONFIGURATION, value ? 1 : 0);
        }

        private object ReadDeviceProperty(string name)
        {
            object value;
            if (!m_BasePlatform.GetDevicePropertyValue(name, out value))
            {
                throw new System.Runtime.InteropServices.COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_READ_ERROR);
            }
            return value;
        }

        private void WriteDeviceProperty(string name, object value)
        {
            if (!m_BasePlatform.SetDevicePropertyValue(name, value))
            {
                throw new System.Runtime.InteropServices.COMException(torneTec.PlatformObjects.Common.Resources.CommonResources.IDS_EXCEPT_PROP_WRITE_ERROR);
            }
        }

        #endregion
    }
}
