/*
 * Wraps another exception, kept in the settable Inner property rather than InnerException.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler
{
    internal class CallbackException : Exception
    {
        public Exception Inner { get; set; }

        public CallbackException(Exception inner)
        {
            Inner = inner;
        }
    }
}
