using System;

namespace WelleTro.SELLAZAUpdate.Client
{
    public class ServerErrorException : Exception
    {
        public ServerErrorException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
