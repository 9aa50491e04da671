/*
 * Builds a PayMaker registration record from locally stored product data and address data fetched
 * from the Nova license server. Get resolves the product info and URL services from the service
 * locator. Only when a license key and product GUID are both present does it start a background
 * task that fetches the address, copies each field with an empty-string fallback, and splits a
 * trailing house number off the street. Otherwise it returns a null task rather than a task
 * holding null.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
	using System;
	using System.Text.RegularExpressions;
	using System.Threading.Tasks;

	using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
	using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.Core.Log;
	using static ZalroRix.Shared.Core.NovaClient;

	internal class PayMakerRegistrationInfoService : ServiceBase, IPayMakerRegistrationInfoService
	{
		internal PayMakerRegistrationInfoService(IServiceLocator serviceLocator)
			: base(serviceLocator)
		{
		}

		public Task<PayMakerRegistrationInfoDto> Get()
		{
			var productInfoService = this.ServiceLocator.Resolve<IProductInfoService>();
			var productInfo = productInfoService.Get();
			var urlService = this.ServiceLocator.Resolve<IUrlService>();
			// Both the license key and the GUID are required: the key identifies the address on
			// the license server and the GUID becomes the record Id.
			if (productInfo != null && !string.IsNullOrEmpty(productInfo.LicenseKey) && !string.IsNullOrEmpty(productInfo.Guid))
			{
				try
				{
					AddressInfoDTO addressInfo = null;
					return Task.Factory.StartNew(() =>
						{
							// Runs on the task's thread, so the remote call does not block the
							// caller of Get.
							addressInfo = NovaClient.GetAddressInfoForPayMaker(urlService.NovaLicenseServer, productInfo.LicenseKey);

							if (addressInfo != null)
							{
								// Each ternary maps a null or empty source field to string.Empty,
								// so every string property of the result is non-null.
								var paymakerRegistrationInfo = new PayMakerRegistrationInfoDto
								{
									Id = new Guid(productInfo.Guid),
									LicenseKey = productInfo.LicenseKey,
									City = !string.IsNullOrEmpty(addressInfo.City) ? addressInfo.City : string.Empty,
									Email = !string.IsNullOrEmpty(addressInfo.EMail) ? addressInfo.EMail : string.Empty,
									CompanyName = !string.IsNullOrEmpty(addressInfo.Enterprise) ? addressInfo.Enterprise : string.Empty,
									Fax = !string.IsNullOrEmpty(addressInfo.Fax) ? addressInfo.Fax : string.Empty,
									FirstName = !string.IsNullOrEmpty(addressInfo.FirstName) ? addressInfo.FirstName : string.Empty,
									LastName = !string.IsNullOrEmpty(addressInfo.LastName) ? addressInfo.LastName : string.Empty,
									Street = !string.IsNullOrEmpty(addressInfo.Street) ? addressInfo.Street : string.Empty,
									HouseNumber = !string.IsNullOrEmpty(addressInfo.StreetNr) ? addressInfo.StreetNr : string.Empty,
									Phone = !string.IsNullOrEmpty(addressInfo.Tel) ? addressInfo.Tel : string.Empty,
									PostalCode = !string.IsNullOrEmpty(addressInfo.Zip) ? addressInfo.Zip : string.Empty
								};
								
								// Runs only when the street has text and no separate house number
								// came back, e.g. Street "Hauptstrasse 12" with empty StreetNr.
								if (!string.IsNullOrEmpty(paymakerRegistrationInfo.Street) && string.IsNullOrEmpty(paymakerRegistrationInfo.HouseNumber))
								{
									// Needs a space before the digits at the very end:
									// "Hauptstrasse 12" matches " 12", while "Hauptstrasse12" or
									// "Hauptstrasse 12a" are left unchanged.
									var regExp = new Regex(@" \d+$");
									var match = regExp.Match(paymakerRegistrationInfo.Street);
									if (match != null && match.Success)
									{
										// Trim drops the leading space of the match, so
										// HouseNumber becomes "12" and the replace below leaves
										// Street as "Hauptstrasse".
										paymakerRegistrationInfo.HouseNumber = match.Value.Trim();
										paymakerRegistrationInfo.Street = regExp.Replace(paymakerRegistrationInfo.Street, string.Empty);
									}
								}

								return paymakerRegistrationInfo;
							}

							// If the license server returns no address, the task completes with a
							// null result.
							return null;
						});
				}
				catch (Exception e)
				{
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "PayMakerRegistrationInfoService.Get() failed", e);
				}
			}

			return null;
		}
	}
}
