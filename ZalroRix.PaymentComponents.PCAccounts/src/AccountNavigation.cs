/*
 * Navigation-pane control for the accounts component, showing one AccountGraphPanel2 and two radio
 * buttons that choose what it displays. Clicking radioButton1 calls SetupAccountPanel and clicking
 * radioButton2 calls SetupCurrencyPanel. ReloadComponent repeats whichever call matches the
 * checked button. The control also holds the list panel taken from the AccountView passed to its
 * constructor and exposes it to AccountButton.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCAccounts
{
	[ToolboxItem(false)]
	public class AccountNavigation : System.Windows.Forms.UserControl
	{
		private AccountListPanel listPanel = null;
		private AccountView accountView = null;

		#region Component Designer generated code

		public event PaymentComponentSignalHandler PaymentComponentSignal;

		protected virtual void OnPaymentComponentSignal(PaymentComponentSignalType signal, Object param)
		{
			// Copies the event to a local first, so a handler removed between the null check and
			// the call cannot cause a NullReferenceException.
			PaymentComponentSignalHandler handler = PaymentComponentSignal;
			if (handler != null)
				handler(signal, param);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Panel panel1;
		private AccountGraphPanel2 accountGraphPanel21;
		private System.Windows.Forms.HelpProvider helpProvider;

		public AccountNavigation( AccountView view )
		{
			InitializeComponent();
			listPanel = view.ListPanel;
			accountView = view;
		}

		private void AccountNavigation_Load(object sender, System.EventArgs e)
		{
			// Checks radioButton1 on first load so the initial state matches the account setup
			// that follows; this call passes true, while the click handlers pass false.
			radioButton1.Checked=true;
			accountGraphPanel21.SetupAccountPanel(true);
		}

	
		private void radioButton2_Click(object sender, System.EventArgs e)
		{
			accountGraphPanel21.SetupCurrencyPanel(false);
		}

		private void radioButton1_Click(object sender, System.EventArgs e)
		{
			
			accountGraphPanel21.SetupAccountPanel(false);
		}

		public void ReloadComponent()
		{
			// Decides by radioButton2 alone, so any state where it is unchecked reloads the
			// account setup.
			if (radioButton2.Checked)
			{
				accountGraphPanel21.SetupCurrencyPanel(false);
			}
			else
			{
				accountGraphPanel21.SetupAccountPanel(false);
			}
		}

		#region PC API
		public AccountListPanel AccountListPanel
		{
			get { return listPanel; }
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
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

		#region Designer generierter Code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountNavigation));
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.accountGraphPanel21 = new ZalroRix.PaymentComponents.PCAccounts.Controls.AccountGraphPanel2();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Click += new System.EventHandler(this.radioButton1_Click);
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabStop = true;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Click += new System.EventHandler(this.radioButton2_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.accountGraphPanel21);
            this.panel1.Controls.Add(this.radioButton2);
            this.panel1.Controls.Add(this.radioButton1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // accountGraphPanel21
            // 
            resources.ApplyResources(this.accountGraphPanel21, "accountGraphPanel21");
            this.accountGraphPanel21.BackColor = System.Drawing.Color.White;
            this.accountGraphPanel21.Name = "accountGraphPanel21";
            // 
            // AccountNavigation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Name = "AccountNavigation";
            this.Load += new System.EventHandler(this.AccountNavigation_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
		#endregion
	}
}
