using System.Windows.Forms;

namespace ZalroRix.Shared.Core.WaitCursor
{
    /// <summary>
    /// Handling class for the delayed wait cursor (callbacks)
    /// </summary>
    public interface IDelayedCallbackHandler
    {
        /// <summary>
        /// Start and Finish are the two callback points around the delayed wait cursor.
        /// </summary>
        void Start();
        void Finish();
    }
}
