using System.Security.Cryptography.X509Certificates;

namespace NorviVo
{
	/// <summary>
	/// The certificates of the current user's personal store.
	/// </summary>
	internal class CertificateHelper
	{
		internal CertificateHelper()
		{
			var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
			Certificates = store.Certificates;
			store.Close();
		}

		internal X509Certificate2Collection Certificates { get; }

		internal X509Certificate2 this[int index] => Certificates[index];
	}
}
