/*
 * Decides whether the cloud feature is usable. The private flag must be set, the user context must
 * not report a 3PC product, and the stored product license must not be an open license.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.GUI.Classes
{
	public class CloudFeature
	{
		private static bool _isEnabled;
		private static bool? _isLicenseOpenLicense;
		public static bool IsEnabled
		{
			get
			{
				return _isEnabled && !UserContext.Instance.Is3PCProduct && !IsLicenseOpenLicense;
			}
		}
		private static bool IsLicenseOpenLicense
		{
			get
			{
				if (!_isLicenseOpenLicense.HasValue)
				{
					ProductInformation productInformation = ProductInformation.Get(DbOpenMode.Default);
					// A missing product record or a missing license counts as not open. The result
					// is cached in the nullable field, so the database is read only on first
					// access.
					_isLicenseOpenLicense = ((productInformation == null || !productInformation.License.HasValue) ? new bool?(false) : new bool?(ProductCodes.IsLicenseOpenLicense(productInformation.License.Value)));
				}
				return _isLicenseOpenLicense.Value;
			}
		}
	}
}
