namespace ZalroRix.PaymentComponents.PCConfig
{
	/// <summary>
	/// Delegate für Aufruf von den VSTA Componenten in den Host.
	/// </summary>
	public delegate void ConfigurationComponentEventHandler(string componentName);

	/// <summary>
	/// These parameterless delegates only signal that something changed or was requested; handlers
	/// fetch any data themselves.
	/// </summary>
	public delegate void CommonPropertiesEventHandler();
	public delegate void LoginToWinFibuEventHandler();

	public delegate void AccountMandatorEventHandler();
	public delegate void ClientEventHandler();
	public delegate void ContractEventHandler();
	public delegate void MandatorEventHandler();
	public delegate void UserEventHandler();

	public delegate void RefreshColorHandler();

}
