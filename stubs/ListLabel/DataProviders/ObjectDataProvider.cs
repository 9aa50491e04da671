// Stand-in for List & Label's combit.Reporting.DataProviders.ObjectDataProvider, written from its caller in PCQrInvoice: it hands
// an object (or each item of a collection) to the report, its public properties as the record's fields and those of a
// nested object as "Property.Child" fields (PCQrInvoice's QR invoice prints PayableBy.Name, PayableBy.StreetName, ...).
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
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
                AddFields(record, string.Empty, item, new HashSet<object>());
                yield return record;
            }
        }

        /// <summary>
        /// The object's properties as fields named prefix + property; a nested object (not a string, picture or collection)
        /// gives its own properties as "Property.Child" fields instead, except one already being expanded above it.
        /// </summary>
        private static void AddFields(List<KeyValuePair<string, object>> record, string prefix, object item, HashSet<object> path)
        {
            path.Add(item);
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                object value = property.GetValue(item, null);
                if (value != null && !value.GetType().IsValueType && !(value is string) && !(value is Image) && !(value is IEnumerable) && !path.Contains(value))
                    AddFields(record, prefix + property.Name + ".", value, path);
                else
                    record.Add(new KeyValuePair<string, object>(prefix + property.Name, value));
            }
            path.Remove(item);
        }
    }
}
