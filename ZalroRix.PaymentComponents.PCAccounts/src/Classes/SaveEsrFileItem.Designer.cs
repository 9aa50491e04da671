namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
	#region SaveFileItem

	public class SaveEsrFileItem
	{
		public SaveEsrFileItem(string id, string filename)
		{
			this.id = id;
			this.filename = filename;
		}

		private string id;
		public string Id
		{
			get { return id; }
		}

		private string filename;
		public string Filename
		{
			get { return filename; }
		}
	}
	#endregion SaveFileItem
}
