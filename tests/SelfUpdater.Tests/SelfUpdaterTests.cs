using System;
using System.Data.SQLite;
using System.IO;
using Newtonsoft.Json.Linq;
using Tests.Shared;
using Xunit;

namespace SelfUpdater.Tests
{
    public class SelfUpdaterTests
    {
        /// <summary>
        /// The meta table records db_version 7.1, which the updater must report as
        /// latest_db_version.
        /// </summary>
        private static string NewDocumentsFolder()
        {
            string docs = ProgramRunner.NewFolder();
            using (var db = new SQLiteConnection("Data Source=" + Path.Combine(docs, "fgcrlx_migration.db3")))
            {
                db.Open();
                using (var cmd = db.CreateCommand())
                {
                    cmd.CommandText = "create table fg_seltedor_meta(param text, value text); insert into fg_seltedor_meta values('db_version', '7.1')";
                    cmd.ExecuteNonQuery();
                }
            }
            return docs;
        }

        private static JObject ReadStatus(string docs)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(docs, "FGUpdateInfo.json")));
        }

        [Fact]
        public void WritesTheVersionsItReadIntoTheStatusFile()
        {
            string docs = NewDocumentsFolder();

            // Runs from the test output directory, where SelfUpdater.exe lies.
            int exitCode = ProgramRunner.Run("SelfUpdater.exe", AppDomain.CurrentDomain.BaseDirectory, "uilang=de", "Documentspath=" + docs);

            Assert.Equal(0, exitCode);
            JObject status = ReadStatus(docs);
            Assert.Equal("OKAY", (string)status["status"]);
            Assert.Equal("7.1", (string)status["latest_db_version"]);
            Assert.Equal("1.0.0.003", (string)status["latest_api_version"]);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelfUpdater.exe");
            // The updater reports its own file version, so the expected value is read from the
            // executable rather than written as a literal.
            Assert.Equal(System.Diagnostics.FileVersionInfo.GetVersionInfo(exe).FileVersion, (string)status["latest_updater_version"]);
            Assert.NotEmpty((string)status["latest_updater_version"]);
        }

        [Fact]
        public void WithoutDocumentsPathItExitsWithOneAndWritesNothing()
        {
            string cwd = ProgramRunner.NewFolder();

            // Without Documentspath there is nowhere to write the status file: the exit code is 1
            // and the working folder stays empty.
            Assert.Equal(1, ProgramRunner.Run("SelfUpdater.exe", cwd, "debug=true"));
            Assert.Empty(Directory.GetFiles(cwd));
        }

        /// <summary>
        /// A numeric Echo becomes the exit code; a non-numeric one gives exit code 3 and status
        /// FAILED.
        /// </summary>
        [Theory]
        [InlineData("Echo=5", 5, "OKAY")]
        [InlineData("Echo=five", 3, "FAILED")]
        public void InDebugTheEchoBecomesTheExitCode(string echo, int expectedExitCode, string expectedStatus)
        {
            string docs = NewDocumentsFolder();

            int exitCode = ProgramRunner.Run("SelfUpdater.exe", AppDomain.CurrentDomain.BaseDirectory, "Documentspath=" + docs, "debug=true", echo);

            Assert.Equal(expectedExitCode, exitCode);
            Assert.Equal(expectedStatus, (string)ReadStatus(docs)["status"]);
        }
    }
}
