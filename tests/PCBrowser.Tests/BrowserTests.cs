using System.Linq;
using System.Windows.Forms;
using Tests.Shared;
using Xunit;
using ZalroRix.PaymentComponents.PCBrowser;
using ZalroRix.PaymentComponents.PCBrowser.Forms;
using ZalroRix.Shared.DAL.DalUserData;

namespace PCBrowser.Tests
{
    /// <summary>
    /// Tests in this collection share one user context and are not run at the same time as each
    /// other.
    /// </summary>
    [Collection("UserContext")]
    public class BrowserTests : Installation
    {
        [Fact]
        public void A_link_ticked_in_the_link_editor_shows_in_the_navigation()
        {
            // The pane opens with its default links.
            BrowserNavigation navigation = new BrowserNavigation(null, null);
            navigation.ReloadComponent();

            // The user's own link, as the editor's "Neu..." stores it.
            FinanceLinksCollection links = FinanceLinks.LoadAll();
            links.AttachEntity(FinanceLinks.GetNewFinanceLink("Meine Bank", "http://localhost:8765/"));
            // The link is saved before the editor loads, so that the editor's list contains it.
            links.Save();

            TBFinanceLinksSelector editor = new TBFinanceLinksSelector();
            Click(editor, "OnLoad");
            ListViewItem item = Control<ListView>(editor, "lvLinks").Items.Cast<ListViewItem>().Single(i => i.Text == "Meine Bank");
            item.Checked = true;
            Click(editor, "OnOkClick");
            // The tree is reloaded after the editor's OK so that it reads the checked link from
            // storage. Without this it still shows the links loaded above.
            navigation.LoadRootLinks();

            TreeView tree = Control<TreeView>(navigation, "treeView");
            Assert.Contains("Meine Bank", tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
        }
    }
}
