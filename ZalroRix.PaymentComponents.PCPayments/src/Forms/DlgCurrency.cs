/*
 * A dialog that creates a new currency record or edits an existing one, with an ISO code, a name
 * and an exchange rate. The constructor argument decides the mode: zero means insert, and another
 * value is the record key to edit. On Load, a positive key fills the fields through LoadMask. OK
 * runs ValidateData and then inserts or updates through the Currency DAL. A separate button
 * fetches a rate from CurrencyContainer. The `update` flag and `currencyDate` together keep the
 * date of a fetched quote apart from the time of a manual edit.
 */
using System;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.PaymentComponents.PCPayments.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	public class DlgCurrency : ZalroRix.Shared.GUI.Forms.DlgParent
	{
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbName;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase tbIso;
		/// <summary>
		/// Key returned by Insert, exposed through AddedID; it stays 0 in edit mode or when the
		/// insert fails.
		/// </summary>
		private int addedID;
		/// <summary>
		/// Zero selects insert mode and any other value goes to Update, but Load only reads back a
		/// positive key.
		/// </summary>
		private int modifiedID;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.PictureBox pictureBox1;
		private ZalroRix.Shared.GUI.Controls.GlassButton glassButton1;
		private System.Windows.Forms.Label label1;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbRate;
		/// <summary>
		/// True only while a fetched rate is written, so tbRate_TextChanged keeps the quote's date
		/// instead of resetting it.
		/// </summary>
		private bool update;
		/// <summary>
		/// Code as loaded, letting ValidateData skip the duplicate lookup when the user leaves the
		/// code unchanged.
		/// </summary>
		private string modifiedISO = string.Empty;
		/// <summary>
		/// Date saved with the rate; a fetched quote sets it to its own date, any manual change
		/// resets it to now.
		/// </summary>
		private DateTime currencyDate = DateTime.Now;

		public int AddedID
		{
			get
			{
				return this.addedID;
			}
		}

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DlgCurrency()
		{
			modifiedID = 0;

			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

		}
       
		public DlgCurrency(int nID)
		{
			modifiedID = nID;

			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCurrency));
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.tbName = new ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase();
			this.tbIso = new ZalroRix.Shared.GUI.Controls.TextBoxes.TextBoxBase();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.glassButton1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.tbRate = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.customPanel.Controls.Add(this.tbRate);
			this.customPanel.Controls.Add(this.glassButton1);
			this.customPanel.Controls.Add(this.label1);
			this.customPanel.Controls.Add(this.pictureBox1);
			this.customPanel.Controls.Add(this.tbName);
			this.customPanel.Controls.Add(this.label5);
			this.customPanel.Controls.Add(this.tbIso);
			this.customPanel.Controls.Add(this.label4);
			resources.ApplyResources(this.customPanel, "customPanel");
			resources.ApplyResources(this.helpProvider, "helpProvider");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			resources.ApplyResources(this.tbName, "tbName");
			this.tbName.Name = "tbName";
			this.tbIso.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.tbIso, "tbIso");
			this.tbIso.Name = "tbIso";
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			this.pictureBox1.Image = global::ZalroRix.Shared.Core.Images.waehrung_euro_32x32;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			resources.ApplyResources(this.glassButton1, "glassButton1");
			this.glassButton1.Name = "glassButton1";
			this.glassButton1.TabStop = false;
			this.glassButton1.Click += new System.EventHandler(this.glassButton1_Click);
			// 
			// tbRate
			// 
			this.tbRate.AllowNegative = false;
			this.tbRate.AnzahlNachkommaStellen = 4;
			this.tbRate.Betrag = 0;
			this.tbRate.BetragDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			resources.ApplyResources(this.tbRate, "tbRate");
			this.tbRate.Name = "tbRate";
			this.tbRate.TextChanged += new System.EventHandler(this.tbRate_TextChanged);
			// 
			// DlgCurrency
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgCurrency";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.DlgCurrency_Load);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void DlgCurrency_Load(object sender, System.EventArgs e)
		{
			if( modifiedID > 0 )
			{
				LoadMask();
			}
		}

		/// <summary>
		/// The dialog closes with OK only after a successful save; otherwise it stays open and
		/// shows a warning.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{

			if( !ValidateData() )
			{
				return;
			}

			bool bDataSaved = false;

			if( modifiedID == 0 )
			{
				this.addedID = (int) ZalroRix.Shared.DAL.DalShared.Currency.Insert(tbIso.Text, tbName.Text, tbRate.Text, currencyDate);
				// Only a positive key counts as a saved insert.
				if( this.addedID > 0 )
				{
					bDataSaved = true;
				}
			}
			else
			{
				bDataSaved = ZalroRix.Shared.DAL.DalShared.Currency.Update(modifiedID, tbIso.Text, tbName.Text, tbRate.Text, currencyDate);
			}

			if( bDataSaved )
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				return;
			}

			// The fixed message is joined with the last error held by UserContext, one per line.
			string msg = string.Format("{0}\n{1}", Strings.String5, UserContext.Instance.LastErrorMessage);
			System.Windows.Forms.MessageBox.Show(this, msg, null, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
		}

		#region private Functions

		/// <summary>
		/// Asks CurrencyContainer for one rate, for the typed code against the fixed base code
		/// "CHF", and writes it into tbRate when the result is usable. Every other outcome shows a
		/// warning and leaves the fields as they were.
		/// </summary>
		private void glassButton1_Click(object sender, System.EventArgs e)
		{
			try
			{
				RateResult result = CurrencyContainer.GetRates(new string[]{tbIso.Text}, "CHF");
				switch (result.State)
				{
					case RateResult.ResultState.Ok:
						if( result.Rates.Count > 0 )
						{
							RateObject obj = result.Rates[0];

							switch (obj.State)
							{
								case RateObject.RateState.Ok:
									// A rate of -1 or lower is handled as "no rate" even though
									// the state is Ok.
									if( obj.Rate > -1 )
									{
										// The flag must surround the Text assignment, because that
										// assignment raises TextChanged synchronously.
										update = true;
										this.tbRate.Text = obj.Rate.ToString("###0.00000");
										// A quote without a date falls back to the current time.
										this.currencyDate = obj.Date.HasValue ? obj.Date.Value : DateTime.Now;
										update = false;
									}
									else
									{
										System.Windows.Forms.MessageBox.Show(Strings.String114, Strings.String115, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
									}
									break;
								case RateObject.RateState.CurrencyNotFound:
									System.Windows.Forms.MessageBox.Show(string.Format(Strings.CurrencyUpdateFailed, this.tbIso.Text), Strings.String115, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
									break;
								case RateObject.RateState.FormatError:
									System.Windows.Forms.MessageBox.Show(Strings.String114, Strings.String115, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
									break;
							}
						}
						
						break;
					
					case RateResult.ResultState.ConnectionFailed:
						System.Windows.Forms.MessageBox.Show(string.Format(Strings.InvalidCurrencyCode, (!string.IsNullOrEmpty(this.tbIso.Text) ? this.tbIso.Text : @"""""")), Strings.String115, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						break;
				}
			}
			catch
			{
			}
		}

		private void tbRate_TextChanged(object sender, System.EventArgs e)
		{
			if( update == false )
			{
				this.currencyDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Einlesen der vorgegebenen ID in den Controlbereich
		/// </summary>

		private void LoadMask()
		{
			// Writing tbRate here raises TextChanged with the flag false, so a loaded record is
			// saved with the current time unless a rate is fetched afterwards.
			ZalroRix.Shared.DAL.DalShared.Currency obj = new ZalroRix.Shared.DAL.DalShared.Currency(KindOfDB.Shared);

			if( obj.LoadByPrimaryKey(modifiedID) )
			{
				this.tbIso.Text = obj.IsoCode;
				this.modifiedISO = this.tbIso.Text;
				this.tbName.Text = obj.Name;

				if( obj.Rate.HasValue )
				{
					this.tbRate.Text = obj.Rate.Value.ToString("###0.0000");
				}
			}
		}

		/// <summary>
		/// Ueberpruefung der Eingaben
		/// </summary>
		private bool ValidateData()
		{
			// Checks run in order, and the first failure shows a balloon at its control and
			// returns false. For example, "EU" fails the length check before the duplicate lookup
			// runs.
			if( tbIso.Text.Length != 3 )
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String6, this.tbIso, true);
				return false;
			}

			// When editing, an unchanged code would find its own record, so the lookup runs only
			// for new records or a changed code.
			if( modifiedID == 0 || modifiedISO != tbIso.Text )
			{
				int? existID = ZalroRix.Shared.DAL.DalShared.Currency.GetIDFromIsoCode(tbIso.Text);
				if( existID.HasValue && existID.Value > 0 )
				{
					Balloon.Instance.ShowBalloonMessage(this, Strings.String7, this.tbIso, true);
					return false;
				}
			}

			if( tbName.Text.Length == 0 )
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.String8, this.tbName, true);
				return false;
			}

			decimal f = 0.0m;
			// The rate must parse as a decimal above zero; "0", "-1" and "abc" are all rejected.
			if( string.IsNullOrEmpty(this.tbRate.Text) || !decimal.TryParse(this.tbRate.Text, out f) || f <= 0.0m)
			{
				Balloon.Instance.ShowBalloonMessage(this, Strings.InvalidExchangeRate, this.tbRate, true);
				return false;
			}

			return true;
		}

		#endregion private Functions
	}
}
