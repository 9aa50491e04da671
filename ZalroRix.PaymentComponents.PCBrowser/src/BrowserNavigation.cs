/*
 * Builds and runs a WinForms tree of e-banking links that drives an embedded browser.
 * LoadRootLinks merges finance-institute rows and user-defined links with the display positions
 * stored under the "EBankingLinks" settings section, and it adds group nodes. LoadLinkGroups then
 * fills those group nodes with every matching institute link. Clicking a node either navigates the
 * browser to the link's URL in the user's language or starts sentinel handling for it. A static
 * cache of bank names is shared by all instances and by the configuration dialog. Creating a
 * contract adds that contract's links to the settings and rebuilds the tree on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCBrowser.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using EntitySpaces.Core;

namespace ZalroRix.PaymentComponents.PCBrowser
{
    /// <summary>
    /// Keeps the control out of the designer toolbox; it is meant to be created in code with its
    /// navigation bar and browser view.
    /// </summary>
    [ToolboxItem(false)]
    public class BrowserNavigation : UserControl
    {
        BackgroundWorker backgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Target of every Navigate call in this class; the Load handler and node clicks use it, so
        /// it must be set before the control loads.
        /// </summary>
        private BrowserView browserView;
        private NavigateBar mainNaviBar;
        /// <summary>
        /// Static cache from clearing number to resolved bank name, shared by every instance and
        /// handed to the links dialog; empty lookup results are cached as well.
        /// </summary>
        static readonly Dictionary<String, String> bankNames = new Dictionary<String, String>();
        /// <summary>
        /// Set only after the first full tree build, so a contract event that arrives earlier does
        /// not trigger a reload.
        /// </summary>
        private bool navigationIsLoaded;
        /// <summary>
        /// All four group node names start with "node", and LoadRootLinks uses that prefix to tell
        /// group entries apart from link ids in the sorted list.
        /// </summary>
        private const String NODENAME_KANTONALBANKEN = "nodeKantonalbanken";
        private const String NODENAME_REGIONALBANKEN = "nodeRegionalbanken";
        private const String NODENAME_UEBRIGEBANKEN = "nodeUebrigeBanken";
        private const String NODENAME_ALL = "nodeAll";

        /// <summary>
        /// Konstanten für die Container-Nodes
        /// </summary>
        private static readonly String[] NODEGROUPS = {
            NODENAME_KANTONALBANKEN,
            NODENAME_REGIONALBANKEN,
            NODENAME_UEBRIGEBANKEN
        };

        public BrowserView BrowserView
        {
            get { return browserView; }
            set { browserView = value; }
        }

        public NavigateBar MainNaviBar
        {
            get { return mainNaviBar; }
            set { mainNaviBar = value; }
        }

        /// <summary>
        /// Written by ReloadComponent and read by OnContractChanged to decide whether a contract
        /// change should rebuild the tree.
        /// </summary>
        public bool NavigationIsLoaded
        {
            get { return navigationIsLoaded; }
            set { navigationIsLoaded = value; }
        }

        /// <summary>
        /// Instanziiert die Steuerung und stellt die Bezüge untereinander her.
        /// </summary>
        /// <param name="mainBar"></param>
        /// <param name="browser"></param>
        public BrowserNavigation(NavigateBar mainBar, BrowserView browser)
        {
            // Must run before anything touches treeView or imageList, because the designer code
            // creates them.
            InitializeComponent();
            this.BrowserView = browser;

            // Subscribes to a static event; Dispose removes this handler so the event does not
            // keep a disposed control alive.
            EventCenter.ContractChanged2 += OnContractChanged;
        }

        public void ReloadComponent()
        {
            // The flag is set only after the tree is built, so a contract change raised during the
            // build does not start a second reload.
            LoadRootLinks();
            navigationIsLoaded = true;
        }

        public void CloseAllOpenSessions()
        {
            if (backgroundWorker.IsBusy)
            {
                // Cancellation is only requested, not awaited; the method returns at once.
                backgroundWorker.CancelAsync();
            }
        }


        /// <summary>
        /// Lädt die Finanzinstitute aus den Konfigurationseinstellungen und
        /// erzeugt den entsprechenden Treenode.
        /// </summary>
        public void LoadRootLinks()
        {
            // Link-IDs sortieren: Aus Konfiguration kann eine beliebige Sortierung vorhanden sein
            SortedList<int, string> nodesSorted = new SortedList<int, string>();
            // Hashtabelle der konfigurierten TBFinanceLinks
            Dictionary<string, TBFinanceLinks> configuredLinks = new Dictionary<string, TBFinanceLinks>();
            // Hashtabelle der benutzerdefinierten Links (FinanceLinks)
            Dictionary<string, FinanceLinks> customLinks = new Dictionary<string, FinanceLinks>();

            // Becomes true only when at least one institute or custom link has a positive
            // configured position; group nodes alone never set it, so the default group layout is
            // used when no links are configured.
            bool useSortedList = false;

            // alle gatewayfähigen Links holen
            TBFinanceLinksCollection tbFinanceLinks = TBFinanceLinks.GetCollection();
            // Renames the rows to their resolved bank names and sorts them by name, so links that
            // end up with equal positions keep a name order.
            ApplyVALNERELBankName(tbFinanceLinks);
            // holt sich die aktuelle ProduktTyp BankId
            ProductInformation proInfo = ProductInformation.Get(DbOpenMode.ReadOnly);
            // A missing bank id becomes 0, which turns off the bank filter below and shows links
            // for all banks.
            Int32 productInformationBankId = proInfo.BankId ?? 0;

            // Runs before positions are read, so on the first start the default positions are
            // already in the settings when the loop below queries them.
            ReConfigureDefaultLinks();


            foreach (var tbFinanceLink in tbFinanceLinks)
            {
                // With a product bank id set, only links of that bank are shown; for example, with
                // id 7, a link with BankId 9 is skipped.
                if (productInformationBankId > 0 && tbFinanceLink.BankId != productInformationBankId)
                {
                    continue;
                }
                String dsn = tbFinanceLink.Dsn.ToString();
                // A missing entry yields -1; only positive positions are shown in the tree, so 0
                // or a negative value hides the link.
                Int32 displayOrder = Settings.GetProfileInt("EBankingLinks", dsn, -1);
                if (displayOrder > 0)
                {
                    try
                    {
                        
                        // Add throws ArgumentException on a repeated DSN before a position is
                        // reserved, so the duplicate is logged and left out of the tree.
                        configuredLinks.Add(dsn, tbFinanceLink);
                        // Die Nodes werden nach Konfigurationswert sortiert
                        // In den seltenen Fällen, in denen zwei Nodes die gleiche Position
                        // konfiguriert wurden, wird die Nummer eins höher gesetzt. Das hat
                        // dann eventuell zur Folge, dass der Wert nochmals hochgezählt wird
                        // das ist aber auch o.k..
                        while (nodesSorted.ContainsKey(displayOrder))
                        {
                            // Worked example: if A and B are both configured at 2, A takes 2 and B
                            // moves to 3; if C was already at 3, B ends at 4.
                            displayOrder++;
                        }
                        nodesSorted.Add(displayOrder, dsn);
                        useSortedList = true;
                    }
                    catch (ArgumentException ex)
                    {
                        ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.WARNING, ZalroRix.Shared.Core.Log.LogManager.LogType.PCBrowser,
                            "Ein konfigurierter GoOnline-Link wurde ignoriert, da der Link doppelt referenziert wurde. ISN:" + dsn, ex);
                    }
                }
            }

            // User-defined links are merged into the same position space as the institute links.
            FinanceLinksCollection customLinkCollection = FinanceLinks.LoadAll(DbOpenMode.ReadOnly);

            if (customLinkCollection == null)
            {
                // Returning here leaves the previously built tree untouched, and LoadLinkGroups is
                // not called either.
                return;
            }

            foreach (var customLink in customLinkCollection)
            {
                Int32 displayOrder = Settings.GetProfileInt("EBankingLinks", customLink.LinkId.ToString(), -1);
                if (displayOrder > 0)
                {
                    String isn = customLink.LinkId.ToString();
                    try
                    {
                        // Custom links are keyed by their LinkId string; a repeated id throws
                        // ArgumentException, which is logged below and skips the entry.
                        customLinks.Add(isn, customLink);

                        while (nodesSorted.ContainsKey(displayOrder))
                        {
                            displayOrder++;
                        }
                        nodesSorted.Add(displayOrder, isn);
                        useSortedList = true;
                    }
                    catch (ArgumentException ex)
                    {
                        Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.WARNING, Shared.Core.Log.LogManager.LogType.General,
                            "Der konfigurierter GoOnline-Link " + 
                            customLink.Bezeichnung + " (" + isn + ") wurde ignoriert, da der Link doppelt referenziert wurde.",  ex);
                    }
                }
            }

            // Container-Nodes: Die Knoten werden entsprechend ihrer Position in der Konfiguration eingefügt
            for (int i = 0; i < NODEGROUPS.Length; i++)
            {
                String dsn = NODEGROUPS[i];
                // Group nodes can be given their own position in the same settings section, and
                // they are placed among the links by the same collision rule.
                Int32 displayOrder = Settings.GetProfileInt("EBankingLinks", dsn, -1);
                if (displayOrder > 0)
                {
                    while (nodesSorted.ContainsKey(displayOrder))
                    {
                        displayOrder++;
                    }
                    nodesSorted.Add(displayOrder, dsn);
                }
            }

            // wenn die Sortierung nicht aus der Konfiguration stammt, z.B. beim ersten Start
            // dann generiere eine Liste aller Banken mit der Sortierung nach Name
            if (!useSortedList)
            {
                // These high keys put the three groups after links with normal configured
                // positions, in a fixed order.
                nodesSorted.Add(32764, NODENAME_KANTONALBANKEN);
                nodesSorted.Add(32765, NODENAME_REGIONALBANKEN);
                nodesSorted.Add(32766, NODENAME_UEBRIGEBANKEN);
            }

            // The all-links group gets the highest key, so it sorts after every other entry.
            nodesSorted.Add(32767, NODENAME_ALL);
            
            // The tree is cleared only after the sorted list is complete; group nodes are
            // recreated here and refilled by LoadLinkGroups.
            treeView.Nodes.Clear();

            // Bilde die Baumstruktur auf Grundlage der sortierten Liste ab
            foreach (KeyValuePair<int, string> node in nodesSorted)
            {
                String isn = node.Value;

                // Group entries become empty container nodes; their children are added afterwards
                // by LoadLinkGroups.
                if (isn.StartsWith("node"))
                {
                    TreeNode myNodeGroup = CreateNodeGroup(isn);
                    treeView.Nodes.Add(myNodeGroup);
                    continue;
                }                

                try
                {
                    // Institute links are looked up first; any id found in neither dictionary
                    // makes the indexer below throw KeyNotFoundException, which is logged, and the
                    // entry is skipped.
                    if (configuredLinks.ContainsKey(isn))
                    {
                        TBFinanceLinks mylink = configuredLinks[isn];
                        treeView.Nodes.Add(CreateLinkNode(mylink));
                    }
                    else
                    {
                        FinanceLinks mylink = customLinks[isn];
                        treeView.Nodes.Add(CreateLinkNode(mylink));
                    }
                }
                catch ( KeyNotFoundException ex)
                {
                    ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.WARNING, ZalroRix.Shared.Core.Log.LogManager.LogType.PCBrowser, 
                                             "Ein GoOnline-Link wurde ignoriert, da die Referenz nicht gefunden wurde. ID:" + isn, ex);
                    continue;
                }
            }

            // Subsets erzeugen
            LoadLinkGroups();
        }

        /// <summary>
        /// Fills the group nodes that LoadRootLinks created; it finds them by name among the
        /// top-level nodes, so it only has an effect after that method has built the tree.
        /// </summary>
        public void LoadLinkGroups()
        {
        
            TreeNode allNode = GetTreeRootNode(NODENAME_ALL);
            TreeNode kantonalbankenNode = GetTreeRootNode(NODENAME_KANTONALBANKEN);
            TreeNode regionalBanken = GetTreeRootNode(NODENAME_REGIONALBANKEN);
            TreeNode uebrigeBanken = GetTreeRootNode(NODENAME_UEBRIGEBANKEN);

            if (allNode == null)
            {
                // Without the all-links group there is nothing to fill, and none of the groups are
                // touched.
                return;
            }

            allNode.Nodes.Clear();

            if (kantonalbankenNode != null)
            {
                kantonalbankenNode.Nodes.Clear();
            }
            
            if (regionalBanken != null)
            {
                regionalBanken.Nodes.Clear();
            }


            // The rows are loaded again and renamed and sorted again, so the children under each
            // group appear in bank-name order.
            TBFinanceLinksCollection tbFinanceLinks = TBFinanceLinks.GetCollection();

            if (tbFinanceLinks != null)
            {
                ApplyVALNERELBankName(tbFinanceLinks);

                // holt sich die aktuelle ProduktTyp BankId
                ProductInformation proInfo = ProductInformation.Get(DbOpenMode.ReadOnly);
                Int32 productInformationBankId = proInfo.BankId ?? 0;

                foreach (var tbFinanceLink in tbFinanceLinks)
                {
                    // Applies the same product bank filter as LoadRootLinks, so the groups never
                    // show links that the top level would hide.
                    if (productInformationBankId > 0 && tbFinanceLink.BankId != productInformationBankId)
                    {
                        continue;
                    }
                    // Each group gets its own TreeNode instance, because a WinForms TreeNode can
                    // have only one parent at a time.
                    TreeNode mytreeNode = CreateLinkNode(tbFinanceLink);

                    //all Links
                    allNode.Nodes.Add(mytreeNode);

                    //Kantonalbanken
                    addLinkNodeForType(kantonalbankenNode, tbFinanceLink, 1);
                    //Regionalbanken
                    addLinkNodeForType(regionalBanken, tbFinanceLink, 2);
                    //Übrige Banken
                    addLinkNodeForType(uebrigeBanken, tbFinanceLink, 3);

                }
            }   
            
        }

        /// <summary>
        /// Zeigt den Dialog zur Konfiguration der Ebanking-Navigation an.
        /// </summary>
        public void ShowEditLinksDialog()
        {
            // The dialog gets the display text for each group key, in the same order as
            // NODEGROUPS.
            TBFinanceLinksSelector tbFinanceLinkSelector = new TBFinanceLinksSelector();
            Dictionary<String, String> groupNames = new Dictionary<String, String>();
            foreach (string nodeName in NODEGROUPS)
            {
                groupNames.Add(nodeName, GetGroupName(nodeName));
            }

            tbFinanceLinkSelector.GroupNames = groupNames;
            // The selector is given the same static name cache that ApplyVALNERELBankName fills, so it
            // sees the names already resolved.
            tbFinanceLinkSelector.BankNameCache = bankNames;

            // The tree is rebuilt only when the dialog is confirmed; on Cancel the current tree
            // stays as it is.
            if (tbFinanceLinkSelector.ShowDialog() == DialogResult.OK)
            {
                LoadRootLinks();
            }
        }

        /// <summary>
        /// Picks the page the browser opens first: the generic start URL, or, when the FinanceLink
        /// feature resolves to an institute row, that row's URL in the user's language.
        /// </summary>
        private String GetDefaultUrl()
        {
            String startURL = Strings.START_URL;

            // TFSA-10
            if (UserContext.Instance.IsEnabled(Feature.FinanceLink))
            {
                TBFinanceLinks tbFinanceLink = GetFinanceLinksByFeature();
                if (tbFinanceLink != null)
                {
                    // German is the base URL; another language replaces it only when its URL is
                    // non-empty, so an English user with an empty English URL still gets the
                    // German page.
                    startURL = tbFinanceLink.URLDe;
                    switch (UserContext.Instance.Language)
                    {
                        case Constants.UserLanguage.English:
                            if (tbFinanceLink.URLEn.Length > 0)
                            {
                                startURL = tbFinanceLink.URLEn;
                            }
                            break;
                        case Constants.UserLanguage.French:
                            if (tbFinanceLink.URLFr.Length > 0)
                            {
                                startURL = tbFinanceLink.URLFr;
                            }
                            break;
                        case Constants.UserLanguage.Italian:
                            if (tbFinanceLink.URLIt.Length > 0)
                            {
                                startURL = tbFinanceLink.URLIt;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return startURL;
        }

        /// <summary>
        /// Resolves the FinanceLink feature to a single institute row using the first enabled
        /// clearing number; it returns null when there is none or when the lookup fails.
        /// </summary>
        private TBFinanceLinks GetFinanceLinksByFeature()
        {
            TBFinanceLinks tbFinanceLink = null;

            IList<string> enabledVALNERELClearingNo =  UserContext.Instance.GetEnabledFinanceLinkClearingNr();
            // Only the first enabled clearing number is used, and an empty first entry means no
            // feature link. An empty list also means no feature link.
            if (enabledVALNERELClearingNo != null && enabledVALNERELClearingNo.Count > 0 && !String.IsNullOrEmpty(enabledVALNERELClearingNo[0]))
            {
                try 
                {
                    var tBFinanceLinksColl = TBFinanceLinks.GetTBFinanceLinksFromClearingNo(enabledVALNERELClearingNo[0]);
                    // An empty result makes the indexer throw; the catch below turns that into
                    // null and a warning, so callers fall back to their defaults.
                    tbFinanceLink = tBFinanceLinksColl[0];
                    if (tBFinanceLinksColl.Count > 1)
                    {
                        Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.WARNING, Shared.Core.Log.LogManager.LogType.PCBrowser, "Es ist mehr als ein GoOnline-Link für diese Clearing Nr. definiert!");
                    }
                }
                catch 
                {
                    tbFinanceLink = null;
                    Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.WARNING, Shared.Core.Log.LogManager.LogType.PCBrowser, "GoOnline-Link wurde über Feature 'FinanceLink' nicht gefunden für VALNEREL-ClearingNo: " + enabledVALNERELClearingNo[0]);
                }

                // Extra enabled clearing numbers are ignored apart from this warning.
                if (enabledVALNERELClearingNo.Count > 1)
                {
                    Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.WARNING, Shared.Core.Log.LogManager.LogType.PCBrowser, "Es ist mehr als ein GoOnline-Link für das Feature 'FinanceLink' definiert!");
                }
            }
            return tbFinanceLink;
        }

        /// <summary>
        /// Diese Methode stellt sicher, dass die Banklinks genau einmal konfiguriert werden.
        /// Da die Banklinks im Navigator die Reihenfolge nach Position nicht nach Name haben dürfen.
        /// </summary>
        void ReConfigureDefaultLinks()
        {
            // Runs once per settings store: after the first pass, the ConfiguredDefaultLinks flag
            // makes every later call return at once.
            const String SETTINGS_SECTION_FINANCEINSTITUTES = "EBankingLinks";
            if (Settings.GetProfileBool("PCBrowser", "ConfiguredDefaultLinks", false))
            {
                return;
            }

            // TFSA-10
            bool isDefaultLinkSet = true;
            if (UserContext.Instance.IsEnabled(Feature.FinanceLink))
            {
                TBFinanceLinks tbFinanceLink = GetFinanceLinksByFeature();
                if (tbFinanceLink != null)
                {
                    // The feature link replaces the whole section, so it becomes the only
                    // configured entry, at position 1; no group positions are written, so
                    // LoadRootLinks adds the groups at its fallback keys.
                    isDefaultLinkSet = false;
                    Settings.Delete(SETTINGS_SECTION_FINANCEINSTITUTES);
                    String dsn = tbFinanceLink.Dsn.ToString();
                    Settings.WriteProfileInt(SETTINGS_SECTION_FINANCEINSTITUTES, dsn, 1);
                }
            }

            if (isDefaultLinkSet)
            {
                // Without a feature link, the section is reset to four fixed link ids at positions
                // 1 to 4, followed by the three groups at 5 to 7.
                Settings.Delete(SETTINGS_SECTION_FINANCEINSTITUTES);
                Settings.WriteProfileInt(SETTINGS_SECTION_FINANCEINSTITUTES, "3", 1);
                Settings.WriteProfileInt(SETTINGS_SECTION_FINANCEINSTITUTES, "5", 2);
                Settings.WriteProfileInt(SETTINGS_SECTION_FINANCEINSTITUTES, "4", 3);
                Settings.WriteProfileInt(SETTINGS_SECTION_FINANCEINSTITUTES, "137", 4);
                Settings.WriteProfileInt(SETTINGS_SECTION_FINANCEINSTITUTES, NODENAME_KANTONALBANKEN, 5);
                Settings.WriteProfileInt(SETTINGS_SECTION_FINANCEINSTITUTES, NODENAME_REGIONALBANKEN, 6);
                Settings.WriteProfileInt(SETTINGS_SECTION_FINANCEINSTITUTES, NODENAME_UEBRIGEBANKEN, 7);
            }
            // The flag is written last, so if a step above throws, the defaults are applied again
            // on the next load.
            Settings.WriteProfileBool("PCBrowser", "ConfiguredDefaultLinks", true);
        }


        /// <summary>
        /// Retrieves the bank name by using the VALNEREL clearing number and sorts the links by name.
        /// </summary>
        /// <param name="tbFinanceLinks">The table with the bank instituts.</param>

        private static void ApplyVALNERELBankName(TBFinanceLinksCollection tbFinanceLinks)
        {
            foreach (var myTBFinanceLink in tbFinanceLinks)
            {
                // Rows without a clearing number keep their stored name and are only sorted.
                if (myTBFinanceLink.VALNERELClearingNo != null)
                {
                    String bankName;
                    var valnerelClearingNo = myTBFinanceLink.VALNERELClearingNo;

                    if (!bankNames.TryGetValue(valnerelClearingNo, out bankName))
                    {
                        bankName = BankClearing.Instance.GetBankName(valnerelClearingNo, true);
                        // The result is cached even when it is empty, so an unknown clearing
                        // number is looked up once per process but logged every time it is met.
                        bankNames.Add(valnerelClearingNo, bankName);
                    }

                    if (!String.IsNullOrEmpty(bankName))
                    {
                        myTBFinanceLink.Bezeichnung = bankName;
                    }
                    else
                    {
                        // do not use resources or constants here, because of debugging readability and the log function
                        var message = $"Unknown bank in table TBFinanceLinks: DSN = \"{myTBFinanceLink.Dsn}\", Name = \"{myTBFinanceLink.Bezeichnung}\", " +
                                      $"URL (de) = \"{myTBFinanceLink.URLDe}\", ValnerelClearingNo = \"{myTBFinanceLink.VALNERELClearingNo}\" -> check table entry, especially the clearing no";
                        Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.ERROR, Shared.Core.Log.LogManager.LogType.PCBrowser, message, "");
                        
                    }
                }
            }
            // The name ordering is applied after the renaming, so it sorts by the resolved bank
            // names rather than the stored ones.
            tbFinanceLinks.Filter = tbFinanceLinks.AsQueryable().OrderBy(node => node.Bezeichnung);
        }

        /// <summary>
        /// Fügt dem angegebenen Knoten einen Link hinzu, wenn dieser vom angegebenen Typ ist.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="link"></param>
        /// <param name="type"></param>
        private void addLinkNodeForType(TreeNode parent, TBFinanceLinks link, short type)
        {
            // A null parent means that group was not added to the tree, for example because it has
            // no configured position.
            if (parent != null)
            {
                // The Typ value picks the group: 1 goes under the cantonal banks, 2 under the
                // regional banks, 3 under the other banks; any other value appears only under the
                // all-links group.
                if (link.Typ == type)
                {
                    TreeNode mytreeNode = CreateLinkNode(link);
                    parent.Nodes.Add(mytreeNode);
                }
            }
        }

        private TreeNode CreateNodeGroup(String nodeName)        
        {
            int imageIndex = this.imageList.Images.IndexOfKey("fininst.bmp");

            // Group nodes get a Name for lookup by GetTreeRootNode but no Tag, which is what the
            // click and mouse-move handlers use to tell them apart from link nodes.
            return new TreeNode(GetGroupName(nodeName), imageIndex, imageIndex) {Name = nodeName};
        }

        private String GetGroupName(String nodeName)
        {
            // Unknown names map to an empty string, so such a node would get no text.
            String result = String.Empty;

            if (NODENAME_KANTONALBANKEN.Equals(nodeName))
            {
                result = Strings.NodeTextKantonalbanken;
            }
            else if (NODENAME_REGIONALBANKEN.Equals(nodeName))
            {
                result = Strings.NodeTextRegionalbanken;
            }
            else if (NODENAME_UEBRIGEBANKEN.Equals(nodeName))
            {
                result = Strings.NodeTextUebrigeBanken;
            }
            else if (NODENAME_ALL.Equals(nodeName))
            {
                result = Strings.NodeTextAlle;
            }

            return result;
        }

        private TreeNode CreateLinkNode (TBFinanceLinks link)
        {
            // IndexOfKey returns -1 for an unknown icon key, and then the generic institute image
            // key is tried.
            int imageIndex = this.imageList.Images.IndexOfKey(link.Icon);
            if (imageIndex < 0)
            {
                imageIndex = this.imageList.Images.IndexOfKey("fininst.bmp");
            }
            // The Tag carries the row for the click handler, and the Name is the DSN, matching the
            // keys used in the settings.
            return new TreeNode(link.Bezeichnung, imageIndex, imageIndex) {Tag = link, Name = link.Dsn.ToString()};
        }

        private TreeNode CreateLinkNode(FinanceLinks customLink)
        {
            int imageIndex = this.imageList.Images.IndexOfKey("fininst.bmp");            
            // Custom links always use the generic image key; the Tag holds the FinanceLinks object
            // so the click handler can take its Url.
            return new TreeNode(customLink.Bezeichnung, imageIndex, imageIndex) {Tag = customLink, Name = customLink.LinkId.ToString() };
        }

        private TreeNode GetTreeRootNode(String nodeName)
        {
            TreeNode result = null;

            // The false argument limits the search to top-level nodes, where LoadRootLinks puts
            // the groups.
            TreeNode[] nodeResultArray = treeView.Nodes.Find(nodeName, false);           

            // Exactly one match is required; no match or several matches give null, and callers
            // treat null as a missing group.
            if (nodeResultArray != null && nodeResultArray.GetLength(0) == 1 && nodeResultArray[0] != null)
            {
                result = nodeResultArray[0];                
            }
            
            return result;
        }

        private void BrowserNavigatePanel_Load(object sender, EventArgs e)
        {
            // The browser starts loading the default page before the tree is built.
            browserView.TheBrowser.Navigate(GetDefaultUrl());
            ReloadComponent();           
        }

        private void OnContractChanged(int contractID, EventCenter.ChangeMode changeMode)
        {
            // Only newly created contracts are handled; other change modes are ignored.
            if (changeMode == EventCenter.ChangeMode.Create)
            {
                //Fügt die zum Vertrag gehörigen Finanzinstitut-Links in die Settings
                Contract contract = Contract.Get(contractID);
                if (contract != null)
                {
                    String valnerelClearingNo = contract.ValnerelClearingNo;

                    if (!String.IsNullOrEmpty(valnerelClearingNo))
                    {
                        TBFinanceLinksCollection collection = TBFinanceLinks.GetTBFinanceLinksFromClearingNo(valnerelClearingNo);
                        bool isChanged = false;
                        foreach (var item in collection)
                        {
                            // A missing entry reads as 0; only links that have no positive
                            // position are written, so positions the user already chose are kept.
                            if (Settings.GetProfileInt("EBankingLinks", item.Dsn.ToString(), 0) <= 0)
                            {
                                //Das Finanzinstitut wird mit Position 1 in die Settings abgelegt, damit sie im GoOnline vorne angezeigt wird
                                Settings.WriteProfileInt("EBankingLinks", item.Dsn.ToString(), 1);
                                isChanged = true;
                            }
                        }

                        //Liste im Navigator neu laden
                        if (isChanged && NavigationIsLoaded)
                        {
                            // The event may be raised on another thread; BeginInvoke queues the
                            // rebuild on the UI thread without waiting for it.
                            if (InvokeRequired)
                            {
                                MethodInvoker del = new MethodInvoker(ReloadComponent);
                                BeginInvoke(del);
                            }
                            else
                            {
                                this.ReloadComponent();
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows a hand cursor only over nodes that carry a Tag, which are link nodes; group nodes
        /// and empty space get the default cursor.
        /// </summary>
        private void OnTreeViewMouseMove(Object sender, MouseEventArgs e)
        {
            TreeView myTreeView = (TreeView)sender;
            TreeNode myNode = myTreeView.GetNodeAt(e.X, e.Y);
            if (myNode != null)
            {
                if (myNode.Tag != null)
                {
                    myTreeView.Cursor = Cursors.Hand;
                }
                else
                {
                    myTreeView.Cursor = Cursors.Default;
                }
            }
            else
            {
                myTreeView.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Accepts a server certificate only when no SSL policy error was reported, and it ignores
        /// the sender, certificate and chain.
        /// </summary>
        public static bool RemoteCertificateValidationCallback(object sender,
            X509Certificate certificate,
            X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private void OnContextMenuStripOpened(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Navigiert bei einem Klick auf einen Navigations-Node zum Link des Nodes.
        /// </summary>
        private void OnTreeViewNodeMouseClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
            // A click without a node opens the generic start page.
            if (e.Node == null)
            {
                browserView.TheBrowser.Navigate(Strings.START_URL);
                return;
            }

            // Group nodes have no Tag, so clicking them only expands or collapses them.
            if (e.Node.Tag == null)
            {
                return;
            }
            // The check compares exact types, so only TBFinanceLinks instances themselves take
            // this branch, and not types derived from them.
            if(e.Node.Tag.GetType() == typeof(TBFinanceLinks))
            {
                TBFinanceLinks link = e.Node.Tag as TBFinanceLinks;
                String myurl = link.URLDe;

                String clearingNo = null;

                ValnerelFinancialBusinessFunctions valnerelBusinessFunctions = new ValnerelFinancialBusinessFunctions();
                bool isMelbetraSentinelSupported = valnerelBusinessFunctions.IsSellazaSentinelSupported(link.VALNERELClearingNo);

                // The second argument differs from the lookup in ApplyVALNERELBankName (false here,
                // true there). Whatever it returns is passed on as the identifier for
                // SentinelHandling.
                clearingNo = BankClearing.Instance.GetBankName(link.VALNERELClearingNo, false);

                // When sentinel handling is supported, this branch starts SentinelHandling with
                // the control's window handle and does not navigate the browser here.
                if (isMelbetraSentinelSupported)
                {
                    // Connections needed for Melbetra Sentinel will be enabled
                    new SentinelHandling(clearingNo, Handle).StartAndWaitUntilReady(false);
                }
                else
                {
                    switch (UserContext.Instance.Language)
                    {
                        case Constants.UserLanguage.English:
                            if(link.URLEn.Length > 0)
                            {
                                myurl = link.URLEn;
                            }
                            break;
                        case Constants.UserLanguage.French:
                            if (link.URLFr.Length > 0)
                            {
                                myurl = link.URLFr;
                            }
                            break;
                        case Constants.UserLanguage.Italian:
                            if (link.URLIt.Length > 0)
                            {
                                myurl = link.URLIt;
                            }
                            break;
                        default:
                            break;
                    }

                    // The URL falls back to German when the language-specific URL is empty, the
                    // same rule that GetDefaultUrl uses.
                    browserView.TheBrowser.Navigate(myurl);
                }
                
            }
            // This check runs independently of the one above; a custom link opens its stored Url
            // without any language choice.
            if (e.Node.Tag.GetType() == typeof(FinanceLinks))
            {
                FinanceLinks customLink = (FinanceLinks) e.Node.Tag;
                browserView.TheBrowser.Navigate(customLink.Url);
            }
        }

        private void OnTreeViewMouseDown(Object sender, MouseEventArgs e)
        {
            // A TreeView does not select a node on right-click by default; selecting it here makes
            // the context menu act on the node under the cursor.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = treeView.GetNodeAt(e.X, e.Y);

                if (node != null)
                {
                    treeView.SelectedNode = node;
                }
            }
        }

        private void OnEBankingConfigureClick(Object sender, EventArgs e)
        {
            // Confirming the dialog rebuilds the whole tree through LoadRootLinks.
            ShowEditLinksDialog();
        }

        #region Dispose
        /// <summary>
        /// Removes the handler from the static contract event as well, so that event cannot call
        /// into a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                // Without this line, the static event would keep a reference to the control and
                // call OnContractChanged after disposal.
                EventCenter.ContractChanged2 -= this.OnContractChanged;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Images are looked up by key in CreateNodeGroup and CreateLinkNode, so link icons must
        /// match the key names set here.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmFinanzinstutute;

        /// <summary>
        /// Creates the image list, the tree, the panel and the context menu, and wires the
        /// mouse-down, node-click, menu and Load handlers; the Load handler is where the first
        /// navigation and tree build happen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserNavigation));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeView = new System.Windows.Forms.TreeView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmFinanzinstutute = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "fininst.png");
            this.imageList.Images.SetKeyName(1, "favorites.png");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeView);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // treeView
            // 
            this.treeView.ContextMenuStrip = this.contextMenu;
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.HideSelection = false;
            this.treeView.HotTracking = true;
            this.treeView.ImageList = this.imageList;
            this.treeView.Name = "treeView";
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeViewMouseDown);
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnTreeViewNodeMouseClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFinanzinstutute});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            this.contextMenu.Opened += new System.EventHandler(this.OnContextMenuStripOpened);
            // 
            // tsmFinanzinstutute
            // 
            this.tsmFinanzinstutute.Name = "tsmFinanzinstutute";
            resources.ApplyResources(this.tsmFinanzinstutute, "tsmFinanzinstutute");
            this.tsmFinanzinstutute.Click += new System.EventHandler(this.OnEBankingConfigureClick);
            // 
            // BrowserNavigation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "BrowserNavigation";
            this.Load += new System.EventHandler(this.BrowserNavigatePanel_Load);
            this.panel1.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
