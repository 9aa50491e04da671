using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// The tag of a node of the e-document tree: its folder, and the tree node whose text shows the
    /// folder's name and, in bold with their number, the unread documents in it.
    /// </summary>
    public class TreeNodeInfo
    {
        public TreeNodeInfo(TreeNode treeNode, EDocNode eDocNode)
        {
            TreeNode = treeNode;
            EDocNode = eDocNode;
            treeNode.Tag = this;
        }

        public EDocNode EDocNode { get; private set; }

        public TreeNode TreeNode { get; private set; }

        public int UnreadCount { get; private set; }

        /// <summary>
        /// The folder's name as shown, without the unread count.
        /// </summary>
        public string Name
        {
            get { return EDocCenterUtilities.GetSaveEDocNodeName(EDocNode); }
        }

        /// <summary>
        /// Counts the unread documents of the folder again and shows the count in the node.
        /// </summary>
        public void UpdateReadItem()
        {
            EDocDocumentCollection unread = EDocDocument.GetUnreadEDocument(EDocNode.NodeId.Value);
            UnreadCount = unread == null ? 0 : unread.Count;

            if (UnreadCount > 0)
            {
                TreeNode.Text = string.Format("{0} ({1})", Name, UnreadCount);
                if (TreeNode.TreeView != null)
                    TreeNode.NodeFont = new Font(TreeNode.TreeView.Font, FontStyle.Bold);
            }
            else
            {
                TreeNode.Text = Name;
                TreeNode.NodeFont = null;
            }
        }
    }
}
