/*
 * Lets the user manage the print templates of up to four report engines, one per fixed group of
 * controls. Callers register engines with SetTemplateClass before the form loads. On Load, each
 * registered engine makes its group visible and shows its designer title and stored template path.
 * The close button and the window height then shrink to fit the visible groups. The Design, Search
 * and Restore buttons of each group pass that slot's engine and text box to shared helpers, which
 * read and write paths through LLFunctions under the engine's TemplateName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Grouper;
using ZalroRix.Shared.GUI.Forms;
using Microsoft.VisualBasic.FileIO;

namespace ZalroRix.Shared.Printing.Forms
{
	using Utilities = ZalroRix.Shared.Core.Utilities;

	/// <summary>
	/// Dialog with four fixed template slots; slot i drives grouper, text box and buttons numbered
	/// i+1.
	/// </summary>
	public class DlgDesignTemplate : DlgParent
	{
		private System.ComponentModel.IContainer components;
		private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grouper1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnRestore1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnDesign1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnSearch1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grouper2;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnRestore2;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnDesign2;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnSearch2;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label2;
		private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grouper3;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnRestore3;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnDesign3;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnSearch3;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label3;
		private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grouper4;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnRestore4;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnDesign4;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnSearch4;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Label label4;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnClose;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private string[] path = new string[4];
		private string[] title = new string[4];
		private string[] name = new string[4];
		/// <summary>
		/// Slot i holds the engine for group i+1. Because SetTemplateClass fills slots in order, a
		/// null slot means every later slot is null too.
		/// </summary>
		private LLReportEngine[] engine = new LLReportEngine[4];
		
		public DlgDesignTemplate()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Fills the first empty slot, so call order decides which group shows each engine. A fifth
		/// call is silently ignored. Must run before the form loads, because Load reads the slots
		/// only once.
		/// </summary>
		public void SetTemplateClass( LLReportEngine llClass )
		{
			for( int i=0; i<4; i++ )
			{
				if( engine[i] == null )
				{
					engine[i] = llClass;
					return;
				}
			}
		}
		
		/// <summary>
		/// Visible is set first, so if reading the title or path throws, the group stays shown with
		/// whatever was filled in. The error is swallowed.
		/// </summary>
		private void PrepareGroup( ZalroRix.Shared.GUI.Controls.Grouper.Grouper group, System.Windows.Forms.TextBox textBox, LLReportEngine engine )
		{
			try
			{

				group.Visible = true;
				group.GroupTitle = engine.DesignerTitle;
				// The path shown here is read under the engine's TemplateName, and Design and
				// Search later write the text box back under that same key.
				textBox.Text = LLFunctions.GetTemplatePath( engine.TemplateName );
			}
			catch
			{
			}
		}

		
		private void DlgDesignTemplate_Load( object sender, System.EventArgs e )
		{
			for( int i=0; i<4; i++ )
			{
				// Slots are always filled in order, so the first null means no later slot is used
				// either.
				if( engine[i] == null )
					break;

				// The switch maps each slot index to its own grouper and text box. The loop bound
				// of 4 matches the four cases.
				switch( i )
				{
					case 0:
						PrepareGroup( grouper1, textBox1, engine[i] );
						break;
					case 1:
						PrepareGroup( grouper2, textBox2, engine[i] );
						break;
					case 2:
						PrepareGroup( grouper3, textBox3, engine[i] );
						break;
					case 3:
						PrepareGroup( grouper4, textBox4, engine[i] );
						break;
				}
			}

			// Move the close button below the last visible grouper and shrink the dialog accordingly
			Point bposition = btnClose.Location;

			// Checks run from the bottom group upward, so each later match overwrites the earlier
			// one. The button ends 10 px below the last visible group, and never above grouper1.
			if( !grouper4.Visible )
				btnClose.Location = new Point( bposition.X, grouper3.Location.Y + grouper3.Size.Height + 10 );
			// With two engines, for example, grouper3 and grouper4 are hidden. The first check
			// puts the button below grouper3, this one moves it below grouper2, and the next
			// leaves it there. With all four visible, none of the checks fires and the height is
			// unchanged.
			if( !grouper3.Visible )
				btnClose.Location = new Point( bposition.X, grouper2.Location.Y + grouper2.Size.Height + 10 );
			if( !grouper2.Visible )
				btnClose.Location = new Point( bposition.X, grouper1.Location.Y + grouper1.Size.Height + 10 );

			// Shrinks the dialog by the distance the button moved, e.g. from Y=400 to Y=250 takes
			// 150 px off.
			this.Size = new System.Drawing.Size( this.Size.Width, this.Size.Height - (bposition.Y - btnClose.Location.Y) );
		}
		
		/// <summary>
		/// Each Design handler passes its own slot's engine and text box. For an empty slot the
		/// engine is null, and Design then does nothing.
		/// </summary>
		private void btnDesign1_Click( object sender, System.EventArgs e )
		{
			Design( engine[0], textBox1.Text );
		}
		
		private void btnDesign2_Click( object sender, System.EventArgs e )
		{
			Design( engine[1], textBox2.Text );
		}
		
		private void btnDesign3_Click( object sender, System.EventArgs e )
		{
			Design( engine[2], textBox3.Text );
		}
		
		private void btnDesign4_Click( object sender, System.EventArgs e )
		{
			Design( engine[3], textBox4.Text );
		}
		
		/// <summary>
		/// Stores the text box path first, so a hand-edited path is the one the designer opens.
		/// </summary>
		private void Design( LLReportEngine engine, string path )
		{
			if( engine != null )
			{
				LLFunctions.SetTemplatePath( engine.TemplateName, path );
				
				// The path is saved before the designer starts, and the text box is not refreshed
				// afterwards.
				engine.Design();
			}
		}

		
		/// <summary>
		/// Search handlers pair slot and text box the same way as the Load switch. Changing one
		/// pairing without the other makes a group browse for another slot's template.
		/// </summary>
		private void btnSearch1_Click( object sender, System.EventArgs e )
		{
			Search( engine[0], textBox1 );
		}
		
		private void btnSearch2_Click( object sender, System.EventArgs e )
		{
			Search( engine[1], textBox2 );
		}
		
		private void btnSearch3_Click( object sender, System.EventArgs e )
		{
			Search( engine[2], textBox3 );
		}
		
		private void btnSearch4_Click( object sender, System.EventArgs e )
		{
			Search( engine[3], textBox4 );
		}
		
		private void Search( LLReportEngine engine, System.Windows.Forms.TextBox textBox )
		{
			if( engine != null )
			{
				// Path methods throw on invalid characters in the text. The dialog then still
				// opens with its previous settings.
				try
				{
					// One OpenFileDialog is shared by all slots, so title, extension and filter
					// are reset before every show. Without this, a slot would keep the last slot's
					// filter.
					openFileDialog1.Title = engine.DesignerTitle;
					openFileDialog1.DefaultExt = engine.DefaultExtention;
					openFileDialog1.Filter = engine.OpenFileDialogFilter;
					openFileDialog1.InitialDirectory = Path.GetDirectoryName( textBox.Text );
					openFileDialog1.FileName = Path.GetFileName( textBox.Text );
				}
				catch
				{
				}

				// RestoreDirectory is set in InitializeComponent, so browsing does not leave the
				// process's current directory changed.
				if( openFileDialog1.ShowDialog() == DialogResult.OK )
				{
					textBox.Text = openFileDialog1.FileName;

					// Saved immediately. Closing the dialog only cancels and reverts nothing.
					LLFunctions.SetTemplatePath( engine.TemplateName, textBox.Text );
				}
			}
		}


		/// <summary>
		/// Restore handlers use the same slot-to-control pairing as the Design and Search handlers.
		/// </summary>
		private void btnRestore1_Click( object sender, System.EventArgs e )
		{
			Restore( engine[0], textBox1 );
		}
		
		private void btnRestore2_Click( object sender, System.EventArgs e )
		{
			Restore( engine[1], textBox2 );
		}
		
		private void btnRestore3_Click( object sender, System.EventArgs e )
		{
			Restore( engine[2], textBox3 );
		}
		
		private void btnRestore4_Click( object sender, System.EventArgs e )
		{
			Restore( engine[3], textBox4 );
		}
		
		private void Restore( LLReportEngine engine, System.Windows.Forms.TextBox textBox )
		{
			// No is the default button, so Enter does not reset.
			if( MessageBox.Show( string.Format( ZalroRix.Shared.Printing.Strings.QuestionRestorePrintTemplate, engine.DesignerTitle ), ZalroRix.Shared.Printing.Strings.QuestionTitleRestorePrintTemplate, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes )
			{
				try
				{
					// Clears the stored path before querying, so the query below no longer returns
					// the custom path.
					LLFunctions.SetTemplatePath( engine.TemplateName, null );
					// After the clear, the query with false gives the path that the text box shows
					// and the next line deletes.
					textBox.Text = LLFunctions.GetTemplatePath( engine.TemplateName, false );

					// The text box is already updated. If the delete fails or is cancelled, the
					// cleared setting stays cleared.
					FileSystem.DeleteFile( textBox.Text, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin );

					// This queries the path again after the delete and discards the result, so the
					// text box keeps the path from before the delete.
					LLFunctions.GetTemplatePath( engine.TemplateName );
				}
				catch( Exception exception )
				{
					// A failure in clearing, querying or deleting is logged and shown as a
					// warning. Steps already done before the failure are not undone.
					Utilities.LogException( exception );

					MessageBox.Show( exception.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
			}
		}

		
		/// <summary>
		/// Only the designer container is disposed here, plus whatever base.Dispose releases. The
		/// engines handed to SetTemplateClass are not disposed by this form.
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
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Sizes, positions and texts come from the resource file through ApplyResources, and the
		/// Load layout reads the groupers' positions from there. AcceptButton and CancelButton are
		/// both btnClose, whose DialogResult is Cancel, so Enter and Escape both close the dialog
		/// with Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDesignTemplate));
			this.grouper1 = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
			this.btnRestore1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnDesign1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnSearch1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.grouper2 = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
			this.btnRestore2 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnDesign2 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnSearch2 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.grouper3 = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
			this.btnRestore3 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnDesign3 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnSearch3 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.grouper4 = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
			this.btnRestore4 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnDesign4 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnSearch4 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.btnClose = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.grouper1.SuspendLayout();
			this.grouper2.SuspendLayout();
			this.grouper3.SuspendLayout();
			this.grouper4.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.customPanel, "customPanel");
			// 
			// grouper1
			// 
			this.grouper1.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grouper1.BackgroundGradientColor = System.Drawing.Color.Transparent;
			this.grouper1.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.Vertical;
			this.grouper1.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.grouper1.BorderThickness = 1F;
			this.grouper1.ClientMode = false;
			this.grouper1.Controls.Add(this.btnRestore1);
			this.grouper1.Controls.Add(this.btnDesign1);
			this.grouper1.Controls.Add(this.btnSearch1);
			this.grouper1.Controls.Add(this.textBox1);
			this.grouper1.Controls.Add(this.label1);
			this.grouper1.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grouper1.GroupImage = null;
			resources.ApplyResources(this.grouper1, "grouper1");
			this.grouper1.Name = "grouper1";
			this.grouper1.PaintGroupBox = true;
			this.grouper1.RoundCorners = 10;
			this.grouper1.ShadowColor = System.Drawing.Color.DarkGray;
			this.grouper1.ShadowControl = false;
			this.grouper1.ShadowThickness = 3;
			// 
			// btnRestore1
			// 
			resources.ApplyResources(this.btnRestore1, "btnRestore1");
			this.btnRestore1.Name = "btnRestore1";
			this.btnRestore1.Click += new System.EventHandler(this.btnRestore1_Click);
			// 
			// btnDesign1
			// 
			resources.ApplyResources(this.btnDesign1, "btnDesign1");
			this.btnDesign1.Name = "btnDesign1";
			this.btnDesign1.Click += new System.EventHandler(this.btnDesign1_Click);
			// 
			// btnSearch1
			// 
			resources.ApplyResources(this.btnSearch1, "btnSearch1");
			this.btnSearch1.Name = "btnSearch1";
			this.btnSearch1.Click += new System.EventHandler(this.btnSearch1_Click);
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// grouper2
			// 
			this.grouper2.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grouper2.BackgroundGradientColor = System.Drawing.Color.Transparent;
			this.grouper2.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.Vertical;
			this.grouper2.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.grouper2.BorderThickness = 1F;
			this.grouper2.ClientMode = false;
			this.grouper2.Controls.Add(this.btnRestore2);
			this.grouper2.Controls.Add(this.btnDesign2);
			this.grouper2.Controls.Add(this.btnSearch2);
			this.grouper2.Controls.Add(this.textBox2);
			this.grouper2.Controls.Add(this.label2);
			this.grouper2.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grouper2.GroupImage = null;
			resources.ApplyResources(this.grouper2, "grouper2");
			this.grouper2.Name = "grouper2";
			this.grouper2.PaintGroupBox = true;
			this.grouper2.RoundCorners = 10;
			this.grouper2.ShadowColor = System.Drawing.Color.DarkGray;
			this.grouper2.ShadowControl = false;
			this.grouper2.ShadowThickness = 3;
			// 
			// btnRestore2
			// 
			resources.ApplyResources(this.btnRestore2, "btnRestore2");
			this.btnRestore2.Name = "btnRestore2";
			this.btnRestore2.Click += new System.EventHandler(this.btnRestore2_Click);
			// 
			// btnDesign2
			// 
			resources.ApplyResources(this.btnDesign2, "btnDesign2");
			this.btnDesign2.Name = "btnDesign2";
			this.btnDesign2.Click += new System.EventHandler(this.btnDesign2_Click);
			// 
			// btnSearch2
			// 
			resources.ApplyResources(this.btnSearch2, "btnSearch2");
			this.btnSearch2.Name = "btnSearch2";
			this.btnSearch2.Click += new System.EventHandler(this.btnSearch2_Click);
			// 
			// textBox2
			// 
			resources.ApplyResources(this.textBox2, "textBox2");
			this.textBox2.Name = "textBox2";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// grouper3
			// 
			this.grouper3.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grouper3.BackgroundGradientColor = System.Drawing.Color.Transparent;
			this.grouper3.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.Vertical;
			this.grouper3.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.grouper3.BorderThickness = 1F;
			this.grouper3.ClientMode = false;
			this.grouper3.Controls.Add(this.btnRestore3);
			this.grouper3.Controls.Add(this.btnDesign3);
			this.grouper3.Controls.Add(this.btnSearch3);
			this.grouper3.Controls.Add(this.textBox3);
			this.grouper3.Controls.Add(this.label3);
			this.grouper3.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grouper3.GroupImage = null;
			resources.ApplyResources(this.grouper3, "grouper3");
			this.grouper3.Name = "grouper3";
			this.grouper3.PaintGroupBox = true;
			this.grouper3.RoundCorners = 10;
			this.grouper3.ShadowColor = System.Drawing.Color.DarkGray;
			this.grouper3.ShadowControl = false;
			this.grouper3.ShadowThickness = 3;
			// 
			// btnRestore3
			// 
			resources.ApplyResources(this.btnRestore3, "btnRestore3");
			this.btnRestore3.Name = "btnRestore3";
			this.btnRestore3.Click += new System.EventHandler(this.btnRestore3_Click);
			// 
			// btnDesign3
			// 
			resources.ApplyResources(this.btnDesign3, "btnDesign3");
			this.btnDesign3.Name = "btnDesign3";
			this.btnDesign3.Click += new System.EventHandler(this.btnDesign3_Click);
			// 
			// btnSearch3
			// 
			resources.ApplyResources(this.btnSearch3, "btnSearch3");
			this.btnSearch3.Name = "btnSearch3";
			this.btnSearch3.Click += new System.EventHandler(this.btnSearch3_Click);
			// 
			// textBox3
			// 
			resources.ApplyResources(this.textBox3, "textBox3");
			this.textBox3.Name = "textBox3";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// grouper4
			// 
			this.grouper4.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grouper4.BackgroundGradientColor = System.Drawing.Color.Transparent;
			this.grouper4.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.Vertical;
			this.grouper4.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.grouper4.BorderThickness = 1F;
			this.grouper4.ClientMode = false;
			this.grouper4.Controls.Add(this.btnRestore4);
			this.grouper4.Controls.Add(this.btnDesign4);
			this.grouper4.Controls.Add(this.btnSearch4);
			this.grouper4.Controls.Add(this.textBox4);
			this.grouper4.Controls.Add(this.label4);
			this.grouper4.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grouper4.GroupImage = null;
			resources.ApplyResources(this.grouper4, "grouper4");
			this.grouper4.Name = "grouper4";
			this.grouper4.PaintGroupBox = true;
			this.grouper4.RoundCorners = 10;
			this.grouper4.ShadowColor = System.Drawing.Color.DarkGray;
			this.grouper4.ShadowControl = false;
			this.grouper4.ShadowThickness = 3;
			// 
			// btnRestore4
			// 
			resources.ApplyResources(this.btnRestore4, "btnRestore4");
			this.btnRestore4.Name = "btnRestore4";
			this.btnRestore4.Click += new System.EventHandler(this.btnRestore4_Click);
			// 
			// btnDesign4
			// 
			resources.ApplyResources(this.btnDesign4, "btnDesign4");
			this.btnDesign4.Name = "btnDesign4";
			this.btnDesign4.Click += new System.EventHandler(this.btnDesign4_Click);
			// 
			// btnSearch4
			// 
			resources.ApplyResources(this.btnSearch4, "btnSearch4");
			this.btnSearch4.Name = "btnSearch4";
			this.btnSearch4.Click += new System.EventHandler(this.btnSearch4_Click);
			// 
			// textBox4
			// 
			resources.ApplyResources(this.textBox4, "textBox4");
			this.textBox4.Name = "textBox4";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.RestoreDirectory = true;
			// 
			// DlgDesignTemplate
			// 
			this.AcceptButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.grouper4);
			this.Controls.Add(this.grouper2);
			this.Controls.Add(this.grouper3);
			this.Controls.Add(this.grouper1);
			this.Controls.Add(this.btnClose);
			this.Name = "DlgDesignTemplate";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.DlgDesignTemplate_Load);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.grouper1, 0);
			this.Controls.SetChildIndex(this.grouper3, 0);
			this.Controls.SetChildIndex(this.grouper2, 0);
			this.Controls.SetChildIndex(this.grouper4, 0);
			this.grouper1.ResumeLayout(false);
			this.grouper1.PerformLayout();
			this.grouper2.ResumeLayout(false);
			this.grouper2.PerformLayout();
			this.grouper3.ResumeLayout(false);
			this.grouper3.PerformLayout();
			this.grouper4.ResumeLayout(false);
			this.grouper4.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
