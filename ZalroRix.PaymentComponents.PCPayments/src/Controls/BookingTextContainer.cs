using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    /// <summary>
    /// The booking texts of the current mandator (the texts the payment dialogs offer): add, edit
    /// and delete them. There is no print template for them, so the print button is hidden.
    /// </summary>
    public class BookingTextContainer : BaseDataContainer
    {
        private OLVColumn olvColumnText;

        public BookingTextContainer()
            : base("BookingTextPrintTool")
        {
            PanelTitle.Caption = "Buchungstexte";
            MenuStrip.Items[0].Text = "Buchungstexte";
            MenuStrip.Tag = "BookingText";
            MenuStrip.Items[0].Tag = "BookingText";
            MenuStrip.Items[1].Tag = "BookingText";
            TPRINT.Visible = false;

            listViewDataSet.EmptyListMsg = "Es sind keine Buchungstexte erfasst.";
            listViewDataSet.Tag = "BookingTextView";

            olvColumnText = new OLVColumn
            {
                AspectName = "Text",
                IsEditable = false,
                IsTileViewColumn = true,
                Text = "Buchungstext",
                Width = 400,
                Tag = "Text"
            };
            listViewDataSet.Columns.Add(olvColumnText);
            listViewDataSet.InitializeColumns();
            listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
        }

        protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
        {
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            BookingTextCollection collection = BookingText.GetEditCollection();
            if (collection == null)
                return;

            olvColumnText.AspectGetter = row => ((BookingText)row).Text;
            listViewDataSet.RowFormatter = olvi => olvi.Tag = ((BookingText)olvi.RowObject).BookingTextId;
            listViewDataSet.RefreshColumns();
            listViewDataSet.DataSource = collection;

            if (idsToSelect != null)
            {
                foreach (ListViewItem item in listViewDataSet.Items)
                {
                    var text = (BookingText)((OLVListItem)item).RowObject;
                    if (idsToSelect.Contains(text.BookingTextId))
                    {
                        item.Selected = item.Focused = true;
                        item.EnsureVisible();
                    }
                }
            }
            else if (selectFirst && listViewDataSet.Items.Count > 0)
            {
                listViewDataSet.Items[0].Selected = listViewDataSet.Items[0].Focused = true;
            }
        }

        protected override void EditClicked()
        {
            if (listViewDataSet.SelectedItems.Count <= 0)
                return;
            Guid id = ((BookingText)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject).BookingTextId.Value;
            using (var dlg = new DlgBookingText(id))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    RefreshList(id);
            }
        }

        protected override void InsertClicked()
        {
            using (var dlg = new DlgBookingText())
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    RefreshList(dlg.AddedID);
            }
        }

        protected override bool DeleteRows()
        {
            if (MessageBox.Show(Strings.String11, Strings.String10, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return false;
            var ids = new List<Guid>();
            foreach (ListViewItem item in listViewDataSet.SelectedItems)
                ids.Add(((BookingText)((OLVListItem)item).RowObject).BookingTextId.Value);
            if (!BookingText.DeleteEntities(ids.ToArray()))
                MessageBox.Show(UserContext.Instance.LastErrorMessage);
            return true;
        }
    }
}
