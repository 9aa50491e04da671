using System.IO;
using System.Reflection;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;

// The program keeps its state in the static UserContext, so the tests run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZalroRix.PaymentStudio.Tests
{
    /// <summary>
    /// A first start on an empty data folder, as Program.Startup does it: the shared first start with the trial's
    /// features.
    /// </summary>
    public abstract class Installation : global::Tests.Shared.Installation
    {
        static Installation()
        {
            // A started program compares every loaded program file with its own strong name (the program file's, from
            // the domain's evidence; see Program.CurrentDomain_AssemblyLoad). Here the test host is the program, so the
            // domain is given the program file's strong name, as the started program has it.
            typeof(Cryptor).GetField("_currentStrongName", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, Cryptor.GetStrongName(typeof(ZalroRix.PaymentStudio.Forms.MainForm).Assembly));
        }

        protected override void Start()
        {
            UserContext.Instance.SetFeatures(null);
            // The lock manager is made once a process (as the start does it), in a folder that outlives the tests.
            if (UserContext.Instance.LockManager == null)
            {
                UserContext.Instance.RootDataPath = Path.Combine(Path.GetTempPath(), "paymentstudio-tests-locks");
                DefaultLockEnv.InitLockManager();
                UserContext.Instance.RootDataPath = Folder;
            }
        }
    }
}
