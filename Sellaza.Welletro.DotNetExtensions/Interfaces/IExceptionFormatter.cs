using System;

namespace Sellaza.Welletro.DotNetExtensions.Interfaces
{
    /// <summary>
    /// Splits the stack trace of an exception into its lines, with offsets and source positions where known.
    /// </summary>
    public interface IExceptionFormatter
    {
        StackData[] BuildStackTrace(Exception ex);
    }
}
