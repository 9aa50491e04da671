/*
 * Reads the update script embedded for a database version as UTF-8 text. The script name is placed
 * in this class's namespace, so version 5 loads "…Migration.V5UpdateScripts.txt".
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace ZalroRix.Shared.DAL.DalUserData.Migration
{
    public class UpdateScriptsManager
    {
        public static string GetUpdateScripts(int databaseVersion)
        {
            Type type = typeof(UpdateScriptsManager);
            string scriptName = $"V{databaseVersion}UpdateScripts.txt";
            string resourceName = type.FullName.Replace(type.Name, scriptName);
            // If no script is embedded for that version, the stream is null and the StreamReader
            // constructor throws ArgumentNullException.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
