/*
 * Fills a status dialog for the current user and mandator from the UserContext singleton when the
 * form loads, after the designer code has built the controls inside the inherited customPanel. The
 * mandator number and directory rows are shown only for a positive mandator number. When
 * WinFibuJob is positive, the WinFibu calls supply the Fibu name and period. Otherwise the panel
 * is cut off at the top of the Fibu icon, and the OK button and client area move up by the height
 * that was removed.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.PayMaker32Interface;
using System.Windows.Forms;
using System.Drawing;

namespace ZalroRix.Shared.GUI.Forms
{
	/// <summary>
	/// Status des Programms.
	/// </summary>
	public class DlgContext : DlgParent
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		#region Konstruktor

		public DlgContext()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designer
			//
			InitializeComponent();
		}
	
		/// <summary>
		/// Runs after InitializeComponent, so the positions from the designer resources are already
		/// set when the height adjustment below reads them.
		/// </summary>
		private void DlgContext_Load(object sender, System.EventArgs e)
		{
			// The directory box is read-only, so its back color is set to match the global
			// background.
			tbDirectory.BackColor = ZalroRix.Shared.Core.ColorSettings.GlobalBackColor;
			lblUser.Text		 = UserContext.Instance.UserName;
			lblMandant.Text		 = UserContext.Instance.CurrentMandatorName;
			lblNumber.Text		 = UserContext.Instance.CurrentMandatorNumber.ToString();
			tbDirectory.Text     = UserContext.Instance.CurrentMandatorPath;

			//
			// Verzeichnisse nur anzeigen, wenn Sellaza.PM_32 läuft, in WinFibu
			// hat man nicht explizit Zugriff auf die Umgebung
			//
			lblNumberTitle.Visible = UserContext.Instance.CurrentMandatorNumber>0;
			// All four controls share one test, so a mandator number of zero or less hides both
			// the number row and the directory row.
			lblNumber.Visible      = UserContext.Instance.CurrentMandatorNumber>0;
			lblDirectoryTitle.Visible = UserContext.Instance.CurrentMandatorNumber>0;
			tbDirectory.Visible       = UserContext.Instance.CurrentMandatorNumber>0;		
							
			// Fibu-Info einblenden			 
			if(UserContext.Instance.WinFibuJob>0)
			{
				// One string serves as the ref buffer for both calls, and each label changes only
				// when its call returns true, so a failed call leaves the designer text in place.
				string title=string.Empty;
				if(WinFibu.WFGetFibuTitle(ref title))
					lblFibuName.Text = title;
				if(WinFibu.WFGetFibuPeriod(ref title))
					lblFibuPeriod.Text = title;
			}
			else
			{
				//
				// Panel verkleinern, wenn keine WinFibu Informationen da sind.
				//
				int height=customPanel.Size.Height;
				// The panel now ends where the Fibu icon starts; for example, a height of 300 with
				// the icon at Y 200 gives a new height of 200 and a difference of 100.
				customPanel.Size= new Size(customPanel.Size.Width, pbFibu.Location.Y);
				int difference = height - customPanel.Size.Height;

				// The button and the form's client height shrink by the same difference, so the
				// gap below the panel stays as the designer laid it out.
				btnOK.Location=new Point(btnOK.Location.X,btnOK.Location.Y-difference);
				ClientSize		 = new Size(ClientSize.Width, ClientSize.Height - difference);
			}
		}
		#endregion



		#region GUI-Code

		private System.Windows.Forms.Label			label1;
		private System.Windows.Forms.Label			lblDirectoryTitle;
		private System.Windows.Forms.Label			lblNumberTitle;
		private System.Windows.Forms.Label			label3;
		private System.Windows.Forms.Label			label4;
		private System.Windows.Forms.Label			label2;
		/// <summary>
		/// This button is both AcceptButton and CancelButton with DialogResult.OK, so Enter and
		/// Escape both close the dialog with OK.
		/// </summary>
		private ZalroRix.Shared.GUI.Controls.GlassButton		btnOK;
		private System.Windows.Forms.TextBox		tbDirectory;
		private System.Windows.Forms.Label			lblNumber;
		private System.Windows.Forms.Label			lblMandant;
		private System.Windows.Forms.Label			lblUser;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pbFibu;
		private System.Windows.Forms.Label lblFibuTitle;
		private System.Windows.Forms.Label lblFibuPeriodeTitle;
		private System.Windows.Forms.Label lblFibuPeriod;
		private System.Windows.Forms.Label lblFibuNameTitle;
		private System.Windows.Forms.Label lblFibuName;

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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgContext));
			this.tbDirectory = new System.Windows.Forms.TextBox();
			this.lblNumber = new System.Windows.Forms.Label();
			this.lblMandant = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.lblDirectoryTitle = new System.Windows.Forms.Label();
			this.lblNumberTitle = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lblFibuTitle = new System.Windows.Forms.Label();
			this.lblFibuNameTitle = new System.Windows.Forms.Label();
			this.lblFibuName = new System.Windows.Forms.Label();
			this.lblFibuPeriodeTitle = new System.Windows.Forms.Label();
			this.lblFibuPeriod = new System.Windows.Forms.Label();
			this.pbFibu = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbFibu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.AccessibleDescription = null;
			this.customPanel.AccessibleName = null;
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.customPanel.BackgroundImage = null;
			this.customPanel.Controls.Add(this.lblFibuPeriodeTitle);
			this.customPanel.Controls.Add(this.lblFibuPeriod);
			this.customPanel.Controls.Add(this.lblFibuNameTitle);
			this.customPanel.Controls.Add(this.lblFibuName);
			this.customPanel.Controls.Add(this.lblFibuTitle);
			this.customPanel.Controls.Add(this.pbFibu);
			this.customPanel.Controls.Add(this.pictureBox2);
			this.customPanel.Controls.Add(this.lblNumberTitle);
			this.customPanel.Controls.Add(this.pictureBox1);
			this.customPanel.Controls.Add(this.label3);
			this.customPanel.Controls.Add(this.label2);
			this.customPanel.Controls.Add(this.lblDirectoryTitle);
			this.customPanel.Controls.Add(this.label1);
			this.customPanel.Controls.Add(this.tbDirectory);
			this.customPanel.Controls.Add(this.lblUser);
			this.customPanel.Controls.Add(this.label4);
			this.customPanel.Controls.Add(this.lblMandant);
			this.customPanel.Controls.Add(this.lblNumber);
			this.customPanel.Font = null;
			this.customPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.customPanel_Paint);
			// 
			// tbDirectory
			// 
			this.tbDirectory.AccessibleDescription = null;
			this.tbDirectory.AccessibleName = null;
			resources.ApplyResources(this.tbDirectory, "tbDirectory");
			this.tbDirectory.BackgroundImage = null;
			this.tbDirectory.Font = null;
			this.tbDirectory.Name = "tbDirectory";
			this.tbDirectory.ReadOnly = true;
			// 
			// lblNumber
			// 
			this.lblNumber.AccessibleDescription = null;
			this.lblNumber.AccessibleName = null;
			resources.ApplyResources(this.lblNumber, "lblNumber");
			this.lblNumber.Font = null;
			this.lblNumber.Name = "lblNumber";
			// 
			// lblMandant
			// 
			this.lblMandant.AccessibleDescription = null;
			this.lblMandant.AccessibleName = null;
			resources.ApplyResources(this.lblMandant, "lblMandant");
			this.lblMandant.Font = null;
			this.lblMandant.Name = "lblMandant";
			// 
			// lblUser
			// 
			this.lblUser.AccessibleDescription = null;
			this.lblUser.AccessibleName = null;
			resources.ApplyResources(this.lblUser, "lblUser");
			this.lblUser.Font = null;
			this.lblUser.Name = "lblUser";
			// 
			// lblDirectoryTitle
			// 
			this.lblDirectoryTitle.AccessibleDescription = null;
			this.lblDirectoryTitle.AccessibleName = null;
			resources.ApplyResources(this.lblDirectoryTitle, "lblDirectoryTitle");
			this.lblDirectoryTitle.Font = null;
			this.lblDirectoryTitle.Name = "lblDirectoryTitle";
			// 
			// lblNumberTitle
			// 
			this.lblNumberTitle.AccessibleDescription = null;
			this.lblNumberTitle.AccessibleName = null;
			resources.ApplyResources(this.lblNumberTitle, "lblNumberTitle");
			this.lblNumberTitle.Font = null;
			this.lblNumberTitle.Name = "lblNumberTitle";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackgroundImage = null;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Font = null;
			this.btnOK.Name = "btnOK";
			// 
			// lblFibuTitle
			// 
			this.lblFibuTitle.AccessibleDescription = null;
			this.lblFibuTitle.AccessibleName = null;
			resources.ApplyResources(this.lblFibuTitle, "lblFibuTitle");
			this.lblFibuTitle.Name = "lblFibuTitle";
			// 
			// lblFibuNameTitle
			// 
			this.lblFibuNameTitle.AccessibleDescription = null;
			this.lblFibuNameTitle.AccessibleName = null;
			resources.ApplyResources(this.lblFibuNameTitle, "lblFibuNameTitle");
			this.lblFibuNameTitle.Font = null;
			this.lblFibuNameTitle.Name = "lblFibuNameTitle";
			// 
			// lblFibuName
			// 
			this.lblFibuName.AccessibleDescription = null;
			this.lblFibuName.AccessibleName = null;
			resources.ApplyResources(this.lblFibuName, "lblFibuName");
			this.lblFibuName.Font = null;
			this.lblFibuName.Name = "lblFibuName";
			// 
			// lblFibuPeriodeTitle
			// 
			this.lblFibuPeriodeTitle.AccessibleDescription = null;
			this.lblFibuPeriodeTitle.AccessibleName = null;
			resources.ApplyResources(this.lblFibuPeriodeTitle, "lblFibuPeriodeTitle");
			this.lblFibuPeriodeTitle.Font = null;
			this.lblFibuPeriodeTitle.Name = "lblFibuPeriodeTitle";
			// 
			// lblFibuPeriod
			// 
			this.lblFibuPeriod.AccessibleDescription = null;
			this.lblFibuPeriod.AccessibleName = null;
			resources.ApplyResources(this.lblFibuPeriod, "lblFibuPeriod");
			this.lblFibuPeriod.Font = null;
			this.lblFibuPeriod.Name = "lblFibuPeriod";
			// 
			// pbFibu
			// 
			this.pbFibu.AccessibleDescription = null;
			this.pbFibu.AccessibleName = null;
			resources.ApplyResources(this.pbFibu, "pbFibu");
			this.pbFibu.BackgroundImage = null;
			this.pbFibu.Font = null;
			this.pbFibu.Image = global::ZalroRix.Shared.GUI.Images.WinFibu32;
			this.pbFibu.ImageLocation = null;
			this.pbFibu.Name = "pbFibu";
			this.pbFibu.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.AccessibleDescription = null;
			this.pictureBox2.AccessibleName = null;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.BackgroundImage = null;
			this.pictureBox2.Font = null;
			this.pictureBox2.Image = global::ZalroRix.Shared.GUI.Images.mand32;
			this.pictureBox2.ImageLocation = null;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = null;
			this.pictureBox1.AccessibleName = null;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BackgroundImage = null;
			this.pictureBox1.Font = null;
			this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.user_32;
			this.pictureBox1.ImageLocation = null;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// DlgContext
			// 
			this.AcceptButton = this.btnOK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.btnOK;
			this.Controls.Add(this.btnOK);
			this.Font = null;
			this.HandleEnterKey = false;
			this.Icon = null;
			this.Name = "DlgContext";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.DlgContext_Load);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbFibu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		#endregion//GUI-Code

		private void customPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{		
		}

	}
}
