using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// Lock of the program configuration while it is edited. Uses only the base intersection rule.
    /// </summary>
    [System.Serializable()]
    public class ConfigurationLockArea : LockArea
    {
        public ConfigurationLockArea()
        {
        }

        public override string ToString()
        {
            return "Konfiguration";
        }
    }
}
