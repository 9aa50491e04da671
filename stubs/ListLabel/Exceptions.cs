// Stand-in for List & Label's exceptions (combit.Reporting), written from its callers in this tree.
using System;

namespace combit.Reporting
{
    public class ListLabelException : Exception
    {
        public ListLabelException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>The user cancelled a print job; callers let it pass without a message.</summary>
    public class LL_User_Aborted_Exception : ListLabelException
    {
        public LL_User_Aborted_Exception(string message)
            : base(message, null)
        {
        }
    }
}
