using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    /// <summary>
    /// Multi-line box for an unstructured address of up to four lines of MaxLineLength
    /// characters. While it has the focus, Enter starts a new line: the form's accept button
    /// (on the form NumberOfParents levels up) is parked in AcceptButton and pressed by Enter on
    /// the last line.
    /// </summary>
    public class TBAddressBox : TextBox
    {
        private const int MaxLines = 4;
        private int maxLineLength = UnstructuredAddress.MAX_LENGTH_ADDRESS_LINE;

        public TBAddressBox()
        {
            Multiline = true;
            AcceptsReturn = true;
            WordWrap = false;
            NumberOfParents = 1;
        }

        [DefaultValue(UnstructuredAddress.MAX_LENGTH_ADDRESS_LINE)]
        public int MaxLineLength
        {
            get { return maxLineLength; }
            set { maxLineLength = Math.Max(1, value); }
        }

        /// <summary>Levels from this box up to the form whose accept button it parks.</summary>
        [DefaultValue(1)]
        public int NumberOfParents { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IButtonControl AcceptButton { get; set; }

        public string Addr1 { get { return GetLine(0); } set { SetLine(0, value); } }
        public string Addr2 { get { return GetLine(1); } set { SetLine(1, value); } }
        public string Addr3 { get { return GetLine(2); } set { SetLine(2, value); } }
        public string Addr4 { get { return GetLine(3); } set { SetLine(3, value); } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnstructuredAddress Address
        {
            get
            {
                return new UnstructuredAddress
                {
                    AddressLine1 = Addr1.Trim(),
                    AddressLine2 = Addr2.Trim(),
                    AddressLine3 = Addr3.Trim(),
                    AddressLine4 = Addr4.Trim()
                };
            }
            set
            {
                string[] lines = value == null ? new string[MaxLines]
                    : new[] { value.AddressLine1, value.AddressLine2, value.AddressLine3, value.AddressLine4 };
                Lines = Clean(lines);
            }
        }

        private string GetLine(int index)
        {
            string[] lines = Lines;
            return index < lines.Length ? lines[index] : string.Empty;
        }

        private void SetLine(int index, string value)
        {
            string[] lines = new string[MaxLines];
            string[] current = Lines;
            for (int i = 0; i < MaxLines; i++)
            {
                lines[i] = i < current.Length ? current[i] : string.Empty;
            }
            lines[index] = value ?? string.Empty;
            Lines = Clean(lines);
        }

        /// <summary>Cuts the lines to MaxLineLength and drops empty lines at the end.</summary>
        private string[] Clean(string[] lines)
        {
            int count = MaxLines;
            while (count > 0 && string.IsNullOrEmpty(lines[count - 1]))
            {
                count--;
            }
            string[] result = new string[count];
            for (int i = 0; i < count; i++)
            {
                string line = lines[i] ?? string.Empty;
                result[i] = line.Length > maxLineLength ? line.Substring(0, maxLineLength) : line;
            }
            return result;
        }

        private Form OwnerForm()
        {
            Control c = this;
            for (int i = 0; i < NumberOfParents && c.Parent != null; i++)
            {
                c = c.Parent;
            }
            return c as Form ?? FindForm();
        }

        protected override void OnEnter(EventArgs e)
        {
            Form form = OwnerForm();
            if (form != null && form.AcceptButton != null)
            {
                AcceptButton = form.AcceptButton;
                form.AcceptButton = null;
            }
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            Form form = OwnerForm();
            if (form != null && form.AcceptButton == null && AcceptButton != null)
            {
                form.AcceptButton = AcceptButton;
            }
            base.OnLeave(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            int line = GetLineFromCharIndex(SelectionStart);
            if (e.KeyChar == '\r')
            {
                if (line >= MaxLines - 1 || Lines.Length >= MaxLines)
                {
                    e.Handled = true;
                    AcceptButton?.PerformClick();
                }
                return;
            }
            if (!char.IsControl(e.KeyChar) && SelectionLength == 0)
            {
                int lineStart = GetFirstCharIndexFromLine(line);
                string[] lines = Lines;
                if (line < lines.Length && lines[line].Length >= maxLineLength && SelectionStart >= lineStart)
                {
                    e.Handled = true;
                    return;
                }
            }
            base.OnKeyPress(e);
        }
    }
}
