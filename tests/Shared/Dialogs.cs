using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.Shared
{
    /// <summary>
    /// Answers the modal windows a job opens, as the user would: each handler runs once on the first open window of
    /// its type (a message box by its type name), after the window is shown. Message boxes are answered in turn
    /// with the given results, and their texts are kept.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly List<KeyValuePair<Type, Action<Form>>> handlers = new List<KeyValuePair<Type, Action<Form>>>();
        private readonly Queue<DialogResult> answers = new Queue<DialogResult>();
        private readonly HashSet<Form> seen = new HashSet<Form>();

        internal Dialogs()
        {
            timer.Tick += (s, e) => Look();
            timer.Start();
        }

        internal List<string> Messages { get; } = new List<string>();

        internal Dialogs On<T>(Action<T> handler) where T : Form
        {
            handlers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => handler((T)f)));
            return this;
        }

        /// <summary>Chooses the file in the next file dialog (its name typed into the name box, then opened or saved).</summary>
        internal Dialogs ChooseFile(string path)
        {
            // Mono's file dialog opens in the folder it remembers in ~/.mono/mwf_config and hangs when that folder is gone
            // (another test project's temporary folder): each test process starts without it.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "mwf_config"));
            fileToChoose = path;
            return this;
        }

        private string fileToChoose;

        internal Dialogs Answer(params DialogResult[] results)
        {
            foreach (var result in results)
                answers.Enqueue(result);
            return this;
        }

        private void Look()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible || seen.Contains(form))
                    continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    seen.Add(form);
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    DialogResult answer = answers.Count > 0 ? answers.Dequeue() : DialogResult.Cancel;
                    form.BeginInvoke((Action)(() => form.DialogResult = answer));
                    continue;
                }
                if (fileToChoose != null && All(form).OfType<ComboBox>().Any(c => c.DropDownStyle == ComboBoxStyle.DropDown)
                    && All(form).OfType<Button>().Any(OpenOrSave))
                {
                    seen.Add(form);
                    string path = fileToChoose;
                    fileToChoose = null;
                    form.BeginInvoke((Action)(() =>
                    {
                        var all = All(form).ToList();
                        all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                        all.OfType<Button>().First(OpenOrSave).PerformClick();
                    }));
                    continue;
                }
                int i = handlers.FindIndex(h => h.Key.IsInstanceOfType(form));
                if (i < 0)
                    continue;
                seen.Add(form);
                Action<Form> handler = handlers[i].Value;
                handlers.RemoveAt(i);
                // Later, so the window's own loop runs the handler and further windows it opens.
                form.BeginInvoke((Action)(() => handler(form)));
            }
        }

        /// <summary>
        /// The panes read on a pool thread and fill their lists back on the thread of their window (through the
        /// synchronization context, as in the program); here that work waits until the test lets the windows work.
        /// </summary>
        private sealed class WindowThread : System.Threading.SynchronizationContext
        {
            internal readonly System.Collections.Concurrent.ConcurrentQueue<Action> Work = new System.Collections.Concurrent.ConcurrentQueue<Action>();

            public override void Post(System.Threading.SendOrPostCallback d, object state) => Work.Enqueue(() => d(state));

            public override System.Threading.SynchronizationContext CreateCopy() => this;
        }

        private static readonly WindowThread windowThread = new WindowThread();

        /// <summary>Makes the test's thread the thread of the windows it opens next.</summary>
        internal static void UseThisThread()
        {
            // Not replaced by the windows' own context when they are created.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            System.Threading.SynchronizationContext.SetSynchronizationContext(windowThread);
        }

        /// <summary>Lets the windows work until the condition holds (at most 20 seconds).</summary>
        internal static void Until(Func<bool> condition, Func<string> state = null)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Action work;
                while (windowThread.Work.TryDequeue(out work))
                    work();
                System.Threading.Thread.Sleep(20);
            }
            if (!condition())
                throw new TimeoutException("The window did not get there in time. Open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " '" + f.Text + "'")) + (state != null ? "; " + state() : ""));
        }

        private static bool OpenOrSave(Button button) => button.Text.Replace("&", "") is "Open" or "Save";

        internal static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        internal static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
