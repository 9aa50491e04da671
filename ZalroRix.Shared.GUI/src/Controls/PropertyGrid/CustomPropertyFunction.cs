/*
 * Static helpers that add rows to a PropertyGridEx and check edits made to them. The two Load
 * methods remove any row with the same label, append a new row, set its current value, store the
 * key in Tag and return the new row's index. The three Validate methods take the grid and the
 * property-changed event. When a value is rejected, they warn the user, write the old value back
 * to the selected object through the property descriptor, refresh the grid and return false.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace ZalroRix.Shared.GUI.Controls.PropertyGrid
{
    public class CustomPropertyFunction
    {
        public static int LoadStringProperty(PropertyGridEx grid, String label, String category, String helpText, String key, String setting, String defaultValue, Boolean visible)
        {
            grid.Item.Remove(label);
            grid.Item.Add(label, defaultValue, false, category, helpText, visible);
            // Count - 1 relies on Add appending at the end, so both the setters and the returned
            // index address the row just added.
            grid.Item[grid.Item.Count - 1].Value = setting;
            grid.Item[grid.Item.Count - 1].Tag = key;

            return grid.Item.Count - 1;
        }
        public static int LoadYesNoProperty(PropertyGridEx grid, String label, String category, String helpText, String key, Boolean setting, Boolean defaultValue, Boolean visible)
        {
            // Index 0 stands for true and index 1 for false; this one list supplies the default,
            // the current value and the drop-down choices.
            ArrayList choices = new ArrayList();
            choices.Add(Strings.String70);
            choices.Add(Strings.String71);

            grid.Item.Remove(label);
            grid.Item.Add(label, (defaultValue ? choices[0] : choices[1]), false, category, helpText, visible);
            grid.Item[grid.Item.Count - 1].Choices = new CustomChoices(choices, false);
            grid.Item[grid.Item.Count - 1].Value = (setting ? choices[0] : choices[1]);
            grid.Item[grid.Item.Count - 1].Tag = key;

            return grid.Item.Count - 1;
        }
        public static Boolean ValidateItemRange(PropertyGridEx grid, PropertyValueChangedEventArgs e, Int32 low, Int32 high)
        {
            String itemValue = e.ChangedItem.Value.ToString();
            Int32 value = -1;
            if (!Int32.TryParse(itemValue, out value))
            {
                // Text that does not parse is set to low - 1 so that it falls into the
                // out-of-range branch; with low 1, high 10 and input "abc", the value becomes 0
                // and is rejected.
                value = low - 1;
            }
            if (value < low || value > high)
            {
                MessageBox.Show(String.Format(Strings.String73, low, high), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.ChangedItem.PropertyDescriptor.SetValue(grid.SelectedObject, e.OldValue);
                grid.Refresh();
                return false;
            }
            return true;
        }
        public static Boolean ValidateItemLength(PropertyGridEx grid, PropertyValueChangedEventArgs e, Int32 minLength, Int32 maxLength, Boolean upperCase)
        {
            String itemValue = e.ChangedItem.Value.ToString();
            if (itemValue.Length < minLength || itemValue.Length > maxLength)
            {
                MessageBox.Show(String.Format(Strings.String72, minLength, maxLength), null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.ChangedItem.PropertyDescriptor.SetValue(grid.SelectedObject, e.OldValue);
                grid.Refresh();
                return false;
            }
            // Upper-casing happens only after the length check passes, and it writes through the
            // descriptor without refreshing the grid.
            if (upperCase)
            {
                e.ChangedItem.PropertyDescriptor.SetValue(grid.SelectedObject, itemValue.ToUpper());
            }
            return true;
        }
        public static Boolean ValidateFilenameCharacters(PropertyGridEx grid, PropertyValueChangedEventArgs e)
        {
            // Any single character from Path.GetInvalidFileNameChars anywhere in the value rejects
            // the whole value.
            if (e.ChangedItem.Value.ToString().IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
            {
                MessageBox.Show(Strings.String211, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.ChangedItem.PropertyDescriptor.SetValue(grid.SelectedObject, e.OldValue);
                grid.Refresh();
                return false;
            }
            return true;
        }
    }
}
