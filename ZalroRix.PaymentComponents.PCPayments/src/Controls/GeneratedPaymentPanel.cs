/*
 * Lists the payments generated by one standing order, loads them on a background thread, and opens
 * a selected payment in the edit dialog for its type. Refreshes come from RefreshHistory, from the
 * list's first becoming visible, from its PopulateListView event, and from global pending-payment
 * and archived-payment change events. Every refresh goes through StartRefreshProcess, which starts
 * the background worker, or cancels it and flags a restart if it is already busy. The worker loads
 * the view rows linked to SelectedStandingOrderId from the local database, and the completion
 * handler binds them to the list. Double-click may take a pending-list lock for the duration of
 * the edit and always releases it in finally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Panels;

using SELLAZA.CoreLib;

using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core.StructuredAddress;


namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
	public class GeneratedPaymentPanel : UserControl
	{
		/// <summary>
		/// Filter for the worker query, set by RefreshHistory and read on the worker thread.
		/// </summary>
		private object SelectedStandingOrderId;
		/// <summary>
		/// Makes sure the visibility-triggered load runs only the first time the list becomes
		/// visible.
		/// </summary>
		private bool listInitialized;
		public Guid SelectedOrderId;
		public event F8PressedHandler F8Pressed;
		private string account = string.Empty;
		private string accountDisplay = string.Empty;
		private string holder = string.Empty;
		/// <summary>
		/// Set when a refresh is requested while the worker is busy. RunWorkerCompleted consumes it
		/// after the cancelled run and starts a new run, so the latest request is the one that gets
		/// loaded.
		/// </summary>
		private bool restartWorker;
		/// <summary>
		/// Lock on the pending list, held only while the double-click handling runs in the 3PC
		/// product.
		/// </summary>
		private ZalroRix.Shared.Core.Locking.Lock lockPaymentPreparation;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
		private ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBeg;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnTermin;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnWaehrung;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBetrag;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBegKonto;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnLastkonto;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBookingtext;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.BackgroundWorker bgWorkerAuszug;
		private ZalroRix.Shared.GUI.Controls.LoadingCircle loadingCircle1;

		/// <summary>
		/// Subscribes to static EventCenter events, which Dispose must undo. Otherwise the static
		/// events keep this control reachable. Initial visibility comes from a profile setting that
		/// defaults to true.
		/// </summary>
		public GeneratedPaymentPanel()
		{
			InitializeComponent();
			panelTitle1.MainTitle = false;
			listViewDataSet.InitializeColumns();
			listViewDataSet.PopulateListView += listViewDataSet_PopulateListView;
			EventCenter.ArchivedPaymentsChanged += EventCenter_ArchivedPaymentsChanged;
			EventCenter.PendingPaymentsChanged += EventCenter_PendingPaymentsChanged;
			EventCenter.ColorsChanged += EventCenter_ColorsChanged;
			EventCenter.PaymentHistoryVisibleChanged += EventCenter_PaymentHistoryVisibleChanged;
			this.loadingCircle1.Color = ColorSettings.GlobalButtonBackground;
			this.Visible = ZalroRix.Shared.DAL.DalUserData.Settings.GetProfileBool("IxsaTro", "ShowHistory", true);
		}

		public void RefreshHistory(Guid SOId)
		{
			this.SelectedStandingOrderId = SOId;
			StartRefreshProcess();
		}

		private void EventCenter_PaymentHistoryVisibleChanged()
		{
			this.Visible = UserContext.Instance.PaymentsShowHistory;
		}

		private void EventCenter_ColorsChanged()
		{
			this.loadingCircle1.Color = ColorSettings.GlobalButtonBackground;
		}

		private void EventCenter_PendingPaymentsChanged(Guid paymentId)
		{
			StartRefreshProcess();
		}

		private void EventCenter_ArchivedPaymentsChanged(Guid paymentId)
		{
			StartRefreshProcess();
		}

		private void listViewDataSet_PopulateListView(object sender, EventArgs e)
		{
			StartRefreshProcess();
		}

		/// <summary>
		/// Runs on the UI thread from the worker's completion. The list is cleared before the
		/// permission check, so a user without PaymentsView sees an empty list. A null collection,
		/// which the worker returns when there are no rows, also leaves the list empty.
		/// </summary>
		private void PopulateDataListView(VWPaymentCollection tba)
		{
			this.listViewDataSet.Items.Clear();
			this.listViewDataSet.SelectedIndices.Clear();
			this.listViewDataSet.DataSource = null;

			if (!MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentsView))
			{
				return;
			}

			var coll = tba;
			if (coll != null)
			{
				// Returns an index into imageList1. Types from ESR through ESFIleWithData use
				// their own numeric value as the index. The listed other types map to fixed
				// indices, for example SEPA gives 7 and AccountTransfer gives 3. A null or
				// unlisted type fails the lifted range comparison and falls to 0.
				this.olvColumnBeg.ImageGetter = delegate(object row)
				{
					int iResult = 0;

					int? paymentType = ((VWPayment)row).PaymentType;
					if (paymentType >= (int)ProtocolFiles.WelleTroType.ESR &&
								paymentType <= (int)ProtocolFiles.WelleTroType.ESFIleWithData)
					{
						iResult = (int)paymentType;
					}
					else
					{
						switch (paymentType)
						{
							case (int)ProtocolFiles.WelleTroType.TM:
								{
									iResult = 6;
								}
								break;
							case (int)ProtocolFiles.WelleTroType.SEPA:
								{
									iResult = 7;
								}
								break;
							case (int)ProtocolFiles.WelleTroType.InternVesrIBANPayment:
								{
									iResult = 8;
								}
								break;
							case (int)ProtocolFiles.WelleTroType.DDSLV:
								{
									iResult = 9;
								}
								break;
							case (int)ProtocolFiles.WelleTroType.Postmandat:
								{
									iResult = 10;
								}
								break;
							case (int)ProtocolFiles.WelleTroType.WIft:
								{
									iResult = 11;
								}
								break;
							case (int)ProtocolFiles.WelleTroType.SEPADDSDD:
								{
									iResult = 12;
								}
								break;
							case (int)ProtocolFiles.WelleTroType.AccountTransfer:
								{
									iResult = 3;
								}
								break;
							default:
								{
									iResult = 0;
								}
								break;
						}
					}

					return iResult;
				};
				// The tooltip is built from String303 with the beneficiary name or first address
				// line, the short due date, the currency and the amount. Rows without a PaymentId
				// get an empty tooltip.
				this.olvColumnBeg.ToolTipGetter = delegate(object row)
				{
					string strKonto = string.Empty;
					if (((VWPayment)row).PaymentId != null)
					{
						strKonto = string.Format(Strings.String303, ((VWPayment)row).GetBeneficiaryAddress().GetNameOrAddressLine1(),
							((VWPayment)row).DueDate.Value.ToShortDateString(), ((VWPayment)row).Currency, ((VWPayment)row).Amount);
					}
					
					return strKonto;
				};

				// Four boundaries give five group labels. For example, an amount of 5000 is not
				// below 1000 but is below 10000, so it gets the second label, String305. Groups
				// only appear if ShowGroups is turned on, and InitializeComponent sets it to
				// false.
				this.olvColumnBetrag.MakeGroupies(new[] { 1000m, 10000m, 50000m, 100000m },
					new[] {
						Strings.String304,
						Strings.String305,
						Strings.String306,
						Strings.String307,
						Strings.String308
					});
				// These getters take precedence over the AspectName strings set in
				// InitializeComponent.
				olvColumnBeg.AspectGetter = row => ((VWPayment)row).GetBeneficiaryAddress().ToDisplayText(", ");
				olvColumnTermin.AspectGetter = row => ((VWPayment)row).DueDate;
				olvColumnWaehrung.AspectGetter = row => ((VWPayment)row).Currency;
				olvColumnBetrag.AspectGetter = row => ((VWPayment)row).Amount;
				// ESR accounts go through DisplayFormatTN. ESData accounts use DisplayFormatPK
				// when the bank address is not valid, and IBAN formatting otherwise. If a
				// formatter returns false, the raw BenAccount is kept. All other types show the
				// raw value.
				olvColumnBegKonto.AspectGetter = delegate(object row)
				{
					string strKonto = string.Empty;

					if (((VWPayment)row).BenAccount != null)
					{
						strKonto = ((VWPayment)row).BenAccount;
						string num = strKonto;

						if (((VWPayment)row).PaymentType == (short)ZalroRix.Shared.Core.ProtocolFiles.WelleTroType.ESR)
						{
							if (ESRFunc.DisplayFormatTN(ref num))
							{
								strKonto = num;
							}
						}
						else if (((VWPayment)row).PaymentType == (short)ZalroRix.Shared.Core.ProtocolFiles.WelleTroType.ESData)
						{

							if (!((VWPayment)row).GetBankAddress().IsValid(false))
							{
								if (ESRFunc.DisplayFormatPK(ref num))
								{
									strKonto = num;
								}
							}
							else
							{
								strKonto = IBANFunc.DisplayFormat(strKonto);
							}
						}
					}
					return strKonto;
				};
				// The debit account is formatted together with its Bc value, and rows without a
				// Number show an empty string.
				olvColumnLastkonto.AspectGetter = delegate(object row)
				{
					string strKonto = string.Empty;
					if (((VWPayment)row).Number != null)
					{
						strKonto = Utility.DisplayFormat(((VWPayment)row).Number, ((VWPayment)row).Bc);
					}
					return strKonto;
				};
				olvColumnBookingtext.AspectGetter = row => ((VWPayment)row).Bookingtext;
				// Tag carries the PaymentId for each item. Overdue rows turn red only when the
				// user setting is on. Each subitem is coloured as well, so the whole row shows
				// red. A null DueDate compares false and stays uncoloured.
				this.listViewDataSet.RowFormatter = delegate(OLVListItem olvi)
				{
					VWPayment tba1 = (VWPayment)olvi.RowObject;
					olvi.Tag = tba1.PaymentId;
					if (ZalroRix.Shared.Core.UserContext.Instance.PaymentsShowOverdue)
					{
						if (tba1.DueDate < DateTime.Today)
						{
							olvi.ForeColor = Color.Red;
							foreach (ListViewItem.ListViewSubItem lvi in olvi.SubItems)
							{
								lvi.ForeColor = Color.Red;
							}
						}
					}
				};
				// Columns are refreshed before binding, so the new getters apply to the rows being
				// loaded.
				this.listViewDataSet.RefreshColumns();
				this.listViewDataSet.DataSource = coll;
				this.listViewDataSet.SelectedItems.Clear();
				this.listViewDataSet.Select();
			}
		}

		/// <summary>
		/// The design-mode guard keeps the designer from starting database work.
		/// </summary>
		private void listViewDataSet_VisibleChanged(object sender, EventArgs e)
		{
			if (!Utilities.DesignMode() && listViewDataSet.Visible && !listInitialized)
			{
				StartRefreshProcess();
				listInitialized = true;
			}
		}

		/// <summary>
		/// BackgroundWorker throws if RunWorkerAsync is called while it is busy, so a busy worker
		/// is cancelled instead. Several calls during one run collapse into a single restart.
		/// </summary>
		private void StartRefreshProcess()
		{
			if (bgWorkerAuszug.IsBusy)
			{
				restartWorker = true;
				bgWorkerAuszug.CancelAsync();
				return;
			}
			this.loadingCircle1.Visible = true;
			this.loadingCircle1.Active = true;
			bgWorkerAuszug.RunWorkerAsync();
		}

		/// <summary>
		/// Runs off the UI thread and touches no controls. Cancellation is only checked after all
		/// rows are loaded, so a cancelled run still does the full query.
		/// </summary>
		private void bgWorkerAuszug_DoWork(object sender, DoWorkEventArgs e)
		{
			StandingOrderPaymentCollection sopc = new StandingOrderPaymentCollection(KindOfDB.DBLocal);
			sopc.Query.Where(sopc.Query.StandingOrderId.Equal(this.SelectedStandingOrderId));
			sopc.LoadAll();

			VWPaymentCollection vwpc = new VWPaymentCollection();

			foreach (StandingOrderPayment so in sopc)
			{
				// Links whose payment row can't be loaded are skipped rather than failing the run.
				VWPayment paymentRow = VWPayment.LoadByPrimaryKey((Guid)so.PaymentId);
				if (paymentRow != null)
				{
					vwpc.Add(paymentRow);
				}
			}

			// An empty collection becomes null, which PopulateDataListView treats as nothing to
			// show.
			if (vwpc.Count > 0)
			{
				e.Result = vwpc;
			}
			else
			{
				e.Result = null;
			}

			if (this.bgWorkerAuszug.CancellationPending)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The restart path returns early, so the loading circle stays active until the next run
		/// completes.
		/// </summary>
		private void bgWorkerAuszug_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled && restartWorker)
			{
				restartWorker = false;

				bgWorkerAuszug.RunWorkerAsync();
				return;
			}

			panelTitle1.Caption = Strings.GeneratedPaymentPanelTitle;

			PopulateDataListView((VWPaymentCollection)e.Result);

			this.loadingCircle1.Visible = false;
			this.loadingCircle1.Active = false;
		}

		/// <summary>
		/// Centres the loading circle over the list. For example, a 400×300 list and a 50×50 circle
		/// place the circle at (175,125).
		/// </summary>
		private void listViewDataSet_SizeChanged(object sender, EventArgs e)
		{
			Size listViewDataSetSize = this.listViewDataSet.Size;
			Size loadingCircleSize = this.loadingCircle1.Size;
			this.loadingCircle1.Location = new Point((listViewDataSetSize.Width-loadingCircleSize.Width)/2, (listViewDataSetSize.Height-loadingCircleSize.Height)/2);
		}

		/// <summary>
		/// EDIT and DELETE need a selection. An AccountTransfer then passes with either
		/// InternalPaymentEntry or InternalTransfer, while other types need InternalPaymentEntry.
		/// Any other command passes with either of the two permissions.
		/// </summary>
		private bool HandleSelectedItemPermission(string command)
		{
			if (command == "EDIT" || command == "DELETE")
			{
				if (this.listViewDataSet.SelectedItems.Count == 0)
				{
					return false;
				}

				switch ((int?)((VWPayment)((OLVListItem)this.listViewDataSet.SelectedItems[0]).RowObject).PaymentType)
				{
					case (int)ZalroRix.Shared.Core.ProtocolFiles.WelleTroType.AccountTransfer:
						{
							if (!MandatorUserPermission.PermissionGranted(ComponentPermission.InternalPaymentEntry)
								&& !MandatorUserPermission.PermissionGranted(ComponentPermission.InternalTransfer))
							{
								MandatorUserPermission.ShowErrorMessage(ComponentPermission.InternalPaymentEntry, Strings.String50);
								return false;
							}
							break;
						}
					default:
						{
							if (!MandatorUserPermission.PermissionGranted(ComponentPermission.InternalPaymentEntry, Strings.String50))
							{
								return false;
							}
							break;
						}
				}
			}
			else
			{
				if (!MandatorUserPermission.PermissionGranted(ComponentPermission.InternalPaymentEntry)
					&& !MandatorUserPermission.PermissionGranted(ComponentPermission.InternalTransfer))
				{
					MandatorUserPermission.ShowErrorMessage(ComponentPermission.InternalPaymentEntry, Strings.String50);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// In the 3PC product, any earlier lock is released first, then the pending list is locked
		/// with a one-second retry window. Returning false makes the caller do nothing. Outside
		/// 3PC, no lock is taken.
		/// </summary>
		private bool PaymentEntryProtocol()
		{
			if (UserContext.Instance.Is3PCProduct)
			{
				PaymentExitProtocol();

				PendentListLockArea pla = new PendentListLockArea();
				this.lockPaymentPreparation = UserContext.Instance.LockManager.LockWithRetry(this, new TimeSpan(0, 0, 1), new LockArea[] { pla });
				return this.lockPaymentPreparation != null;
			}
			return true;
		}

		/// <summary>
		/// Can be called repeatedly: the field is nulled after disposal, so a second call does
		/// nothing.
		/// </summary>
		private void PaymentExitProtocol()
		{
			if (this.lockPaymentPreparation != null)
			{
				this.lockPaymentPreparation.Dispose();
				this.lockPaymentPreparation = null;
			}
		}

		/// <summary>
		/// The lock is taken before the try, and every path inside releases it in finally.
		/// </summary>
		private void listViewDataSet_DoubleClick(object sender, EventArgs e)
		{
			if (!PaymentEntryProtocol())
				return;
			try
			{
				if (!this.HandleSelectedItemPermission("EDIT"))
				{
					return;
				}

				VWPayment pype = (VWPayment)((OLVListItem)this.listViewDataSet.SelectedItems[0]).RowObject;
				if (this.listViewDataSet.SelectedItems.Count > 0)
				{
					int iType;
					bool readOnlyMode;
					Guid id;
					// MultiSelect is false in InitializeComponent, so this branch is taken only
					// when that setting allows several selected items.
					if (this.listViewDataSet.SelectedItems.Count > 1)
					{
						Guid[] Ids = this.listViewDataSet.SelectedDSNs;
						if (Ids.GetLength(0) > 0)
						{
							// The box offers only OK, so it warns about signed payments and then
							// continues.
							if (Payment.ArrayContainsAnySignedPayment(Ids) && MessageBox.Show(Strings.String230, Strings.String126, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) != DialogResult.OK)
								return;

							DlgModifyMarkedPayments dmmp = new DlgModifyMarkedPayments(false);
							if (dmmp.ShowDialog() == DialogResult.OK)
							{
								// Applies each field whose Edit flag is set in the dialog to every
								// selected payment.
								Payment.UpdatwelleTrosCollection(Ids, dmmp.EditDebit, dmmp.AccountId, dmmp.EditCategory, dmmp.CategoryId, dmmp.EditBookingtext, dmmp.BookingText, dmmp.EditDate, dmmp.DueDate, dmmp.EditCurrency, dmmp.Currency, dmmp.EditAmount, dmmp.Amount);
							}
						}
					}
					else
					{
						iType = (int)pype.PaymentType;
						readOnlyMode = false;
						if (UserContext.Instance.CurrentMandator4Eyes)
						{
							UserContext.Instance.IsEnabled(Feature.Dual_Control);
						}
						id = pype.PaymentId.GetSafeGuid();
						if (id != Guid.Empty)
						{
							DialogResult result = DialogResult.Cancel;
							// Types with no case here leave result as Cancel, so nothing further
							// happens.
							switch (iType)
							{
								case (int)ProtocolFiles.WelleTroType.ESR:
									result = new DlgESR(id, Guid.Empty) { ReadOnlyMode = readOnlyMode }.ShowDialog(); break;
								case (int)ProtocolFiles.WelleTroType.ESData:
									result = new DlgES(id, Guid.Empty) { ReadOnlyMode = readOnlyMode }.ShowDialog(); break;
								case (int)ProtocolFiles.WelleTroType.Postmandat:
								case (int)ProtocolFiles.WelleTroType.SEPADDSDD:
								case (int)ProtocolFiles.WelleTroType.ESFIleWithData:
									result = new DlgBankCH(id, Guid.Empty) { ReadOnlyMode = readOnlyMode }.ShowDialog(); break;
								case (int)ProtocolFiles.WelleTroType.InternVesrIBANPayment:
								case (int)ProtocolFiles.WelleTroType.TM:
								case (int)ProtocolFiles.WelleTroType.SEPA:
								case (int)ProtocolFiles.WelleTroType.DDSLV:
								case (int)ProtocolFiles.WelleTroType.InternationalPayment:
									result = new DlgBankAusland(id, Guid.Empty) { ReadOnlyMode = readOnlyMode }.ShowDialog(); break;
								case (int)ProtocolFiles.WelleTroType.WIft:
									result = new DlgWIR(id, Guid.Empty) { ReadOnlyMode = readOnlyMode }.ShowDialog(); break;
								case (int)ProtocolFiles.WelleTroType.AccountTransfer:
									result = new DlgAccountTransfer(id, Guid.Empty) { ReadOnlyMode = readOnlyMode }.ShowDialog(); break;
							}
							// OK reloads the list, and Abort raises F8Pressed to the owner.
							switch (result)
							{
								case DialogResult.OK:
									StartRefreshProcess();
									break;
								case DialogResult.Abort:
									F8Pressed();
									break;
								default:
									break;
							}
						}
					}
				}
				else
				{
					MessageBox.Show(Strings.String125, Strings.String126, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			finally
			{
				PaymentExitProtocol();
			}
		}


		/// <summary>
		/// Detaches the static EventCenter handlers added in the constructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				EventCenter.ArchivedPaymentsChanged -= EventCenter_ArchivedPaymentsChanged;
				EventCenter.PendingPaymentsChanged -= EventCenter_PendingPaymentsChanged;
				EventCenter.ColorsChanged -= EventCenter_ColorsChanged;
				EventCenter.PaymentHistoryVisibleChanged -= EventCenter_PaymentHistoryVisibleChanged;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout code. The order of the imageList1 entries must match the indices
		/// returned by the ImageGetter. WorkerSupportsCancellation must stay true, because
		/// StartRefreshProcess calls CancelAsync.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratedPaymentPanel));
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.loadingCircle1 = new ZalroRix.Shared.GUI.Controls.LoadingCircle();
			this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
			this.olvColumnBeg = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnTermin = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnWaehrung = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnBetrag = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnBegKonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnLastkonto = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnBookingtext = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.bgWorkerAuszug = new System.ComponentModel.BackgroundWorker();
			this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.panel2);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.loadingCircle1);
			this.panel2.Controls.Add(this.listViewDataSet);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// loadingCircle1
			// 
			this.loadingCircle1.Active = false;
			this.loadingCircle1.BackColor = System.Drawing.Color.White;
			this.loadingCircle1.Color = System.Drawing.Color.Coral;
			this.loadingCircle1.InnerCircleRadius = 8;
			resources.ApplyResources(this.loadingCircle1, "loadingCircle1");
			this.loadingCircle1.Name = "loadingCircle1";
			this.loadingCircle1.NumberSpoke = 24;
			this.loadingCircle1.OuterCircleRadius = 9;
			this.loadingCircle1.RotationSpeed = 100;
			this.loadingCircle1.SpokeThickness = 4;
			this.loadingCircle1.StylePreset = ZalroRix.Shared.GUI.Controls.LoadingCircle.StylePresets.IE7;
			// 
			// listViewDataSet
			// 
			this.listViewDataSet.AllowColumnReorder = true;
			this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
			this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.olvColumnBeg,
				this.olvColumnTermin,
				this.olvColumnWaehrung,
				this.olvColumnBetrag,
				this.olvColumnBegKonto,
				this.olvColumnLastkonto,
				this.olvColumnBookingtext});
			this.listViewDataSet.ContextMenuStrip = this.contextMenuStrip1;
			this.listViewDataSet.DataSource = null;
			this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listViewDataSet.FullRowSelect = true;
			this.listViewDataSet.GridLines = true;
			this.listViewDataSet.MultiSelect = false;
			this.listViewDataSet.Name = "listViewDataSet";
			this.listViewDataSet.ShowGroups = false;
			this.listViewDataSet.ShowItemToolTips = true;
			this.listViewDataSet.SmallImageList = this.imageList1;
			this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
			this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewDataSet.Tag = "PendentHistoryView";
			this.listViewDataSet.UseCompatibleStateImageBehavior = false;
			this.listViewDataSet.View = System.Windows.Forms.View.Details;
			this.listViewDataSet.SizeChanged += new System.EventHandler(this.listViewDataSet_SizeChanged);
			this.listViewDataSet.VisibleChanged += new System.EventHandler(this.listViewDataSet_VisibleChanged);
			this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
			// 
			// olvColumnBeg
			// 
			this.olvColumnBeg.AspectName = "PABegAddr1";
			this.olvColumnBeg.IsEditable = false;
			this.olvColumnBeg.IsTileViewColumn = true;
			this.olvColumnBeg.Tag = "BEG";
			resources.ApplyResources(this.olvColumnBeg, "olvColumnBeg");
			// 
			// olvColumnTermin
			// 
			this.olvColumnTermin.AspectName = "PATermin";
			this.olvColumnTermin.AspectToStringFormat = "{0:d}";
			resources.ApplyResources(this.olvColumnTermin, "olvColumnTermin");
			this.olvColumnTermin.IsEditable = false;
			this.olvColumnTermin.Tag = "DUEDATE";
			// 
			// olvColumnWaehrung
			// 
			this.olvColumnWaehrung.AspectName = "PAWaehrung";
			resources.ApplyResources(this.olvColumnWaehrung, "olvColumnWaehrung");
			this.olvColumnWaehrung.IsEditable = false;
			this.olvColumnWaehrung.IsTileViewColumn = true;
			this.olvColumnWaehrung.Tag = "CURR";
			// 
			// olvColumnBetrag
			// 
			this.olvColumnBetrag.AspectName = "PABetrag";
			this.olvColumnBetrag.AspectToStringFormat = "{0:#,##0.00}";
			resources.ApplyResources(this.olvColumnBetrag, "olvColumnBetrag");
			this.olvColumnBetrag.IsEditable = false;
			this.olvColumnBetrag.IsTileViewColumn = true;
			this.olvColumnBetrag.Tag = "AMOUNT";
			// 
			// olvColumnBegKonto
			// 
			this.olvColumnBegKonto.AspectName = "PABegKonto";
			resources.ApplyResources(this.olvColumnBegKonto, "olvColumnBegKonto");
			this.olvColumnBegKonto.IsEditable = false;
			this.olvColumnBegKonto.Tag = "BEGACC";
			// 
			// olvColumnLastkonto
			// 
			this.olvColumnLastkonto.AspectName = "ACNummer";
			resources.ApplyResources(this.olvColumnLastkonto, "olvColumnLastkonto");
			this.olvColumnLastkonto.IsEditable = false;
			this.olvColumnLastkonto.Tag = "DEBACC";
			// 
			// olvColumnBookingtext
			// 
			this.olvColumnBookingtext.AspectName = "Bookingtext";
			this.olvColumnBookingtext.Tag = "BOOKTXT";
			resources.ApplyResources(this.olvColumnBookingtext, "olvColumnBookingtext");
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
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
			// 
			// bgWorkerAuszug
			// 
			this.bgWorkerAuszug.WorkerSupportsCancellation = true;
			this.bgWorkerAuszug.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerAuszug_DoWork);
			this.bgWorkerAuszug.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerAuszug_RunWorkerCompleted);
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
			// GeneratedPaymentPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelTitle1);
			this.Name = "GeneratedPaymentPanel";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
