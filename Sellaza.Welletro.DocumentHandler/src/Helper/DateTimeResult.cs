/*
 * Typed result holders that pair a parsed value with the Error inherited from ErrorResult. Value
 * can be trusted only when HasError is false.
 */
namespace Sellaza.Welletro.DocumentHandler.Helper
{
    using System;

    public class DateTimeResult : ErrorResult
    {
        public DateTime Value { get; set; }
    }

    public class ByteArrayResult : ErrorResult
    {
        public Byte[] Value { get; set; }
    }

    public class IntResult : ErrorResult
    {
        public Int32 Value { get; set; }
    }

    public class DecimalResult : ErrorResult
    {
        public Decimal Value { get; set; }
    }

    public class BoolResult : ErrorResult
    {
        public bool Value { get; set; }
    }
}
