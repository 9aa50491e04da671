/*
 * Writes a JSON status record for an update run, then ends the process with an exit code that
 * reports the outcome. Main needs a Documentspath= argument; without it the process exits with
 * code 1 and writes nothing. Otherwise it sets the shared Strings paths that JSONFileManager uses,
 * fills an UpdateStatus with fixed values and version lookups, serializes it, and writes the file.
 * Any exception instead writes a FAILED record and exits with code 3.
 */
using System;
using System.Linq;
using UpdaterSupport;
using Newtonsoft.Json;

namespace SelfUpdater
{
    class SelfUpdater
    {
        
        
        
        /// <summary>
        /// Self updater process for Document Parser
        /// </summary>
        static void Main(string[] cmdArgs)
        {
            UpdateStatus updateStatus = new UpdateStatus();
            try
            {
                // The prefix match ignores case and uses the current culture, so
                // "documentspath=C:\docs" is also found; the first match wins.
                var pathIndex = Array.FindIndex(cmdArgs, x => x.StartsWith("Documentspath=", true, null));
                if (pathIndex < 0)
                {
                    Console.WriteLine("Cannot Update :: Required Parameter - Document Path Missing");
                    Console.WriteLine("Press any key to continue .....");
                    Environment.Exit(1);
                }
                else
                {
                    var path = cmdArgs[pathIndex];
                    // Only the text between the first and second '=' is used, so
                    // "Documentspath=C:\a=b" yields "C:\a".
                    string[] myArr = path.Split('=');
                    // These shared values are set before CreateJson runs, which runs later in this
                    // method.
                    Strings.DcoumentPath = myArr[1];
                    Strings.JsonFileName = "FGUpdateInfo.json";
                    updateStatus.info = "Success - call from Mock";
                    updateStatus.last_updatedat = System.DateTime.Now.ToString();
                    updateStatus.Author = "Self Updater - MOCK";
                    updateStatus.status = "OKAY";
                    updateStatus.latest_app_version = APPSupport.GetExeVersion("ClientApp");
                    updateStatus.latest_api_version = "1.0.0.003";
                    updateStatus.latest_db_version = DBSupport.GetDBParam("db_version");
                    updateStatus.latest_updater_version = APPSupport.GetExeVersion("SelfUpdater");


                    #region Debug Section
                    // Must equal a whole argument, ignoring case; "debug=TRUE" matches,
                    // "debug=true1" does not.
                    if (cmdArgs.Contains("debug=true", StringComparer.OrdinalIgnoreCase))
                    {
                        var echoIndex = Array.FindIndex(cmdArgs, x => x.StartsWith("Echo=", true, null));
                        if (echoIndex >= 0)
                        {
                            var echo = cmdArgs[echoIndex];
                            string[] echoArr = echo.Split('=');
                            updateStatus.EchoText = echoArr[1];
                        }

                    }
                    #endregion

                    // Serialized only after the debug section, so an Echo value ends up in the
                    // written file.
                    string updateStatusData = ConvertJSON2String(updateStatus);
                    JSONFileManager.CreateJson(updateStatusData);

                    // Without an Echo value EchoText is null, and Convert.ToInt32 turns null into
                    // 0. "Echo=5" exits with 5, while a non-numeric value throws and goes to the
                    // catch block.
                    System.Environment.Exit(Convert.ToInt32(updateStatus.EchoText));
                }
            }
            catch (Exception ex)
            {
                // The message of the caught exception goes into info, so the FAILED record shows
                // the cause.
                updateStatus.info = "MOCK Call Exception - " + ex.Message;
                updateStatus.last_updatedat = System.DateTime.Now.ToString();
                updateStatus.latest_app_version = APPSupport.GetExeVersion("ClientApp");
                updateStatus.latest_api_version = "1.0.0.003";
                updateStatus.latest_db_version = DBSupport.GetDBParam("db_version");
                updateStatus.latest_updater_version = APPSupport.GetExeVersion("SelfUpdater");
                updateStatus.Author = "Self Updater - MOCK";
                updateStatus.status = "FAILED";
                string updateStatusData = ConvertJSON2String(updateStatus);
                JSONFileManager.CreateJson(updateStatusData);

                Console.WriteLine("Exception occured while performing update : ");
                Console.WriteLine(ex.Message);
                Console.WriteLine("Press any key to continue...");
                
                System.Environment.Exit(3);
            }
        }



        private static  string ConvertJSON2String(UpdateStatus updateStatus)
        {
            return JsonConvert.SerializeObject(updateStatus);
        }
    }


   

}
