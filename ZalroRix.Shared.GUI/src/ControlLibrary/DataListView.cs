using System.Collections;
using System.ComponentModel;
using System.Data;

namespace ZalroRix.Shared.GUI.Controls
{
    /// <summary>
    /// ObjectListView bound to a data source: a DataTable, DataView or DataSet (rows are
    /// DataRowViews, AspectName names the column) or any list of objects. Changes reported by a
    /// binding list rebuild the rows.
    /// </summary>
    public class DataListView : ObjectListView
    {
        private object dataSource;
        private string dataMember = string.Empty;
        private IBindingList boundList;

        [Category("Data"), AttributeProvider(typeof(IListSource)), DefaultValue(null)]
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Rebind();
            }
        }

        [Category("Data"), DefaultValue("")]
        public string DataMember
        {
            get { return dataMember; }
            set
            {
                dataMember = value ?? string.Empty;
                Rebind();
            }
        }

        private void Rebind()
        {
            if (boundList != null)
            {
                boundList.ListChanged -= BoundList_ListChanged;
                boundList = null;
            }
            IEnumerable rows = ResolveRows(dataSource, dataMember);
            boundList = rows as IBindingList;
            if (boundList != null)
            {
                boundList.ListChanged += BoundList_ListChanged;
            }
            SetObjects(rows);
        }

        private static IEnumerable ResolveRows(object source, string member)
        {
            if (source == null)
            {
                return null;
            }
            DataSet set = source as DataSet;
            if (set != null)
            {
                if (set.Tables.Count == 0)
                {
                    return null;
                }
                DataTable table = !string.IsNullOrEmpty(member) && set.Tables.Contains(member) ? set.Tables[member] : set.Tables[0];
                return table.DefaultView;
            }
            DataTable dataTable = source as DataTable;
            if (dataTable != null)
            {
                return dataTable.DefaultView;
            }
            IListSource listSource = source as IListSource;
            if (listSource != null)
            {
                return listSource.GetList();
            }
            return source as IEnumerable;
        }

        private void BoundList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged || e.ListChangedType == ListChangedType.ItemAdded
                || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.Reset)
            {
                SetObjects((IEnumerable)sender, true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && boundList != null)
            {
                boundList.ListChanged -= BoundList_ListChanged;
                boundList = null;
            }
            base.Dispose(disposing);
        }
    }
}
