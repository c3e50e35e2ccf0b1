// Stand-in for the host's property grid library (torneTec.Visualization and
// torneTec.Visualization.PropertyGrid): the grid attributes and list interfaces that the device
// extension's settings carry. The localizable attributes look their texts up in the named
// resources of the named assembly, so the standard PropertyGrid shows them; the others only hold
// their values for the host's grid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace torneTec.Visualization
{
    public class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpId)
        {
            HelpId = helpId;
        }

        public int HelpId { get; private set; }
    }
}

namespace torneTec.Visualization.PropertyGrid
{
    /// <summary>Reads a text from the resources named by a localizable attribute.</summary>
    internal static class LocalizedText
    {
        private static readonly Dictionary<string, ResourceManager> s_Managers = new Dictionary<string, ResourceManager>();

        public static string Get(string resourceId, string resourceBaseName, string assemblyName)
        {
            ResourceManager manager;
            lock (s_Managers)
            {
                string key = assemblyName + "|" + resourceBaseName;
                if (!s_Managers.TryGetValue(key, out manager))
                {
                    Assembly assembly = FindAssembly(assemblyName);
                    manager = assembly == null ? null : new ResourceManager(resourceBaseName, assembly);
                    s_Managers[key] = manager;
                }
            }
            string text = null;
            if (manager != null)
            {
                try
                {
                    text = manager.GetString(resourceId);
                }
                catch (MissingManifestResourceException)
                {
                }
            }
            return text ?? resourceId;
        }

        private static Assembly FindAssembly(string assemblyName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GetName().Name == assemblyName)
                {
                    return assembly;
                }
            }
            try
            {
                return Assembly.Load(assemblyName);
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
    public class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string m_ResourceId;
        private readonly string m_ResourceBaseName;
        private readonly string m_AssemblyName;

        public LocalizableDisplayNameAttribute(string resourceId, string resourceBaseName, string assemblyName)
        {
            m_ResourceId = resourceId;
            m_ResourceBaseName = resourceBaseName;
            m_AssemblyName = assemblyName;
        }

        public override string DisplayName
        {
            get { return LocalizedText.Get(m_ResourceId, m_ResourceBaseName, m_AssemblyName); }
        }
    }

    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string m_ResourceId;
        private readonly string m_ResourceBaseName;
        private readonly string m_AssemblyName;

        public LocalizableDescriptionAttribute(string resourceId, string resourceBaseName, string assemblyName)
        {
            m_ResourceId = resourceId;
            m_ResourceBaseName = resourceBaseName;
            m_AssemblyName = assemblyName;
        }

        public override string Description
        {
            get { return LocalizedText.Get(m_ResourceId, m_ResourceBaseName, m_AssemblyName); }
        }
    }

    public class LocalizableCategoryAttribute : CategoryAttribute
    {
        private readonly string m_ResourceBaseName;
        private readonly string m_AssemblyName;

        public LocalizableCategoryAttribute(string resourceId, string resourceBaseName, string assemblyName, int sortOrder)
            : base(resourceId)
        {
            m_ResourceBaseName = resourceBaseName;
            m_AssemblyName = assemblyName;
            SortOrder = sortOrder;
        }

        public int SortOrder { get; private set; }

        protected override string GetLocalizedString(string value)
        {
            return LocalizedText.Get(value, m_ResourceBaseName, m_AssemblyName);
        }
    }

    public class DependencyInvokeBindingAttribute : Attribute
    {
        public DependencyInvokeBindingAttribute(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; private set; }
        public object Value { get; private set; }
    }

    public class SortOrderAttribute : Attribute
    {
        public SortOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; private set; }
    }

    public enum DisplayFormat
    {
        Decimal = 0,
        Hex = 1,
        DECIMAL_FORMAT = Decimal
    }

    public class DisplayFormatAttribute : Attribute
    {
        public DisplayFormatAttribute(DisplayFormat format)
        {
            Format = format;
        }

        public DisplayFormat Format { get; private set; }
    }

    public class UnitAttribute : Attribute
    {
        public UnitAttribute(string unit)
        {
            Unit = unit;
        }

        public string Unit { get; private set; }
    }

    public interface IPropertyGridBaseList { }

    public interface INotifyListChanged { }

    public interface IProvideAdd
    {
        void Add();
    }

    public interface IProvideRemove
    {
        void Remove(int index);
    }
}
