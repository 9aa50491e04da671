/*
 * Lock area with base conflict rules, described by a fixed literal text instead of a localized
 * string.
 */
using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{
    [System.Serializable()]
    public class QrInvoiceLockArea : LockArea
    {
        public QrInvoiceLockArea()
        {
        }

        public override string ToString()
        {
            return "Area is Locked";
        }
    }
}
