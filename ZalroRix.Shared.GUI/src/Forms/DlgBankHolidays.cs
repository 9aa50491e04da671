using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.BankHolidays;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// The bank holidays of a year. A checked holiday is a day off: payments are not executed on it (working-day
    /// adjustment) and the start-up notice lists it. The choice is kept per holiday, not per year, in the global
    /// settings "Holidays" (HolidayNN, as UpdateDayOffFromGlobalSettings reads it), beside InfoMessageAll (the
    /// notice lists every holiday).
    /// </summary>
    public class DlgBankHolidays : DlgParent
    {
        private Label lbIntro;
        private Label lbYear;
        private NumericUpDown nudYear;
        private ListView lvHolidays;
        private CheckBox cbInfoMessageAll;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgBankHolidays()
        {
            InitializeComponent();
            nudYear.Value = DateTime.Today.Year;
            cbInfoMessageAll.Checked = GlobalSettings.GetProfileBool("Holidays", "InfoMessageAll", false).Value;
            FillList();
            nudYear.ValueChanged += (sender, e) => FillList();
        }

        /// <summary>
        /// Shows the holidays of the chosen year; the checks already made in the list are kept.
        /// </summary>
        private void FillList()
        {
            BankHolidays holidays = new BankHolidays((int)nudYear.Value);
            holidays.UpdateDayOffFromGlobalSettings();
            bool keepChecks = lvHolidays.Items.Count == holidays.Count;
            bool[] checks = new bool[holidays.Count];
            for (int i = 0; i < holidays.Count; i++)
                checks[i] = keepChecks ? lvHolidays.Items[i].Checked : ((BankHoliday)holidays[i]).DayOff;

            lvHolidays.BeginUpdate();
            lvHolidays.Items.Clear();
            for (int i = 0; i < holidays.Count; i++)
            {
                BankHoliday holiday = (BankHoliday)holidays[i];
                ListViewItem item = new ListViewItem(holiday.Name);
                item.SubItems.Add(holiday.Date.ToShortDateString());
                item.SubItems.Add(CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(holiday.Date.DayOfWeek));
                item.Checked = checks[i];
                lvHolidays.Items.Add(item);
            }
            lvHolidays.EndUpdate();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lvHolidays.Items.Count; i++)
                GlobalSettings.WriteProfileBool("Holidays", string.Format("Holiday{0:00}", i + 1), lvHolidays.Items[i].Checked);
            GlobalSettings.WriteProfileBool("Holidays", "InfoMessageAll", cbInfoMessageAll.Checked);
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            lbIntro = new Label { Location = new Point(12, 12), Size = new Size(436, 32), Name = "lbIntro",
                Text = "Markieren Sie die Feiertage, an denen die Banken geschlossen sind. An diesen Tagen werden keine Zahlungen ausgeführt." };
            lbYear = new Label { Location = new Point(12, 54), Size = new Size(60, 20), Name = "lbYear", Text = "Jahr:" };
            nudYear = new NumericUpDown { Location = new Point(80, 52), Size = new Size(80, 20), Name = "nudYear", Minimum = 1900, Maximum = 2999 };
            lvHolidays = new ListView { Location = new Point(12, 82), Size = new Size(436, 300), Name = "lvHolidays", View = View.Details,
                CheckBoxes = true, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            lvHolidays.Columns.Add("Feiertag", 220);
            lvHolidays.Columns.Add("Datum", 90);
            lvHolidays.Columns.Add("Wochentag", 100);
            cbInfoMessageAll = new CheckBox { Location = new Point(12, 390), Size = new Size(436, 20), Name = "cbInfoMessageAll",
                Text = "Beim Start auch Feiertage melden, die keine Bankfeiertage sind",
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnOK = new GlassButton { Location = new Point(282, 428), Size = new Size(80, 26), Name = "btnOK", Text = Strings.Ok,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnCancel = new GlassButton { Location = new Point(368, 428), Size = new Size(80, 26), Name = "btnCancel", Text = Strings.Cancel,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnOK.Click += btnOK_Click;
            btnCancel.Click += btnCancel_Click;

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(460, 418);
            customPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            customPanel.Controls.AddRange(new Control[] { lbIntro, lbYear, nudYear, lvHolidays, cbInfoMessageAll });
            ClientSize = new Size(460, 466);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Bankfeiertage";
            Name = "DlgBankHolidays";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
