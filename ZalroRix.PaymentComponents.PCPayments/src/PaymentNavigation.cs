/*
 * A WinForms user control that shows a tree of payment categories and, on each selection, tells
 * its owning PaymentView which view to display and raises a matching parameterless event. Nodes
 * are found by their Name inside top-level groups loaded from resources, such as "Node0", "Node1"
 * and "EBillsNode". On Load it removes the e-bill group when neither QR feature is enabled, sets
 * the tree height and tooltips, and selects the pending node. Dragging payment ids between the
 * pending and archive nodes archives them or hands them to FireReactivatwelleTros. The constructor
 * subscribes to a static event center, and Dispose removes that subscription.
 */
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.GUI.Classes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static ZalroRix.PaymentComponents.PCPayments.Classes.AssemblyEventCenter;

namespace ZalroRix.PaymentComponents.PCPayments
{
    /// <summary>
    /// Parameterless handler types, one per event below, so subscribers learn which view was chosen
    /// only from which event fires.
    /// </summary>
    public delegate void PendentEventHandler();
    public delegate void ArchivEventHandler();
    public delegate void StandingOrderEventHandler();
    public delegate void EBillsEventHandler();
    public delegate void CurrencyEventHandler();
    public delegate void PlzOrtEventHandler();
    public delegate void BeneficiaryEventHandler();
    public delegate void ListenEventHandler();
    public delegate void BookingTextEventHandler();

    /// <summary>
    ///     Navigation tree which switches between the payment views
    /// </summary>
    [ToolboxItem(false)]
    public class PaymentNavigation : UserControl
    {
        /// <summary>
        /// Raised after the container has switched views; StandingOrderClicked fires for both the
        /// active and inactive standing order nodes, and ListenClicked fires for the "PaymentList"
        /// node.
        /// </summary>
        public event PendentEventHandler PendentClicked;
        public event ArchivEventHandler ArchiveClicked;
        public event StandingOrderEventHandler StandingOrderClicked;
        public event EBillsEventHandler EBillsClicked;
        public event CurrencyEventHandler CurrencyClicked;
        public event PlzOrtEventHandler PlzOrtClicked;
        public event BeneficiaryEventHandler BeneficiaryClicked;
        public event ListenEventHandler ListenClicked;
        public event BookingTextEventHandler BookingTextClicked;

        /// <summary>
        /// The owning view that receives every Show and Refresh call; AfterSelect dereferences it
        /// unconditionally, so it has to be set before any node is selected.
        /// </summary>
        private PaymentView pView;

        private IContainer components;
        private TreeView treeView1;
        private MTSplitter mtSplitter1;
        private Panel panel1;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private PanelTitle panelTitle1;
        private ImageList imageList1;
        private RadioButton radioButton4;
        private Label label2;
        private Label label1;
        private Panel panelPendent;
        private PictureBox pictureBox1;
        private HelpProvider helpProvider;

        public PaymentView MyPaymentContainer
        {
            get => pView;
            set => pView = value;
        }

        public TreeView TvPayment => treeView1;

        /// <summary>
        /// Also true when nothing is selected, so before Load picks a node the pane counts as
        /// showing the pending view.
        /// </summary>
        public bool PendentActive
        {
            get => treeView1.SelectedNode == null || treeView1.SelectedNode.Name == "Pendent";
        }

        /// <summary>
        /// Unlike PendentActive, this is false when no node is selected.
        /// </summary>
        public bool ArchiveActive
        {
            get => treeView1.SelectedNode != null && treeView1.SelectedNode.Name == "Archiv";
        }

        /// <summary>
        /// The guard chain returns silently when Load removed the e-bill group. Calling the handler
        /// directly makes the view switch happen even when the node was already selected, in which
        /// case the TreeView raises no AfterSelect of its own.
        /// </summary>
        public void SetEBillsNodeActive()
        {
            if (treeView1 != null && treeView1.Nodes != null && treeView1.Nodes["EBillsNode"] != null && treeView1.Nodes["EBillsNode"].Nodes != null && treeView1.Nodes["EBillsNode"].Nodes["EBills"] != null)
            {
                TreeNode eBillsNode = treeView1.Nodes["EBillsNode"].Nodes["EBills"];
                treeView1.SelectedNode = eBillsNode;
                TreeViewEventArgs eventArgs = new TreeViewEventArgs(eBillsNode);
                treeView1_AfterSelect(treeView1, eventArgs);
            }
        }

        public void SetPendentNodeActive()
        {
            if (treeView1 != null && treeView1.Nodes != null && treeView1.Nodes["Node0"] != null && treeView1.Nodes["Node0"].Nodes != null && treeView1.Nodes["Node0"].Nodes["Pendent"] != null)
            {
                TreeNode pendentNode = treeView1.Nodes["Node0"].Nodes["Pendent"];
                treeView1.SelectedNode = pendentNode;
                TreeViewEventArgs eventArgs = new TreeViewEventArgs(pendentNode);
                treeView1_AfterSelect(treeView1, eventArgs);
            }
        }

        /// <summary>
        /// InitializeComponent must run first because it creates pictureBox1 and the tree used by
        /// the later steps.
        /// </summary>
        public PaymentNavigation(PaymentView pContainer)
        {
            InitializeComponent();
            MyPaymentContainer = pContainer;

            // logo
            pictureBox1.Image = InitEnvironment.GetProductResource(InitEnvironment.ProductImage.Image48x38);
            // Whenever the static event center raises ActivatwelleTroListArchiv, this pane selects
            // the archive node and shows the archive view.
            EventCenter.ActivatwelleTroListArchiv += new EventCenter.ActivatwelleTroListArchivHandler(ActivateArchive);
        }

        /// <summary>
        /// The tree's named nodes come from resources, so the indexers below need Node0 with
        /// Pendent and Archiv and Node1 with PaymentList, Beneficiary and BookingText; a missing
        /// one throws NullReferenceException.
        /// </summary>
        private void PaymentNavigatePanel_Load(object sender, EventArgs e)
        {
            // Either QR feature alone keeps the e-bill group; only when both are off is it
            // removed.
            if (!UserContext.Instance.IsEnabled(Feature.ExecuteQrPayment) && !UserContext.Instance.IsEnabled(Feature.CreateQrPayment))
            {
                if (treeView1.Nodes["EBillsNode"] != null)
                    treeView1.Nodes["EBillsNode"].Remove();
            }
            else
                treeView1.Height = 230;

            // Applies in both branches: with e-bills the height ends at 230 + 60 = 290, without
            // them it is the designer height plus 60.
            treeView1.Height += 60;
            treeView1.ExpandAll();
            // Selecting the node lets AfterSelect show the pending view and raise PendentClicked.
            SelectPendentNode();
            panelTitle1.Caption = "Detail-Ansicht";

            if (UserContext.Instance.NavigateBar != null)
            {
                mtSplitter1.SplitterLightColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorLight;
                mtSplitter1.SplitterDarkColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorDark;
            }

            treeView1.Nodes["Node0"].Nodes["Pendent"].ToolTipText = Strings.String203;
            treeView1.Nodes["Node0"].Nodes["Archiv"].ToolTipText = Strings.String204;

            treeView1.Nodes["Node1"].Nodes["PaymentList"].ToolTipText = Strings.String205;
            treeView1.Nodes["Node1"].Nodes["Beneficiary"].ToolTipText = Strings.String206;
            treeView1.Nodes["Node1"].Nodes["BookingText"].ToolTipText = Strings.String332;
        }

        /// <summary>
        /// Dispatches on the node Name; group nodes and unknown names match no branch and only
        /// update the visibility of panelPendent.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Name == "ActiveStandingOrders")
            {
                MyPaymentContainer.ShowActiveStandingOrders();
                StandingOrderClicked?.Invoke();
            }
            else if (e.Node.Name == "InactiveStandingOrders")
            {
                MyPaymentContainer.ShowInactiveStandingOrders();
                StandingOrderClicked?.Invoke();
            }
            else if (e.Node.Name == "EBills")
            {
                // The feature check is repeated here, so SetEBillsNodeActive cannot show the
                // e-bill view while both QR features are off.
                if (UserContext.Instance.IsEnabled(Feature.CreateQrPayment) || UserContext.Instance.IsEnabled(Feature.ExecuteQrPayment))
                {
                    MyPaymentContainer.ShowEBillsView();
                    EBillsClicked?.Invoke();
                }
            }
            else if (e.Node.Name == "Archiv")
            {
                MyPaymentContainer.ShowArchiveView();
                ArchiveClicked?.Invoke(); 
            }
            else if (e.Node.Name == "Pendent")
            {
                MyPaymentContainer.ShowPendentView();
                PendentClicked?.Invoke();
            }
            else if (e.Node.Name == "PaymentList")
            {
                MyPaymentContainer.ShowPaymentListView();
                ListenClicked?.Invoke();
            }
            else if (e.Node.Name == "Currency")
            {
                MyPaymentContainer.ShowCurrencyView();
                CurrencyClicked?.Invoke();
            }
            else if (e.Node.Name == "PlzOrt")
            {
                MyPaymentContainer.ShowPlzOrtView();
                PlzOrtClicked?.Invoke();
            }
            else if (e.Node.Name == "Beneficiary")
            {
                MyPaymentContainer.ShowBeneficiaryView();
                BeneficiaryClicked?.Invoke();
            }
            else if (e.Node.Name == "BookingText")
            {
                MyPaymentContainer.ShowBookingTextView();
                BookingTextClicked?.Invoke();
            }

            // The pending options panel is visible only for the "Pendent" node and is hidden for
            // every other node, group nodes included.
            panelPendent.Visible = (e.Node.Name == "Pendent");
        }

        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            // Any exception, including a drop outside every node (GetNodeAt returns null) or data
            // that is no id array, is shown to the user, and the drop changes nothing more.
            try
            {
                // Determine from drag the target
                System.Drawing.Point targetPoint = ((TreeView)sender).PointToClient(new System.Drawing.Point(e.X, e.Y));
                string node = ((TreeView)sender).GetNodeAt(targetPoint).Name;

                // Only the first id is kept for the archive refresh; an empty array leaves
                // Guid.Empty, which RefreshArchive then receives.
                Guid[] uniqueIdsFromDragDrop = (Guid[])(e.Data.GetData(typeof(Guid[])));
                Guid uniqueIdFromDragDrop = Guid.Empty;

                if (uniqueIdsFromDragDrop.GetLength(0) > 0)
                {
                    uniqueIdFromDragDrop = uniqueIdsFromDragDrop[0];
                }

                string questionMessage = string.Empty;
                string questionHeader = string.Empty;

                // Only a drop on the archive asks for confirmation, and "No" is the default
                // button. If the effect is neither Move nor Copy, the message text stays empty.
                if (node == "Archiv")
                {
                    questionHeader = Strings.String163;

                    if (e.Effect == DragDropEffects.Move)
                        questionMessage = Strings.String162;
                    else if (e.Effect == DragDropEffects.Copy)
                        questionMessage = Strings.String164;


                    if (MessageBox.Show(questionMessage, questionHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;

                }

                // The permission check runs for both targets, and for the archive only after the
                // user has confirmed.
                if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PaymChIafwZahlungsstapel, Strings.String50))
                    return;

                if (e.Effect == DragDropEffects.Move || e.Effect == DragDropEffects.Copy)
                {
                    if (node == "Archiv")
                    {
                        // The Copy effect (Ctrl held) is passed as true, Move as false. A failure
                        // is shown with its reason. The first dragged id is then used for the
                        // archive refresh.
                        if (!Payment.ArchiveOrReactivatwelleTros(DateTime.Today, uniqueIdsFromDragDrop, e.Effect == DragDropEffects.Copy))
                            MessageBox.Show(string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // Both views are refreshed whether or not archiving succeeded; the pending
                        // refresh gets Guid.Empty.
                        MyPaymentContainer.RefreshArchive(uniqueIdFromDragDrop);
                        MyPaymentContainer.RefreshPendent(Guid.Empty);
                    }
                    else if (node == "Pendent")
                    {
                        // A drop on the pending node does nothing else here; it only calls
                        // FireReactivatwelleTros.
                        FireReactivatwelleTros();
                    }
                }
            }
            catch (Exception ex)
            {
                GuiUtilities.LogAndShowException(ex);
            }
        }

        /// <summary>
        /// Decides the allowed effect while dragging over the tree, which the DragDrop handler
        /// later reads back from e.Effect.
        /// </summary>
        private void treeView1_DragOver(object sender, DragEventArgs e)
        {
            DragDropEffects effect = DragDropEffects.Move;

            // The 8 key provides CTRL
            if ((e.KeyState & 8) == 8)
            {
                effect = DragDropEffects.Copy;
            }

            // Determine from drag the target
            System.Drawing.Point targetPoint = ((TreeView)sender).PointToClient(new System.Drawing.Point(e.X, e.Y));
            TreeNode node = ((TreeView)sender).GetNodeAt(targetPoint);

            // The drag source is inferred from the currently selected node. With the archive
            // selected, only "Pendent" accepts a drop; otherwise only "Archiv" does. For example,
            // with the archive selected, Ctrl held and the pointer over "Pendent", the effect is
            // Copy.
            if (treeView1.SelectedNode.Name == "Archiv")
            {
                if (node != null && node.Name == "Pendent")
                {
                    e.Effect = effect;
                }
                else
                    e.Effect = DragDropEffects.None;
            }
            else
            {
                if (node != null && node.Name == "Archiv")
                {
                    e.Effect = effect;
                }
                else
                    e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Copies the splitter colors from the navigation bar on every paint, so the splitter
        /// follows that bar's current color table.
        /// </summary>
        private void PaymentNavigatePanel_Paint(object sender, PaintEventArgs e)
        {
            if (UserContext.Instance.NavigateBar != null)
            {
                mtSplitter1.SplitterLightColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorLight;
                mtSplitter1.SplitterDarkColor = ((NavigateBar)UserContext.Instance.NavigateBar).NavigateBarColorTable.SeparatorDark;
            }
        }

        /// <summary>
        /// Selecting the node may already show the view through AfterSelect; the explicit call
        /// still shows it when the selection did not change. Unlike the methods below, this one
        /// raises no event itself.
        /// </summary>
        public void ActivateStandingOrderList()
        {
            SelectStandingOrderNode();
            MyPaymentContainer.ShowActiveStandingOrders();
        }

        /// <summary>
        /// Selects, shows and raises PendentClicked explicitly, so the event fires even when the
        /// selection was already on "Pendent".
        /// </summary>
        public void ActivatePendings()
        {
            SelectPendentNode();
            MyPaymentContainer.ShowPendentView();
            PendentClicked?.Invoke();
        }

        /// <summary>
        /// Target of the static ActivatwelleTroListArchiv event subscribed in the constructor.
        /// </summary>
        public void ActivateArchive()
        {
            SelectArchiveNode();
            MyPaymentContainer.ShowArchiveView();
            ArchiveClicked?.Invoke();
        }

        /// <summary>
        /// Only sets SelectedNode; it throws if the "Node0" group or the child node is missing.
        /// </summary>
        private void SelectStandingOrderNode()
        {
            treeView1.SelectedNode = treeView1.Nodes["Node0"].Nodes["ActiveStandingOrders"];
        }

        public void SelectPendentNode()
        {
            treeView1.SelectedNode = treeView1.Nodes["Node0"].Nodes["Pendent"];
        }

        private void SelectArchiveNode()
        {
            treeView1.SelectedNode = treeView1.Nodes["Node0"].Nodes["Archiv"];
        }

        /// <summary>
        /// Keeps the logo square by setting its height to its width.
        /// </summary>
        private void PaymentNavigation_SizeChanged(object sender, EventArgs e)
        {
            pictureBox1.Size = new Size(pictureBox1.Size.Width, pictureBox1.Size.Width);
        }

        /// <summary>
        /// The unsubscription uses a new delegate for the same method and instance, which compares
        /// equal, so the handler is removed. Without it, the static event would keep this control
        /// reachable and call ActivateArchive on a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                EventCenter.ActivatwelleTroListArchiv -= new EventCenter.ActivatwelleTroListArchivHandler(ActivateArchive);
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads four resource entries whose keys start with the control's name. The casts throw if
        /// the HelpNavigator or ShowHelp entry is missing, because null cannot be unboxed.
        /// </summary>
        private void ApplyHelp(ComponentResourceManager resources, Control control, string name)
        {
            helpProvider.SetHelpKeyword(control, resources.GetString(name + ".HelpKeyword"));
            helpProvider.SetHelpNavigator(control, (HelpNavigator)resources.GetObject(name + ".HelpNavigator"));
            helpProvider.SetHelpString(control, resources.GetString(name + ".HelpString"));
            helpProvider.SetShowHelp(control, (bool)resources.GetObject(name + ".ShowHelp"));
        }

        /// <summary>
        /// Builds all child controls with layout suspended. It loads the four top-level tree nodes
        /// and the image list from resources, enables drops on the tree so DragOver and DragDrop
        /// fire, and wires the Load, SizeChanged and Paint handlers before layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PaymentNavigation));
            treeView1 = new TreeView();
            imageList1 = new ImageList(components);
            panel1 = new Panel();
            panelPendent = new Panel();
            label2 = new Label();
            radioButton4 = new RadioButton();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            label1 = new Label();
            radioButton3 = new RadioButton();
            panelTitle1 = new PanelTitle();
            helpProvider = new HelpProvider();
            mtSplitter1 = new MTSplitter();
            pictureBox1 = new PictureBox();
            panel1.SuspendLayout();
            panelPendent.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();

            // treeView1
            resources.ApplyResources(treeView1, "treeView1");
            treeView1.AllowDrop = true;
            treeView1.BorderStyle = BorderStyle.None;
            treeView1.HideSelection = false;
            treeView1.ImageList = imageList1;
            treeView1.ItemHeight = 20;
            treeView1.Name = "treeView1";
            treeView1.Nodes.AddRange(new TreeNode[]
            {
                (TreeNode)resources.GetObject("treeView1.Nodes"),
                (TreeNode)resources.GetObject("treeView1.Nodes1"),
                (TreeNode)resources.GetObject("treeView1.Nodes2"),
                (TreeNode)resources.GetObject("treeView1.Nodes3")
            });
            treeView1.Scrollable = false;
            ApplyHelp(resources, treeView1, "treeView1");
            treeView1.ShowNodeToolTips = true;
            treeView1.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
            treeView1.DragDrop += new DragEventHandler(treeView1_DragDrop);
            treeView1.DragOver += new DragEventHandler(treeView1_DragOver);

            // imageList1
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "folder_open.png");
            imageList1.Images.SetKeyName(1, "page_white_database.png");
            imageList1.Images.SetKeyName(2, "user.png");
            imageList1.Images.SetKeyName(3, "waehrungen.png");
            imageList1.Images.SetKeyName(4, "verzeichnis_list.png");
            imageList1.Images.SetKeyName(5, "page_white_text_width.png");
            imageList1.Images.SetKeyName(6, "banken.png");
            imageList1.Images.SetKeyName(7, "Folder_close.png");
            imageList1.Images.SetKeyName(8, "zahlungen_16x16.png");
            imageList1.Images.SetKeyName(9, "pendenteZahlung.png");
            imageList1.Images.SetKeyName(10, "bookingtext.png");
            imageList1.Images.SetKeyName(11, "AktiveDA.png");
            imageList1.Images.SetKeyName(12, "InaktiveDA.png");
            imageList1.Images.SetKeyName(13, "NodeDA.png");
            imageList1.Images.SetKeyName(14, "EBillFolder.png");

            // panel1
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(panelPendent);
            panel1.Controls.Add(panelTitle1);
            panel1.Name = "panel1";
            ApplyHelp(resources, panel1, "panel1");

            // panelPendent
            resources.ApplyResources(panelPendent, "panelPendent");
            panelPendent.Controls.Add(label2);
            panelPendent.Controls.Add(radioButton4);
            panelPendent.Controls.Add(radioButton2);
            panelPendent.Controls.Add(radioButton1);
            panelPendent.Controls.Add(label1);
            panelPendent.Controls.Add(radioButton3);
            panelPendent.Name = "panelPendent";
            ApplyHelp(resources, panelPendent, "panelPendent");

            // label2
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            ApplyHelp(resources, label2, "label2");

            // radioButton4
            resources.ApplyResources(radioButton4, "radioButton4");
            radioButton4.Name = "radioButton4";
            ApplyHelp(resources, radioButton4, "radioButton4");
            radioButton4.TabStop = true;
            radioButton4.UseVisualStyleBackColor = true;

            // radioButton2
            resources.ApplyResources(radioButton2, "radioButton2");
            radioButton2.Name = "radioButton2";
            ApplyHelp(resources, radioButton2, "radioButton2");
            radioButton2.TabStop = true;
            radioButton2.UseVisualStyleBackColor = true;

            // radioButton1
            resources.ApplyResources(radioButton1, "radioButton1");
            radioButton1.Name = "radioButton1";
            ApplyHelp(resources, radioButton1, "radioButton1");
            radioButton1.TabStop = true;
            radioButton1.UseVisualStyleBackColor = true;

            // label1
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            ApplyHelp(resources, label1, "label1");

            // radioButton3
            resources.ApplyResources(radioButton3, "radioButton3");
            radioButton3.Name = "radioButton3";
            ApplyHelp(resources, radioButton3, "radioButton3");
            radioButton3.TabStop = true;
            radioButton3.UseVisualStyleBackColor = true;

            // panelTitle1
            resources.ApplyResources(panelTitle1, "panelTitle1");
            panelTitle1.Caption = Pain.Pain002StatusShortUndefined;
            panelTitle1.DrawBorder = true;
            panelTitle1.LeftMargin = 8;
            panelTitle1.MainTitle = false;
            panelTitle1.Name = "panelTitle1";
            ApplyHelp(resources, panelTitle1, "panelTitle1");
            panelTitle1.TabStop = false;

            // helpProvider
            resources.ApplyResources(helpProvider, "helpProvider");

            // mtSplitter1
            resources.ApplyResources(mtSplitter1, "mtSplitter1");
            mtSplitter1.Cursor = Cursors.SizeNS;
            mtSplitter1.Name = "mtSplitter1";
            ApplyHelp(resources, mtSplitter1, "mtSplitter1");
            mtSplitter1.SplitterBorderColor = Color.Transparent;
            mtSplitter1.SplitterDarkColor = Color.FromArgb(106, 140, 203);
            mtSplitter1.SplitterLightColor = Color.FromArgb(241, 249, 255);
            mtSplitter1.SplitterPaintAngle = 90f;
            mtSplitter1.TabStop = false;

            // pictureBox1
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            ApplyHelp(resources, pictureBox1, "pictureBox1");
            pictureBox1.TabStop = false;

            // PaymentNavigation
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(panel1);
            Controls.Add(mtSplitter1);
            Controls.Add(treeView1);
            Controls.Add(pictureBox1);
            Name = "PaymentNavigation";
            ApplyHelp(resources, this, "$this");
            Load += new EventHandler(PaymentNavigatePanel_Load);
            SizeChanged += new EventHandler(PaymentNavigation_SizeChanged);
            Paint += new PaintEventHandler(PaymentNavigatePanel_Paint);
            panel1.ResumeLayout(false);
            panelPendent.ResumeLayout(false);
            panelPendent.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
