using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    /// <summary>Check box that always shows its focus frame, also when used with the mouse.</summary>
    public class FocusedCheckBox : CheckBox
    {
        protected override bool ShowFocusCues { get { return true; } }
    }

    /// <summary>Radio button that always shows its focus frame, also when used with the mouse.</summary>
    public class FocusedRadioButton : RadioButton
    {
        protected override bool ShowFocusCues { get { return true; } }
    }

    [Flags]
    public enum EllipsisFormat
    {
        None = 0,
        End = 1,
        Start = 2,
        Middle = 3,
        /// <summary>Keeps the file name of a path and shortens the folders.</summary>
        Path = 4,
        Word = 8
    }

    /// <summary>Label that shortens a text too long for it at the end, start, middle or inside a path.</summary>
    public class LabelEllipsis : Label
    {
        private EllipsisFormat autoEllipsis = EllipsisFormat.None;

        [DefaultValue(EllipsisFormat.None)]
        public new EllipsisFormat AutoEllipsis
        {
            get { return autoEllipsis; }
            set { autoEllipsis = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (autoEllipsis == EllipsisFormat.None)
            {
                base.OnPaint(e);
                return;
            }
            TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
            string text = Text;
            if ((autoEllipsis & EllipsisFormat.Path) != 0)
            {
                flags |= TextFormatFlags.PathEllipsis;
            }
            else if ((autoEllipsis & EllipsisFormat.Middle) == EllipsisFormat.Middle || (autoEllipsis & EllipsisFormat.Start) != 0)
            {
                text = Shorten(e.Graphics, text, (autoEllipsis & EllipsisFormat.Middle) == EllipsisFormat.Middle);
            }
            else
            {
                flags |= (autoEllipsis & EllipsisFormat.Word) != 0 ? TextFormatFlags.WordEllipsis : TextFormatFlags.EndEllipsis;
            }
            if (TextAlign == ContentAlignment.TopRight || TextAlign == ContentAlignment.MiddleRight || TextAlign == ContentAlignment.BottomRight)
            {
                flags |= TextFormatFlags.Right;
            }
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }

        /// <summary>Drops characters from the middle (or start) until the text fits, marked by "...".</summary>
        private string Shorten(Graphics g, string text, bool middle)
        {
            if (string.IsNullOrEmpty(text) || TextRenderer.MeasureText(g, text, Font).Width <= ClientSize.Width)
            {
                return text;
            }
            int keep = text.Length;
            string candidate = text;
            while (keep > 0)
            {
                keep--;
                if (middle)
                {
                    int left = (keep + 1) / 2;
                    candidate = text.Substring(0, left) + "..." + text.Substring(text.Length - (keep - left));
                }
                else
                {
                    candidate = "..." + text.Substring(text.Length - keep);
                }
                if (TextRenderer.MeasureText(g, candidate, Font).Width <= ClientSize.Width)
                {
                    break;
                }
            }
            return candidate;
        }
    }
}

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>Where a dragged list item goes relative to the item it is dropped on.</summary>
    public enum InsertionMode
    {
        Before,
        After
    }
}
