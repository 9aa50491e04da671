/*
 * Drives the setup of one EBICS bank contract in a dialog. Load reads the bank list from
 * KommPartner.ini and the stored contract from a configuration file under dbDir, then shows both.
 * The user then works through INI, HIA, key letter, HPB and bank-key acceptance, and each success
 * is recorded as an init state from 1 to 5 that decides which buttons and step icons are active.
 * Every step handler runs ValidateUsersData, CopyFromDialog and SaveValues in that order, then
 * builds a request, posts it over HTTP and reads the return codes with InterpreteEbicsResponse.
 * SetJobParameter must run before the form loads, because Load throws when dbDir is empty; other
 * order types go through ExecuteEbicsJob, which wraps a single ClassEClientJob1.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
#endregion Using directives

namespace NorviVo
{
    public partial class FormEbicsContract1 : Form
    {
        /// <summary>
        /// Display texts for the EBICS version combo. CopyFromDialog maps the selection back to a
        /// version code by item position, not by these texts, while
        /// ComboBoxEbicsVersionSelectedIndexChanged looks only at the first four characters of the
        /// selected item's string form.
        /// </summary>
        private const string EbicsVersionH003 =
            "H003 - EBICS Version 2.4";

        private const string EbicsVersionH004 =
            "H004 - EBICS Version 2.5";

        private const string EbicsVersionH005 =
            "H005 - EBICS Version 3.0";

        /// <summary>
        /// Holds the stored contract parameters and key material. ReadDatabase creates it and
        /// replaces it with a new instance each time it runs, so every sender reads whichever
        /// instance was loaded last.
        /// </summary>
        ClassClientConfiguration configUser;
        /// <summary>
        /// Port as a number; filled from the stored contract in DisplayContractData or parsed from
        /// textBoxPort in CopyFromDialog.
        /// </summary>
        private int port;
        /// <summary>
        /// Culture name from the constructor, handed on to the child dialogs created here so that
        /// they load the same localized resources.
        /// </summary>
        private string cultureInfo;

        /// <summary>
        /// Positions of the version entries in comboBoxEbicsVersion, captured when Load adds them
        /// and -1 until then. SetEbicsVersionComboState and CopyFromDialog translate between these
        /// positions and the codes H003, H004 and H005.
        /// </summary>
        private int indexEbicsVersion24 = -1;
        private int indexEbicsVersion25 = -1;
        private int indexEbicsVersion30 = -1;

        /// <summary>
        /// Directory holding the contract configuration and all downloaded files. SetJobParameter
        /// fills it from contractPath, and Load refuses to run while it is empty.
        /// </summary>
        string dbDir = String.Empty;
        /// <summary>
        /// Install directory in which LoadBankenliste and GetBankNameOrtFromKommpartner read
        /// KommPartner.ini; it is also handed to every job built in ReadJob.
        /// </summary>
        string valnerelInstallPath = String.Empty;
        // Contract data
        string bic = String.Empty;
        /// <summary>
        /// Bank code from the job's bc, set only when bc is positive. It is used only when no
        /// stored contract exists, to preselect a bank and its connection values.
        /// </summary>
        string defaultBic = String.Empty;
        string protocol = String.Empty;
        string dns = String.Empty;
        string path = String.Empty;
        /// <summary>
        /// Setup progress as stored in the configuration: 0 before INI, then 1 after INI, 2 after
        /// HIA, 3 after the key letter, 4 after HPB and 5 after the bank keys are accepted. The
        /// Erfolg methods write new values through SaveInitstate, not into this field.
        /// </summary>
        int initState = -1;
        string hostId = String.Empty;
        string partnerId = String.Empty;
        string userid = String.Empty;
        string ebicsVersion = String.Empty;
        /// <summary>
        /// Signature version read from the stored contract. It only feeds the display in
        /// SetSignVersionComboState, and CopyFromDialog does not copy the combo back into it.
        /// </summary>
        SignVersion signVersion = SignVersion.A006;

        // Job parameters
        int jobNr = -1;
        int jobCode = -1;
        string jobDetail = String.Empty;
        /// <summary>
        /// Path of the contract XML handed to each job. SetJobParameter sets it, but Load later
        /// calls ReadDatabase, which overwrites it with the configuration base path plus ".xml".
        /// </summary>
        string contractXml = String.Empty;
        string filename = String.Empty;
        string modemIniString = String.Empty;
        /// <summary>
        /// Bank code from the job. It becomes defaultBic, is passed into every ClassEClientJob1,
        /// and is compared as text with Prpty_Iid in GetFinInstitute, where the unset value -1
        /// becomes "-1".
        /// </summary>
        int bc = -1;
        string logPath = String.Empty;
        /// <summary>
        /// Full path of the log file. When it is empty, the step handlers build it from logPath and
        /// the current day of the month before they log anything.
        /// </summary>
        string logFileFullPath = String.Empty;


        /// <summary>
        /// Institute and session data parsed from the embedded Vorlagen.EbicsClientInstanceData
        /// text. It stays null until GetClassEbicsOrderParams or the institutes menu first needs
        /// it, and is reused after that.
        /// </summary>
        DataSetEbicsClient dataSetEbicsClient;

        #region constructor

        /// <summary>
        /// Constructor.
        /// Sets the culture according to the given culture name.
        /// </summary>
        /// <param name="cultureInfo"></param>
        public FormEbicsContract1(string cultureInfo)
        {
            this.cultureInfo = cultureInfo;
            if (!string.IsNullOrEmpty(cultureInfo))
            {
                // Both cultures are set on the calling thread before InitializeComponent, because
                // its ComponentResourceManager picks the localized texts from CurrentUICulture.
                // The change stays on the thread after the form is built; a null or empty name
                // leaves both cultures as they were.
                Thread.CurrentThread.CurrentUICulture =
                Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureInfo);
            }

            InitializeComponent();
        }
        #endregion constructor

        #region event handling methods

        /// <summary>
        /// Runs when the form is first shown. It checks dbDir, fills in placeholder values,
        /// rebuilds the version list, loads the bank list and then the stored contract. This order
        /// matters because DisplayContractData selects an entry in the bank list and overwrites the
        /// placeholders.
        /// </summary>
        void FormEbicsContract1_Load(object sender, EventArgs e)
        {
            // dbDir comes from SetJobParameter, so the form must not be shown before that call;
            // the exception aborts the load.
            if (String.IsNullOrEmpty(dbDir))
                throw new Exception(Properties.Resources.DbDirDarfNichtNullOderLeer);

            bool enableHttp = GetEnableHttp();

            // The protocol combo stays locked unless the EnableHttp setting is true. The bracketed
            // texts below are placeholders, and ValidateField rejects them until the user replaces
            // them.
            comboBoxProtocol.Text = @"https";
            comboBoxProtocol.Enabled = enableHttp;
            textBoxDns.Text = @"[ebics.bank.com]";
            textBoxPort.Text = @"443";
            textBoxPath.Text = @"[EBICS-Server/EBICS.aspx]";
            textBoxHostId.Text = @"[ID Bank]";
            textBoxUserId.Text = textBoxPartnerID.Text = @"[Partner-/User ID]";

            // Set EBICS versions to combo box.
            comboBoxEbicsVersion.Items.Clear();
            // The designer items are replaced by ClassComboBoxItem entries. Items.Add returns the
            // position of each new item, and that position is kept so the selection can later be
            // mapped to H003 or H004.
            comboBoxEbicsVersion.DisplayMember = "Text";
            comboBoxEbicsVersion.ValueMember = "Value";

            indexEbicsVersion24 = comboBoxEbicsVersion.Items.Add(
                new ClassComboBoxItem()
                    {
                        Text = EbicsVersionH003,
                        Value = 3
                    });

            indexEbicsVersion25 = comboBoxEbicsVersion.Items.Add(
                new ClassComboBoxItem()
                    {
                        Text = EbicsVersionH004,
                        Value = 4
                    });
            // H004 is the preselected version; DisplayContractData changes it according to the
            // stored contract.
            comboBoxEbicsVersion.SelectedIndex = indexEbicsVersion25;

            // Also preselects the first bank and applies its connection defaults, which
            // DisplayContractData then replaces with stored or default-bank values.
            LoadBankenliste();

            ReadDatabase();

            DisplayContractData();

            // Hides the test menu, so its download, VEU, signature and institute items can only be
            // reached if this line changes.
            testToolStripMenuItem.Visible = false;

        }

        /// <summary>
        /// Reads the EnableHttp app setting. A missing key gives false; Convert.ToBoolean accepts
        /// only "true" or "false" in any letter case, so a value such as "1" throws
        /// FormatException.
        /// </summary>
        private bool GetEnableHttp()
        {
            var enableHttp = System.Configuration.ConfigurationManager.AppSettings["EnableHttp"];
            return enableHttp != null && Convert.ToBoolean(enableHttp);
        }

        /// <summary>
        /// Builds the configuration base path, loads it into a fresh ClassClientConfiguration and
        /// points contractXml at the same base name with ".xml" appended.
        /// </summary>
        private void ReadDatabase()
        {
            // Access number 1 formatted as "000" gives the base name "SELLAZA.Ebics.001" inside
            // dbDir.
            const int accessNr = 1;
            var s = Path.Combine(dbDir, "SELLAZA.Ebics." + accessNr.ToString("000"));

            // Each call creates a new instance, so any state kept in the previous one is dropped.
            // The H3K and French-style INI success paths call this method to reload what
            // SaveInitstate has just written.
            configUser = new ClassClientConfiguration(s);
            configUser.LoadConfigData();

            contractXml = s + ".xml";

        }

        /// <summary>
        /// Fills the controls from the stored contract when GetContractParameters succeeds;
        /// otherwise it prepares a first setup from defaultBic. With no stored contract and no
        /// defaultBic the method returns early, before the sign-version and step setup at the end,
        /// so those controls keep their designer state.
        /// </summary>
        private void DisplayContractData()
        {
            // All contract values are out parameters, so the language guarantees the shared fields
            // are overwritten even when the call returns false.
            if (!configUser.GetContractParameters(null,
                    out bic, out protocol, out dns, out path, out port, out hostId,
                    out partnerId, out userid, out initState, out ebicsVersion, out signVersion))
            {
                #region No contract data avaibable -> Initial state
                // 
                // Try to set 'bank' to the default bic
                if (String.IsNullOrEmpty(defaultBic))
                    return;

                // Searches linearly for the bank item whose value equals defaultBic. If none
                // matches, the first bank stays selected while SetCommParameters below still
                // applies defaultBic's connection values.
                for (int i = 0; i < comboBoxBank.Items.Count; i++)
                {
                    if (((ClassBasicComboItem)comboBoxBank.Items[i]).Value == defaultBic)
                    {
                        comboBoxBank.SelectedItem = (ClassBasicComboItem)comboBoxBank.Items[i];
                        break;
                    }
                }
                // Writes defaultBic's server, path and host ID into the text boxes. bic and
                // ebicsVersion are then set by hand, so that the rest of this method and later
                // code see the default bank and H004.
                SetCommParameters(defaultBic);
                bic = defaultBic;
                ebicsVersion = "H004";

                SetEbicsVersionComboState(defaultBic, ebicsVersion, initState);
                #endregion No contract data avaibable -> Initial state
            }
            else
            {
                #region Contract data avaibable -> Display it
                // 
                // Show ini state
                // 
                for (int i = 0; i < comboBoxBank.Items.Count; i++)
                {
                    // The same search using the stored bic. Selecting an item raises
                    // SelectedIndexChanged, which writes that bank's defaults into the text boxes,
                    // so the stored values must be assigned after this loop to take effect.
                    if (((ClassBasicComboItem)comboBoxBank.Items[i]).Value == bic)
                    {
                        comboBoxBank.SelectedItem = (ClassBasicComboItem)comboBoxBank.Items[i];
                        break;
                    }
                }
                // comboBoxProtocol is a drop-down list, so setting Text selects an item only if
                // one with exactly that text exists.
                comboBoxProtocol.Text = protocol;
                textBoxDns.Text = dns;
                textBoxPath.Text = path;
                textBoxPort.Text = port.ToString();
                textBoxHostId.Text = hostId;
                textBoxPartnerID.Text = partnerId;
                textBoxUserId.Text = userid;

                // The version combo follows the stored code and is locked once INI has succeeded.
                SetEbicsVersionComboState(bic, ebicsVersion, initState);
                #endregion Contract data avaibable -> Display it
            }

            SetSignVersionComboState(signVersion, initState);

            // Runs for both branches so that the step icons and buttons match the init state
            // returned with the contract.
            SetControlsInitStateDependent(initState);
        }

        /// <summary>
        /// Enables the ebics version combo only in welldefined states.
        /// </summary>
        /// <param name="selectedEbicVersion"></param>
        /// <param name="initState"></param>
        private void SetEbicsVersionComboState(string bic, string selectedEbicVersion, int initState)
        {
            // Maps a version code to its combo position and enables the H3K button for H004 and
            // H005. Any other code, including an empty string, selects the H003 entry and disables
            // H3K.
            switch (selectedEbicVersion)
            {
                case "H005":
                    comboBoxEbicsVersion.SelectedIndex = indexEbicsVersion30;
                    buttonSendH3kMsg.Enabled = true;
                    break;

                case "H004":
                    comboBoxEbicsVersion.SelectedIndex = indexEbicsVersion25;
                    buttonSendH3kMsg.Enabled = true;
                    break;

                case "H003":
                default:
                    comboBoxEbicsVersion.SelectedIndex = indexEbicsVersion24;
                    buttonSendH3kMsg.Enabled = false;
                    break;
            }
            // The version can be changed only while initState is 0 or negative, that is before any
            // INI has succeeded; from state 1 on the combo is locked.
            comboBoxEbicsVersion.Enabled = initState < 1;
        }

        /// <summary>
        /// For state 0 the combo is locked and shows A005. Only the displayed text changes, because
        /// signVersion here is a parameter copy and the field keeps its value. In all other states
        /// the combo shows the passed version and keeps whatever enabled state it had.
        /// </summary>
        private void SetSignVersionComboState(SignVersion signVersion, int initState)
        {
            if (initState == 0)
            {
                comboBoxSignaturVersion.Enabled = false;
                signVersion = SignVersion.A005;
            }

            comboBoxSignaturVersion.Text = signVersion.ToString();
        }

        /// <summary>
        /// Sets the step icons and buttons for one init state. Every step up to the state shows
        /// Vorlagen.done, the next step shows Vorlagen.next, and later steps are hidden or
        /// disabled. The INI button is enabled in every branch, and in states 1 to 4 focus moves to
        /// the button of the next step.
        /// </summary>
        private void SetControlsInitStateDependent(int initState)
        {
            // The bank combo is disabled in every state, so ComboBoxBankSelectedIndexChanged fires
            // only for selections made in code; the show-letter menu item is switched off as well.
            comboBoxBank.Enabled = false;
            showIniLetterToolStripMenuItem.Enabled = false;

            switch (initState)
            {
                case 0: // init
                    #region init
                    pictureBoxIni.Visible = true;
                    pictureBoxIni.Image = Vorlagen.next;
                    pictureBoxHia.Visible = false;
                    pictureBoxKeyLetter.Visible = false;
                    pictureBoxHpb.Visible = false;
                    pictureBoxAcceptKeys.Visible = false;

                    buttonSendIniMsg.Enabled = true;
                    buttonSendHiaMsg.Enabled = false;
                    buttonCreateKeyFileLetter.Enabled = false;
                    buttonSendHpb.Enabled = false;
                    buttonShowBankkeys.Enabled = false;
                    iNIBriefToolStripMenuItem.Enabled = false;
                    #endregion init
                    break;

                case 1: // ini
                    #region ini
                    pictureBoxIni.Visible = true;
                    pictureBoxIni.Image = Vorlagen.done;
                    pictureBoxHia.Visible = true;
                    pictureBoxHia.Image = Vorlagen.next;
                    pictureBoxKeyLetter.Visible = false;
                    pictureBoxHpb.Visible = false;
                    pictureBoxAcceptKeys.Visible = false;

                    buttonSendIniMsg.Enabled = true;
                    buttonSendHiaMsg.Enabled = true;
                    buttonSendHiaMsg.Focus();
                    buttonCreateKeyFileLetter.Enabled = false;
                    buttonSendHpb.Enabled = false;
                    buttonShowBankkeys.Enabled = false;
                    iNIBriefToolStripMenuItem.Enabled = false;
                    #endregion ini
                    break;

                case 2: // ini,hia
                    #region ini,hia
                    pictureBoxIni.Visible = true;
                    pictureBoxIni.Image = Vorlagen.done;
                    pictureBoxHia.Visible = true;
                    pictureBoxHia.Image = Vorlagen.done;
                    pictureBoxKeyLetter.Visible = true;
                    pictureBoxKeyLetter.Image = Vorlagen.next;
                    pictureBoxHpb.Visible = false;
                    pictureBoxAcceptKeys.Visible = false;

                    buttonSendIniMsg.Enabled = true;
                    buttonSendHiaMsg.Enabled = true;
                    buttonCreateKeyFileLetter.Enabled = true;
                    buttonCreateKeyFileLetter.Focus();
                    buttonSendHpb.Enabled = false;
                    buttonShowBankkeys.Enabled = false;
                    // From state 2 on, the INI letter submenu is available, matching the point at
                    // which both INI and HIA keys exist.
                    iNIBriefToolStripMenuItem.Enabled = true;
                    #endregion ini,hia
                    break;

                case 3: // ini,hia,letter
                    #region ini,hia,letter
                    pictureBoxIni.Visible = true;
                    pictureBoxIni.Image = Vorlagen.done;
                    pictureBoxHia.Visible = true;
                    pictureBoxHia.Image = Vorlagen.done;
                    pictureBoxKeyLetter.Visible = true;
                    pictureBoxKeyLetter.Image = Vorlagen.done;
                    pictureBoxHpb.Visible = true;
                    pictureBoxHpb.Image = Vorlagen.next;
                    pictureBoxAcceptKeys.Visible = false;

                    buttonSendIniMsg.Enabled = true;
                    buttonSendHiaMsg.Enabled = true;
                    buttonCreateKeyFileLetter.Enabled = true;
                    buttonSendHpb.Enabled = true;
                    buttonSendHpb.Focus();
                    buttonShowBankkeys.Enabled = false;
                    iNIBriefToolStripMenuItem.Enabled = true;
                    #endregion ini,hia,letter
                    break;

                case 4: // ini,hia,letter,hpb
                    #region ini,hia,letter,hpb
                    pictureBoxIni.Visible = true;
                    pictureBoxIni.Image = Vorlagen.done;
                    pictureBoxHia.Visible = true;
                    pictureBoxHia.Image = Vorlagen.done;
                    pictureBoxKeyLetter.Visible = true;
                    pictureBoxKeyLetter.Image = Vorlagen.done;
                    pictureBoxHpb.Visible = true;
                    pictureBoxHpb.Image = Vorlagen.done;
                    pictureBoxAcceptKeys.Visible = true;
                    pictureBoxAcceptKeys.Image = Vorlagen.next;

                    buttonSendIniMsg.Enabled = true;
                    buttonSendHiaMsg.Enabled = true;
                    buttonCreateKeyFileLetter.Enabled = true;
                    buttonSendHpb.Enabled = true;
                    buttonShowBankkeys.Enabled = true;
                    buttonShowBankkeys.Focus();
                    iNIBriefToolStripMenuItem.Enabled = true;
                    #endregion ini,hia,letter,hpb
                    break;

                case 5: // ini,hia,letter,hpb,keys
                    #region ini,hia,letter,hpb,keys
                    pictureBoxIni.Visible = true;
                    pictureBoxIni.Image = Vorlagen.done;
                    pictureBoxHia.Visible = true;
                    pictureBoxHia.Image = Vorlagen.done;
                    pictureBoxKeyLetter.Visible = true;
                    pictureBoxKeyLetter.Image = Vorlagen.done;
                    pictureBoxHpb.Visible = true;
                    pictureBoxHpb.Image = Vorlagen.done;
                    pictureBoxAcceptKeys.Visible = true;
                    pictureBoxAcceptKeys.Image = Vorlagen.done;

                    buttonSendIniMsg.Enabled = true;
                    buttonSendHiaMsg.Enabled = true;
                    buttonCreateKeyFileLetter.Enabled = true;
                    buttonSendHpb.Enabled = true;
                    buttonShowBankkeys.Enabled = true;
                    iNIBriefToolStripMenuItem.Enabled = true;
                    #endregion ini,hia,letter,hpb,keys
                    break;

                // Any value outside 0 to 5, including the field default -1, is shown as fully set
                // up.
                default:
                    #region default
                    pictureBoxIni.Visible = true;
                    pictureBoxIni.Image = Vorlagen.done;
                    pictureBoxHia.Visible = true;
                    pictureBoxHia.Image = Vorlagen.done;
                    pictureBoxKeyLetter.Visible = true;
                    pictureBoxKeyLetter.Image = Vorlagen.done;
                    pictureBoxHpb.Visible = true;
                    pictureBoxHpb.Image = Vorlagen.done;
                    pictureBoxAcceptKeys.Visible = true;
                    pictureBoxAcceptKeys.Image = Vorlagen.done;

                    buttonSendIniMsg.Enabled = true;
                    buttonSendHiaMsg.Enabled = true;
                    buttonCreateKeyFileLetter.Enabled = true;
                    buttonSendHpb.Enabled = true;
                    buttonShowBankkeys.Enabled = true;
                    iNIBriefToolStripMenuItem.Enabled = true;
                    #endregion default
                    break;
            }
        }

        /// <summary>
        /// Downloads the bank's public keys. After the shared validate, copy and save sequence, it
        /// builds an HPB request for the chosen version and signs it with the customer's INI and
        /// authentication keys. It then posts the request, and only on a fully successful reply
        /// parses the keys with ClassResponseTypeHpbData and moves to state 4.
        /// </summary>
        private void ButtonSendHpbClick(object sender, EventArgs e)
        {
            // If the log file path is not set, we need to set it.
            // For case, the dialog is not started from ebicsVeuMain dialog
            // we need set this file path for logging 'method body'.
            if (String.IsNullOrWhiteSpace(logFileFullPath))
            {
                // Day-based log name: on the 7th of any month the file is ZVDF_07.Log.Txt under
                // logPath, so the same name recurs every month.
                logFileFullPath =
                    Path.Combine(
                        logPath,
                        String.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00")));
            }


            // Invalid input stops the step here; ValidateUsersData has already shown the message
            // and focused the field.
            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = true;
            // With askBeforeSave the user can refuse to store changed parameters. Refusing cancels
            // the send, so a request is never built from unsaved values.
            if (!SaveValues(askBeforeSave))
                return;

            ClassResponseTypeHpbData responseHpbData = null;
            try
            {
                string request = string.Empty;

                // Compares the codes that CopyFromDialog produces: "H003" and "H004" compare less
                // than or equal to "H004", while "H005" compares greater and takes the V3 branch.
                if (ebicsVersion.CompareTo("H004") <= 0)
                {
                    #region EBICS 2.* call
                    // Create request
                    var request1 = new ClassOrderTypeHpbData(
                        hostId, partnerId, userid, configUser, ebicsVersion);
                    request1.CreateXml(out request);

                    ClassLogger.WriteLog("User pressed button 'Download bank certificate 'HPB'. EBICS V 2.x ('" +
                        ebicsVersion + "')", logFileFullPath);
                    #endregion EBICS 2.* call
                }
                else
                {
                    #region EBICS v3 call
                    // ############################
                    // Get EBICS V3 Params
                    // ############################
                    var requestParam = GetClassEbicsOrderParams("HPB");

                    // Create request
                    var request1 = new ClassOrderTypeHpbDataV3(
                        hostId, partnerId, userid, requestParam, configUser, ebicsVersion);
                    request1.CreateXml(out request);

                    ClassLogger.WriteLog("User pressed button 'Download bank certificate 'HPB'. EBICS V 3.0 ('" +
                        ebicsVersion + "')", logFileFullPath);
                    #endregion EBICS v3 call
                }

                // Sign request
                var signing = new ClassXmlSigning(configUser.keysIni,
                                                  configUser.keysHiaAuth,
                                                  ebicsVersion);
                // Signing returns its result through the out parameter into the same variable, so
                // everything logged and posted afterwards is the signed request.
                signing.SignEbicsRequest(request, out request);
                ClassLogger.WriteLog("Request:\r\n'" + request + "')", logFileFullPath);
                ClassLogger.WriteLog(
                    string.Format("Parameter:\r\n\tHost ID: {0}\r\n\tPartner ID: {1}\r\n\tUser ID: {2}" +
                    "\r\n\tProtocol: {3}\r\n\tDNS: {4}\r\n\tPort: {5}\r\n\tPath: {6}",
                                  hostId, partnerId, userid, protocol, dns, port, path),
                                  logFileFullPath);

                ClassTestEbicsMessage1 inspect = new ClassTestEbicsMessage1(request);
                inspect.AnalyseMessage();
                inspect.DisplayDebugResult("Validation: HPB Request");


                // Send request
                ClassHttp http = new ClassHttp();
                string response;
                // Post takes protocol, server, port and path as separate values and returns the
                // server's reply text through the out parameter.
                http.Post(protocol, dns, port, path, request, out response, -1, logFileFullPath);
                ClassLogger.WriteLog("Response:\r\n'" + response + "'", logFileFullPath);

                ClassTestEbicsMessage1 inspect1 = new ClassTestEbicsMessage1(response);
                inspect1.AnalyseMessage();
                inspect1.DisplayDebugResult("Validation: Response on HPB Message.");

                // Analyse response
                string headerReturnCode;
                string reportTextCode;
                string reportTextText;
                string bodyReturnCode;
                try
                {
                    // A reply that cannot be parsed is logged and shown together with the raw
                    // response. The method then returns without touching the init state.
                    InterpreteEbicsResponse(
                        response, out headerReturnCode, out reportTextCode, out reportTextText, out bodyReturnCode);
                }
                catch (Exception ex)
                {
                    ClassLogger.WriteLog("Exception:\r\n" + ex.ToString() + ")", logFileFullPath);
                    System.Windows.Forms.MessageBox.Show(
                        ex.ToString() +
                        "\r\n\r\n-----\r\nResponse:\r\n-----\r\n" + response,
                        Properties.Resources.Fehler);
                    return;
                }
                // Success requires all three values: header code 000000, report code [EBICS_OK]
                // and body code 000000. A header of 000000 with any other body code still counts
                // as a failure.
                bool isOk = (headerReturnCode == "000000") &&
                            (reportTextCode == "[EBICS_OK]") &&
                            (bodyReturnCode == "000000");

                // Display response
                string msg;
                // The reply is parsed only on success. responseHpbData is assigned before
                // ParseResponse runs, so if parsing throws, the outer catch can add its XML
                // fragment to the error message.
                if (isOk)
                {
                    // Interprete public bank key
                    responseHpbData = new ClassResponseTypeHpbData(
                        response, configUser, null, false, ebicsVersion);
                    responseHpbData.ParseResponse();

                    // Save request OK state
                    if (isOk)
                    {
                        // Stores state 4 and refreshes the step controls before the result message
                        // appears.
                        ErfolgHpbMeldungSpeichern();
                    }
                }
                // The resource texts are concatenated into one format string. Index {1} receives
                // the success word and {2} to {5} the return codes, while "HPB" fills {0} only
                // where a resource text contains that placeholder.
                msg = String.Format(Properties.Resources.DieUebermittlungWar +
                    " {1}.\r\n\n\r" + Properties.Resources.DetailsTechnischeRueckmeldungen + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {2}\r\n\t" +
                    Properties.Resources.ReportText + ": {3} ('{4}')\r\n" +
                    Properties.Resources.DetailsFachlicheRueckmeldung + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {5}",
                    "HPB",
                    (isOk ? Properties.Resources.erfolgreich : Properties.Resources.fehlerhaft),
                    headerReturnCode, reportTextCode, reportTextText, bodyReturnCode);

                // Show HPB-Keys informations
                if (isOk)
                    msg +=
                        "\r\n\r\n" +
                        Properties.Resources.DieOeffentlichenSchluesselWurden;

                System.Windows.Forms.MessageBox.Show(
                    msg,
                    (isOk ? string.Format(Properties.Resources.MeldungSenden, "HPB") :
                        Properties.Resources.Fehler + ": " + string.Format(Properties.Resources.MeldungSenden, "HPB")),
                    MessageBoxButtons.OK,
                    (isOk ? MessageBoxIcon.Information : MessageBoxIcon.Stop));
            }
            catch (Exception ex)
            {
                // Shows the XML fragment only if the exception happened after the response object
                // was created, typically during ParseResponse.
                if (responseHpbData != null)
                {
                    System.Windows.Forms.MessageBox.Show(
                        string.Format("{0}\r\n\r\n-----\r\n" + Properties.Resources.DasXmlFragment +
                        "\r\n\r\n[{1}]", ex.ToString(), responseHpbData.theXmlFragment),
                        Properties.Resources.Fehler);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(
                        ex.ToString(),
                        Properties.Resources.Fehler);
                }
            }
        }

        /// <summary>
        /// Lets the user inspect and accept the downloaded bank keys after the shared validate,
        /// copy and save sequence. Accepting moves the contract to state 5.
        /// </summary>
        private void ButtonShowBankkeysClick(object sender, EventArgs e)
        {
            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = true;
            if (!SaveValues(askBeforeSave))
                return;

            bool keyAccepted;
            // Both branches give the configuration to a modal dialog and read IsKeyAccepted after
            // it closes. The certificate dialog is chosen whenever the configuration reports bank
            // certificates.
            if (configUser.AreBankCertificatesAvailable())
            {
                // EBICS V3
                var dialog = new FormBankCertificates(cultureInfo);
                dialog.Config = configUser;
                dialog.ShowDialog(this);
                keyAccepted = dialog.IsKeyAccepted();
            }
            else
            {
                // EBICS V2.*
                var dialog = new FormBankKeys(cultureInfo);
                dialog.Config = configUser;
                dialog.ShowDialog(this);
                keyAccepted = dialog.IsKeyAccepted();
            }

            // Save OK state
            if (keyAccepted)
            {
                // If the dialog closes without acceptance, nothing is saved and the state stays
                // where it was.
                ErfolgAcceptBankKeySpeichern();
            }
        }

        /// <summary>
        /// Fills comboBoxBank from KommPartner.ini. Section "ebics" gives the count, and sections
        /// ebics0 up to ebics&lt;count-1&gt; each give Name, Ort and bc. Each item shows "Name, Ort
        /// (BIC: bc)" and carries bc as its value, for example ebics0 with Name A, Ort B and bc 700
        /// gives "A, B (BIC: 700)" with value "700".
        /// </summary>
        private void LoadBankenliste()
        {
            // Every read passes 254 as its buffer size, so longer values are truncated.
            const int maxLength = 254;
            string filename = Path.Combine(valnerelInstallPath, "KommPartner.ini");
            StringBuilder pBuffer = new StringBuilder(maxLength + 1);
            ClassNativeMethods.GetPrivateProfileStringA(
                "ebics", "count", "0", pBuffer, maxLength, filename);
            string selectedBank = string.Empty;

            // A missing key yields the default "0" and an empty list; a count that is not numeric
            // makes Convert.ToInt32 throw.
            var count = Convert.ToInt32(pBuffer.ToString());

            comboBoxBank.DisplayMember = "DisplayValue";
            comboBoxBank.ValueMember = "Value";
            for (int i = 0; i < count; i++)
            {
                StringBuilder sectionName = new StringBuilder(maxLength + 1);
                ClassNativeMethods.GetPrivateProfileStringA(
                    "ebics" + i.ToString(), "Name", "", sectionName, maxLength, filename);
                StringBuilder ort = new StringBuilder(maxLength + 1);
                ClassNativeMethods.GetPrivateProfileStringA(
                    "ebics" + i.ToString(), "Ort", "", ort, maxLength, filename);
                StringBuilder bic = new StringBuilder(maxLength + 1);
                ClassNativeMethods.GetPrivateProfileStringA(
                    "ebics" + i.ToString(), "bc", "", bic, maxLength, filename);

                var displayValue = String.Format("{0}, {1} (BIC: {2})", sectionName.ToString(),
                                                  ort.ToString(), bic.ToString());
                comboBoxBank.Items.Add(
                    new ClassBasicComboItem(displayValue, bic.ToString()));
                // selectedBank keeps the first non-empty bc, while SelectedIndex below always
                // picks the first row; the two differ only when the first entry has no bc.
                if (String.IsNullOrEmpty(selectedBank))
                    selectedBank = bic.ToString();
            }
            // The list must hold at least one entry, since setting index 0 on an empty list throws
            // ArgumentOutOfRangeException. The selection raises SelectedIndexChanged, which
            // already applies this row's defaults before the explicit call below.
            comboBoxBank.SelectedIndex = 0;
            SetCommParameters(selectedBank);
        }

        /// <summary>
        /// Writes protocol, port, server name, path and host ID into the text boxes for a known
        /// bank code. Unknown codes get bracketed placeholders, which ValidateField rejects, so the
        /// user has to type real values. The shared fields do not change until CopyFromDialog runs.
        /// </summary>
        private void SetCommParameters(string bicString)
        {
            // Default values
            comboBoxProtocol.SelectedItem = @"https";
            textBoxPort.Text = @"443";

            // Codes are matched as exact strings, so "0700" does not match the "700" case and
            // falls to the default.
            switch (bicString)
            {
                    #region Switch
                case ("0304101600"):
                    textBoxDns.Text = "ebics.briritor.com";
                    textBoxPath.Text = "ebicswebIT/ebicsweb";
                    textBoxHostId.Text = "EBXUBSIT";
                    break;
                case ("12312"):
                    textBoxDns.Text = "e-banking.vendor.example";
                    textBoxPath.Text = "ebicsFEATURE1Lat/EBICS.aspx";
                    textBoxHostId.Text = "CLXNCHZZ";
                    break;
                case ("98"):
                    textBoxDns.Text = "localhost";
                    textBoxPort.Text = "2534";
                    textBoxPath.Text = "EBICS.aspx";
                    textBoxHostId.Text = "CSEBICS";
                    comboBoxProtocol.SelectedItem = "http";
                    break;
                case ("99"):
                    textBoxDns.Text = "203.0.113.10";
                    textBoxPort.Text = "80";
                    textBoxPath.Text = "EBICS-Server/EBICS.aspx";
                    textBoxHostId.Text = "CSEBICS";
                    comboBoxProtocol.SelectedItem = "http";
                    break;
                case ("230"):
                    textBoxDns.Text = "ebics.briritor.com";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "EBXUBSCH";
                    break;
                // The empty path here pairs with ValidateUsersData, which accepts an empty path
                // only for codes 4835 and 5881.
                case ("4835"):
                    textBoxDns.Text = "ebics.credit-suisse.com";
                    textBoxPath.Text = "";
                    textBoxHostId.Text = "CSEBICS";
                    break;
                case ("5881"):
                    textBoxDns.Text = "ebics.nab.ch";
                    textBoxPath.Text = "";
                    textBoxHostId.Text = "AHHBCH22";
                    break;
                case ("700"):
                    textBoxDns.Text = "ebicsweb.ellelia.ch";
                    textBoxPath.Text = "ebicsweb";
                    textBoxHostId.Text = "ZKBKCHZZ";
                    break;
                case ("761"):
                    textBoxDns.Text = "ebics.akb.ch";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "AGKBEBICS";
                    break;
                case ("764"):
                    textBoxDns.Text = "ebics.bancastato.ch";
                    textBoxPath.Text = "ebics.aspx";
                    textBoxHostId.Text = "BANCASTATOEBICS";
                    break;
                case ("765"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "BCVSEBICS";
                    break;
                case ("767"):
                    textBoxDns.Text = "ebics.evviza.ch";
                    textBoxPath.Text = "ebics.aspx";
                    textBoxHostId.Text = "BCVDEBICS";
                    break;
                case ("768"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "FRKBEBICS";
                    break;
                case ("769"):
                    textBoxDns.Text = "tb-server-ebics.blkb.ch";
                    textBoxPath.Text = "EBICS-Server/ebics.aspx";
                    textBoxHostId.Text = "BLKBEBI";
                    break;
                case ("770"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "BASLERKBEBI";
                    break;
                case ("774"):
                    textBoxDns.Text = "grkebicsprod.sbswiss.ch";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "PB2GRK";
                    break;
                case ("777"):
                    textBoxDns.Text = "szkbebicstest.dhsb.ch";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "SZKBTEST";
                    break;
                case ("778"):
                    textBoxDns.Text = "ebics.lukb.ch";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "LUKBEBIX";
                    break;
                case ("781"):
                    textBoxDns.Text = "www.onba.ch";
                    textBoxPath.Text = "ebics/EBICS.aspx";
                    textBoxHostId.Text = "SGKB";
                    break;
                case ("784"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "TGKBEBICS";
                    break;
                case ("787"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "ZGKBEBICS";
                    break;
                case ("788"):
                    textBoxDns.Text = "ebics.bcge.ch";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "BCGEEBI";
                    break;
                case ("789"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "BCJEBICS";
                    break;
                case ("790"):
                    textBoxDns.Text = "ebics.bekb.ch";
                    textBoxPath.Text = "EBICS-Server/EBICS.aspx";
                    textBoxHostId.Text = "BEKBEBICS";
                    break;
                case ("6300"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "VABEBICS";
                    break;
                case ("6313"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6313";
                    break;
                case ("6342"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6342";
                    break;
                case ("6363"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6363";
                    break;
                case ("6374"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6374";
                    break;
                case ("6670"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6670";
                    break;
                case ("6807"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6807";
                    break;
                case ("6830"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6830";
                    break;
                case ("6888"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6888";
                    break;
                case ("6900"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6900";
                    break;
                case ("6920"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6920";
                    break;
                case ("6955"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO6955";
                    break;
                case ("8307"):
                    textBoxDns.Text = "ebics.alsaria.ch";
                    textBoxPath.Text = "ebics-server/EBICS.aspx";
                    textBoxHostId.Text = "HBLEBICS";
                    break;
                case ("8335"):
                    textBoxDns.Text = "ebics.lgt.com";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "LGTEBICS";
                    break;
                case ("8389"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO8389";
                    break;
                case ("8393"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO8393";
                    break;
                case ("8394"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO8394";
                    break;
                case ("8395"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO8395";
                    break;
                case ("8440"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "EBICS-Server/ebics.aspx";
                    textBoxHostId.Text = "BANKCOOPEBI";
                    break;
                case ("8401"):
                    textBoxDns.Text = "migrosbank.dhsb.ch";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "PB2MIG";
                    break;
                case ("8519"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO8519";
                    break;
                case ("8521"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO8521";
                    break;
                case ("8704"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO8704";
                    break;
                case ("8710"):
                    textBoxDns.Text = "ebics.cic.ch";
                    textBoxPath.Text = "EBICS-Server/ebics.aspx";
                    textBoxHostId.Text = "BANKCICCH";
                    break;
                case ("8731"):
                    textBoxDns.Text = "ebics.banklinth.ch";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "LINSCH23";
                    break;
                case ("8733"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "ebics-server/ebics.aspx";
                    textBoxHostId.Text = "EBICSBPO8733";
                    break;
                case ("8800"):
                    textBoxDns.Text = "ebics.torlevex.li";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "LILALI2X";
                    break;
                case ("8805"):
                    textBoxDns.Text = "ebics.vpbank.com";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "VPBVLI2X";
                    break;
                case ("8810"):
                    textBoxDns.Text = "ebics.lgt.com";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "LGTEBICS";
                    break;
                case ("8821"):
                    textBoxDns.Text = "www.ebics.swisscom.com";
                    textBoxPath.Text = "EBICS-Server/ebics.aspx";
                    textBoxHostId.Text = "VLHEBI";
                    break;
                case ("8838"):
                    textBoxDns.Text = "ebics-acc.banquedulemen.ch";
                    textBoxPath.Text = "";
                    textBoxHostId.Text = "BANQUEDULEMAN";
                    break;
                case ("8525"): // GVD_T_BTV
                    textBoxDns.Text = "ebics.btv.at";
                    textBoxPath.Text = "EBICS";
                    textBoxHostId.Text = "EBICSBTV";
                    break;
                case ("8705"): // GVD_T_SG
                    textBoxDns.Text = "etece.socgen.com";
                    textBoxPath.Text = "ebics/EbicsServlet";
                    textBoxHostId.Text = "SOGEFRP0XXX";
                    break;
                case ("80000"):
                    textBoxDns.Text = "econnect.raiffeisen.ch";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "RAIFCHEC";
                    break;
                // Two codes share one set of connection values through stacked case labels.
                case ("8836"):
                case ("50040099"):
                    textBoxDns.Text = "ebicsveu.commerzbank.com";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "CBKEBIX1";
                    break;
                case ("89117"):
                    textBoxDns.Text = "ebics.arz.at";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "HYPVAT2BXXX";
                    break;
                case ("9000"):
                    textBoxDns.Text = "ebics.postfinance.ch";
                    textBoxPath.Text = "ebics/ebics.aspx";
                    textBoxHostId.Text = "PFEBICS";
                    break;
                case ("12000"):
                    textBoxDns.Text = "multicash.bankaustria.at";
                    textBoxPath.Text = "EBICS";
                    textBoxHostId.Text = "EBICS";
                    break;
                case ("15000"):
                    textBoxDns.Text = "ebics.oberbank.de";
                    textBoxPath.Text = "EBICS";
                    textBoxHostId.Text = "EBICSOBK";
                    break;
                case ("111000"):
                    textBoxDns.Text = "www.bv-corporatebanking.de";
                    textBoxPath.Text = "ebics/";
                    textBoxHostId.Text = "ABNAMRO";
                    break;
                case ("21050000"):
                    textBoxDns.Text = "ebanking.hsh-nordbank-banking.de";
                    textBoxPath.Text = "tristan/ebics";
                    textBoxHostId.Text = "ELKOKL02";
                    break;
                case ("30030880"):
                    textBoxDns.Text = "ebics.hsbctrinkaus.de";
                    textBoxPath.Text = "ebics";
                    textBoxHostId.Text = "TUBDDEDD";
                    break;
                case ("37010050"):
                    textBoxDns.Text = "ebanking.postbank.de";
                    textBoxPath.Text = "tristan/ebics";
                    textBoxHostId.Text = "POSTBANK";
                    break;
                case ("50060400"):
                    textBoxDns.Text = "www.genogate.de";
                    textBoxPath.Text = "servlets/CS";
                    textBoxHostId.Text = "DZEBICS";
                    break;
                case ("50130600"):
                    textBoxDns.Text = "ebics.briritor.com";
                    textBoxPath.Text = "ebicswebDE/ebicsweb";
                    textBoxHostId.Text = "EBXUBSDE";
                    break;
                case ("50324000"):
                    textBoxDns.Text = "www.bv-corporatebanking.de";
                    textBoxPath.Text = "ebics/";
                    textBoxHostId.Text = "ABNAMRO";
                    break;
                case ("60050101"):
                    textBoxDns.Text = "ebics.lbbw-busniess.de";
                    textBoxPath.Text = "";
                    textBoxHostId.Text = "EBICS";
                    break;
                case ("70050000"):
                    textBoxDns.Text = "banking.bayernlb.de";
                    textBoxPath.Text = "ebicsweb/ebp";
                    textBoxHostId.Text = "BLB";
                    break;
                case ("85050100"):
                    textBoxDns.Text = "sn5ebics.sparkasse-banking.de";
                    textBoxPath.Text = "ebicsweb/ebicsweb";
                    textBoxHostId.Text = "G85-ELKO";
                    break;
                // Bracketed placeholders, so that an unsupported bank cannot pass validation with
                // these values.
                default:
                    textBoxDns.Text = "[ebics.bank.com]";
                    textBoxPath.Text = "[EBICS-Server/EBICS.aspx]";
                    textBoxHostId.Text = "[ID Bank]";
                    break;
                    #endregion Switch
            }
        }

        void ButtonOKClick(object sender, EventArgs e)
        {
            OkAction();
        }

        /// <summary>
        /// Saves without asking and closes. The form closes whether or not SaveValues succeeded; a
        /// save error has already been shown by SaveValues itself.
        /// </summary>
        private void OkAction()
        {
            if (!ValidateUsersData())
            {
                return;
            }
            CopyFromDialog();
            bool askBeforeSave = false;
            SaveValues(askBeforeSave);
            Close();
        }

        void ButtonAcceptClick(object sender, EventArgs e)
        {
            AcceptActualData();
        }

        /// <summary>
        /// Like OkAction, but the form stays open and a confirmation follows. The confirmation
        /// appears whatever SaveValues returned.
        /// </summary>
        private void AcceptActualData()
        {
            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = false;
            SaveValues(askBeforeSave);
            System.Windows.Forms.MessageBox.Show(
                Properties.Resources.DieParameterWurdenGespeichert,
                Properties.Resources.Speichern,
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Asterisk);
        }

        void ButtonCancelClick(object sender, EventArgs e)
        {
            CancelAction();
        }

        /// <summary>
        /// buttonCancel carries DialogResult.Cancel, which would close a modal form after the
        /// click. Resetting DialogResult to None when the user answers No keeps the form open.
        /// </summary>
        private void CancelAction()
        {
            if (System.Windows.Forms.MessageBox.Show(
                    Properties.Resources.DialogSchliessenUndAenderungenVerwerfen,
                    Properties.Resources.Abbrechen,
                    MessageBoxButtons.YesNo,
                   MessageBoxIcon.Question) != DialogResult.Yes)
            {
                DialogResult = DialogResult.None;
                return;
            }
            Close();
        }

        /// <summary>
        /// Reached only from code, since the combo is always disabled. It overwrites the connection
        /// text boxes with the defaults of the new bank, discarding whatever was typed there.
        /// </summary>
        void ComboBoxBankSelectedIndexChanged(object sender, EventArgs e)
        {
            ClassBasicComboItem comboItem = (ClassBasicComboItem)comboBoxBank.SelectedItem;
            SetCommParameters(comboItem.Value);
        }

        /// <summary>
        /// Sends the customer's signature key (INI). Banks recognised by ClassFrenchDialect go
        /// through SendIniMsgFrenchWay with user-chosen certificate files. All others get a V2
        /// request, or a V3 request preceded by CreateCertsWhenNeeded. Unlike HPB, the request is
        /// posted without a ClassXmlSigning step, and success stores state 1.
        /// </summary>
        void ButtonSendIniMsgClick(object sender, EventArgs e)
        {
            ClassLogger.DebugLog("###########################\r\n" +
                                 "\t\t\tSend INI:\r\n" +
                                 "\t\t      ###########################");

            // If the log file path is not set, we need to set it.
            // For case, the dialog is not started from ebicsVeuMain dialog
            // we need set this file path for logging 'method body'.
            if (String.IsNullOrWhiteSpace(logFileFullPath))
            {
                logFileFullPath =
                    Path.Combine(
                        logPath,
                        String.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00")));
            }

            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = true;
            if (!SaveValues(askBeforeSave))
                return;

            // Uses the bic field that CopyFromDialog has just refreshed from the combo.
            if (ClassFrenchDialect.IsFrenchInstitute(this.bic))
            {
                SendIniMsgFrenchWay();
                return;
            }

            try
            {
                string request = String.Empty;
                
                // Same version split as in ButtonSendHpbClick: H003 and H004 build the V2 request,
                // H005 the V3 one with session parameters from the embedded institute data.
                if (ebicsVersion.CompareTo("H004") <= 0)
                {
                    #region EBICS 2.* call
                    // 
                    // Request INI, EBICS V 2.x
                    // 
                    //  Create INI request (Xml)
                    var requestObj = new ClassOrderTypeIniData(
                        hostId, partnerId, userid, configUser, ebicsVersion);
                    requestObj.CreateXml(out request);
                    ClassLogger.WriteLog("User pressed button 'Send 'INI' message. EBICS V 2.x ('" +
                        ebicsVersion + "')", logFileFullPath);
                    #endregion EBICS 2.* call
                }
                else
                {
                    #region EBICS v3 call
                    // ############################
                    // Get EBICS V3 Params
                    // ############################
                    var requestParam = GetClassEbicsOrderParams("INI");

                    //  Create new SSL certificates or load them.
                    configUser.CreateCertsWhenNeeded(partnerId, userid);

                    // Create request
                    var requestObj = new ClassOrderTypeIniDataV3(
                        hostId, partnerId, userid, requestParam, configUser, ebicsVersion);
                    requestObj.CreateXml(out request);

                    ClassLogger.WriteLog("User pressed button 'Send 'INI' message. EBICS V 3.0 ('" +
                        ebicsVersion + "')", logFileFullPath);
                    #endregion EBICS v3 call
                }

                ClassLogger.WriteLog("Request:\r\n'" + request + "')", logFileFullPath);
                ClassLogger.WriteLog(
                    string.Format("Parameter:\r\n\tHost ID: {0}\r\n\tPartner ID: {1}\r\n\tUser ID: {2}" + 
                    "\r\n\tProtocol: {3}\r\n\tDNS: {4}\r\n\tPort: {5}\r\n\tPath: {6}",
                                  hostId, partnerId, userid, protocol, dns, port, path),
                                  logFileFullPath);

                ClassTestEbicsMessage1 inspect = new ClassTestEbicsMessage1(request);
                inspect.AnalyseMessage();
                inspect.DisplayDebugResult("Validation: INI Request");

                // Send request
                ClassHttp http = new ClassHttp();
                string response;
                http.Post(protocol, dns, port, path, request, out response, -1, logFileFullPath);
                ClassLogger.WriteLog("Response:\r\n'" + response + "'", logFileFullPath);

                ClassTestEbicsMessage1 inspect1 = new ClassTestEbicsMessage1(response);
                inspect1.AnalyseMessage();
                inspect1.DisplayDebugResult("Validation: Response on INI Message.");

                // Analyse response
                string headerReturnCode;
                string reportTextCode;
                string reportTextText;
                string bodyReturnCode;
                try
                {
                    InterpreteEbicsResponse(
                        response, out headerReturnCode, out reportTextCode, out reportTextText, out bodyReturnCode);
                }
                catch (Exception ex)
                {
                    ClassLogger.WriteLog("Exception:\r\n" + ex.ToString() + ")", logFileFullPath);
                    System.Windows.Forms.MessageBox.Show(
                        ex.ToString() + "\r\n\r\n-----\r\nResponse:\r\n-----\r\n" + response,
                        Properties.Resources.Fehler);
                    return;
                }

                // Same three-part success rule as for HPB: header 000000, report [EBICS_OK] and
                // body 000000.
                bool isOk = (headerReturnCode == "000000") &&
                            (reportTextCode == "[EBICS_OK]") &&
                            (bodyReturnCode == "000000");
                // Save request OK state
                if (isOk)
                {
                    // State 1 is saved before the message box opens, so the step icons already
                    // show INI as done while the user reads the result.
                    ErfolgIniMeldungSpeichern();
                }

                // Display response
                string msg = String.Format(Properties.Resources.DieUebermittlungWar +
                    " {1}.\r\n\n\r" + Properties.Resources.DetailsTechnischeRueckmeldungen + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {2}\r\n\t" +
                    Properties.Resources.ReportText + ": {3} ('{4}')\r\n" +
                    Properties.Resources.DetailsFachlicheRueckmeldung + ":\r\n\t" + 
                    Properties.Resources.ReturnCode + ": {5}",
                    "INI",
                    (isOk ? Properties.Resources.erfolgreich : Properties.Resources.fehlerhaft),
                    headerReturnCode, reportTextCode, reportTextText, bodyReturnCode);
                System.Windows.Forms.MessageBox.Show(
                    msg,
                    (isOk ? string.Format(Properties.Resources.MeldungSenden, "INI") :
                        Properties.Resources.Fehler + ": " + string.Format(Properties.Resources.MeldungSenden, "INI")),
                    MessageBoxButtons.OK,
                    (isOk? MessageBoxIcon.Information : MessageBoxIcon.Stop));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.ToString(),
                    Properties.Resources.Fehler);
            }
        }

        /// <summary>
        /// Asks for three certificate and private-key pairs, for signature, authentication and
        /// encryption; cancelling any of the dialogs aborts before anything is sent. Only the
        /// signature pair goes into the INI request. On success all nine file values go to the
        /// configuration, and ReadDatabase reloads it.
        /// </summary>
        private void SendIniMsgFrenchWay()
        {
            string pubKeyFileSign;
            string privateKeyFileSign;
            string privateKeyFilePwdSign;
            ClassCertificate1 publicKeyCertSign;
            if (!GetKeyFilesFromUser(
                    out pubKeyFileSign,
                    out privateKeyFileSign,
                    out privateKeyFilePwdSign,
                    out publicKeyCertSign,
                    " (Sign - for INI)"))
                return;

            string pubKeyFileAuth;
            string privateKeyFileAuth;
            string privateKeyFilePwdAuth;
            ClassCertificate1 publicKeyCertAuth;
            if (!GetKeyFilesFromUser(
                    out pubKeyFileAuth,
                    out privateKeyFileAuth,
                    out privateKeyFilePwdAuth,
                    out publicKeyCertAuth,
                    " (Auth - for HIA)"))
                return;

            string pubKeyFileCrypt;
            string privateKeyFileCrypt;
            string privateKeyFilePwdCrypt;
            ClassCertificate1 publicKeyCertCrypt;
            if (!GetKeyFilesFromUser(
                    out pubKeyFileCrypt,
                    out privateKeyFileCrypt,
                    out privateKeyFilePwdCrypt,
                    out publicKeyCertCrypt,
                    " (Crypt - for HIA)"))
                return;

            // ClassOrderTypeIniData is used whatever the selected version; ebicsVersion is only
            // passed on to it.
            try
            {
                // Request INI, EBICS V 2.x
                ClassOrderTypeIniData requestObj = new ClassOrderTypeIniData(
                    hostId, partnerId, userid, configUser, ebicsVersion,
                    publicKeyCertSign, privateKeyFileSign, privateKeyFilePwdSign);

                string request;
                requestObj.CreateXml(out request);

                ClassTestEbicsMessage1 inspect = new ClassTestEbicsMessage1(request);
                inspect.AnalyseMessage();
                inspect.DisplayDebugResult("Validation Result: INI Message to send.");

                // Send request
                ClassHttp http = new ClassHttp();
                string response;
                http.Post(protocol, dns, port, path, request, out response, -1, logFileFullPath);

                ClassTestEbicsMessage1 inspect1 = new ClassTestEbicsMessage1(response);
                inspect1.AnalyseMessage();
                inspect1.DisplayDebugResult("Validation Result: Response on INI Message.");

                // Analyse response
                string headerReturnCode;
                string reportTextCode;
                string reportTextText;
                string bodyReturnCode;
                // This call has no separate try, so a reply that cannot be parsed lands in the
                // outer catch, which shows the exception without the raw response.
                InterpreteEbicsResponse(
                    response, out headerReturnCode, out reportTextCode, out reportTextText, out bodyReturnCode);
                bool isOk = (headerReturnCode == "000000") &&
                            (reportTextCode == "[EBICS_OK]") &&
                            (bodyReturnCode == "000000");
                // Save request OK state
                if (isOk)
                {
                    ErfolgIniMeldungSpeichern(
                        pubKeyFileSign, privateKeyFileSign, privateKeyFilePwdSign,
                        pubKeyFileAuth, privateKeyFileAuth, privateKeyFilePwdAuth,
                        pubKeyFileCrypt, privateKeyFileCrypt, privateKeyFilePwdCrypt
                        );
                }

                // Display response
                string msg = String.Format(Properties.Resources.DieUebermittlungWar +
                    " {1}.\r\n\n\r" + Properties.Resources.DetailsTechnischeRueckmeldungen + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {2}\r\n\t" +
                    Properties.Resources.ReportText + ": {3} ('{4}')\r\n" +
                    Properties.Resources.DetailsFachlicheRueckmeldung + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {5}",
                    "INI",
                    (isOk ? Properties.Resources.erfolgreich : Properties.Resources.fehlerhaft),
                    headerReturnCode, reportTextCode, reportTextText, bodyReturnCode);
                System.Windows.Forms.MessageBox.Show(
                    msg,
                    (isOk ? string.Format(Properties.Resources.MeldungSenden, "INI") :
                        Properties.Resources.Fehler + ": " + string.Format(Properties.Resources.MeldungSenden, "INI")),
                    MessageBoxButtons.OK,
                    (isOk ? MessageBoxIcon.Information : MessageBoxIcon.Stop));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.ToString(),
                    Properties.Resources.Fehler);
            }
        }

        /// <summary>
        /// Two modal steps: a file dialog for the public certificate, then FormDisplayCertDetails1
        /// for the matching private key file and its password. Returns false on cancel in either
        /// step. The outs are cleared first, so callers then get empty strings, although
        /// publicKeyCert is already set when only the second dialog is cancelled.
        /// </summary>
        private bool GetKeyFilesFromUser(
            out string pubKeyFile, out string privateKeyFile, out string privateKeyFilePwd,
            out ClassCertificate1 publicKeyCert, string titleExt)
        {
            pubKeyFile = privateKeyFile = privateKeyFilePwd = String.Empty;
            publicKeyCert = null;

            // Let user select certificate file
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.Filter = Properties.Resources.Zertifikat +
                " (*.cer)|*.cer|" + Properties.Resources.AlleDateien + " (*.*)|*.*";
            dlg.DefaultExt = "*.cer";
            dlg.Multiselect = false;
            // titleExt tells the user which key is wanted, for example " (Sign - for INI)".
            dlg.Title = Properties.Resources.WaehleZertifikatMitOeffentlichemSchluessel + titleExt;
            if (DialogResult.OK != dlg.ShowDialog())
                return false;
            pubKeyFile = dlg.FileName;

            // Let user select related private key file (by reading certificate)
            FormDisplayCertDetails1 dlg2 = new FormDisplayCertDetails1(cultureInfo);
            // The certificate object is created once and shared between the details dialog and the
            // caller's out parameter.
            dlg2.publicKeyCert = publicKeyCert = new ClassCertificate1(pubKeyFile);
            dlg2.ShowDialog(this);
            if (dlg2.DialogResult != DialogResult.OK)
                return false;
            // The private key file and password come from the details dialog and are returned only
            // after it closed with OK.
            privateKeyFile = dlg2.PrivateKeyFilename;
            privateKeyFilePwd = dlg2.PrivateKeyFilenamePwd;

            return true;
        }

        /// <summary>
        /// HIA for banks recognised by ClassFrenchDialect. It builds a V2 HIA request with the
        /// extra true argument, then posts and checks it like the other steps, with no logging.
        /// Success moves to state 2; a reply that cannot be parsed goes to the outer catch.
        /// </summary>
        private void SendHiaMsgFrenchWay()
        {
            try
            {
                ClassOrderTypeHiaData requestObj = new ClassOrderTypeHiaData(
                    hostId, partnerId, userid, configUser, ebicsVersion, true);
                string request;
                requestObj.CreateXml(out request);

                ClassTestEbicsMessage1 inspect = new ClassTestEbicsMessage1(request);
                inspect.AnalyseMessage();
                inspect.DisplayDebugResult("Validation Result: HIA Message to send.");

                // Send request
                ClassHttp http = new ClassHttp();
                string response;
                http.Post(protocol, dns, port, path, request, out response, -1, logFileFullPath);

                ClassTestEbicsMessage1 inspect1 = new ClassTestEbicsMessage1(response);
                inspect1.AnalyseMessage();
                inspect1.DisplayDebugResult("Validation Result: Response on HIA Message.");

                // Analyse response
                string headerReturnCode;
                string reportTextCode;
                string reportTextText;
                string bodyReturnCode;
                InterpreteEbicsResponse(
                    response, out headerReturnCode, out reportTextCode, out reportTextText, out bodyReturnCode);
                bool isOk = (headerReturnCode == "000000") &&
                            (reportTextCode == "[EBICS_OK]") &&
                            (bodyReturnCode == "000000");
                // Save request OK state
                if (isOk)
                {
                    ErfolgHiaMeldungSpeichern();
                }

                // Display response
                string msg = String.Format(Properties.Resources.DieUebermittlungWar +
                    " {1}.\r\n\n\r" + Properties.Resources.DetailsTechnischeRueckmeldungen + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {2}\r\n\t" +
                    Properties.Resources.ReportText + ": {3} ('{4}')\r\n" +
                    Properties.Resources.DetailsFachlicheRueckmeldung + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {5}",
                    "HIA",
                    (isOk ? Properties.Resources.erfolgreich : Properties.Resources.fehlerhaft),
                    headerReturnCode, reportTextCode, reportTextText, bodyReturnCode);
                System.Windows.Forms.MessageBox.Show(
                    msg,
                     (isOk ? string.Format(Properties.Resources.MeldungSenden, "HIA") :
                        Properties.Resources.Fehler + ": " + string.Format(Properties.Resources.MeldungSenden, "HIA")),
                    MessageBoxButtons.OK,
                    (isOk ? MessageBoxIcon.Information : MessageBoxIcon.Stop));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.ToString(),
                    Properties.Resources.Fehler);
            }
        }

        /// <summary>
        /// A successful H3K stores the certificate files and moves straight to state 3, so no
        /// separate INI, HIA and letter steps are recorded. ReadDatabase then reloads the
        /// configuration that SaveInitstate has written.
        /// </summary>
        private void ErfolgH3KMeldungSpeichern(string certPublicKey, string certPrivateKey, string pwdCertPrivateKey)
        {
            int initState = 3;
            configUser.SaveInitstate(ref initState, certPublicKey, certPrivateKey, pwdCertPrivateKey);
            SetControlsInitStateDependent(initState);
            ReadDatabase();
        }

        /// <summary>
        /// Pattern shared by all Erfolg methods: a local initState shadows the field and goes by
        /// ref into SaveInitstate, and whatever value it holds afterwards drives
        /// SetControlsInitStateDependent. The initState field keeps its loaded value.
        /// </summary>
        private void ErfolgIniMeldungSpeichern()
        {
            int initState = 1;
            configUser.SaveInitstate(ref initState);
            SetControlsInitStateDependent(initState);
        }

        /// <summary>
        /// Resets the contract to the start, with only the INI button active.
        /// </summary>
        private void ErfolgSprMeldungSpeichern()
        {
            int initState = 0;
            configUser.SaveInitstate(ref initState);
            SetControlsInitStateDependent(initState);
        }

        /// <summary>
        /// State 1 for the French-style INI, which stores all three key pairs and then reloads the
        /// configuration so later steps see them.
        /// </summary>
        private void ErfolgIniMeldungSpeichern(
            string pubKeyFileSign, string privateKeyFileSign, string privateKeyFilePwdSign,
            string pubKeyFileAuth, string privateKeyFileAuth, string privateKeyFilePwdAuth,
            string pubKeyFileCrypt, string privateKeyFileCrypt, string privateKeyFilePwdCrypt
            )
        {
            int initState = 1;
            configUser.SaveInitstate(
                ref initState,
                pubKeyFileSign, privateKeyFileSign, privateKeyFilePwdSign,
                pubKeyFileAuth, privateKeyFileAuth, privateKeyFilePwdAuth,
                pubKeyFileCrypt, privateKeyFileCrypt, privateKeyFilePwdCrypt
                );
            SetControlsInitStateDependent(initState);
            ReadDatabase();
        }

        /// <summary>
        /// State 2: INI and HIA done, key letter next.
        /// </summary>
        private void ErfolgHiaMeldungSpeichern()
        {
            int initState = 2;
            configUser.SaveInitstate(ref initState);
            SetControlsInitStateDependent(initState);
        }

        /// <summary>
        /// State 3: key letter created or saved, HPB next.
        /// </summary>
        private void ErfolgGenerateKeyLetterSpeichern()
        {
            int initState = 3;
            configUser.SaveInitstate(ref initState);
            SetControlsInitStateDependent(initState);
        }

        /// <summary>
        /// State 4: bank keys downloaded, acceptance next.
        /// </summary>
        private void ErfolgHpbMeldungSpeichern()
        {
            int initState = 4;
            configUser.SaveInitstate(ref initState);
            SetControlsInitStateDependent(initState);
        }

        /// <summary>
        /// State 5: bank keys accepted, setup complete.
        /// </summary>
        private void ErfolgAcceptBankKeySpeichern()
        {
            int initState = 5;
            configUser.SaveInitstate(ref initState);
            SetControlsInitStateDependent(initState);
        }

        /// <summary>
        /// Interprets Ebics-Xml-Respone.
        /// Header/ReturnCode is '000000' -> Ebics OK
        /// Body/ReturnCode is '000000' -> Technically ok and ebics backend acceptted the request.
        /// </summary>
        /// <param name="responseXml"></param>
        /// <param name="headerReturnCode"></param>
        /// <param name="reportTextCode"></param>
        /// <param name="reportTextText"></param>
        /// <param name="bodyReturnCode"></param>
        private void InterpreteEbicsResponse(
            string responseXml,
            out string headerReturnCode,
            out string reportTextCode,
            out string reportTextText,
            out string bodyReturnCode)
        {
            // The namespace depends on ebicsVersion, so the field must match the version of the
            // reply; otherwise no element is found and the header check throws.
            string ebicsXmlns = ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(responseXml);
            // GetElementsByTagName searches the whole document, so exactly one header element is
            // required; zero or several throw, with the raw response attached to the message.
            XmlNodeList nodeList = doc.GetElementsByTagName("header", ebicsXmlns);

            if (nodeList.Count != 1)
            {
                throw new Exception(
                    Properties.Resources.DieAntwortDesEbicsServersKannNichtInterpretiert +
                    " ('header')\r\n" + Properties.Resources.Antwort + ":\r\n" + responseXml);
            }

            // ReturnCode is searched among all descendants of header, so a second ReturnCode
            // anywhere inside the header also fails the count.
            XmlNodeList nodeList4ReturnCode = ((XmlElement)nodeList[0]).GetElementsByTagName("ReturnCode", ebicsXmlns);
            if (nodeList4ReturnCode.Count != 1)
                throw new Exception(
                    Properties.Resources.DieAntwortDesEbicsServersKannNichtInterpretiert +
                    " ('header/ReturnCode')\r\n" + Properties.Resources.Antwort + ":\r\n" + responseXml);
            headerReturnCode = ((XmlElement)nodeList4ReturnCode[0]).InnerText;

            XmlNodeList nodeList4ReportText = ((XmlElement)nodeList[0]).GetElementsByTagName("ReportText", ebicsXmlns);
            if (nodeList4ReportText.Count != 1)
                throw new Exception(
                    Properties.Resources.DieAntwortDesEbicsServersKannNichtInterpretiert +
                    " ('ReportText')\r\n" + Properties.Resources.Antwort + ":\r\n" + responseXml);
            string repText = ((XmlElement)nodeList4ReportText[0]).InnerText;
            // Splits at the first "]": "[EBICS_OK] OK" gives code "[EBICS_OK]" and text "OK". A
            // text without "]", or with "]" as its first character, becomes the code as a whole,
            // with empty text.
            int pos = repText.IndexOf("]");
            if (pos > 0)
            {
                // Report text is with text and code in parenthesis.
                reportTextCode = repText.Substring(0, pos + 1);
                reportTextText = repText.Substring(pos + 1).Trim();
            }
            else
            {
                // Only report text is available.
                reportTextCode = repText;
                reportTextText = String.Empty;
            }

            // 
            // Body
            // 
            nodeList = doc.GetElementsByTagName("body", ebicsXmlns);

            // The body needs the same single-element structure; its ReturnCode is the
            // business-level result that the callers compare with 000000.
            if (nodeList.Count != 1)
            {
                throw new Exception(
                    Properties.Resources.DieAntwortDesEbicsServersKannNichtInterpretiert +
                    " ('body')\r\n" + Properties.Resources.Antwort + ":\r\n" + responseXml);
            }

            nodeList4ReturnCode = ((XmlElement)nodeList[0]).GetElementsByTagName("ReturnCode", ebicsXmlns);
            if (nodeList4ReturnCode.Count != 1)
                throw new Exception(
                    Properties.Resources.DieAntwortDesEbicsServersKannNichtInterpretiert +
                    " ('body/ReturnCode')\r\n" + Properties.Resources.Antwort + ":\r\n" + responseXml);

            bodyReturnCode = ((XmlElement)nodeList4ReturnCode[0]).InnerText;
        }

        /// <summary>
        /// Copies the control values into the shared fields that every sender reads. It requires a
        /// selected ClassBasicComboItem in the bank combo and a selected protocol item, since both
        /// are dereferenced directly.
        /// </summary>
        private void CopyFromDialog()
        {
            // Copy data from dialog
            bic = ((ClassBasicComboItem)comboBoxBank.SelectedItem).Value;
            protocol = comboBoxProtocol.SelectedItem.ToString();
            dns = textBoxDns.Text;
            path = textBoxPath.Text;
            // The port text must be numeric: Convert.ToInt32 throws FormatException for text such
            // as "443a" and OverflowException beyond Int32.MaxValue.
            port = Convert.ToInt32(textBoxPort.Text);
            hostId = textBoxHostId.Text;
            partnerId = textBoxPartnerID.Text;
            userid = textBoxUserId.Text;
            // Positions are compared in the order H005, then H004; anything else is stored as
            // H003.
            if (comboBoxEbicsVersion.SelectedIndex == indexEbicsVersion30)
            {
                ebicsVersion = "H005";
            }
            else if (comboBoxEbicsVersion.SelectedIndex == indexEbicsVersion25)
            {
                ebicsVersion = "H004";
            }
            else
            {
                ebicsVersion = "H003";
            }
        }

        /// <summary>
        /// Returns true when nothing needs saving or the save succeeded. It returns false when the
        /// user declines or saving throws, and the step handlers abort on false.
        /// </summary>
        private bool SaveValues(bool askBeforeSave)
        {
            // IsDirty compares the current fields with the stored contract, so unchanged data is
            // never rewritten and no question is asked.
            if (!configUser.IsDirty(bic, protocol, dns, path, port, hostId, partnerId, userid, ebicsVersion))
                return true; // no changes

            if (askBeforeSave && System.Windows.Forms.MessageBox.Show(
                    Properties.Resources.DieNeuenParameterMuessenGespeichert + "\r\n" + 
                    Properties.Resources.AenderungenJetztSpeichern,
                    Properties.Resources.AenderungenSpeichern,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
            {
                return false;
            }

            // Save to database
            string bankName;
            string bankOrt;
            // Runs before the try, so a bank code that is missing from KommPartner.ini throws out
            // of SaveValues to its caller instead of returning false.
            GetBankNameOrtFromKommpartner(bic, out bankName, out bankOrt);
            try
            {
                configUser.SaveDataTableInstitute(bic, protocol, dns, path, port, hostId, partnerId, userid, bankName, bankOrt, ebicsVersion);
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.ToString(),
                    Properties.Resources.Fehler,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// Two-step lookup in KommPartner.ini: section "ebics_&lt;bic&gt;" names, in its Section
        /// key, another section that holds Name and Ort. For bic 700 it reads Section from
        /// [ebics_700], say X, and then Name and Ort from [X].
        /// </summary>
        private void GetBankNameOrtFromKommpartner(string bic, out string bankName, out string bankOrt)
        {
            const int maxLength = 254;

            // Read section
            string filename = Path.Combine(valnerelInstallPath, "KommPartner.ini");
            StringBuilder Section = new StringBuilder(maxLength + 1);
            string sectionName = "ebics_" + bic;
            ClassNativeMethods.GetPrivateProfileStringA(
                sectionName, "Section", "", Section, maxLength, filename);
            // A missing or empty Section entry is an error, because without it there is no name or
            // place to store with the contract.
            if (String.IsNullOrEmpty(Section.ToString()))
                throw new Exception(string.Format("Cannot find section [{0}] in KommPartner.ini.", sectionName));

            StringBuilder name = new StringBuilder(maxLength + 1);
            ClassNativeMethods.GetPrivateProfileStringA(
                Section.ToString(), "Name", "", name, maxLength, filename);
            bankName = name.ToString();
            StringBuilder ort = new StringBuilder(maxLength + 1);
            ClassNativeMethods.GetPrivateProfileStringA(
                Section.ToString(), "Ort", "", ort, maxLength, filename);
            bankOrt = ort.ToString();
        }

        /// <summary>
        /// Checks the text boxes in a fixed order and stops at the first failure, whose field
        /// already has focus. An ArgumentException is shown with its field name and message; any
        /// other exception is shown in full. Returns true only if every field passed.
        /// </summary>
        private bool ValidateUsersData()
        {
            try
            {
                ValidateField(textBoxDns, "DNS");
                ValidateField(textBoxPort, "Port");
                // bic is the shared field from the last load or copy, not the current combo
                // selection. For codes 4835 and 5881 a blank path is turned into an empty string
                // and accepted.
                if ((bic == "4835" || bic == "5881") && String.IsNullOrWhiteSpace(textBoxPath.Text))
                {
                    textBoxPath.Text = string.Empty;
                }
                else
                {
                    ValidateField(textBoxPath, "Path");
                }
                ValidateField(textBoxHostId, "Host ID");
                ValidateField(textBoxPartnerID, "Partner ID");
                ValidateField(textBoxUserId, "User ID");
                return true;
            }
            catch (ArgumentException ex)
            {
                // ParamName fills {0} and the exception message {1}; the field name comes from the
                // second argument of ValidateField.
                System.Windows.Forms.MessageBox.Show(
                    String.Format(Properties.Resources.EnhaeltEineUngueltigeEingabe + "\r\n({1})",
                    ex.ParamName, ex.Message),
                    Properties.Resources.Fehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex1.ToString(),
                    Properties.Resources.Fehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return false;
        }

        /// <summary>
        /// Empty text or any square bracket fails the check; the brackets catch untouched
        /// placeholders such as "[ID Bank]". Whitespace-only text passes.
        /// </summary>
        private void ValidateField(TextBox textBox, string fieldName)
        {
            string s = textBox.Text;
            if (String.IsNullOrEmpty(s))
            {
                textBox.Focus();
                throw new ArgumentException(Properties.Resources.FeldDarfNichtLeerSein, fieldName);
            }
            if (s.IndexOf('[') >= 0 || s.IndexOf(']') >= 0)
            {
                textBox.Focus();
                throw new ArgumentException(Properties.Resources.WertNachAngabenBankEingeben, fieldName);
            }
        }

        /// <summary>
        /// Sends the authentication and encryption keys (HIA) with the same flow as INI:
        /// validation, optional save, a separate path for ClassFrenchDialect banks, then a V2 or V3
        /// request without a signing step. Success moves to state 2.
        /// </summary>
        void ButtonSendHiaMsgClick(object sender, EventArgs e)
        {
            ClassLogger.DebugLog("###########################\r\n" +
                                 "\t\t\tSend HIA:\r\n" +
                                 "\t\t      ###########################");

            // If the log file path is not set, we need to set it.
            // For case, the dialog is not started from ebicsVeuMain dialog
            // we need set this file path for logging 'method body'.
            if (String.IsNullOrWhiteSpace(logFileFullPath))
            {
                logFileFullPath =
                    Path.Combine(
                        logPath,
                        String.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00")));
            }

            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = true;
            if (!SaveValues(askBeforeSave))
                return;

            if (ClassFrenchDialect.IsFrenchInstitute(this.bic))
            {
                SendHiaMsgFrenchWay();
                return;
            }

            try
            {
                string request = string.Empty;

                // Same version split as INI and HPB; only H005 builds ClassOrderTypeHiaDataV3 with
                // session parameters.
                if (ebicsVersion.CompareTo("H004") <= 0)
                {
                    #region EBICS 2.* call
                    // Create request
                    var request1 = new ClassOrderTypeHiaData(
                        hostId, partnerId, userid, configUser, ebicsVersion);
                    request1.CreateXml(out request);

                    ClassLogger.WriteLog("User pressed button 'Send 'HIa' message. EBICS V 2.x ('" +
                        ebicsVersion + "')", logFileFullPath);
                    #endregion EBICS 2.* call
                }
                else
                {
                    #region EBICS v3 call
                    // ############################
                    // Get EBICS V3 Params
                    // ############################
                    var requestParam = GetClassEbicsOrderParams("HIA");

                    // Create request
                    var request1 = new ClassOrderTypeHiaDataV3(
                        hostId, partnerId, userid, requestParam, configUser, ebicsVersion);
                    request1.CreateXml(out request);

                    ClassLogger.WriteLog("User pressed button 'Send 'HIA' message. EBICS V 3.0 ('" +
                        ebicsVersion + "')", logFileFullPath);
                    #endregion EBICS v3 call
                }

                ClassLogger.WriteLog("Request:\r\n'" + request + "')", logFileFullPath);
                ClassLogger.WriteLog(
                    string.Format("Parameter:\r\n\tHost ID: {0}\r\n\tPartner ID: {1}\r\n\tUser ID: {2}" +
                    "\r\n\tProtocol: {3}\r\n\tDNS: {4}\r\n\tPort: {5}\r\n\tPath: {6}",
                                  hostId, partnerId, userid, protocol, dns, port, path),
                                  logFileFullPath);

                ClassTestEbicsMessage1 inspect = new ClassTestEbicsMessage1(request);
                inspect.AnalyseMessage();
                inspect.DisplayDebugResult("Validation Result: HIA Message to send.");

                // Send request
                ClassHttp http = new ClassHttp();
                string response;
                http.Post(protocol, dns, port, path, request, out response, -1, logFileFullPath);
                ClassLogger.WriteLog("Response:\r\n'" + response + "'", logFileFullPath);

                ClassTestEbicsMessage1 inspect1 = new ClassTestEbicsMessage1(response);
                inspect1.AnalyseMessage();
                inspect1.DisplayDebugResult("Validation Result: Response on HIA Message.");

                // Analyse response
                string headerReturnCode;
                string reportTextCode;
                string reportTextText;
                string bodyReturnCode;
                try
                {
                    InterpreteEbicsResponse(
                        response, out headerReturnCode, out reportTextCode, out reportTextText, out bodyReturnCode);
                }
                catch (Exception ex)
                {
                    ClassLogger.WriteLog("Exception:\r\n" + ex.ToString() + ")", logFileFullPath);
                    System.Windows.Forms.MessageBox.Show(
                        ex.ToString() + "\r\n\r\n-----\r\nResponse:\r\n-----\r\n" + response,
                        Properties.Resources.Fehler);
                    return;
                }
                // Same three-part success rule; only a full success records state 2.
                bool isOk = (headerReturnCode == "000000") &&
                            (reportTextCode == "[EBICS_OK]") &&
                            (bodyReturnCode == "000000");
                // Save request OK state
                if (isOk)
                {
                    ErfolgHiaMeldungSpeichern();
                }

                // Display response
                string msg = String.Format(Properties.Resources.DieUebermittlungWar +
                    " {1}.\r\n\n\r" + Properties.Resources.DetailsTechnischeRueckmeldungen + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {2}\r\n\t" +
                    Properties.Resources.ReportText + ": {3} ('{4}')\r\n" +
                    Properties.Resources.DetailsFachlicheRueckmeldung + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {5}",
                    "HIA",
                    (isOk ? Properties.Resources.erfolgreich : Properties.Resources.fehlerhaft),
                    headerReturnCode, reportTextCode, reportTextText, bodyReturnCode);
                System.Windows.Forms.MessageBox.Show(
                    msg,
                     (isOk ? string.Format(Properties.Resources.MeldungSenden, "HIA") :
                        Properties.Resources.Fehler + ": " + string.Format(Properties.Resources.MeldungSenden, "HIA")),
                    MessageBoxButtons.OK,
                    (isOk ? MessageBoxIcon.Information : MessageBoxIcon.Stop));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.ToString(),
                    Properties.Resources.Fehler);
            }
        }

        /// <summary>
        /// Writes an HTML key letter from the INI and HIA keys to a temporary or user-chosen path
        /// and opens it with its associated program. The state moves to 3 only if opening succeeds.
        /// </summary>
        void ButtonCreateKeyFileLetterClick(object sender, EventArgs e)
        {
            // If the log file path is not set, we need to set it.
            // For case, the dialog is not started from ebicsVeuMain dialog
            // we need set this file path for logging 'method body'.
            if (String.IsNullOrWhiteSpace(logFileFullPath))
            {
                logFileFullPath =
                    Path.Combine(
                        logPath,
                        String.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00")));
            }

            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = true;
            if (!SaveValues(askBeforeSave))
                return;

            var fullPath = GetHtmlFullPath();
            // A null or empty path means GetHtmlFullPath has already told the user why no file can
            // be written.
            if (String.IsNullOrWhiteSpace(fullPath)) return;
            try
            {
                ClassKeyLetter keyLetter = new ClassKeyLetter(configUser.keysIni,
                                                              configUser.keysHiaAuth,
                                                              configUser.keysHiaCryp);
                keyLetter.CreateHtmlLetter(partnerId, userid, fullPath);

                ClassLogger.WriteLog("User pressed button 'Show/Print Customer Keys'. (Filename'" +
                    fullPath + "')", logFileFullPath);

                try
                {
                    // Every catch logs the error and rethrows it wrapped. The outer catch then
                    // shows the file path, and ErfolgGenerateKeyLetterSpeichern is skipped even
                    // though the letter file was already written.
                    System.Diagnostics.Process.Start(fullPath);
                }
                catch (System.ObjectDisposedException exInner)
                {
                    ClassLogger.WriteLog("Process.Start() Exception:\r\n" + exInner.ToString(), logFileFullPath);
                    throw new Exception("Cannot Process.Start().", exInner);
                }
                catch (System.InvalidOperationException exInner)
                {
                    ClassLogger.WriteLog("Process.Start() Exception:\r\n" + exInner.ToString(), logFileFullPath);
                    throw new Exception("Cannot Process.Start().", exInner);
                }
                catch (System.ComponentModel.Win32Exception exInner)
                {
                    ClassLogger.WriteLog("Process.Start() Exception:\r\n" + exInner.ToString(), logFileFullPath);
                    throw new Exception("Cannot Process.Start().", exInner);
                }
                catch (System.IO.FileNotFoundException exInner)
                {
                    ClassLogger.WriteLog("Process.Start() Exception:\r\n" + exInner.ToString(), logFileFullPath);
                    throw new Exception("Cannot Process.Start().", exInner);
                }
                catch (Exception exInner)
                {
                    ClassLogger.WriteLog("Process.Start() Exception:\r\n" + exInner.ToString(), logFileFullPath);
                    throw new Exception("Cannot Process.Start().", exInner);
                }

                ErfolgGenerateKeyLetterSpeichern();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Cannot show INI Letter:\r\n\r\nFile:\r\n" + fullPath + "\r\n\r\nException:\r\n" + ex.ToString(),
                    Properties.Resources.Fehler);
            }
        }

        /// <summary>
        /// Registers the contract through the native VALNEREL_AddContract call, but only once INI
        /// has succeeded, that is in state 1 or higher.
        /// </summary>
        internal void SaveContractInValnerelDb()
        {
            string uniqueInstCode;
            string ebicsUserId;
            string hostId;
            string partnerId;
            int contractState;
            configUser.GetData4ValnerelDb(
                out uniqueInstCode, out ebicsUserId, out hostId, out partnerId, out contractState);

            if (contractState < 1)
                return;

            // Output buffer with a capacity of 40 × 1024 = 40960 characters for the native call.
            StringBuilder contractKey = new StringBuilder(40 * 1024);

            ClassNativeMethods.VALNEREL_AddContract(
                dbDir,
                (int)ClassNativeMethods.VALNEREL_PAIRING_RLMODE.VALNEREL_PAIRMODE_DATFILE,
                uniqueInstCode,
                ebicsUserId,
                hostId,
                partnerId,
                String.Empty,
                String.Empty,
                String.Empty,
                contractKey
                );
        }

        /// <summary>
        /// Passes the institute code, host and partner to SetEbicsContractDetails. A negative state
        /// sends three empty strings instead, and unlike SaveContractInValnerelDb this also runs in
        /// state 0.
        /// </summary>
        internal void SaveContractDetailsInSwoxDll()
        {
            string uniqueInstCode;
            string ebicsUserId;
            string hostId;
            string partnerId;
            int contractState;
            configUser.GetData4ValnerelDb(
                out uniqueInstCode, out ebicsUserId, out hostId, out partnerId, out contractState);

            if (contractState < 0)
            {
                uniqueInstCode = hostId = partnerId = String.Empty;
            }

            ClassNativeMethods.SetEbicsContractDetails(uniqueInstCode, hostId, partnerId);
        }

        /// <summary>
        /// Setup from an existing certificate. The user picks a public certificate and its private
        /// key, an H3K request is built from them, and success stores the files and sets state 3
        /// directly.
        /// </summary>
        private void ButtonSendH3KMsgClick(object sender, EventArgs e)
        {
            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = true;
            if (!SaveValues(askBeforeSave))
                return;

            // Let user select certificate file
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.Filter = Properties.Resources.Zertifikat +
                " (*.cer)|*.cer|" + Properties.Resources.AlleDateien + " (*.*)|*.*";
            dlg.DefaultExt = "*.cer";
            dlg.Multiselect = false;
            dlg.Title = Properties.Resources.WaehleZertifikatMitOeffentlichemSchluessel;
            if (DialogResult.OK != dlg.ShowDialog())
                return;
            string pubKeyFile = dlg.FileName;

            // Let user select related private key file (by reading certificate)
            FormDisplayCertDetails1 dlg2 = new FormDisplayCertDetails1(cultureInfo);
            // The same two-dialog selection as GetKeyFilesFromUser, done inline; cancelling either
            // dialog sends nothing.
            dlg2.publicKeyCert = new ClassCertificate1(pubKeyFile);
            dlg2.ShowDialog(this);
            if (dlg2.DialogResult != DialogResult.OK)
                return;
            string privateKeyFile = dlg2.PrivateKeyFilename;
            string privateKeyFilePwd = dlg2.PrivateKeyFilenamePwd;

            try
            {
                // Request H3K, EBICS V 2.x
                ClassOrderTypeH3kData requestObj = new ClassOrderTypeH3kData(
                    hostId, partnerId, userid, configUser, ebicsVersion,
                    dlg2.publicKeyCert, privateKeyFile, privateKeyFilePwd);

                string request;
                requestObj.CreateXml(out request);

                ClassTestEbicsMessage1 inspect = new ClassTestEbicsMessage1(request);
                inspect.AnalyseMessage();
                inspect.DisplayDebugResult("Validation Result: H3K Message to send.");

                // Send request
                ClassHttp http = new ClassHttp();
                string response;
                http.Post(protocol, dns, port, path, request, out response, -1, logFileFullPath);

                ClassTestEbicsMessage1 inspect1 = new ClassTestEbicsMessage1(response);
                inspect1.AnalyseMessage();
                inspect1.DisplayDebugResult("Validation Result: Response on H3K Message.");

                // Analyse response
                string headerReturnCode;
                string reportTextCode;
                string reportTextText;
                string bodyReturnCode;
                // This call has no separate try, so a reply that cannot be parsed goes to the
                // outer catch and is shown without the raw response.
                InterpreteEbicsResponse(
                    response, out headerReturnCode, out reportTextCode, out reportTextText, out bodyReturnCode);
                bool isOk = (headerReturnCode == "000000") &&
                            (reportTextCode == "[EBICS_OK]") &&
                            (bodyReturnCode == "000000");
                // Save request OK state
                if (isOk)
                {
                    ErfolgH3KMeldungSpeichern(pubKeyFile, privateKeyFile, privateKeyFilePwd);
                }

                // Display response
                string msg = String.Format(Properties.Resources.DieUebermittlungWar +
                    " {1}.\r\n\n\r" + Properties.Resources.DetailsTechnischeRueckmeldungen + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {2}\r\n\t" +
                    Properties.Resources.ReportText + ": {3} ('{4}')\r\n" +
                    Properties.Resources.DetailsFachlicheRueckmeldung + ":\r\n\t" +
                    Properties.Resources.ReturnCode + ": {5}",
                    "H3K",
                    (isOk ? Properties.Resources.erfolgreich : Properties.Resources.fehlerhaft),
                    headerReturnCode, reportTextCode, reportTextText, bodyReturnCode);
                System.Windows.Forms.MessageBox.Show(
                    msg,
                    (isOk ? string.Format(Properties.Resources.MeldungSenden, "H3K") :
                        Properties.Resources.Fehler + ": " + string.Format(Properties.Resources.MeldungSenden, "H3K")),
                    MessageBoxButtons.OK,
                    (isOk ? MessageBoxIcon.Information : MessageBoxIcon.Stop));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.ToString(),
                    Properties.Resources.Fehler);
            }
        }

        /// <summary>
        /// Keeps the H3K button in line with the chosen version: items whose text starts with H004
        /// or H005 enable it, all others disable it. Exceptions, such as from a null selection, are
        /// swallowed and the button keeps its state.
        /// </summary>
        private void ComboBoxEbicsVersionSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var item = comboBoxEbicsVersion.SelectedItem.ToString();
                // A text shorter than four characters cannot carry a version code, so H3K is
                // disabled.
                if (item.Length < 4)
                {
                    // This should not happen.
                    buttonSendH3kMsg.Enabled = false;
                    return;
                }
                switch (item.Substring(0, 4))
                {
                    case "H005":
                    case "H004":
                        buttonSendH3kMsg.Enabled = true;
                        break;
                    case "H003":
                    default:
                        buttonSendH3kMsg.Enabled = false;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion event handling methods

        #region public methods

        /// <summary>
        /// Locks the contract by sending SPR through ExecuteEbicsJob after validation, optional
        /// save and a yes/no confirmation; declining any step sends nothing. This method does not
        /// change the init state.
        /// </summary>
        private void LockContract()
        {
            ClassLogger.DebugLog("###########################\r\n" +
                                 "\t\t\tSend SPR - Vertrag Sperren:\r\n" +
                                 "\t\t      ###########################");

            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = true;
            if (!SaveValues(askBeforeSave))
                return;

            if (DialogResult.Yes != System.Windows.Forms.MessageBox.Show(
                    "Soll der Vertrag gesperrt werden?",
                    "Sperren des Vertrages",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question))
            {
                return;
            }

            try
            {
                ExecuteEbicsJob("SPR", false);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.ToString(),
                    Properties.Resources.Fehler);
            }
        }

        /// <summary>
        /// Must be called before the form is shown. It supplies dbDir from contractPath, the
        /// install path for KommPartner.ini and the logging paths that Load and the senders need.
        /// bc becomes defaultBic only when positive, so 0 or -1 means no bank is preselected.
        /// </summary>
        internal void SetJobParameter(
            int jobNr, int jobCode, string jobDetail, string contractXml, string filename,
            string modemIniString, int bc,
            string logPath, string contractPath, string logFileFullPath, string valnerelInstallPath)
        {
            this.jobNr = jobNr;
            this.jobCode = jobCode;
            this.jobDetail = jobDetail;
            this.contractXml = contractXml;
            this.filename = filename;
            this.modemIniString = modemIniString;
            this.bc = bc;
            this.defaultBic = bc > 0 ? bc.ToString() : string.Empty;
            this.logPath = logPath;
            this.dbDir = contractPath;
            this.logFileFullPath = logFileFullPath;
            this.valnerelInstallPath = valnerelInstallPath;
        }

        private void buttonHtd_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Download htd file.
        /// </summary>
        private void DoEbicsHTD()
        {
            // Downloads HTD into dbDir as "<partner>.<user>.<host>.HTD.xml", for example
            // P1.U1.H1.HTD.xml. It uses the current shared fields and does not read the controls
            // first.
            try
            {
                string targetFile = Path.Combine(dbDir,
                    string.Format("{0}.{1}.{2}.HTD.xml", partnerId, userid, hostId));

                // The transaction count is fixed at one, so jobs[0] below is always the job that
                // was just run.
                int tmpNumberOfTransactions = 1;
                ClassEClientJob1[] jobs = new ClassEClientJob1[tmpNumberOfTransactions];
                // Do Transaction(s)
                for (int i = 0; i < tmpNumberOfTransactions; i++)
                {
                    // With no VALNEREL parameter, ReadJob builds the one-line remit text
                    // "0.EBICS=RCV(HTD)".
                    jobs[i] = this.ReadJob("RCV(HTD)", targetFile);
                    jobs[i].SetJobToLocalJob();
                }

                for (int i = 0; i < tmpNumberOfTransactions; i++)
                {
                    // Calc first/last flag
                    bool isFirst = (i == 0);
                    bool isLast = ((i + 1) == tmpNumberOfTransactions);

                    jobs[i].Execute(isFirst, isLast, i);

                    // Check result.
                    bool tmpCallSucceeded;
                    bool tmpGotData;
                    string tmpError;
                    jobs[0].GetResultParams(out tmpCallSucceeded, out tmpGotData, out tmpError);

                    // Log status.
                    string msg =
                        string.Format("Receive HTD: {0}\r\nGot data: {1}",
                        (tmpCallSucceeded ? "SUCCESS" : "FAILED"),
                        (tmpGotData ? "YES" : "NO"));
                    if (!String.IsNullOrEmpty(tmpError))
                    {
                        msg += "\r\n\r\nError: '" + tmpError + "'";
                    }
                    if (File.Exists(targetFile))
                    {
                        msg += "\r\n\r\nFile:\r\n'" + targetFile + "'";
                    }
                    System.Windows.Forms.MessageBox.Show(
                        msg, "Download HTD", MessageBoxButtons.OK,
                        (tmpCallSucceeded && tmpGotData ? MessageBoxIcon.Information : MessageBoxIcon.Stop));
                }
            }
            catch (Exception ex)
            {
                // Failures here are only written to the log; the user sees no message.
                ClassLogger.WriteLog(
                    "Cannot execute download HTD. Exception: " + ex.ToString(),
                    logFileFullPath);
            }
        }

        /// <summary>
        /// Gives the same day-based name that the handlers build inline, without a directory.
        /// </summary>
        private string GetLogFilenameOnly()
        {
            return string.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00"));
        }

        private ClassEClientJob1 ReadJob(string ebicsJob, string srcOrTargetFilename)
        {
            return ReadJob(ebicsJob, null, srcOrTargetFilename, null);
        }

        /// <summary>
        /// Builds a job for access 0. The remit text joins the access number and job, so job
        /// SND(XSG) gives "0.EBICS=SND(XSG)", and orderType is passed in as the custom parameter.
        /// </summary>
        private ClassEClientJob1 ReadJob(string ebicsJob, string orderType, string srcOrTargetFilename, string valnerelParam)
        {
            int accessId = 0;
            int convertWord = 259;
            string customParam = orderType;
            string statusRetrievalFile = string.Empty;
            string remitFilename = string.Format("{0}.EBICS={1}", accessId, ebicsJob);
            if (!String.IsNullOrEmpty(valnerelParam))
            {
                // With an VALNEREL parameter "X" a second line follows after CRLF:
                // "0.EBICS=RCV(HTD)\r\n0.FTXPARAM=X".
                remitFilename = string.Format("{0}.EBICS={1}\r\n{0}.FTXPARAM={2}", accessId, ebicsJob, valnerelParam);
            }
            ClassEClientJob1 job = new ClassEClientJob1(
                accessId,
                convertWord,
                customParam,
                statusRetrievalFile,
                contractXml,
                srcOrTargetFilename,
                remitFilename,
                bc,
                logPath, dbDir, logFileFullPath, valnerelInstallPath);
            return job;
        }

        /// <summary>
        /// Shortest form: no VALNEREL parameter and no file, so for uploads targetFile stays null.
        /// </summary>
        internal string ExecuteEbicsJob(string orderType, bool isDownload)
        {
            return ExecuteEbicsJob(orderType, null, isDownload, null);
        }

        internal string ExecuteEbicsJob(string orderType, string valnerelParameter, bool isDownload, string targetFile)
        {
            return ExecuteEbicsJob(orderType, valnerelParameter, isDownload, targetFile, null);
        }

        /// <summary>
        /// Runs one EBICS upload or download as a single ClassEClientJob1 and reports the result in
        /// a message box. Downloads get a fixed file name in dbDir; uploads keep targetFile as
        /// passed. It returns targetFile whether or not the job succeeded, and errors are logged
        /// and shown instead of thrown.
        /// </summary>
        internal string ExecuteEbicsJob(string orderType, string valnerelParameter, bool isDownload, string targetFile, string sourceFile)
        {
            try
            {
                // ##########################################
                // Build fixed(!!!) target filename.
                // ##########################################

                // Build ext.
                string ext = "xml";
                // C53 saves as zip, STA and PTK as txt, everything else as xml; a C53 download for
                // P1, U1 and H1 becomes P1.U1.H1.C53.zip.
                switch (orderType)
                {
                    case "C53":
                        ext = "zip";
                        break;
                    case "STA":
                    case "PTK":
                        ext = "txt";
                        break;
                    default:
                        ext = "xml";
                        break;
                }
                // Downloads always replace any passed targetFile with the standard name, so
                // callers must use the return value to find the file.
                if (isDownload)
                {
                    // build ebics-standard filename
                    targetFile = Path.Combine(dbDir,
                        string.Format("{0}.{1}.{2}.{3}.{4}", partnerId, userid, hostId, orderType, ext));
                }

                int tmpNumberOfTransactions = 1;
                ClassEClientJob1[] jobs = new ClassEClientJob1[tmpNumberOfTransactions];
                // Do Transaction(s)
                for (int i = 0; i < tmpNumberOfTransactions; i++)
                {
                    // For XSG the source file is handed over as the job file, and the target file
                    // takes the VALNEREL parameter slot. The remit text then carries
                    // "0.FTXPARAM=<target file>".
                    if (orderType == "XSG")
                    {
                        jobs[i] = this.ReadJob(
                            (isDownload ? "RCV" : "SND") + "(" + orderType + ")",
                            orderType, sourceFile, targetFile);
                    }
                    else
                    {
                        // Other order types pass targetFile as the job file and valnerelParameter
                        // as the optional second remit line; an SPR upload gives job text
                        // SND(SPR).
                        jobs[i] = this.ReadJob(
                            (isDownload ? "RCV" : "SND") + "(" + orderType + ")",
                            orderType, targetFile, valnerelParameter);
                    }
                    jobs[i].SetJobToLocalJob();
                }

                // Do download process for all transactions.
                for (int i = 0; i < tmpNumberOfTransactions; i++)
                {
                    // Calc first/last flag
                    bool isFirst = (i == 0);
                    bool isLast = ((i + 1) == tmpNumberOfTransactions);

                    jobs[i].Execute(isFirst, isLast, i);

                    // Check result.
                    bool tmpCallSucceeded;
                    bool tmpGotData;
                    string tmpError;
                    jobs[0].GetResultParams(out tmpCallSucceeded, out tmpGotData, out tmpError);

                    // Log status.
                    string msg = isDownload ?
                        string.Format("Receive {2}: {0}\r\nGot data: {1}\r\n\r\nError: '{3}'",
                        (tmpCallSucceeded ? "SUCCESS" : "FAILED"),
                        (tmpGotData ? "YES" : "NO"),
                        orderType,
                        tmpError) :
                        string.Format("Send {1}: {0}\r\n\r\nError: '{2}'",
                        (tmpCallSucceeded ? "SUCCESS" : "FAILED"),
                         orderType,
                         tmpError);

                    // The file line is added whenever the target exists, whether this job wrote it
                    // or it is left over from an earlier run.
                    if (File.Exists(targetFile))
                    {
                        msg += "\r\n\r\nFile:\r\n'" + targetFile + "'";
                    }
                    System.Windows.Forms.MessageBox.Show(
                        msg, string.Format("Download {0}", orderType), MessageBoxButtons.OK,
                        (tmpCallSucceeded && tmpGotData ? MessageBoxIcon.Information : MessageBoxIcon.Stop));
                }
            }
            catch (Exception ex)
            {
                string errString = string.Format("Cannot execute download {0}.\r\nException: ", orderType) + ex.ToString();
                ClassLogger.WriteLog(
                    errString,
                    logFileFullPath);
                System.Windows.Forms.MessageBox.Show(
                    errString,
                    string.Format("Download {0}", orderType),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            return targetFile;
        }
        #endregion public methods

        private void buttonVeu_Click(object sender, EventArgs e)
        {
        }

        private void SaveToolStripMenuItemClick(object sender, EventArgs e)
        {
            AcceptActualData();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CancelAction();
        }

        private void saveQuitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OkAction();
        }

        private void SperrenToolStripMenuItemClick(object sender, EventArgs e)
        {
            LockContract();
        }

        private void InfoAbholenToolStripMenuItemClick(object sender, EventArgs e)
        {
            DoEbicsHTD();
        }

        /// <summary>
        /// Asks for an order type and runs it as a download; anything not exactly three characters,
        /// such as "C5", is rejected before a job is built.
        /// </summary>
        private void TestDownloadsToolStripMenuItemClick(object sender, EventArgs e)
        {
            FormDwldAnyOrderType dlg = new FormDwldAnyOrderType();
            dlg.ShowDialog(this);
            if (String.IsNullOrWhiteSpace(dlg.orderType))
                return;
            string ebicsJob = dlg.orderType;
            if (ebicsJob.Length != 3)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Invalid EBICS Ordertype.", "Invalid EBICS Ordertype", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ExecuteEbicsJob(ebicsJob, true);
        }

        /// <summary>
        /// Test ebics bank signature folder functionality.
        /// </summary>
        private void TestVEUUnterschriftenmappeToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Create & call veu main dialog.
            FormEbicsVeuMain1 veuMain = new FormEbicsVeuMain1();
            // The template keeps a literal {0}, because that text is passed as a format argument:
            // for P1, U1 and H1 it becomes dbDir\P1.U1.H1.{0}.xml.
            string targetFileTemplate = Path.Combine(dbDir,
                    string.Format("{0}.{1}.{2}.{3}.xml",
                    partnerId, userid, hostId, "{0}"));

            // The VEU dialog receives this form itself, the file template and the contract's
            // version code.
            veuMain.formEbicsContract1 = this;
            veuMain.targetFileTemplate = targetFileTemplate;
            veuMain.contractEbicsVersion = ebicsVersion;
            veuMain.ShowDialog(this);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormAbout1 dlg = new FormAbout1();
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Runs an XSG upload for the files chosen in FormCreateAndSaveSignature1, and only if its
        /// OK was pressed. ExecuteEbicsJob puts the source file in the job-file slot and the target
        /// file in the parameter slot for XSG.
        /// </summary>
        private void lokaleSignaturErstellenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormCreateAndSaveSignature1 dlg = new FormCreateAndSaveSignature1();
            dlg.ShowDialog(this);

            if (!dlg.okPressed)
                return;

            // Send content of this file
            string sourceFile = dlg.sourceFile;
            // to this file
            string targetFile = dlg.targetFile;

            // Do EBICS XSG
            string orderType = "XSG";
            string valnerelParameter = string.Empty;
            ExecuteEbicsJob(orderType, valnerelParameter, false, targetFile, sourceFile);
        }

        /// <summary>
        /// Looks up the host row first by bank code and host ID together, then by bank code alone,
        /// taking the first match each time; returns null if neither matches. bc is compared as
        /// text, so an unset bc of -1 searches for "-1".
        /// </summary>
        private DataSetEbicsClient.DataTableEbicsHostsRow GetFinInstitute(int bc, string hostId)
        {
            // Select by bank ident and server ident.
            DataSetEbicsClient.DataTableEbicsHostsRow inst =
                    dataSetEbicsClient.DataTableEbicsHosts.Where(
                    fis => fis.Prpty_Iid == bc.ToString() && fis.EbicsHostId == hostId).FirstOrDefault();
            if (inst != null)
                return inst;

            // Select by bank ident only.
            inst = dataSetEbicsClient.DataTableEbicsHosts.Where(
                    fis => fis.Prpty_Iid == bc.ToString()).FirstOrDefault();
            return inst;
        }

        /// <summary>
        /// Loads the embedded institute data once, then resolves the session parameters of one
        /// administrative order type for the institute that matches bc and hostId. It returns null
        /// when no institute or no matching row exists, and the V3 senders pass that null straight
        /// into their request constructors.
        /// </summary>
        private ClassEbicsOrderParams GetClassEbicsOrderParams(string adminOrderType)
        {
            if (dataSetEbicsClient == null)
            {
                dataSetEbicsClient = new DataSetEbicsClient();
                using (Stream sr = GenerateStreamFromString(Vorlagen.EbicsClientInstanceData))
                {
                    dataSetEbicsClient.ReadXml(sr);
                }
            }

            // Get 'internal' id
            var inst = GetFinInstitute(bc, hostId);
            if (inst == null)
                return null;

            return GetOrderParamsFromV3AdminOrderType(adminOrderType, inst.Id);
        }

        /// <summary>
        /// Matches on the internal host ID and the order type, ignoring case and surrounding
        /// blanks, so " hpb" matches "HPB". The current value of this.filename goes into the result
        /// together with the row.
        /// </summary>
        private ClassEbicsOrderParams GetOrderParamsFromV3AdminOrderType(string adminOrderType, string internalHostId)
        {
            ClassEbicsOrderParams info = null;
            DataSetEbicsClient.EbicsServerIndividualSessionInfoRow infoRow =
                dataSetEbicsClient.EbicsServerIndividualSessionInfo.Where(
                s => s.HostId == internalHostId && s.AdminOrderType.ToUpper().Trim() == adminOrderType.ToUpper().Trim()).FirstOrDefault();
            if (infoRow != null)
            {
                info = new ClassEbicsOrderParams(infoRow, this.filename);
            }
            return info;
        }

        /// <summary>
        /// Create stream from a given string.
        /// </summary>
        /// <param name="stringData"></param>
        /// <returns></returns>
        internal static Stream GenerateStreamFromString(string stringData)
        {
            // The writer is flushed but not disposed, because disposing a StreamWriter also closes
            // the MemoryStream. Rewinding to 0 lets the reader start at the first byte, and the
            // writer's default encoding is UTF-8 without a byte order mark.
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(stringData);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        private void HCSKundenschlüsselErneuernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HCSRenewClientKeys();
        }

        /// <summary>
        /// The same lazy load as in GetClassEbicsOrderParams, so whichever runs first creates the
        /// shared data set.
        /// </summary>
        private void EbicsInstitutesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataSetEbicsClient == null)
            {
                dataSetEbicsClient = new DataSetEbicsClient();
                using (Stream sr = GenerateStreamFromString(Vorlagen.EbicsClientInstanceData))
                {
                    dataSetEbicsClient.ReadXml(sr);
                }
            }
            Form displayInstitutes = new FormEbicsInstituesTest();
            ((FormEbicsInstituesTest)displayInstitutes).dataSetEbicsClient = dataSetEbicsClient;
            displayInstitutes.ShowDialog(this);
        }

        /// <summary>
        /// Saves the key letter where the user chooses, suggesting the Documents folder and a name
        /// built from bic, host, partner and user, such as B1.H1.P1.U1.INI-Letter.htm. Success sets
        /// state 3, just as showing the letter does.
        /// </summary>
        private void SaveIniLetterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // If the log file path is not set, we need to set it.
            // For case, the dialog is not started from ebicsVeuMain dialog
            // we need set this file path for logging 'method body'.
            if (String.IsNullOrWhiteSpace(logFileFullPath))
            {
                logFileFullPath =
                    Path.Combine(
                        logPath,
                        String.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00")));
            }

            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = true;
            if (!SaveValues(askBeforeSave))
                return;

            var initPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var initFilename = bic + "." + hostId + "." + partnerId + "." + userid + ".INI-Letter.htm";
            var fullPath = Path.Combine(initPath, initFilename);

            saveFileDialog.InitialDirectory = initPath;
            saveFileDialog.FileName = initFilename;
            saveFileDialog.Filter = "HTML files (*.htm)|*.htm|All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.SupportMultiDottedExtensions = true;
            saveFileDialog.AddExtension = true;
            saveFileDialog.AutoUpgradeEnabled = true;
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.DefaultExt = "htm";
            // Cancelling the save dialog leaves both the files and the init state unchanged.
            if (DialogResult.OK != saveFileDialog.ShowDialog(this))
            {
                return;
            }
            fullPath = saveFileDialog.FileName;
            if (String.IsNullOrWhiteSpace(fullPath)) return;
            try
            {
                ClassKeyLetter keyLetter = new ClassKeyLetter(configUser.keysIni,
                                                              configUser.keysHiaAuth,
                                                              configUser.keysHiaCryp);
                keyLetter.CreateHtmlLetter(partnerId, userid, fullPath);

                ClassLogger.WriteLog("User requested 'INI-Letter; save as ...'. (Filename'" +
                    fullPath + "')", logFileFullPath);

                ErfolgGenerateKeyLetterSpeichern();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Cannot show INI Letter:\r\n\r\nFile:\r\n" + fullPath + "\r\n\r\nException:\r\n" + ex.ToString(),
                    Properties.Resources.Fehler);
            }
        }

        /// <summary>
        /// Renews the customer keys by sending HCS after validation, optional save and
        /// confirmation. filename is cleared first, even if the user then cancels, and that empty
        /// value is what GetOrderParamsFromV3AdminOrderType passes on afterwards.
        /// </summary>
        private void HCSRenewClientKeys()
        {
            filename = string.Empty;

            ClassLogger.DebugLog("###########################\r\n" +
                                 "\t\t\tSend HCS - Kundenschlüssel (automatisch) erneuern:\r\n" +
                                 "\t\t      ###########################");

            if (!ValidateUsersData())
                return;
            CopyFromDialog();
            bool askBeforeSave = true;
            if (!SaveValues(askBeforeSave))
                return;

            if (DialogResult.Yes != System.Windows.Forms.MessageBox.Show(
                    "Sollen die Kundenschlüssel erneuert werden?",
                    "Erneuern Kundenschlüssel",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question))
            {
                return;
            }

            try
            {
                ExecuteEbicsJob("HCS", false);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    ex.ToString(),
                    Properties.Resources.Fehler);
            }
        }

        /// <summary>
        /// Finds a writable place for the HTML letter: first a fresh temporary name, otherwise a
        /// folder the user picks, checked by creating and deleting IniLetter.html. Returns null
        /// when the user cancels or the check fails, after telling the user.
        /// </summary>
        private string GetHtmlFullPath()
        {

            var fullPath = string.Empty;

            try
            {
                // use windows temp path
                fullPath = Path.GetTempFileName();
                File.Delete(fullPath);
                fullPath += ".html";
                return fullPath;
            }
            catch (Exception)
            {
            }

            try
            {
                // Select useable folder by user
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    dlg.Description = "Select a path to store the EBICS ini letter.";
                    // Cancelling, or confirming without a folder, ends with a warning and null,
                    // and the caller then writes nothing.
                    if (dlg.ShowDialog() != DialogResult.OK || String.IsNullOrWhiteSpace(dlg.SelectedPath))
                    {
                        System.Windows.Forms.MessageBox.Show(
                            "No path selected to store the ini letter. Ini letter cannot be displayed.", "Show Ini Letter Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null; // no save path selected - so no save
                    }

                    fullPath = Path.Combine(dlg.SelectedPath, "IniLetter.html");
                    // Opening the file for writing and deleting it again proves write access
                    // before the letter is generated.
                    using (Stream stream = File.OpenWrite(fullPath))
                    {
                        stream.Close();
                    }
                    File.Delete(fullPath);
                    return fullPath;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Cannot create ini letter: '" + fullPath + "'\r\nException:\r\n" + ex.ToString(),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }
    }

}
