/*
 * Shows local and remote setting values side by side in two property grids. The constructor turns
 * each difference pair into two name-to-value dictionaries and gives one to each grid, and the
 * resize handler keeps the two grids splitting the width between them.
 */
using ZalroRix.NovaCloud.NAXGUI.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.NovaCloud.NAXGUI.Forms
{
	public class ConflictsDialog : global::System.Windows.Forms.Form
	{
		private global::System.ComponentModel.IContainer components;

		private global::System.Windows.Forms.Button closeButton;

		private global::System.Windows.Forms.PropertyGrid propertyGridLocal;

		private global::System.Windows.Forms.PropertyGrid propertyGridRemote;

		/// <summary>
		/// Each entry maps a setting name to a pair of values: Item1 is the local value and Item2
		/// the remote one.
		/// </summary>
		public ConflictsDialog(global::System.Collections.Generic.Dictionary<string, global::System.Tuple<object, object>> differences)
		{
			InitializeComponent();
			// These assignments replace the designer's placeholder texts, so they must come after
			// InitializeComponent.
			closeButton.Text = global::ZalroRix.NovaCloud.NAXGUI.Strings.Close;
			Text = global::ZalroRix.NovaCloud.NAXGUI.Strings.Conflicts;
			// Both dictionaries get the same keys in the same loop, so the two grids list the same
			// rows.
			System.Collections.Generic.Dictionary<string, object> localValues = new System.Collections.Generic.Dictionary<string, object>();
			System.Collections.Generic.Dictionary<string, object> remoteValues = new System.Collections.Generic.Dictionary<string, object>();
			foreach (System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>> difference in differences)
			{
				// Names are translated before use as keys, so two keys with the same translation
				// merge into one row and the later one wins.
				string translation = difference.Key.GetTranslation(difference.Key);
				localValues[translation] = difference.Value.Item1;
				remoteValues[translation] = difference.Value.Item2;
			}
			propertyGridLocal.SelectedObject = new DifferenceObject(isLocalObject: true, localValues);
			propertyGridRemote.SelectedObject = new DifferenceObject(isLocalObject: false, remoteValues);
		}

		private void OnSizeChanged(object sender, global::System.EventArgs e)
		{
			// Two columns split the width left after a 12-pixel margin total; for example an
			// 858-pixel client gives 423 per grid. The remote grid starts 6 pixels to the right of
			// the local one, and integer division may leave one pixel unused.
			int gridWidth = (ClientSize.Width - 12) / 2;
			propertyGridLocal.Width = gridWidth;
			propertyGridRemote.Width = gridWidth;
			// Only X moves; the remote grid keeps its own Y.
			propertyGridRemote.Location = new System.Drawing.Point(propertyGridLocal.Location.X + gridWidth + 6, propertyGridRemote.Location.Y);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The base call runs whether or not the container exists, so the form's controls are
			// still released.
			base.Dispose(disposing);
		}

		/// <summary>
		/// The close button is also the CancelButton with a Cancel result, so both clicking it and
		/// pressing Escape close the dialog with Cancel. OnSizeChanged is hooked up last, after all
		/// controls exist.
		/// </summary>
		private void InitializeComponent()
		{
            this.closeButton = new System.Windows.Forms.Button();
            this.propertyGridLocal = new System.Windows.Forms.PropertyGrid();
            this.propertyGridRemote = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(779, 450);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // propertyGridLocal
            // 
            this.propertyGridLocal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridLocal.HelpVisible = false;
            this.propertyGridLocal.Location = new System.Drawing.Point(3, 51);
            this.propertyGridLocal.Name = "propertyGridLocal";
            this.propertyGridLocal.Size = new System.Drawing.Size(418, 395);
            this.propertyGridLocal.TabIndex = 1;
            this.propertyGridLocal.ToolbarVisible = false;
            // 
            // propertyGridRemote
            // 
            this.propertyGridRemote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGridRemote.HelpVisible = false;
            this.propertyGridRemote.Location = new System.Drawing.Point(427, 50);
            this.propertyGridRemote.Name = "propertyGridRemote";
            this.propertyGridRemote.Size = new System.Drawing.Size(426, 395);
            this.propertyGridRemote.TabIndex = 2;
            this.propertyGridRemote.ToolbarVisible = false;
            // 
            // ConflictsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(858, 474);
            this.Controls.Add(this.propertyGridRemote);
            this.Controls.Add(this.propertyGridLocal);
            this.Controls.Add(this.closeButton);
            this.MinimizeBox = false;
            this.Name = "ConflictsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConflictsDialog";
            this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
            this.ResumeLayout(false);

		}
	}
}
