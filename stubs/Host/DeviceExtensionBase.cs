// Stand-in for the host's platform base classes (DeviceExtensionBase, and DeviceCallHelperBase and
// COMUsingPlatform of torneTec.PlatformManagement.PlatformObjects): the connection state, the
// automation flag, the device found by the platform's device GUID and its property store, and help.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using DEVICELib;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects
{
    public abstract class DeviceExtensionBase
    {
        private object m_Device;
        private bool m_DeviceSearched;

        /// <summary>Raised when a platform asks the host to show a help topic.</summary>
        public static event Action<DeviceExtensionBase, int> HelpRequested;

        [Browsable(false)]
        public ConnectionState ConnectionState { get; protected set; }

        /// <summary>True while an AutomationFlag(true) lives on the calling thread.</summary>
        [Browsable(false)]
        public bool IsAutomated
        {
            get { return AutomationFlag.IsSet; }
        }

        /// <summary>The device named by GetDeviceGuid(), or null when none is installed.</summary>
        [Browsable(false)]
        public object Device
        {
            get
            {
                if (!m_DeviceSearched)
                {
                    m_DeviceSearched = true;
                    m_Device = DeviceRegistry.Create(GetDeviceGuid());
                    IDevice device = m_Device as IDevice;
                    if (device != null)
                    {
                        device.PropertyValueChanged += name => OnSingleDevicePropertyChanged(name);
                    }
                }
                return m_Device;
            }
        }

        /// <summary>The host's submodule number of this platform.</summary>
        [Browsable(false)]
        public int SubModuleNumber
        {
            get { return GetSubModuleNumber(); }
        }

        [Browsable(false)]
        public abstract PlatformType ProvidedPlatformType { get; }

        public void CheckDeviceStateDisconnected()
        {
            if (ConnectionState != ConnectionState.Disconnected)
            {
                throw new InvalidOperationException("The platform must be disconnected for this change.");
            }
        }

        public bool GetDevicePropertyValue(string name, out object value)
        {
            value = null;
            IDevice device = Device as IDevice;
            return device != null && device.GetPropertyValue(name, out value);
        }

        public bool SetDevicePropertyValue(string name, object value)
        {
            IDevice device = Device as IDevice;
            return device != null && device.SetPropertyValue(name, value);
        }

        public void DisplayHelpMessage(string helpFile, int helpId, IntPtr hwnd)
        {
            Action<DeviceExtensionBase, int> handler = HelpRequested;
            if (handler != null)
            {
                handler(this, helpId);
            }
        }

        /// <summary>Called by the host after the device changed one of its properties.</summary>
        public virtual int OnSingleDevicePropertyChanged(string propertyName)
        {
            return 0;
        }

        protected abstract Guid GetDeviceGuid();

        protected abstract int GetSubModuleNumber();
    }

    /// <summary>
    /// Finds the installed device whose class carries the given GUID, among the loaded assemblies
    /// and the assemblies beside the host library, as the host finds a registered device.
    /// </summary>
    internal static class DeviceRegistry
    {
        private static readonly Dictionary<Guid, Type> s_DeviceTypes = new Dictionary<Guid, Type>();

        public static object Create(Guid deviceGuid)
        {
            Type deviceType;
            lock (s_DeviceTypes)
            {
                if (!s_DeviceTypes.TryGetValue(deviceGuid, out deviceType))
                {
                    deviceType = Find(deviceGuid);
                    s_DeviceTypes[deviceGuid] = deviceType;
                }
            }
            return deviceType == null ? null : Activator.CreateInstance(deviceType);
        }

        private static Type Find(Guid deviceGuid)
        {
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            string folder = Path.GetDirectoryName(new Uri(typeof(DeviceRegistry).Assembly.CodeBase).LocalPath);
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                try
                {
                    assemblies.Add(Assembly.LoadFrom(file));
                }
                catch (Exception e) when (e is IOException || e is BadImageFormatException)
                {
                }
            }
            foreach (Assembly assembly in assemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetExportedTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    GuidAttribute guid = (GuidAttribute)Attribute.GetCustomAttribute(type, typeof(GuidAttribute));
                    if (guid != null && type.IsClass && !type.IsAbstract && new Guid(guid.Value) == deviceGuid)
                    {
                        return type;
                    }
                }
            }
            return null;
        }
    }
}

namespace torneTec.PlatformManagement.PlatformObjects
{
    using torneTec.PlatformObjects;

    public class DeviceCallHelperBase
    {
        protected DeviceExtensionBase m_BasePlatform;

        protected DeviceCallHelperBase(DeviceExtensionBase basePlatform)
        {
            m_BasePlatform = basePlatform;
        }
    }

    public abstract class COMUsingPlatform : DeviceExtensionBase
    {
        /// <summary>Throws when a device call returned an error.</summary>
        public void HandleStack(int error)
        {
            if (error != 0)
            {
                throw new COMException("The device reported error " + error + ".", error);
            }
        }

        /// <summary>Throws when a device property could not be read or written.</summary>
        public void EvalBool(bool status)
        {
            if (!status)
            {
                throw new COMException("The device property could not be accessed.");
            }
        }
    }
}
