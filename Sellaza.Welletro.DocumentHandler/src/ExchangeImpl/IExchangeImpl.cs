/*
 * Reads typed values by field name: signed and unsigned 16, 32 and 64-bit integers, decimal,
 * double, string, string list, DateTime, bool and bytes. Value-type results cannot be null, so a
 * missing field cannot be reported through them as null.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.ExchangeImpl
{
    public interface IExchangeImpl
    {
        Int16 ShortValue(string fieldName);

        UInt16 UShortValue(string fieldName);

        Int32 IntValue(string fieldName);

        UInt32 UIntValue(string fieldName);

        Int64 LongValue(string fieldName);

        UInt64 ULongValue(string fieldName);

        decimal DecValue(string fieldName);

        double DblValue(string fieldName);

        String StrValue(string fieldName);

        List<string> StrListValue(string fieldName);

        DateTime DateTimeValue(string fieldName);

        bool BoolValue(string fieldName);

        byte[] ByteArrayValue(string fieldName);
    }
}
