using System.IO;
using Newtonsoft.Json.Linq;
using Tests.Shared;
using Xunit;

namespace UpdateApp.Tests
{
    public class UpdateAppTests
    {
        [Fact]
        public void CopiesTheNewVersionOverTheClientFolderAndWritesItsStatus()
        {
            string root = ProgramRunner.NewFolder();
            string docs = Path.Combine(root, "docs");
            string newVersion = Path.Combine(docs, "ClientApp_NewVersion", "2.0");
            // The space in this folder name is what makes the marker in the last argument matter.
            string client = Path.Combine(root, "Client App");
            Directory.CreateDirectory(Path.Combine(newVersion, "lib"));
            Directory.CreateDirectory(client);
            File.WriteAllText(Path.Combine(newVersion, "ClientApp.exe"), "new");
            File.WriteAllText(Path.Combine(newVersion, "lib", "Settings.dll"), "new lib");
            File.WriteAllText(Path.Combine(client, "ClientApp.exe"), "old");
            File.WriteAllText(Path.Combine(client, "Versiondata.xml"), "<v/>");

            // The client path goes in with every space replaced by "__^^__", so it stays one
            // argument; the files still arrive under "Client App", so the program turns the marker
            // back into spaces.
            int exitCode = ProgramRunner.Run("UpdateApp.exe", root, "2.0", "1.0.0.003", "7.1", "errorlog=true", "debug=true", "de",
                "Documentspath=" + docs, "true", "1.0.0", client.Replace(" ", "__^^__"));

            Assert.Equal(0, exitCode);
            Assert.Equal("new", File.ReadAllText(Path.Combine(client, "ClientApp.exe")));
            Assert.Equal("new lib", File.ReadAllText(Path.Combine(client, "lib", "Settings.dll")));
            // Versiondata.xml is not in the new version, and the update removes it from the client
            // folder.
            Assert.False(File.Exists(Path.Combine(client, "Versiondata.xml")));
            // The status file goes to the folder given as Documentspath, not to the client folder.
            JObject status = JObject.Parse(File.ReadAllText(Path.Combine(docs, "FGUpdateInfo.json")));
            Assert.Equal("OKAY", (string)status["status"]);
            Assert.Equal("2.0", (string)status["latest_app_version"]);
            Assert.Equal("7.1", (string)status["latest_db_version"]);
            Assert.Contains("Updated to new version", File.ReadAllText(Path.Combine(docs, "ClientApp_NewVersion", "Log.txt")));
        }
    }
}
