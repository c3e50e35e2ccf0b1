// Stand-in for the XCP on FlexRay device (the driver DLL behind the platform's Device). It keeps
// the device properties, the pool buffers and the communication controller parameters, starting from
// a plain text data file, and enumerates the FlexRay hardware from that file at each query, as a
// driver enumerates the hardware present. The host finds it by its GUID.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using DEVICELib;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.XCP;

namespace torneTec.Devices.XcpOnFlexRay
{
    [Guid("98D32F22-1803-464e-A40B-6AB9DD82867B")]
    [ComVisible(true)]
    public class XcpOnFlexRayDevice : IDevice, IFlexRayPlatformBase, IXcpPlatformBase
    {
        /// <summary>Environment variable naming another data file than the one beside this assembly.</summary>
        public const string DataFileVariable = "XCPONFLEXRAY_DEVICE_DATA";

        public const int ErrorBufferIdExists = 1;
        public const int ErrorUnknownBuffer = 2;
        public const int ErrorUnknownParameter = 3;

        /// <summary>Property id of the message buffer size in VerifyPropertyValue.</summary>
        private const int PropertyIdMessageBufferSize = 134217729;
        private const int MaxMessageBufferSize = 65536;

        private readonly string m_DataFile;
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        private readonly List<int[]> m_PoolBuffers = new List<int[]>();
        private readonly List<string[]> m_CCParameters = new List<string[]>();

        public event Action<string> PropertyValueChanged;

        public XcpOnFlexRayDevice()
        {
            m_DataFile = Environment.GetEnvironmentVariable(DataFileVariable);
            if (string.IsNullOrEmpty(m_DataFile))
            {
                m_DataFile = Path.Combine(Path.GetDirectoryName(new Uri(typeof(XcpOnFlexRayDevice).Assembly.CodeBase).LocalPath), "DeviceData.txt");
            }
            foreach (string line in Section("Properties"))
            {
                // <type> <name> = <value>
                int equals = line.IndexOf('=');
                string[] declaration = line.Substring(0, equals).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                string value = line.Substring(equals + 1).Trim();
                m_Properties[declaration[1]] = declaration[0] == "int" ? (object)int.Parse(value, CultureInfo.InvariantCulture) : value;
            }
            foreach (string line in Section("PoolBuffers"))
            {
                m_PoolBuffers.Add(Array.ConvertAll(Fields(line), int.Parse));
            }
            foreach (string line in Section("ControllerParameters"))
            {
                int equals = line.IndexOf('=');
                m_CCParameters.Add(new string[] { line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim() });
            }
        }

        #region IDevice

        public bool GetPropertyValue(string name, out object value)
        {
            return m_Properties.TryGetValue(name, out value);
        }

        public bool SetPropertyValue(string name, object value)
        {
            if (!m_Properties.ContainsKey(name))
            {
                return false;
            }
            m_Properties[name] = value;
            Action<string> handler = PropertyValueChanged;
            if (handler != null)
            {
                handler(name);
            }
            return true;
        }

        #endregion

        #region IFlexRayPlatformBase

        public int GetPoolBufferInfoList(out object[] result)
        {
            result = m_PoolBuffers.ConvertAll(row => (object)Array.ConvertAll(row, field => (object)field)).ToArray();
            return 0;
        }

        public int SetPoolBufferParameter(int slotId, int offset, int cycleRepetition, int channel, int maxLength, int bufferId, int xcpPacketType, int packetAssignmentType, int newBufferId)
        {
            int[] row = FindPoolBuffer(bufferId);
            if (row == null)
            {
                return ErrorUnknownBuffer;
            }
            if (newBufferId != bufferId && FindPoolBuffer(newBufferId) != null)
            {
                return ErrorBufferIdExists;
            }
            m_PoolBuffers[m_PoolBuffers.IndexOf(row)] = new int[] { newBufferId, xcpPacketType, slotId, offset, cycleRepetition, channel, maxLength, packetAssignmentType };
            return 0;
        }

        public int AddPoolBuffer(int slotId, int offset, int cycleRepetition, int channel, int maxLength, int bufferId, int xcpPacketType, int packetAssignmentType)
        {
            if (FindPoolBuffer(bufferId) != null)
            {
                return ErrorBufferIdExists;
            }
            m_PoolBuffers.Add(new int[] { bufferId, xcpPacketType, slotId, offset, cycleRepetition, channel, maxLength, packetAssignmentType });
            return 0;
        }

        public int RemovePoolBuffer(int bufferId)
        {
            return m_PoolBuffers.Remove(FindPoolBuffer(bufferId)) ? 0 : ErrorUnknownBuffer;
        }

        /// <summary>Reads the hardware present from the data file, as a driver enumerates it.</summary>
        public int GetHardwareInfo(out object[] vendorNames, out object[] controllers)
        {
            vendorNames = Section("Vendors").ToArray();
            List<object> rows = new List<object>();
            foreach (string line in Section("Hardware"))
            {
                // vendor | interface | serial number | controller index
                string[] fields = Fields(line);
                rows.Add(new object[] { fields[0], fields[1], fields[2], int.Parse(fields[3], CultureInfo.InvariantCulture) });
            }
            controllers = rows.ToArray();
            return 0;
        }

        public int GetCCParameterList(out object[] parameters)
        {
            parameters = m_CCParameters.ConvertAll(parameter => (object)new object[] { parameter[0], parameter[1] }).ToArray();
            return 0;
        }

        public int SetCCParameter(string name, string value)
        {
            string[] parameter = m_CCParameters.Find(candidate => candidate[0] == name);
            if (parameter == null)
            {
                return ErrorUnknownParameter;
            }
            parameter[1] = value;
            return 0;
        }

        #endregion

        #region IXcpPlatformBase

        /// <summary>
        /// The message buffer size must be a positive int; a size above the maximum is corrected to
        /// the maximum.
        /// </summary>
        public void VerifyPropertyValue(int propertyId, object value, ref object correctedValue)
        {
            if (propertyId == PropertyIdMessageBufferSize)
            {
                if (!(value is int) || (int)value <= 0)
                {
                    throw new ArgumentException("The message buffer size must be a positive number of bytes.");
                }
                if ((int)value > MaxMessageBufferSize)
                {
                    correctedValue = MaxMessageBufferSize;
                }
            }
        }

        #endregion

        private int[] FindPoolBuffer(int bufferId)
        {
            return m_PoolBuffers.Find(row => row[0] == bufferId);
        }

        private static string[] Fields(string line)
        {
            return Array.ConvertAll(line.Split('|'), field => field.Trim());
        }

        /// <summary>The lines of a [section] of the data file, without comments and empty lines.</summary>
        private List<string> Section(string name)
        {
            List<string> lines = new List<string>();
            bool inSection = false;
            foreach (string rawLine in File.ReadAllLines(m_DataFile))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("["))
                {
                    inSection = line == "[" + name + "]";
                }
                else if (inSection && line.Length > 0 && !line.StartsWith("#"))
                {
                    lines.Add(line);
                }
            }
            return lines;
        }
    }
}
