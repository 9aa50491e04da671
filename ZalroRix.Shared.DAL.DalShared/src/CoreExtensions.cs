using System;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// The GetSafe* helpers of Utilities in the extension form their callers use (value.GetSafeBool()).
    /// </summary>
    public static class NullableExtensions
    {
        public static bool GetSafeBool(this bool? value) => Utilities.GetSafeBool(value);

        public static decimal GetSafeDecimal(this decimal? value) => Utilities.GetSafeDecimal(value);

        public static int GetSafeInt(this int? value) => Utilities.GetSafeInt(value);

        public static Guid GetSafeGuid(this Guid? value) => Utilities.GetSafeGuid(value);

        public static DateTime GetSafeDateTime(this DateTime? value) => Utilities.GetSafeDateTime(value);

        public static string GetSafeString(this string value) => Utilities.GetSafeString(value);
    }

    /// <summary>
    /// One permission of a user or mandator in the permission lists (PropertyListBoxItem.m_oPermit).
    /// </summary>
    public class PermissionItem
    {
        public PermissionItem(ComponentPermission componentPermission, bool isPermitted)
        {
            ComponentPermission = componentPermission;
            IsPermitted = isPermitted;
        }

        public ComponentPermission ComponentPermission { get; set; }

        public bool IsPermitted { get; set; }

        /// <summary>The text a permission is shown with: its name.</summary>
        public static string GetTextFromPermissionEnum(ComponentPermission componentPermission)
        {
            return Enum.GetName(typeof(ComponentPermission), componentPermission) ?? componentPermission.ToString();
        }

        public override string ToString() => GetTextFromPermissionEnum(ComponentPermission);
    }

    /// <summary>
    /// An entry of the user/mandator/contract list boxes: the name shown, the id of the row and its permissions.
    /// </summary>
    public class PropertyListBoxItem
    {
        public Array m_oPermit;

        public PropertyListBoxItem(string name, int id)
        {
            Name = name;
            Id = id;
        }

        public string Name { get; set; }

        public int Id { get; set; }

        public override string ToString() => Name;
    }
}
