// Stand-in for List & Label's combit.Reporting.DataProviders.ObjectDataProvider, written from its caller in 002: it hands
// an object (or each item of a collection) to the report, its public properties as the record's fields.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace combit.Reporting.DataProviders
{
    public class ObjectDataProvider
    {
        private readonly object data;

        public ObjectDataProvider(object data)
        {
            this.data = data;
        }

        /// <summary>One record per item of a collection, or one record for a single object.</summary>
        internal IEnumerable<List<KeyValuePair<string, object>>> Records()
        {
            if (data == null)
                yield break;
            var items = data as IEnumerable;
            if (items == null || data is string)
                items = new[] { data };
            foreach (object item in items)
            {
                if (item == null)
                    continue;
                var record = new List<KeyValuePair<string, object>>();
                foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.CanRead && property.GetIndexParameters().Length == 0)
                        record.Add(new KeyValuePair<string, object>(property.Name, property.GetValue(item, null)));
                }
                yield return record;
            }
        }
    }
}
