/*
 * Shows a dialog that lists PlzOrt rows with the columns Plz, Ort and Kanton, and lets the user
 * pick one with OK, Enter or a double-click. GetLocations looks up a PLZ and records how many
 * places match it, plus the place name when there is exactly one. The Load handler then fills the
 * list for that stored PLZ through PopulateDataListView. Choosing a row copies its Ort and Plz
 * into LocationName and LocationPlz and closes the dialog with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

using ZalroRix.Shared.GUI.Controls;

using ZalroRix.Shared.DAL.DalShared;

using System.Data.Common;

using ZalroRix.Shared.Core;
namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgSelectLocation : DlgParent
    {
        public int LocationCount
        {
            get { return locationCount; }
        }

        public string LocationName
        {
            get { return locationName; }
        }

        public string LocationPlz
        {
            get { return locationPLZ; }
        }

        private string locationName = "";
        private string locationPLZ = "";
        /// <summary>
        /// Set only by GetLocations to the number of rows its lookup returned, and to 0 when that
        /// lookup fails.
        /// </summary>
        private int locationCount = 0;

        public DlgSelectLocation()
        {
            InitializeComponent();
            // Rows with equal sort keys are then ordered by place name.
            this.listViewDataSet.SecondarySortColumn = this.olvColumnOrt;

     
        }
        private void SelectLocation_Load(object sender, EventArgs e)
        {
            
            // Passing 0 makes the first row selected once the list is filled.
            if (!DesignMode)
                PopulateDataListView(0);
            
        }

        
        /// <summary>
        /// Rebuilds the list from the stored PLZ. If affectedDSN is greater than 0, it selects and
        /// scrolls to the row whose PlzOrtID equals it. If it is 0, it selects the first row. A
        /// negative value leaves nothing selected. When the lookup returns null, the list stays
        /// cleared.
        /// </summary>
        private void PopulateDataListView(long affectedDSN)
        {

            this.listViewDataSet.Items.Clear();
            this.listViewDataSet.SelectedIndices.Clear();
            this.listViewDataSet.DataSource = null;

            // Reads locationPLZ, so GetLocations must set it before the dialog loads; otherwise
            // the field's initial value is looked up.
            var ortcol = PlzOrt.GetPlzOrtFromPlz(this.locationPLZ);


            if (ortcol !=null)
            {
                this.olvColumnPlz.AspectGetter = delegate(object row)
                {

                    return ((PlzOrt)row).Plz;
                };

                this.olvColumnOrt.AspectGetter = delegate(object row)
                {
                    return ((PlzOrt)row).Ort;
                };

                this.olvColumnKanton.AspectGetter = delegate(object row)
                {
                    return ((PlzOrt)row).Kanton;
                };



                this.listViewDataSet.DataSource = ortcol;

                if (affectedDSN > 0)
                {
                    foreach (ListViewItem lvItem in this.listViewDataSet.Items)
                    {
                        int? affectedDSNCandidate = ((PlzOrt)((OLVListItem)lvItem).RowObject).PlzOrtID;
                        // Widens the nullable int ID to long? so it can be compared with
                        // affectedDSN; a null ID never matches.
                        long? affectedDSN2 = affectedDSNCandidate != null ? (long)affectedDSNCandidate : (long?)null;
                        if (affectedDSN2 == affectedDSN)
                        {
                            lvItem.Selected = lvItem.Focused = true;
                            lvItem.EnsureVisible();
                            break;
                        }
                    }
                }
                else
                    if (affectedDSN == 0)
                        this.listViewDataSet.Items[0].Selected = true;

            }
        }
        public void RefreshList(long affectedDSN)
        {
            this.PopulateDataListView(affectedDSN);
        }
        private void listViewDataSet_DoubleClick(object sender, EventArgs e)
        {
       
            btnOK_Click(null, null);           
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            
            if (this.listViewDataSet.SelectedItems.Count == 0)
                return;
            PlzOrt ortItem = (PlzOrt)((OLVListItem)this.listViewDataSet.SelectedItems[0]).RowObject;

            // A row with ID 0 still closes with OK, but the previously stored name and PLZ stay in
            // place.
            if (ortItem.PlzOrtID != 0)
            {
                this.locationName = ortItem.Ort;
                this.locationPLZ = ortItem.Plz;
             
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// For example, a PLZ matching three places gives LocationCount 3 and an empty
        /// LocationName, while one match gives 1 and that row's Ort. When the lookup fails, the
        /// count is 0 and the earlier PLZ is kept.
        /// </summary>
        public void GetLocations(string strPLZ)
        {
            locationName = "";
            locationCount = 0;

            System.Data.DataTable dt;
            if (!PlzOrt.GetPlzortByPlz(strPLZ, out dt))
                return;

            locationCount = dt.Rows.Count;
            locationPLZ = strPLZ;
            if (locationCount == 1)
                locationName = dt.Rows[0]["Ort"].ToString();
        }
    }
}
