/*
 * Reads versioned SQL scripts embedded in the assembly and extracts a short comment from a
 * script's text. The script V{n}UpdateScripts.sql holds the statements for version n, and version
 * 0 is the script that creates the initial database.
 */
#region namespaces

using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ZalroRix.Shared.Core.Log;

#endregion

namespace ZalroRix.InkassoDatabase.Sqlite.Sql
{
    public class SqlScripts
    {
        /// <summary>
        /// Matches the rest of the line after --COMMENT:, case-insensitively; Multiline lets $ stop
        /// at the end of that line, so Match returns only the first such comment, and a trailing
        /// carriage return is later removed by Trim.
        /// </summary>
        private static readonly Regex _commentReg = new Regex(@"(?<=[-]{2}COMMENT[:]).+$", RegexOptions.Compiled | RegexOptions.Multiline | RegexOptions.IgnoreCase);

        public static string GetCreateInitialDatabaseSqlStatements()
        {
            return GetUpdateSqlStatements(0);
        }

        public static string GetUpdateSqlStatements(int version)
        {
            return GetSqlScriptsFromEmbeddedResource($"V{version}UpdateScripts.sql");
        }

        public static string GetCommentFromSqlStatements(string sqlStatements)
        {
            if (string.IsNullOrWhiteSpace(sqlStatements)) return string.Empty;
            var m = _commentReg.Match(sqlStatements);
            if (m.Success && !string.IsNullOrWhiteSpace(m.Value))
            {
                var v = m.Value.Trim();
                // The comment is cut to at most 50 characters; for example, a 70-character comment
                // keeps only its first 50.
                if (!string.IsNullOrWhiteSpace(v)) return v.Substring(0, (50 < v.Length ? 50 : v.Length));
            }
            return string.Empty;
        }

        private static string GetSqlScriptsFromEmbeddedResource(string scriptName)
        {
            try
            {
                // The resource name is the class's full name with the class name replaced by the
                // script name, e.g. ZalroRix.InkassoDatabase.Sqlite.Sql.V3UpdateScripts.sql for
                // version 3.
                var prefix = typeof(SqlScripts).FullName.Replace(nameof(SqlScripts), scriptName);

                // A missing resource makes GetManifestResourceStream return null, so the
                // StreamReader constructor throws; this is logged and rethrown like any other read
                // failure.
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(prefix))
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (System.Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Failed to retrieve " + scriptName + " from embedded resource", e);
                throw;
            }
        }
    }
}
