/*
 * Edits an ordered list of categorisation rules, either the global set or, when built with an
 * account ID, that account's own set. LoadListBox fills a CheckedListBox from the data layer, and
 * the buttons reorder, add, copy, edit or delete items in memory only. The dirty flag records
 * unsaved changes. The rules are written back only by SaveRoules, which runs on OK or when the
 * user switches scope and agrees to save. Every check change made in code sets
 * programmaticallyChecked just before SetItemChecked, so the ItemCheck handler accepts that change
 * instead of reverting it.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using System;
using System.Drawing;
using System.Web;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
	public partial class DlgRouleAssistant : DlgParent
	{
		/// <summary>
		/// Becomes true in the Shown event, so the click-position filter in
		/// checkedListBox1_ItemCheck ignores check changes made while loading.
		/// </summary>
		private bool initialized;
		private Guid accountId = Guid.Empty;
		/// <summary>
		/// One-shot flag that checkedListBox1_ItemCheck clears on every call, so it must be set
		/// right before each SetItemChecked.
		/// </summary>
		private bool programmaticallyChecked;
		/// <summary>
		/// Set by each in-memory change and cleared after a reload. CommonRadioChecked reads it to
		/// decide whether to offer a save before switching scope.
		/// </summary>
		private bool dirty;
		private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grouper1;
		private RadioButton rbAll;
		private RadioButton rbAccount;
		private Label lblHinweis;
		private Label label2;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnDown;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnUp;
		private CheckedListBox checkedListBox1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnNew;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnEdit;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCopy;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnDelete;
		private CheckBox checkBox1;
		private ZalroRix.Shared.GUI.Controls.GMarkupLabel.GMarkupLabel gMarkupLabel1;
		private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grouper2;

		public DlgRouleAssistant()
		{
			this.InitializeComponent();
		}

		public DlgRouleAssistant(System.Guid accountId)
		{
			this.InitializeComponent();
			this.accountId = accountId;
		}

		private void DlgRouleAssistant_Load(object sender, EventArgs e)
		{
			// With no account ID, only the global rules can be edited, so the two scope radio
			// buttons are hidden and the hint label is shown instead.
			this.lblHinweis.Visible = (accountId == Guid.Empty);
			this.rbAccount.Visible = (accountId != Guid.Empty);
			this.rbAll.Visible = (accountId != Guid.Empty);
			this.rbAccount.Checked = (accountId != Guid.Empty);
			this.rbAll.Checked = (accountId == Guid.Empty);

			this.gMarkupLabel1.Text = string.Empty;

			if (accountId != Guid.Empty)
			{
				this.grouper1.GroupTitle = Strings.String100;
				this.rbAccount.Text = string.Format(Strings.String101, Account.GetAccountFromID(accountId, true));
			}

			LoadListBox(Guid.Empty);
		}

		/// <summary>
		/// Reads the scope from rbAccount, so the radio buttons must be set before this is called.
		/// The item whose ID equals rouleId becomes the selection, or index 0 if none matches.
		/// Selection is applied only when that index is below Count - 1: with one item, 0 &lt; 0
		/// fails and nothing is selected.
		/// </summary>
		private void LoadListBox(Guid rouleId)
		{
			this.checkedListBox1.Items.Clear();

			VWCategoryRouleCollection rgViews = VWCategoryRoule.GetCollectionByAccount(this.rbAccount.Checked ? this.accountId : Guid.Empty);
			if (rgViews != null)
			{
				int handle = 0;
				foreach (VWCategoryRoule roule in rgViews)
				{
					int ih = this.checkedListBox1.Items.Add(roule);
					if (Utilities.GetSafeBool(roule.RouleStatus))
					{
						// Each SetItemChecked here raises ItemCheck, which sets dirty. The reset
						// after the loop undoes that.
						this.programmaticallyChecked = true;
						this.checkedListBox1.SetItemChecked(ih, true);
					}
					if (roule.CategoryRouleId == rouleId)
						handle = ih;
				}

				if (handle < this.checkedListBox1.Items.Count - 1)
					this.checkedListBox1.SelectedIndex = handle;
			}

			this.dirty = false;
		}

		private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Also called directly from EditClicked with a null sender to redraw the explanation
			// after an edit.
			this.gMarkupLabel1.Text = string.Empty;

			if (this.checkedListBox1.SelectedItem == null)
			{
				this.btnDown.Enabled = this.btnUp.Enabled = false;
				return;
			}

			VWCategoryRoule roule = (VWCategoryRoule)this.checkedListBox1.SelectedItem;
			if (roule == null)
				return;
			CreateExplanation(roule);
			this.btnDown.Enabled = (this.checkedListBox1.SelectedIndex < this.checkedListBox1.Items.Count - 1);
			this.btnUp.Enabled = (this.checkedListBox1.SelectedIndex > 0);

		}

		/// <summary>
		/// Builds markup for gMarkupLabel1 from the selected rule. Data values pass through Html so
		/// they are encoded, while the Strings resources are inserted as they stand. A cost centre
		/// line is added only for a non-empty ID. Amounts appear as a range when Amount1 and
		/// Amount2 differ, or as one value when they are equal.
		/// </summary>
		private void CreateExplanation(VWCategoryRoule roule)
		{
			string textDetails = string.Empty;
			AddHtmlText(ref textDetails, Strings.String65, Color.Black, false);
			AddHtmlText(ref textDetails, Html(roule.RouleName), Color.Black, true);
			AddHtmlText(ref textDetails, Strings.String66, Color.Black, false);
			AddHtmlText(ref textDetails, Html(Account.DisplayFormat(roule.Number, roule.AccountType)), Color.Black, true);
			AddHtmlText(ref textDetails, "»:<br/><br/>", Color.Black, false);
			AddHtmlText(ref textDetails, Strings.String67, Color.Black, false);
			AddHtmlText(ref textDetails, Html(roule.Name), Color.Green, true);
			if (roule.CostCenterId != null && roule.CostCenterId != Guid.Empty)
			{
				AddHtmlText(ref textDetails, Strings.String68, Color.Black, false);
				AddHtmlText(ref textDetails, Html(roule.CostCenterName), Color.Green, true);
				AddHtmlText(ref textDetails, "»,<br/>", Color.Black, false);
			}
			else
				AddHtmlText(ref textDetails, "»,<br/>", Color.Black, false);

			bool writtenOne = false;
			if (roule.Amount1 != null)
			{
				writtenOne = true;
				if (roule.Amount1 != roule.Amount2)
				{
					AddHtmlText(ref textDetails, Strings.String69, Color.Black, false);
					AddHtmlText(ref textDetails, string.Format(" {0:###,###,##0.00} ", roule.Amount1), Color.Blue, true);
					AddHtmlText(ref textDetails, Strings.String70, Color.Black, false);
					AddHtmlText(ref textDetails, string.Format(" {0:###,###,##0.00} ", roule.Amount2), Color.Blue, true);
					AddHtmlText(ref textDetails, Strings.String71, Color.Black, false);
				}
				else
				{
					AddHtmlText(ref textDetails, Strings.String73, Color.Black, false);
					AddHtmlText(ref textDetails, string.Format(" {0:###,###,##0.00} ", roule.Amount1), Color.Blue, true);
					AddHtmlText(ref textDetails, Strings.String72, Color.Black, false);
				}
			}

			// The red connector goes between the amount part and the booking text only when both
			// are present. UseAnd chooses between String70 and String83.
			if (writtenOne && !string.IsNullOrEmpty(roule.BookingText))
			{
				if (Utilities.GetSafeBool(roule.UseAnd))
					AddHtmlText(ref textDetails, string.Format("<br/>{0}<br/>", Strings.String70), Color.Red, true);
				else
					AddHtmlText(ref textDetails, string.Format("<br/>{0}<br/>", Strings.String83), Color.Red, true);
			}

			if (!string.IsNullOrEmpty(roule.BookingText))
			{
				AddHtmlText(ref textDetails, Strings.String74, Color.Black, false);
				AddHtmlText(ref textDetails, Html(roule.BookingText), Color.Blue, true);
				AddHtmlText(ref textDetails, Strings.String75, Color.Black, false);
			}

			AddHtmlText(ref textDetails, ".", Color.Black, false);

			// Resource texts can contain line breaks, which the markup label needs as <br/> tags.
			textDetails = textDetails.Replace(Environment.NewLine, "<br/>");
			this.gMarkupLabel1.Text = textDetails;
		}

		private string Html(string text)
		{
			return HttpUtility.HtmlEncode(text);
		}

		/// <summary>
		/// Appends to allText by reference. Bold goes outside the font tag, so "x" in blue and bold
		/// becomes &lt;b&gt;&lt;font color='Blue'&gt;x&lt;/font&gt;&lt;/b&gt;. color.Name gives the
		/// named colour, such as "Green".
		/// </summary>
		private void AddHtmlText(ref string allText, string text, Color color, bool bold)
		{
			string formattedText = string.Format("<font color='{0}'>{1}</font>", color.Name, text);
			if (bold)
				formattedText = string.Format("<b>{0}</b>", formattedText);
			allText += formattedText;
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			EditClicked();
		}

		private void EditClicked()
		{
			VWCategoryRoule roule = (VWCategoryRoule)this.checkedListBox1.SelectedItem;
			if (roule == null)
				return;
			DlgRouleEditor roulEditor = new DlgRouleEditor(roule, accountId);
			if (roulEditor.ShowDialog() == DialogResult.OK)
			{
				// The editor may change the item's display text in place, so the list is repainted
				// rather than reloaded.
				this.checkedListBox1.Invalidate();
				this.checkedListBox1_SelectedIndexChanged(null, new EventArgs());
				this.dirty = true;
			}
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			VWCategoryRoule roule = new VWCategoryRoule();
			DlgRouleEditor roulEditor = new DlgRouleEditor(roule, accountId);
			if (roulEditor.ShowDialog() == DialogResult.OK)
			{
				// A new ID is assigned only after the editor returns OK. Cancelling discards the
				// object.
				roule.CategoryRouleId = Guid.NewGuid();
				int index = this.checkedListBox1.Items.Add(roule);
				this.programmaticallyChecked = true;
				this.checkedListBox1.SetItemChecked(index, true);
				// Setting SelectedIndex raises SelectedIndexChanged, which rebuilds the
				// explanation and the Up and Down button states.
				this.checkedListBox1.SelectedIndex = index;
				this.dirty = true;
			}
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			VWCategoryRoule roule = (VWCategoryRoule)this.checkedListBox1.SelectedItem;
			if (roule == null)
				return;
			// The check state is read before adding, because the copy's state must be set
			// explicitly.
			bool isChecked = this.checkedListBox1.GetItemChecked(this.checkedListBox1.SelectedIndex);
			VWCategoryRoule newRoule = new VWCategoryRoule();
			DalDBManager.CopyValues(roule, newRoule, true);
			// The derived name is passed through StringEx.Clip with a limit of 50.
			newRoule.RouleName = StringEx.Clip(string.Format(Strings.String84, roule.RouleName), 50);
			
			int index = this.checkedListBox1.Items.Add(newRoule);
			if (isChecked)
			{
				this.programmaticallyChecked = true;
				this.checkedListBox1.SetItemChecked(index, true);
			}
			this.checkedListBox1.SelectedIndex = index;
			this.dirty = true;
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			VWCategoryRoule roule = (VWCategoryRoule)this.checkedListBox1.SelectedItem;
			if (roule == null)
				return;
			// MessageBoxDefaultButton.Button2 makes No the default answer.
			if (MessageBox.Show(string.Format(Strings.String85, roule.RouleName), Strings.String86, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				int handle = this.checkedListBox1.SelectedIndex;
				this.checkedListBox1.Items.Remove(roule);
				// The same index is kept so the next item moves into view. When the last item is
				// removed, the selection moves to the new last item. For example, deleting index 2
				// of 3 selects index 1. If the list becomes empty, Count - 1 is -1, which clears
				// the selection.
				if (handle >= this.checkedListBox1.Items.Count)
					this.checkedListBox1.SelectedIndex = this.checkedListBox1.Items.Count - 1;
				else
					this.checkedListBox1.SelectedIndex = handle;
				this.dirty = true;
			}
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			VWCategoryRoule roule = (VWCategoryRoule)this.checkedListBox1.SelectedItem;
			if (roule == null)
				return;

			int handle = this.checkedListBox1.SelectedIndex;
			if (handle >= this.checkedListBox1.Items.Count - 1)
				return;

			// Removing and reinserting an item drops its check mark, so the state is saved here
			// and restored at the new position.
			bool isChecked = this.checkedListBox1.GetItemChecked(handle);
			this.checkedListBox1.Items.Remove(roule);
			this.checkedListBox1.Items.Insert(handle + 1, roule);

			if (isChecked)
			{
				this.programmaticallyChecked = true;
				this.checkedListBox1.SetItemChecked(handle + 1, true);
			}
			this.checkedListBox1.SelectedIndex = (handle + 1);
			this.dirty = true;
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			VWCategoryRoule roule = (VWCategoryRoule)this.checkedListBox1.SelectedItem;
			if (roule == null)
				return;

			int handle = this.checkedListBox1.SelectedIndex;
			if (handle == 0)
				return;

			bool isChecked = this.checkedListBox1.GetItemChecked(handle);
			this.checkedListBox1.Items.Remove(roule);
			this.checkedListBox1.Items.Insert(handle - 1, roule);

			if (isChecked)
			{
				this.programmaticallyChecked = true;
				this.checkedListBox1.SetItemChecked(handle - 1, true);
			}
			this.checkedListBox1.SelectedIndex = (handle - 1);
			this.dirty = true;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			SaveRoules();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Deletes every stored rule for the current scope, then writes the list in display order.
		/// Each item's index i becomes its position and its check mark becomes its status, so the
		/// on-screen order is the saved order.
		/// </summary>
		private void SaveRoules()
		{
			// delete existing roules
			if (this.rbAccount.Checked)
				CategoryRoule.DeleteAllRoules(accountId);
			else
				CategoryRoule.DeleteAllRoules(Guid.Empty);

			// now save new roules
			for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
			{
				VWCategoryRoule roule = (VWCategoryRoule)this.checkedListBox1.Items[i];
				if (roule != null)
					CategoryRoule.AddRouleFromView(i, roule, this.checkedListBox1.GetItemChecked(i));
			}
		}

		private void checkedListBox1_DoubleClick(object sender, EventArgs e)
		{
			EditClicked();
		}

		private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// While programmaticallyChecked is false and the form has been shown, a click farther
			// right than checkBox1's width undoes the toggle by restoring CurrentValue. Because
			// CheckOnClick is set, clicking an item's text would otherwise flip it.
			if (!this.programmaticallyChecked && this.initialized
				&& this.checkedListBox1.PointToClient(MousePosition).X > this.checkBox1.Width)
			{
				e.NewValue = e.CurrentValue;
			}
			else
				this.dirty = true;

			this.programmaticallyChecked = false;
		}

		/// <summary>
		/// Returns false and changes nothing if the user declines to save pending edits. The save
		/// runs before the radio buttons change, so SaveRoules writes to the old scope. Only then
		/// is the list reloaded for the new scope.
		/// </summary>
		private bool CommonRadioChecked(RadioButton activeButton, RadioButton inactiveButton)
		{
			if (this.dirty)
			{
				if (MessageBox.Show(Strings.String103, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return false;
				SaveRoules();
			}

			inactiveButton.Checked = false;
			activeButton.Checked = true;

			LoadListBox(Guid.Empty);
			return true;
		}

		/// <summary>
		/// AutoCheck is off on both radio buttons, so a click changes nothing by itself. The switch
		/// happens only through CommonRadioChecked.
		/// </summary>
		private void rbAccount_Click(object sender, EventArgs e)
		{
			if (!this.rbAccount.Checked)
				CommonRadioChecked(this.rbAccount, this.rbAll);
		}

		private void rbAll_Click(object sender, EventArgs e)
		{
			if (!this.rbAll.Checked)
				CommonRadioChecked(this.rbAll, this.rbAccount);
		}

		private void DlgRouleAssistant_Shown(object sender, EventArgs e)
		{
			this.initialized = true;
		}
	}
}
