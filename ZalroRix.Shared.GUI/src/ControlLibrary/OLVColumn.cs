using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    /// <summary>Value of a cell, computed from the row object.</summary>
    public delegate object AspectGetterDelegate(object rowObject);

    /// <summary>Image of a cell: an image index, an image key or an Image.</summary>
    public delegate object ImageGetterDelegate(object rowObject);

    public delegate string ToolTipGetterDelegate(object rowObject);

    public delegate object GroupKeyGetterDelegate(object rowObject);

    public delegate string GroupKeyToTitleConverterDelegate(object groupKey);

    /// <summary>Paints one cell of an owner-drawn list.</summary>
    public delegate void RenderDelegate(DrawListViewSubItemEventArgs e, Graphics g, Rectangle r, object rowObject);

    /// <summary>Adjusts a freshly built row (colours, font, Tag).</summary>
    public delegate void RowFormatterDelegate(OLVListItem olvItem);

    /// <summary>
    /// Column of an ObjectListView. The cell value comes from AspectGetter, or else from the
    /// property path AspectName on the row object (a column name for DataRowView rows), and is
    /// shown through AspectToStringFormat.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        private bool isVisible = true;

        public OLVColumn()
        {
            IsEditable = true;
            UserCanChangeVisibility = true;
        }

        public OLVColumn(string title, string aspectName) : this()
        {
            Text = title;
            AspectName = aspectName;
        }

        [DefaultValue(null)]
        public string AspectName { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AspectGetterDelegate AspectGetter { get; set; }

        [DefaultValue(null)]
        public string AspectToStringFormat { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageGetterDelegate ImageGetter { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTipGetterDelegate ToolTipGetter { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RenderDelegate RendererDelegate { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BaseRenderer Renderer { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupKeyGetterDelegate GroupKeyGetter { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupKeyToTitleConverterDelegate GroupKeyToTitleConverter { get; set; }

        /// <summary>Put in front of every group title made from this column.</summary>
        [DefaultValue(null)]
        public string GroupTitlePrefix { get; set; }

        public bool IsEditable { get; set; }

        [DefaultValue(false)]
        public bool IsTileViewColumn { get; set; }

        public bool UserCanChangeVisibility { get; set; }

        [DefaultValue(0)]
        public int MinimumWidth { get; set; }

        /// <summary>
        /// A hidden column stays known to the list (InitialConfiguration) but is left out of
        /// Columns by RefreshColumns.
        /// </summary>
        [DefaultValue(true)]
        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        /// <summary>The cell value of this column for the row.</summary>
        public object GetValue(object rowObject)
        {
            if (rowObject == null)
            {
                return null;
            }
            if (AspectGetter != null)
            {
                return AspectGetter(rowObject);
            }
            return GetAspectByName(rowObject, AspectName);
        }

        /// <summary>The cell value formatted for display; null and DBNull give an empty text.</summary>
        public string GetStringValue(object rowObject)
        {
            return ValueToString(GetValue(rowObject));
        }

        public string ValueToString(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }
            if (!string.IsNullOrEmpty(AspectToStringFormat))
            {
                return string.Format(CultureInfo.CurrentCulture, AspectToStringFormat, value);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public object GetImage(object rowObject)
        {
            return ImageGetter != null && rowObject != null ? ImageGetter(rowObject) : null;
        }

        public string GetToolTip(object rowObject)
        {
            return ToolTipGetter != null && rowObject != null ? ToolTipGetter(rowObject) : null;
        }

        /// <summary>Reads a dotted property path, or a column of a DataRowView/DataRow/dictionary.</summary>
        public static object GetAspectByName(object rowObject, string aspectName)
        {
            if (rowObject == null || string.IsNullOrEmpty(aspectName))
            {
                return null;
            }
            object current = rowObject;
            foreach (string part in aspectName.Split('.'))
            {
                if (current == null || current == DBNull.Value)
                {
                    return null;
                }
                DataRowView view = current as DataRowView;
                if (view != null)
                {
                    current = view.DataView.Table.Columns.Contains(part) ? view[part] : null;
                    continue;
                }
                DataRow row = current as DataRow;
                if (row != null)
                {
                    current = row.Table.Columns.Contains(part) ? row[part] : null;
                    continue;
                }
                IDictionary dict = current as IDictionary;
                if (dict != null)
                {
                    current = dict.Contains(part) ? dict[part] : null;
                    continue;
                }
                PropertyDescriptor pd = TypeDescriptor.GetProperties(current).Find(part, true);
                if (pd != null)
                {
                    current = pd.GetValue(current);
                    continue;
                }
                MemberInfo[] members = current.GetType().GetMember(part, MemberTypes.Field | MemberTypes.Method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (members.Length > 0 && members[0] is FieldInfo)
                {
                    current = ((FieldInfo)members[0]).GetValue(current);
                }
                else if (members.Length > 0 && members[0] is MethodInfo && ((MethodInfo)members[0]).GetParameters().Length == 0)
                {
                    current = ((MethodInfo)members[0]).Invoke(current, null);
                }
                else
                {
                    return null;
                }
            }
            return current;
        }

        /// <summary>The group a row falls in when the list is grouped by this column.</summary>
        public object GetGroupKey(object rowObject)
        {
            if (GroupKeyGetter != null)
            {
                return GroupKeyGetter(rowObject);
            }
            object value = GetValue(rowObject);
            return value == DBNull.Value ? null : value;
        }

        public string ConvertGroupKeyToTitle(object groupKey)
        {
            string title = GroupKeyToTitleConverter != null ? GroupKeyToTitleConverter(groupKey) : ValueToString(groupKey);
            return (GroupTitlePrefix ?? string.Empty) + title;
        }

        /// <summary>
        /// Groups rows by ranges: a row goes into group i for the first boundary values[i] its value
        /// is smaller than, into the last group when it reaches none, and a null value into group
        /// 0. descriptions[i] titles group i.
        /// </summary>
        public void MakeGroupies<T>(T[] values, string[] descriptions)
        {
            GroupKeyGetter = row =>
            {
                object aspect = GetValue(row);
                if (aspect == null || aspect == DBNull.Value)
                {
                    return 0;
                }
                for (int i = 0; i < values.Length; i++)
                {
                    object boundary = values[i];
                    if (boundary == null)
                    {
                        continue;
                    }
                    if (CompareValues(aspect, boundary) < 0)
                    {
                        return i;
                    }
                }
                return values.Length;
            };
            GroupKeyToTitleConverter = key =>
            {
                int index = (int)key;
                return index >= 0 && index < descriptions.Length ? descriptions[index] : string.Empty;
            };
        }

        /// <summary>
        /// Orders two cell values: null first, values of one comparable type by their own order,
        /// numbers of different types as decimals, anything else by its text.
        /// </summary>
        public static int CompareValues(object x, object y)
        {
            bool xNull = x == null || x == DBNull.Value;
            bool yNull = y == null || y == DBNull.Value;
            if (xNull || yNull)
            {
                return xNull == yNull ? 0 : (xNull ? -1 : 1);
            }
            if (x.GetType() == y.GetType() && x is IComparable)
            {
                return ((IComparable)x).CompareTo(y);
            }
            if (IsNumber(x) && IsNumber(y))
            {
                return Convert.ToDecimal(x, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(y, CultureInfo.InvariantCulture));
            }
            return string.Compare(Convert.ToString(x, CultureInfo.CurrentCulture), Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCultureIgnoreCase);
        }

        private static bool IsNumber(object o)
        {
            return o is int || o is long || o is short || o is byte || o is decimal || o is double || o is float || o is uint || o is ulong || o is ushort || o is sbyte;
        }
    }

    /// <summary>Row of an ObjectListView, carrying the object it shows.</summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public OLVListItem(object rowObject, string text, object image) : base(text)
        {
            RowObject = rowObject;
            if (image is int)
            {
                ImageIndex = (int)image;
            }
            else if (image is string)
            {
                ImageKey = (string)image;
            }
        }

        public object RowObject { get; set; }

        /// <summary>Images per column index, set when an ImageGetter returned an Image.</summary>
        internal object[] CellImages { get; set; }
    }

    /// <summary>
    /// A column as the list was designed (InitializeColumns), with its visibility at that time;
    /// the column chooser offers these.
    /// </summary>
    public class OLVColumnConfiguration
    {
        public OLVColumnConfiguration(OLVColumn column)
        {
            Column = column;
            IsVisible = column.IsVisible;
            DisplayIndex = column.DisplayIndex;
            Width = column.Width;
        }

        public OLVColumn Column { get; private set; }

        public bool IsVisible { get; set; }

        public int DisplayIndex { get; set; }

        public int Width { get; set; }

        public override string ToString()
        {
            return Column.Text;
        }
    }
}
