/*
 * Pairs a drop-down list with a from-date picker and a to-date picker, where the selected item
 * decides whether both pickers are enabled. The caller fills the list through ComboBox with
 * CBComboBoxItem entries and sets DropDownItemEnables before any selection is made. ValidateRange,
 * SelectedItemValue and the two date properties then read the choice back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.ComboBoxes
{
    public partial class ComboDateFromTo : UserControl
    {
        /// <summary>
        /// This map is keyed by each item's GetValue().ToString(). It has no default and is set
        /// only through the write-only property below.
        /// </summary>
        private Dictionary<string, bool> dropDownItemEnables;
        #region Properties


        public DateTimePicker DTPVon
        {
            get
            {
                return this.dtpVon;
            }
        }

        public DateTimePicker DTPBis
        {
            get
            {
                return this.dtpBis;
            }
        }

        public ComboBox ComboBox
        {
            get
            {
                return this.comboBox1;
            }
        }

        public Dictionary<string, bool> DropDownItemEnables
        {
            set
            {
                dropDownItemEnables = value;
            }
        }

        #endregion

        #region Constructors

        public ComboDateFromTo()
        {
            InitializeComponent();
        }

        #endregion

        #region Form Load Event-Handling
        private void ComboDateFromTo_Load(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Both pickers get the flag stored for the selected item's value text. For example, an
        /// item whose value maps to false disables them both. A key missing from the map, or a map
        /// that was never set, throws here.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            CBComboBoxItem cors = (CBComboBoxItem)comboBox1.SelectedItem;
            if(cors != null)
            {
                bool enable = dropDownItemEnables[cors.GetValue().ToString()];
                dtpBis.Enabled = enable;
                dtpVon.Enabled = enable;
            }
        }

        /// <summary>
        /// Returns false and shows a balloon on the combo box when nothing is selected. The date
        /// order is checked only while the to-picker is enabled, and equal dates pass. A from-date
        /// on the 10th with a to-date on the 9th fails, and that balloon also points at the combo
        /// box.
        /// </summary>
        public bool ValidateRange()
        {
            bool valid = true;
            if ((CBComboBoxItem) comboBox1.SelectedItem == null)
            {
                Balloon.Instance.ShowBalloonMessage(this, Strings.String17, Strings.String16, comboBox1, true);
                valid = false;
            }
            else
            {
                if(dtpBis.Enabled)
                {
                    if(dtpVon.Value > dtpBis.Value)
                    {
                        Balloon.Instance.ShowBalloonMessage(this, Strings.String17, Strings.String15, comboBox1, true);
                        valid=false;
                    }
                }
            }
            return (valid);
        }

        /// <summary>
        /// Returns string.Empty when nothing is selected.
        /// </summary>
        public String SelectedItemValue
        {
            get
            {
                CBComboBoxItem cors = (CBComboBoxItem)comboBox1.SelectedItem;
                if (cors != null)
                {
                    String s = cors.GetValue().ToString();
                    return (s);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Both date properties return the pickers' values even while they are disabled.
        /// DateTimePicker.Value carries a time of day that the short format does not show.
        /// </summary>
        public DateTime SelectedDateVon
        {
            get
            {
                return(dtpVon.Value);
            }
        }

        public DateTime SelectedDateBis
        {
            get
            {
                return (dtpBis.Value);
            }
        }
    }
}
