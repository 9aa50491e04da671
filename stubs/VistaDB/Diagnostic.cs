// Stand-in for VistaDB.Diagnostic: the engine's exception with its error number.
using System;

namespace VistaDB.Diagnostic
{
    public class VistaDBException : Exception
    {
        public VistaDBException(int errorCode, string message, Exception innerException) : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}
