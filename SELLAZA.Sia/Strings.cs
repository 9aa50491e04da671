namespace SELLAZA.Sia
{
    /// <summary>
    /// The texts of SELLAZA.Sia that the parts use (ZalroRix.Shared.Core.Utilities.CreateMigrationException).
    /// </summary>
    public class Strings
    {
        /// <summary>{0}: the name of the database.</summary>
        public static string String9
        {
            get { return "Die Datenbank {0} konnte nicht migriert werden."; }
        }

        /// <summary>Stands before the error message.</summary>
        public static string String10
        {
            get { return "Fehlermeldung:"; }
        }
    }
}
