/*
 * Turns objects into tabular or keyed form by reading their public properties through reflection.
 * ConvertToDataTable reads the properties of the array's declared element type once.
 * CreateDataTable turns them into one column per property, and FillData adds one row per element,
 * so that single property array fixes both column order and cell values. ConvertObjToDictionary
 * instead reads the runtime type of a single object. Null input gives an empty table or dictionary
 * rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Classes
{
    public class DataConversion
    {
        public static DataTable ConvertToDataTable(object[] array)
        {
            if (array == null)
            {
                return new DataTable();
            }

            // The element type comes from the array's static type, not from its items. A Person[]
            // yields Person columns, while an object[] holding Person items yields a table with no
            // columns, and each item then adds an empty row.
            PropertyInfo[] properties = array.GetType().GetElementType().GetProperties();
            DataTable dataTable = CreateDataTable(properties);

            if (array.Length != 0)
            {
                foreach (object o in array)
                {
                    FillData(properties, dataTable, o);
                }
            }

            return dataTable;
        }

        public static Dictionary<string, object> ConvertObjToDictionary(object o)
        {
            if (o == null)
            {
                return new Dictionary<string, object>();
            }

            Dictionary<string, object> keyValuePairs = new();
            // Keys are the property names of the object's runtime type, and each value is stored
            // as read, null included.
            foreach (PropertyInfo propertyInfo in o.GetType().GetProperties())
            {
                keyValuePairs.Add(propertyInfo.Name, propertyInfo.GetValue(o, null));
            }

            return keyValuePairs;
        }

        private static DataTable CreateDataTable(PropertyInfo[] properties)
        {
            DataTable dataTable = new DataTable();

            DataColumn dcColumn = null;
            foreach (PropertyInfo info in properties)
            {
                // Nullable property types are unwrapped, so an int? property produces an Int32
                // column.
                dcColumn = new DataColumn
                {
                    ColumnName = info.Name,
                    DataType = Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType,
                };

                dataTable.Columns.Add(dcColumn);
            }

            return dataTable;
        }

        private static void FillData(PropertyInfo[] properties, DataTable dt, object o)
        {
            DataRow dataRow = dt.NewRow();

            foreach (PropertyInfo info in properties)
            {
                // A null property value is stored as DBNull; the column type comes from the
                // property's declared type, with a nullable type's underlying type.
                dataRow[info.Name] = info.GetValue(o, null) ?? DBNull.Value;
            }

            dt.Rows.Add(dataRow);
        }
    }
}
