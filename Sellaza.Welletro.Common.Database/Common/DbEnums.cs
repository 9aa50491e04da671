using System;

namespace Sellaza.Welletro.Common.Database.Common
{
    /// <summary>
    /// Enums stored by name: the name written to the database and the value read back.
    /// </summary>
    public static class DbEnums
    {
        public static string GetDbString(Enum value)
        {
            return value.ToString();
        }

        /// <summary>
        /// The enum value of a stored name; a name the enum lacks throws, naming the entity it was read for.
        /// </summary>
        public static T Parse<T>(string dbString, object entity) where T : struct
        {
            T value;
            if (!Enum.TryParse(dbString, out value))
            {
                throw new InvalidOperationException(string.Format("Value '{0}' of {1} is no {2}", dbString, entity?.GetType().Name, typeof(T).Name));
            }
            return value;
        }
    }
}
