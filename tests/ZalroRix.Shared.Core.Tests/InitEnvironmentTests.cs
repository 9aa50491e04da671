using System;
using System.IO;
using ZalroRix.Shared.Core.Init;
using Xunit;

namespace ZalroRix.Shared.Core.Tests
{
    /// <summary>
    /// Shares the "UserContext" collection, so xunit never runs this at the same time as other
    /// tests that change the UserContext singleton.
    /// </summary>
    [Collection("UserContext")]
    public class InitEnvironmentTests
    {
        [Fact]
        public void CreateCoreEnvMakesTheDataFoldersUnderTheConfiguredRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "CoreEnv" + Guid.NewGuid().ToString("N"));
            // InitCoreEnv reads core.config from beside the assembly under test. The finally block
            // deletes it so that no later run picks it up.
            string coreConfig = Path.Combine(Path.GetDirectoryName(typeof(InitEnvironment).Assembly.Location), "core.config");
            File.WriteAllText(coreConfig,
                "<configuration><appSettings>" +
                "<add key=\"DataRoot\" value=\"" + root + "\" />" +
                "<add key=\"Company\" value=\"Melbetra\" /><add key=\"AppName\" value=\"Paymentstudio\" />" +
                "</appSettings></configuration>");
            try
            {
                InitEnvironment.InitCoreEnv();
                InitEnvironment.CreateCoreEnv();

                // The data path is the root, then Company, then AppName. For example,
                // <root>/Melbetra/Paymentstudio.
                string data = Path.Combine(root, "Melbetra", "Paymentstudio");
                Assert.Equal(data, UserContext.Instance.RootDataPath);
                foreach (string folder in new[] { "Mandant", "Base", "PrinterWorkTemplates", "Export", "Support" })
                    Assert.True(Directory.Exists(Path.Combine(data, folder)), folder);
                Assert.NotNull(UserContext.Instance.ProgramIcon);
            }
            finally
            {
                File.Delete(coreConfig);
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }
    }
}
