/*
 * Asks whether to install an update: Yes returns OK and No returns Cancel, as set in the designer.
 * The constructor sets the program icon and keeps the update information passed in. Load prefixes
 * the caption with the product title and, when queryText holds a message, enlarges the label and
 * form to fit it. The details button opens the release notes page.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.GUI.Forms
{
  public partial class DlgNovaUpdate : DlgParent
  {
    private readonly ZalroRix.Shared.Core.NovaClient.UpdateInfos updateInfos;
    private string queryText;

    public DlgNovaUpdate(ZalroRix.Shared.Core.NovaClient.UpdateInfos updateInfos)
    {
      InitializeComponent();
      Icon = UserContext.Instance.ProgramIcon;
      this.updateInfos = updateInfos;
      string query = "";
      if (!string.IsNullOrEmpty(query))
      {
        queryText = query;
      }
    }

    private void DlgNovaUpdate_Load(object sender, EventArgs e)
    {
      // Load runs after InitializeComponent has applied the resource caption, so the product title
      // is placed in front of that caption.
      this.Text = UserContext.Instance.ProductTitle + " - " + this.Text;
      if (!string.IsNullOrEmpty(queryText))
      {
        lbMsg.Text = queryText;
        // Measures the text wrapped at the label's client width with unbounded height. Example: a
        // 40-pixel label with 4 border pixels and text measured at 60 needs 64, so the form and
        // the label both grow by 24.
        Size proposedSize = new Size(lbMsg.ClientSize.Width, int.MaxValue);
        TextFormatFlags flags = TextFormatFlags.WordBreak;
        int borderHeight = lbMsg.Height - lbMsg.ClientSize.Height;
        proposedSize = TextRenderer.MeasureText(lbMsg.Text, lbMsg.Font, proposedSize, flags);
        int requiredHeight = proposedSize.Height + borderHeight;
        if (requiredHeight > lbMsg.Height)
        {
          int delta = requiredHeight - lbMsg.Height;
          Size = new Size(this.Width, this.Height + delta);
          lbMsg.Height = requiredHeight;
        }
      }
    }

    private void tbUpdateDetails_Click(object sender, EventArgs e)
    {
      string releaseNotesUrl = "https://vendor.example/releasenotes";
      // A failure to start the process is logged with the link and the exception instead of being
      // shown to the user.
      try
      {
        Process.Start(releaseNotesUrl);
      }
      catch (Exception ex)
      {
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, "Release Notes Link:" + releaseNotesUrl);
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, ex);
      }
    }
  }
}
