using System;
using System.Diagnostics;
using System.IO;

namespace Tests.Shared
{
    /// <summary>
    /// Runs one of the product's programs as the README starts it (under Mono with MONO_IOMAP=all off Windows)
    /// and returns its exit code.
    /// </summary>
    public static class ProgramRunner
    {
        public static int Run(string exeName, string workingDirectory, params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName);
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            // Each argument goes in double quotes, so a path with spaces stays one argument.
            string quoted = string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\""));
            var start = new ProcessStartInfo(windows ? exe : "mono", windows ? quoted : "\"" + exe + "\" " + quoted)
            {
                WorkingDirectory = workingDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // Only the child's environment gets this; the test process keeps its own.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Closing input lets a program that reads the console see its end instead of
                // waiting.
                process.StandardInput.Close();
                // Output is drained before WaitForExit, so a full pipe cannot leave the child and
                // this wait blocking each other.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
