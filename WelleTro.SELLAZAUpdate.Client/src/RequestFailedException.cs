/*
 * Exception for a failed request or download; each constructor passes its message and inner
 * exception straight to Exception.
 */
using System;

namespace WelleTro.SELLAZAUpdate.Client
{
    public class RequestFailedException : Exception
    {
        public RequestFailedException()
            : base()
        { }

        public RequestFailedException(string message)
            : base(message)
        { }

        public RequestFailedException(string message, Exception inner)
            : base(message, inner)
        { }        
    }
}
