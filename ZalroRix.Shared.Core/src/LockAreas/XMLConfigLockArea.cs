/*
 * Lock area for the XML settings file with base conflict rules and a fixed German description
 * text.
 */
using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{

    [System.Serializable()]
    public class XMLConfigLockArea : LockArea
    {

        public override string ToString()
        {
            return string.Format("Sperrung der Einstellungsdatei", OwnerKey);
        }

        public XMLConfigLockArea()
        {
        }    
    }
}
