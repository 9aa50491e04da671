using System.Collections.Generic;

namespace SELLAZA.DataMigration.Utils.Mapper
{
    /// <summary>
    /// Interface of mapping mechanism between different objects with the same fields' names.
    /// </summary>
    public interface IMapper
    {
        /// <summary>
        /// Converts a given object to the other one.
        /// </summary>
        /// <typeparam name="To">Type of the object being converted to</typeparam>
        /// <param name="from">Object being converted</param>
        To Map<To>(object from);

        /// <summary>
        /// Creates a sequence of mapped objects from another enumerable.
        /// </summary>
        /// <typeparam name="To">Type of the object being converted to</typeparam>
        /// <param name="from">Objects being converted</param>
        IEnumerable<To> MapCollection<To>(IEnumerable<object> from);
    }
}
