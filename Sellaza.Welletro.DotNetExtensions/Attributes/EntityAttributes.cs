using System;

namespace Sellaza.Welletro.DotNetExtensions.Attributes
{
    /// <summary>
    /// Marks a navigation property whose object belongs to the entity (stored and deleted with it).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IsOwnedAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks an enum property that is stored as its name instead of its number.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IsStringEnumAttribute : Attribute
    {
    }
}
