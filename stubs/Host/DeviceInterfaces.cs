// Stand-in for the host's device type libraries (DEVICELib and
// torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP): the interfaces through which the
// host and the device extension talk to a device (driver). The device stand-in in stubs/Device
// implements them.
using System;

namespace DEVICELib
{
    public enum DeviceProperty
    {
        StartUnplugged
    }

    /// <summary>The device's property store, as the host's DeviceExtensionBase reaches it.</summary>
    public interface IDevice
    {
        bool GetPropertyValue(string name, out object value);
        bool SetPropertyValue(string name, object value);

        /// <summary>Raised with the property name after a property value changed.</summary>
        event Action<string> PropertyValueChanged;
    }
}

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP
{
    /// <summary>
    /// FlexRay part of a device. Every method returns 0 on success and a nonzero error otherwise.
    /// </summary>
    public interface IFlexRayPlatformBase
    {
        /// <summary>Rows of eight boxed ints: id, XCP packet type, slot, offset, cycle repetition, channel, length, packet assignment.</summary>
        int GetPoolBufferInfoList(out object[] result);

        int SetPoolBufferParameter(int slotId, int offset, int cycleRepetition, int channel, int maxLength, int bufferId, int xcpPacketType, int packetAssignmentType, int newBufferId);

        int AddPoolBuffer(int slotId, int offset, int cycleRepetition, int channel, int maxLength, int bufferId, int xcpPacketType, int packetAssignmentType);

        int RemovePoolBuffer(int bufferId);

        /// <summary>
        /// The FlexRay hardware found: the vendor names, and one row per controller of vendor name,
        /// interface name, interface serial number and boxed controller index.
        /// </summary>
        int GetHardwareInfo(out object[] vendorNames, out object[] controllers);

        /// <summary>Rows of parameter name and value of the communication controller.</summary>
        int GetCCParameterList(out object[] parameters);

        int SetCCParameter(string name, string value);
    }

    public interface IXcpPlatformBase
    {
        /// <summary>
        /// Throws when the value is refused; sets correctedValue when the device would store another
        /// value instead.
        /// </summary>
        void VerifyPropertyValue(int propertyId, object value, ref object correctedValue);
    }
}
