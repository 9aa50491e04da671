using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace SELLAZA.ZaldaZo.Utils
{
    /// <summary>
    /// Reads the result the Lanrelor self updater leaves in the documents path (FGUpdateInfo.json)
    /// before the client is started.
    /// </summary>
    public class SelfUpdater
    {
        private static SelfUpdater instance;

        public static SelfUpdater Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SelfUpdater();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns false, after showing the updater's message, when its last run failed; true when
        /// it succeeded or has not run.
        /// </summary>
        public bool ShowMsgIfError()
        {
            try
            {
                string infoFile = Path.Combine(UserContext.Instance.UserDataPath, "FGUpdateInfo.json");
                if (!File.Exists(infoFile))
                {
                    return true;
                }

                FGUpdateInfo updateInfo = JsonConvert.DeserializeObject<FGUpdateInfo>(File.ReadAllText(infoFile));
                if (updateInfo != null && updateInfo.status == "FAILED")
                {
                    MessageBox.Show("The update of the app failed: " + updateInfo.info, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "FG update info: " + ex);
            }
            return true;
        }
    }
}
