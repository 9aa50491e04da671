using System;
using System.Data;

namespace DataAccess.SQLite.Common.Contract
{
    /// <summary>
    /// Reads typed column values from a data record; a missing column or NULL gives the type's
    /// empty value.
    /// </summary>
    public interface IDataRecordMappingHelper
    {
        string GetString(IDataRecord dataRecord, string columnName);

        int GetInteger(IDataRecord dataRecord, string columnName);

        int? GetNullableInteger(IDataRecord dataRecord, string columnName);

        DateTime GetDateTime(IDataRecord dataRecord, string columnName);
    }
}
