using System;

namespace WelleTro.SELLAZAUpdate.Client
{
    public class UserAbortedException : Exception
    {
        public UserAbortedException(string server)
            : base(string.Format(Strings.RequestAborted, server))
        { }
    }
}
