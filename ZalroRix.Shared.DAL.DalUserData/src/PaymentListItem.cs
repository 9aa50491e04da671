/*
 * Stores and edits payment-list items in the user-data database, and builds new items from legacy
 * import records. The UpdatwelleTro overloads are the single write path: they create or load a
 * row, copy every payment field onto it, save it and return its key. AddFromHashtable reads one
 * import record, picks a payment type from its ZA code, and hands the cleaned-up fields to the
 * string-address overload. The delete, paste and load helpers share the same pattern: they clear
 * UserContext.Instance.LastErrorMessage first, then report failure through it plus a Guid.Empty,
 * false or null result. Saves go through an override that routes the first call into a retry
 * helper.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Data;

	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using System.Diagnostics;
	using System.Threading;
	using System.Xml.Serialization;
	using ZalroRix.Shared.DAL.DalShared;
	using ZalroRix.Shared.DAL.DalUserData.Extensions;
	using System.Data.Common;
	using System.Runtime.Serialization;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.Core.StructuredAddress;
	using SELLAZA.CoreLib;


	/// <summary>
	/// A payment-list item entity on top of the generated esPaymentListItem base; it also serves as
	/// the bank and beneficiary address holder through the three address interfaces.
	/// </summary>
	[Serializable]
	[XmlType("PaymentListItem")]
	[DataContract]
	[DebuggerDisplay("Data = {Debug}")]
	public class PaymentListItem : esPaymentListItem, IPaymentAddresses, IBeneficiaryAddress, IBankAddress
	{

		/// <summary>
		/// Creates a new row when paymentListItemId is Guid.Empty, otherwise overwrites the
		/// existing row, and returns the saved key; on a missing row or any exception it returns
		/// Guid.Empty and leaves the reason in LastErrorMessage. Both address blocks are stored as
		/// four raw lines with their address type set to Undefined.
		/// </summary>
		public static Guid UpdatwelleTro(Guid paymentListItemId,
			Guid paymentListId, Constants.PaymentType paymentType, Guid lDSNLastkonto, Guid? categoryId, string strBuchungstext,
			string strBankAddr1, string strBankAddr2, string strBankAddr3, string strBankAddr4,
			string strAdresse1, string strAdresse2, string strAdresse3, string strAdresse4, string strEndKonto,
			string strBC, string strBankkonto, string strBIC, string strWhr, string strBetrag, string strReferenz,
			string strMessage, PaymentFlag flag, bool abroad, string moreInstructions, string country,
			string fibuSoll, string fibuHaben, string qrCode = null, int? qrCreatedManually = 0)
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				PaymentListItem pli = new PaymentListItem(KindOfDB.UserData, DbOpenMode.ReadWrite);

				// Guid.Empty means "insert": AddNew assigns a fresh key, so the key is known
				// before Save and can be returned afterwards.
				if (paymentListItemId == Guid.Empty)
				{
					pli.AddNew();
				}
				else if (!pli.LoadByPrimaryKey(paymentListItemId))
				{
					UserContext.Instance.LastErrorMessage = ZalroRix.Shared.DAL.DalUserData.Strings.String1;
					return Guid.Empty;
				}

				pli.PaymentListId = paymentListId;
				pli.AccountId = lDSNLastkonto;
				pli.CategoryId = categoryId;
				pli.PaymentType = (short)paymentType;
				pli.Bookingtext = strBuchungstext;
				pli.BankAddr1 = strBankAddr1;
				pli.BankAddr2 = strBankAddr2;
				pli.BankAddr3 = strBankAddr3;
				pli.BankAddr4 = strBankAddr4;
				pli.BankAddressType = AddressType.Undefined;
				pli.BenAddr1 = strAdresse1;
				pli.BenAddr2 = strAdresse2;
				pli.BenAddr3 = strAdresse3;
				pli.BenAddr4 = strAdresse4;
				pli.BenAddressType = AddressType.Undefined;
				pli.BenAccount = strEndKonto;
				int bc = 0;
				// A blank or non-numeric BC, or one of 0 or below, is stored as null; for example
				// "" fails to parse and leaves bc at 0, giving null, while "1234" is stored as
				// 1234.
				int.TryParse(strBC, out bc);
				pli.BankBC = (bc > 0 ? (int?)bc : null);
				pli.BankAccount = strBankkonto;
				pli.BankBIC = strBIC;
				pli.ComReference = strReferenz;
				pli.Message = strMessage;
				pli.Flag = (int)flag;
				pli.Currency = strWhr;
				// The amount arrives with "." as its decimal point and is converted with the
				// current culture, so "." is first swapped for that culture's separator; with ","
				// as the separator, "12.50" becomes "12,50" and parses as 12.5. A string that
				// still cannot be parsed throws and ends in the catch below.
				strBetrag = strBetrag.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				pli.Amount = Convert.ToDecimal(strBetrag);
				pli.Abroad = abroad;
				pli.BankInstruction = moreInstructions;
				pli.Country = country;
				pli.CMFibuSoll = fibuSoll;
				pli.CMFibuHaben = fibuHaben;
				pli.QRCode = qrCode;
				pli.QRManuallyCreated = qrCreatedManually;

				// Save goes through the retrying override further down.
				pli.Save();

				if (pli.PaymentListItemId != null)
					return pli.PaymentListItemId.Value;

				return Guid.Empty;
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Same flow as the overload above, except the two addresses come in as AddressBase objects
		/// and are written through SetBeneficiaryAddress and SetBankAddress instead of four raw
		/// lines each.
		/// </summary>
		public static Guid UpdatwelleTro(Guid paymentListItemId,
			Guid paymentListId, Constants.PaymentType paymentType, Guid lDSNLastkonto, Guid? categoryId, string strBuchungstext,
			AddressBase bankAddress, AddressBase beneficiaryAddress,
			string strEndKonto,
			string strBC, string strBankkonto, string strBIC, string strWhr, string strBetrag, string strReferenz,
			string strMessage, PaymentFlag flag, bool abroad, string moreInstructions, string country,
			string fibuSoll, string fibuHaben, string qrCode = null, int? qrCreatedManually = 0)
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				PaymentListItem pli = new PaymentListItem(KindOfDB.UserData, DbOpenMode.ReadWrite);

				if (paymentListItemId == Guid.Empty)
				{
					pli.AddNew();
				}
				else if (!pli.LoadByPrimaryKey(paymentListItemId))
				{
					UserContext.Instance.LastErrorMessage = ZalroRix.Shared.DAL.DalUserData.Strings.String1;
					return Guid.Empty;
				}

				pli.PaymentListId = paymentListId;
				pli.AccountId = lDSNLastkonto;
				pli.CategoryId = categoryId;
				pli.PaymentType = (short)paymentType;
				pli.Bookingtext = strBuchungstext;
				pli.SetBeneficiaryAddress(beneficiaryAddress);
				pli.SetBankAddress(bankAddress);
				pli.BenAccount = strEndKonto;
				int bc = 0;
				int.TryParse(strBC, out bc);
				pli.BankBC = (bc > 0 ? (int?)bc : null);
				pli.BankAccount = strBankkonto;
				pli.BankBIC = strBIC;
				pli.ComReference = strReferenz;
				pli.Message = strMessage;
				pli.Flag = (int)flag;
				pli.Currency = strWhr;
				strBetrag = strBetrag.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				pli.Amount = Convert.ToDecimal(strBetrag);
				pli.Abroad = abroad;
				pli.BankInstruction = moreInstructions;
				pli.Country = country;
				pli.CMFibuSoll = fibuSoll;
				pli.CMFibuHaben = fibuHaben;
				pli.QRCode = qrCode;
				// Passing 3 for qrCreatedManually leaves the column as it is on the loaded row;
				// any other value, null included, is written through.
				if (qrCreatedManually != 3)
				{
					pli.QRManuallyCreated = qrCreatedManually;
				}
				pli.Save();

				if (pli.PaymentListItemId != null)
					return pli.PaymentListItemId.Value;

				return Guid.Empty;
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Leaves the connection as the base class sets it up; the other two constructors point it
		/// at a database through DalDBManager.
		/// </summary>
		public PaymentListItem()
		{
		}

		/// <summary>
		/// Always opens the connection in read-only mode.
		/// </summary>
		public PaymentListItem(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public PaymentListItem(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Loads every item whose key is in guids with a single IN query on a read-write
		/// connection. Returns null when the keys convert to null or when no row matches, so
		/// callers treat "nothing found" and "nothing asked for" the same way.
		/// </summary>
		private static PaymentListItemCollection GetCollectionFromGuidArray(Guid[] guids)
		{
			string[] stringGuids = guids.ToStrings();

			if (stringGuids != null)
			{
				PaymentListItemCollection coll = new PaymentListItemCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
				coll.Query.Where(coll.Query.PaymentListItemId.In(stringGuids));
				if (coll.Query.Load())
				{
					return coll;
				}
			}
			return null;
		}

		/// <summary>
		/// Delete multiple records by primary key.
		/// </summary>
		/// <param name="DSNs">Primary keys</param>
		public static bool Delete(Guid[] DSNs)
		{
			// Returns true even when none of the keys matched, because a null collection just
			// skips the delete; only an exception yields false.
			UserContext.Instance.LastErrorMessage = string.Empty;
			try
			{
				PaymentListItemCollection coll = GetCollectionFromGuidArray(DSNs);

				if (coll != null)
				{
					coll.MarkAllAsDeleted();
					coll.Save();
				}
				return true;
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Copies the given items into another payment list as new rows and leaves the originals
		/// unchanged. Exceptions are not caught here and reach the caller.
		/// </summary>
		public static void Paste(Guid[] DSNs, Guid paymentListId)
		{
			PaymentListItemCollection coll = GetCollectionFromGuidArray(DSNs);

			if (coll != null)
			{
				// Iterates a clone so that the collection receiving the new rows is not the one
				// being enumerated.
				foreach (var item in coll.Clone())
				{
					PaymentListItem newItem = coll.AddNew();
					DalDBManager.CopyValues(item, newItem, false);
					newItem.PaymentListId = paymentListId;
					// A fresh key makes each copy an insert rather than an update of the source
					// row.
					newItem.PaymentListItemId = Guid.NewGuid();
				}
				coll.Save();
			}
		}

		/// <summary>
		/// Deletes the single row whose primary key matches the given id; if no row is found it
		/// returns false and sets LastErrorMessage to the not-found text.
		/// </summary>
		public static bool DeletwelleTroListItem(Guid paymentListId)
		{
			UserContext.Instance.LastErrorMessage = "";
			PaymentListItem pli = new PaymentListItem(KindOfDB.UserData, DbOpenMode.ReadWrite);
			try
			{
				if (pli.LoadByPrimaryKey(paymentListId))
				{
					pli.MarkAsDeleted();
					pli.Save();
					return true;
				}
				else
				{
					UserContext.Instance.LastErrorMessage = ZalroRix.Shared.DAL.DalUserData.Strings.String1;
					return false;
				}
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}


		/// <summary>
		/// Read-only load that returns null when no row matches; unlike Load, exceptions are not
		/// caught here.
		/// </summary>
		public static PaymentListItem GetItemFromId(Guid paymentListItemId)
		{
			PaymentListItem pli = new PaymentListItem(KindOfDB.UserData);
			if (pli.LoadByPrimaryKey(paymentListItemId))
				return pli;
			else
				return null;
		}

		/// <summary>
		/// Turns one legacy import record into a new item in the given list and returns its key, or
		/// Guid.Empty when accountId is empty, the ZA code matches no branch, or anything throws. A
		/// missing key in fields yields null, so its ToString call throws and ends in the catch.
		/// Only the first branch that matches ZA runs, and each one returns.
		/// </summary>
		public static Guid AddFromHashtable(Guid accountId, Guid playmentListId, Hashtable fields)
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				// A currency of "0", empty, or the listed marker value falls back to CHF, and the
				// legacy code WIR is stored as CHW.
				string currency = fields["WAEHRUNG"].ToString();
				if (currency == "0" || currency == null || currency.Length == 0 || currency == "0\xFF\xFF")
					currency = "CHF";
				if (currency == "WIR")
					currency = "CHW";

				if (accountId != Guid.Empty)
				{
					PaymentFlag flag = PaymentFlag.None;
					// Adresse(n) bilden
					string strA1, strA2, strA3, strA4;

					strA1 = fields["BANKADDR1"].ToString();
					strA2 = fields["BANKADDR2"].ToString();
					strA3 = fields["BANKADDR3"].ToString();
					// The postcode and town are joined into the fourth line before the lines are
					// passed to StackAdresse; a missing postcode leaves just the town after the
					// Trim.
					strA4 = string.Format("{0} {1}", fields["BANKPLZ"].ToString(), fields["BANKORT"].ToString()).Trim();
					Utilities.StackAdresse(ref strA1, ref strA2, ref strA3, ref strA4);

					// A filled first line with an empty second line gets the placeholder town line
					// "1000" plus String9, so the address always has at least two lines.
					if (strA1.Trim().Length > 0 && strA2.Trim().Length == 0)
					{
						// Adresse1 gefüllt, Adresse2 ist leer
						strA2 = string.Format("1000 {0}", Strings.String9);
					}

					string strE1, strE2, strE3, strE4;
					strE1 = fields["ENDADDR1"].ToString();
					strE2 = fields["ENDADDR2"].ToString();
					strE3 = fields["ENDADDR3"].ToString();

					strE4 = string.Format("{0} {1}", fields["ENDPLZ"].ToString(), fields["ENDORT"].ToString()).Trim();

					Utilities.StackAdresse(ref strE1, ref strE2, ref strE3, ref strE4);

					if (strE1.Trim().Length > 0 && strE2.Trim().Length == 0)
					{
						// Adresse1 gefüllt, Adresse2 ist leer
						strE2 = string.Format("1000 {0}", Strings.String9);
					}

					// ZA "B" becomes a zb payment with no bank data; the reference number is
					// formatted together with the account only when REFNUM is present.
					if (fields["ZA"].ToString() == "B")
					{
						/* Überweisung = zb */
						return UpdatwelleTro(
							Guid.Empty,
							playmentListId,
							Constants.PaymentType.zb,
							accountId,
							null,
							fields["BUCHUNG"].ToString(),
							strA1, strA2, strA3, strA4,
							strE1, strE2, strE3, strE4,
							ESRFunc.TransferFormatTN(fields["ENDKONTO"].ToString()),
							string.Empty,
							string.Empty,
							string.Empty,
							currency,
							fields["BETRAG"].ToString(),
							fields["REFNUM"].ToString().Length > 0 ? ESRFunc.TransferFormatRN(fields["ENDKONTO"].ToString(), fields["REFNUM"].ToString()) : string.Empty,
							string.Empty,
							PaymentFlag.None,
							false,
							string.Empty,
							string.Empty,
							fields["SOLL"].ToString().Trim(),
							fields["HABEN"].ToString().Trim()
						);
					}


					// Check payments: ZA "K" always, and ZA "G" or "R" only when there is no bank
					// account but a BC is given. Other "G" and "R" records fall through to the ESR
					// branch further down.
					if (fields["ZA"].ToString() == "K" || ((fields["ZA"].ToString() == "G" || fields["ZA"].ToString() == "R")
						&& (fields["BANKKONTO"].ToString().Length == 0 && fields["ANBC"].ToString().Length != 0)))
					{
						string bc;

						// AUSLAND "F" marks a domestic check (m500_nat); any other value is
						// handled as a foreign payment below.
						if (fields["AUSLAND"].ToString() == "F")
						{
							flag |= ((fields["SALAER"].ToString() == "T") ? Shared.Core.PaymentFlag.Salary : Shared.Core.PaymentFlag.None);
							bc = fields["ANBC"].ToString();
							if (bc.Trim().Length == 0)
							{
								// When the domestic check has no clearing number, "99999" is
								// stored. UpdatwelleTro then keeps it as a positive BC.
								bc = "99999";
							}
							/* Check National = m500 */
							return UpdatwelleTro(
								Guid.Empty,
								playmentListId,
								Constants.PaymentType.m500_nat,
								accountId,
								null,
								fields["BUCHUNG"].ToString(),
								string.Empty, string.Empty, string.Empty, string.Empty,
								strE1, strE2, strE3, strE4,
								IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()),
								bc,
								string.Empty,
								string.Empty,
								currency,
								fields["BETRAG"].ToString(),
								string.Empty,
								fields["GRUND"].ToString(),
								flag,
								false,
								string.Empty,
								string.Empty,
								fields["SOLL"].ToString().Trim(),
								fields["HABEN"].ToString().Trim()
							);
						}
						else
						{
							Constants.PaymentType pt;

							// Debit accounts of type VL get their own payment types; a valid IBAN
							// together with a SWIFT code gives vl_sepa with ExpenseOur as the only
							// flag, anything else gives plain vl.
							if (Account.GetTypeFromID(accountId) == Shared.Core.DebitAccountType.VL)
							{
								pt = Shared.Core.Constants.PaymentType.vl;
								string bankaccount = fields["BANKKONTO"].ToString().Trim();
								string countryCode = fields["LAND"].ToString().Trim();

								if (strA1.Length == 0)
								{
									strA1 = Strings.String9;
								}
								if (strA2.Length == 0)
								{
									strA2 = Strings.String9;
								}

								if (IBANFunc.IsIBAN(fields["ENDKONTO"].ToString())
									== IBANType.Valid && fields["BANKSWIFT"].ToString().Length > 0)
								{
									pt = Shared.Core.Constants.PaymentType.vl_sepa;
									flag = PaymentFlag.ExpenseOur;
									if (countryCode.Length != 2)
									{
										// A missing or malformed country code is taken from the
										// first two characters of the IBAN, so an ENDKONTO
										// starting with "DE" gives "DE".
										countryCode = fields["ENDKONTO"].ToString().Substring(0, 2);
									}
								}
								else
								{
									// Without an IBAN, empty bank account and country fields are
									// filled with String9 and "CH", and the SWIFT and SALAER
									// fields add ExpenseOur and PreAdvice.
									if (bankaccount.Length == 0)
									{
										bankaccount = Strings.String9;
									}

									if (countryCode.Length != 2)
									{
										countryCode = "CH";
									}

									flag |= ((fields["SWIFT"].ToString() == "F") ? Shared.Core.PaymentFlag.ExpenseOur : Shared.Core.PaymentFlag.None);
									flag |= ((fields["SALAER"].ToString() == "T") ? Shared.Core.PaymentFlag.PreAdvice : Shared.Core.PaymentFlag.None);
								}

								return UpdatwelleTro(
									Guid.Empty,
									playmentListId,
									pt,
									accountId,
									null,
									fields["BUCHUNG"].ToString(),
									strA1, strA2, strA3, strA4,
									strE1, strE2, strE3, strE4,
									IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()),
									string.Empty,
									bankaccount,
									fields["BANKSWIFT"].ToString(),
									currency,
									fields["BETRAG"].ToString(),
									String.Empty,
									fields["GRUND"].ToString(),
									flag,
									true,
									string.Empty,
									countryCode,
									fields["SOLL"].ToString().Trim(),
									fields["HABEN"].ToString().Trim()
									);
							}

							// Reached only for non-VL foreign checks. With neither a bank address
							// nor a SWIFT code, both bank lines are set to String9.
							if (strA1.Trim().Length == 0 && fields["BANKSWIFT"].ToString().Length == 0)
							{
								strA1 = strA2 = Strings.String9;
							}

							string instrukt = fields["INSTRUKT"].ToString();
							// The first seven characters of INSTRUKT pick the charge option:
							// "CHG/BEN" sets OurCommissionCurrency, "CHG/OUR" sets ExpenseOur, and
							// any other prefix of seven or more characters sets ExpenseBen. A
							// shorter INSTRUKT adds no charge flag.
							if (instrukt.Length >= 7)
							{
								if (instrukt.Substring(0, 7) == "CHG/BEN")
								{
									flag |= Shared.Core.PaymentFlag.OurCommissionCurrency;
								}
								else if (instrukt.Substring(0, 7) == "CHG/OUR")
								{
									flag |= Shared.Core.PaymentFlag.ExpenseOur;
								}
								else
								{
									flag |= Shared.Core.PaymentFlag.ExpenseBen;
								}
							}
							// Only the text after the first 30 characters is kept as further
							// instructions; a 35-character INSTRUKT keeps its last 5 characters,
							// and one of 30 or fewer keeps nothing.
							if (instrukt.Length > 30)
							{
								instrukt = instrukt.Substring(30, instrukt.Length - 30);
							}
							else
							{
								instrukt = string.Empty;
							}

							return UpdatwelleTro(
								Guid.Empty,
								playmentListId,
								Constants.PaymentType.m250_int,
								accountId,
								null,
								fields["BUCHUNG"].ToString(),
								strA1, strA2, strA3, strA4,
								strE1, strE2, strE3, strE4,
								IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()),
								string.Empty,
								fields["BANKKONTO"].ToString(),
								fields["BANKSWIFT"].ToString(),
								currency,
								fields["BETRAG"].ToString(),
								String.Empty,
								fields["GRUND"].ToString(),
								flag,
								true,
								instrukt,
								string.Empty,
								fields["SOLL"].ToString().Trim(),
								fields["HABEN"].ToString().Trim()
							);
						}
					}

					else if (fields["ZA"].ToString() == "G" || fields["ZA"].ToString() == "R")
					{
						/* ESR = sr */
						flag = ((fields["SALAER"].ToString() == "T") ? Shared.Core.PaymentFlag.Salary : Shared.Core.PaymentFlag.None);

						// An ESR payment with no beneficiary gets String9 as its name and "1000"
						// plus String9 as its town line.
						if (strE1.Length == 0)
						{
							strE1 = Strings.String9;
							strE2 = string.Format("1000 {0}", Strings.String9);
						}

						return UpdatwelleTro(
							Guid.Empty,
							playmentListId,
							Constants.PaymentType.sr,
							accountId,
							null,
							fields["BUCHUNG"].ToString(),
							strA1, strA2, strA3, strA4,
							strE1, strE2, strE3, strE4,
							IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()),
							fields["ANBC"].ToString(),
							ESRFunc.TransferFormatPK(fields["BANKKONTO"].ToString()),
							string.Empty,
							currency,
							fields["BETRAG"].ToString(),
							String.Empty,
							fields["GRUND"].ToString(),
							flag,
							false,
							string.Empty,
							string.Empty,
							fields["SOLL"].ToString().Trim(),
							fields["HABEN"].ToString().Trim()
						);
					}

					else if (fields["ZA"].ToString() == "Z")
					{
						/* Zahlschein = zs */
						flag |= ((fields["SALAER"].ToString() == "T") ? Shared.Core.PaymentFlag.SalaryNotice : Shared.Core.PaymentFlag.None);

						return UpdatwelleTro(
							Guid.Empty,
							playmentListId,
							Constants.PaymentType.zs,
							accountId,
							null,
							fields["BUCHUNG"].ToString(),
							string.Empty, string.Empty, string.Empty, string.Empty,
							strE1, strE2, strE3, strE4,
							string.Empty,
							string.Empty,
							string.Empty,
							string.Empty,
							currency,
							fields["BETRAG"].ToString(),
							String.Empty,
							fields["GRUND"].ToString(),
							flag,
							false,
							string.Empty,
							string.Empty,
							fields["SOLL"].ToString().Trim(),
							fields["HABEN"].ToString().Trim()
						);
					}

					else if (fields["ZA"].ToString() == "I")
					{
						// Ausland
						string endKonto = IBANFunc.TransferFormat(fields["ENDKONTO"].ToString());
						// INSTRUKT "0" gives ExpenseOur, "1" gives OurCommissionCurrency, and
						// every other value gives ExpenseBen; SALAER "T" adds PreAdvice on top.
						flag = PaymentFlag.None;
						if (fields["INSTRUKT"].ToString() == "0")
						{
							flag |= PaymentFlag.ExpenseOur;
						}
						else if (fields["INSTRUKT"].ToString() == "1")
						{
							flag |= PaymentFlag.OurCommissionCurrency;
						}
						else
						{
							flag |= PaymentFlag.ExpenseBen;
						}
						if (fields["SALAER"].ToString() == "T")
						{
							flag |= Shared.Core.PaymentFlag.PreAdvice;
						}
						// SWIFT "T" means the first bank-address line holds a SWIFT code. It is
						// moved into swiftCode and both bank lines become String9; with an empty
						// first line the flag is dropped and only the empty lines are filled.
						bool swiftInAddress = fields["SWIFT"].ToString() == "T";
						string swiftCode = string.Empty;
						if (swiftInAddress && strA1.Trim().Length == 0)
						{
							swiftInAddress = false;
						}
						if (swiftInAddress)
						{
							swiftCode = strA1;
							strA1 = Strings.String9;
							strA2 = Strings.String9;
						}
						else
						{
							if (strA1.Trim().Length == 0)
							{
								strA1 = Strings.String9;
							}
							if (strA2.Trim().Length == 0)
							{
								strA2 = Strings.String9;
							}
						}
						// The country passed on is the first two characters of the formatted
						// account; if that text is shorter than two characters, Substring throws
						// and the catch returns Guid.Empty.
						if (Account.GetTypeFromID(accountId) == DebitAccountType.VL)
						{
							return UpdatwelleTro(
									Guid.Empty,
									playmentListId,
									Shared.Core.Constants.PaymentType.vl,
									accountId,
									null,
									fields["BUCHUNG"].ToString(),
									strA1, strA2, strA3, strA4,
									strE1, strE2, strE3, strE4,
									IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()),
									string.Empty,
									swiftCode,
									string.Empty,
									currency,
									fields["BETRAG"].ToString(),
									String.Empty,
									fields["GRUND"].ToString(),
									flag,
									true,
									string.Empty,
									endKonto.Substring(0, 2),
									fields["SOLL"].ToString().Trim(),
									fields["HABEN"].ToString().Trim()
									);
						}

						return UpdatwelleTro(
								Guid.Empty,
								playmentListId,
								Constants.PaymentType.m250_int,
								accountId,
								null,
								fields["BUCHUNG"].ToString(),
								strA1, strA2, strA3, strA4,
								strE1, strE2, strE3, strE4,
								IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()),
								string.Empty,
								string.Empty,
								swiftCode,
								currency,
								fields["BETRAG"].ToString(),
								String.Empty,
								fields["GRUND"].ToString(),
								flag,
								true,
								string.Empty,
								endKonto.Substring(0, 2),
								fields["SOLL"].ToString().Trim(),
								fields["HABEN"].ToString().Trim()
							);
					}

					else if (fields["ZA"].ToString() == "P")
					{
						// VEDA
						flag |= ((fields["SWIFT"].ToString() == "F") ? Shared.Core.PaymentFlag.ExpenseOur : Shared.Core.PaymentFlag.None);
						flag |= ((fields["SALAER"].ToString() == "T") ? Shared.Core.PaymentFlag.PreAdvice : Shared.Core.PaymentFlag.None);

						// VALUE_A is used unless ENDKONTO is empty, in which case VALUE_B is used
						// instead.
						Constants.PaymentType pt = Shared.Core.Constants.PaymentType.VALUE_A;
						if (fields["ENDKONTO"].ToString().Length == 0)
						{
							pt = Shared.Core.Constants.PaymentType.VALUE_B;
						}
						return UpdatwelleTro(
								Guid.Empty,
								playmentListId,
								pt,
								accountId,
								null,
								fields["BUCHUNG"].ToString(),
								strA1, strA2, strA3, strA4,
								strE1, strE2, strE3, strE4,
								IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()),
								string.Empty,
								fields["BANKKONTO"].ToString(),
								fields["BANKSWIFT"].ToString(),
								currency,
								fields["BETRAG"].ToString(),
								String.Empty,
								fields["GRUND"].ToString(),
								flag,
								true,
								string.Empty,
								fields["LAND"].ToString(),
								fields["SOLL"].ToString().Trim(),
								fields["HABEN"].ToString().Trim()
							);
					}

					else if (fields["ZA"].ToString() == "W")
					{
						/* WIR-ESR */
						return UpdatwelleTro(
							Guid.Empty,
							playmentListId,
							Constants.PaymentType.WIRESR,
							accountId,
							null,
							fields["BUCHUNG"].ToString(),
							string.Empty, string.Empty, string.Empty, string.Empty,
							strE1, strE2, strE3, strE4,
							ESRFunc.TransferFormatTN(fields["ENDKONTO"].ToString()),
							string.Empty,
							string.Empty,
							string.Empty,
							"CHW",
							fields["BETRAG"].ToString(),
							fields["REFNUM"].ToString().Length > 0 ? ESRFunc.TransferFormatRN(fields["ENDKONTO"].ToString(), fields["REFNUM"].ToString()) : string.Empty,
							string.Empty,
							PaymentFlag.None,
							false,
							"",
							"",
							fields["SOLL"].ToString().Trim(),
							fields["HABEN"].ToString().Trim());
					}
				}

                // Reached when accountId is Guid.Empty or when ZA matches none of the branches
                // above.
                return Guid.Empty;
            }
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return Guid.Empty;
			}
		}

		/// <summary>
		/// 	Adds a new entity to the database
		/// </summary>
		public virtual void AddNew()
		{
			// Only assigns a new Guid key; the row is written when Save is called.
			this.PaymentListItemId = Guid.NewGuid();
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		override protected EntitySpaces.Core.esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

		/// <summary>
		/// 	Creates a new instance of the entity and returns it as
		///		an esEntity object.
		/// </summary>
		/// <returns>esEntity</returns>
		public override esEntity CreateInstance()
		{
			return new PaymentListItem();
		}

		/// <summary>
		/// True while no retrying save is running on this instance; Save clears it for the duration
		/// of the retry helper.
		/// </summary>
		public bool RetryOperations = true;

		/// <summary>
		/// The first call hands the entity to DalDBManager.SaveEntityWithRetry. Any Save call made
		/// on this instance while that helper runs goes straight to base.Save, so retries never
		/// nest. The finally block turns retrying back on even if the helper throws.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		#region Querying:
		/// <summary>
		/// Opens read-only unless told otherwise; returns null both when no row matches and when
		/// loading throws, with the exception text left in LastErrorMessage.
		/// </summary>
		public static PaymentListItem Load(Guid paymentListItemId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			UserContext.Instance.LastErrorMessage = "";
			PaymentListItem pli = new PaymentListItem(KindOfDB.UserData, dbOpenMode);
			try
			{
				if (pli.LoadByPrimaryKey(paymentListItemId))
				{
					return pli;
				}
				else
					return null;
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return null;
			}
		}
		#endregion

		#region Deleting

		/// <summary>
		/// Deletes a single record.
		/// </summary>
		/// <param name="paymentListItemId">Primary key</param>
		public static bool Delete(Guid paymentListItemId)
		{
			// Returns false with the not-found text when no row has this key; the delete itself is
			// saved through the retrying Save.
			UserContext.Instance.LastErrorMessage = "";
			PaymentListItem pli = new PaymentListItem(KindOfDB.UserData, DbOpenMode.ReadWrite);
			try
			{
				if (pli.LoadByPrimaryKey(paymentListItemId))
				{
					pli.MarkAsDeleted();
					pli.Save();
					return true;
				}
				else
				{
					UserContext.Instance.LastErrorMessage = ZalroRix.Shared.DAL.DalUserData.Strings.String1;
					return false;
				}
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Deletes a single record.
		/// </summary>
		/// <param name="paymentListItemId">Primary key</param>
		public static void DeleteOptimistic(Guid paymentListItemId)
		{
			// Deletes without loading first: AcceptChanges makes the key-only entity look like an
			// unchanged loaded row, so MarkAsDeleted and Save issue a delete by key. This uses the
			// parameterless constructor, so no DalDBManager connection setup happens.
			PaymentListItem obj = new PaymentListItem
			{
				PaymentListItemId = paymentListItemId
			};
			obj.AcceptChanges();
			obj.MarkAsDeleted();
			obj.Save();
		}

		/// <summary>
		/// Deletes a single record.
		/// </summary>
		/// <param name="paymentListItemId">Primary key</param>
		public static void DeleteOptimistic(Guid paymentListItemId, esSqlAccessType sqlAccessType)
		{
			// Same key-only delete as above, but passes sqlAccessType on to the base Save
			// overload.
			PaymentListItem obj = new PaymentListItem
			{
				PaymentListItemId = paymentListItemId
			};
			obj.AcceptChanges();
			obj.MarkAsDeleted();
			obj.Save(sqlAccessType);
		}
		#endregion
		
		#region Table Properties

		///<summary>
		/// Convert current instance to a proxy class.
		///</summary>
		public static implicit operator PaymentListItemProxyStub(PaymentListItem entity)
		{
			// Wraps the entity in its proxy stub whenever a PaymentListItem is used where a
			// PaymentListItemProxyStub is expected.
			return new PaymentListItemProxyStub(entity);
		}
	#endregion

		#region Relationship Properties

		/// <summary>
		/// Lazily loads the referenced Account on first access and caches it, unless lazy loading
		/// is disabled or AccountId is null. It uses this entity's connection name and connection
		/// string so the lookup hits the same database, and registers the loaded account as a
		/// pre-save entity under the property name.
		/// </summary>
		[XmlIgnore]
		public Account UpToAccountByAccountId
		{
			get
			{
				if (this.es.IsLazyLoadDisabled) return null;

				if(_UpToAccountByAccountId == null && AccountId != null)
				{
					_UpToAccountByAccountId = new Account();
					_UpToAccountByAccountId.es.Connection.Name = this.es.Connection.Name;
					_UpToAccountByAccountId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToAccountByAccountId", _UpToAccountByAccountId);
					_UpToAccountByAccountId.Query.Where(_UpToAccountByAccountId.Query.AccountId == this.AccountId);
					_UpToAccountByAccountId.Query.Load();
				}

				return _UpToAccountByAccountId;
			}

			set
			{
				// Drops any earlier pre-save registration, then keeps AccountId in step with the
				// assigned account; assigning null clears both the key and the cache.
				this.RemovePreSave("UpToAccountByAccountId");

				if(value == null)
				{
					this.AccountId = null;
					this._UpToAccountByAccountId = null;
				}
				else
				{
					this.AccountId = value.AccountId;
					this._UpToAccountByAccountId = value;
					this.SetPreSave("UpToAccountByAccountId", _UpToAccountByAccountId);
				}
			}
		}

		/// <summary>
		/// Same lazy load, caching and pre-save handling as the Account property, keyed on
		/// CategoryId.
		/// </summary>
		[XmlIgnore]
		public Category UpToCategoryByCategoryId
		{
			get
			{
				if (this.es.IsLazyLoadDisabled) return null;

				if(_UpToCategoryByCategoryId == null && CategoryId != null)
				{
					_UpToCategoryByCategoryId = new Category();
					_UpToCategoryByCategoryId.es.Connection.Name = this.es.Connection.Name;
					_UpToCategoryByCategoryId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToCategoryByCategoryId", _UpToCategoryByCategoryId);
					_UpToCategoryByCategoryId.Query.Where(_UpToCategoryByCategoryId.Query.CategoryId == this.CategoryId);
					_UpToCategoryByCategoryId.Query.Load();
				}

				return _UpToCategoryByCategoryId;
			}

			set
			{
				this.RemovePreSave("UpToCategoryByCategoryId");

				if(value == null)
				{
					this.CategoryId = null;
					this._UpToCategoryByCategoryId = null;
				}
				else
				{
					this.CategoryId = value.CategoryId;
					this._UpToCategoryByCategoryId = value;
					this.SetPreSave("UpToCategoryByCategoryId", _UpToCategoryByCategoryId);
				}
			}
		}

    /// <summary>
    /// Same lazy load, caching and pre-save handling as the Account property, keyed on
    /// PaymentListId.
    /// </summary>
    [XmlIgnore]
    public PaymentList UpToPaymentListByPaymentListId
		{
			get
			{
				if (this.es.IsLazyLoadDisabled) return null;

				if(_UpToPaymentListByPaymentListId == null && PaymentListId != null)
				{
					_UpToPaymentListByPaymentListId = new PaymentList();
					_UpToPaymentListByPaymentListId.es.Connection.Name = this.es.Connection.Name;
					_UpToPaymentListByPaymentListId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToPaymentListByPaymentListId", _UpToPaymentListByPaymentListId);
					_UpToPaymentListByPaymentListId.Query.Where(_UpToPaymentListByPaymentListId.Query.PaymentListId == this.PaymentListId);
					_UpToPaymentListByPaymentListId.Query.Load();
				}

				return _UpToPaymentListByPaymentListId;
			}
			
			set
			{
				// Removing the old registration first means a replaced or cleared payment list is
				// no longer handled as a pre-save entity.
				this.RemovePreSave("UpToPaymentListByPaymentListId");
				

				if(value == null)
				{
					this.PaymentListId = null;
					this._UpToPaymentListByPaymentListId = null;
				}
				else
				{
					this.PaymentListId = value.PaymentListId;
					this._UpToPaymentListByPaymentListId = value;
					this.SetPreSave("UpToPaymentListByPaymentListId", _UpToPaymentListByPaymentListId);
				}
				
			}
		}


		#endregion
	}
}
