/*
 * Maps a beneficiary record's flat fields to and from the AddressBase model in the same way as the
 * bank variant, except that there is no Country property: the unstructured path uses only the four
 * free-text lines. GetBeneficiaryAddress chooses the field group by BenAddressType, and
 * SetBeneficiaryAddress writes a model back and records its type. GetBeneficiaryName picks a
 * display name from whichever group is active. The internal helpers fill or blank the four legacy
 * lines for structured and international records.
 */
using System.Collections.Generic;

namespace ZalroRix.Shared.Core.StructuredAddress
{
	public static class BeneficiaryAddressExtensions
	{
		/// <summary>
		/// Precondition: beneficiary must not be null. True only for Structured and International.
		/// </summary>
		public static bool IsBeneficiaryAddressAlreadyStructured(this IBeneficiaryAddress beneficiary)
		{
			return beneficiary.BenAddressType == AddressType.Structured || beneficiary.BenAddressType == AddressType.International;
		}

		/// <summary>
		/// Returns the non-blank lines only, in order. Unlike the bank variant, no country line is
		/// appended. A null beneficiary gives an empty list.
		/// </summary>
		public static List<string> GetBeneficiaryAddressAsUnstructuredLines(this IBeneficiaryAddress beneficiary)
		{
			var lines = new List<string>();
			if (beneficiary != null)
			{
				if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr1))
				{
					lines.Add(beneficiary.BenAddr1);
				}
				if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr2))
				{
					lines.Add(beneficiary.BenAddr2);
				}
				if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr3))
				{
					lines.Add(beneficiary.BenAddr3);
				}
				if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr4))
				{
					lines.Add(beneficiary.BenAddr4);
				}
			}

			return lines;
		}

		/// <summary>
		/// Blank fields are skipped, so the output keeps its defaults. Unknown, unlisted types and
		/// a null beneficiary give null.
		/// </summary>
		public static AddressBase GetBeneficiaryAddress(this IBeneficiaryAddress beneficiary)
		{
			if (beneficiary != null)
			{
				switch (beneficiary.BenAddressType)
				{
					case AddressType.International:
						{
							var output = new InternationalAddress();

							if (!string.IsNullOrWhiteSpace(beneficiary.BenName))
							{
								output.Name = beneficiary.BenName;
							}

							if (!string.IsNullOrWhiteSpace(beneficiary.BenAdrLine1))
							{
								output.AddressLine1 = beneficiary.BenAdrLine1;
							}

							if (!string.IsNullOrWhiteSpace(beneficiary.BenAdrLine2))
							{
								output.AddressLine2 = beneficiary.BenAdrLine2;
							}

							if (!string.IsNullOrWhiteSpace(beneficiary.BenCtry))
							{
								output.CountryCode = beneficiary.BenCtry;
							}
							return output;
						}

					case AddressType.Unstructured:
						{
							var lines = new List<string>();
							if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr1))
							{
								lines.Add(beneficiary.BenAddr1);
							}
							if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr2))
							{
								lines.Add(beneficiary.BenAddr2);
							}
							if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr3))
							{
								lines.Add(beneficiary.BenAddr3);
							}
							if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr4))
							{
								lines.Add(beneficiary.BenAddr4);
							}

							// The parser receives only the address lines, so any country it
							// reports must come from the line text itself.
							return UnstructuredAddressParser.Parse(lines);
						}

					case AddressType.Structured:
						{
							var output = new StructuredAddress();
							if (!string.IsNullOrWhiteSpace(beneficiary.BenName))
							{
								output.Name = beneficiary.BenName;
							}
							if (!string.IsNullOrWhiteSpace(beneficiary.BenStrtNm))
							{
								output.StreetName = beneficiary.BenStrtNm;
							}
							if (!string.IsNullOrWhiteSpace(beneficiary.BenBldgNb))
							{
								output.BuildingNumber = beneficiary.BenBldgNb;
							}
							if (!string.IsNullOrWhiteSpace(beneficiary.BenPstCd))
							{
								output.PostCode = beneficiary.BenPstCd;
							}
							if (!string.IsNullOrWhiteSpace(beneficiary.BenTwnNm))
							{
								output.TownName = beneficiary.BenTwnNm;
							}
							if (!string.IsNullOrWhiteSpace(beneficiary.BenCtry))
							{
								output.CountryCode = beneficiary.BenCtry;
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
		/// Precondition: beneficiary must not be null. Returns the first non-blank candidate for
		/// the active type. International tries BenName, then BenAdrLine1, then BenAdrLine2.
		/// Unstructured takes the first non-blank of BenAddr1 to BenAddr4; for example, a blank
		/// BenAddr1 and a filled BenAddr2 return BenAddr2. Structured uses BenName only. Every
		/// other case returns an empty string.
		/// </summary>
		public static string GetBeneficiaryName(this IBeneficiaryAddress beneficiary)
		{
			switch (beneficiary.BenAddressType)
			{
				case AddressType.International:
					if (!string.IsNullOrWhiteSpace(beneficiary.BenName))
					{
						return beneficiary.BenName;
					}
					else if (!string.IsNullOrWhiteSpace(beneficiary.BenAdrLine1))
					{
						return beneficiary.BenAdrLine1;
					}
					else if (!string.IsNullOrWhiteSpace(beneficiary.BenAdrLine2))
					{
						return beneficiary.BenAdrLine2;
					}
					break;
				case AddressType.Unstructured:
					if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr1))
					{
						return beneficiary.BenAddr1;
					}
					else if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr2))
					{
						return beneficiary.BenAddr2;
					}
					else if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr3))
					{
						return beneficiary.BenAddr3;
					}
					else if (!string.IsNullOrWhiteSpace(beneficiary.BenAddr4))
					{
						return beneficiary.BenAddr4;
					}
					break;
				case AddressType.Structured:
					if (!string.IsNullOrWhiteSpace(beneficiary.BenName))
					{
						return beneficiary.BenName;
					}
					break;
				case AddressType.Unknown:
				default:
					break;
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns true when the record was written, and also when address is null, in which case
		/// nothing changes. Returns false for a null beneficiary or an unmatched subtype. Only the
		/// matched group's fields are replaced.
		/// </summary>
		public static bool SetBeneficiaryAddress(this IBeneficiaryAddress beneficiary, AddressBase address)
		{
			if (beneficiary != null)
			{
				if (address == null)
				{
					return true;
				}

				switch (address)
				{
					case InternationalAddress internationalAddress:
						{
							beneficiary.BenAddressType = internationalAddress.Type;
							beneficiary.BenName = internationalAddress.Name;
							beneficiary.BenAdrLine1 = internationalAddress.AddressLine1;
							beneficiary.BenAdrLine2 = internationalAddress.AddressLine2;
							beneficiary.BenCtry = internationalAddress.CountryCode;
							return true;
						}

					case StructuredAddress structuredAddress:
						{
							beneficiary.BenAddressType = structuredAddress.Type;
							beneficiary.BenName = structuredAddress.Name;
							beneficiary.BenStrtNm = structuredAddress.StreetName;
							beneficiary.BenBldgNb = structuredAddress.BuildingNumber;
							beneficiary.BenPstCd = structuredAddress.PostCode;
							beneficiary.BenTwnNm = structuredAddress.TownName;
							beneficiary.BenCtry = structuredAddress.CountryCode;
							return true;
						}

					case UnstructuredAddress unstructuredAddress:
						{
							// The unstructured model's CountryCode is not stored anywhere on the
							// beneficiary in this branch.
							beneficiary.BenAddressType = unstructuredAddress.Type;
							beneficiary.BenAddr1 = unstructuredAddress.AddressLine1;
							beneficiary.BenAddr2 = unstructuredAddress.AddressLine2;
							beneficiary.BenAddr3 = unstructuredAddress.AddressLine3;
							beneficiary.BenAddr4 = unstructuredAddress.AddressLine4;
							return true;
						}

					default:
						break;
				}
			}

			return false;
		}

		#region Internal

		/// <summary>
		/// Applies to Structured and International records only. It converts the rebuilt model with
		/// ToUnstructuredAddress and overwrites all four legacy lines, using an empty string for
		/// each missing line so no old text survives.
		/// </summary>
		internal static void SetUnstructuredAddressFieldsIfRequired(this IBeneficiaryAddress beneficiary)
		{
			if (beneficiary != null && (beneficiary.BenAddressType != AddressType.Unknown && beneficiary.BenAddressType != AddressType.Unstructured))
			{
				var newAddress = beneficiary.GetBeneficiaryAddress();
				var unstructuredAddress = newAddress?.ToUnstructuredAddress();
				if (newAddress != null && unstructuredAddress != null)
				{
					if (!string.IsNullOrEmpty(unstructuredAddress.AddressLine1))
					{
						beneficiary.BenAddr1 = unstructuredAddress.AddressLine1;
					}
					else
					{
						beneficiary.BenAddr1 = string.Empty;
					}

					if (!string.IsNullOrEmpty(unstructuredAddress.AddressLine2))
					{
						beneficiary.BenAddr2 = unstructuredAddress.AddressLine2;
					}
					else
					{
						beneficiary.BenAddr2 = string.Empty;
					}

					if (!string.IsNullOrEmpty(unstructuredAddress.AddressLine3))
					{
						beneficiary.BenAddr3 = unstructuredAddress.AddressLine3;
					}
					else
					{
						beneficiary.BenAddr3 = string.Empty;
					}

					if (!string.IsNullOrEmpty(unstructuredAddress.AddressLine4))
					{
						beneficiary.BenAddr4 = unstructuredAddress.AddressLine4;
					}
					else
					{
						beneficiary.BenAddr4 = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Blanks the four legacy lines only for Structured or International records with a
		/// non-empty BenName; all other records are left unchanged.
		/// </summary>
		internal static void ClearObsoleteBeneficiaryFields(this IBeneficiaryAddress beneficiary)
		{
			if (beneficiary != null && (beneficiary.BenAddressType != AddressType.Unknown && beneficiary.BenAddressType != AddressType.Unstructured) && !string.IsNullOrEmpty(beneficiary.BenName))
			{
				beneficiary.BenAddr1 = string.Empty;
				beneficiary.BenAddr2 = string.Empty;
				beneficiary.BenAddr3 = string.Empty;
				beneficiary.BenAddr4 = string.Empty;
			}
		}

		#endregion
	}
}
