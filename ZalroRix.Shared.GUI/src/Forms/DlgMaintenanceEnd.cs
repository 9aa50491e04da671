/*
 * Shows an informational dialog whose text comes from resources; OK closes it, and the link label
 * opens its own text through Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
  public partial class DlgMaintenanceEnd : Form
  {
    public DlgMaintenanceEnd()
    {
      InitializeComponent();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Process.Start(((LinkLabel)sender).Text);
    }
  }
}
