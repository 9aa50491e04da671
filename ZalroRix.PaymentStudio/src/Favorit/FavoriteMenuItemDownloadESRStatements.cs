using System;
using System.Drawing;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.PaymentComponents.PCSearch;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.PaymentComponents.PCAccounts;
using ZalroRix.PaymentComponents.PCAccounts.Classes;

namespace ZalroRix.PaymentStudio.Favorit
{
	/// <summary>
	/// Favorite menu item that downloads the ESR statements of the selected account
	/// </summary>
	internal class FavoriteMenuItemDownloadESRStatements : FavoriteMenuItemBase
	{
		#region Properties
		/// <summary>
		/// Text of the menu item
		/// </summary>
		protected override string TranslatedText
		{
			get
			{
				return FMI.ESRAktualisieren;
			}
		}
		/// <summary>
		/// Whether the menu item is available
		/// </summary>
		public override bool IsAvailable
		{
			get 
			{
				// Check if feature is available
				return UserContext.Instance.IsEnabled(Feature.ESR);
			}
		}
		/// <summary>
		/// Whether the menu item is enabled
		/// </summary>
		protected override bool IsEnabled
		{
			get 
			{
				// Check if user has permission
				return MandatorUserPermission.PermissionGranted(ComponentPermission.AvalAllAccounts) 
					&& MandatorUserPermission.PermissionGranted(ComponentPermission.AvalESRActivities);
			}
		}
		/// <summary>
		/// Icon of the menu item
		/// </summary>
		protected override Image Icon
		{
			get 
			{
				return Images.page_white_get;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Handle click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void ClickHandler(object sender, EventArgs e)
		{
			// The account panels are looked up only after the switch succeeds; a failed switch
			// throws instead of ignoring the click.
			bool switchedToAccount = PaymentComponentsManager.Instance.SwitchToAccountsView();

            if (switchedToAccount)
            {
                AccountButton accountButton = PaymentComponentsManager.Instance.AccountButton;

                // Every panel in this chain must exist. If any is missing, the click throws rather
                // than doing nothing.
                if (accountButton != null
                    && accountButton.AccountListPanel != null
                    && accountButton.AccountListPanel.DetailsPanel != null
                    && accountButton.AccountListPanel.DetailsPanel.AccountESRPanel != null
                    && accountButton.AccountListPanel.DetailsPanel.AccountStatementPanel != null)
                {
                    // When ESR is not enabled on the details panel, the user is asked to configure
                    // it and no download is attempted.
                    if (accountButton.AccountListPanel.DetailsPanel.EsrPanelEnabled)
                    {
                        // An empty account id means no ESR account is selected, and the click then
                        // has no effect.
                        if (accountButton.AccountListPanel.DetailsPanel.AccountESRPanel.AccountId != Guid.Empty)
                        {
                            new DownloadEsrStatementsManager(accountButton.AccountListPanel.DetailsPanel.AccountESRPanel).DownloadEsrStatements(accountButton.AccountListPanel.DetailsPanel.AccountESRPanel.AccountId);
                        }
                    }
                    else
                    {
                        accountButton.AccountListPanel.DetailsPanel.AccountStatementPanel.AskToConfigureEsr();
                    }
                }
                else
                {
                    throw new Exception("Could not find AccountESRPanel");
                }
            }
            else
            {
                throw new Exception("Could not switch to Accounts View");
            }
		}
		#endregion Methods
	}
}
