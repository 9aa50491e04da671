/*
 * Maps account holder addresses between the three AddressBase forms and the holder columns of
 * Account, and updates or inserts Account rows through a PmUserDatabase unit of work. SetAddress
 * and GetAddress choose columns by AddressType: international uses name and two lines, structured
 * uses name, street, building, postcode, town and country, and unstructured uses four free lines.
 * UpdateAccount and InsertAccount both normalize the BC and call SetAddress before saving.
 * UpdateAccount lets exceptions propagate, while InsertAccount catches them, records the message
 * in UserContext and returns Guid.Empty.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using System.Collections.Generic;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Extension
{
    public static class AccountExtensions
    {
        /// <summary>
        /// Converts a structured or unstructured Address to DbAccount 
        /// </summary>
        /// <param name="account"></param>
        /// <param name="address"></param>
        /// <returns>true if the input type is know otherwise false</returns>
        public static bool SetAddress(this Account account, AddressBase address)
        {
            // A null account gives false, but a null address is not checked and throws
            // NullReferenceException at address.Type.
            if (null == account)
                return false;

            // Only the columns of the chosen form are written; columns of the other forms keep
            // their earlier values.
            switch (address.Type)
            {
                case AddressType.International:
                    InternationalAddress itlAdr = address as InternationalAddress;
                    if (null == itlAdr)
                        throw new ArgumentNullException("address is not of type InternationalAddress");

                    account.HolderAddressType = itlAdr.Type;
                    account.HolderName = itlAdr.Name;
                    account.HolderAdrLine1 = itlAdr.AddressLine1;
                    account.HolderAdrLine2 = itlAdr.AddressLine2;
                    break;

                case AddressType.Structured:
                    Core.StructuredAddress.StructuredAddress strAdr = address as Core.StructuredAddress.StructuredAddress;
                    if (null == strAdr)
                        throw new ArgumentNullException("address is not of type StructuredAddress");

                    account.HolderAddressType = strAdr.Type;
                    account.HolderName = strAdr.Name;
                    account.HolderStrtNm = strAdr.StreetName;
                    account.HolderBldgNb = strAdr.BuildingNumber;
                    account.HolderPstCd = strAdr.PostCode;
                    account.HolderTwnNm = strAdr.TownName;
                    account.HolderCtry = strAdr.CountryCode;
                    break;

                case AddressType.Unstructured:
                    UnstructuredAddress unstrAdr = address as UnstructuredAddress;
                    if (null == unstrAdr)
                        throw new ArgumentNullException("address is not of type UnstructuredAddress");

                    account.HolderAddressType = unstrAdr.Type;
                    account.HolderAddr1 = unstrAdr.AddressLine1;
                    account.HolderAddr2 = unstrAdr.AddressLine2;
                    account.HolderAddr3 = unstrAdr.AddressLine3;
                    account.HolderAddr4 = unstrAdr.AddressLine4;
                    break;
                // An unknown AddressType leaves the account untouched and reports false.
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns either a structured of unstructured address with filled in data from DbAccount
        /// </summary>
        /// <param name="account"></param>
        /// <returns>Either a structured of unstructured address with filled in data from DbAccount</returns>
        public static AddressBase GetAddress(this Account account)
        {
            if (null == account)
                return null;

            // The stored HolderAddressType decides which columns are read, whatever other holder
            // columns contain.
            switch (account.HolderAddressType)
            {
                case AddressType.International:
                    var itlAddr = new InternationalAddress();
                    // Only non-blank columns are copied, so blank or whitespace values leave the
                    // new address's own defaults in place.
                    if (!string.IsNullOrWhiteSpace(account.HolderName))
                        itlAddr.Name = account.HolderName;

                    if (!string.IsNullOrWhiteSpace(account.HolderAdrLine1))
                        itlAddr.AddressLine1 = account.HolderAdrLine1;

                    if (!string.IsNullOrWhiteSpace(account.HolderAdrLine2))
                        itlAddr.AddressLine2 = account.HolderAdrLine2;

                    return itlAddr;

                case AddressType.Unstructured:
                    // Blank lines are skipped, so Addr1 "A", a blank Addr2 and Addr3 "C" reach the
                    // parser as the two lines "A" and "C".
                    List<string> lines = new List<string>();
                    if (!string.IsNullOrWhiteSpace(account.HolderAddr1))
                        lines.Add(account.HolderAddr1);
                    if (!string.IsNullOrWhiteSpace(account.HolderAddr2))
                        lines.Add(account.HolderAddr2);
                    if (!string.IsNullOrWhiteSpace(account.HolderAddr3))
                        lines.Add(account.HolderAddr3);
                    if (!string.IsNullOrWhiteSpace(account.HolderAddr4))
                        lines.Add(account.HolderAddr4);

                    return UnstructuredAddressParser.Parse(lines);

                case AddressType.Structured:
                    var strAddr = new Core.StructuredAddress.StructuredAddress();
                    if (!string.IsNullOrWhiteSpace(account.HolderName))
                        strAddr.Name = account.HolderName;

                    if (!string.IsNullOrWhiteSpace(account.HolderStrtNm))
                        strAddr.StreetName = account.HolderStrtNm;

                    if (!string.IsNullOrWhiteSpace(account.HolderBldgNb))
                        strAddr.BuildingNumber = account.HolderBldgNb;

                    if (!string.IsNullOrWhiteSpace(account.HolderPstCd))
                        strAddr.PostCode = account.HolderPstCd;

                    if (!string.IsNullOrWhiteSpace(account.HolderTwnNm))
                        strAddr.TownName = account.HolderTwnNm;

                    if (!string.IsNullOrWhiteSpace(account.HolderCtry))
                        strAddr.CountryCode = account.HolderCtry;

                    return strAddr;

                default:
                    // An unrecognized stored type throws ArgumentException with the account Id,
                    // unlike SetAddress, which returns false.
                    throw new ArgumentException(string.Format("invalid account.HolderAddressType of account with Id: {0}", account.Id));
            }
        }

        /// <summary>
        /// Updates an existing account in the main file
        /// </summary>
        /// <param name="accountId">Id of the Account to update</param>
        /// <param name="strKonto">account number</param>
        /// <param name="debitType">Method of debit</param>
        /// <param name="strPropKonto">Prop Account</param>
        /// <param name="strBC">BC</param>
        /// <param name="strName">account holder name</param>
        /// <param name="adr">account holder address</param>
        /// <param name="strCurrency">currency</param>
        /// <param name="esrInfo">ESR-info</param>
        /// <param name="qrIban">QR-IBAN</param>
        /// <returns>true if the account was found and updated</returns>
        public static bool UpdateAccount(Guid accountId, string strKonto, DebitAccountType debitType, string strPropKonto, string strBC, string strName, AddressBase adr, string strCurrency, string esrInfo, string qrIban)
        {
            // The unit of work is disposed on every path, including when an exception leaves this
            // method.
            using (IUserDataUnitOfWork unitOfWork = PmUserDatabase.UnitOfWork)
            {
                // No matching account gives null and leads to the false result at the end.
                Account accToUpdate = unitOfWork.Accounts.Get(accountId);

                if (null != accToUpdate)
                {
                    // strKonto, strPropKonto, strBC, strName and strCurrency are trimmed without a
                    // null check, so a null value throws NullReferenceException.
                    accToUpdate.Number = strKonto.TrimEnd();
                    accToUpdate.PropNumber = strPropKonto.TrimEnd();

                    //removing leading zeros
                    strBC = strBC.TrimEnd().TrimStart('0');

                    //if we have a BC with a length greater than 5 -> keep the first 5 digits
                    if (strBC.Length > 5)
                        strBC = strBC.Left(5);

                    //postfinance -> BC 90000 is automatically translated to BC '1'
                    if (strBC == "1")
                        strBC = "9000";
                    // For example, "0001 " is trimmed to "1" and stored as "9000", while
                    // "00123456" becomes "123456" and is cut to five characters with Left.
                    accToUpdate.BC = strBC.TrimEnd();

                    accToUpdate.Type = debitType;

                    accToUpdate.Description = strName.TrimEnd();

                    // The bool from SetAddress is not checked, so an unknown address type keeps
                    // the old holder columns while the other fields are still saved.
                    accToUpdate.SetAddress(adr);
                    accToUpdate.Currency = strCurrency.TrimEnd();

                    // Stored as passed, so a null qrIban clears any earlier value.
                    accToUpdate.QRIban = qrIban;

                    // Whitespace-only esrInfo is stored as null, the same as null or empty.
                    if (!string.IsNullOrWhiteSpace(esrInfo))
                        accToUpdate.ESRInfo = esrInfo;
                    else
                        accToUpdate.ESRInfo = null;

                    unitOfWork.Accounts.Update(accToUpdate);
                    // Save runs before the method returns true, so the change is written by the
                    // time the caller sees the result.
                    unitOfWork.Save();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds an account to the main file
        /// </summary>
        /// <param name="kindOfDB">kind of database (not used)</param>
        /// <param name="strKonto">account number</param>
        /// <param name="debitType">Method of debit</param>
        /// <param name="strPropKonto">Prop Account</param>
        /// <param name="strBC">BC</param>
        /// <param name="strName">account holder name</param>
        /// <param name="adr">account holder address</param>
        /// <param name="strCurrency">currency</param>
        /// <param name="esrInfo">ESR-info</param>
        /// <param name="qrIban">QR-IBAN</param>
        /// <returns>Id of the new account or Guid.Empty on failure</returns>
        public static Guid InsertAccount(KindOfDB kindOfDB, string strKonto, DebitAccountType debitType, string strPropKonto, string strBC, string strName, AddressBase adr, string strCurrency, string esrInfo, string qrIban = null)
        {
            // Cleared first, so after a successful call a caller reading LastErrorMessage sees an
            // empty string.
            UserContext.Instance.LastErrorMessage = "";
            try
            {
                Account accToAdd = new Account();
                // With an empty strKonto the proposed number becomes Number and PropNumber stays
                // unset; PropNumber is set only when both values are given.
                accToAdd.Number = string.IsNullOrEmpty(strKonto) ? strPropKonto : strKonto;
                if (!string.IsNullOrEmpty(strPropKonto) && !string.IsNullOrEmpty(strKonto))
                    accToAdd.PropNumber = strPropKonto;

                //removing leading zeros; if we have a BC with a length greater than 5 -> keep the first 5 digits
                strBC = strBC.TrimStart('0');
                if (strBC.Length > 5)
                    strBC = strBC.Left(5);
                //postfinance -> BC 90000 is automatically translated to BC '1'
                if (strBC == "1")
                    strBC = "9000";

                // Unlike UpdateAccount, strBC gets no TrimEnd, so trailing spaces are kept. A null
                // strBC throws inside the try and gives Guid.Empty.
                accToAdd.BC = strBC;
                accToAdd.Type = debitType;
                accToAdd.Description = strName;

                // Structured and international addresses leave HolderAddr1 unset, and the
                // single-space fill below then covers it.
                accToAdd.SetAddress(adr);

                accToAdd.Currency = strCurrency;

                // Only the exact string "WIR" is renamed; other currencies are stored untrimmed as
                // passed.
                if (accToAdd.Currency == "WIR")
                {
                    accToAdd.Currency = "CHW";
                }

                accToAdd.LastUpdate = null;

                // Only null or empty gives null here; a whitespace-only esrInfo is stored as it
                // is, unlike in UpdateAccount.
                if (string.IsNullOrEmpty(esrInfo))
                {
                    accToAdd.ESRInfo = null;
                }
                else
                {
                    accToAdd.ESRInfo = esrInfo;
                }

                //filling mandatory data
                if (string.IsNullOrEmpty(accToAdd.HolderAddr1))
                    accToAdd.HolderAddr1 = " ";

                accToAdd.QRIban = qrIban;

                // The unit of work is opened only after the entity is fully built, so errors from
                // the input never reach the database.
                using (IUserDataUnitOfWork unitOfWork = PmUserDatabase.UnitOfWork)
                {
                    unitOfWork.Accounts.Add(accToAdd);
                    unitOfWork.Save();

                    // The Id read after Save is the one held by the entity that was added.
                    return accToAdd.Id;
                }
            }
            catch (Exception ex)
            {
                // Records the message for callers, since they only get Guid.Empty as the failure
                // result.
                UserContext.Instance.LastErrorMessage = ex.Message;

                Utilities.LogException(ex);
            }

            return Guid.Empty;
        }
    }
}
