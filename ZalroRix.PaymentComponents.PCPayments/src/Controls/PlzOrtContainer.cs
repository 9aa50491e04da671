/*
 * Shows the postal code and place records from the shared database in an object list view, and
 * offers insert, edit, delete, print and template design on them. The constructor builds the three
 * columns and wires the list's populate event. PopulateDataListView reloads the full collection on
 * each call, reassigns the column getters, binds the data and then restores a selection. After
 * every confirmed insert, edit or delete, the cached Swiss postal codes and town names are cleared
 * and a CSV update is attempted. Insert and edit also reload the list with the changed record
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Core.Log;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.Printing.Forms;
using EntitySpaces.Core;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public class PlzOrtContainer : BaseDataContainer
    {
        #region Controls

        private OLVColumn olvColumnPlz;
        private OLVColumn olvColumnOrt;
        private OLVColumn olvColumnKanton;

        #endregion

        /// <summary>
        /// Passes "PlzOrtPrintTool" to the base container. InitializeComponent has to run first
        /// because it creates the image lists that are assigned to the list view below.
        /// </summary>
        public PlzOrtContainer()
            : base("PlzOrtPrintTool")
        {
            InitializeComponent();

            PanelTitle.Caption = Strings.MENUITEM_PLZ;
            MenuStrip.Items[0].Text = Strings.MENUITEM_PLZORT;
            MenuStrip.Tag = "PlzOrt";
            MenuStrip.Items[0].Tag = "PlzOrt";
            MenuStrip.Items[1].Tag = "PlzOrt";
            ToolStrip.Items[0].Text = Strings.LABEL_PLZ_NEWVERSION;
            ToolStrip.Items[0].ToolTipText = Strings.ToolTipPlzNewVersion;

            listViewDataSet.EmptyListMsg = Strings.MSG_NODATAFOUND;
            listViewDataSet.LargeImageList = largePlz;
            listViewDataSet.SmallImageList = smallPlz;
            listViewDataSet.Tag = "PlzOrtView";

            // Each column binds to the PlzOrt property named in its AspectName. The columns are
            // added to the list in the order Plz, Ort, Kanton.
            olvColumnPlz = new OLVColumn();
            olvColumnOrt = new OLVColumn();
            olvColumnKanton = new OLVColumn();

            // olvColumnPlz
            olvColumnPlz.AspectName = "Plz";
            olvColumnPlz.IsEditable = false;
            olvColumnPlz.IsTileViewColumn = true;
            olvColumnPlz.Text = Strings.LABEL_ZIP;
            olvColumnPlz.Width = 80;
            olvColumnPlz.Tag = "Plz";
            // olvColumnOrt
            olvColumnOrt.AspectName = "Ort";
            olvColumnOrt.GroupTitlePrefix = "";
            olvColumnOrt.IsEditable = false;
            olvColumnOrt.Text = Strings.LABEL_CITY;
            olvColumnOrt.Width = 200;
            olvColumnOrt.Tag = "Ort";
            // olvColumnKanton
            olvColumnKanton.AspectName = "Kanton";
            olvColumnKanton.GroupTitlePrefix = "";
            olvColumnKanton.IsEditable = false;
            olvColumnKanton.Text = Strings.LABEL_COUNTRY;
            olvColumnKanton.Tag = "Kanton";

            this.listViewDataSet.Columns.AddRange(new ColumnHeader[]
                    {
                        olvColumnPlz,
                        olvColumnOrt,
                        olvColumnKanton,
                    });

            // Runs after AddRange so that the list view registers all three columns before rows
            // are populated.
            this.listViewDataSet.InitializeColumns();
            this.listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
        }

        protected override void PopulateDataListView(List<object> idsToSelect, bool selectFirst = false)
        {
            // Clears items, selection and data source before loading. If LoadAll fails, the method
            // returns early, leaving an empty list that shows EmptyListMsg and writing no log
            // entry.
            listViewDataSet.Items.Clear();
            listViewDataSet.SelectedIndices.Clear();
            listViewDataSet.DataSource = null;

            var collection = new PlzOrtCollection(KindOfDB.Shared);
            if (!collection.LoadAll()) return;

            // Every row gets image index 0, the only image named in both the small and the large
            // image list.
            olvColumnPlz.ImageGetter = delegate (object row)
            {
                return 0;
            };

            // Builds a three-line tooltip from the zip, city and country labels. For example,
            // "<zip label>: 8000", then "<city label>: <town>", then "<country label>: <canton>".
            olvColumnPlz.ToolTipGetter = delegate (object row)
            {
                PlzOrt p = (PlzOrt)row;
                string tooltip1 = string.Format("{0}: {1}\n", Strings.LABEL_ZIP, p.Plz) + string.Format("{0}: {1}\n", Strings.LABEL_CITY, p.Ort);
                string tooltip2 = string.Format("{0}: {1}", Strings.LABEL_COUNTRY, p.Kanton);
                return tooltip1 + tooltip2;
            };

            // In Details view the cell shows only the postal code. Every other view shows code and
            // town together, for example "8000 Zürich".
            olvColumnPlz.AspectGetter = delegate (object row)
            {
                if (listViewDataSet.View == View.Details)
                    return ((PlzOrt)row).Plz;

                return string.Format("{0} {1}", ((PlzOrt)row).Plz, ((PlzOrt)row).Ort);
            };

            olvColumnOrt.AspectGetter = delegate (object row)
            {
                return ((PlzOrt)row).Ort;
            };

            olvColumnKanton.AspectGetter = delegate (object row)
            {
                return ((PlzOrt)row).Kanton;
            };

            // Stores the record's PlzOrtID in each item's Tag as the row is formatted.
            listViewDataSet.RowFormatter = delegate (OLVListItem olvi)
            {
                olvi.Tag = ((PlzOrt)olvi.RowObject).PlzOrtID;
            };

            // Refreshes the columns so the newly assigned getters take effect. Setting DataSource
            // afterwards fills the list from the loaded collection.
            listViewDataSet.RefreshColumns();
            listViewDataSet.DataSource = collection;

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.ApplicationGenerated, string.Format(LogMsg.LogPlzOrtRefreshList, collection.Count));

            // Selects, focuses and scrolls to every item whose PlzOrtID is in idsToSelect.
            // Contains compares boxed values with Equals, so an id of another numeric type does
            // not match.
            if (idsToSelect != null)
            {
                foreach (ListViewItem item in listViewDataSet.Items)
                {
                    var pz = (PlzOrt)((OLVListItem)item).RowObject;
                    if (idsToSelect.Contains(pz.PlzOrtID))
                    {
                        item.Selected = item.Focused = true;
                        item.EnsureVisible();
                    }
                }
            }
            else
            {
                // selectFirst applies only when idsToSelect is null, and only if the list has at
                // least one item.
                if (selectFirst && (listViewDataSet.Items.Count > 0))
                {
                    listViewDataSet.Items[0].Selected = listViewDataSet.Items[0].Focused = true;
                }
            }
        }

        #region MenuClicks

        protected override void EditClicked()
        {
            // Without a selection, a warning is shown and nothing happens. With several selected
            // rows, only the first is edited.
            if (listViewDataSet.SelectedItems.Count <= 0)
            {
                MessageBox.Show(Strings.MSG_NOSELECTIONFOUND, Strings.LABEL_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int id = ((PlzOrt)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject).PlzOrtID.Value;

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.ApplicationGenerated, string.Format(LogMsg.LogPlzOrtEditId, id));

            // The dialog opens only for a positive id. On OK the cache is cleared before the list
            // is reloaded with that id selected, and the CSV update is attempted last.
            if ((id > 0) && (new DlgPlzOrt(id).ShowDialog() == DialogResult.OK))
            {
                CountryCodeManager.ClearSwissPostalCodesAndTownNames();
                RefreshList(id);
                PostalCodeAndCityCSVFileManager.TryUpdate();
            }
        }

        protected override void InsertClicked()
        {
            var dlg = new DlgPlzOrt();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CountryCodeManager.ClearSwissPostalCodesAndTownNames();
                // dlg.AddedID is the record the dialog created, so the list reloads with it
                // selected.
                RefreshList(dlg.AddedID);
                PostalCodeAndCityCSVFileManager.TryUpdate();
            }
        }

        /// <summary>
        /// Returns false when nothing is selected or the user declines. Once confirmed, it returns
        /// true even if a delete fails.
        /// </summary>
        protected override bool DeleteRows()
        {
            if ((listViewDataSet.SelectedItems.Count > 0) &&
                (MessageBox.Show(Strings.MSG_CONFIRM_DELETE_PLZORT,
                    Strings.LABEL_CONFIRMATION,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes))
            {
                // Deletes the selected rows one by one. The first failure shows UserContext's last
                // error and stops the loop, and rows already deleted stay deleted.
                foreach (var item in listViewDataSet.SelectedItems)
                {
                    if (!PlzOrt.Delete((int)((PlzOrt)(((OLVListItem)(ListViewItem)item).RowObject)).PlzOrtID))
                    {
                        MessageBox.Show(UserContext.Instance.LastErrorMessage);
                        break;
                    }
                }

                // Runs after partial failures too, because some rows may already have been
                // removed.
                CountryCodeManager.ClearSwissPostalCodesAndTownNames();
                PostalCodeAndCityCSVFileManager.TryUpdate();

                return true;
            }

            return false;
        }

        protected override void Print(PrinterOutput output)
        {
            // The report is built from the current list view, an empty PlzOrt and listLabel1, so
            // it prints the rows the list holds.
            var r = new LLPlzOrt(listViewDataSet, new PlzOrt(), listLabel1);

            r.Print(output);
        }

        protected override void DesignTemplate()
        {
            // Both the template dialog and the report are disposed when the block ends, including
            // when ShowDialog throws.
            using (var dlg = new DlgDesignTemplate())
            using (var r = new LLPlzOrt(listViewDataSet, new PlzOrt(), listLabel1))
            {
                dlg.SetTemplateClass(r);
                dlg.ShowDialog();
            }
        }
        #endregion MenuClicks

        #region InternalCode

        /// <summary>
        /// Disposes the designer container, which owns both image lists, before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Loads the small and large image streams from the control's resources and names their
        /// single image, which is the index used by the row image getter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlzOrtContainer));
            this.smallPlz = new System.Windows.Forms.ImageList(this.components);
            this.largePlz = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // smallPlz
            this.smallPlz.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallPlz.ImageStream")));
            this.smallPlz.TransparentColor = System.Drawing.Color.Transparent;
            this.smallPlz.Images.SetKeyName(0, "verzeichnis_list.png");
            // largePlz
            this.largePlz.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("largePlz.ImageStream")));
            this.largePlz.TransparentColor = System.Drawing.Color.Transparent;
            this.largePlz.Images.SetKeyName(0, "verzeichnis_list.png");
            // PlzOrtContainer
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PlzOrtContainer";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private ImageList smallPlz;
        private ImageList largePlz;

        #endregion
        #endregion
    }
}
