/*
 * Shows and changes a stored three-way status (deactivated, activated, unknown) kept in the
 * settings table under section "PayNetActivationStatus". On Load the first row of that section
 * sets the int Status, and UpdateRadioButtons mirrors Status into three radio buttons. The
 * activate and deactivate buttons open a sub-dialog, and only when it returns OK and its send call
 * returns true is Status changed, written back through DBSetStatus and redisplayed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#region Additional using
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using System.Xml.Serialization;
#endregion

namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgPayNetActivationStatus: DlgParent
	{
		public delegate int DlgPayNetActivationStatusShow();      // needed for callback from GUI to main program
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonActivation;
		private System.Windows.Forms.Button buttonDeaktivieren;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonUnknown;
		private System.Windows.Forms.RadioButton radioButtonDeactivated;
		private System.Windows.Forms.RadioButton radioButtonActivated;
		private System.Windows.Forms.Button okButton;
		#region Additional Declarations
		
		/// <summary>
		/// 0 means deactivated and 1 activated; every other value is shown as unknown.
		/// </summary>
		public int Status
		{
			get;
			set;
		}
		#endregion
		public DlgPayNetActivationStatus()
		{
			InitializeComponent();
		}

		#region Additional public Methods

		private System.Windows.Forms.Label lblHint1;
		/// <summary>
		/// All three buttons are set explicitly because InitializeComponent turns AutoCheck off, so
		/// checking one does not uncheck the others; for example, Status -1 checks only the unknown
		/// button.
		/// </summary>
		public void UpdateRadioButtons()
		{
			switch (Status)
			{
				case 0:		// deactivated
					radioButtonActivated.Checked=false;
					radioButtonDeactivated.Checked=true;
					radioButtonUnknown.Checked=false;
					break;
				case 1:		// activated
					radioButtonActivated.Checked=true;
					radioButtonDeactivated.Checked=false;
					radioButtonUnknown.Checked=false;
					break;
				default:    // unknown
					radioButtonActivated.Checked=false;
					radioButtonDeactivated.Checked=false;
					radioButtonUnknown.Checked=true;
					break;
			}
		}
		#endregion
		#region Additional private Methods

		private void buttonActivation_Click(object sender, System.EventArgs e)
		{
			DlgPayNetActivate dlg = new DlgPayNetActivate();
			if (dlg.ShowDialog()==DialogResult.OK)
			{
				// If the sub-dialog is cancelled or the send returns false, Status, the database
				// and the display all stay as they were.
				if (dlg.SendActivation())
				{
					Status=1;
					DBSetStatus(Status);
					UpdateRadioButtons();
				}
			}
		}

		private void buttonDeaktivieren_Click(object sender, System.EventArgs e)
		{
			DlgPayNetDeactivate dlg = new DlgPayNetDeactivate();
			if (dlg.ShowDialog()==DialogResult.OK)
			{
				if (dlg.SendDeactivation())
				{
					Status=0;
					DBSetStatus(Status);
					UpdateRadioButtons();
				}
			}
		}
		/// <summary>
		/// Produces the text written to the database; GetStatusInt maps the same texts back and
		/// returns -1 for any other string.
		/// </summary>
		private string GetStatusString(int Status)
		{
			string result="";
			switch (Status)
			{
				case 0:
					result="deactivated";
					break;
				case 1:
					result="activated";
					break;
				default:
					result="unknown";
					break;
			}
			return result;
		}
		private int GetStatusInt(string status)
		{
			int result = -1;
			if (status=="deactivated")
				result=0;
			else if (status=="activated")
				result=1;
			return result;
		}
		/// <summary>
		/// Works as an upsert. With no row in the section, a new Settings row with key "Status" is
		/// saved; otherwise the first row's key and value are overwritten. It returns false instead
		/// of throwing when Save fails.
		/// </summary>
		private bool DBSetStatus(int Status)
		{
			bool result=false;
			string strValue=GetStatusString(Status);
			Settings s = new Settings(KindOfDB.MsSql,Core.DbOpenMode.Exclusive);
			SettingsCollection settings = new SettingsCollection(KindOfDB.MsSql,Core.DbOpenMode.Exclusive);
			settings.LoadAll();
			// The Count check below relies on the second LoadAll, which runs with this section
			// filter.
			settings.Query.Where(settings.Query.Section.Equal("PayNetActivationStatus"));
			settings.LoadAll();
			if (settings.Count==0)
			{
				s.Section="PayNetActivationStatus";
				s.Key="Status";
				s.Value = strValue;
				try
				{
					s.Save();
					result=true;
				}
				catch(Exception ex3)
				{
					// mögliche Fehlerursache: DB ist im Exclusiv-Mode
					string strTest = ex3.HelpLink;
					result=false;
				}
			}
			else
			{
				settings[0].Key="Status";
				settings[0].Value = strValue;
				try
				{
					settings.Save();
					result=true;
				}
				catch (Exception)
				{
					// mögliche Fehlerursache: DB ist im Exclusiv-Mode
					result=false;
				}
			}
			return result;
		}

		#endregion

		#region Handling of events
				
		/// <summary>
		/// Sets the activated state and stores it with no sub-dialog and no send call.
		/// </summary>
		private void buttonSetActive_Click(object sender, System.EventArgs e)
		{
			Status=1;
			UpdateRadioButtons();
			DBSetStatus(Status);
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// With no row, Status becomes -1; "activated" gives 1; any other stored text, even
		/// "unknown", gives 0, so it shows as deactivated.
		/// </summary>
		private void DlgPayNetActivationStatus_Load(object sender, System.EventArgs e)
		{
			SettingsCollection sc = new SettingsCollection(KindOfDB.MsSql);
			sc.Query.Where(sc.Query.Section.Equal("PayNetActivationStatus")); 
			sc.LoadAll();
			if (sc.Count==0)
				Status=-1;
			else
				if (sc[0].Value=="activated")
					Status=1;
				else
					Status=0;
			UpdateRadioButtons();
		}
		#endregion

		#region Dispose
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ( components != null )
					{
						components.Dispose();
					}
				}
			base.Dispose (disposing);
		}
		
		#endregion
		
		#region Windows Form Designer generated code
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPayNetActivationStatus));
			this.buttonActivation = new System.Windows.Forms.Button();
			this.buttonDeaktivieren = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonUnknown = new System.Windows.Forms.RadioButton();
			this.radioButtonDeactivated = new System.Windows.Forms.RadioButton();
			this.radioButtonActivated = new System.Windows.Forms.RadioButton();
			this.okButton = new System.Windows.Forms.Button();
			this.lblHint1 = new System.Windows.Forms.Label();
			this.buttonSetActive = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.AccessibleDescription = null;
			this.customPanel.AccessibleName = null;
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			this.customPanel.BackgroundImage = null;
			this.customPanel.Font = null;
			this.helpProvider.SetHelpKeyword(this.customPanel, null);
			this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.customPanel, null);
			this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// buttonActivation
			// 
			this.buttonActivation.AccessibleDescription = null;
			this.buttonActivation.AccessibleName = null;
			resources.ApplyResources(this.buttonActivation, "buttonActivation");
			this.buttonActivation.BackgroundImage = null;
			this.buttonActivation.Font = null;
			this.helpProvider.SetHelpKeyword(this.buttonActivation, null);
			this.helpProvider.SetHelpNavigator(this.buttonActivation, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonActivation.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.buttonActivation, null);
			this.buttonActivation.Name = "buttonActivation";
			this.helpProvider.SetShowHelp(this.buttonActivation, ((bool)(resources.GetObject("buttonActivation.ShowHelp"))));
			this.buttonActivation.UseVisualStyleBackColor = true;
			this.buttonActivation.Click += new System.EventHandler(this.buttonActivation_Click);
			// 
			// buttonDeaktivieren
			// 
			this.buttonDeaktivieren.AccessibleDescription = null;
			this.buttonDeaktivieren.AccessibleName = null;
			resources.ApplyResources(this.buttonDeaktivieren, "buttonDeaktivieren");
			this.buttonDeaktivieren.BackgroundImage = null;
			this.buttonDeaktivieren.Font = null;
			this.helpProvider.SetHelpKeyword(this.buttonDeaktivieren, null);
			this.helpProvider.SetHelpNavigator(this.buttonDeaktivieren, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonDeaktivieren.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.buttonDeaktivieren, null);
			this.buttonDeaktivieren.Name = "buttonDeaktivieren";
			this.helpProvider.SetShowHelp(this.buttonDeaktivieren, ((bool)(resources.GetObject("buttonDeaktivieren.ShowHelp"))));
			this.buttonDeaktivieren.UseVisualStyleBackColor = true;
			this.buttonDeaktivieren.Click += new System.EventHandler(this.buttonDeaktivieren_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = null;
			this.buttonCancel.AccessibleName = null;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.BackgroundImage = null;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Font = null;
			this.helpProvider.SetHelpKeyword(this.buttonCancel, null);
			this.helpProvider.SetHelpNavigator(this.buttonCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonCancel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.buttonCancel, null);
			this.buttonCancel.Name = "buttonCancel";
			this.helpProvider.SetShowHelp(this.buttonCancel, ((bool)(resources.GetObject("buttonCancel.ShowHelp"))));
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.radioButtonUnknown);
			this.groupBox1.Controls.Add(this.radioButtonDeactivated);
			this.groupBox1.Controls.Add(this.radioButtonActivated);
			this.groupBox1.Font = null;
			this.helpProvider.SetHelpKeyword(this.groupBox1, null);
			this.helpProvider.SetHelpNavigator(this.groupBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox1.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.groupBox1, null);
			this.groupBox1.Name = "groupBox1";
			this.helpProvider.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
			this.groupBox1.TabStop = false;
			// 
			// radioButtonUnknown
			// 
			this.radioButtonUnknown.AccessibleDescription = null;
			this.radioButtonUnknown.AccessibleName = null;
			resources.ApplyResources(this.radioButtonUnknown, "radioButtonUnknown");
			this.radioButtonUnknown.AutoCheck = false;
			this.radioButtonUnknown.BackgroundImage = null;
			this.radioButtonUnknown.Font = null;
			this.helpProvider.SetHelpKeyword(this.radioButtonUnknown, null);
			this.helpProvider.SetHelpNavigator(this.radioButtonUnknown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("radioButtonUnknown.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.radioButtonUnknown, null);
			this.radioButtonUnknown.Name = "radioButtonUnknown";
			this.helpProvider.SetShowHelp(this.radioButtonUnknown, ((bool)(resources.GetObject("radioButtonUnknown.ShowHelp"))));
			this.radioButtonUnknown.TabStop = true;
			this.radioButtonUnknown.UseVisualStyleBackColor = true;
			// 
			// radioButtonDeactivated
			// 
			this.radioButtonDeactivated.AccessibleDescription = null;
			this.radioButtonDeactivated.AccessibleName = null;
			resources.ApplyResources(this.radioButtonDeactivated, "radioButtonDeactivated");
			this.radioButtonDeactivated.AutoCheck = false;
			this.radioButtonDeactivated.BackgroundImage = null;
			this.radioButtonDeactivated.Font = null;
			this.helpProvider.SetHelpKeyword(this.radioButtonDeactivated, null);
			this.helpProvider.SetHelpNavigator(this.radioButtonDeactivated, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("radioButtonDeactivated.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.radioButtonDeactivated, null);
			this.radioButtonDeactivated.Name = "radioButtonDeactivated";
			this.helpProvider.SetShowHelp(this.radioButtonDeactivated, ((bool)(resources.GetObject("radioButtonDeactivated.ShowHelp"))));
			this.radioButtonDeactivated.TabStop = true;
			this.radioButtonDeactivated.UseVisualStyleBackColor = true;
			// 
			// radioButtonActivated
			// 
			this.radioButtonActivated.AccessibleDescription = null;
			this.radioButtonActivated.AccessibleName = null;
			resources.ApplyResources(this.radioButtonActivated, "radioButtonActivated");
			this.radioButtonActivated.AutoCheck = false;
			this.radioButtonActivated.BackgroundImage = null;
			this.radioButtonActivated.Font = null;
			this.helpProvider.SetHelpKeyword(this.radioButtonActivated, null);
			this.helpProvider.SetHelpNavigator(this.radioButtonActivated, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("radioButtonActivated.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.radioButtonActivated, null);
			this.radioButtonActivated.Name = "radioButtonActivated";
			this.helpProvider.SetShowHelp(this.radioButtonActivated, ((bool)(resources.GetObject("radioButtonActivated.ShowHelp"))));
			this.radioButtonActivated.TabStop = true;
			this.radioButtonActivated.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.AccessibleDescription = null;
			this.okButton.AccessibleName = null;
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.BackgroundImage = null;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Font = null;
			this.helpProvider.SetHelpKeyword(this.okButton, null);
			this.helpProvider.SetHelpNavigator(this.okButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("okButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.okButton, null);
			this.okButton.Name = "okButton";
			this.helpProvider.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// lblHint1
			// 
			this.lblHint1.AccessibleDescription = null;
			this.lblHint1.AccessibleName = null;
			resources.ApplyResources(this.lblHint1, "lblHint1");
			this.lblHint1.Font = null;
			this.helpProvider.SetHelpKeyword(this.lblHint1, null);
			this.helpProvider.SetHelpNavigator(this.lblHint1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblHint1.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.lblHint1, null);
			this.lblHint1.Name = "lblHint1";
			this.helpProvider.SetShowHelp(this.lblHint1, ((bool)(resources.GetObject("lblHint1.ShowHelp"))));
			// 
			// buttonSetActive
			// 
			this.buttonSetActive.AccessibleDescription = null;
			this.buttonSetActive.AccessibleName = null;
			resources.ApplyResources(this.buttonSetActive, "buttonSetActive");
			this.buttonSetActive.BackgroundImage = null;
			this.buttonSetActive.Font = null;
			this.helpProvider.SetHelpKeyword(this.buttonSetActive, null);
			this.helpProvider.SetHelpNavigator(this.buttonSetActive, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonSetActive.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.buttonSetActive, null);
			this.buttonSetActive.Name = "buttonSetActive";
			this.helpProvider.SetShowHelp(this.buttonSetActive, ((bool)(resources.GetObject("buttonSetActive.ShowHelp"))));
			this.buttonSetActive.UseVisualStyleBackColor = true;
			this.buttonSetActive.Click += new System.EventHandler(this.buttonSetActive_Click);
			// 
			// DlgPayNetActivationStatus
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.buttonSetActive);
			this.Controls.Add(this.lblHint1);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonDeaktivieren);
			this.Controls.Add(this.buttonActivation);
			this.Font = null;
			this.helpProvider.SetHelpKeyword(this, null);
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, null);
			this.Icon = null;
			this.Name = "DlgPayNetActivationStatus";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.DlgPayNetActivationStatus_Load);
			this.Controls.SetChildIndex(this.buttonActivation, 0);
			this.Controls.SetChildIndex(this.buttonDeaktivieren, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.okButton, 0);
			this.Controls.SetChildIndex(this.lblHint1, 0);
			this.Controls.SetChildIndex(this.buttonSetActive, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Created in InitializeComponent and wired there to buttonSetActive_Click.
		/// </summary>
		private System.Windows.Forms.Button buttonSetActive;

	}
}
