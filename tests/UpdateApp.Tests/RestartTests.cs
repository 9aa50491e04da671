using System.Diagnostics;
using System.IO;
using System.Threading;
using Tests.Shared;
using Xunit;

namespace UpdateApp.Tests
{
    public class RestartTests
    {
        [Fact]
        public void Without_repair_the_client_is_restarted_in_its_folder()
        {
            string root = ProgramRunner.NewFolder();
            string docs = Path.Combine(root, "docs");
            string client = Path.Combine(root, "Client App");
            Directory.CreateDirectory(Path.Combine(docs, "ClientApp_NewVersion", "2.0"));
            Directory.CreateDirectory(client);
            // The client stands in as a script that notes the folder it was started in.
            string clientApp = Path.Combine(client, "ClientApp.exe");
            File.WriteAllText(clientApp, "#!/bin/sh\npwd > started.txt\n");
            // Without the execute bit, the script cannot be started as the client.
            Process.Start("chmod", "+x \"" + clientApp + "\"").WaitForExit();

            // The space in "Client App" is passed as "__^^__". The assertion below expects the
            // real folder name back.
            int exitCode = ProgramRunner.Run("UpdateApp.exe", root, "2.0", "1.0.0.003", "7.1", "errorlog=true", "debug=true", "de",
                "Documentspath=" + docs, "false", "1.0.0", client.Replace(" ", "__^^__"));

            Assert.Equal(0, exitCode);
            string started = Path.Combine(client, "started.txt");
            // The client runs on its own, so its file is awaited for up to 50 × 100 ms = 5 s.
            for (int i = 0; i < 50 && !File.Exists(started); i++)
                Thread.Sleep(100);
            // Trim drops the newline that pwd writes.
            Assert.Equal(client, File.ReadAllText(started).Trim());
        }
    }
}
