using System;
using System.IO;
using torneTec.Devices.XcpOnFlexRay;
using torneTec.PlatformObjects;
using Xunit;

namespace XcpOnFlexRay.Tests
{
    /// <summary>
    /// A copy of the shipped device data that the device stand-in of platforms created meanwhile
    /// reads, so a test can change the hardware present.
    /// </summary>
    internal sealed class DeviceDataFile : IDisposable
    {
        private readonly string m_Path = Path.GetTempFileName();

        public DeviceDataFile()
        {
            string folder = Path.GetDirectoryName(new Uri(typeof(DeviceDataFile).Assembly.CodeBase).LocalPath);
            File.Copy(Path.Combine(folder, "DeviceData.txt"), m_Path, true);
            Environment.SetEnvironmentVariable(XcpOnFlexRayDevice.DataFileVariable, m_Path);
        }

        public void Replace(string oldText, string newText)
        {
            string text = File.ReadAllText(m_Path);
            Assert.Contains(oldText, text);
            File.WriteAllText(m_Path, text.Replace(oldText, newText));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(XcpOnFlexRayDevice.DataFileVariable, null);
            File.Delete(m_Path);
        }
    }

    internal static class DeviceValues
    {
        /// <summary>The value the platform's device holds under the name.</summary>
        public static object DeviceValue(this DeviceExtensionBase platform, string name)
        {
            object value;
            Assert.True(platform.GetDevicePropertyValue(name, out value));
            return value;
        }
    }
}
