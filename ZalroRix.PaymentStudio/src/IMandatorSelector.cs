namespace ZalroRix.PaymentStudio
{
	/// <summary>
	/// The main window's switch of the logged-in user and mandator, as the favourites call it.
	/// </summary>
	public interface IMandatorSelector
	{
		void SwitchUserAndMandator(bool userMUSTLogin, bool saveListViewSettings);

		void SwitchMandator();
	}
}
