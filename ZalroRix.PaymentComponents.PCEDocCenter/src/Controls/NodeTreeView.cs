/*
 * Shows an EDocNodeCollection as a folder-style tree in tvDocs, rebuilt each time the write-only
 * EDocNodes property is set. BuildTree clears the tree and calls LoadParentNodes, which adds every
 * node without a ParentId as a root. GetChildNodes then attaches children recursively, matching
 * each node's ParentId against the NodeId of the EDocNode stored in the parent TreeNode's Tag.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter.Controls
{
    /// <summary>
	/// Summary description for NodeTreeView.
	/// </summary>
	public class NodeTreeView : System.Windows.Forms.UserControl
	{
		private EDocNodeCollection eDocNodes;

		private System.ComponentModel.IContainer components;
		
		public TreeView tvDocs;


        public EDocNodeCollection EDocNodes
        {
            set { this.eDocNodes = value; BuildTree(); }
        }

        
        public NodeTreeView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			BuildTree();
		}

		/// <summary>
		/// Uses eDocNodes, which the constructor never sets. Setting EDocNodes after construction
		/// rebuilds the tree; while it is unset nothing is built.
		/// </summary>
		private void BuildTree()
        {
            if (eDocNodes == null)
                return;

            eDocNodes.Filter = eDocNodes.AsQueryable().OrderBy(node => node.Name);


            tvDocs.HideSelection = false;
			// A new ImageList holding one folder image is built on each rebuild, so 0 is the only
			// valid image index.
			ImageList il = new ImageList();
			il.Images.Add(Images.Folder_close);
			tvDocs.ImageList = il;

			tvDocs.Nodes.Clear();
			tvDocs.BeginUpdate();
			LoadParentNodes();
			tvDocs.EndUpdate();
			tvDocs.Refresh();
			tvDocs.ExpandAll();
		}

		private void LoadParentNodes()
		{
			TreeNode tn;
			foreach (EDocNode node in eDocNodes)
			{
				if (!node.ParentId.HasValue)
				{
					tn = tvDocs.Nodes.Add(node.Name);
					tn.Tag = node;
					tn.ImageIndex = 0;
					GetChildNodes(tn);
				}
			}
		}

		/// <summary>
		/// Scans the whole collection once for every tree node, so the work grows with the square
		/// of the node count. A node whose ParentId matches no node in the collection is never
		/// shown. ParentId links must not form a cycle, or the recursion never ends.
		/// </summary>
		private void GetChildNodes(TreeNode node)
		{
			TreeNode tn = null;
			EDocNode parentEDocNode = (EDocNode)node.Tag;
			foreach (EDocNode eDocNode in this.eDocNodes)
            {
                if(eDocNode.ParentId == parentEDocNode.NodeId)
                {
                    tn = node.Nodes.Add(eDocNode.Name);
                    tn.Tag = eDocNode;
                    GetChildNodes(tn);
                }
			}
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NodeTreeView));
            this.tvDocs = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // tvDocs
            // 
            this.tvDocs.AllowDrop = true;
            resources.ApplyResources(this.tvDocs, "tvDocs");
            this.tvDocs.FullRowSelect = true;
            this.tvDocs.HideSelection = false;
            this.tvDocs.Name = "tvDocs";
            this.tvDocs.ShowRootLines = false;
            // 
            // NodeTreeView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvDocs);
            this.Name = "NodeTreeView";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
