using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    /// <summary>
    /// A tree node of a TreeView that a form's .resx holds (InitializeComponent reads it with
    /// GetObject("treeView1.Nodes")). It is written as text, because Mono's TreeNode deserializer keeps no Name,
    /// ToolTipText or child nodes of the binary form and the navigation trees look their nodes up by Name:
    /// "name|text|image index|tool tip", each child node following in braces: "parent|Text|0|{child|Text|1|}".
    /// </summary>
    [TypeConverter(typeof(ResourceTreeNodeConverter))]
    public class ResourceTreeNode : TreeNode
    {
        public static ResourceTreeNode Parse(string text)
        {
            int position = 0;
            return Parse(text, ref position);
        }

        private static ResourceTreeNode Parse(string text, ref int position)
        {
            int end = text.IndexOfAny(new[] { '{', '}' }, position);
            if (end < 0)
                end = text.Length;
            string[] fields = text.Substring(position, end - position).Split('|');
            ResourceTreeNode node = new ResourceTreeNode { Name = fields[0], Text = fields.Length > 1 ? fields[1] : string.Empty };
            if (fields.Length > 2 && fields[2].Length > 0)
                node.ImageIndex = node.SelectedImageIndex = int.Parse(fields[2], CultureInfo.InvariantCulture);
            if (fields.Length > 3)
                node.ToolTipText = fields[3];
            position = end;
            while (position < text.Length && text[position] == '{')
            {
                position++;
                node.Nodes.Add(Parse(text, ref position));
                position++;
            }
            return node;
        }
    }

    public class ResourceTreeNodeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            return text != null ? ResourceTreeNode.Parse(text) : base.ConvertFrom(context, culture, value);
        }
    }
}
