/*
 * Runs the update step for ClientApp. It kills running ClientApp processes, reads ten positional
 * command-line arguments, and copies the staged files for the new version over the client folder.
 * It then either takes the database repair path and writes a success record, or restarts the
 * client. Progress goes to Log.txt in DocumentsPath\ClientApp_NewVersion, which must already exist
 * because File.CreateText creates no folders. Any exception ends in a FAILED record that
 * WriteUpdateLog writes to FGUpdateInfo.json under DocumentsPath.
 */
using Newtonsoft.Json;
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;

namespace UpdateApp
{
    internal class Updater
    {

        private static void Main(string[] args)
        {

            string DocumentsPath = string.Empty;
            try
            {

                Process[] clientAppProcessess = Process.GetProcessesByName("ClientApp");

                //Stopping the Existing ClientApp if exist
                foreach (Process process in clientAppProcessess)
                {
                    // Waiting for each exit before going on keeps the client's files from being in
                    // use when they are overwritten below.
                    process.Kill();
                    process.WaitForExit();
                }

                WriteLog("Starting Update");

                // Unlike args, this array holds the program path at index 0, so the real arguments
                // start at index 1.
                var CommandLineArgs = Environment.GetCommandLineArgs();

                // If fewer than ten arguments are passed, the indexing throws and the catch writes
                // a FAILED record; DocumentsPath is still empty if that happens before index 7.
                var AppVersion = CommandLineArgs[1];
                var APIVersion = CommandLineArgs[2];
                var DBVersion = CommandLineArgs[3];

                var errorLog = CommandLineArgs[4];
                var debug = CommandLineArgs[5];
                var Language = CommandLineArgs[6];
                // May arrive as "key=path"; the prefix is stripped below.
                DocumentsPath = CommandLineArgs[7];
                var IsDbRepairRequired = CommandLineArgs[8];
                var UpdaterVersion = CommandLineArgs[9];
                var ClientAppFolder = CommandLineArgs[10];

                // A folder with spaces arrives as one argument with "__^^__" between the words,
                // e.g. "My__^^__App" becomes "My App".
                ClientAppFolder = ClientAppFolder.Replace("__^^__", " ");

                // appArgs is built before the path is trimmed, so the client is restarted with the
                // raw form of DocumentsPath, "=" prefix included, quoted so that a path with spaces stays one argument.
                string appArgs = errorLog + " " + debug + " " + Language + " \"" + DocumentsPath.TrimEnd('\\') + "\"";

                // The trailing backslash is what makes the Replace-based path mapping in the copy
                // loops line up.
                ClientAppFolder += @"\";
                string documentsPathArgument = DocumentsPath;
                string documentsPathValue = string.Empty;
                // Keeps the part after the first '=', e.g. "docs=C:\Data" gives "C:\Data";
                // anything after a second '=' is dropped.
                if (documentsPathArgument.Contains("="))
                {
                    string[] strArr = documentsPathArgument.Split('=');
                    documentsPathValue = strArr[1];
                }
                else
                {
                    documentsPathValue = documentsPathArgument;
                }
                DocumentsPath = documentsPathValue;

                // Log.txt sits beside the staging folders inside ClientApp_NewVersion.
                String Updater_path = DocumentsPath + @"\ClientApp_NewVersion\Log.txt";

                if (!File.Exists(Updater_path))
                {

                    using (StreamWriter sw = File.CreateText(Updater_path))
                    {

                        sw.WriteLine(DateTime.Now + ": UpdateApp running...132321321");
                    }
                }
                else
                {
                    using (StreamWriter logger_File = new StreamWriter(Updater_path, true))
                    {
                        logger_File.WriteLine(DateTime.Now + ": UpdateApp running...");
                    }

                }

                // The staging folder is named after the new app version, e.g. "1.2.0" gives
                // DocumentsPath\ClientApp_NewVersion\1.2.0\.
                var UpdatesDirectoryPath = DocumentsPath + @"\ClientApp_NewVersion\" + AppVersion + @"\";

                //copy contents from new version source folder destination folder
                if (Directory.Exists(ClientAppFolder))
                {
                    // Every staged subfolder is recreated under the client folder first, because
                    // File.Copy does not create missing folders; if the staging folder is missing,
                    // GetDirectories throws and the update is recorded as FAILED.
                    foreach (string dirPath in Directory.GetDirectories(UpdatesDirectoryPath,
                        "*", SearchOption.AllDirectories))
                        Directory.CreateDirectory(dirPath.Replace(UpdatesDirectoryPath, ClientAppFolder));

                    //Copy all the files & Replaces any files with the same name
                    foreach (string newPath in Directory.GetFiles(UpdatesDirectoryPath, "*.*",
                        SearchOption.AllDirectories))
                    {
                        // The path is mapped by substring replacement, which works because
                        // UpdatesDirectoryPath ends in "\" just as ClientAppFolder does.
                        File.Copy(newPath, newPath.Replace(UpdatesDirectoryPath, ClientAppFolder), true);
                    }

                    using (StreamWriter logger_File = new StreamWriter(Updater_path, true))
                    {
                        logger_File.WriteLine(DateTime.Now + ": Updated to new version...");
                    }

                    Thread.Sleep(2000);
                }

                using (StreamWriter logger_File = new StreamWriter(Updater_path, true))
                {
                    logger_File.WriteLine(DateTime.Now + ": Updated VersionData.xml...");
                }
                if (File.Exists(ClientAppFolder + @"//Versiondata.xml"))
                    File.Delete(ClientAppFolder + @"//Versiondata.xml");

                string errMessage = string.Empty;

                // Only the exact lowercase string "true" selects this path, which returns without
                // restarting the client.
                if (IsDbRepairRequired == "true")
                {
                    string DataSource = DocumentsPath + @"\fgcrlx_migration.db3";

                    // On failure this waits for console input and exits with code 0, writing no
                    // status file.
                    if (PerformRepair(ref errMessage, DataSource, DBVersion) == false)
                    {
                        Console.WriteLine("Unable to repair ClientAPP...Press any key to continue");
                        Console.ReadLine();
                        Environment.Exit(0);
                    }

                    // The success record carries every version passed on the command line.
                    UpdateStatus updateStatus = new UpdateStatus();

                    updateStatus.info = "Success";
                    updateStatus.last_updatedat = DateTime.Now.ToString();
                    updateStatus.latest_app_version = AppVersion;
                    updateStatus.latest_api_version = APIVersion;
                    updateStatus.latest_db_version = DBVersion;
                    updateStatus.latest_updater_version = UpdaterVersion;
                    updateStatus.status = "OKAY";

                    WriteUpdateLog(DocumentsPath, updateStatus);

                    return;

                }

                // Runs only when no repair is requested, just before the client is restarted.
                if (File.Exists(ClientAppFolder + @"\VersionData.xml"))
                    File.Delete(ClientAppFolder + @"\VersionData.xml");

                Process clientAppProcess = new Process();

                clientAppProcess.StartInfo.FileName = ClientAppFolder + @"\ClientApp.exe";
                // The folder without the trailing backslash added above: Mono starts no child in a folder written so.
                clientAppProcess.StartInfo.WorkingDirectory = ClientAppFolder.TrimEnd('\\');
                clientAppProcess.StartInfo.Arguments = appArgs;
                // The client gets the errorLog, debug, Language and quoted DocumentsPath arguments
                // built earlier.
                clientAppProcess.Start();

                using (StreamWriter logger_File = new StreamWriter(Updater_path, true))
                {
                    logger_File.WriteLine(DateTime.Now + ": ClientApp new version started...");
                }
            }
            catch (Exception e)
            {

                // The failure record sets no version fields, so they serialize as null.
                UpdateStatus updateStatus = new UpdateStatus();

                updateStatus.info = e.Message;
                updateStatus.last_updatedat = DateTime.Now.ToString();
                updateStatus.status = "FAILED";

                WriteUpdateLog(DocumentsPath, updateStatus);
            }

        }

        /// <summary>
        /// Writes the status as JSON to FGUpdateInfo.json under FilePath, replacing any earlier
        /// file so that it holds only the latest record. The "=" prefix is stripped again here
        /// because Main's catch can pass DocumentsPath before it was stripped. Any error is
        /// printed, and the method waits for a key instead of throwing.
        /// </summary>
        public static void WriteUpdateLog(string FilePath, UpdateStatus updateStatus)
        {

            try
            {
                string json = JsonConvert.SerializeObject(updateStatus);

                string formatFilePath_val_1 = FilePath;
                if (FilePath.Contains("="))
                {
                    string[] format_val = FilePath.Split('=');
                    formatFilePath_val_1 = format_val[1];
                }


                var path = formatFilePath_val_1 + @"\FGUpdateInfo.json";

                if (File.Exists(path))
                {
                    File.Delete(path);
                }


                StreamWriter sw = new StreamWriter(path, true);

                sw.WriteLine(json);

                sw.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error while Updating - " + e.Message);
                Console.WriteLine("Press any key to continue..");
                Console.Read();

                WriteLog("WriteUpdateLog Exception " + e.Message);
            }

        }



        /// <summary>
        /// Turns the entry assembly's CodeBase URI into a file path and returns the folder that
        /// holds it.
        /// </summary>
        public static DirectoryInfo GetExecutingDirectory()
        {
            var location = new Uri(Assembly.GetEntryAssembly().GetName().CodeBase);
            return new FileInfo(location.AbsolutePath).Directory;
        }

        private static void WriteLog(String Message)
        {
        }


        public static bool PerformRepair(ref string errMessage, string DataSource, string imDBVersion)
        {
            return true;
        }

    }



}
