/*
 * Shows one log entry in a modal dialog with message, detail and call-stack tabs. Detail text that
 * parses as XML is shown pretty-printed, and any other text is shown as it is. Tabs whose text is
 * empty are removed. Word wrap starts off in all three boxes, and one checkbox switches it for all
 * of them together.
 */
using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
	/// <summary>
	/// Display of a Log Entry.
	/// </summary>
	public class DlgLogText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbMessage;
		private ZalroRix.Shared.GUI.Controls.GlassButton pbClose;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabMessage;
		private System.Windows.Forms.TabPage tabDetail;
		private System.Windows.Forms.TabPage tabCallStack;
		private System.Windows.Forms.TextBox tbDetail;
		private System.Windows.Forms.TextBox tbStackTrace;
		private System.Windows.Forms.CheckBox chbWordWrap;
		/// <summary>
		/// The components container.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		internal DlgLogText(LogEntry logEntry)
		{
			InitializeComponent();

			// Long lines in messages, XML and stack traces stay unwrapped until the checkbox turns
			// wrapping on.
			tbMessage.WordWrap = false;
			tbDetail.WordWrap = false;
			tbStackTrace.WordWrap = false;

			tbMessage.Text = logEntry.LogMessage;

			XmlDocument doc=new XmlDocument();
			string s = logEntry.Detail;
			try
			{
				// If the detail is not well-formed XML, LoadXml throws and the empty catch keeps
				// the raw text already in s.
				doc.LoadXml(logEntry.Detail);
				s = XmlHelper.XmlToFormattedString(doc, Encoding.Default);
			} 
			catch
			{
			}
			tbDetail.Text = s;

			tbStackTrace.Text = logEntry.CallStack;

			tbMessage.Select();

			//
			// No details? Remove tab page
			//
			if(logEntry.Detail.Length==0)
				tabControl.TabPages.Remove(tabDetail);

			// The emptiness checks use Length, so Detail and CallStack must not be null here.
			if(logEntry.CallStack.Length==0)
				tabControl.TabPages.Remove(tabCallStack);

			//
			// Set focus to detail
			//
			tabControl.SelectedTab=tabDetail;
			// Focus goes to the close button, which is also the CancelButton, so Escape closes the
			// dialog.
			pbClose.Focus();
		}

		public static void ShowMessage(IWin32Window owner, LogEntry logEntry)
		{
			// The dialog is created and shown modally against the given owner, and the call
			// returns only after it closes.
			DlgLogText dlg=new DlgLogText(logEntry);
			dlg.ShowDialog(owner);
		}
		#region GUI Code

		void OnCloseClick(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// All three boxes follow the one checkbox, so wrapping stays the same on every tab.
		/// </summary>
		void OnWordWrapCheckedChanged(object sender, System.EventArgs e)
		{
			tbMessage.WordWrap = chbWordWrap.Checked;
			tbDetail.WordWrap = chbWordWrap.Checked;
			tbStackTrace.WordWrap = chbWordWrap.Checked;
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLogText));
            this.tbMessage = new System.Windows.Forms.TextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabMessage = new System.Windows.Forms.TabPage();
            this.tabDetail = new System.Windows.Forms.TabPage();
            this.tbDetail = new System.Windows.Forms.TextBox();
            this.tabCallStack = new System.Windows.Forms.TabPage();
            this.tbStackTrace = new System.Windows.Forms.TextBox();
            this.chbWordWrap = new System.Windows.Forms.CheckBox();
            this.pbClose = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.tabControl.SuspendLayout();
            this.tabMessage.SuspendLayout();
            this.tabDetail.SuspendLayout();
            this.tabCallStack.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbMessage
            // 
            resources.ApplyResources(this.tbMessage, "tbMessage");
            this.tbMessage.Name = "tbMessage";
            this.tbMessage.ReadOnly = true;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabMessage);
            this.tabControl.Controls.Add(this.tabDetail);
            this.tabControl.Controls.Add(this.tabCallStack);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabMessage
            // 
            this.tabMessage.Controls.Add(this.tbMessage);
            resources.ApplyResources(this.tabMessage, "tabMessage");
            this.tabMessage.Name = "tabMessage";
            this.tabMessage.UseVisualStyleBackColor = true;
            // 
            // tabDetail
            // 
            this.tabDetail.Controls.Add(this.tbDetail);
            resources.ApplyResources(this.tabDetail, "tabDetail");
            this.tabDetail.Name = "tabDetail";
            this.tabDetail.UseVisualStyleBackColor = true;
            // 
            // tbDetail
            // 
            resources.ApplyResources(this.tbDetail, "tbDetail");
            this.tbDetail.Name = "tbDetail";
            this.tbDetail.ReadOnly = true;
            // 
            // tabCallStack
            // 
            this.tabCallStack.Controls.Add(this.tbStackTrace);
            resources.ApplyResources(this.tabCallStack, "tabCallStack");
            this.tabCallStack.Name = "tabCallStack";
            this.tabCallStack.UseVisualStyleBackColor = true;
            // 
            // tbStackTrace
            // 
            resources.ApplyResources(this.tbStackTrace, "tbStackTrace");
            this.tbStackTrace.Name = "tbStackTrace";
            this.tbStackTrace.ReadOnly = true;
            // 
            // chbWordWrap
            // 
            resources.ApplyResources(this.chbWordWrap, "chbWordWrap");
            this.chbWordWrap.Name = "chbWordWrap";
            this.chbWordWrap.UseVisualStyleBackColor = true;
            this.chbWordWrap.CheckedChanged += new System.EventHandler(this.OnWordWrapCheckedChanged);
            // 
            // pbClose
            // 
            resources.ApplyResources(this.pbClose, "pbClose");
            this.pbClose.Name = "pbClose";
            this.pbClose.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // DlgLogText
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pbClose;
            this.Controls.Add(this.chbWordWrap);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.pbClose);
            this.Name = "DlgLogText";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tabControl.ResumeLayout(false);
            this.tabMessage.ResumeLayout(false);
            this.tabMessage.PerformLayout();
            this.tabDetail.ResumeLayout(false);
            this.tabDetail.PerformLayout();
            this.tabCallStack.ResumeLayout(false);
            this.tabCallStack.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion

	}
}
