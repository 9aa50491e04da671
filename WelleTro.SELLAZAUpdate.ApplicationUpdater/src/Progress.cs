using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelleTro.SELLAZAUpdate.ApplicationUpdater
{
  /// <summary>
  /// Fortschrittsfenster: führt die Installation in einem BackgroundWorker aus und schliesst sich danach.
  /// </summary>
  public class Progress : Form
  {
    private readonly BackgroundWorker worker = new BackgroundWorker();
    private readonly Label actionLabel = new Label { Location = new Point(12, 12), Size = new Size(460, 34) };
    private readonly Label detailLabel = new Label { Location = new Point(12, 50), Size = new Size(460, 34) };
    private readonly ProgressBar progressBar = new ProgressBar { Location = new Point(12, 90), Size = new Size(460, 20) };

    public Progress(DoWorkEventHandler doWork)
    {
      Text = Strings.ProgressCaption;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      ControlBox = false;
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new Size(484, 122);
      Controls.AddRange(new Control[] { actionLabel, detailLabel, progressBar });

      worker.DoWork += doWork;
      worker.RunWorkerCompleted += (sender, e) =>
      {
        ActionException = e.Error;
        Close();
      };
    }

    public Exception ActionException { get; private set; }

    public string ActionText
    {
      set { Invoke((MethodInvoker)(() => actionLabel.Text = value)); }
    }

    public string DetailText
    {
      set { Invoke((MethodInvoker)(() => detailLabel.Text = value)); }
    }

    public void AddPercentageDone(int percent)
    {
      Invoke((MethodInvoker)(() => progressBar.Value = Math.Min(progressBar.Maximum, progressBar.Value + percent)));
    }

    public void ShowMessageBox(string message)
    {
      Invoke((MethodInvoker)(() => MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error)));
    }

    public DialogResult ShowRetryMessageBox(string message, string caption)
    {
      return (DialogResult)Invoke(new Func<DialogResult>(() => MessageBox.Show(this, message, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning)));
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      worker.RunWorkerAsync();
    }
  }
}
