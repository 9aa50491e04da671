namespace UpdaterSupport
{
    /// <summary>
    /// Both values must be assigned before any database or JSON file access.
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// Used as the folder for the database and the JSON file.
        /// </summary>
        public static string DcoumentPath { get; set; }
        public static string JsonFileName { get; set; }
    }
}
