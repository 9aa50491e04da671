/*
 * Wraps a drop-down-only ComboBox so callers work with pairs of display text and value strings
 * instead of combo box items. Initialize fills the box with one item per dictionary entry and
 * builds two lookups, by display text and by value. The SelectedDisplayText and SelectedItemValue
 * setters use these lookups to find the item to select. Both setters, and both selection events of
 * the inner combo box, raise SelectedDisplayTextChanged, so subscribers may receive it more than
 * once for one change. Reading SelectedItemValue falls back from the selected item to the selected
 * index and then to the displayed text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    public partial class StringDropDownList : UserControl
    {
        /// <summary>
        /// Raised whenever the selection may have changed, whichever property setter or combo box
        /// event caused it; it carries no data, so handlers read the properties.
        /// </summary>
        public event EventHandler SelectedDisplayTextChanged;
        /// <summary>
        /// Maps display text to item; the texts come from the keys of the dictionary passed to
        /// Initialize, so each text appears once.
        /// </summary>
        Dictionary<string, DrowDownListItem> DropDownItemByDisplayText = new Dictionary<string, DrowDownListItem>();
        /// <summary>
        /// Maps item value to item. Values may repeat across entries, and then the last entry with
        /// that value wins here. So setting SelectedItemValue to that value selects the last such
        /// entry, while Initialize's initial selection takes the first. Null values are left out.
        /// </summary>
        Dictionary<string, DrowDownListItem> DropDownItemByItemValue = new Dictionary<string, DrowDownListItem>();

        public StringDropDownList()
        {
            InitializeComponent();
            comboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            comboBox.SelectedValueChanged += ComboBox_SelectedValueChanged;
        }

        private void ComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (SelectedDisplayTextChanged != null)
            {
                SelectedDisplayTextChanged(this, new EventArgs());
            }
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedDisplayTextChanged != null)
            {
                SelectedDisplayTextChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// A text that is null or not among the lookup keys clears the selection instead of
        /// throwing. The event is raised after the assignment, in addition to any events the combo
        /// box raises for it.
        /// </summary>
        public string SelectedDisplayText
        {
            set
            {
                if (comboBox != null)
                {
                    if (value != null && DropDownItemByDisplayText.ContainsKey(value))
                    {
                        comboBox.SelectedItem = DropDownItemByDisplayText[value];
                    }
                    else
                    {
                        comboBox.SelectedItem = null;
                    }
                }
                if (SelectedDisplayTextChanged != null)
                {
                    SelectedDisplayTextChanged(this, new EventArgs());
                }
            }

            // Returns an empty string when nothing is selected.
            get
            {
                if (comboBox != null && comboBox.SelectedItem != null)
                {
                    DrowDownListItem item = comboBox.SelectedItem as DrowDownListItem;

                    if (item != null)
                    {
                        return item.DisplayText;
                    }
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Selects by value in the same way as the text setter; unlike that setter, the event is
        /// raised only when the combo box exists.
        /// </summary>
        public string SelectedItemValue
        {
            set
            {
                if (comboBox != null)
                {
                    if (value != null && DropDownItemByItemValue.ContainsKey(value))
                    {
                        comboBox.SelectedItem = DropDownItemByItemValue[value];
                    }
                    else
                    {
                        comboBox.SelectedItem = null;
                    }

                    if (SelectedDisplayTextChanged != null)
                    {
                        SelectedDisplayTextChanged(this, new EventArgs());
                    }
                }
            }

            // Three fallbacks run in order: the selected item, then the item at SelectedIndex,
            // then the item whose display text equals the box's Text. The result is the item's
            // value as stored, which is null for entries added with a null value. An empty string
            // is returned only when no step finds an item.
            get
            {
                if (comboBox != null)
                {
                    if (comboBox.SelectedItem != null)
                    {
                        DrowDownListItem item = comboBox.SelectedItem as DrowDownListItem;

                        if (item != null)
                        {
                            return item.ItemValue;
                        }
                    }

                    // Fallback when SelectedItem is not set: use the selected index
                    if (comboBox.SelectedIndex >= 0 && comboBox.Items != null)
                    {
                        if (comboBox.Items.Count > comboBox.SelectedIndex)
                        {
                            DrowDownListItem item = comboBox.Items[comboBox.SelectedIndex] as DrowDownListItem;

                            if (item != null)
                            {
                                return item.ItemValue;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(comboBox.Text))
                    {
                        if (DropDownItemByDisplayText != null && DropDownItemByDisplayText.ContainsKey(comboBox.Text))
                        {
                            DrowDownListItem item = DropDownItemByDisplayText[comboBox.Text];

                            if (item != null)
                            {
                                return item.ItemValue;
                            }
                        }
                    }
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Null, empty and whitespace-only strings always give false, even if an entry was added
        /// with such a value; e.g. an entry whose value is a single space is in the lookup, but
        /// HasDropdownValue(" ") returns false.
        /// </summary>
        public bool HasDropdownValue(string dropdownValue)
        {
            return (!string.IsNullOrWhiteSpace(dropdownValue)) ? DropDownItemByItemValue.ContainsKey(dropdownValue) : false;
        }

        /// <summary>
        /// Sets the possible selections for the drop down list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="initialValue"></param>
        public void Initialize(Dictionary<string, string> list, string initialValue)
        {
            // The items and both lookups are cleared first, so a second call replaces the previous
            // entries and drops the previous selection. The list must not be null.
            if (comboBox != null && comboBox.Items != null)
            {
                comboBox.Items.Clear();

                DropDownItemByDisplayText.Clear();
                DropDownItemByItemValue.Clear();

                DrowDownListItem itemToSelect = null;

                foreach (KeyValuePair<string, string> kv in list)
                {
                    // Each dictionary key becomes the shown text and its value the item value;
                    // e.g. the entry ("Yes", "1") shows Yes and makes SelectedItemValue return 1.
                    DrowDownListItem item = new DrowDownListItem(kv.Key, kv.Value);

                    comboBox.Items.Add(item);

                    DropDownItemByDisplayText[kv.Key] = item;
                    // A null value is kept out of the value lookup, because Dictionary throws on a null key.
                    if (kv.Value != null)
                    {
                        DropDownItemByItemValue[kv.Value] = item;
                    }

                    // Only the first matching entry is chosen. With a non-empty initialValue it is
                    // the first entry with an equal value; with a null or empty initialValue it is
                    // the first entry whose value is null or empty. If nothing matches, the box is
                    // left with no selection.
                    if (itemToSelect == null)
                    {
                        if (!string.IsNullOrEmpty(initialValue) && !string.IsNullOrEmpty(kv.Value) && kv.Value == initialValue)
                        {
                            itemToSelect = item;
                        }
                        else if (string.IsNullOrEmpty(initialValue) && string.IsNullOrEmpty(kv.Value))
                        {
                            itemToSelect = item;
                        }
                    }
                }

                if (itemToSelect != null)
                {
                    comboBox.SelectedItem = itemToSelect;
                }
            }
        }

        #region DrowDownListItem

        /// <summary>
        /// Pairs the shown text with the value. The constructor turns a null or empty text into an
        /// empty string. ToString returns the text, which the combo box displays for the item
        /// because no display member is set.
        /// </summary>
        internal class DrowDownListItem
        {
            public string DisplayText { set; get; }
            public string ItemValue { set; get; }

            internal DrowDownListItem(string displayText, string itemValue)
            {
                DisplayText = string.IsNullOrEmpty(displayText) ? String.Empty : displayText;
                ItemValue = itemValue;
            }

            public override string ToString()
            {
                return DisplayText;
            }
        };

        #endregion
    }
}
