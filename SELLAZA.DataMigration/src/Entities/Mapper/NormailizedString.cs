using System;

namespace SELLAZA.DataMigration.Entities.Mapper
{
    /// <summary>
    /// A property name as a join key: two names are equal when they differ only in case, so the
    /// source property DSNMEMBERTYPE pairs with the target property DsnMemberType.
    /// </summary>
    public sealed class NormailizedString : IEquatable<NormailizedString>
    {
        private readonly string value;

        public NormailizedString(string value)
        {
            this.value = value;
        }

        public bool Equals(NormailizedString other)
        {
            return other != null && string.Equals(value, other.value, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as NormailizedString);
        }

        public override int GetHashCode()
        {
            return value == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(value);
        }
    }
}
