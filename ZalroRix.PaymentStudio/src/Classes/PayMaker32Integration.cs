using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.PayMaker32Interface;

namespace ZalroRix.PaymentStudio.Classes
{
	/// <summary>
	/// adds all PayMaker32 Integration functionality to Payment Studio.
	/// </summary>
	public sealed class PayMaker32Integration
	{
		#region Methods

		/// <summary>
		/// If PayMaker32Tools finds an installation, the warning appears only when
		/// firstProgrammStart is false. The Netbanking32Tools check runs only when that
		/// installation is absent.
		/// </summary>
		public static void ValidateInstallation(bool firstProgrammStart)
		{
			if (PayMaker32Tools.PayMaker32Installed())
			{
				if (!firstProgrammStart)
				{
					// Payment Studio cannot be loaded if PayMaker 32bit is still installed. Warn user
					DlgWarnPayMaker32.DisplayDialog();
				}
			}
			else if (Netbanking32Tools.OtherSELLAZANetBankingInstalled())
			{
				// Payment Studio can be loaded only if this version is installed
				DlgWarnNetbanking32.DisplayDialog();
			}
		}

		#endregion Methods
    }
}
