/*
 * Stores and finds payee records in the user-data database; its search queries filter on the
 * mandator held by UserContext.Instance, while loads by ID do not. The import helpers turn a
 * Hashtable of named fields into a BeneficiaryCreateOrUpdateParam and hand it to FreshUpAccount,
 * which formats the account numbers by payment type, reuses a matching row or adds one, overwrites
 * its fields and saves. The lookup helpers query by account, reference or type and return the
 * first row, the row fitting a preferred account kind, or the one with the latest LastDate. Many
 * members clear UserContext.Instance.LastErrorMessage on entry and fill it when they fail,
 * returning null, false or Guid.Empty instead of throwing. A call to the parameterless Save first
 * checks the address types and then goes through a retry helper guarded by RetryOperations.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Windows.Forms;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// A Beneficiary is one payee row. Its static members query and write rows for the current
    /// mandator, and its instance members set up the connection, validate before saving and keep
    /// the link to the owning Mandator.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Data = {Debug}")]
    [DataContract]
    [XmlType("Beneficiary")]
    public class Beneficiary : esBeneficiary, IPaymentAddresses, IBeneficiaryAddress, IBankAddress
    {
        /// <summary>
        /// Normalizes the account fields, finds the row to update or creates one, copies the
        /// parameter's data onto it and saves. It returns the row's BeneficiaryID, or Guid.Empty
        /// when nothing was saved or anything threw. LastErrorMessage is cleared first and set only
        /// in the catch, so Guid.Empty with an empty message means several rows matched and none
        /// had a LastDate. param is changed in place: Distribution1_1 becomes Distribution, and
        /// spaces are removed from ComReference.
        /// </summary>
        public static Guid FreshUpAccount(BeneficiaryCreateOrUpdateParam param)
        {
            UserContext.Instance.LastErrorMessage = "";
            try
            {
                String account = param.BenAccount;
                String strBankAccount = param.BankAccount;
                // Each payment type formats the account pair differently. ESR formats BenAccount
                // with TransferFormatTN, ESR5 formats BankAccount with it instead, and ESRP uses
                // TransferFormatPK on BenAccount. Bank uses the IBAN transfer format plus
                // TransferFormatPK on BankAccount, and BankAbroad and UsWire take FedWire as the
                // bank account. Every other type gets the IBAN format and the raw bank account.
                switch (param.PaymentType)
                {
                    case Constants.PaymentType.Bank:
                        account = SELLAZA.CoreLib.IBANFunc.TransferFormat(param.BenAccount);
                        strBankAccount = SELLAZA.CoreLib.ESRFunc.TransferFormatPK(param.BankAccount);
                        break;
                    case Constants.PaymentType.ESR:
                        account = SELLAZA.CoreLib.ESRFunc.TransferFormatTN(param.BenAccount);
                        strBankAccount = param.BankAccount;
                        break;
                    case Constants.PaymentType.ESR5:
                        account = param.BenAccount;
                        // For ESR5 the reference stays unformatted in BenAccount, while the
                        // account that is paid into lives in BankAccount.
                        strBankAccount = SELLAZA.CoreLib.ESRFunc.TransferFormatTN(param.BankAccount);
                        break;
                    case Constants.PaymentType.ESRP:
                        account = SELLAZA.CoreLib.ESRFunc.TransferFormatPK(param.BenAccount);
                        strBankAccount = param.BankAccount;
                        break;
                    case Constants.PaymentType.BankAbroad:
                    case Constants.PaymentType.UsWire:
                        account = SELLAZA.CoreLib.IBANFunc.TransferFormat(param.BenAccount);
                        // FedWire therefore ends up in the BankAccount column for these two types.
                        strBankAccount = param.FedWire;
                        break;
                    default:
                        account = SELLAZA.CoreLib.IBANFunc.TransferFormat(param.BenAccount);
                        strBankAccount = param.BankAccount;
                        break;
                }
                // beneficiary stays null whenever a query finds rows; the shared step after the
                // branches then picks one of the loaded rows.
                Beneficiary beneficiary = null;
                // Read-write, because this same collection is saved at the end. The branches below
                // add further conditions to this mandator-filtered query.
                BeneficiaryCollection collBeneficiary = new BeneficiaryCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
                collBeneficiary.Query.Where(collBeneficiary.Query.MandatorId == UserContext.Instance.CurrentMandatorId);

                // Address-only types have no account to match on. A known name is compared against
                // BenAddr1 or BenName; without a name, every row of that type qualifies and the
                // latest-dated one is reused.
                if (param.PaymentType == Constants.PaymentType.Invoice || param.PaymentType == Constants.PaymentType.PostAddress)
                {
                    // With an address object the name comes from GetNameOrAddressLine1; otherwise
                    // the legacy first address line is used.
                    string name =(param.BeneficiaryAddress == null ? param.BenAddr1 : param.BeneficiaryAddress.GetNameOrAddressLine1());
                    if (!string.IsNullOrWhiteSpace(name))
                    {

                        collBeneficiary.Query.Where(collBeneficiary.Query.PaymentType.Equal((int)param.PaymentType), collBeneficiary.Query.Or(collBeneficiary.Query.BenAddr1.Equal(name), collBeneficiary.Query.BenName.Equal(name)));
                    }
                    else
                    {
                        collBeneficiary.Query.Where(collBeneficiary.Query.PaymentType.Equal((int)param.PaymentType));
                    }

                    // No match: a new row is added to this collection so that the final Save
                    // inserts it.
                    if (!collBeneficiary.Query.Load())
                    {
                        beneficiary = collBeneficiary.AddNew();
                    }
                }
                else if (param.PaymentType == Constants.PaymentType.ESR5)
                {
                    // ESR5 matching needs the address, the formatted bank account and the type. A
                    // structured address compares name, street, building number, postcode and
                    // town; an international one compares name and two address lines; any other
                    // address compares the four legacy lines.
                    if (param.BeneficiaryAddress != null && param.BeneficiaryAddress.Type == AddressType.Structured)
                    {
                        StructuredAddress structuredAddress = param.BeneficiaryAddress as StructuredAddress;
                        collBeneficiary.Query.Where(
                            collBeneficiary.Query.BenName.Equal(structuredAddress.Name),
                            collBeneficiary.Query.BenStrtNm.Equal(structuredAddress.StreetName),
                            collBeneficiary.Query.BenBldgNb.Equal(structuredAddress.BuildingNumber),
                            collBeneficiary.Query.BenPstCd.Equal(structuredAddress.PostCode),
                            collBeneficiary.Query.BenTwnNm.Equal(structuredAddress.TownName),
                            collBeneficiary.Query.BankAccount.Equal(strBankAccount),
                            collBeneficiary.Query.PaymentType.Equal((int)param.PaymentType)
                        );
                    }
                    else if(param.BeneficiaryAddress != null && param.BeneficiaryAddress.Type == AddressType.International)
                    {
                        InternationalAddress internationalAddress = param.BeneficiaryAddress as InternationalAddress;
                        collBeneficiary.Query.Where(
                            collBeneficiary.Query.BenName.Equal(internationalAddress.Name),
                            collBeneficiary.Query.BenAdrLine1.Equal(internationalAddress.AddressLine1),
                            collBeneficiary.Query.BenAdrLine2.Equal(internationalAddress.AddressLine2),
                            collBeneficiary.Query.BankAccount.Equal(strBankAccount),
                            collBeneficiary.Query.PaymentType.Equal((int)param.PaymentType)
                        );
                    }
                    else
                    {
                        collBeneficiary.Query.Where(
                            collBeneficiary.Query.BenAddr1.Equal(param.BenAddr1),
                            collBeneficiary.Query.BenAddr2.Equal(param.BenAddr2),
                            collBeneficiary.Query.BenAddr3.Equal(param.BenAddr3),
                            collBeneficiary.Query.BenAddr4.Equal(param.BenAddr4),
                            collBeneficiary.Query.BankAccount.Equal(strBankAccount),
                            collBeneficiary.Query.PaymentType.Equal((int)param.PaymentType)
                        );
                    }
                    
                    // No exact address match: search again for rows with the same bank account and
                    // type whose BenAccount starts with the first six characters of the formatted
                    // reference. For example, account "123456789" gives the LIKE pattern
                    // "123456%". This finds rows whose address text differs.
                    if (!collBeneficiary.Query.Load())
                    {
                        // A fresh collection is used because the first query already carries the
                        // address conditions; the mandator filter is therefore added again.
                        collBeneficiary = new BeneficiaryCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
                        collBeneficiary.Query.Where(
                            collBeneficiary.Query.MandatorId == UserContext.Instance.CurrentMandatorId,
                            collBeneficiary.Query.BenAccount.Like(account.Substring(0, 6) + "%"),
                            collBeneficiary.Query.BankAccount.Equal(strBankAccount),
                            collBeneficiary.Query.PaymentType.Equal((int)param.PaymentType)
                        );
                        if (!collBeneficiary.Query.Load())
                        {
                            // Neither query matched, so a new row is created in this second
                            // collection, which is the one saved below.
                            beneficiary = collBeneficiary.AddNew();
                        }
                    }
                }
                else
                {
                    // Distribution1_1 is folded into Distribution before the lookup, so both the
                    // search and the stored PaymentType use Distribution.
                    if (param.PaymentType == Constants.PaymentType.Distribution1_1)
                    {
                        param.PaymentType = Constants.PaymentType.Distribution;
                    }

                    // All remaining types are keyed by the formatted account and the type within
                    // the mandator.
                    collBeneficiary.Query.Where(collBeneficiary.Query.BenAccount.Equal(account),collBeneficiary.Query.PaymentType.Equal((int)param.PaymentType));
                    if (!collBeneficiary.Query.Load())
                    {
                        // For Bank with a reference, a second query on ComReference and type can
                        // still find the row when the account text differs; a new row is added
                        // only when that also fails. The reference is used here as passed, before
                        // the spaces are removed further down.
                        if (param.PaymentType == Constants.PaymentType.Bank && !string.IsNullOrEmpty(param.ComReference))
                        {
                            collBeneficiary = new BeneficiaryCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
                            collBeneficiary.Query.Where(
                                collBeneficiary.Query.MandatorId == UserContext.Instance.CurrentMandatorId,
                                collBeneficiary.Query.ComReference.Equal(param.ComReference),
                                collBeneficiary.Query.PaymentType.Equal((int)param.PaymentType)
                            );
                            if (!collBeneficiary.Query.Load())
                            {
                                beneficiary = collBeneficiary.AddNew();
                            }
                        }
                        else
                        {
                            // Any other type without a match gets a new row.
                            beneficiary = collBeneficiary.AddNew();
                        }
                    }
                }

                // beneficiary is null here only when a query loaded rows; the one with the latest
                // LastDate among them is reused.
                if (beneficiary == null && collBeneficiary.Count > 0)
                {
                    beneficiary = GetBeneficiaryWithLatestLastDate(collBeneficiary);
                }

                // GetBeneficiaryWithLatestLastDate returns null when several rows matched and none
                // has a LastDate, and then nothing is saved.
                if (beneficiary == null)
                {
                    return Guid.Empty;
                }
                // From here the chosen row, new or reused, is overwritten field by field. Each
                // text goes through Left with its own length: 50, 30, 27, 3, 4, 12, 120 or 10.
                beneficiary.PaymentType = (short)param.PaymentType;
                beneficiary.BenAccount = account.Left(50);
                beneficiary.BankAccount = strBankAccount.Left(30);

                // A clearing number of zero or less leaves the stored BankBC as it was, so an
                // update without one keeps the existing value.
                if (param.BankBC > 0)
                {
                    beneficiary.BankBC = param.BankBC;
                }
                beneficiary.LastDate = param.Date;
                beneficiary.Bookingtext = param.Bookingtext.Left(50);
                // ComReference is replaced only when one is given. Spaces are stripped first, and
                // param.ComReference is updated too; for example "12 3456" becomes "123456".
                if (!String.IsNullOrEmpty(param.ComReference))
                {
                    param.ComReference = param.ComReference.Replace(" ", "");
                    beneficiary.ComReference = param.ComReference.Left(27);
                }
                // An address object is applied through SetBeneficiaryAddress. Otherwise the four
                // legacy lines are copied, blank ones are stored as empty strings, and the type
                // becomes Legacy, which satisfies Save's rule against Unknown.
                if (param.BeneficiaryAddress != null)
                {
                    beneficiary.SetBeneficiaryAddress(param.BeneficiaryAddress);
                }
                else
                {
                    beneficiary.BenAddr1 = (!string.IsNullOrWhiteSpace(param.BenAddr1) ? param.BenAddr1.Left(50): string.Empty);
                    beneficiary.BenAddr2 = (!string.IsNullOrWhiteSpace(param.BenAddr2) ? param.BenAddr2.Left(50) : string.Empty);
                    beneficiary.BenAddr3 = (!string.IsNullOrWhiteSpace(param.BenAddr3) ? param.BenAddr3.Left(50) : string.Empty);
                    beneficiary.BenAddr4 = (!string.IsNullOrWhiteSpace(param.BenAddr4) ? param.BenAddr4.Left(50) : string.Empty);
                    beneficiary.BenAddressType = AddressType.Legacy;
                }

                // Abroad is set to false for every type, including BankAbroad and UsWire.
                beneficiary.Abroad = false;
                beneficiary.Currency = param.Currency.Left(3);
                beneficiary.CategoryId = param.CategoryId;

                // Same pattern for the bank address. Setting Legacy keeps Save's bank-address
                // check from failing when BankName is set.
                if (param.BankAddress != null)
                {
                    beneficiary.SetBankAddress(param.BankAddress);
                }
                else
                {
                    beneficiary.BankAddr1 = (!string.IsNullOrWhiteSpace(param.BankAddr1) ? param.BankAddr1.Left(50) : string.Empty);
                    beneficiary.BankAddr2 = (!string.IsNullOrWhiteSpace(param.BankAddr2) ? param.BankAddr2.Left(50) : string.Empty);
                    beneficiary.BankAddr3 = (!string.IsNullOrWhiteSpace(param.BankAddr3) ? param.BankAddr3.Left(50) : string.Empty);
                    beneficiary.BankAddr4 = (!string.IsNullOrWhiteSpace(param.BankAddr4) ? param.BankAddr4.Left(50) : string.Empty);
                    beneficiary.BankAddressType = AddressType.Legacy;
                }

                beneficiary.Country = param.Country.Left(4);
                beneficiary.BankBIC  = param.BankBIC.Left(12);
                beneficiary.Flag = (int)param.Flags;
                
                beneficiary.BankInstruction = param.BankInstruction.Left(120);
                beneficiary.FibuAccountNo = param.FibuAccount.Left(10);

                // Set explicitly so that a reused row and a new one both belong to the current
                // mandator.
                beneficiary.MandatorId = UserContext.Instance.CurrentMandatorId;

                // One collection save writes either the inserted row or the changes to the reused
                // one; exceptions from it end in the catch below.
                collBeneficiary.Save();

                // BeneficiaryID is read after saving; if it is still null, the result is
                // Guid.Empty.
                if ((beneficiary.BeneficiaryID != null))
                {
                    return (Guid)beneficiary.BeneficiaryID;
                }

                return Guid.Empty;
            }
            catch (Exception ex)
            {
                // Failures are reported through LastErrorMessage and the log rather than thrown,
                // so callers must check for Guid.Empty.
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return Guid.Empty;
            }
        }
                
        /// <summary>
        /// Looks up the mandator's rows whose BenAccount equals p exactly, with no formatting
        /// applied. It returns the first row's address as display text joined with ", ", or an
        /// empty string when none match. With several matches, the row used is whichever loads
        /// first.
        /// </summary>
        public static string GetEinzahlungFuerFromKonto(string p)
        {
            BeneficiaryCollection coll = new BeneficiaryCollection(KindOfDB.UserData);
            coll.Query.Where(
                coll.Query.MandatorId == UserContext.Instance.CurrentMandatorId,
                coll.Query.BenAccount.Equal(p)
            );
            if (coll.Query.Load())
            {
                return coll[0].GetBeneficiaryAddress().ToDisplayText(", ");
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns every mandator row with exactly this BenAccount. When none exist it returns null
        /// rather than an empty collection, so callers must check for null.
        /// </summary>
        public static BeneficiaryCollection GetBeneficiariesFromAccount(string account)
        {
            BeneficiaryCollection coll = new BeneficiaryCollection(KindOfDB.UserData);

            coll.Query.Where(
                coll.Query.MandatorId == UserContext.Instance.CurrentMandatorId,
                coll.Query.BenAccount.Equal(account)
            );
            if (coll.Query.Load())
            {
                return coll;
            }
            return null;
        }



        /// <summary>
        /// Formats strKonto the way FreshUpAccount stores it for the given type, loads the matching
        /// rows, then picks one by preferedType. Passing Undefined as the type searches across all
        /// types.
        /// </summary>
        public static Beneficiary GetBeneficiaryFromAccount(string strKonto, DebitAccountType preferedType, Constants.PaymentType type)
        {
            // The IBAN transfer format is applied first for every type and is replaced afterwards
            // for ESR and ESRP.
            string account = SELLAZA.CoreLib.IBANFunc.TransferFormat(strKonto);

            if (type == Constants.PaymentType.ESR)
            {
                account = SELLAZA.CoreLib.ESRFunc.TransferFormatTN(strKonto);
            }
            else if (type == Constants.PaymentType.ESRP)
            {
                account = SELLAZA.CoreLib.ESRFunc.TransferFormatPK(strKonto);
            }
            BeneficiaryCollection coll = new BeneficiaryCollection(KindOfDB.UserData);
            coll.Query.Where(
                coll.Query.MandatorId == UserContext.Instance.CurrentMandatorId,
                coll.Query.BenAccount.Equal(account)
            );

            if (type != Constants.PaymentType.Undefined)
            {
                coll.Query.Where( coll.Query.PaymentType.Equal((int)type));
            }
            if (coll.Query.Load())
            {

                // With one row or no preference, the first loaded row is returned. Otherwise the
                // first row whose type fits the preference wins: rows of types Post and BankAbroad
                // with preference Bank yield the BankAbroad row. Preferences other than Post and
                // Bank match nothing in the loop and also end on the first row.
                if (coll.Count == 1 || preferedType == DebitAccountType.Undefined)
                {
                    return coll[0];
                }
                else
                {
                    foreach (Beneficiary ben in coll)
                    {
                        if (preferedType == DebitAccountType.Post)
                        {
                            if(IsPostBeneficiary(ben))
                            {
                                return ben;
                            }
                        }
                        else if (preferedType == DebitAccountType.Bank)
                        {
                            if (IsBankBeneficiary(ben))
                            {
                                return ben;
                            }
                        }
                    }
                    //denn keins von den beneficiaries so wie vom kontotyp gesagt ist einfach das erste
                    return coll[0];
                }
            }
            // No rows: null.
            return null;
        }

        /// <summary>
        /// The Post preference in GetBeneficiaryFromAccount accepts exactly these four post types.
        /// </summary>
        private static bool IsPostBeneficiary(Beneficiary ben)
        {
            if (ben.PaymentType == (int)Constants.PaymentType.PostAbroad)
            {
                return true;
            }
            if (ben.PaymentType == (int)Constants.PaymentType.PostAddressAbroad)
            {
                return true;
            }
            if (ben.PaymentType == (int)Constants.PaymentType.PostAddress)
            {
                return true;
            }
            if (ben.PaymentType == (int)Constants.PaymentType.Post)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only BankAbroad and UsWire count as bank rows here. A row of type Bank does not count,
        /// so the Bank preference never selects it.
        /// </summary>
        private static bool IsBankBeneficiary(Beneficiary ben)
        {
            if (ben.PaymentType == (int)Constants.PaymentType.BankAbroad)
            {
                return true;
            }
            if (ben.PaymentType == (int)Constants.PaymentType.UsWire)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Only references of length 14 or 6 are searched; any other length returns null at once. A
        /// strict pass requires both ComReference and BenAccount to start with comReference; if
        /// that loads nothing, a looser pass accepts either. Both passes filter by mandator and
        /// slipType, and by the TransferFormatTN form of accountNo when it is non-empty. Among the
        /// hits, the latest-dated row wins.
        /// </summary>
        public static Beneficiary GetBeneficiaryFromComReferenceESR(string comReference, string accountNo, Constants.PaymentType slipType)
        {
            if (comReference.Length == 14 || comReference.Length == 6)
            {
                using (BeneficiaryCollection coll = new BeneficiaryCollection(KindOfDB.UserData))
                {
                    // Substring(0, comReference.Length) is the whole reference, so each pattern is
                    // the full reference followed by %.
                    coll.Query.Where(
                        coll.Query.MandatorId == UserContext.Instance.CurrentMandatorId,
                        coll.Query.PaymentType.Equal((int)slipType),
                        coll.Query.And(
                            coll.Query.ComReference.Like(comReference.Substring(0, comReference.Length) + "%"),
                            coll.Query.BenAccount.Like(comReference.Substring(0, comReference.Length) + "%")
                            )
                    );
                    if (accountNo.Length > 0)
                    {
                        coll.Query.Where(coll.Query.BankAccount.Equal(SELLAZA.CoreLib.ESRFunc.TransferFormatTN(accountNo)));
                    }

                    if (coll.Query.Load())
                    {
                        return GetBeneficiaryWithLatestLastDate(coll);
                    }
                }
                // This looser pass runs only when the strict one returned no row.
                using (BeneficiaryCollection coll = new BeneficiaryCollection(KindOfDB.UserData))
                {
                    coll.Query.Where(
                        coll.Query.MandatorId == UserContext.Instance.CurrentMandatorId,
                        coll.Query.PaymentType.Equal((int)slipType),
                        coll.Query.Or(
                            coll.Query.ComReference.Like(comReference.Substring(0, comReference.Length) + "%"),
                            coll.Query.BenAccount.Like(comReference.Substring(0, comReference.Length) + "%")
                            )
                    );
                    if (accountNo.Length > 0)
                    {
                        coll.Query.Where(coll.Query.BankAccount.Equal(SELLAZA.CoreLib.ESRFunc.TransferFormatTN(accountNo)));
                    }

                    if (coll.Query.Load())
                    {
                        return GetBeneficiaryWithLatestLastDate(coll);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the row with the latest LastDate. Null or empty input gives null, and a single row
        /// is returned even when its LastDate is null. Otherwise rows with a null LastDate are
        /// skipped, and the strict comparison keeps the earlier row on ties: LastDates of day 3,
        /// day 7 and day 7 yield the second row. If every row's LastDate is null, the result is
        /// null.
        /// </summary>
        private static Beneficiary GetBeneficiaryWithLatestLastDate(BeneficiaryCollection beneficiaries)
        {
            Beneficiary beneficiary = null;
            if (beneficiaries != null && beneficiaries.Count > 0)
            {
                if (beneficiaries.Count == 1)
                {
                    return beneficiaries[0];
                }
                DateTime last = DateTime.MinValue;
                foreach (Beneficiary t in beneficiaries)
                {
                    if (t.LastDate != null)
                    {
                        if (last < (DateTime)t.LastDate)
                        {
                            last = (DateTime)t.LastDate;
                            beneficiary = t;
                        }
                    }
                }
            }

            return beneficiary;
        }

        /// <summary>
        /// Only 27-character references are looked up, and only among the mandator's Bank rows, by
        /// exact ComReference. The first loaded match or null is returned. References stored by
        /// FreshUpAccount have their spaces removed.
        /// </summary>
        public static Beneficiary GetBeneficiaryFromComReferenceES(string comReference)
        {
            if (comReference.Length == 27)
            {
                BeneficiaryCollection coll = new BeneficiaryCollection(KindOfDB.UserData);
                coll.Query.Where(
                    coll.Query.MandatorId == UserContext.Instance.CurrentMandatorId,
                    coll.Query.ComReference.Equal(comReference),
                    coll.Query.PaymentType.Equal((int)Constants.PaymentType.Bank)
                );
                if (coll.Query.Load())
                {
                    return coll[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Loads one row by primary key over a read-only connection and returns null when the key
        /// is absent. Unlike Load, it does not catch exceptions.
        /// </summary>
        public static Beneficiary GetEntity(Guid beneficiaryId)
        {
            Beneficiary ent = new Beneficiary(KindOfDB.UserData);
            if (ent.LoadByPrimaryKey(beneficiaryId))
            {
                return ent;
            }

            return null;
        }

        /// <summary>
        /// Returns the account in display form for the row's type. The stored short is turned into
        /// the enum by parsing its string form with Enum.Parse.
        /// </summary>
        public static string GetBenAccount(Beneficiary ben)
        {
            string v;
            switch ((Constants.PaymentType)Enum.Parse(typeof(Constants.PaymentType), ben.PaymentType.ToString()))
            {
                case Constants.PaymentType.ESRP:
                    v = ben.BenAccount;
                    // DisplayFormatPK rewrites v in place through the ref parameter, and the
                    // rewritten v is returned.
                    SELLAZA.CoreLib.ESRFunc.DisplayFormatPK(ref v);
                    return v;
                case Constants.PaymentType.ESR:
                    v = ben.BenAccount;
                    SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(ref v);
                    return v;
                case Constants.PaymentType.ESR5:
                    v = ben.BankAccount;//einzahlung account kommt aus dem bank account
                    SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(ref v);
                    return v;
                default:
                    // Every other type, including Bank, uses the IBAN display format of
                    // BenAccount.
                    return SELLAZA.CoreLib.IBANFunc.DisplayFormat(ben.BenAccount); 
            }
        }

        /// <summary>
        /// Maps the row's payment type to an entry of BeneficiariesIconIndices. ESR and ESR5 share
        /// one icon, as do BankAbroad and UsWire and the three tax types. Types without a case,
        /// such as Bank, get Empty.
        /// </summary>
        public static int GetTypeIconIndex(Beneficiary ben)
        {
            switch ((Constants.PaymentType)Enum.Parse(typeof(Constants.PaymentType), ben.PaymentType.ToString()))
            {
                case Constants.PaymentType.ESRP:
                    return (int)Constants.BeneficiariesIconIndices.PostAccount;
                case Constants.PaymentType.ESR:
                case Constants.PaymentType.ESR5:
                    return (int)Constants.BeneficiariesIconIndices.EsrAccount;
                case Constants.PaymentType.BankAbroad:
                case Constants.PaymentType.UsWire:
                    return (int)Constants.BeneficiariesIconIndices.BankAccount;
                case Constants.PaymentType.Invoice:
                    return (int)Constants.BeneficiariesIconIndices.InvoiceAddress;
                case Constants.PaymentType.Post:
                    return (int)Constants.BeneficiariesIconIndices.Post;
                case Constants.PaymentType.PostAddress:
                    return (int)Constants.BeneficiariesIconIndices.PostAddress;
                case Constants.PaymentType.PostAbroad:
                    return (int)Constants.BeneficiariesIconIndices.PostAbroad;
                case Constants.PaymentType.PostAddressAbroad:
                    return (int)Constants.BeneficiariesIconIndices.PostAddressAbroad;
                // Distribution1_1 is stored as Distribution (FreshUpAccount), one value.
                case Constants.PaymentType.Distribution:
                    return (int)Constants.BeneficiariesIconIndices.DistributionAddress;
                case Constants.PaymentType.TaxAccount:
                case Constants.PaymentType.TaxAccountInst:
                case Constants.PaymentType.TaxAccountCustodianFees:
                    return (int)Constants.BeneficiariesIconIndices.TaxationOfficeAccount;
                default:
                    break;
            }
            return (int)Constants.BeneficiariesIconIndices.Empty;
        }

        /// <summary>
        /// Casts the stored value straight to the enum and asks GetTypeText for the label. Reading
        /// .Value throws when PaymentType has no value.
        /// </summary>
        public static string GetTypeText(Beneficiary ben)
        {
            return ((Constants.PaymentType)ben.PaymentType.Value).GetTypeText();
        }

        /// <summary>
        /// Edits an existing row. The trimmed account and booking text are stored without the
        /// type-specific formatting FreshUpAccount applies, and the address and category are
        /// replaced. Returns false with Strings.String1 in LastErrorMessage when the ID is not
        /// found, and false with the exception message when anything throws.
        /// </summary>
        public static bool Update(Guid beneficiaryId, string account, AddressBase address, Guid? categoryId, string bookingText)
        {
            UserContext.Instance.LastErrorMessage = "";
            try
            {
                Beneficiary ben = new Beneficiary(KindOfDB.UserData, DbOpenMode.ReadWrite);
                if (ben.LoadByPrimaryKey(beneficiaryId))
                {
                    ben.BenAccount = account.Trim();
                    // There is no legacy-line branch here, unlike FreshUpAccount; the address
                    // always goes through SetBeneficiaryAddress.
                    ben.SetBeneficiaryAddress(address);
                    ben.CategoryId = categoryId;
                    ben.Bookingtext = bookingText.Trim();
                    ben.Save();
                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1;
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
        /// Runs the basic Update first, which already saves. Only if that succeeds does it reload
        /// the row and apply the bank fields in a second save. A failure in this second step leaves
        /// the first save in place and returns false.
        /// </summary>
        public static bool Update(Guid beneficiaryId, string account, AddressBase adress, Guid? categoryId, string bookingText, string bankAccount, string clearingNr, string BIC)
        {
            if (Update(beneficiaryId, account, adress, categoryId, bookingText))
            {
                UserContext.Instance.LastErrorMessage = "";
                try
                {
                    Beneficiary ben = new Beneficiary(KindOfDB.UserData, DbOpenMode.ReadWrite);
                    if (ben.LoadByPrimaryKey(beneficiaryId))
                    {
                        // An empty bankAccount keeps the stored one. Otherwise it is formatted by
                        // the row's type: TransferFormatPK for Bank, TransferFormatTN for ESR5. If
                        // parsing the type or formatting throws, the raw text is stored.
                        if (!String.IsNullOrEmpty(bankAccount))
                        {
                            try
                            {
                                switch ((Constants.PaymentType)Enum.Parse(typeof(Constants.PaymentType), ben.PaymentType.ToString()))
                                {
                                    case Constants.PaymentType.Bank:
                                        ben.BankAccount = SELLAZA.CoreLib.ESRFunc.TransferFormatPK(bankAccount);
                                        break;
                                    case Constants.PaymentType.ESR5:
                                        ben.BankAccount = SELLAZA.CoreLib.ESRFunc.TransferFormatTN(bankAccount);
                                        break;
                                    default:
                                        ben.BankAccount = bankAccount;
                                        break;
                                }

                            }
                            catch
                            {
                                ben.BankAccount = bankAccount;
                            }
                        }

                        // The BIC is overwritten every time, even with null or an empty string.
                        ben.BankBIC = BIC;
                        // A clearingNr that int.Parse rejects, including null or empty, leaves
                        // BankBC unchanged.
                        try
                        {
                            ben.BankBC = int.Parse(clearingNr);
                        }
                        catch
                        {
                        }
                        ben.Save();
                        return true;
                    }
                    else
                    {
                        UserContext.Instance.LastErrorMessage = Strings.String1;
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
            return false;
        }

        /// <summary>
        /// Returns the BenAccount of every matching mandator row, formatted by the requested type
        /// rather than each row's own type. ESRP uses DisplayFormatPK, the three bank types use the
        /// IBAN display format, and everything else stays raw. With Undefined, all rows come back
        /// unformatted. Returns null when there are no rows.
        /// </summary>
        public static string[] GetAccountsAsStringArray(Constants.PaymentType type)
        {
            BeneficiaryCollection coll = new BeneficiaryCollection(KindOfDB.UserData);
            coll.Query.Where(coll.Query.MandatorId == UserContext.Instance.CurrentMandatorId);

            if (type != Constants.PaymentType.Undefined)
            {
                coll.Query.Where(coll.Query.PaymentType.Equal((int)type));
            }
            if (coll.Query.Load())
            {
                // The array is sized from the loaded count, and n fills it in load order.
                string[] strArray = new string[(coll.Count)];
                int n = 0;

                foreach (Beneficiary lookup in coll)
                {
                    if (type == Constants.PaymentType.ESRP)
                    {
                        strArray[n] = SELLAZA.CoreLib.ESRFunc.DisplayFormatPK(lookup.BenAccount);
                    }
                    else if (type == Constants.PaymentType.BankAbroad || type == Constants.PaymentType.Bank || type == Constants.PaymentType.UsWire)
                    {
                        strArray[n] = SELLAZA.CoreLib.IBANFunc.DisplayFormat(lookup.BenAccount);
                    }
                    else
                    {
                        strArray[n] = lookup.BenAccount;
                    }
                    n++;
                }
                return strArray;
            }
            return null;
        }
        /// <summary>
        /// Returns the mandator's rows for a type or group of types, or null when none match.
        /// BankAddress selects 13 types covering bank, ESR, post, distribution and tax rows.
        /// BankAbroad or UsWire selects those two plus the four post types, and Debitor selects the
        /// same set without PostAddress. Any tax type selects all three tax types, Undefined adds
        /// no type filter, and any other type matches exactly.
        /// </summary>
        public static BeneficiaryCollection GetBeneficiaryCollection(Constants.PaymentType type)
        {
            BeneficiaryCollection coll = new BeneficiaryCollection(KindOfDB.UserData);
            coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            switch (type)
            {
                case Constants.PaymentType.BankAddress:
                    coll.Query.Where(coll.Query.Or(coll.Query.PaymentType.Equal((int)Constants.PaymentType.Bank), coll.Query.PaymentType.Equal((int)Constants.PaymentType.ESRP), coll.Query.PaymentType.Equal((int)Constants.PaymentType.ESR), coll.Query.PaymentType.Equal((int)Constants.PaymentType.PostAddressAbroad), coll.Query.PaymentType.Equal((int)Constants.PaymentType.PostAbroad), coll.Query.PaymentType.Equal((int)Constants.PaymentType.Post), coll.Query.PaymentType.Equal((int)Constants.PaymentType.BankAbroad), coll.Query.PaymentType.Equal((int)Constants.PaymentType.UsWire), coll.Query.PaymentType.Equal((int)Constants.PaymentType.Distribution), coll.Query.PaymentType.Equal((int)Constants.PaymentType.Distribution1_1), coll.Query.PaymentType.Equal((int)Constants.PaymentType.TaxAccountCustodianFees), coll.Query.PaymentType.Equal((int)Constants.PaymentType.TaxAccountInst), coll.Query.PaymentType.Equal((int)Constants.PaymentType.TaxAccount)));
                    break;
                case Constants.PaymentType.BankAbroad:
                case Constants.PaymentType.UsWire:
                    coll.Query.Where(coll.Query.Or(coll.Query.PaymentType.Equal((int)Constants.PaymentType.BankAbroad), coll.Query.PaymentType.Equal((int)Constants.PaymentType.UsWire), coll.Query.PaymentType.Equal((int)Constants.PaymentType.PostAbroad), coll.Query.PaymentType.Equal((int)Constants.PaymentType.PostAddress), coll.Query.PaymentType.Equal((int)Constants.PaymentType.Post), coll.Query.PaymentType.Equal((int)Constants.PaymentType.PostAddressAbroad)));
                    break;
                case Constants.PaymentType.Debitor:
                    coll.Query.Where(coll.Query.Or(coll.Query.PaymentType.Equal((int)Constants.PaymentType.BankAbroad), coll.Query.PaymentType.Equal((int)Constants.PaymentType.UsWire), coll.Query.PaymentType.Equal((int)Constants.PaymentType.PostAbroad), coll.Query.PaymentType.Equal((int)Constants.PaymentType.Post), coll.Query.PaymentType.Equal((int)Constants.PaymentType.PostAddressAbroad)));
                    break;
                default:
                    if (type != Constants.PaymentType.Undefined)
                    {
                        if (type == Constants.PaymentType.TaxAccount || type == Constants.PaymentType.TaxAccountInst || type == Constants.PaymentType.TaxAccountCustodianFees)
                        {
                            coll.Query.Where(coll.Query.Or(coll.Query.PaymentType.Equal((int)Constants.PaymentType.TaxAccount), coll.Query.PaymentType.Equal((int)Constants.PaymentType.TaxAccountInst), coll.Query.PaymentType.Equal((int)Constants.PaymentType.TaxAccountCustodianFees)));
                        }
                        else
                        {
                            coll.Query.Where(coll.Query.PaymentType.Equal((int)type));
                        }
                    }
                    break;
            }
            if (coll.Query.Load())
            {
                return coll;
            }
            return null;
        }

        /// <summary>
        /// Reads a column by name through GetColumn, with string.Empty as the fallback, and returns
        /// its string form.
        /// </summary>
        public string GetValue(string columnName)
        {
            return GetColumn(columnName, string.Empty).ToString();
        }

        /// <summary>
        /// Wraps GetAccountsAsStringArray as a WinForms autocomplete source. Returns null when no
        /// rows exist, rather than an empty collection.
        /// </summary>
        public static AutoCompleteStringCollection GetAutoCompleteAccounts(Constants.PaymentType type)
        {
            string[] strArray = GetAccountsAsStringArray(type);
            if (strArray != null)
            {
                AutoCompleteStringCollection st = new AutoCompleteStringCollection();
                st.AddRange(strArray);
                return st;
            }
            return null;
        }

        /// <summary>
        /// Imports one ESR record from a field table. KONTO is the account; BUCHTEXT, ADRESSE1 to
        /// ADRESSE3 and SOLL1 are copied; PLZ and ORT are joined with a space into the fourth
        /// address line. Each key must be present: a missing one gives a null whose ToString throws
        /// before FreshUpAccount's own error handling applies.
        /// </summary>
        public static Guid AddESRFromHashtable(Hashtable fields)
        {
            string account = fields["KONTO"].ToString();
            string cityLine = String.Format(
                "{0} {1}",
                fields["PLZ"].ToString(),
                fields["ORT"].ToString()
            );
            // The currency is EUR when the account text starts with "03-" and CHF otherwise; the
            // result is FreshUpAccount's Guid.
            Guid guid = FreshUpAccount(
                new BeneficiaryCreateOrUpdateParam()
                {
                    PaymentType = Constants.PaymentType.ESR,
                    BenAccount = account,
                    Currency = (account.StartsWith("03-")) ? "EUR" : "CHF",
                    Bookingtext = fields["BUCHTEXT"].ToString(),
                    BenAddr1 = fields["ADRESSE1"].ToString(),
                    BenAddr2 = fields["ADRESSE2"].ToString(),
                    BenAddr3 = fields["ADRESSE3"].ToString(),
                    BenAddr4 = cityLine,
                    FibuAccount = fields["SOLL1"].ToString()
                }
            );
            return guid;
        }

        /// <summary>
        /// ESR5 import: REFCODE becomes BenAccount and KONTO becomes BankAccount. FreshUpAccount
        /// formats BankAccount with TransferFormatTN and uses it, together with the address lines,
        /// to find an existing row. The currency rule reads KONTO, not the reference.
        /// </summary>
        public static Guid AddESRIFromHashtable(Hashtable fields)
        {
            string account = fields["KONTO"].ToString();
            string referenceNr = fields["REFCODE"].ToString();
            string cityLine = String.Format(
                "{0} {1}",
                fields["PLZ"].ToString(),
                fields["ORT"].ToString()
            );

            Guid guid = FreshUpAccount(
                new BeneficiaryCreateOrUpdateParam()
                {
                    PaymentType = Constants.PaymentType.ESR5,
                    BenAccount = referenceNr,
                    BankAccount = account,
                    Currency = (account.StartsWith("03-")) ? "EUR" : "CHF",
                    Bookingtext = fields["BUCHTEXT"].ToString(),
                    BenAddr1 = fields["ADRESSE1"].ToString(),
                    BenAddr2 = fields["ADRESSE2"].ToString(),
                    BenAddr3 = fields["ADRESSE3"].ToString(),
                    BenAddr4 = cityLine,
                    FibuAccount = fields["SOLL1"].ToString(),
                }
            );
            return guid;
        }

        /// <summary>
        /// ESRP import with the currency fixed to CHF; PLZ and ORT form the fourth address line as
        /// in the other imports.
        /// </summary>
        public static Guid AddESFromHashtable(Hashtable fields)
        {
            string account = fields["KONTO"].ToString();
            string p5Account = String.Format(
                "{0} {1}",
                fields["PLZ"].ToString(),
                fields["ORT"].ToString()
            );
            Guid guid = FreshUpAccount(
                new BeneficiaryCreateOrUpdateParam()
                {
                    PaymentType = Constants.PaymentType.ESRP,
                    BenAccount = account,
                    Currency = "CHF",
                    Bookingtext = fields["BUCHTEXT"].ToString(),
                    BenAddr1 = fields["ADRESSE1"].ToString(),
                    BenAddr2 = fields["ADRESSE2"].ToString(),
                    BenAddr3 = fields["ADRESSE3"].ToString(),
                    BenAddr4 = p5Account,
                    FibuAccount = fields["SOLL1"].ToString()
                }
            );
            return guid;
        }

        // we want to create a new bank
        public static Guid AddBankFromHashtable(Hashtable fields)
        {
            // AUSLAND equal to "T" selects BankAbroad; anything else selects Bank. Abroad rows get
            // no clearing number and an empty BankAccount, with PCKONTO passed as FedWire, which
            // FreshUpAccount stores in BankAccount. So PCKONTO lands there either way: raw when
            // abroad, TransferFormatPK-formatted otherwise. BC is read only for domestic rows, and
            // LAND and SWIFTADDR only for abroad rows. FreshUpAccount reuses a matching row if one
            // exists.
            string account = fields["KONTO"].ToString();
            string cityLine = String.Format(
                "{0} {1}",
                fields["PLZ"].ToString(),
                fields["ORT"].ToString()
            );
            string bankCityLine = String.Format(
                "{0} {1}",
                fields["BANKPLZ"].ToString(),
                fields["BANKORT"].ToString()
            );
            bool isAbroad = "T" == fields["AUSLAND"].ToString();

            Guid guid = FreshUpAccount(
                new BeneficiaryCreateOrUpdateParam()
                {
                    PaymentType = (isAbroad) ? Constants.PaymentType.BankAbroad : Constants.PaymentType.Bank,
                    BenAccount = account,
                    BankBC = isAbroad ? 0 : fields["BC"].ToString().ToInteger(0),
                    BankAccount = isAbroad ? string.Empty : fields["PCKONTO"].ToString(),
                    Currency = fields["WAEHRUNG"].ToString(),
                    Bookingtext = fields["BUCHTEXT"].ToString(),
                    ComReference = fields["REFCODE"].ToString(),
                    BenAddr1 = fields["ADRESSE1"].ToString(),
                    BenAddr2 = fields["ADRESSE2"].ToString(),
                    BenAddr3 = fields["ADRESSE3"].ToString(),
                    BenAddr4 = cityLine,
                    BankAddr1 = fields["BANKADDR1"].ToString(),
                    BankAddr2 = fields["BANKADDR2"].ToString(),
                    BankAddr3 = fields["BANKADDR3"].ToString(),
                    BankAddr4 = bankCityLine,
                    Country = isAbroad ? fields["LAND"].ToString() : string.Empty,
                    BankBIC = isAbroad ? fields["SWIFTADDR"].ToString() : string.Empty,
                    FedWire = isAbroad ? fields["PCKONTO"].ToString() : string.Empty,
                    FibuAccount = fields["SOLL1"].ToString()
                }
            );
            return guid;
        }

        // we want to create a new bank
        public static Guid AddIPIFromHashtable(Hashtable fields)
        {
            // Imports a bank payment keyed by an IBAN, and IsIBAN decides the type.
            // InvalidCountryCode gives BankAbroad, and SwissIBAN gives Bank with a clearing
            // number. Every other result returns Guid.Empty without saving anything.
            string account = fields["KONTO"].ToString();
            bool isSwift = "T" == fields["SWIFT"].ToString();

            SELLAZA.CoreLib.IBANType swissQRType = SELLAZA.CoreLib.IBANFunc.IsIBAN(account, true);

            Constants.PaymentType paymentType = Constants.PaymentType.Bank;
            string clearingNr = string.Empty;
            switch (swissQRType)
            {
                case SELLAZA.CoreLib.IBANType.InvalidCountryCode:
                    paymentType = Constants.PaymentType.BankAbroad;
                break;
                case SELLAZA.CoreLib.IBANType.SwissIBAN:
                    // The clearing number is characters 4 to 8 of the transfer format with leading
                    // zeros removed, which ToInteger then converts: "CH1200123..." gives the slice
                    // "00123", then "123", stored as 123.
                    clearingNr = SELLAZA.CoreLib.IBANFunc.TransferFormat(account).Substring(4,5).TrimStart('0');
                    break;
                default:
                    return Guid.Empty;
            }

            // The currency is CHF for both types. Only ADRESSE1 and BANKADDR1 are read for the
            // addresses. With SWIFT set to "T", the BIC is SWIFTADDR when that key exists and
            // BANKADDR1 otherwise.
            Guid guid = FreshUpAccount(
                    new BeneficiaryCreateOrUpdateParam()
                    {
                        PaymentType = paymentType,
                        BenAccount = account,
                        BankBC = clearingNr.ToInteger(0),
                        Currency = "CHF",
                        Bookingtext = fields["BUCHTEXT"].ToString(),
                        BenAddr1 = fields["ADRESSE1"].ToString(),
                        BankAddr1 = fields["BANKADDR1"].ToString(),
                        Country = account.Substring(0, 2), //IBAN startswith always 2 letters code country
                        BankBIC = (isSwift) ? ((fields.ContainsKey("SWIFTADDR")) ? fields["SWIFTADDR"].ToString() :  fields["BANKADDR1"].ToString()) : string.Empty,
                        FibuAccount = fields["SOLL1"].ToString()
                    }
                );
            return guid;
        }

        /// <summary>
        /// A non-empty KONTO makes a Post row keyed by account. An empty one makes a PostAddress
        /// row, which FreshUpAccount matches by ADRESSE1 as the name. Currency and country come
        /// from WAEHRUNG and LAND.
        /// </summary>
        public static Guid AddPGIFromHashtable(Hashtable fields)
        {
            string account = fields["KONTO"].ToString();
            string cityLine =string.Format(
                "{0} {1}",
                fields["PLZ"].ToString(),
                fields["ORT"].ToString()
            );

            Guid guid = FreshUpAccount(
                    new BeneficiaryCreateOrUpdateParam()
                    {
                        PaymentType = (account.Length > 0) ? Constants.PaymentType.Post : Constants.PaymentType.PostAddress,
                        BenAccount = account,
                        Currency = fields["WAEHRUNG"].ToString(),
                        Bookingtext = fields["BUCHTEXT"].ToString(),
                        BenAddr1 = fields["ADRESSE1"].ToString(),
                        BenAddr2 = fields["ADRESSE2"].ToString(),
                        BenAddr3 = fields["ADRESSE3"].ToString(),
                        BenAddr4 = cityLine,
                        Country = fields["LAND"].ToString(),
                        FibuAccount = fields["SOLL1"].ToString()
                    }
                )
                ;
            return guid;
        }

        /// <summary>
        /// Invoice import without any account. FreshUpAccount matches existing Invoice rows by
        /// ADRESSE1 against BenAddr1 or BenName, or takes the latest-dated Invoice row of the
        /// mandator when ADRESSE1 is blank.
        /// </summary>
        public static Guid AddZAFromHashtable(Hashtable fields)
        {
            string cityLine = string.Format(
                "{0} {1}",
                fields["PLZ"].ToString(),
                fields["ORT"].ToString()
            );

            Guid guid = FreshUpAccount(
                    new BeneficiaryCreateOrUpdateParam()
                    {
                        PaymentType = Constants.PaymentType.Invoice,
                        Currency = "CHF",
                        Bookingtext = fields["BUCHTEXT"].ToString(),
                        BenAddr1 = fields["ADRESSE1"].ToString(),
                        BenAddr2 = fields["ADRESSE2"].ToString(),
                        BenAddr3 = fields["ADRESSE3"].ToString(),
                        BenAddr4 = cityLine,
                        FibuAccount = fields["SOLL1"].ToString()
                    }
                )
                ;
            return guid;
        }

        /// <summary>
        /// Submitted as Distribution1_1, which FreshUpAccount stores as Distribution. BankBC and
        /// Currency are fixed values rather than read from the table, and REFCODE becomes the
        /// reference, which is matched only for Bank rows.
        /// </summary>
        public static Guid AddWIRDIRFromHashtable(Hashtable fields)
        {
            string account = fields["KONTO"].ToString();
            string p5Account = String.Format(
                "{0} {1}",
                fields["PLZ"].ToString(),
                fields["ORT"].ToString()
            );

            Guid guid = FreshUpAccount(
                    new BeneficiaryCreateOrUpdateParam()
                    {
                        PaymentType = Constants.PaymentType.Distribution1_1,
                        BenAccount = account,
                        BankBC = "8391".ToInteger(0),
                        Currency = "CHW",
                        Bookingtext = fields["BUCHTEXT"].ToString(),
                        ComReference = fields["REFCODE"].ToString(),
                        BenAddr1 = fields["ADRESSE1"].ToString(),
                        BenAddr2 = fields["ADRESSE2"].ToString(),
                        BenAddr3 = fields["ADRESSE3"].ToString(),
                        BenAddr4 = p5Account,
                        FibuAccount = fields["SOLL1"].ToString()
                    }
                );
            return guid;
        }

        /// <summary>
        /// Re-entry guard for Save. While true, the next Save goes through
        /// DalDBManager.SaveEntityWithRetry; it is false only while that call runs.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Leaves the connection and MandatorId untouched, unlike the other two constructors;
        /// CreateInstance and DeleteOptimistic use it.
        /// </summary>
        public Beneficiary()
        {
        }

        /// <summary>
        /// Sets a read-only connection for the given database and presets MandatorId to the current
        /// mandator.
        /// </summary>
        public Beneficiary(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
            Initialize();
        }

        /// <summary>
        /// Same, with the open mode chosen by the caller; FreshUpAccount, Update and Delete open
        /// ReadWrite.
        /// </summary>
        public Beneficiary(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }

        /// <summary>
        /// Runs after the connection is set in both database constructors, so new rows default to
        /// the current mandator.
        /// </summary>
        private void Initialize()
        {
            MandatorId = UserContext.Instance.CurrentMandatorId;
        }

        /// <summary>
        /// Gives the entity a fresh random BeneficiaryID.
        /// </summary>
        public virtual void AddNew()
        {
            BeneficiaryID = Guid.NewGuid();
        }

        /// <summary>
        /// RootHidden shows the entries of this array directly instead of under a Debug node; the
        /// DebuggerDisplay attribute on the class reads it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        /// <summary>
        /// Factory override that returns a plain Beneficiary from the parameterless constructor, so
        /// neither the connection string nor the mandator preset is applied.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new Beneficiary();
        }

        /// <summary>
        /// Refuses to save a row whose beneficiary address type is Unknown, or a row with a
        /// BankName whose bank address type is Unknown; Delete and the parameterless
        /// DeleteOptimistic pass through these checks too. The first call hands the entity to
        /// SaveEntityWithRetry with RetryOperations cleared, so any Save reached during that call
        /// goes straight to base.Save. The finally block restores the flag even when saving throws.
        /// </summary>
        public override void Save()
        {
            if (BenAddressType == AddressType.Unknown)
            {
                throw new Exception("AddressType.Unknown is not a valid beneficiary address type");
            }
            if (!string.IsNullOrEmpty(BankName) && BankAddressType == AddressType.Unknown)
            {
                throw new Exception("AddressType.Unknown is not a valid bank address type");
            }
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

        /// <summary>
        /// Loads one row by ID, read-only unless told otherwise. Returns null both when the ID is
        /// absent and when loading throws; LastErrorMessage is empty in the first case and holds
        /// the exception message in the second.
        /// </summary>
        public static Beneficiary Load(Guid beneficiaryID, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";
            Beneficiary ben = new Beneficiary(KindOfDB.UserData, dbOpenMode);
            try
            {
                if (ben.LoadByPrimaryKey(beneficiaryID))
                {
                    return ben;
                }
                return null;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads the row read-write, marks it deleted and saves, so Save's address-type checks run
        /// on the loaded values. Returns false with Strings.String1 when the ID is not found.
        /// </summary>
        public static bool Delete(Guid beneficiaryID)
        {
            UserContext.Instance.LastErrorMessage = "";
            Beneficiary ben = new Beneficiary(KindOfDB.UserData, DbOpenMode.ReadWrite);
            try
            {
                if (ben.LoadByPrimaryKey(beneficiaryID))
                {
                    ben.MarkAsDeleted();
                    ben.Save();
                    return true;
                }
                UserContext.Instance.LastErrorMessage = Strings.String1;
                return false;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes by key without reading the row first. AcceptChanges is called before
        /// MarkAsDeleted so the key-only entity is treated as an existing row. No connection string
        /// is set here, and exceptions propagate to the caller.
        /// </summary>
        public static void DeleteOptimistic(Guid beneficiaryID)
        {
            Beneficiary ben = new Beneficiary() { BeneficiaryID = beneficiaryID };
            ben.AcceptChanges();
            ben.MarkAsDeleted();
            ben.Save();
        }

        /// <summary>
        /// Same key-only delete, but it calls the Save overload taking esSqlAccessType rather than
        /// the parameterless Save overridden in this class.
        /// </summary>
        public static void DeleteOptimistic(Guid beneficiaryID, esSqlAccessType sqlAccessType)
        {
            Beneficiary ben = new Beneficiary() { BeneficiaryID = beneficiaryID };
            ben.AcceptChanges();
            ben.MarkAsDeleted();
            ben.Save(sqlAccessType);
        }

        /// <summary>
        /// Lets a Beneficiary be passed wherever a BeneficiaryProxyStub is expected, by wrapping it
        /// in a new stub.
        /// </summary>
        public static implicit operator BeneficiaryProxyStub(Beneficiary entity)
        {
            return new BeneficiaryProxyStub(entity);
        }

        /// <summary>
        /// Lazily loads the Mandator this row points to through MandatorId, once, and caches it.
        /// Returns null when lazy loading is disabled; the cache stays empty while MandatorId has
        /// no value.
        /// </summary>
        [XmlIgnore]
        public Mandator UpToMandatorByMandatorId
        {
            get
            {
                if (es.IsLazyLoadDisabled)
                {
                    return null;
                }
                if (_UpToMandatorByMandatorId == null)
                {
                    if (MandatorId.HasValue)
                    {
                        _UpToMandatorByMandatorId = new Mandator();
                        // The connection is copied so that the mandator is read from the same
                        // database as this row.
                        _UpToMandatorByMandatorId.es.Connection.Name = es.Connection.Name;
                        _UpToMandatorByMandatorId.es.Connection.ConnectionString = es.Connection.ConnectionString;
                        SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
                        _UpToMandatorByMandatorId.Query.Where(_UpToMandatorByMandatorId.Query.MandatorId == MandatorId);
                        _UpToMandatorByMandatorId.Query.Load();
                    }
                }
                return _UpToMandatorByMandatorId;
            }
            // Assigning null clears both the key and the cache. Assigning a Mandator copies its
            // MandatorId and replaces the earlier pre-save registration.
            set
            {
                RemovePreSave("UpToMandatorByMandatorId");
                if (value == null)
                {
                    MandatorId = null;
                    _UpToMandatorByMandatorId = null;
                    return;
                }
                MandatorId = value.MandatorId;
                _UpToMandatorByMandatorId = value;
                SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
            }
        }

        /// <summary>
        /// Before saving, copies the cached Mandator's key into MandatorId unless the row is being
        /// deleted, so MandatorId follows the assigned Mandator even if that key changed after
        /// assignment.
        /// </summary>
        protected override void ApplyPreSaveKeys()
        {
            if (!es.IsDeleted && _UpToMandatorByMandatorId != null)
            {
                MandatorId = _UpToMandatorByMandatorId.MandatorId;
            }
        }
    }
}
