using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZalroRix.Shared.Core.Extensions
{
    /// <summary>
    /// The enums of this assembly carry the other spellings the callers use as alias members of the same
    /// value, and ToString may return any of the names of a value. DeclaredName returns the first one
    /// declared (the enum's own member), for names that are written to files or shown.
    /// </summary>
    public static class EnumAliasExtensions
    {
        private static readonly Dictionary<Type, Dictionary<object, string>> Names = new Dictionary<Type, Dictionary<object, string>>();

        public static string DeclaredName(this Enum value)
        {
            Type type = value.GetType();
            Dictionary<object, string> names;
            lock (Names)
            {
                if (!Names.TryGetValue(type, out names))
                {
                    names = new Dictionary<object, string>();
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        object fieldValue = field.GetValue(null);
                        if (!names.ContainsKey(fieldValue))
                            names.Add(fieldValue, field.Name);
                    }
                    Names.Add(type, names);
                }
            }
            string name;
            return names.TryGetValue(value, out name) ? name : value.ToString();
        }
    }
}
