using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.GUI.Controls.ComboBoxes
{
    /// <summary>
    /// Combo box offering the booking texts of the current mandator (each once, in alphabetical
    /// order), loaded when the box is first created; free text may be typed too.
    /// </summary>
    public class CBBookingtexts : ComboBox
    {
        private bool loaded;

        public CBBookingtexts()
        {
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            AutoCompleteSource = AutoCompleteSource.ListItems;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!loaded && !ZalroRix.Shared.Core.Utilities.DesignMode())
            {
                loaded = true;
                FillTexts();
            }
        }

        /// <summary>Reloads the texts; the typed text stays.</summary>
        public void FillTexts()
        {
            string text = Text;
            DataTable table;
            List<string> texts = new List<string>();
            if (BookingText.GetDistinctBuchungstexte(out table))
            {
                HashSet<string> seen = new HashSet<string>(StringComparer.Ordinal);
                foreach (DataRow row in table.Rows)
                {
                    string value = Convert.ToString(row[0]);
                    if (!string.IsNullOrWhiteSpace(value) && seen.Add(value))
                    {
                        texts.Add(value);
                    }
                }
            }
            BeginUpdate();
            Items.Clear();
            Items.AddRange(texts.ToArray());
            EndUpdate();
            Text = text;
        }
    }
}
