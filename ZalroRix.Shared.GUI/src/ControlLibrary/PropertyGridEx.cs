using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ZalroRix.Shared.GUI.Controls.PropertyGrid
{
    /// <summary>
    /// Fixed list of values offered for a custom property; sorted when asked to.
    /// </summary>
    public class CustomChoices : ArrayList
    {
        public CustomChoices(ICollection array, bool isSorted)
        {
            AddRange(array);
            if (isSorted)
            {
                Sort();
            }
        }
    }

    /// <summary>
    /// One line of a PropertyGridEx: a named value in a category, read-only or not, with an
    /// optional choice list or file/folder picker. Tag carries what the owner needs to store it.
    /// </summary>
    public class CustomProperty
    {
        public CustomProperty(string name, object value, bool isReadOnly, string category, string description, bool visible)
        {
            Name = name;
            Value = value;
            IsReadOnly = isReadOnly;
            Category = category;
            Description = description;
            Visible = visible;
        }

        public string Name { get; set; }

        public object Value { get; set; }

        public bool IsReadOnly { get; set; }

        public string Category { get; set; }

        public string Description { get; set; }

        public bool Visible { get; set; }

        public object Tag { get; set; }

        public CustomChoices Choices { get; set; }

        public bool UseFileNameEditor { get; set; }

        public UIFilenameEditor.FileDialogType FileNameDialogType { get; set; }

        public string FolderBrowserDescription { get; set; }
    }

    /// <summary>The custom properties of a PropertyGridEx, found by index or by name.</summary>
    public class CustomPropertyCollection : List<CustomProperty>, ICustomTypeDescriptor
    {
        public CustomProperty Add(string name, object value, bool isReadOnly, string category, string description, bool visible)
        {
            CustomProperty property = new CustomProperty(name, value, isReadOnly, category, description, visible);
            Add(property);
            return property;
        }

        /// <summary>Removes the property with this name; nothing happens when there is none.</summary>
        public void Remove(string name)
        {
            RemoveAll(p => p.Name == name);
        }

        public CustomProperty this[string name]
        {
            get { return Find(p => p.Name == name); }
        }

        #region ICustomTypeDescriptor: the grid sees one property per visible item

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            foreach (CustomProperty property in this)
            {
                if (property.Visible)
                {
                    list.Add(new CustomPropertyDescriptor(property));
                }
            }
            return new PropertyDescriptorCollection(list.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public AttributeCollection GetAttributes() { return AttributeCollection.Empty; }
        public string GetClassName() { return null; }
        public string GetComponentName() { return null; }
        public TypeConverter GetConverter() { return null; }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return null; }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        #endregion
    }

    internal class CustomPropertyDescriptor : PropertyDescriptor
    {
        private readonly CustomProperty property;

        public CustomPropertyDescriptor(CustomProperty property)
            : base(property.Name, new Attribute[] { new CategoryAttribute(property.Category ?? string.Empty), new DescriptionAttribute(property.Description ?? string.Empty) })
        {
            this.property = property;
        }

        public CustomProperty Property { get { return property; } }

        public override Type ComponentType { get { return typeof(CustomPropertyCollection); } }

        public override bool IsReadOnly { get { return property.IsReadOnly; } }

        public override Type PropertyType { get { return property.Value != null ? property.Value.GetType() : typeof(string); } }

        public override bool CanResetValue(object component) { return false; }

        public override object GetValue(object component) { return property.Value; }

        public override void ResetValue(object component) { }

        public override void SetValue(object component, object value)
        {
            property.Value = value;
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool ShouldSerializeValue(object component) { return false; }

        public override TypeConverter Converter
        {
            get { return property.Choices != null ? new ChoicesConverter(property.Choices) : base.Converter; }
        }

        public override object GetEditor(Type editorBaseType)
        {
            if (property.UseFileNameEditor && editorBaseType == typeof(UITypeEditor))
            {
                return new UIFilenameEditor();
            }
            return base.GetEditor(editorBaseType);
        }
    }

    /// <summary>Offers the choices as the only values of a property.</summary>
    internal class ChoicesConverter : TypeConverter
    {
        private readonly CustomChoices choices;

        public ChoicesConverter(CustomChoices choices)
        {
            this.choices = choices;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(choices);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                foreach (object choice in choices)
                {
                    if (Convert.ToString(choice, culture) == text)
                    {
                        return choice;
                    }
                }
                return text;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>Picks a file or a folder for a custom property.</summary>
    public class UIFilenameEditor : UITypeEditor
    {
        public enum FileDialogType
        {
            LoadFileDialog,
            SaveFileDialog,
            Folder
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            CustomPropertyDescriptor descriptor = context != null ? context.PropertyDescriptor as CustomPropertyDescriptor : null;
            CustomProperty property = descriptor != null ? descriptor.Property : null;
            FileDialogType type = property != null ? property.FileNameDialogType : FileDialogType.LoadFileDialog;
            string current = Convert.ToString(value);
            if (type == FileDialogType.Folder)
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    dlg.Description = property != null ? property.FolderBrowserDescription : string.Empty;
                    dlg.SelectedPath = current;
                    return dlg.ShowDialog() == DialogResult.OK ? dlg.SelectedPath : value;
                }
            }
            using (FileDialog dlg = type == FileDialogType.SaveFileDialog ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dlg.FileName = current;
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : value;
            }
        }
    }

    /// <summary>
    /// PropertyGrid that shows the items of Item (with ShowCustomProperties) instead of an
    /// object's properties, and gives access to its tool strip and help labels.
    /// </summary>
    public class PropertyGridEx : System.Windows.Forms.PropertyGrid
    {
        private readonly CustomPropertyCollection items = new CustomPropertyCollection();
        private bool showCustomProperties;
        private bool drawFlatToolbar;
        private Label fallbackTitle;
        private Label fallbackDescription;
        private ToolStrip fallbackToolStrip;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CustomPropertyCollection Item { get { return items; } }

        [DefaultValue(false)]
        public bool ShowCustomProperties
        {
            get { return showCustomProperties; }
            set
            {
                showCustomProperties = value;
                if (value)
                {
                    SelectedObject = items;
                }
            }
        }

        public override void Refresh()
        {
            if (showCustomProperties)
            {
                // a new descriptor set for the current items
                SelectedObject = null;
                SelectedObject = items;
            }
            base.Refresh();
        }

        public bool DrawFlatToolbar
        {
            get { return drawFlatToolbar; }
            set
            {
                drawFlatToolbar = value;
                ToolStrip.RenderMode = value ? ToolStripRenderMode.System : ToolStripRenderMode.ManagerRenderMode;
            }
        }

        public Image DocCommentImage { get; set; }

        /// <summary>
        /// Set only when it changes: the settings pages set it from the grid's Paint handler, and Mono's PropertyGrid
        /// repaints at once on every set, which painted again without end.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                if (base.BackColor != value)
                {
                    base.BackColor = value;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolStrip ToolStrip
        {
            get
            {
                ToolStrip strip = FindChild<ToolStrip>(this, 0);
                return strip ?? (fallbackToolStrip ?? (fallbackToolStrip = new ToolStrip()));
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Label DocCommentTitle
        {
            get { return FindChild<Label>(this, 0) ?? (fallbackTitle ?? (fallbackTitle = new Label())); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Label DocCommentDescription
        {
            get { return FindChild<Label>(this, 1) ?? (fallbackDescription ?? (fallbackDescription = new Label())); }
        }

        /// <summary>The n-th control of this type inside the grid, depth first.</summary>
        private static T FindChild<T>(Control parent, int n) where T : Control
        {
            int count = 0;
            Stack<Control> stack = new Stack<Control>();
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                stack.Push(parent.Controls[i]);
            }
            while (stack.Count > 0)
            {
                Control c = stack.Pop();
                if (c is T && count++ == n)
                {
                    return (T)c;
                }
                for (int i = c.Controls.Count - 1; i >= 0; i--)
                {
                    stack.Push(c.Controls[i]);
                }
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                fallbackTitle?.Dispose();
                fallbackDescription?.Dispose();
                fallbackToolStrip?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
