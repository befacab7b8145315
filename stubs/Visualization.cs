// Stand-in for the host's property-grid attributes.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace torneTec.Visualization
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpID)
        {
            HelpID = helpID;
        }

        public int HelpID { get; private set; }
    }

    public static class PropertyGrid
    {
        private static string GetText(string key, string resourceBaseName, string assemblyName)
        {
            return new ResourceManager(resourceBaseName, Assembly.Load(assemblyName)).GetString(key);
        }

        /// <summary>
        /// Binds the entry to the state of another property: it can be edited while that
        /// property holds the value.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public sealed class DependencyInvokeBindingAttribute : Attribute
        {
            public DependencyInvokeBindingAttribute(string property, object value)
            {
                Property = property;
                Value = value;
            }

            public string Property { get; private set; }
            public object Value { get; private set; }
        }

        public sealed class LocalizableCategoryAttribute : CategoryAttribute
        {
            public LocalizableCategoryAttribute(string key, string resourceBaseName, string assemblyName, int sortOrder)
                : base(GetText(key, resourceBaseName, assemblyName))
            {
                SortOrder = sortOrder;
            }

            public int SortOrder { get; private set; }
        }

        public sealed class LocalizableDisplayNameAttribute : DisplayNameAttribute
        {
            public LocalizableDisplayNameAttribute(string key, string resourceBaseName, string assemblyName)
                : base(GetText(key, resourceBaseName, assemblyName))
            {
            }
        }

        public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
        {
            public LocalizableDescriptionAttribute(string key, string resourceBaseName, string assemblyName)
                : base(GetText(key, resourceBaseName, assemblyName))
            {
            }
        }
    }
}
