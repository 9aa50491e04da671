using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    /// <summary>
    /// Class ValnerelAction. The comments has to be done in CaptionAPU.xml.
    /// </summary>
    internal class ValnerelAction
    {
        ///<summary>VALNEREL_ACTION_GOTORDER</summary>
        private const int VALNEREL_ACTION_GOTORDER = 1;

        ///<summary>VALNEREL_ACTION_SAVEDORDER</summary>
        private const int VALNEREL_ACTION_SAVEDORDER = 2;

        ///<summary>VALNEREL_ACTION_MODULTERM</summary>
        private const int VALNEREL_ACTION_MODULTERM = 3;

        ///<summary>VALNEREL_ACTION_EXECORDER</summary>
        private const int VALNEREL_ACTION_EXECORDER = 4;

        ///<summary>VALNEREL_ACTION_EXECRETRYORDER</summary>
        private const int VALNEREL_ACTION_EXECRETRYORDER = 5;

        ///<summary>VALNEREL_ACTION_ORDERQEMPTY</summary>
        private const int VALNEREL_ACTION_ORDERQEMPTY = 6;

        ///<summary>VALNEREL_ACTION_USECOMPTX</summary>
        private const int VALNEREL_ACTION_USECOMPTX = 7;

        ///<summary>VALNEREL_ACTION_RASDIALIN</summary>
        private const int VALNEREL_ACTION_RASDIALIN = 8;

        ///<summary>VALNEREL_ACTION_LOGINSTEP</summary>
        private const int VALNEREL_ACTION_LOGINSTEP = 9;

        ///<summary>VALNEREL_ACTION_ASKUSER</summary>
        private const int VALNEREL_ACTION_ASKUSER = 10;

        ///<summary>VALNEREL_ACTION_LOGINSTEPDONESUCCESS</summary>
        private const int VALNEREL_ACTION_LOGINSTEPDONESUCCESS = 11;

        ///<summary>VALNEREL_ACTION_DATAUPLOAD</summary>
        private const int VALNEREL_ACTION_DATAUPLOAD = 12;

        ///<summary>VALNEREL_ACTION_DATADOWNLOAD</summary>
        private const int VALNEREL_ACTION_DATADOWNLOAD = 13;

        ///<summary>VALNEREL_ACTION_LOADWEBSERVICES</summary>
        private const int VALNEREL_ACTION_LOADWEBSERVICES = 14;

        ///<summary>VALNEREL_ACTION_CHANGEPWD</summary>
        private const int VALNEREL_ACTION_CHANGEPWD = 15;

        ///<summary>VALNEREL_ACTION_SIGNCHALLENGE</summary>
        private const int VALNEREL_ACTION_SIGNCHALLENGE = 16;

        ///<summary>VALNEREL_ACTION_REQNEWCHALLENGE</summary>
        private const int VALNEREL_ACTION_REQNEWCHALLENGE = 17;

        ///<summary>VALNEREL_ACTION_EXECWEBSERVICES</summary>
        private const int VALNEREL_ACTION_EXECWEBSERVICES = 18;

        ///<summary>VALNEREL_ACTION_LOGINSTEPDONEERROR</summary>
        private const int VALNEREL_ACTION_LOGINSTEPDONEERROR = 19;

        ///<summary>VALNEREL_ACTION_GOTMSGFROMSERVER</summary>
        private const int VALNEREL_ACTION_GOTMSGFROMSERVER = 20;

        /// <summary>
        /// Create ValnerelAction with specified values.
        /// </summary>
        /// <param name="actionNumber">Action-number.</param>
        /// <param name="logType">Log-type.</param>
        /// <param name="resourceName">Name of resource.</param>
        internal ValnerelAction(int actionNumber, LogManager.LogType logType, string resourceName)
        {
            // A null or empty resourceName makes ValnerelActionLog log "Technical Message" instead.
            ActionNumber = actionNumber;
            LogType = logType;
            ResourceName = resourceName;
        }

        /// <summary>
        /// Action-number.
        /// </summary>
        internal readonly int ActionNumber = -1;

        /// <summary>
        /// Log-type.
        /// </summary>
        internal readonly LogManager.LogType LogType = LogManager.LogType.Technical;

        /// <summary>
        /// Name of resource as specified in table APU_CAPTION.
        /// </summary>
        internal readonly string ResourceName;

        /// <summary>
        /// Get the ValnerelAction with a specified action-number.
        /// </summary>
        /// <param name="actionNumber">The ValnerelAction action-number.</param>
        /// <returns>ValnerelAction.</returns>
        internal static ValnerelAction GetValnerelAction(int actionNumber)
        {
            ValnerelAction valnerelAction = null;

            // Refresh array, if logged-in user has changed his/her user-language:
            if (UserContext.Instance.Language != usedLanguage || ArrayValnerelAction == null)
            {
                // Rebuilding on a language change picks up the Resource1 captions in the current
                // UI culture; the literal English texts stay the same in every language.
                RefreshArrayValnerelAction();
            }

            if (ArrayValnerelAction != null)
            {
                // Look for ValnerelAction with given action-number in the array:
                foreach (ValnerelAction valnerelActionItem in ArrayValnerelAction) {
                    // Linear search over 20 entries; the first match wins, so action numbers must
                    // stay unique. An unknown number returns null.
                    if (actionNumber == valnerelActionItem.ActionNumber)
                    {
                        valnerelAction = valnerelActionItem;
                        break;
                    }
                }
            }

            return valnerelAction;
        }

        /// <summary>
        /// Refresh the array, if users current user-language has changed.
        /// </summary>
        private static void RefreshArrayValnerelAction()
        {
            // Messages containing "{0}" are formatted with the additional-info text by
            // ValnerelActionLog; other entries are used as they are. The LogType here decides whether
            // an action is shown as Info or kept Technical.
            ArrayValnerelAction = new[] {
                new ValnerelAction(VALNEREL_ACTION_GOTORDER, LogManager.LogType.Technical, "Got order/job {0}."),
                new ValnerelAction(VALNEREL_ACTION_SAVEDORDER, LogManager.LogType.Technical, "Saved order/job result, order {0}."),
                new ValnerelAction(VALNEREL_ACTION_MODULTERM, LogManager.LogType.Info, Resource1.ValnerelActionEndCommunication),
                new ValnerelAction(VALNEREL_ACTION_EXECORDER, LogManager.LogType.Technical, "Start to execute the order {0}."),
                new ValnerelAction(VALNEREL_ACTION_EXECRETRYORDER, LogManager.LogType.Technical, "Retry excution of the order {0}."),
                new ValnerelAction(VALNEREL_ACTION_ORDERQEMPTY, LogManager.LogType.Technical, "No more orders found."),
                new ValnerelAction(VALNEREL_ACTION_USECOMPTX, LogManager.LogType.Info, Resource1.ValnerelActionStartCommunication),
                new ValnerelAction(VALNEREL_ACTION_RASDIALIN, LogManager.LogType.Technical, "Dial in (e.g. to internet provider)."),
                new ValnerelAction(VALNEREL_ACTION_LOGINSTEP, LogManager.LogType.Info, Resource1.ValnerelActionLoginStep),
                new ValnerelAction(VALNEREL_ACTION_ASKUSER, LogManager.LogType.Info, Resource1.ValnerelActionWaitForUserInput),
                new ValnerelAction(VALNEREL_ACTION_LOGINSTEPDONESUCCESS, LogManager.LogType.Info, Resource1.ValnerelActionLoginOk),
                new ValnerelAction(VALNEREL_ACTION_DATAUPLOAD, LogManager.LogType.Info, Resource1.ValnerelActionUploadData),
                new ValnerelAction(VALNEREL_ACTION_DATADOWNLOAD, LogManager.LogType.Info, Resource1.ValnerelActionDownloadData),
                new ValnerelAction(VALNEREL_ACTION_LOADWEBSERVICES, LogManager.LogType.Technical, "Use external module to execute web service session."),
                new ValnerelAction(VALNEREL_ACTION_CHANGEPWD, LogManager.LogType.Technical, "Change password."),
                new ValnerelAction(VALNEREL_ACTION_SIGNCHALLENGE, LogManager.LogType.Technical, "Sign challenge."),
                new ValnerelAction(VALNEREL_ACTION_REQNEWCHALLENGE, LogManager.LogType.Technical, "Request new challenge."),
                new ValnerelAction(VALNEREL_ACTION_EXECWEBSERVICES, LogManager.LogType.Info, Resource1.VALNERELActionTransferData),
                new ValnerelAction(VALNEREL_ACTION_LOGINSTEPDONEERROR, LogManager.LogType.Info, Resource1.ValnerelActionLoginFailed),
                new ValnerelAction(VALNEREL_ACTION_GOTMSGFROMSERVER, LogManager.LogType.Info, Resource1.ValnerelActionInformationMessage)
            };
            // Set after the array is assigned, so a throw while building the array leaves the old
            // language and triggers another rebuild on the next call. There is no locking;
            // concurrent callers may rebuild at the same time.
            usedLanguage = UserContext.Instance.Language;
        }

        /// <summary>
        /// Array of all known/used ValnerelAction.
        /// </summary>
        private static ValnerelAction[] ArrayValnerelAction;

        /// <summary>
        /// The logged-in user language for which the ValnerelAction array has been created.
        /// </summary>
        private static Core.Constants.UserLanguage usedLanguage;
    }
}
