/*
 * Builds a panel of notification choices for one bank contract type. LoadFINotification reads an
 * embedded XML template and creates the matching ParentNotification subclass. It then adds a
 * label, info icon and combo box for each OrderNotification node, and a Hashtable records the XML
 * id attribute behind every row and entry. GetValnerelNotificationSType turns the current combo
 * choices into id parameters for that notification object. SetGUIfromDB restores choices from a
 * stored contract, GetGUIXml writes them back into a copy of the template, and CheckUserSelection
 * enables the caller's button once the required choices are made. LoadFINotification must run
 * first, because the other methods read the template, the Hashtable and the combo list it fills.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;

#endregion

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    /// <summary>
    /// User control whose fixed designer controls act as hidden templates; the rows actually shown
    /// are created at run time from the loaded notification XML.
    /// </summary>
    public class PanelNonSEPA : UserControl
    {
        #region Fields

        /// <summary>
        /// Clearing number from the latest load, kept as a string and compared literally ("770",
        /// "761", "769") before any numeric test.
        /// </summary>
        private string FIftxClearingNr;
        /// <summary>
        /// Contract type from the latest load; the same string selects the template and
        /// notification class in LoadFINotification and the cast in GetValnerelNotificationSType,
        /// so both switches must stay in step.
        /// </summary>
        private string FIftxContractType;
        /// <summary>
        /// Template document for the current contract; it stays empty when the contract type loads
        /// no template, and GetGUIXml then returns an empty string.
        /// </summary>
        public XmlDocument FINotificationXML;
        /// <summary>
        /// Instance of the notification subclass that matches the loaded template, created by
        /// reflection in FINotificationLoadXML.
        /// </summary>
        public ParentNotification FINotification;
        private const string XPath_Notification_OrderNotification = "Notification/OrderNotification";
        private const string XPath_Notification_SalaryPayment = "Notification/SalaryPayment";
        private const string XPath_Notification_Execution = "Notification/Execution";
        private const string XPath_Notification_AccountType = "Notification/AccountType";

        /// <summary>
        /// Maps "OrderNotification{i}" to the id attribute of the i-th OrderNotification node, and
        /// "OrderNotification{i}Item{j}" to the id of its j-th Item; for example the third entry of
        /// the second combo is keyed "OrderNotification1Item2".
        /// </summary>
        private Hashtable XmlIDs;
        /// <summary>
        /// These three lists grow together, one element per OrderNotification node, so index i in
        /// each belongs to the same row.
        /// </summary>
        private List<object> labels;
        private List<object> pboxes;
        private List<object> comboboxes;
        /// <summary>
        /// Result of the most recent CheckUserSelection call.
        /// </summary>
        public bool UserSelection;
        /// <summary>
        /// Button handed in by the caller and enabled once the choices are complete; a non-null
        /// value also marks that a load has already happened.
        /// </summary>
        private GlassButton UserButton;
        private IContainer components;
        public CheckBox cbPostExpress;
        public CheckBox cbPostSalary;
        /// <summary>
        /// The label, info picture and combo below are layout templates only: their positions,
        /// sizes and image are copied for each dynamic row while they themselves stay hidden.
        /// </summary>
        private Label lbOrderNotification;
        private PictureBox pictureBoxInfo;
        private GroupBox groupBox1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private CBOrderNotification cbOrderNotification1;

        #endregion

        #region Constructor

        public PanelNonSEPA()
        {
            // Designer setup must run first, since InitializeUI reads the controls it creates.
            InitializeComponent();
            InitializeUI();
        }

        private void InitializeUI()
        {
            //hide items need for displaying dynamic items in the right context 
            lbOrderNotification.Visible = false;
            // Hidden at start because they only serve as position templates for rows added later.
            cbOrderNotification1.Visible = false;
            pictureBoxInfo.Visible = false;

            // The account-type radio group starts hidden and is shown only for EFINANCE contracts.
            groupBox1.Visible = false;
            radioButton1.Visible = false;
            radioButton2.Visible = false;

            labels = new List<object>();
            comboboxes = new List<object>();
            pboxes = new List<object>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns 0 for "770"; 1 for "761", "8440" or any number from 80001 to 81999; and 2 for
        /// everything else. For example "80500" gives 1 and "82000" gives 2, since both bounds are
        /// exclusive. A value that is not numeric and matches neither literal makes Int32.Parse
        /// throw.
        /// </summary>
        public int GetMIROTROBankingGroup()
        {
            string aClearingNr = FIftxClearingNr;
            //0 = no group
            //1 = first group
            //2 = rest Group
            int result = 0;

            if (aClearingNr == "770")
            {
                result = 0;
            }
            else if (aClearingNr == "761" || aClearingNr == "8440" || (Int32.Parse(aClearingNr) > 80000 && Int32.Parse(aClearingNr) < 82000))
            {
                result = 1;
            }
            else
            {
                result = 2;
            }

            return result;
        }

        /// <summary>
        /// Collects one parameter per dynamic combo: the parsed XML id of the selected entry, or -1
        /// when nothing is selected. For example, if "OrderNotification0Item1" holds "4" and combo
        /// 0 shows its second entry, 4 is added. It then passes the list to the notification
        /// subclass chosen by contract type; types that load no template return null.
        /// </summary>
        public uint? GetValnerelNotificationSType()
        {
            uint? result = null;
            int s;
            List<int> parameters = new List<int>();
            int index = 0;
            foreach (var item in comboboxes)
            {
                int i = ((CBOrderNotification)item).comboBox1.SelectedIndex;
                // When the key is missing or its value does not parse, the error is logged and
                // this combo adds no entry, so the list comes out shorter than the combo count.
                try
                {
                    if (i >= 0)
                    {
                        int sData = int.Parse((string)XmlIDs["OrderNotification" + index + "Item" + i]);
                        parameters.Add(sData);
                    }
                    else
                    {
                        parameters.Add(-1);
                    }
                }
                catch (Exception ex)
                {
                    string aLogMsg = @"OrderNotification in htable not found";
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, aLogMsg, ex);
                }
                index++;
            }

            switch (FIftxContractType)
            {
                case "E-LINK ONBA":
                    // The cast relies on LoadFINotification having created this exact subclass for
                    // the same contract type; a different type here throws InvalidCastException.
                    s = ((ELinkONBANotification)FINotification).Parameter(parameters);
                    result = (uint)s;
                    break;
                case "EFINANCE":
                    s = ((PostFinanceNotification)FINotification).Parameter(parameters);
                    result = (uint)s;
                    break;
                case "SELLAZA.E-BANKING":
                    // Uses the same clearing-number grouping as LoadFINotification, so the cast
                    // matches the subclass that was loaded for group 1 or 2.
                    switch (GetMIROTROBankingGroup())
                    {
                        case 0: //no orderNotification needed
                            break;
                        case 1: // first group
                            s = ((MIROTROBaningFirstGroupNotification)FINotification).Parameter(parameters);
                            result = (uint)s;
                            break;
                        case 2: //rest group
                            s = ((MIROTROBankingRestNotification)FINotification).Parameter(parameters);
                            result = (uint)s;
                            break;
                        default:
                            break;
                    }

                    break;
                case "OFX":
                    s = ((UBSOFXNotification)FINotification).Parameter(parameters);
                    result = (uint)s;
                    break;
                case "FINNOVA":
                    s = ((FinnovaNotification)FINotification).Parameter(parameters);
                    result = (uint)s;
                    break;
                case "BCVNET":
                    s = ((EVVIZANetNotification)FINotification).Parameter(parameters);
                    result = (uint)s;
                    break;
                case "DIRECTNET":
                    s = ((DirectNetNotification)FINotification).Parameter(parameters);
                    result = (uint)s;
                    break;
                case "ALVIER":
                    s = ((AlvierNotification)FINotification).Parameter(parameters);
                    result = (uint)s;
                    break;
                case "AVALOQ":

                    // Clearing number "769" loads no Avaloq template, so no parameter is computed
                    // and the result stays null.
                    if (FIftxClearingNr != "769")
                    {
                        s = ((AvaloqNotification)FINotification).Parameter(parameters);
                        result = (uint)s;
                    }

                    break;

                case "INTERSYS":
                    break;
                case "E-LINK DATALINK":
                    break;

                default:
                    break;
            }
            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the named embedded resource as UTF-8 text, loads it into the given document, then
        /// creates the notification class through its parameterless constructor and feeds it the
        /// same text. A resource name that does not exist yields a null stream, and the
        /// StreamReader constructor then throws.
        /// </summary>
        private void FINotificationLoadXML(string fileName, Type notificationclass, ref XmlDocument xml)
        {
            string aXmlString;
            using (
                var aStreamReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName),
                    Encoding.UTF8))
            {
                aXmlString = aStreamReader.ReadToEnd();
            }
            xml.LoadXml(aXmlString);

            FINotification = (ParentNotification)Activator.CreateInstance(notificationclass);
            FINotification.LoadXml(aXmlString);
        }

        /// <summary>
        /// load the xml in the FINotificationXML, loads also the UI elements
        /// </summary>
        /// <param name="valnerelClearingNr"></param>
        /// <param name="contractType"></param>
        /// <param name="button"></param>
        public void LoadFINotification(string valnerelClearingNr, string contractType, ref GlassButton button)
        {
            // Calling again with the same clearing number after a successful load does nothing,
            // even if the contract type differs, so the rows and the current choices are kept.
            if (UserButton != null && FIftxClearingNr == valnerelClearingNr)
            {
                return;
            }

            FIftxClearingNr = valnerelClearingNr;
            FIftxContractType = contractType;
            UserButton = button;
            // Stays an empty document unless a case below loads a template; with an empty
            // document, no OrderNotification rows are built.
            XmlDocument aXMLNotification = new XmlDocument();

            int itemheight;
            int height;
            CBOrderNotification cbOrderNotification;
            Label aLabel;
            PictureBox aPictureBox;


            switch (FIftxContractType)
            {
                case "E-LINK ONBA":
                    FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationELinkONBA.xml", typeof(ELinkONBANotification), ref aXMLNotification);
                    break;

                case "EFINANCE":
                    FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationPostFinance.xml", typeof(PostFinanceNotification), ref aXMLNotification);
                    break;

                case "SELLAZA.E-BANKING":
                    switch (GetMIROTROBankingGroup())
                    {
                        case 0: //no orderNotification no Notification needed
                            break;
                        case 1:
                            FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationSELLAZA_EBankingFirst.xml", typeof(MIROTROBaningFirstGroupNotification), ref aXMLNotification);
                            break;
                        case 2:
                            FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationSELLAZA_EBankingRest.xml", typeof(MIROTROBankingRestNotification), ref aXMLNotification);
                            break;
                        default:
                            break;
                    }
                    break;

                case "OFX":
                    FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationUBSOFX.xml", typeof(UBSOFXNotification), ref aXMLNotification);
                    break;

                case "FINNOVA":
                    FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationFinnova.xml", typeof(FinnovaNotification), ref aXMLNotification);
                    break;

                case "BCVNET":
                    FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationEVVIZANet.xml", typeof(EVVIZANetNotification), ref aXMLNotification);
                    break;

                case "DIRECTNET":
                    FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationDirectNet.xml", typeof(DirectNetNotification), ref aXMLNotification);
                    break;

                case "ALVIER":
                    FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationAlvier.xml", typeof(AlvierNotification), ref aXMLNotification);
                    break;

                case "AVALOQ":

                    if (FIftxClearingNr != "769")
                    {
                        FINotificationLoadXML("ZalroRix.PaymentComponents.PCPayments.Resources.NotificationAvaloq.xml", typeof(AvaloqNotification), ref aXMLNotification);
                    }
                    break;

                case "INTERSYS":
                    break;
                case "E-LINK DATALINK":
                    break;

                default:
                    break;
            }

            if (aXMLNotification == null)
            {
                return;
            }
            FINotificationXML = aXMLNotification;


            // The express option applies only to DIRECTNET and EFINANCE; elsewhere it is also
            // disabled, so GetGUIXml records normal execution.
            if (contractType == "DIRECTNET" || contractType == "EFINANCE")
            {
                cbPostExpress.Visible = true;
                cbPostExpress.Enabled = true;
            }
            else
            {
                cbPostExpress.Visible = false;
                cbPostExpress.Enabled = false;
            }

            //hide radiobuttons if it is not efinance          
            if (contractType == "EFINANCE")
            {
                // Shown only for EFINANCE, which is also the only type for which
                // CheckUserSelection requires one of these radio buttons to be checked.
                groupBox1.Visible = true;
                radioButton1.Visible = true;
                radioButton2.Visible = true;
            }
            else
            {
                groupBox1.Visible = false;
                radioButton1.Visible = false;
                radioButton2.Visible = false;
            }

            // Old dynamic controls must be removed before new ones are added; otherwise lists from
            // an earlier contract type would remain, and GetValnerelNotificationSType and
            // CheckUserSelection would count them.
            ResetUI();
            // A fresh table is created so ids from the earlier template cannot be looked up under
            // the same keys.
            XmlIDs = new Hashtable();
            XmlNodeList anOrderNotificationList = FINotificationXML.SelectNodes(XPath_Notification_OrderNotification);

            // Row pitch is 120% of the template combo height, using integer arithmetic; a height
            // of 21 gives 21*120/100 = 25 pixels between rows.
            itemheight = cbOrderNotification1.Height * 120 / 100;
            height = 0;

            //dynamically create label and combobox
            SuspendLayout();

            // Label, Hint and Item/Text values in the template are resource keys, not display
            // text; they are resolved here against the Notifications resource set.
            ResourceManager resource = new ResourceManager("ZalroRix.PaymentComponents.PCPayments.Notifications", typeof(Strings).Assembly);
            int i = 0;
            foreach (XmlNode anOrderNotification in anOrderNotificationList)
            {
                string aLabel1 = resource.GetString(anOrderNotification.SelectSingleNode("Label").InnerXml);
                string hint;
                // An OrderNotification node without a Hint node gets an empty hint, which later
                // hides its info icon.
                if (anOrderNotification.SelectSingleNode("Hint") != null)
                {
                    hint = resource.GetString(anOrderNotification.SelectSingleNode("Hint").InnerXml);
                }
                else
                {
                    hint = String.Empty;
                }

                // The first attribute of the node is taken as its id, whatever that attribute is
                // named.
                string sData = anOrderNotification.Attributes[0].Value;
                string key = "OrderNotification" + i;
                XmlIDs.Add(key, sData);

                ArrayList arrayList = new ArrayList();

                XmlNodeList xmlNodeListItem = anOrderNotification.SelectNodes("Item/Text");

                aLabel = new Label();
                aLabel.Text = aLabel1;
                aPictureBox = new PictureBox();

                cbOrderNotification = new CBOrderNotification();
                // Every change in a dynamic combo re-runs CheckUserSelection, so the caller's
                // button follows the user's choices.
                cbOrderNotification.comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
                
                // j advances for every Item/Text node, whether or not its text was added to the
                // combo.
                int j = 0;
                foreach (XmlNode itemText in xmlNodeListItem)
                {
                    string aText = resource.GetString(itemText.InnerText);
                    // A text missing from the resources is logged and left out of the combo, but
                    // its id is still stored below.
                    if (aText != null)
                    {
                        arrayList.Add(aText);
                        cbOrderNotification.comboBox1.Items.Add(aText);
                    }
                    else
                    {
                        string aLogMsg = @"Reference to OrderNotification in resource not found";
                        string aData = string.Empty;
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, aLogMsg, aData);
                    }

                    // The id comes from the first attribute of the enclosing Item element, not
                    // from the Text node.
                    sData = itemText.ParentNode.Attributes[0].Value;
                    string keyItem = key + "Item" + j;
                    XmlIDs.Add(keyItem, sData);

                    j++;
                }

                //label and combo text posiition
                int x = lbOrderNotification.Location.X;
                // The template controls are read again on each pass, and each row is offset by
                // height, the total pitch of all rows placed so far.
                int y = lbOrderNotification.Location.Y;
                lbOrderNotification.Visible = false;

                int x1 = cbOrderNotification1.Location.X;
                int y1 = cbOrderNotification1.Location.Y;
                cbOrderNotification1.Visible = false;

                int x2 = pictureBoxInfo.Location.X;
                int y2 = pictureBoxInfo.Location.Y;
                pictureBoxInfo.Visible = false;

                // Row i is placed at the template positions moved down by i row pitches.
                aLabel.Location = new Point(x, y + height);
                aLabel.Size = lbOrderNotification.Size;
                aPictureBox.Location = new Point(x2, y2 + height);
                aPictureBox.Size = pictureBoxInfo.Size;
                aPictureBox.Image = pictureBoxInfo.Image;
                aPictureBox.Cursor = pictureBoxInfo.Cursor;
                aPictureBox.Tag = hint;
                // Without a hint, the combo starts at the icon's x position and is widened by x1 -
                // x2, so its right edge matches the template. For example, x1 = 200, x2 = 180 and
                // width 150 give width 170, still ending at 350.
                if (hint == string.Empty)
                {
                    aPictureBox.Visible = false;
                    cbOrderNotification.Location = new Point(x2, y1 + height);
                    cbOrderNotification.Size = new Size(cbOrderNotification1.Size.Width + x1 - x2, cbOrderNotification1.Size.Height);
                }
                else
                {
                    // Only rows with a hint respond to clicks; the hint text travels in the
                    // picture box Tag.
                    aPictureBox.Click += pbInfo_Click;
                    cbOrderNotification.Location = new Point(x1, y1 + height);
                }
                // Anchoring left and right makes each combo stretch when the panel is resized.
                cbOrderNotification.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                //add controls to panel
                Controls.Add(aLabel);
                Controls.Add(aPictureBox);
                Controls.Add(cbOrderNotification);

                //save controls in list, for cleaning purposes
                labels.Add(aLabel);
                pboxes.Add(aPictureBox);
                comboboxes.Add(cbOrderNotification);

                i++;
                height += itemheight;
            }
            // The control grows by the combined height of the rows just added, so a parent can
            // size around it.
            Size = new Size(Size.Width, Height + height);

            // Layout resumes without an immediate pass; PerformLayout then runs one pass for all
            // the added controls together.
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Takes the previous dynamic rows off the panel and starts empty lists, so later loops
        /// only see rows from the current template.
        /// </summary>
        private void ResetUI()
        {
            foreach (Control aControl in labels)
            {
                Controls.Remove(aControl);
            }
            foreach (Control aControl in pboxes)
            {
                Controls.Remove(aControl);
            }

            foreach (Control cbDropdown in comboboxes)
            {
                Controls.Remove(cbDropdown);
            }

            labels = new List<object>();
            comboboxes = new List<object>();
            pboxes = new List<object>();
        }

        /// <summary>
        /// set the gui values with data loaded from database
        /// </summary>
        public void SetGUIfromDB(int? ContractId)
        {
            // With no contract id, the current choices are left as they are.
            if (ContractId == null)
            {
                return;
            }

            // Reads the contract in read-only mode; its ConfigInfo is expected to hold XML shaped
            // like the output of GetGUIXml.
            Contract aContract = Contract.GetContract(ContractId.Value, DbOpenMode.ReadOnly);
            if (aContract != null)
            {
                string configinfo = aContract.ConfigInfo;
                XmlDocument aXmlDocument = new XmlDocument();
                if (string.IsNullOrEmpty(configinfo))
                {
                    return;
                }
                XmlNodeList aXmlNodelist;
                try
                {
                    aXmlDocument.LoadXml(configinfo);
                    aXmlNodelist = aXmlDocument.SelectNodes(XPath_Notification_OrderNotification);
                    int i = 0;
                    // The i-th stored OrderNotification sets the i-th dynamic combo to the
                    // position of its Item whose Selected is "1"; when several are "1", the last
                    // one wins. Setting SelectedIndex raises the change handler, so
                    // CheckUserSelection runs for each restored choice.
                    foreach (XmlNode anOrderNotification in aXmlNodelist)
                    {
                        ArrayList arrayList = new ArrayList();

                        XmlNodeList xmlNodeListItemSelected = anOrderNotification.SelectNodes("Item/Selected");
                        int j = 0;
                        foreach (XmlNode selected in xmlNodeListItemSelected)
                        {
                            if (selected.InnerText == "1")
                            {
                                ((CBOrderNotification)comboboxes[i]).comboBox1.SelectedIndex = j;
                            }
                            j++;
                        }
                        i++;
                    }

                }
                catch (Exception exc)
                {
                    string aLogMsg = exc.ToString();
                    string aData = configinfo;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, aLogMsg, aData);
                }
                aXmlNodelist = aXmlDocument.SelectNodes(XPath_Notification_AccountType + "/Option");
                if (aXmlNodelist != null)
                {
                    // Only the first Option is read: a first attribute of "1" checks radioButton1,
                    // and any other value checks radioButton2.
                    if (radioButton1.Enabled == true && aXmlNodelist.Count > 0)
                    {
                        try
                        {
                            // Checking radioButton1 runs its handler, which uses the first two
                            // combos; with fewer rows, that error is logged by the catch below.
                            if (aXmlNodelist[0].Attributes[0].Value == "1")
                            {
                                radioButton1.Checked = true;
                                radioButton2.Checked = false;
                            }
                            else
                            {
                                radioButton1.Checked = false;
                                radioButton2.Checked = true;
                            }
                        }
                        catch (Exception exc)
                        {
                            string aLogMsg = exc.ToString();
                            string aData = configinfo;
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, aLogMsg, aData);
                        }
                    }
                }

                aXmlNodelist = aXmlDocument.SelectNodes(XPath_Notification_SalaryPayment + "/Checked");
                if (aXmlNodelist != null)
                {
                    // The first Checked node decides the salary box: "1" checks it, and any other
                    // text clears it.
                    if (cbPostSalary.Enabled == true && aXmlNodelist.Count > 0)
                    {
                        try
                        {
                            if (aXmlNodelist[0].InnerText == "1")
                            {
                                cbPostSalary.Checked = true;
                            }
                            else
                            {
                                cbPostSalary.Checked = false;
                            }
                        }
                        catch (Exception exc)
                        {
                            string aLogMsg = exc.ToString();
                            string aData = configinfo;
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, aLogMsg, aData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// set the GUI values to the XML
        /// </summary>
        public string GetGUIXml()
        {
            // Deserializes the current template into a new Notification object, stamps the panel's
            // state onto it and returns it serialized. An empty template returns an empty string,
            // and a template that fails to deserialize is logged and also returns an empty string.
            int i = 0;
            int j = 0;
            string aFINotificationXMLString = string.Empty;

            Notification aNotification = new Notification();

            try
            {
                aFINotificationXMLString = FINotificationXML.InnerXml;
                if (aFINotificationXMLString != string.Empty)
                {
                    aNotification = aNotification.DeserializeObject(aFINotificationXMLString);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                string aData = string.Empty;
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Error in NotificationXML", aData);
                return string.Empty;
            }

            int AccountTypeIndex = 0;
            int SalaryPaymentIndex = 0;
            // -1 means no OrderNotification item has been found yet. The other indexes use 0 both
            // as their default and as their not-found value, so each one is checked by type before
            // it is used.
            int OrderNotificationIndex = -1;
            int ExecutionIndex = 0;

            var execution = new NotificationExecution();
            var orderNotification = new NotificationOrderNotification();
            var salaryPayment = new NotificationSalaryPayment();
            var accountType = new NotificationAccountType();


            //loop is because the exact indexes are not known so you have to checking the whole node (exept AccountingType which can only be at the begining)
            for (i = 0; i < aNotification.Items.Length; i++)
            {
                if (aNotification.Items[i].GetType() == accountType.GetType())
                {
                    // The account type is only ever read from position 0; it is used only if the
                    // item there really is an account type.
                    AccountTypeIndex = 0;
                }
                if (aNotification.Items[i].GetType() == salaryPayment.GetType() && SalaryPaymentIndex == 0)
                {
                    //set the index to the first notification that found if in the xml are more than 1 notification
                    SalaryPaymentIndex = i;
                }

                if (aNotification.Items[i].GetType() == orderNotification.GetType() && OrderNotificationIndex == -1)
                {
                    //set the index to the first notification that found if in the xml are more than 1 notification
                    OrderNotificationIndex = i;
                }

                if (aNotification.Items[i].GetType() == execution.GetType() && ExecutionIndex == 0)
                {
                    //set the index to the first notification that found if in the xml are more than 1 notification
                    ExecutionIndex = i;
                }
            }

            if (aNotification.Items[AccountTypeIndex].GetType() == accountType.GetType())
            {
                accountType = (NotificationAccountType)aNotification.Items[AccountTypeIndex];
                if (radioButton1.Checked)
                {
                    // Option[0] holds PrivateAccount and Option[1] holds BusinessAccount; each is
                    // written as "1" or "0" from its radio button.
                    accountType.Option[0].PrivateAccount = "1";
                }
                else
                {
                    accountType.Option[0].PrivateAccount = "0";
                }
                if (radioButton2.Checked)
                {
                    accountType.Option[1].BusinessAccount = "1";
                }
                else
                {

                    accountType.Option[1].BusinessAccount = "0";
                }
            }


            if (aNotification.Items[SalaryPaymentIndex].GetType() == salaryPayment.GetType())
            {
                salaryPayment = (NotificationSalaryPayment)aNotification.Items[SalaryPaymentIndex];
                if (cbPostSalary.Checked)
                {
                    salaryPayment.Checked = "1";
                }
                else
                {
                    // An unchecked salary box is written as an empty string, not "0".
                    salaryPayment.Checked = "";
                }
            }

            if (aNotification.Items[ExecutionIndex].GetType() == execution.GetType())
            {
                execution = (NotificationExecution)aNotification.Items[ExecutionIndex];
                if (cbPostExpress.Checked)
                {
                    // Express checked selects Express; otherwise Normal is selected, and Priority
                    // is always "0".
                    execution.Option[0].Normal = "0";
                    execution.Option[1].Priority = "0";
                    execution.Option[2].Express = "1";
                }
                else
                {
                    execution.Option[0].Normal = "1";
                    execution.Option[1].Priority = "0";
                    execution.Option[2].Express = "0";
                }
            }

            // Combo i is matched to the OrderNotification item at OrderNotificationIndex + i. This
            // relies on those items being consecutive in the template and in the same order in
            // which the rows were built.
            for (i = 0; i < comboboxes.Count; i++)
            {

                j = ((CBOrderNotification)comboboxes[i]).comboBox1.SelectedIndex;

                orderNotification = (NotificationOrderNotification)aNotification.Items[OrderNotificationIndex + i];

                // Marks only the selected position with "1"; for example j = 2 with four items
                // gives 0, 0, 1, 0. With no selection (j = -1), every item gets "0".
                for (int t = 0; t < orderNotification.Item.Length; t++)
                {
                    if (t == j)
                    {
                        orderNotification.Item[t].Selected = "1";
                    }
                    else
                    {
                        orderNotification.Item[t].Selected = "0";
                    }
                }
            }
            // The serialized object is returned; FINotificationXML itself is not updated here.
            aFINotificationXMLString = aNotification.SerializeObject(aNotification);
            return aFINotificationXMLString;
        }

        /// <summary>
        /// Reports false when an EFINANCE contract has no account type chosen, or when any enabled
        /// combo has no selection. Control.Enabled also reads false when the parent control is
        /// disabled, so rows switched off by radioButton1 are skipped. This method only ever
        /// enables the caller's button; disabling it happens in radioButton1_CheckedChanged.
        /// </summary>
        public bool CheckUserSelection()
        {
            UserSelection = true;

            if (FIftxContractType == "EFINANCE" && !radioButton1.Checked && !radioButton2.Checked)
            {
                UserSelection = false;
            }

            foreach (var item in comboboxes)
            {
                if (((CBOrderNotification)item).comboBox1.Enabled)
                {
                    if (((CBOrderNotification)item).comboBox1.SelectedIndex < 0)
                    {
                        UserSelection = false;
                        break;
                    }
                }
            }

            if (UserSelection)
            {
                //Enable the NextPage buttons
                if (UserButton != null)
                    UserButton.Enabled = true;

                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Events

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckUserSelection();
        }

        private void pbInfo_Click(object sender, EventArgs e)
        {
            // Shows the hint text that LoadFINotification stored in this icon's Tag.
            MessageBox.Show((string)((PictureBox)sender).Tag);
        }

        /// <summary>
        /// Checking radioButton1 clears the first two combos and disables them, so
        /// CheckUserSelection no longer requires them. Unchecking it enables them again and
        /// disables the caller's button until a new check succeeds. Both paths need at least two
        /// dynamic rows.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                ((CBOrderNotification)comboboxes[0]).comboBox1.SelectedIndex = -1;
                ((CBOrderNotification)comboboxes[0]).Enabled = false;
                ((CBOrderNotification)comboboxes[1]).comboBox1.SelectedIndex = -1;
                ((CBOrderNotification)comboboxes[1]).Enabled = false;
            }
            else
            {

                ((CBOrderNotification)comboboxes[0]).Enabled = true;
                ((CBOrderNotification)comboboxes[1]).Enabled = true;
                // The button is turned off at once, because the combos that were just enabled are
                // still empty.
                if (UserButton != null)
                    UserButton.Enabled = false;

            }
            CheckUserSelection();
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // Checking either radio button raises both CheckedChanged events, so this check runs
            // alongside the one in the radioButton1 handler.
            CheckUserSelection();

        }

        #endregion

        /// <summary>
        /// Disposes the designer component container before the base control releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: ApplyResources takes text, positions and sizes from this control's
        /// resources, and InitializeUI later hides the template controls created here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PanelNonSEPA));
            cbPostExpress = new CheckBox();
            cbPostSalary = new CheckBox();
            lbOrderNotification = new Label();
            pictureBoxInfo = new PictureBox();
            groupBox1 = new GroupBox();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            cbOrderNotification1 = new CBOrderNotification();
            ((ISupportInitialize)pictureBoxInfo).BeginInit();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // cbPostExpress
            // 
            resources.ApplyResources(cbPostExpress, "cbPostExpress");
            cbPostExpress.Name = "cbPostExpress";
            cbPostExpress.UseVisualStyleBackColor = true;
            // 
            // cbPostSalary
            // 
            resources.ApplyResources(cbPostSalary, "cbPostSalary");
            cbPostSalary.Name = "cbPostSalary";
            cbPostSalary.UseVisualStyleBackColor = true;
            // 
            // lbOrderNotification
            // 
            resources.ApplyResources(lbOrderNotification, "lbOrderNotification");
            lbOrderNotification.Name = "lbOrderNotification";
            // 
            // pictureBoxInfo
            // 
            pictureBoxInfo.Cursor = Cursors.Hand;
            pictureBoxInfo.Image = Images.info;
            resources.ApplyResources(pictureBoxInfo, "pictureBoxInfo");
            pictureBoxInfo.Name = "pictureBoxInfo";
            pictureBoxInfo.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(radioButton2);
            groupBox1.Controls.Add(radioButton1);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // radioButton2
            // 
            resources.ApplyResources(radioButton2, "radioButton2");
            radioButton2.Name = "radioButton2";
            radioButton2.TabStop = true;
            radioButton2.UseVisualStyleBackColor = true;
            radioButton2.CheckedChanged += radioButton2_CheckedChanged;
            // 
            // radioButton1
            // 
            resources.ApplyResources(radioButton1, "radioButton1");
            radioButton1.Name = "radioButton1";
            radioButton1.TabStop = true;
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += radioButton1_CheckedChanged;
            // 
            // cbOrderNotification1
            // 
            resources.ApplyResources(cbOrderNotification1, "cbOrderNotification1");
            cbOrderNotification1.Name = "cbOrderNotification1";
            // 
            // PanelNonSEPA
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Controls.Add(pictureBoxInfo);
            Controls.Add(lbOrderNotification);
            Controls.Add(cbOrderNotification1);
            Controls.Add(cbPostSalary);
            Controls.Add(cbPostExpress);
            Name = "PanelNonSEPA";
            ((ISupportInitialize)pictureBoxInfo).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
