using System;
using System.Data;
using DataAccess.SQLite.Common.Contract;

namespace DataAccess.SQLite.Common
{
    /// <summary>
    /// Typed reads over DataRecordExtensions.SafeGetValue.
    /// </summary>
    public class DataRecordMappingHelper : IDataRecordMappingHelper
    {
        public string GetString(IDataRecord dataRecord, string columnName)
        {
            var value = dataRecord.SafeGetValue(columnName);
            return value == null ? null : Convert.ToString(value);
        }

        public int GetInteger(IDataRecord dataRecord, string columnName)
        {
            return GetNullableInteger(dataRecord, columnName) ?? 0;
        }

        public int? GetNullableInteger(IDataRecord dataRecord, string columnName)
        {
            var value = dataRecord.SafeGetValue(columnName);
            if (value == null || (value is string && string.IsNullOrWhiteSpace((string)value)))
                return null;
            return Convert.ToInt32(value);
        }

        public DateTime GetDateTime(IDataRecord dataRecord, string columnName)
        {
            var value = dataRecord.SafeGetValue(columnName);
            if (value == null || (value is string && string.IsNullOrWhiteSpace((string)value)))
                return DateTime.MinValue;
            return Convert.ToDateTime(value);
        }
    }
}
