using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCEDocCenter.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// Navigation panel of the e-document center: the folder tree of the current mandator (the
    /// downloaded documents by bank, format and account, and the user's own folders). Selecting a
    /// folder lists its documents in the view; documents dragged from the list are moved (copied
    /// with Ctrl) into the folder they are dropped on; own folders are created, renamed, moved and
    /// deleted here.
    /// </summary>
    [ToolboxItem(false)]
    public class EDocCenterNavigation : UserControl
    {
        private readonly EDocCenterView view;
        private readonly EDocTreeNodeStateManager treeNodeStateManager = new EDocTreeNodeStateManager();

        private IContainer components;
        public TreeView tvDocs;
        private ImageList imageList;
        private ContextMenuStrip contextMenuTree;
        private ToolStripMenuItem newFolderToolStripMenuItem;
        private ToolStripMenuItem renameFolderToolStripMenuItem;
        private ToolStripMenuItem deleteFolderToolStripMenuItem;

        public EDocCenterNavigation(EDocCenterView view)
        {
            InitializeComponent();
            this.view = view;
            view.EDocCenterNavigation = this;
        }

        #region Tree

        /// <summary>
        /// Builds the tree anew from the database, keeping the expanded folders and the selected
        /// one; with no folder selected yet the first root is selected.
        /// </summary>
        public void BuildTree()
        {
            Guid? selectedNodeId = null;
            if (tvDocs.SelectedNode != null)
                selectedNodeId = ((TreeNodeInfo)tvDocs.SelectedNode.Tag).EDocNode.NodeId;

            // Remembers the expanded folders, or saves them when the mandator has changed.
            treeNodeStateManager.UpdateAndSaveTreeNodeStateIfRequired(tvDocs, UserContext.Instance.CurrentMandatorId);

            tvDocs.BeginUpdate();
            try
            {
                tvDocs.Nodes.Clear();
                if (UserContext.Instance.CurrentMandatorAvailable)
                {
                    EDocNode.CreateNodeRootDownloadNode();
                    EDocNode.CreateRootFolderNode();
                    List<EDocNode> nodes = EDocNode.Load().ToList();

                    foreach (EDocNode root in nodes.Where(n => !n.ParentId.HasValue).OrderBy(n => n.NodeType))
                        AddNode(tvDocs.Nodes, root, nodes);

                    treeNodeStateManager.RestoreTreeNodeState(tvDocs);
                    foreach (TreeNode root in tvDocs.Nodes)
                        root.Expand();
                }
            }
            finally
            {
                tvDocs.EndUpdate();
            }

            TreeNode toSelect = selectedNodeId.HasValue ? FindNode(tvDocs.Nodes, n => n.NodeId == selectedNodeId) : null;
            if (toSelect == null && tvDocs.Nodes.Count > 0)
                toSelect = tvDocs.Nodes[0];
            tvDocs.SelectedNode = toSelect;
        }

        private void AddNode(TreeNodeCollection parentNodes, EDocNode eDocNode, List<EDocNode> nodes)
        {
            TreeNodeInfo info = new TreeNodeInfo(new TreeNode(), eDocNode);
            parentNodes.Add(info.TreeNode);
            info.UpdateReadItem();

            foreach (EDocNode child in nodes.Where(n => n.ParentId == eDocNode.NodeId).OrderBy(EDocCenterUtilities.GetSaveEDocNodeName))
                AddNode(info.TreeNode.Nodes, child, nodes);
        }

        private static TreeNode FindNode(TreeNodeCollection treeNodes, Func<EDocNode, bool> match)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                if (match(((TreeNodeInfo)treeNode.Tag).EDocNode))
                    return treeNode;
                TreeNode found = FindNode(treeNode.Nodes, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Selects the folder of the bank with this clearing number (after a download).
        /// </summary>
        public void SelectNode(string valnerelClearingNo)
        {
            Func<EDocNode, bool> isBank = n => n.ValnerelClearingNo == valnerelClearingNo && n.NodeType == (short)EDocNode.TypeOfNode.RootDownloadedEDocs;
            TreeNode treeNode = FindNode(tvDocs.Nodes, isBank);
            if (treeNode == null)
            {
                BuildTree();
                treeNode = FindNode(tvDocs.Nodes, isBank);
            }
            if (treeNode != null)
                tvDocs.SelectedNode = treeNode;
        }

        public void ReloadComponent()
        {
            BuildTree();
        }

        /// <summary>
        /// Saves the expanded folders of the mandator (always with force, else only when the
        /// mandator has changed).
        /// </summary>
        public void SaveTreeNodeStates(bool force)
        {
            treeNodeStateManager.UpdateAndSaveTreeNodeStateIfRequired(tvDocs, UserContext.Instance.CurrentMandatorId, force);
        }

        private void tvDocs_AfterSelect(object sender, TreeViewEventArgs e)
        {
            view.LoadDocumentFromNode((TreeNodeInfo)e.Node.Tag);
        }

        private void tvDocs_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the folder the context menu is for.
            if (e.Button == MouseButtons.Right)
                tvDocs.SelectedNode = e.Node;
        }

        #endregion

        #region Own folders

        private EDocNode SelectedEDocNode
        {
            get { return tvDocs.SelectedNode == null ? null : ((TreeNodeInfo)tvDocs.SelectedNode.Tag).EDocNode; }
        }

        private static bool IsOwnFolder(EDocNode eDocNode)
        {
            return eDocNode != null && eDocNode.NodeType != (short)EDocNode.TypeOfNode.RootDownloadedEDocs;
        }

        private static bool IsOwnSubFolder(EDocNode eDocNode)
        {
            return eDocNode != null && eDocNode.NodeType == (short)EDocNode.TypeOfNode.SubFolderOwnStructure;
        }

        private void contextMenuTree_Opening(object sender, CancelEventArgs e)
        {
            EDocNode eDocNode = SelectedEDocNode;
            newFolderToolStripMenuItem.Enabled = IsOwnFolder(eDocNode);
            renameFolderToolStripMenuItem.Enabled = IsOwnSubFolder(eDocNode);
            deleteFolderToolStripMenuItem.Enabled = IsOwnSubFolder(eDocNode);
        }

        /// <summary>
        /// Creates a folder under the selected own folder, with a name not yet used there, and lets
        /// the user type its name.
        /// </summary>
        public void OnNewFolderClick(object sender, EventArgs e)
        {
            EDocNode parent = SelectedEDocNode;
            if (!IsOwnFolder(parent))
                return;

            string name = Strings.NewFolder;
            for (int i = 2; EDocNode.NodeNameExistsUnderParentId(parent.NodeId.Value, name); i++)
                name = string.Format("{0} ({1})", Strings.NewFolder, i);

            EDocNode folder = EDocNode.CreateSubFolderNode(parent.NodeId.Value, name);
            TreeNodeInfo info = new TreeNodeInfo(new TreeNode(), folder);
            tvDocs.SelectedNode.Nodes.Add(info.TreeNode);
            info.UpdateReadItem();
            tvDocs.SelectedNode = info.TreeNode;
            tvDocs.LabelEdit = true;
            info.TreeNode.BeginEdit();
        }

        public void OnModifyNodeClick(object sender, EventArgs e)
        {
            if (!IsOwnSubFolder(SelectedEDocNode))
                return;

            TreeNodeInfo info = (TreeNodeInfo)tvDocs.SelectedNode.Tag;
            // The name alone is edited, not the unread count shown after it.
            info.TreeNode.Text = info.Name;
            tvDocs.LabelEdit = true;
            info.TreeNode.BeginEdit();
        }

        private void tvDocs_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            tvDocs.LabelEdit = false;
            TreeNodeInfo info = (TreeNodeInfo)e.Node.Tag;
            string name = e.Label == null ? null : e.Label.Trim();
            e.CancelEdit = true;

            if (!string.IsNullOrEmpty(name) && name != info.EDocNode.Name)
            {
                if (EDocNode.NodeNameExistsUnderParentId(info.EDocNode.ParentId.Value, name))
                {
                    MessageBox.Show(this, string.Format(Strings.FolderNameExists, name), Strings.EDokumentCenter, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (EDocNode.RenameEDocNode(info.EDocNode.NodeId.Value, name))
                {
                    info.EDocNode.Name = name;
                }
                else
                {
                    MessageBox.Show(this, UserContext.Instance.LastErrorMessage, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // The edit is taken back and the text set anew once it has ended, with the unread count.
            BeginInvoke(new Action(info.UpdateReadItem));
        }

        /// <summary>
        /// Deletes the selected own folder with its sub-folders and documents, after asking.
        /// </summary>
        public void OnDeleteNodeClick(object sender, EventArgs e)
        {
            EDocNode eDocNode = SelectedEDocNode;
            if (!IsOwnSubFolder(eDocNode))
                return;

            int countEDocuments;
            EDocNode.DeleteNode(eDocNode.NodeId.Value, out countEDocuments, false);
            string name = EDocCenterUtilities.GetSaveEDocNodeName(eDocNode);
            string question = countEDocuments > 0 ? string.Format(Strings.DeleteFolderWithDocuments, name, countEDocuments) : string.Format(Strings.DeleteFolder, name);
            if (MessageBox.Show(this, question, Strings.Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;

            TreeNode parent = tvDocs.SelectedNode.Parent;
            EDocNode.DeleteNode(eDocNode.NodeId.Value);
            tvDocs.SelectedNode = parent;
            BuildTree();
        }

        #endregion

        #region Drag and drop

        private void tvDocs_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode treeNode = (TreeNode)e.Item;
            if (IsOwnSubFolder(((TreeNodeInfo)treeNode.Tag).EDocNode))
                tvDocs.DoDragDrop(treeNode, DragDropEffects.Move);
        }

        private void tvDocs_DragOver(object sender, DragEventArgs e)
        {
            TreeNode target = tvDocs.GetNodeAt(tvDocs.PointToClient(new Point(e.X, e.Y)));
            e.Effect = DragDropEffects.None;
            if (target == null)
                return;

            if (e.Data.GetDataPresent(typeof(Guid[])))
            {
                // Documents: Ctrl (key state 8) copies, else they are moved.
                e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                // An own folder goes only into another own folder, not into itself or below it.
                TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (IsOwnFolder(((TreeNodeInfo)target.Tag).EDocNode) && !IsSameOrBelow(target, dragged) && target != dragged.Parent)
                    e.Effect = DragDropEffects.Move;
            }
        }

        private static bool IsSameOrBelow(TreeNode treeNode, TreeNode ancestor)
        {
            for (TreeNode n = treeNode; n != null; n = n.Parent)
            {
                if (n == ancestor)
                    return true;
            }
            return false;
        }

        private void tvDocs_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode target = tvDocs.GetNodeAt(tvDocs.PointToClient(new Point(e.X, e.Y)));
            if (target == null || e.Effect == DragDropEffects.None)
                return;
            Guid targetId = ((TreeNodeInfo)target.Tag).EDocNode.NodeId.Value;

            if (e.Data.GetDataPresent(typeof(Guid[])))
            {
                Guid[] documentIds = (Guid[])e.Data.GetData(typeof(Guid[]));
                if (e.Effect == DragDropEffects.Copy)
                    EDocDocument.CopyEDocDocument(documentIds, targetId);
                else
                    EDocDocument.MoveEDocDocument(documentIds, targetId);
            }
            else if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (!EDocNode.MoveEDocNode(((TreeNodeInfo)dragged.Tag).EDocNode.NodeId.Value, targetId))
                    MessageBox.Show(this, UserContext.Instance.LastErrorMessage, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            BuildTree();
            view.RefreshDocumentListView();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            tvDocs = new TreeView();
            imageList = new ImageList(components);
            contextMenuTree = new ContextMenuStrip(components);
            newFolderToolStripMenuItem = new ToolStripMenuItem();
            renameFolderToolStripMenuItem = new ToolStripMenuItem();
            deleteFolderToolStripMenuItem = new ToolStripMenuItem();
            contextMenuTree.SuspendLayout();
            SuspendLayout();

            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            imageList.Images.Add(Images.Folder_close);
            imageList.Images.Add(Images.folder_open);

            newFolderToolStripMenuItem.Name = "newFolderToolStripMenuItem";
            newFolderToolStripMenuItem.Image = Images.page_add;
            newFolderToolStripMenuItem.Text = Strings.NewFolderMenu;
            newFolderToolStripMenuItem.Click += OnNewFolderClick;
            renameFolderToolStripMenuItem.Name = "renameFolderToolStripMenuItem";
            renameFolderToolStripMenuItem.Image = Images.page_edit;
            renameFolderToolStripMenuItem.Text = Strings.RenameFolderMenu;
            renameFolderToolStripMenuItem.Click += OnModifyNodeClick;
            deleteFolderToolStripMenuItem.Name = "deleteFolderToolStripMenuItem";
            deleteFolderToolStripMenuItem.Image = Images.page_del;
            deleteFolderToolStripMenuItem.Text = Strings.DeleteFolderMenu;
            deleteFolderToolStripMenuItem.Click += OnDeleteNodeClick;
            contextMenuTree.Items.AddRange(new ToolStripItem[] { newFolderToolStripMenuItem, renameFolderToolStripMenuItem, deleteFolderToolStripMenuItem });
            contextMenuTree.Name = "contextMenuTree";
            contextMenuTree.Opening += contextMenuTree_Opening;

            tvDocs.AllowDrop = true;
            tvDocs.BorderStyle = BorderStyle.None;
            tvDocs.ContextMenuStrip = contextMenuTree;
            tvDocs.Dock = DockStyle.Fill;
            tvDocs.HideSelection = false;
            tvDocs.ImageList = imageList;
            tvDocs.ImageIndex = 0;
            tvDocs.SelectedImageIndex = 1;
            tvDocs.ItemHeight = 20;
            tvDocs.Name = "tvDocs";
            tvDocs.TabIndex = 0;
            tvDocs.AfterSelect += tvDocs_AfterSelect;
            tvDocs.NodeMouseClick += tvDocs_NodeMouseClick;
            tvDocs.AfterLabelEdit += tvDocs_AfterLabelEdit;
            tvDocs.ItemDrag += tvDocs_ItemDrag;
            tvDocs.DragOver += tvDocs_DragOver;
            tvDocs.DragDrop += tvDocs_DragDrop;

            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(tvDocs);
            Name = "EDocCenterNavigation";
            Size = new Size(220, 400);
            contextMenuTree.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
