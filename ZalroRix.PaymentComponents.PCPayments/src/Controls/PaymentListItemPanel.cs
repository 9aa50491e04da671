/*
 * Shows the items of one payment list in a DataListView and turns toolbar, context-menu, keyboard
 * and double-click actions into string commands that HandleCommand dispatches. RefreshItems sets
 * the current list id, and while it is Guid.Empty HandleCommand ignores every command. Each new
 * entry, edit, delete, copy or cut ends in PopulateListView and then raises
 * PaymentListItemPopulated so a listener can refresh its own view. PopulateListView re-reads the
 * rows, reinstalls the column getters, rebinds, reselects the given ids and recomputes item
 * enables through HandleEnables. Paste, permissions, printing and the report designer go through
 * the shared clipboard, permission and reporting helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.Printing.Forms;
using ZalroRix.Shared.PayMaker32Interface;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCPayments.Managers;

using combit.Reporting;
using SELLAZA.CoreLib;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.SwissQRCode;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
	/// <summary>
	/// UserControl whose own state is the current list id, its name, the salary flag read with it
	/// and a one-time load flag; the rows themselves are read again from the data layer on each
	/// repopulation.
	/// </summary>
	public class PaymentListItemPanel : UserControl
	{
		/// <summary>
		/// Set after the first load triggered by the list view becoming visible, so later
		/// visibility changes do not reload.
		/// </summary>
		private bool listInitialized = false;
		/// <summary>
		/// Guid.Empty means no list is chosen: HandleCommand and the drop-down handler then ignore
		/// every command, and NEW, PASTE and the print items stay disabled.
		/// </summary>
		private System.Guid paymentListId = Guid.Empty;
		private string listName = string.Empty;

		/// <summary>
		/// Filled through the out parameter of PaymentList.GetNameFromId in RefreshItems and handed
		/// to the dialogs that accept FixedSalary; it keeps its old value when RefreshItems is
		/// called with Guid.Empty.
		/// </summary>
		private bool fixedSalary = false;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private PanelTitle panelTitle1;
		private DataListView listViewDataSet;
		private OLVColumn olvBeneficiary;
		private OLVColumn olvAccount;
		private OLVColumn olvDebitAccount;
		private OLVColumn olvCurrency;
		private OLVColumn olvAmount;
		private ToolStrip toolStrip1;
		private Panel panel1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem toolStripMenuItem7;
		private Panel panel2;
		private ToolStripDropDownButton toolStripDropDownButton1;
		private ToolStripMenuItem eSROrangeToolStripMenuItem;
		private ToolStripMenuItem eSRotToolStripMenuItem;
		private ToolStripMenuItem zahlungInlandToolStripMenuItem;
		private ToolStripMenuItem zahToolStripMenuItem;
		private ToolStripButton toolStripButton1;
		private ToolStripButton toolStripButton2;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton toolStripButton3;
		private ToolStripButton toolStripButton4;
		private ToolStripButton toolStripButton5;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton tsbPREPARE;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem toolStripMenuItem4;
		private ToolStripMenuItem toolStripMenuItem5;
		private ToolStripMenuItem toolStripMenuItem6;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem eSROrangeToolStripMenuItem1;
		private ToolStripMenuItem eSRotToolStripMenuItem1;
		private ToolStripMenuItem zahlungInlandToolStripMenuItem1;
		private ToolStripMenuItem zahlungAuslandToolStripMenuItem;
		private ToolStripSplitButton TPRINT;
		private ToolStripMenuItem TPRINTER;
		private ToolStripMenuItem TPREVIEW;
		private ToolStripMenuItem TPRINTPDF;
		private ToolStripMenuItem TPRINTHTML;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem TNEW_WIRESR;
		private ToolStripMenuItem TNEW_WIRDIR;
		private ToolStripMenuItem dToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator6;
		private ListLabel listLabel1;
		private ImageList imageList1;
		private ImageList imageList2;
		private OLVColumn olvColumnDescription;
		private OLVColumn olvColumnBookingtext;
		private OLVColumn olvColumnMessage;
		private OLVColumn olvColumnIsSalary;
		private ToolStripMenuItem TNEW_QRR;
		private ToolStripMenuItem qrToolStripMenuItem1;

		/// <summary>
		/// Lets BeginInvoke queue HandleCommand with a string argument so the command runs after
		/// the current click or key event has returned.
		/// </summary>
		public delegate void HandleCommandDelegate(string strCommand);

		/// <summary>
		/// Raised after this panel repopulates following a new entry, edit, delete, cut or copy;
		/// nothing is raised when no handler is attached.
		/// </summary>
		public event PaymentListItemUpdatedHandler PaymentListItemPopulated;

		public PaymentListItemPanel()
		{
			InitializeComponent();

			this.panelTitle1.MainTitle = false;

			// Columns are initialised before PopulateListView assigns getters and renderers to
			// them.
			this.listViewDataSet.InitializeColumns();
			this.listViewDataSet.PopulateListView += new ObjectListView.PopulateListViewHandler(listViewDataSet_PopulateListView);
			
			// printTool handling
			LLFunctions.HandleListLabelDesignerAccess(TPRINT.DropDownItems,false);
			// A null tag sets up the print split button and its items; OnItemClicked later calls
			// the same helper with the clicked tag.
			LLFunctions.HandlePrintTool(null, "IxsaTro",
				"PaymentListDetailPrintTool", TPRINT, TPRINTER, TPREVIEW, TPRINTPDF, TPRINTHTML);

			// Subscribes to a static event; Dispose removes it again, which works because a new
			// delegate for the same instance method compares equal to this one.
			EventCenter.PermissionsModified += new EventCenter.PermissionsModifiedHandler(EventCenter_PermissionsModified);
		}

		/// <summary>
		/// Handler for the list view's own repopulate request; rebuilds without reselecting
		/// anything.
		/// </summary>
		private void listViewDataSet_PopulateListView(object sender, EventArgs e)
		{
			PopulateListView(Guid.Empty);
		}

		/// <summary>
		/// Keeps the current selection across a reload by passing the selected ids back for
		/// reselection.
		/// </summary>
		public void RefreshList()
		{
			Guid[] selectedItem = listViewDataSet.SelectedDSNs;
			PopulateListView(selectedItem);
		}

		public void RefreshItems(System.Guid paymentListId, string listName)
		{
			this.paymentListId = paymentListId;
			this.listName = listName;
			// A non-empty id also refreshes fixedSalary through the out parameter and formats the
			// caption with the list name.
			if (paymentListId != Guid.Empty)
				panelTitle1.Caption = string.Format(Strings.String218, PaymentList.GetNameFromId(paymentListId, out fixedSalary));
			else
				panelTitle1.Caption = Strings.String219;
			PopulateListView(Guid.Empty);
		}

		private void PopulateListViewAndParentListView(Guid itemId)
		{
			PopulateListViewAndParentListView(new Guid[] { itemId });
		}

		private void PopulateListViewAndParentListView(Guid[] selectedItems)
		{
			// The event fires only after the local rebuild has finished.
			PopulateListView(selectedItems);

			//Trigger Click, so that parent list View is repopulated.
			//It would be best if there was a public method in the parent View which would re-Populate
			//the list, but since this Panel resides in a .dll... it, unfortunately cannot.
			if (PaymentListItemPopulated != null)
				PaymentListItemPopulated();
		}

		private void PopulateListView(System.Guid itemId)
		{
			PopulateListView(new System.Guid[] { itemId });
		}

		/// <summary>
		/// Payment types 18, 19 and 20 count as QR types; the image getter maps all of them to
		/// image index 13.
		/// </summary>
		private bool IsQRPaymentType(int paymentType)
		{
			switch (paymentType)
			{
				case 20:
				case 18:
				case 19:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Rebuilds the view completely: clears items, selection and data source, reloads the rows
		/// for paymentListId, reinstalls every column getter as a closure, binds, reselects and
		/// updates enables. Because the getters are reassigned on each call, a change to a column's
		/// display belongs here.
		/// </summary>
		private void PopulateListView(System.Guid[] selectedItems)
		{
			listViewDataSet.Items.Clear();
			listViewDataSet.SelectedIndices.Clear();
			listViewDataSet.DataSource = null;

			VWPaymentListItemCollection paymentItems = VWPaymentListItem.GetPaymentsForList(paymentListId);

			// With no collection the view stays empty, but enables are still recomputed so edit,
			// delete and print items turn off.
			if (paymentItems == null)
			{
				this.HandleEnables(this.toolStrip1.Items);
				return;
			}
			// Maps a payment type to an image index: 0 to 5 keep their value, 8 becomes 6, 10
			// becomes 7, 9 becomes 8, 7 becomes 9, 11 to 13 shift down by one, QR types become 13,
			// 16 becomes 3 and 17 becomes 4; any other type, such as 6, 14 or 15, gets 0.
			olvBeneficiary.ImageGetter = delegate (object row)
			{
				int paymentType = ((VWPaymentListItem)row).PaymentType.Value;
				switch (paymentType)
				{
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
						return paymentType;
					case 8:
						return 6;
					case 10:
						return 7;
					case 9:
						return 8;
					case 7:
						return 9;
					case 11:
						return 10;
					case 12:
						return 11;
					case 13:
						return 12;
					// The guard is tested before cases 16 and 17, but neither is a QR type, so the
					// order does not change their result.
					case var qr when IsQRPaymentType(qr):
						return 13;
					case 16:
						return 3;
					case 17:
						return 4;
					default:
						return 0;
				}
			};
			olvBeneficiary.AspectGetter = delegate (object row) { return ((VWPaymentListItem)row).GetBeneficiaryAddress().ToDisplayText(", "); };
			// Captured by the account getter and reset at the start of each call, so a value from
			// the previous row is not reused.
			String strKonto = string.Empty;
			olvAccount.AspectGetter = delegate (object row)
			{
				strKonto = string.Empty;
				// A null account shows as an empty string; types other than 0 and 1 show the
				// stored account as it is.
				if (((VWPaymentListItem)row).BenAccount != null)
				{
					strKonto = ((VWPaymentListItem)row).BenAccount;
					// The formatted copy replaces the raw value only when DisplayFormatTN returns
					// true; otherwise the stored account is shown unchanged.
					if (((VWPaymentListItem)row).PaymentType == 0)
					{
						string strKontoMod = strKonto;
						if (ESRFunc.DisplayFormatTN(ref strKontoMod))
							strKonto = strKontoMod;
					}
					else if (((VWPaymentListItem)row).PaymentType == 1)
					{
						if (!((VWPaymentListItem)row).GetBankAddress().IsValid(false))  // only convert pk if no IBAN is given
						{
							// Same keep-on-failure pattern as type 0, using the PK layout.
							string strKontoMod = strKonto;
							if (ESRFunc.DisplayFormatPK(ref strKontoMod))
								strKonto = strKontoMod;
						}
						else
							strKonto = IBANFunc.DisplayFormat(strKonto);
					}
				}
				return strKonto;
			};
			// The debit account is shown as a formatted IBAN when it validates, in PK layout when
			// the row's Type (not PaymentType) is 1, and raw otherwise.
			olvDebitAccount.AspectGetter = delegate (object row)
			{
				if (IBANFunc.IsIBAN(((VWPaymentListItem)row).Number) == IBANType.Valid)
				{
					return IBANFunc.DisplayFormat(((VWPaymentListItem)row).Number);
				}
				else if (((VWPaymentListItem)row).Type == 1)
				{
					return ESRFunc.DisplayFormatPK(((VWPaymentListItem)row).Number);
				}
				else
				{
					return ((VWPaymentListItem)row).Number;
				}
			};
			// Runs per row: stores the item id in the list item's Tag and greys rows whose ids are
			// on the clipboard when Inspect reports the multiple flag as false, the same state in
			// which PasteClicked deletes the source items after pasting.
			listViewDataSet.RowFormatter = delegate (OLVListItem olvi)
			{
				olvi.Tag = ((VWPaymentListItem)olvi.RowObject).PaymentListItemId;
				bool multipleRows = false;
				Guid[] cutEntities = (Guid[])ClipboardCenter.Inspect("PaymentListItemEntities", ref multipleRows);
				if (cutEntities != null && cutEntities.Length > 0 && !multipleRows)
				{
					VWPaymentListItem tmpItem = (VWPaymentListItem)olvi.RowObject;
					foreach (Guid entityId in cutEntities)
					{
						if (tmpItem.PaymentListItemId.Value == entityId) olvi.ForeColor = Color.LightGray;
					}
				}
			};
			olvCurrency.AspectGetter = delegate (object row) { return ((VWPaymentListItem)row).Currency; };
			olvAmount.AspectGetter = delegate (object row) { return ((VWPaymentListItem)row).Amount; };
			olvColumnBookingtext.AspectGetter = delegate (object row) { return ((VWPaymentListItem)row).Bookingtext; };
			// use a custom AspectGetter here to be able to manipulate the displayed string
			olvColumnMessage.AspectGetter = delegate (object row)
			{
				var Message = ((VWPaymentListItem)row).Message;
				// replace linebreaks in the Payment Message with spaces
				if (Message == null) return string.Empty;
				return Message.Replace('\n', ' ');
			};
			// use a custom AspectGetter here to be able to handle NULL values
			olvColumnIsSalary.AspectGetter = delegate (object row)
			{
				// Bit 0 of Flag decides the salary column: Flag 3 gives true, Flag 2 gives false,
				// and a null Flag gives false.
				var itm = (VWPaymentListItem)row;
				if (itm.Flag.HasValue)
					return ((itm.Flag.Value & 1) != 0);
				return false;
			};

			// Draws the boolean as a mapped image instead of text.
			olvColumnIsSalary.Renderer = MappedImageRenderer.Boolean();

			// Applies the getters just installed before the data is bound.
			listViewDataSet.RefreshColumns();

			// bind the adapter to our grid view
			listViewDataSet.DataSource = paymentItems;

			// Reselection compares every row with every requested id. Guid.Empty, which several
			// callers pass, only matches a row whose id is empty.
			listViewDataSet.SelectedItems.Clear();
			// reselect the entered items
			if (selectedItems != null && selectedItems.Length > 0)
			{
				bool foundFirst = false;
				foreach (OLVListItem olvi in listViewDataSet.Items)
				{
					VWPaymentListItem acctDs = (VWPaymentListItem)olvi.RowObject;
					foreach (Guid previousSelection in selectedItems)
					{
						if (acctDs.PaymentListItemId == previousSelection)
						{
							olvi.Selected = true;
							if (!foundFirst)
							{
								// Only the first matched row receives focus; later matches are
								// just selected.
								olvi.Focused = foundFirst = true;
							}
						}
					}
				}
			}

			// Runs after binding so enables reflect the new item count and selection.
			this.HandleEnables(this.toolStrip1.Items);
		}

		/// <summary>
		/// With one row selected, opens the dialog for its payment type; with several, offers a
		/// bulk change of debit account, category, booking text, currency and amount for all of
		/// them.
		/// </summary>
		private void EditClicked()
		{
			if (listViewDataSet.SelectedItems.Count == 0)
			{
				MessageBox.Show(Strings.String125, Strings.String126, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (listViewDataSet.SelectedItems.Count > 1)
			{
				Guid[] multipleGuid = listViewDataSet.SelectedDSNs;
				if (multipleGuid.Length > 1)
				{
					// Signed payments only trigger a warning; the bulk dialog still opens
					// afterwards when the box returns OK.
					if (Payment.ArrayContainsAnySignedPayment(multipleGuid))
					{
						if (MessageBox.Show(Strings.String230, Strings.String126, MessageBoxButtons.OK, MessageBoxIcon.Warning) != DialogResult.OK)
							return;
					}
					DlgModifyMarkedPayments dlg = new DlgModifyMarkedPayments(true);
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						PaymentListItemCollection.UpdateItems(multipleGuid,
							dlg.EditDebit, dlg.AccountId,
							dlg.EditCategory, dlg.CategoryId,
							dlg.EditBookingtext, dlg.BookingText,
							dlg.EditCurrency, dlg.Currency,
							dlg.EditAmount, dlg.Amount);
						// Reselects all edited rows after the rebuild.
						PopulateListViewAndParentListView(multipleGuid);
					}
				}
				return;
			}

			VWPaymentListItem item = (VWPaymentListItem)((OLVListItem)listViewDataSet.SelectedItems[0]).RowObject;
			int paymentType = item.PaymentType.Value;
			System.Guid anEditId = item.PaymentListItemId.Value;

			if (anEditId != Guid.Empty)
			{
				// If address conversion returns false the edit stops before any dialog opens.
				if (!PaymentListItemAddressConversionManager.Convert(anEditId))
				{
					return;
				}

				{
					DialogResult resDlg = DialogResult.Cancel;
					// Types without a case here, for example 2, 3, 6 or 16, leave resDlg at
					// Cancel, so nothing is refreshed. Types 1, 5 and 11 pass the salary flag; 13
					// opens DlgBankCH without it.
					switch (paymentType)
					{
						case 0:
							resDlg = new DlgESR(anEditId, item.PaymentListId.GetSafeGuid()).ShowDialog();
							break;
						case 1:
							resDlg = new DlgES(anEditId, item.PaymentListId.GetSafeGuid()) { FixedSalary = fixedSalary }.ShowDialog();
							break;
						case 5:
						case 11:
							resDlg = new DlgBankCH(anEditId, item.PaymentListId.GetSafeGuid()) { FixedSalary = fixedSalary }.ShowDialog();
							break;
						case 4:
						case 7:
						case 8:
						case 9:
						case 10:
						case 17:
							resDlg = new DlgBankAusland(anEditId, item.PaymentListId.GetSafeGuid()).ShowDialog();
							break;

						case 12:
							resDlg = new DlgWIR(anEditId, item.PaymentListId.GetSafeGuid()).ShowDialog();
							break;

						case 13:
							resDlg = new DlgBankCH(anEditId, item.PaymentListId.GetSafeGuid()).ShowDialog();
							break;
						case 18:
						case 19:
						case 20:
							// QR items are reloaded to read their stored QR code; a missing item
							// or a blank code leaves resDlg at Cancel. SaveInPaymentList receives
							// the item's list id before the dialog is shown.
							var paymentListItem = PaymentListItem.GetItemFromId(anEditId);
							if (paymentListItem == null || string.IsNullOrWhiteSpace(paymentListItem.QRCode))
								break;
							var qrString = SwissQRCode.Parse(paymentListItem.QRCode);
							var paymentListId = paymentListItem.PaymentListId.Value;
							var curItemId = paymentListItem.PaymentListItemId.Value;
							using (DlgSwissQRCodeCreate dlg = new DlgSwissQRCodeCreate(qrString, paymentListId, curItemId,
								paymentListItem.Bookingtext?.Trim(), QRDialogTypes.PARSE_EXISTING))
							{
								dlg.SaveInPaymentList(paymentListItem.PaymentListId.Value);
								resDlg = dlg.ShowDialog();
							}
							break;
					}
					// Only an OK result rebuilds and reselects the edited item.
					if (resDlg == DialogResult.OK)
						PopulateListViewAndParentListView(anEditId);
				}
			}
		}

		private void DeleteClicked()
		{
			if (listViewDataSet.SelectedItems.Count == 0)
			{
				MessageBox.Show(Strings.String123, Strings.String124, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (CommonDeleteRows())
			{
				PopulateListViewAndParentListView(Guid.Empty);
			}
		}

		/// <summary>
		/// Deletes the selected items one by one after a Yes/No confirmation, stopping at the first
		/// item DeletwelleTroListItem reports as failed. It returns true whenever the user
		/// confirmed, even after such a stop, so the caller rebuilds the view after any confirmed
		/// attempt.
		/// </summary>
		private bool CommonDeleteRows()
		{
			if (listViewDataSet.SelectedItems.Count > 0)
			{
				if (MessageBox.Show(Strings.String11, Strings.String10,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
					DialogResult.Yes)
				{
					foreach (OLVListItem selectedItem in listViewDataSet.SelectedItems)
					{
						VWPaymentListItem tmpRow = (VWPaymentListItem)selectedItem.RowObject;
						if (!PaymentListItem.DeletwelleTroListItem(tmpRow.PaymentListItemId.Value))
						{
							MessageBox.Show(Strings.String122, Strings.String124);
							break;
						}
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Dispatches the Tag strings of menu and toolbar items and commands sent from outside;
		/// unknown strings are ignored. Each new-entry command opens its dialog with Guid.Empty as
		/// item id and the current list id, and on OK rebuilds with the new item from AffectedDSN
		/// selected and puts focus back on the list.
		/// </summary>
		public void HandleCommand(string command)
		{
			if (paymentListId == Guid.Empty)
			{
				return;
			}
			switch (command)
			{
				case "EDIT":
					EditClicked();
					break;
				case "DELETE":
					DeleteClicked();
					break;
				case "COPY":
					CutOrCopy(true);
					break;
				case "CUT":
					CutOrCopy(false);
					break;
				case "PASTE":
					PasteClicked();
					break;
				case "PREPARE":
					PrepareClicked();
					break;
				case "ESR":
					{
						DlgESR dlgESR = new DlgESR(Guid.Empty, paymentListId);
						if (dlgESR.ShowDialog() == DialogResult.OK)
						{
							PopulateListViewAndParentListView(dlgESR.AffectedDSN);
							this.listViewDataSet.Select();
						}
					}
					break;
				case "ES":
					{
						DlgES dlgES = new DlgES(Guid.Empty, paymentListId);
						dlgES.FixedSalary = this.fixedSalary;
						if (dlgES.ShowDialog() == DialogResult.OK)
						{
							PopulateListViewAndParentListView(dlgES.AffectedDSN);
							this.listViewDataSet.Select();
						}
					}
					break;
				case "QRR":
					AddQRBill(paymentListId);
					break;
				case "BC":
					{
						DlgBankCH dlgBC = new DlgBankCH(Guid.Empty, paymentListId);
						dlgBC.FixedSalary = this.fixedSalary;
						if (dlgBC.ShowDialog() == DialogResult.OK)
						{
							PopulateListViewAndParentListView(dlgBC.AffectedDSN);
							this.listViewDataSet.Select();
						}
					}
					break;
				case "FW":
					{
						DlgBankAusland dlgFW = new DlgBankAusland(Guid.Empty, paymentListId);
						if (dlgFW.ShowDialog() == DialogResult.OK)
						{
							PopulateListViewAndParentListView(dlgFW.AffectedDSN);
							this.listViewDataSet.Select();
						}
					}
					break;

				case "WIRESR":
					{
						DlgWIR dlgWIR = new DlgWIR(Guid.Empty, paymentListId);
						if (dlgWIR.ShowDialog() == DialogResult.OK)
						{
							PopulateListViewAndParentListView(dlgWIR.AffectedDSN);
							this.listViewDataSet.Select();
						}
					}
					break;
				case "WIRDIR":
					{
						// This constructor takes initial values (empty texts, amount 0, a fixed
						// currency string and no item id), so the list id is assigned through the
						// property instead.
						DlgBankCH dlgBC = new DlgBankCH(string.Empty, string.Empty, 0d, "CHW", false, Guid.Empty);
						dlgBC.PaymentListId = paymentListId;
						if (dlgBC.ShowDialog() == DialogResult.OK)
						{
							PopulateListViewAndParentListView(dlgBC.AffectedDSN);
							this.listViewDataSet.Select();
						}
					}
					break;
				// View changes and sorting act only on the display and need no repopulation.
				case "VIEW_SMALL":
					this.listViewDataSet.View = View.SmallIcon;
					break;
				case "VIEW_LARGE":
					this.listViewDataSet.View = View.LargeIcon;
					break;
				case "VIEW_LIST":
					this.listViewDataSet.View = View.List;
					break;
				case "VIEW_DETAILS":
					this.listViewDataSet.View = View.Details;
					break;
				case "VIEW_REFRESH":
					this.RefreshList();
					break;
				// Each print command maps to one PrinterOutput value.
				case "PREVIEW":
					this.Print(PrinterOutput.Preview);
					break;
				case "PRINTER":
					this.Print(PrinterOutput.Printer);
					break;
				case "PDF":
					this.Print(PrinterOutput.File);
					break;
				case "HTML":
					this.Print(PrinterOutput.Html);
					break;
				case "LLDESIGNEROPTION":
					this.Design();
					break;
				case "SORT_ACCOUNT":
					this.listViewDataSet.Sort(this.olvAccount);
					break;
				case "SORT_BENEFICIARY":
					this.listViewDataSet.Sort(this.olvBeneficiary);
					break;
				case "SORT_AMOUNT":
					this.listViewDataSet.Sort(this.olvAmount);
					break;
				case "SORT_CURRENCY":
					this.listViewDataSet.Sort(this.olvCurrency);
					break;
				case "SORT_DEBITACCOUNT":
					this.listViewDataSet.Sort(this.olvDebitAccount);
					break;
			}
		}

		/// <summary>
		/// Opens the QR dialog in create mode with empty defaults and CHF, directs its save to the
		/// given list, and on OK rebuilds with the dialog's new item id selected.
		/// </summary>
		private void AddQRBill(Guid paymentListId)
		{
			using (DlgSwissQRCodeCreate dlg = new DlgSwissQRCodeCreate(string.Empty, string.Empty, Guid.Empty, false, string.Empty, 0d, "CHF", true,
				QRDialogTypes.CREATE_NEW))
			{
				dlg.SaveInPaymentList(paymentListId);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					PopulateListViewAndParentListView(dlg.PaymentListItemId);
					this.listViewDataSet.Select();
				}
			}
		}

		/// <summary>
		/// Recomputes Enabled for each item whose Tag names a command; called for the toolbar after
		/// repopulation and selection changes, and for the context menu as it opens. Only top-level
		/// items of exactly these four types are touched, so separators, subclasses and sub-items
		/// keep their state, and tags without a case stay unchanged.
		/// </summary>
		public void HandleEnables(ToolStripItemCollection items)
		{
			bool b;
			foreach (ToolStripItem retTool in items)
			{
				if (retTool.GetType() == typeof(ToolStripMenuItem) || retTool.GetType() == typeof(ToolStripDropDownButton) ||
					retTool.GetType() == typeof(ToolStripButton) || retTool.GetType() == typeof(ToolStripSplitButton))
				{
					if (retTool.Tag != null)
					{
						string retValue = retTool.Tag.ToString();
						switch (retValue)
						{
							case "NEW":
								retTool.Enabled = this.paymentListId != Guid.Empty;
								break;
							case "EDIT":
								retTool.Enabled = this.listViewDataSet.SelectedItems.Count > 0;
								break;
							case "DELETE":
								retTool.Enabled = this.listViewDataSet.SelectedItems.Count > 0;
								break;
							case "PREPARE":
								// PREPARE needs the execute permission and at least one row, not a
								// selection, because PrepareClicked falls back to all rows.
								b = MandatorUserPermission.PermissionGranted(ComponentPermission.ExecutwelleTroList, null);
								retTool.Enabled = b && (this.listViewDataSet.Items.Count > 0);
								break;
							case "COPY":
								retTool.Enabled = this.listViewDataSet.SelectedItems.Count > 0;
								break;
							case "CUT":
								retTool.Enabled = this.listViewDataSet.SelectedItems.Count > 0;
								break;
							case "PASTE":
								// PASTE depends on clipboard content of the
								// PaymentListItemEntities kind, not on the selection.
								retTool.Enabled = (this.paymentListId != Guid.Empty) && ClipboardCenter.DataAvailable("PaymentListItemEntities");
								break;
							case "PREVIEW":
							case "PRINTER":
							case "HTML":
							case "PDF":
								retTool.Enabled = (this.paymentListId != Guid.Empty) && (this.listViewDataSet.Items.Count > 0);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Both variants first run address conversion on the selected items and stop if it fails.
		/// Copy rebuilds with the same rows reselected; cut rebuilds without a selection, and
		/// RowFormatter can then grey the clipboard rows.
		/// </summary>
		private void CutOrCopy(bool copyItems)
		{
			if (this.listViewDataSet.SelectedItems.Count == 0)
			{
				return;
			}
			System.Guid[] cutIds = this.listViewDataSet.SelectedDSNs;
			if (!PaymentListItemAddressConversionManager.Convert(cutIds))
			{
				return;
			}
			if (copyItems)
			{
				ClipboardCenter.Copy(cutIds, "PaymentListItemEntities");
			}
			else
			{
				ClipboardCenter.Cut(cutIds, "PaymentListItemEntities");
			}
			// Updates PASTE at once; the rebuild below calls HandleEnables again.
			this.HandleEnables(this.toolStrip1.Items);
			if (copyItems == true)
			{
				PopulateListViewAndParentListView(cutIds);
			}
			else
			{
				PopulateListViewAndParentListView(Guid.Empty);
			}
		}

		/// <summary>
		/// Pastes the clipboard ids into the current list. When Paste reports the multiple flag as
		/// false, the source items are deleted, which turns the paste into a move. The rebuild has
		/// no selection and notifies through FirwelleTroListChanged instead of
		/// PaymentListItemPopulated.
		/// </summary>
		private void PasteClicked()
		{
			if (ClipboardCenter.DataAvailable("PaymentListItemEntities"))
			{
				bool multiple = true;
				System.Guid[] pasteIds = (System.Guid[])ClipboardCenter.Paste("PaymentListItemEntities", ref multiple);
				if (pasteIds != null)
					PaymentListItem.Paste(pasteIds, this.paymentListId);
				if (!multiple)
				{
					PaymentListItem.Delete(pasteIds);
				}
				PopulateListView(Guid.Empty);
				EventCenter.FirwelleTroListChanged(this.paymentListId);
				this.HandleEnables(this.toolStrip1.Items);
			}
		}

		/// <summary>
		/// Permission changes elsewhere re-run the toolbar permission check.
		/// </summary>
		private void EventCenter_PermissionsModified()
		{
			SetToolbarPermissions();
		}

		/// <summary>
		/// Lazy first load: the list is read once, the first time the view becomes visible outside
		/// the designer; later loads come from RefreshItems or RefreshList.
		/// </summary>
		private void listViewDataSet_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Utilities.DesignMode() || !listViewDataSet.Visible || listInitialized)
			{
				return;
			}
			PopulateListView(System.Guid.Empty);
			listInitialized = true;
		}

		private void listViewDataSet_DoubleClick(object sender, System.EventArgs e)
		{
			EditClicked();
		}

		private void listViewDataSet_SelectionChanged(object sender, EventArgs e)
		{
			HandleEnables(toolStrip1.Items);
		}

		/// <summary>
		/// Handles the NEW drop-downs and the context menu, repeating the empty-list guard of
		/// HandleCommand. A click on a parent item tagged NEW also reaches HandleCommand but
		/// matches no case.
		/// </summary>
		private void OnDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (this.paymentListId == Guid.Empty)
			{
				return;
			}

			if (e.ClickedItem.Tag != null)
			{
				HandleCommand(e.ClickedItem.Tag.ToString());
			}
		}

		/// <summary>
		/// For toolbar and print drop-down clicks other than the TPRINT button itself,
		/// HandlePrintTool gets the clicked tag first, then the command is queued. Queuing lets the
		/// tool strip finish its click handling before any dialog the command opens.
		/// </summary>
		private void OnItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag != null)
			{
				if (e.ClickedItem != TPRINT)
				{		// TPRINT is handled explicitely
					LLFunctions.HandlePrintTool(e.ClickedItem.Tag.ToString(), "IxsaTro",
						"PaymentListDetailPrintTool", TPRINT, TPRINTER, TPREVIEW, TPRINTPDF, TPRINTHTML);
					// use BeginInvoke() instead of direct command method
					BeginInvoke(new HandleCommandDelegate(HandleCommand), e.ClickedItem.Tag.ToString());
				}
			}
		}

		/// <summary>
		/// Enables are recomputed from the menu's own items each time it opens, since the other
		/// HandleEnables calls cover only the toolbar.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			ContextMenuStrip ctMenu = (ContextMenuStrip)sender;
			HandleEnables(ctMenu.Items);
		}

		/// <summary>
		/// Chooses the rows to execute: all rows when nothing is selected or the user picks all in
		/// DlgAllOrOne, otherwise the selection. That dialog appears only when exactly one row is
		/// selected in a list of more than one; several selected rows, or one row in a one-row
		/// list, are used directly. Address conversion must succeed for the chosen ids before the
		/// rows go into a new collection for DlgExecutwelleTroList.
		/// </summary>
		private void PrepareClicked()
		{
			if (!MandatorUserPermission.PermissionGranted(ComponentPermission.ExecutwelleTroList, Strings.String50))
			{
				return;
			}
			if (this.listViewDataSet.Items.Count == 0)
			{
				MessageBox.Show(Strings.String207, Strings.String208, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			var items = new VWPaymentListItemCollection(KindOfDB.PmUserData);
			bool prepareAll = false;
			if (this.listViewDataSet.SelectedItems.Count == 0)
			{
				prepareAll = true;
			}
			else if (this.listViewDataSet.SelectedItems.Count == 1 && this.listViewDataSet.Items.Count > 1)
			{
				DlgAllOrOne dlg = new DlgAllOrOne(DlgAllOrOne.DlgAllOrOneType.Prepare);
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				if (dlg.AllSelected)
				{
					prepareAll = true;
				}
			}

			if (prepareAll)
			{
				if (!PaymentListItemAddressConversionManager.Convert(
					GetIds(this.listViewDataSet.Items).ToArray()))
				{
					return;
				}
				foreach (OLVListItem selItem in this.listViewDataSet.Items)
				{
					VWPaymentListItem item;
					item = (VWPaymentListItem)selItem.RowObject;
					items.AttachEntity(item);
				}
			}
			else
			{
				if (!PaymentListItemAddressConversionManager.Convert(
					GetIds(this.listViewDataSet.SelectedItems).ToArray()))
				{
					return;
				}
				foreach (OLVListItem selItem in this.listViewDataSet.SelectedItems)
				{
					VWPaymentListItem item;
					item = (VWPaymentListItem)selItem.RowObject;
					items.AttachEntity(item);
				}
			}

			DlgExecutwelleTroList dlgExecute = new DlgExecutwelleTroList(this.paymentListId, items);
			dlgExecute.ShowDialog();
		}

		/// <summary>
		/// Two overloads exist because the selected and the full item collections share no typed
		/// base; both return ids in collection order and an empty list for null or empty input.
		/// </summary>
		private List<Guid> GetIds(ListView.SelectedListViewItemCollection collection)
		{
			List<Guid> retVal = new List<Guid>();
			if (collection != null && collection.Count > 0)
			{
				foreach (OLVListItem selItem in collection)
				{
					VWPaymentListItem item;
					item = (VWPaymentListItem)selItem.RowObject;
					retVal.Add(item.PaymentListItemId.Value);
				}
			}
			return retVal;
		}

		private List<Guid> GetIds(ListView.ListViewItemCollection collection)
		{
			List<Guid> retVal = new List<Guid>();
			if (collection != null && collection.Count > 0)
			{
				foreach (OLVListItem selItem in collection)
				{
					VWPaymentListItem item;
					item = (VWPaymentListItem)selItem.RowObject;
					retVal.Add(item.PaymentListItemId.Value);
				}
			}
			return retVal;
		}

		private void TPRINT_DropDownOpening(object sender, EventArgs e)
		{
			Utilities.SetMenuIcon((ToolStripDropDownItem)sender);
		}

		/// <summary>
		/// A missing or empty tag defaults to PRINTER and is stored, so the button prints until
		/// another tag is set.
		/// </summary>
		private void TPRINT_ButtonClick(object sender, EventArgs e)
		{
			if (TPRINT.Tag == null || TPRINT.Tag.ToString() == string.Empty)
				TPRINT.Tag = "PRINTER";
			HandleCommand(TPRINT.Tag.ToString());
		}

		private void toolStripSplitButton1_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag != null)
			{
				HandleCommand(e.ClickedItem.Tag.ToString());
			}
		}

		// --------------------------------------------------------

		protected void Print(PrinterOutput output)
		{
			// Reads the list record again and hands the list view, a new empty VWPaymentListItem,
			// the report component and the small image list to LLPaymentListDetails, which
			// produces the requested output.
			PaymentList paymentList = PaymentList.GetPaymentList(paymentListId);
			LLPaymentListDetails printDetails = new LLPaymentListDetails(listViewDataSet, new VWPaymentListItem(), listLabel1, paymentList, this.imageList1);
			printDetails.Print(output);
		}
		
		/// <summary>
		/// Uses the same LLPaymentListDetails setup as Print but passes it to the template designer
		/// dialog; both objects are disposed when the dialog closes.
		/// </summary>
		public void Design()
		{
			using (DlgDesignTemplate dlgPrint = new DlgDesignTemplate())
			{
				PaymentList paymentList = PaymentList.GetPaymentList(paymentListId);
				using (LLPaymentListDetails printDetails = new LLPaymentListDetails(listViewDataSet, new VWPaymentListItem(), listLabel1, paymentList, this.imageList1))
				{
					dlgPrint.SetTemplateClass(printDetails);
					dlgPrint.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Only the toolbar PREPARE button is set here; HandleEnables additionally requires rows
		/// for it.
		/// </summary>
		private void SetToolbarPermissions()
		{
			if (Utilities.DesignMode())
			{
				return;
			}
                        
			bool allow = MandatorUserPermission.PermissionGranted(ComponentPermission.ExecutwelleTroList, null);

			this.tsbPREPARE.Enabled = allow;
		}

		/// <summary>
		/// Permissions are applied on load and skipped in the designer.
		/// </summary>
		private void PaymentListItemPanel_Load(object sender, EventArgs e)
		{
			if (Utilities.DesignMode())
			{
				return;
			}
			SetToolbarPermissions();
		}

		/// <summary>
		/// Queues DELETE like a toolbar click, so the confirmation dialog opens after the key event
		/// has returned.
		/// </summary>
		private void listViewDataSet_DeletePressed(object sender, KeyEventArgs e)
		{
			// use BeginInvoke() instead of direct command method
			BeginInvoke(new HandleCommandDelegate(HandleCommand), "DELETE");
		}

		/// <summary>
		/// Removing the static subscription keeps the event from holding a reference to this panel
		/// after disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				EventCenter.PermissionsModified -= new EventCenter.PermissionsModifiedHandler(EventCenter_PermissionsModified);
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentListItemPanel));
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.eSROrangeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.eSRotToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.zahlungInlandToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.zahlungAuslandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.eSROrangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eSRotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zahlungInlandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zahToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TNEW_WIRESR = new System.Windows.Forms.ToolStripMenuItem();
			this.TNEW_WIRDIR = new System.Windows.Forms.ToolStripMenuItem();
			this.TNEW_QRR = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.TPRINT = new System.Windows.Forms.ToolStripSplitButton();
			this.TPRINTER = new System.Windows.Forms.ToolStripMenuItem();
			this.TPREVIEW = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.TPRINTPDF = new System.Windows.Forms.ToolStripMenuItem();
			this.TPRINTHTML = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.dToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbPREPARE = new System.Windows.Forms.ToolStripButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
			this.olvBeneficiary = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvAccount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvDebitAccount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvCurrency = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvAmount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnBookingtext = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnMessage = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnIsSalary = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
			this.listLabel1 = new combit.Reporting.ListLabel(this.components);
			this.qrToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripSeparator3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripSeparator4,
            this.toolStripMenuItem7});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnDropDownItemClicked);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eSROrangeToolStripMenuItem1,
            this.eSRotToolStripMenuItem1,
            this.zahlungInlandToolStripMenuItem1,
            this.zahlungAuslandToolStripMenuItem,
			this.qrToolStripMenuItem1});
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Tag = "NEW";
			this.toolStripMenuItem1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnDropDownItemClicked);
			// 
			// eSROrangeToolStripMenuItem1
			// 
			resources.ApplyResources(this.eSROrangeToolStripMenuItem1, "eSROrangeToolStripMenuItem1");
			this.eSROrangeToolStripMenuItem1.Name = "eSROrangeToolStripMenuItem1";
			this.eSROrangeToolStripMenuItem1.Tag = "ESR";
			// 
			// eSRotToolStripMenuItem1
			// 
			resources.ApplyResources(this.eSRotToolStripMenuItem1, "eSRotToolStripMenuItem1");
			this.eSRotToolStripMenuItem1.Name = "eSRotToolStripMenuItem1";
			this.eSRotToolStripMenuItem1.Tag = "ES";
			// 
			// zahlungInlandToolStripMenuItem1
			// 
			resources.ApplyResources(this.zahlungInlandToolStripMenuItem1, "zahlungInlandToolStripMenuItem1");
			this.zahlungInlandToolStripMenuItem1.Name = "zahlungInlandToolStripMenuItem1";
			this.zahlungInlandToolStripMenuItem1.Tag = "BC";
			// 
			// zahlungAuslandToolStripMenuItem
			// 
			resources.ApplyResources(this.zahlungAuslandToolStripMenuItem, "zahlungAuslandToolStripMenuItem");
			this.zahlungAuslandToolStripMenuItem.Name = "zahlungAuslandToolStripMenuItem";
			this.zahlungAuslandToolStripMenuItem.Tag = "FW";
			// 
			// toolStripMenuItem2
			// 
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Tag = "EDIT";
			// 
			// toolStripMenuItem3
			// 
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Tag = "DELETE";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// toolStripMenuItem4
			// 
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Tag = "CUT";
			// 
			// toolStripMenuItem5
			// 
			resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Tag = "COPY";
			// 
			// toolStripMenuItem6
			// 
			resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Tag = "PASTE";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// toolStripMenuItem7
			// 
			resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Tag = "PREPARE";
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripButton1,
            this.toolStripButton2,
            this.TPRINT,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripButton5,
            this.toolStripSeparator2,
            this.tsbPREPARE});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClicked);
			// 
			// toolStripDropDownButton1
			// 
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eSROrangeToolStripMenuItem,
            this.eSRotToolStripMenuItem,
            this.zahlungInlandToolStripMenuItem,
            this.zahToolStripMenuItem,
            this.TNEW_WIRESR,
            this.TNEW_WIRDIR,
			this.TNEW_QRR});
			resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Tag = "NEW";
			this.toolStripDropDownButton1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnDropDownItemClicked);
			// 
			// eSROrangeToolStripMenuItem
			// 
			resources.ApplyResources(this.eSROrangeToolStripMenuItem, "eSROrangeToolStripMenuItem");
			this.eSROrangeToolStripMenuItem.Name = "eSROrangeToolStripMenuItem";
			this.eSROrangeToolStripMenuItem.Tag = "ESR";
			// 
			// eSRotToolStripMenuItem
			// 
			resources.ApplyResources(this.eSRotToolStripMenuItem, "eSRotToolStripMenuItem");
			this.eSRotToolStripMenuItem.Name = "eSRotToolStripMenuItem";
			this.eSRotToolStripMenuItem.Tag = "ES";
			// 
			// zahlungInlandToolStripMenuItem
			// 
			resources.ApplyResources(this.zahlungInlandToolStripMenuItem, "zahlungInlandToolStripMenuItem");
			this.zahlungInlandToolStripMenuItem.Name = "zahlungInlandToolStripMenuItem";
			this.zahlungInlandToolStripMenuItem.Tag = "BC";
			// 
			// zahToolStripMenuItem
			// 
			resources.ApplyResources(this.zahToolStripMenuItem, "zahToolStripMenuItem");
			this.zahToolStripMenuItem.Name = "zahToolStripMenuItem";
			this.zahToolStripMenuItem.Tag = "FW";
			// 
			// TNEW_WIRESR
			// 
			resources.ApplyResources(this.TNEW_WIRESR, "TNEW_WIRESR");
			this.TNEW_WIRESR.Name = "TNEW_WIRESR";
			this.TNEW_WIRESR.Tag = "WIRESR";
			// 
			// TNEW_WIRDIR
			// 
			resources.ApplyResources(this.TNEW_WIRDIR, "TNEW_WIRDIR");
			this.TNEW_WIRDIR.Name = "TNEW_WIRDIR";
			this.TNEW_WIRDIR.Tag = "WIRDIR";
			// 
			// TNEW_QRR
			// 
			resources.ApplyResources(this.TNEW_QRR, "TNEW_QRR");
			this.TNEW_QRR.Name = "TNEW_QRR";
			this.TNEW_QRR.Tag = "QRR";
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Tag = "EDIT";
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Tag = "DELETE";
			// 
			// TPRINT
			// 
			this.TPRINT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TPRINT.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TPRINTER,
            this.TPREVIEW,
            this.toolStripSeparator5,
            this.TPRINTPDF,
            this.TPRINTHTML,
            this.toolStripSeparator6,
            this.dToolStripMenuItem});
			resources.ApplyResources(this.TPRINT, "TPRINT");
			this.TPRINT.Name = "TPRINT";
			this.TPRINT.ButtonClick += new System.EventHandler(this.TPRINT_ButtonClick);
			this.TPRINT.DropDownOpening += new System.EventHandler(this.TPRINT_DropDownOpening);
			this.TPRINT.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnItemClicked);
			// 
			// TPRINTER
			// 
			resources.ApplyResources(this.TPRINTER, "TPRINTER");
			this.TPRINTER.Name = "TPRINTER";
			this.TPRINTER.Tag = "PRINTER";
			// 
			// TPREVIEW
			// 
			resources.ApplyResources(this.TPREVIEW, "TPREVIEW");
			this.TPREVIEW.Name = "TPREVIEW";
			this.TPREVIEW.Tag = "PREVIEW";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// TPRINTPDF
			// 
			this.TPRINTPDF.Name = "TPRINTPDF";
			resources.ApplyResources(this.TPRINTPDF, "TPRINTPDF");
			this.TPRINTPDF.Tag = "PDF";
			// 
			// TPRINTHTML
			// 
			this.TPRINTHTML.Name = "TPRINTHTML";
			resources.ApplyResources(this.TPRINTHTML, "TPRINTHTML");
			this.TPRINTHTML.Tag = "HTML";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			this.toolStripSeparator6.Tag = "LLDESIGNEROPTION";
			// 
			// dToolStripMenuItem
			// 
			this.dToolStripMenuItem.Name = "dToolStripMenuItem";
			resources.ApplyResources(this.dToolStripMenuItem, "dToolStripMenuItem");
			this.dToolStripMenuItem.Tag = "LLDESIGNEROPTION";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Tag = "CUT";
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Tag = "COPY";
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Tag = "PASTE";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// tsbPREPARE
			// 
			resources.ApplyResources(this.tsbPREPARE, "tsbPREPARE");
			this.tsbPREPARE.Name = "tsbPREPARE";
			this.tsbPREPARE.Tag = "PREPARE";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.toolStrip1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.listViewDataSet);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// listViewDataSet
			// 
			this.listViewDataSet.AllowColumnReorder = true;
			this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
			this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvBeneficiary,
            this.olvAccount,
            this.olvDebitAccount,
            this.olvCurrency,
            this.olvAmount,
            this.olvColumnDescription,
            this.olvColumnBookingtext,
            this.olvColumnMessage,
            this.olvColumnIsSalary});
			this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
			this.listViewDataSet.DataSource = null;
			resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
			this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listViewDataSet.FullRowSelect = true;
			this.listViewDataSet.HideSelection = false;
			this.listViewDataSet.LargeImageList = this.imageList2;
			this.listViewDataSet.Name = "listViewDataSet";
			this.listViewDataSet.OwnerDraw = true;
			this.listViewDataSet.ShowGroups = false;
			this.listViewDataSet.ShowImagesOnSubItems = true;
			this.listViewDataSet.ShowItemToolTips = true;
			this.listViewDataSet.SmallImageList = this.imageList1;
			this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
			this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewDataSet.Tag = "PaymentListItemView";
			this.listViewDataSet.UseCompatibleStateImageBehavior = false;
			this.listViewDataSet.View = System.Windows.Forms.View.Details;
			this.listViewDataSet.SelectionChanged += new System.EventHandler(this.listViewDataSet_SelectionChanged);
			this.listViewDataSet.DeletePressed += new ZalroRix.Shared.GUI.Controls.ObjectListView.DeletePressedHandler(this.listViewDataSet_DeletePressed);
			this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
			this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
			// 
			// olvBeneficiary
			// 
			this.olvBeneficiary.AspectName = "Beneficiary";
			this.olvBeneficiary.Tag = "Ben";
			resources.ApplyResources(this.olvBeneficiary, "olvBeneficiary");
			// 
			// olvAccount
			// 
			this.olvAccount.AspectName = "Account";
			this.olvAccount.Tag = "Acc";
			resources.ApplyResources(this.olvAccount, "olvAccount");
			// 
			// olvDebitAccount
			// 
			this.olvDebitAccount.AspectName = "DebitAccount";
			this.olvDebitAccount.Tag = "DebAcc";
			resources.ApplyResources(this.olvDebitAccount, "olvDebitAccount");
			// 
			// olvCurrency
			// 
			this.olvCurrency.AspectName = "Currency";
			this.olvCurrency.Tag = "Curr";
			resources.ApplyResources(this.olvCurrency, "olvCurrency");
			// 
			// olvAmount
			// 
			this.olvAmount.AspectName = "Amount";
			this.olvAmount.AspectToStringFormat = "{0:#,##0.00}";
			this.olvAmount.Tag = "Amount";
			resources.ApplyResources(this.olvAmount, "olvAmount");
			// 
			// olvColumnDescription
			// 
			this.olvColumnDescription.AspectName = "Description";
			this.olvColumnDescription.Tag = "DESCRIPTION";
			resources.ApplyResources(this.olvColumnDescription, "olvColumnDescription");
			// 
			// olvColumnBookingtext
			// 
			this.olvColumnBookingtext.AspectName = "PABookingText";
			this.olvColumnBookingtext.Tag = "BOOKTXT";
			resources.ApplyResources(this.olvColumnBookingtext, "olvColumnBookingtext");
			// 
			// olvColumnMessage
			// 
			this.olvColumnMessage.AspectName = "Message";
			this.olvColumnMessage.Tag = "MESSAGE";
			resources.ApplyResources(this.olvColumnMessage, "olvColumnMessage");
			// 
			// olvColumnIsSalary
			// 
			this.olvColumnIsSalary.AspectName = "IsSalary";
			this.olvColumnIsSalary.IsEditable = false;
			this.olvColumnIsSalary.IsVisible = false;
			this.olvColumnIsSalary.Tag = "ISSALARY";
			resources.ApplyResources(this.olvColumnIsSalary, "olvColumnIsSalary");
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "idi_orange_32x32.png");
			this.imageList2.Images.SetKeyName(1, "idi_red_32x32.png");
			this.imageList2.Images.SetKeyName(2, "idi_ipi.ico");
			this.imageList2.Images.SetKeyName(3, "utrag2.ico");
			this.imageList2.Images.SetKeyName(4, "earth_32x32.png");
			this.imageList2.Images.SetKeyName(5, "schweiz_32x32.png");
			this.imageList2.Images.SetKeyName(6, "PGI_32x32.png");
			this.imageList2.Images.SetKeyName(7, "GIP_32x32.png");
			this.imageList2.Images.SetKeyName(8, "BGI_32x32.png");
			this.imageList2.Images.SetKeyName(9, "PCA_32x32.png");
			this.imageList2.Images.SetKeyName(10, "ZA32.png");
			this.imageList2.Images.SetKeyName(11, "wir32.ico");
			this.imageList2.Images.SetKeyName(12, "wird32.ico");
			this.imageList2.Images.SetKeyName(13, "Icon_QR_Code_32x32.png");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "idi_orange.png");
			this.imageList1.Images.SetKeyName(1, "idi_red.png");
			this.imageList1.Images.SetKeyName(2, "idi_ipi.ico");
			this.imageList1.Images.SetKeyName(3, "idi_utrag.ico");
			this.imageList1.Images.SetKeyName(4, "earth.png");
			this.imageList1.Images.SetKeyName(5, "schweiz.png");
			this.imageList1.Images.SetKeyName(6, "post16.png");
			this.imageList1.Images.SetKeyName(7, "GIP.png");
			this.imageList1.Images.SetKeyName(8, "BGI.png");
			this.imageList1.Images.SetKeyName(9, "PCA.png");
			this.imageList1.Images.SetKeyName(10, "ZA.png");
			this.imageList1.Images.SetKeyName(11, "wir.png");
			this.imageList1.Images.SetKeyName(12, "wird.png");
			this.imageList1.Images.SetKeyName(13, "Icon_QR_Code_16x16.png");
			// 
			// panelTitle1
			// 
			this.panelTitle1.Caption = "";
			resources.ApplyResources(this.panelTitle1, "panelTitle1");
			this.panelTitle1.DrawBorder = true;
			this.panelTitle1.LeftMargin = 8;
			this.panelTitle1.MainTitle = false;
			this.panelTitle1.Name = "panelTitle1";
			this.panelTitle1.TabStop = false;
			// 
			// listLabel1
			// 
			this.listLabel1.AutoPrinterSettingsStream = null;
			this.listLabel1.AutoProjectStream = null;
			this.listLabel1.DataBindingMode = combit.Reporting.DataBindingMode.UseListLabelObjects;
			this.listLabel1.DrilldownAvailable = true;
			this.listLabel1.EMFResolution = 100;
			this.listLabel1.FileRepository = null;
			this.listLabel1.GenericMaximumRecordCount = -1;
			this.listLabel1.LicensingInfo = "<LISTLABEL_LICENSING_INFO>";
			this.listLabel1.LockNextChar = '\u2060';
			this.listLabel1.MaxRTFVersion = ((ushort)(65280));
			this.listLabel1.PhantomSpace = '\u200b';
			this.listLabel1.PreviewControl = null;
			this.listLabel1.Printerless = false;
			this.listLabel1.Unit = combit.Reporting.LlUnits.Millimeter_1_100;
			this.listLabel1.UseHardwareCopiesForLabels = false;
			this.listLabel1.UseTableSchemaForDesignMode = false;
			// 
			// qrToolStripMenuItem1
			// 
			resources.ApplyResources(this.qrToolStripMenuItem1, "qrToolStripMenuItem1");
			this.qrToolStripMenuItem1.Name = "qrToolStripMenuItem1";
			this.qrToolStripMenuItem1.Tag = "QRR";
			// 
			// PaymentListItemPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelTitle1);
			this.Name = "PaymentListItemPanel";
			this.Tag = "PaymentListItemView";
			this.Load += new System.EventHandler(this.PaymentListItemPanel_Load);
			this.contextMenuStrip1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
