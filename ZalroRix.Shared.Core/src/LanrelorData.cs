/*
 * Holds license and customer data as plain settable string properties: identity, contact details
 * and postal address. Nothing is validated, and every property is null until it is set.
 */
using System;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Holds Lanrelor related data
	/// </summary>
	public class LanrelorData
	{
		public String LicenseId { get; set; }

		public String License { get; set; }

		public String CustomerId { get; set; }

		public String CustomerFirstName { get; set; }

		public String CustomerLastName { get; set; }

		public String CustomerEmail { get; set; }

		public String CustomerStreet { get; set; }

		public String CustomerStreetNumber { get; set; }

		public String CustomerCity { get; set; }

		public String CustomerPostalCode { get; set; }

		public String CustomerTel { get; set; }

		public String CustomerCompany { get; set; }

		public String CustomerTitle { get; set; }

		public String CustomerFax { get; set; }

	}
}
