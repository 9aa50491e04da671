using System;
using System.Collections;
using System.Reflection;
using System.Text;

namespace Sellaza.Welletro.DotNetExtensions
{
    public static class Objects
    {
        /// <summary>
        /// The public properties of obj, one "Name: value" line each; the items of a collection value follow
        /// on their own lines, indented by two blanks. Properties named in excludedProperties are left out.
        /// </summary>
        public static string DumpObject(object obj, StringList excludedProperties = null)
        {
            if (obj == null) return string.Empty;
            var text = new StringBuilder();
            foreach (var property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0) continue;
                if (excludedProperties != null && excludedProperties.Contains(property.Name)) continue;
                object value;
                try
                {
                    value = property.GetValue(obj, null);
                }
                catch (Exception ex)
                {
                    value = string.Format("*** Exception \"{0}\" getting the value ***", ex.Message);
                }
                if (value is IEnumerable && !(value is string))
                {
                    text.AppendLine(property.Name + ":");
                    foreach (var item in (IEnumerable)value)
                    {
                        text.AppendLine("  " + item);
                    }
                }
                else
                {
                    text.AppendLine(property.Name + ": " + value);
                }
            }
            return text.ToString().TrimEnd();
        }
    }

    public static class Assertions
    {
        /// <summary>
        /// Throws when obj is null.
        /// </summary>
        public static void CheckObject(string argumentName, object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(argumentName, string.Format("'null' not allowed for '{0}'", argumentName));
            }
        }
    }
}
