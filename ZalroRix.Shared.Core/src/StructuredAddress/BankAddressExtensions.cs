/*
 * Converts a bank record between its flat field sets and the AddressBase model. GetBankAddress
 * reads the field group chosen by BankAddressType into an InternationalAddress, a
 * StructuredAddress or a parsed unstructured address. SetBankAddress writes one of these back and
 * records its type. For unstructured data, the four free-text lines plus a Country property found
 * by reflection form the line list; GetCountry and SetCountry do that reflection, and both pass
 * values through IsAValidCountryCode. The internal helpers copy a structured or international
 * address into the four legacy lines, or blank those lines.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZalroRix.Shared.Core.StructuredAddress
{
	public static class BankAddressExtensions
	{
		/// <summary>
		/// Precondition: bank must not be null, since its type is read directly. True for
		/// Structured and International; Unstructured and Unknown give false.
		/// </summary>
		public static bool IsBankAddressAlreadyStructured(this IBankAddress bank)
		{
			return bank.BankAddressType == AddressType.Structured || bank.BankAddressType == AddressType.International;
		}

		public static List<string> GetBankAddressAsUnstructuredLines(this IBankAddress bank)
		{
			var lines = new List<string>();
			if (bank != null)
			{
				if (!string.IsNullOrWhiteSpace(bank.BankAddr1))
				{
					lines.Add(bank.BankAddr1);
				}
				if (!string.IsNullOrWhiteSpace(bank.BankAddr2))
				{
					lines.Add(bank.BankAddr2);
				}
				if (!string.IsNullOrWhiteSpace(bank.BankAddr3))
				{
					lines.Add(bank.BankAddr3);
				}
				if (!string.IsNullOrWhiteSpace(bank.BankAddr4))
				{
					lines.Add(bank.BankAddr4);
				}
				var country = GetCountry(bank);
				if (!string.IsNullOrWhiteSpace(country))
				{
					lines.Add(country);
				}
			}

			return lines;
		}

		/// <summary>
		/// Picks the field group by BankAddressType, and blank source fields are skipped so the
		/// output keeps its defaults. Unknown, any unlisted type and a null bank all give null.
		/// </summary>
		public static AddressBase GetBankAddress(this IBankAddress bank)
		{
			if (bank != null)
			{
				switch (bank.BankAddressType)
				{
					case AddressType.International:
						{
							var output = new InternationalAddress();

							if (!string.IsNullOrWhiteSpace(bank.BankName))
							{
								output.Name = bank.BankName;
							}

							if (!string.IsNullOrWhiteSpace(bank.BankAdrLine1))
							{
								output.AddressLine1 = bank.BankAdrLine1;
							}

							if (!string.IsNullOrWhiteSpace(bank.BankAdrLine2))
							{
								output.AddressLine2 = bank.BankAdrLine2;
							}

							if (!string.IsNullOrWhiteSpace(bank.BankCtry))
							{
								output.CountryCode = bank.BankCtry;
							}
							return output;
						}

					case AddressType.Unstructured:
						{
							// Builds the same line list as GetBankAddressAsUnstructuredLines, and
							// the parser then splits it into fields.
							var lines = new List<string>();
							if (!string.IsNullOrWhiteSpace(bank.BankAddr1))
							{
								lines.Add(bank.BankAddr1);
							}
							if (!string.IsNullOrWhiteSpace(bank.BankAddr2))
							{
								lines.Add(bank.BankAddr2);
							}
							if (!string.IsNullOrWhiteSpace(bank.BankAddr3))
							{
								lines.Add(bank.BankAddr3);
							}
							if (!string.IsNullOrWhiteSpace(bank.BankAddr4))
							{
								lines.Add(bank.BankAddr4);
							}
							var country = GetCountry(bank);
							if (!string.IsNullOrWhiteSpace(country))
							{
								lines.Add(country);
							}
							return UnstructuredAddressParser.Parse(lines);
						}

					case AddressType.Structured:
						{
							var output = new StructuredAddress();

							if (!string.IsNullOrWhiteSpace(bank.BankName))
							{
								output.Name = bank.BankName;
							}
							if (!string.IsNullOrWhiteSpace(bank.BankStrtNm))
							{
								output.StreetName = bank.BankStrtNm;
							}
							if (!string.IsNullOrWhiteSpace(bank.BankBldgNb))
							{
								output.BuildingNumber = bank.BankBldgNb;
							}
							if (!string.IsNullOrWhiteSpace(bank.BankPstCd))
							{
								output.PostCode = bank.BankPstCd;
							}
							if (!string.IsNullOrWhiteSpace(bank.BankTwnNm))
							{
								output.TownName = bank.BankTwnNm;
							}
							if (!string.IsNullOrWhiteSpace(bank.BankCtry))
							{
								output.CountryCode = bank.BankCtry;
							}

							return output;
						}

					case AddressType.Unknown:
					default:
						break;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns true when the record was written, and also when address is null, in which case
		/// nothing changes. Returns false for a null bank or an AddressBase subtype not matched
		/// below. Only the fields of the matched group are overwritten; the other groups keep their
		/// old values.
		/// </summary>
		public static bool SetBankAddress(this IBankAddress bank, AddressBase address)
		{
			if (bank != null)
			{
				if (address == null)
				{
					return true;
				}

				switch (address)
				{
					case InternationalAddress internationalAddress:
						{
							bank.BankAddressType = internationalAddress.Type;
							bank.BankName = internationalAddress.Name;
							bank.BankAdrLine1 = internationalAddress.AddressLine1;
							bank.BankAdrLine2 = internationalAddress.AddressLine2;
							bank.BankCtry = internationalAddress.CountryCode;
							return true;
						}

					case StructuredAddress structuredAddress:
						{
							bank.BankAddressType = structuredAddress.Type;
							bank.BankName = structuredAddress.Name;
							bank.BankStrtNm = structuredAddress.StreetName;
							bank.BankBldgNb = structuredAddress.BuildingNumber;
							bank.BankPstCd = structuredAddress.PostCode;
							bank.BankTwnNm = structuredAddress.TownName;
							bank.BankCtry = structuredAddress.CountryCode;
							return true;
						}

					case UnstructuredAddress unstructuredAddress:
						{
							bank.BankAddressType = unstructuredAddress.Type;
							bank.BankAddr1 = unstructuredAddress.AddressLine1;
							bank.BankAddr2 = unstructuredAddress.AddressLine2;
							bank.BankAddr3 = unstructuredAddress.AddressLine3;
							bank.BankAddr4 = unstructuredAddress.AddressLine4;
							// The country goes to the reflected Country property only if it passes
							// IsAValidCountryCode; otherwise the old Country value stays.
							SetCountry(bank, unstructuredAddress.CountryCode);
							return true;
						}

					default:
						break;
				}
			}

			return false;
		}

		/// <summary>
		/// Looks up a public string property named Country on the runtime type. The trimmed value
		/// is returned only if it is a valid code, so ' CH ' yields 'CH'. A missing property, a
		/// non-string type, or a null or invalid value gives an empty string.
		/// </summary>
		public static string GetCountry(object entity)
		{
			if (entity != null)
			{
				var countryProp = entity.GetType().GetProperty("Country");

				if (countryProp != null && countryProp.PropertyType == typeof(string))
				{
					var countryStr = countryProp.GetValue(entity) as string;
					if (countryStr.IsAValidCountryCode())
					{
						return countryStr.Trim();
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Writes only when the value is a valid code and Country is a string property with a
		/// public setter; otherwise it does nothing.
		/// </summary>
		public static void SetCountry(object entity, string countryValue)
		{
			if (entity != null && !string.IsNullOrWhiteSpace(countryValue) && countryValue.IsAValidCountryCode())
			{
				var countryProp = entity.GetType().GetProperty("Country");
				if (countryProp != null && countryProp.PropertyType == typeof(string) && countryProp.GetSetMethod() != null)
				{
					countryProp.SetValue(entity, countryValue.Trim());
				}
			}
		}

		#region Internal

		/// <summary>
		/// Applies to Structured and International records only. It rebuilds the model, converts it
		/// with ToUnstructuredAddress and overwrites all four legacy lines, writing an empty string
		/// for each missing line so that no stale text remains.
		/// </summary>
		internal static void SetUnstructuredAddressFieldsIfRequired(this IBankAddress bankAddress)
		{
			if (bankAddress != null && (bankAddress.BankAddressType != AddressType.Unknown && bankAddress.BankAddressType != AddressType.Unstructured))
			{
				var newAddress = bankAddress.GetBankAddress();
				var unstructuredAddress = newAddress?.ToUnstructuredAddress();
				if (newAddress != null && unstructuredAddress != null)
				{
					if (!string.IsNullOrEmpty(unstructuredAddress.AddressLine1))
					{
						bankAddress.BankAddr1 = unstructuredAddress.AddressLine1;
					}
					else
					{
						bankAddress.BankAddr1 = string.Empty;
					}

					if (!string.IsNullOrEmpty(unstructuredAddress.AddressLine2))
					{
						bankAddress.BankAddr2 = unstructuredAddress.AddressLine2;
					}
					else
					{
						bankAddress.BankAddr2 = string.Empty;
					}

					if (!string.IsNullOrEmpty(unstructuredAddress.AddressLine3))
					{
						bankAddress.BankAddr3 = unstructuredAddress.AddressLine3;
					}
					else
					{
						bankAddress.BankAddr3 = string.Empty;
					}

					if (!string.IsNullOrEmpty(unstructuredAddress.AddressLine4))
					{
						bankAddress.BankAddr4 = unstructuredAddress.AddressLine4;
					}
					else
					{
						bankAddress.BankAddr4 = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Blanks the four legacy lines only for Structured or International records that carry a
		/// BankName. Unknown or Unstructured records, and records with an empty name, are left
		/// untouched.
		/// </summary>
		internal static void ClearObsoleteBankAddressFields(this IBankAddress bankAddress)
		{
			if (bankAddress != null && (bankAddress.BankAddressType != AddressType.Unknown && bankAddress.BankAddressType != AddressType.Unstructured) && !string.IsNullOrEmpty(bankAddress.BankName))
			{
				bankAddress.BankAddr1 = string.Empty;
				bankAddress.BankAddr2 = string.Empty;
				bankAddress.BankAddr3 = string.Empty;
				bankAddress.BankAddr4 = string.Empty;
			}
		}

		#endregion
	}
}
