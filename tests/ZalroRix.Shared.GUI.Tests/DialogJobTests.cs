using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Globals;

// The dialogs work on the program's static UserContext and open modally on one thread: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalroRix.Shared.GUI.Tests
{
    /// <summary>
    /// The jobs of the shared dialogs as a user does them: each dialog is opened the way the program opens it, on a
    /// fresh data folder made from the program's templates, and answered by a <see cref="DialogScript"/> that types
    /// and clicks once the dialog is on the screen.
    /// </summary>
    public class DialogJobTests : IDisposable, IClassFixture<DialogJobTests.DataRoot>
    {
        /// <summary>
        /// The data root of the tests: the program creates its lock manager once per process, in the root's LockDir
        /// (as its start does before the login).
        /// </summary>
        public sealed class DataRoot : IDisposable
        {
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "gui-dialogs-" + Guid.NewGuid().ToString("N"));

            public void Dispose()
            {
                try { Directory.Delete(Folder, true); } catch (IOException) { }
            }
        }

        private static readonly string ProgramPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "bin"));
        private readonly string folder;
        private readonly string dataFolder;

        public DialogJobTests(DataRoot root)
        {
            folder = root.Folder;
            dataFolder = Path.Combine(folder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataFolder);
            UserContext.Instance.ProgramPath = ProgramPath;
            UserContext.Instance.RootDataPath = folder;
            UserContext.Instance.BaseDataPath = dataFolder;
            UserContext.Instance.UserDataPath = dataFolder;
            UserContext.Instance.TempDataPath = Path.Combine(dataFolder, "Temp");
            UserContext.Instance.ValnerelProgramPath = Path.Combine(ProgramPath, "VALNEREL");
            if (UserContext.Instance.LockManager == null)
                DefaultLockEnv.InitLockManager();
            DalDBManager.InitDal();
            DalDBManager.SpecialDbPath = dataFolder;
            DalDBManager.SpecialDbPassword = Cryptor.DecryptString(File.ReadAllText(Path.Combine(ProgramPath, "ZalroRix.Shared.Core.SQLite.bin")));
            Assert.True(DatabaseEnvironment.EnsureDatabaseFiles(out bool copied, false));
        }

        public void Dispose()
        {
            UserContext.Instance.UserLock?.Dispose();
            UserContext.Instance.UserLock = null;
            DalDBManager.AskUserToRetryLastOperation = null;
            DalDBManager.CloseAllConnections();
            DalDBManager.SpecialDbPath = null;
            DalDBManager.SpecialDbPassword = null;
            try { Directory.Delete(dataFolder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A user with a password beside the new installation's built-in Administrator (whom the start gives the default
        /// mandator), given the default mandator as the user dialog does.
        /// </summary>
        private int AddUserWithMandator(string name, string password)
        {
            int userId = User.InsertUser(name, string.Empty, password, true);
            Assert.True(userId > 0, UserContext.Instance.LastErrorMessage);
            int mandatorId = Mandator.AddDefaultMandator();
            Assert.True(mandatorId > 0);
            Assert.True(MandatorUser.SaveMandatorUser(mandatorId, userId));
            return userId;
        }

        [Fact]
        public void Login_refuses_a_wrong_password_and_lets_the_user_in_with_the_right_one()
        {
            AddUserWithMandator("anna", "Geheim!1");
            UserContext.Instance.UserName = null;
            bool refused = false;

            using (var dlg = new DlgLoginUser(false, true))
            using (new DialogScript(
                (typeof(DlgLoginUser), f => { Type(f, "textBox1", "anna"); Type(f, "textBox2", "falsch"); Click(f, "btnOK"); }),
                (typeof(DlgLoginUser), f => { refused = UserContext.Instance.UserName == null; Type(f, "textBox2", "Geheim!1"); Click(f, "btnOK"); })))
            {
                Assert.Equal(DlgLoginUser.PrepareResult.SHOW_LOGIN_DLG, dlg.PrepareStartupLogin());
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            }

            Assert.True(refused);
            Assert.Equal("anna", UserContext.Instance.UserName);
            Assert.Equal("Geheim!1", UserContext.Instance.UserPassword);
        }

        /// <summary>The salted hash a password gets now logs in, and so does the MD5 hash of an older version's user database.</summary>
        [Fact]
        public void Login_accepts_the_salted_password_hash_and_the_md5_hash_of_older_user_databases()
        {
            int userId = AddUserWithMandator("anna", "Geheim!1");
            foreach (string hash in new[] { ZalroRix.Shared.Core.Utilities.GetPasswordHashString("Geheim!1"), ZalroRix.Shared.Core.Utilities.GetMd5HashString("Geheim!1") })
            {
                User user = User.Load(userId, DbOpenMode.ReadWrite);
                user.PasswordHash = hash;
                user.Save();
                UserContext.Instance.UserName = null;

                using (var dlg = new DlgLoginUser(false, true))
                using (new DialogScript((typeof(DlgLoginUser), f => { Type(f, "textBox1", "anna"); Type(f, "textBox2", "Geheim!1"); Click(f, "btnOK"); })))
                {
                    Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                }

                Assert.Equal("anna", UserContext.Instance.UserName);
            }
        }

        [Fact]
        public void Mandator_choice_makes_the_chosen_mandator_the_current_one()
        {
            int userId = AddUserWithMandator("anna", "Geheim!1");
            UserContext.Instance.UserName = "anna";
            UserContext.Instance.UserId = userId;
            int secondId = Mandator.Insert("Firma Muster AG", "Zweiter Mandant", string.Empty, false, 0, string.Empty, 0, 0, string.Empty, out int number);
            Assert.True(MandatorUser.SaveMandatorUser(secondId, userId));
            List<string> offered = null;

            using (var dlg = new DlgLoginMandator(false, true))
            using (new DialogScript((typeof(DlgLoginMandator), f =>
            {
                var list = (ListBox)Find(f, "listBox1");
                offered = list.Items.Cast<object>().Select(i => list.GetItemText(i)).ToList();
                list.SelectedIndex = offered.IndexOf("Firma Muster AG");
                Click(f, "btnOK");
            })))
            {
                Assert.Equal(DlgLoginMandator.PrepareResult.SHOW_LOGIN_DLG, dlg.PrepareStartupLogin());
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            }

            Assert.Equal(2, offered.Count(o => o.Length > 0 && !o.StartsWith("<")));
            Assert.Equal(secondId, UserContext.Instance.CurrentMandatorId);
            Assert.Equal("Firma Muster AG", UserContext.Instance.CurrentMandatorName);
        }

        [Fact]
        public void Password_change_keeps_the_old_password_while_the_current_one_is_typed_wrong()
        {
            int userId = AddUserWithMandator("anna", "Geheim!1");
            UserContext.Instance.UserId = userId;
            UserContext.Instance.UserPassword = "Geheim!1";
            bool keptOpen = false;

            // As the main form's menu "change password" does.
            using (var dlg = new DlgPassword(UserContext.Instance.UserPassword, false, DlgPassword.PasswordType.User, "anna", false, false))
            using (new DialogScript(
                (typeof(DlgPassword), f => { Type(f, "tbOldPassword", "falsch"); Type(f, "tbNewPassword", "Neu!2345"); Type(f, "tbConfirmation", "Neu!2345"); Click(f, "btnOK"); }),
                (typeof(DlgPassword), f => { keptOpen = true; Type(f, "tbOldPassword", "Geheim!1"); Click(f, "btnOK"); })))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    Assert.True(User.SetUserPassword(UserContext.Instance.UserId, dlg.NewPassword.TrimEnd()));
            }

            Assert.True(keptOpen);
            Assert.True(ZalroRix.Shared.Core.Utilities.VerifyPasswordHash("Neu!2345", User.GetPasswordHashFromUsername("anna")));
        }

        [Fact]
        public void Restore_brings_back_the_data_of_the_chosen_backup()
        {
            AddUserWithMandator("anna", "Geheim!1");
            GlobalSettings.WriteProfileString("DialogJobTests", "Key", "saved");
            // The user ticked "don't show again" on the completion message.
            GlobalSettings.WriteProfileInt("MsgBoxCheck", "RestoreCompleted", 1);
            DalDBManager.CloseAllConnections();
            string backupFolder = dataFolder + "-Backup";
            Directory.CreateDirectory(backupFolder);
            string backup = DlgSaveData.CreateBackup(null, false, backupFolder).fileName;
            GlobalSettings.WriteProfileString("DialogJobTests", "Key", "changed later");
            DalDBManager.CloseAllConnections();

            // As the main form's menu "restore" does.
            using (var dlg = new DlgRestoreData())
            using (new DialogScript(
                (typeof(DlgRestoreData), f => { ((RadioButton)Find(f, "radioButton2")).Checked = true; Type(f, "tbPath", backup); Click(f, "btnOK"); }),
                (typeof(DlgSaveBeforeRestore), f => { ((CheckBox)Find(f, "cbCreateSave")).Checked = false; Click(f, "btnOK"); })))
            {
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            }

            Assert.Equal("saved", GlobalSettings.GetProfileString("DialogJobTests", "Key", null));
        }

        [Fact]
        public void Import_choice_at_the_first_start_offers_and_returns_a_new_data_folder()
        {
            // With an older installation on the machine the start shows this choice (ImportAvailable); the new data
            // folder is offered in any case.
            List<string> offered = null;

            // As the program's start does while no mandator exists.
            using (var dlg = new DlgImportDataSwitch(true, false, true, true, true))
            using (new DialogScript(
                (typeof(DlgImportDataSwitch), f =>
                {
                    offered = ((ListView)Find(f, "importSourceListView")).Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    Click(f, "btnOk");
                }),
                (typeof(DlgSaveBeforeRestore), f => { ((CheckBox)Find(f, "cbCreateSave")).Checked = false; Click(f, "btnOK"); })))
            {
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                Assert.Equal(DlgImportDataSwitch.DataImportType.NewDatadir, dlg.SelectedDataImportType);
            }

            Assert.NotEmpty(offered);
        }

        [Fact]
        public void Log_dialog_lists_the_support_folders_log_with_the_logged_error_filtered_by_level_and_type()
        {
            string support = Path.Combine(dataFolder, "Support");
            Directory.CreateDirectory(support);
            var writer = new XmlLogWriter(support);
            var sink = new LogManager.WriteLog(writer.WriteLog);
            LogManager.Instance.AddLogSink(sink);
            try
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Exception, "Beispielfehler beim Speichern", new InvalidOperationException("Beispiel"));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserAction, "Zahlung vom Benutzer verworfen");
            }
            finally
            {
                LogManager.Instance.RemoveSink(sink);
                writer.Dispose();
            }
            string shown = null;

            // As the main form's menu "log" does; the Stufe filter set to the combo's ERROR item, the Typ filter to Technical.
            using (var dlg = new DlgLog(support))
            using (new DialogScript((typeof(DlgLog), f => { ((ComboBox)Find(f, "cbLogLevel")).SelectedIndex = 3; ((ComboBox)Find(f, "cbLogType")).SelectedIndex = 2; Click(f, "pbUpdate"); shown = ListTexts(f); Click(f, "pbClose"); })))
                dlg.ShowDialog();

            Assert.Contains("Beispielfehler beim Speichern", shown);
            Assert.DoesNotContain("Zahlung vom Benutzer verworfen", shown);
        }

        [Fact]
        public void About_shows_the_user_the_mandator_and_the_data_folder()
        {
            AddUserWithMandator("anna", "Geheim!1");
            UserContext.Instance.UserName = "anna";
            UserContext.Instance.CurrentMandatorName = "Firma Muster AG";
            string user = null, mandator = null, dataPath = null;

            using (new DialogScript((typeof(DlgAbout), f =>
            {
                user = Find(f, "lbUser").Text;
                mandator = Find(f, "lbMandant").Text;
                dataPath = Find(f, "lbRootDataPath").Text;
                f.Close();
            })))
            {
                Assert.False(DlgAbout.Display(null));
            }

            Assert.Equal("anna", user);
            Assert.Equal("Firma Muster AG", mandator);
            Assert.Equal(folder, dataPath);
        }

        [Fact]
        public void Retry_dialog_answers_the_data_layer_retry_or_cancel()
        {
            // As the program's start registers it; the data layer asks when a database is locked.
            DalDBManager.AskUserToRetryLastOperation = DlgRetryOperation.AskUserToRetryLastOperation;
            string operation = null;
            bool retry, cancel;

            using (new DialogScript((typeof(DlgRetryOperation), f => { operation = Find(f, "lblOperation").Text; Click(f, "btnRetry"); })))
                retry = DalDBManager.AskUserToRetryLastOperation("Speichern der Zahlung");
            using (new DialogScript((typeof(DlgRetryOperation), f => Click(f, "btnCancel"))))
                cancel = DalDBManager.AskUserToRetryLastOperation("Speichern der Zahlung");

            Assert.Equal("Speichern der Zahlung", operation);
            Assert.True(retry);
            Assert.False(cancel);
        }

        [Fact]
        public void Error_message_shows_the_message_and_on_request_the_exception()
        {
            string message = null, details = null;
            bool detailsHidden = false;

            using (new DialogScript(
                (typeof(DlgErrorMessage), f => { message = Find(f, "txtMainMsg").Text; detailsHidden = !Find(f, "txtDetails").Visible; Click(f, "btnDetails"); }),
                (typeof(DlgErrorMessage), f => { details = Find(f, "txtDetails").Visible ? Find(f, "txtDetails").Text : null; Click(f, "btnClose"); })))
            {
                GuiUtilities.LogAndShowException("Die Datei konnte nicht gelesen werden.", new InvalidOperationException("Zugriff verweigert"));
            }

            Assert.Equal("Die Datei konnte nicht gelesen werden.", message);
            Assert.True(detailsHidden);
            Assert.Contains("Zugriff verweigert", details);
        }

        [Fact]
        public void Cost_center_list_of_the_statement_filter_offers_the_mandators_cost_centers_with_none_chosen()
        {
            UserContext.Instance.CurrentMandatorId = Mandator.AddDefaultMandator();
            CostCenter.Insert("Filiale Bern");

            using (var costCenters = new CBCostCenters { SelectionType = CBCostCenters.SelectType.Assigned })
            {
                costCenters.FillCombo();

                Assert.Equal(new[] { "Filiale Bern" }, costCenters.ComboBox.Items.Cast<CostCenter>().Select(c => c.Name));
                Assert.Null(costCenters.SelectedCostCenterID);
            }
        }

        [Fact]
        public void Split_refused_for_a_part_without_category_keeps_the_transactions_split()
        {
            int mandatorId = Mandator.AddDefaultMandator();
            UserContext.Instance.CurrentMandatorId = mandatorId;
            Category.AddDefaultCategories(mandatorId);
            var expenses = new DataTable();
            expenses.Columns.Add("CategoryId", typeof(Guid));
            expenses.Columns.Add("Type", typeof(int));
            expenses.Columns.Add("Category", typeof(string));
            List<Guid> categoryIds = VWCategory.FillDataTable(expenses, MainCategory.MainCategoryType.Auszahlungen, MainCategory.MainCategoryType.Ausgaben).Take(2).ToList();
            DlgAssignCategorySplit.CreateSplitTable(out DataTable split);
            split.Rows.Add(categoryIds[0], 30m, DBNull.Value, "Miete");
            split.Rows.Add(categoryIds[1], 20m, DBNull.Value, "Strom");

            using (var dlg = new DlgAssignCategorySplit(-50m, split))
            {
                dlg.Show();
                Application.DoEvents();
                var parts = (DataGridView)Find(dlg, "dataGridView1");
                parts.Rows.Cast<DataGridViewRow>().Single(r => "Strom".Equals(r.Cells["ColComment"].Value)).Cells["ColCategory"].Value = null;
                Click(dlg, "btnOk");
                Application.DoEvents();
            }

            Assert.Equal(new[] { categoryIds[0] + " 30 Miete", categoryIds[1] + " 20 Strom" },
                split.Rows.Cast<DataRow>().Select(r => r["CategoryId"] + " " + ((decimal)r["Amount"]).ToString("0") + " " + r["Comment"]));
        }

        private static Control Find(Form form, string name)
        {
            Control[] found = form.Controls.Find(name, true);
            Assert.True(found.Length == 1, form.GetType().Name + " has no control " + name);
            return found[0];
        }

        private static void Type(Form form, string name, string text)
        {
            Find(form, name).Text = text;
        }

        private static void Click(Form form, string name)
        {
            ((Button)Find(form, name)).PerformClick();
        }

        /// <summary>Every text of every list view of the form, row by row.</summary>
        private static string ListTexts(Control parent)
        {
            var texts = new List<string>();
            foreach (Control c in parent.Controls)
            {
                if (c is ListView list)
                    texts.AddRange(list.Items.Cast<ListViewItem>().SelectMany(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
                texts.Add(ListTexts(c));
            }
            return string.Join("\n", texts);
        }

        /// <summary>
        /// Answers the dialogs of a job in turn: a step runs once the one before it has returned and a visible form of
        /// its type is open (modal dialogs included, as the timer ticks in their message loop); it is posted to that
        /// form, so that a dialog it opens runs in a loop of its own. A step that throws, or dialogs still open after a
        /// minute, close the open forms and fail the test.
        /// </summary>
        private sealed class DialogScript : IDisposable
        {
            private readonly Queue<(Type form, Action<Form> step)> steps;
            private readonly Timer timer = new Timer { Interval = 200 };
            private readonly DateTime giveUp = DateTime.Now.AddMinutes(1);

            public DialogScript(params (Type, Action<Form>)[] steps)
            {
                this.steps = new Queue<(Type, Action<Form>)>(steps);
                timer.Tick += OnTick;
                timer.Start();
            }

            private void OnTick(object sender, EventArgs e)
            {
                if (DateTime.Now > giveUp)
                {
                    failure = failure ?? "still open after a minute, steps left: " + steps.Count + ": " + Describe();
                    CloseAll();
                    return;
                }
                if (steps.Count == 0)
                    return;
                (Type type, Action<Form> step) = steps.Peek();
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType() == type && f.Visible && f.Enabled && IsShown(f));
                // A dialog's next step waits until its step before has returned; a dialog that step opened goes on.
                if (form == null || (busy && form == last))
                    return;
                steps.Dequeue();
                last = form;
                busy = true;
                form.BeginInvoke(new Action(() =>
                {
                    try { step(form); }
                    catch (Exception ex) { failure = ex.ToString(); CloseAll(); }
                    finally { busy = false; }
                }));
            }

            /// <summary>Shown has been raised (the form is up and its Load has run); seen for two seconds counts too.</summary>
            private bool IsShown(Form form)
            {
                if (!seen.ContainsKey(form))
                {
                    seen[form] = DateTime.Now;
                    form.Shown += (s, e) => seen[form] = DateTime.MinValue;
                }
                return DateTime.Now - seen[form] > TimeSpan.FromSeconds(2);
            }

            private static string Describe()
            {
                return string.Join("; ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " \"" + f.Text + "\" " +
                    string.Join(" ", f.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f))) + " " +
                    string.Join(" | ", AllControls(f).Where(c => c.Visible && (c is Label || c is TextBox) && c.Text.Length > 0).Select(c => c.Text))));
            }

            private static IEnumerable<Control> AllControls(Control parent)
            {
                foreach (Control c in parent.Controls)
                {
                    yield return c;
                    foreach (Control inner in AllControls(c))
                        yield return inner;
                }
            }

            private void CloseAll()
            {
                steps.Clear();
                foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToList())
                    open.Close();
            }

            private readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
            private bool busy;
            private Form last;
            private string failure;

            public void Dispose()
            {
                timer.Dispose();
                Assert.True(failure == null, failure);
                Assert.True(steps.Count == 0, "dialogs not met, steps left: " + steps.Count);
            }
        }
    }
}
