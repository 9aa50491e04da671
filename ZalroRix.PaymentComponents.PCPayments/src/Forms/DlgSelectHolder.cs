/*
 * Lets the user pick one saved payee of a single payment type from a sortable list. The
 * constructor stores the payment type and search key, and brings the key into account format when
 * sorting by account. Load binds that type's payees, sorts by name or account, and preselects the
 * first prefix match, or else the first row. OK, Enter or double-click takes the selected row,
 * converts its address, and closes with an OK result only if the conversion succeeds. The caller
 * then reads Holder.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Controls;

using ZalroRix.PaymentComponents.PCPayments.Managers;

using ZalroRix.Shared.DAL.DalUserData;
using static ZalroRix.Shared.Core.Constants;
using SELLAZA.CoreLib;
using ZalroRix.Shared.Core.StructuredAddress;


namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	public partial class DlgSelectHolder : DlgParent
	{
		#region Enums
		/// <summary>
		/// Chooses both the column the list is sorted by and the stored field the search key is
		/// compared with.
		/// </summary>
		public enum SortType { Name, Account }
		#endregion

		/// <summary>
		/// Stays null until OK or double-click picks a row whose object is not null.
		/// </summary>
		public Beneficiary Holder { get { return ben; } }
		private Beneficiary ben;
		/// <summary>
		/// Decides which payees are loaded and which account format is applied to the search key.
		/// </summary>
		private PaymentType type;
		private string searchKey;
		private SortType sortType;


		/// <summary>
		/// paramSearchKey must not be null, since its length is read when the list is filled.
		/// </summary>
		public DlgSelectHolder( PaymentType paramType, string paramSearchKey, SortType paramSortType )
		{
			InitializeComponent();

			type = paramType;
			searchKey = paramSearchKey;
			// When sorting by account, the search text is brought into the stored account format
			// so the prefix comparison against "BenAccount" can match; name searches use the text
			// as typed.
			if ( paramSortType == SortType.Account )
			{
				switch ( type )
				{
				case PaymentType.CHPost:
					searchKey = ESRFunc.TransferFormatPK( paramSearchKey );
					break;
				case PaymentType.CHBank:
					searchKey = ESRFunc.TransferFormatTN( paramSearchKey );
					break;
				case PaymentType.SepaCreditTransfer:
					searchKey = IBANFunc.TransferFormat( paramSearchKey );
					break;
				// Any other payment type gets the same IBAN formatting as SEPA transfers.
				default:
					searchKey = IBANFunc.TransferFormat( paramSearchKey );
					break;
				}
			}
			sortType = paramSortType;
		}


		private void DlgSelectHolder_Load( object sender, EventArgs e )
		{
			if ( !DesignMode )
			{
				// Columns are set up before PopulateDataListView binds data, so the getters it
				// assigns have columns to attach to.
				listViewDataSet.InitializeColumns();
				PopulateDataListView();

				// With no payees of this type there is nothing to return, so OK stays disabled.
				if ( listViewDataSet.Items.Count == 0 )
					btnOK.Enabled = false;

				listViewDataSet.Focus();
			}
		}


		#region UI events
		private void listViewDataSet_DoubleClick( object sender, EventArgs e )
		{
			// The OK handler ignores sender and e, so passing null is harmless.
			btnOK_Click( null, null );
		}


		private void btnOK_Click( object sender, EventArgs e )
		{
			// Double-click also lands here, so an empty selection must simply be ignored.
			if ( listViewDataSet.SelectedItems.Count == 0 )
				return;

			// The cast relies on every row object being a Beneficiary, which holds because only a
			// BeneficiaryCollection is bound.
			ben = ( Beneficiary )( listViewDataSet.SelectedItems[0] as OLVListItem ).RowObject;
			if ( ben == null )
				return;

			// The address is converted to the current format before the dialog accepts; if Convert
			// returns false the dialog stays open and Holder keeps the converted or selected payee
			// without an OK result.
			if ( BeneficiaryAddressConversionManager.Convert( ben.BeneficiaryID.Value, ref ben ) )
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		#endregion


		private void PopulateDataListView()
		{
			// Resets items, selection and data source so that binding starts from an empty view.
			listViewDataSet.Items.Clear();
			listViewDataSet.SelectedIndices.Clear();
			listViewDataSet.DataSource = null;

			// If the collection is null, nothing is bound and the list stays empty. Load then
			// disables OK because there are zero items.
			BeneficiaryCollection bcol = Beneficiary.GetBeneficiaryCollection( type );
			if ( bcol != null )
			{
				// The icon index returned here refers to images in imageList1, which is set up as
				// the list's small image list.
				olvColumnType.ImageGetter = delegate( object row )
				{
					return Beneficiary.GetTypeIconIndex( ( Beneficiary )row );
				};
				olvColumnType.AspectGetter = delegate( object row )
				{
					// Type/Address column depending on View
					return ( listViewDataSet.View == View.Details ) ?
						   Beneficiary.GetTypeText( ( Beneficiary )row ) :
						   ( ( Beneficiary )row ).GetBeneficiaryAddress().ToDisplayText( ", " );
				};

				// Each getter casts the row back to Beneficiary and computes the cell text on
				// demand, so nothing is copied into the list items.
				olvColumnBeneficiary.AspectGetter = delegate( object row )
				{
					return ( ( Beneficiary )row ).GetBeneficiaryAddress().ToDisplayText( ", " );
				};
				olvColumnAccount.AspectGetter = delegate( object row )
				{
					return Beneficiary.GetBenAccount( ( Beneficiary )row );
				};
				olvColumnCurrency.AspectGetter = delegate( object row )
				{
					return ( ( Beneficiary )row ).Currency;
				};
				olvColumnLastDate.AspectGetter = delegate( object row )
				{
					return ( ( Beneficiary )row ).LastDate;
				};
				olvColumnBankAddress.AspectGetter = delegate( object row )
				{
					return ( ( Beneficiary )row ).GetBankAddress().ToDisplayText( ", " );
				};
				// Each row's Tag carries the payee ID.
				listViewDataSet.RowFormatter = delegate( OLVListItem olvi )
				{
					olvi.Tag = ( olvi.RowObject as Beneficiary ).BeneficiaryID;
				};

				// Binding the data happens only after all getters and the row formatter are
				// assigned, so rows are rendered with them.
				listViewDataSet.DataSource = bcol;

				OLVColumn olvColumnFind;
				string DBColumnFind;
				// The list column used for sorting and the stored field used for searching must
				// refer to the same data.
				if ( sortType == SortType.Account )
				{
					olvColumnFind = olvColumnAccount;
					DBColumnFind = "BenAccount";
				}
				else
				{
					olvColumnFind = olvColumnBeneficiary;
					DBColumnFind = "BenAddr1";
				}
				// Sorting must happen before the search loop, because the loop stops at the first
				// match in display order.
				listViewDataSet.Sort( olvColumnFind );

				bool found = false;
				// An empty search key skips the search and falls back to the first row.
				if ( searchKey.Length > 0 )
				{
					object value;
					foreach ( ListViewItem lvi in listViewDataSet.Items )
					{
						// GetValue reads the stored field by name. A null value is skipped, and
						// the cast requires a non-null value to be a string.
						value = ( ( lvi as OLVListItem ).RowObject as Beneficiary ).GetValue( DBColumnFind );
						// Prefix match, case-insensitive: only the first searchKey.Length
						// characters of the stored value are compared, so "mu" selects the first
						// payee starting with "Mu". The loop runs in sorted order, so the first
						// hit is the alphabetically first match.
						if ( value != null && string.Compare( searchKey, 0, ( string )value, 0, searchKey.Length, true ) == 0 )
						{
							// Selecting, focusing and scrolling make the match visible and active,
							// so Enter accepts it.
							lvi.Selected = lvi.Focused = true;
							lvi.EnsureVisible();
							found = true;
							break;
						}
					}
				}

				// Without a match the first row is preselected so OK and Enter work at once.
				if ( !found && listViewDataSet.Items.Count > 0 )
					listViewDataSet.Items[0].Selected = true;
			}
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Designer components such as the image list are released before the base form is
		/// disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components;
		private ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnType;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBeneficiary;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnAccount;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnLastDate;
		private System.Windows.Forms.ImageList imageList1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
		private ZalroRix.Shared.GUI.Classes.PersistClientWindowState persistClientWindowState1;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnCurrency;
		private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBankAddress;

		/// <summary>
		/// Designer setup. AcceptButton routes Enter to btnOK_Click, and btnCancel closes with a
		/// Cancel result through its DialogResult. Column Tags and AspectNames are set here, while
		/// the values come from the getters assigned in PopulateDataListView. Images are keyed 0 to
		/// 10 in the list that backs the type icons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DlgSelectHolder ) );
			this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
			this.olvColumnType = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnBeneficiary = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnAccount = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnCurrency = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnLastDate = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.olvColumnBankAddress = new ZalroRix.Shared.GUI.Controls.OLVColumn();
			this.imageList1 = new System.Windows.Forms.ImageList( this.components );
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.persistClientWindowState1 = new ZalroRix.Shared.GUI.Classes.PersistClientWindowState();
			((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources( this.customPanel, "customPanel" );
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			// 
			// helpProvider
			// 
			resources.ApplyResources( this.helpProvider, "helpProvider" );
			// 
			// listViewDataSet
			// 
			this.listViewDataSet.AllowColumnReorder = true;
			this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
			resources.ApplyResources( this.listViewDataSet, "listViewDataSet" );
			this.listViewDataSet.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnType,
            this.olvColumnBeneficiary,
            this.olvColumnAccount,
            this.olvColumnCurrency,
            this.olvColumnLastDate,
            this.olvColumnBankAddress} );
			this.listViewDataSet.DataSource = null;
			this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font( "Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.listViewDataSet.FullRowSelect = true;
			this.listViewDataSet.GridLines = true;
			this.listViewDataSet.HideSelection = false;
			this.listViewDataSet.Name = "listViewDataSet";
			this.listViewDataSet.ShowGroups = false;
			this.listViewDataSet.ShowImagesOnSubItems = true;
			this.listViewDataSet.ShowItemCountOnGroups = true;
			this.listViewDataSet.ShowItemToolTips = true;
			this.listViewDataSet.SmallImageList = this.imageList1;
			this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
			this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewDataSet.Tag = "HolderView";
			this.listViewDataSet.UseCompatibleStateImageBehavior = false;
			this.listViewDataSet.View = System.Windows.Forms.View.Details;
			this.listViewDataSet.DoubleClick += new System.EventHandler( this.listViewDataSet_DoubleClick );
			// 
			// olvColumnType
			// 
			this.olvColumnType.AspectName = "Type";
			this.olvColumnType.IsEditable = false;
			this.olvColumnType.IsTileViewColumn = true;
			this.olvColumnType.Tag = "TYPE";
			resources.ApplyResources( this.olvColumnType, "olvColumnType" );
			// 
			// olvColumnBeneficiary
			// 
			this.olvColumnBeneficiary.AspectName = "Beneficiary";
			this.olvColumnBeneficiary.IsEditable = false;
			this.olvColumnBeneficiary.Tag = "BENEFICIARY";
			resources.ApplyResources( this.olvColumnBeneficiary, "olvColumnBeneficiary" );
			// 
			// olvColumnAccount
			// 
			this.olvColumnAccount.AspectName = "Account";
			this.olvColumnAccount.IsEditable = false;
			this.olvColumnAccount.Tag = "ACCOUNT";
			resources.ApplyResources( this.olvColumnAccount, "olvColumnAccount" );
			// 
			// olvColumnCurrency
			// 
			this.olvColumnCurrency.AspectName = "Currency";
			this.olvColumnCurrency.IsEditable = false;
			this.olvColumnCurrency.Tag = "CURRENCY";
			resources.ApplyResources( this.olvColumnCurrency, "olvColumnCurrency" );
			// 
			// olvColumnLastDate
			// 
			this.olvColumnLastDate.AspectName = "LastDate";
			this.olvColumnLastDate.AspectToStringFormat = "{0:d}";
			this.olvColumnLastDate.IsEditable = false;
			this.olvColumnLastDate.Tag = "LASTDATE";
			resources.ApplyResources( this.olvColumnLastDate, "olvColumnLastDate" );
			// 
			// olvColumnBankAddress
			// 
			this.olvColumnBankAddress.AspectName = "BankAddress";
			this.olvColumnBankAddress.IsEditable = false;
			this.olvColumnBankAddress.Tag = "BANKADDRESS";
			resources.ApplyResources( this.olvColumnBankAddress, "olvColumnBankAddress" );
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName( 0, "schweiz.png" );
			this.imageList1.Images.SetKeyName( 1, "idi_red.png" );
			this.imageList1.Images.SetKeyName( 2, "idi_orange.png" );
			this.imageList1.Images.SetKeyName( 3, "earth.png" );
			this.imageList1.Images.SetKeyName( 4, "ZA.png" );
			this.imageList1.Images.SetKeyName( 5, "post16.png" );
			this.imageList1.Images.SetKeyName( 6, "PCA.png" );
			this.imageList1.Images.SetKeyName( 7, "BGI.png" );
			this.imageList1.Images.SetKeyName( 8, "GIP.png" );
			this.imageList1.Images.SetKeyName( 9, "wir.png" );
			this.imageList1.Images.SetKeyName( 10, "Icon_QR_Code_16x16.png" );
			// 
			// btnCancel
			// 
			resources.ApplyResources( this.btnCancel, "btnCancel" );
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			resources.ApplyResources( this.btnOK, "btnOK" );
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
			// 
			// persistClientWindowState1
			// 
			this.persistClientWindowState1.Parent = this;
			// 
			// DlgSelectHolder
			// 
			resources.ApplyResources( this, "$this" );
			this.AcceptButton = this.btnOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add( this.btnOK );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.listViewDataSet );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HandleEnterKey = false;
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator( this, ( System.Windows.Forms.HelpNavigator )( resources.GetObject( "$this.HelpNavigator" ) ) );
			this.Name = "DlgSelectHolder";
			this.helpProvider.SetShowHelp( this, ( bool )( resources.GetObject( "$this.ShowHelp" ) ) );
			this.ShowIcon = false;
			this.Load += new System.EventHandler( this.DlgSelectHolder_Load );
			this.Controls.SetChildIndex( this.listViewDataSet, 0 );
			this.Controls.SetChildIndex( this.btnCancel, 0 );
			this.Controls.SetChildIndex( this.customPanel, 0 );
			this.Controls.SetChildIndex( this.btnOK, 0 );
			( (System.ComponentModel.ISupportInitialize)(this.listViewDataSet) ).EndInit();
			this.ResumeLayout( false );

		}
		#endregion
	}
}
