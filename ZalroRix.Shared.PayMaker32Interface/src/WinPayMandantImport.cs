/*
 * Imports one PayMaker32 mandant, with its bank accounts, into the current database. ReadMandanten
 * opens the Jet file given to the constructor and loads every row of TBMandant and TBAccount into
 * the DataSet tables "mand" and "acct". ImportMandant turns one mandant row into a new mandator
 * and can ask the caller to replace its password through the WinPayMandantImportPassword event.
 * ImportAccounts needs the DataSet from ReadMandanten: it creates or finds an account for each
 * "acct" row of the given mandant and binds it to whichever mandator is current in UserContext. It
 * also fills AccountIDs, which maps normalized account numbers and replaced pre-IBAN numbers to
 * account ids.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;
using DocHandlerInterface;
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ZalroRix.Shared.PayMaker32Interface
{
    /// <summary>
    /// Import of one single PayMaker32 Mandant from database
    /// </summary>
    public class WinPayMandantImport
    {
        #region Private Fields

        /// <summary>
        /// Assigned only by ReadMandanten, so GetMandantenInfo called before ReadMandanten has no
        /// connection to query.
        /// </summary>
        private OleDbConnection conn;
        private DataSet ds;
        /// <summary>
        /// Rebuilt by each ImportAccounts call, so it holds only the accounts of the last mandant
        /// imported; keys are account numbers after formatting, values are account Guids.
        /// </summary>
        private Hashtable accountIDs;
        private string mandantPath;

        #endregion Private Fields

        #region Public Events

        public event WinPayMandantImportPasswordHandler WinPayMandantImportPassword;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Null until ImportAccounts has run.
        /// </summary>
        public Hashtable AccountIDs
        {
            get { return accountIDs; }
        }

        public DataSet dsMandant
        {
            get { return ds; }
        }

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mandantPath">Path to WinPayMandats.mdb</param>
        public WinPayMandantImport(string mandantPath)
        {
            this.mandantPath = mandantPath;
        }
        #endregion Public Constructors


        #region Private Methods
        /// <summary>
        /// Indicates wether mandant is already linked to this database or not
        /// </summary>
        /// <param name="row">Mandant data.</param>
        /// <param name="mandantRootPath">Root path of mandants.</param>
        /// <returns></returns>
        private bool WinFibuLinked(DataRow row, string mandantRootPath)
        {
            try
            {
                int number;
                // A NUMMER value that does not parse leaves number at 0, which skips the mandator
                // lookup and still builds a folder path from 0.
                int.TryParse(row["NUMMER"].ToString(), out number);
                if (number > 0)
                {
                    if (DAL.DalUserData.Mandator.GetMandatorIdFromCCMandator(number) != 0)
                        return false;
                }

                var path = PayMaker32Tools.GetCMMandatorPath(mandantRootPath, number);
                path = Path.Combine(path, @"wpadata.cci");
                // The "Options"/"OpenWinFIBU" key is read with default "0", so a missing key means
                // not linked; only the exact value "1" means linked.
                return Win32Functions.GetKeyValue("Options", "OpenWinFIBU", "0", path) == "1";
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Finds or creates the account for one TBAccount row, binds it to the current mandator and
        /// records it in accountIDs under its formatted number. Returns false on any exception;
        /// ImportAccounts ignores the result.
        /// </summary>
        private bool ImportAccount(DataRow row)
        {
            try
            {
                string accountNo = row["KONTO"].ToString();
                string oldIban = string.Empty;
                string bankClearingNo = row["BC"].ToString();
                DebitAccountType debitAccountType = DebitAccountType.Bank;
                // TYP "2" selects Post, "3" selects WIR and every other value, including empty,
                // stays Bank.
                if (row["TYP"].ToString() == "2")
                    debitAccountType = DebitAccountType.Post;
                else if (row["TYP"].ToString() == "3")
                    debitAccountType = DebitAccountType.WIR;

                switch (debitAccountType)
                {
                    // For Post and WIR the BC column is ignored and a fixed clearing number is
                    // used; Post numbers are also reformatted by ESRFunc.TransferFormatPK.
                    case DebitAccountType.Post:
                        bankClearingNo = "9000";
                        accountNo = ESRFunc.TransferFormatPK(accountNo);
                        break;
                    case DebitAccountType.WIR:
                        bankClearingNo = "8391";
                        break;
                }

                // A non-IBAN number is replaced by its IBAN only when the clearing allows
                // conversion and the converter reports success; the original number is then kept
                // in oldIban for lookups and for the stored account.
                if (IBANFunc.IsIBAN(accountNo) == IBANType.No)
                {
                    string iban = accountNo;
                    if (DAL.DalShared.BankFeature.IBANConverterForDebit(bankClearingNo))
                        if (IBANToolInterface.ConvertAccount(ref iban, bankClearingNo) == IBANToolInterface.IBANToolResponse.IbanConv_Converted)
                        {
                            oldIban = accountNo;
                            accountNo = iban;
                        }
                }

                // The lookup tries the new number first and falls back to the old number, so an
                // account stored before the IBAN conversion is reused rather than duplicated.
                Guid accountId = Utilities.GetSafeGuid(Account.GetIDFromAccount(KindOfDB.Main, accountNo, true, false));
                if ((accountId == Guid.Empty) && (oldIban.Length > 0))
                {
                    accountId = Utilities.GetSafeGuid(Account.GetIDFromAccount(KindOfDB.Main, oldIban, true, false));
                }

                if (accountId == Guid.Empty)
                {
                    //Create account
                    string address1 = row["ADRESSE1"].ToString();
                    string address2 = row["ADRESSE2"].ToString();
                    string address3 = row["ADRESSE3"].ToString();
                    string address4 = string.Format("{0} {1}", row["PLZ"].ToString(), row["ORT"].ToString()).Trim();
                    // PLZ and ORT are joined into the fourth line and trimmed, so with both empty
                    // that line is empty before the lines are stacked.
                    Utilities.StackAdresse(ref address1, ref address2, ref address3, ref address4);

                    UnstructuredAddress unstructuredAddress = UnstructuredAddressParser.Parse(new string[] { address1, address2, address3, address4 });
                    AddressBase structuredAddress = unstructuredAddress;

                    // If structured parsing throws, the unstructured address is stored instead, so
                    // a bad address does not stop the account from being created.
                    try
                    {
                        structuredAddress = StructuredAddressParser.Parse(unstructuredAddress, false);
                    }
                    catch
                    {
                        structuredAddress = unstructuredAddress;
                    }
                    accountId = Account.UpdateAccount(KindOfDB.Main, Guid.Empty, accountNo, debitAccountType, oldIban, bankClearingNo, row["BEZEICHNUNG"].ToString(), structuredAddress, row["WAEHRUNG"].ToString(), string.Empty, true);
                }
                // Binding uses the mandator that is current at call time, not the mandant whose
                // rows are read, so the caller must make the target mandator current first.
                if (accountId != Guid.Empty)
                {
                    AccountPerMandator.BindAccountPerMandator(accountId, UserContext.Instance.CurrentMandatorId, true);
                }

                // The key is formatted the same way, and again with ESRFunc.TransferFormatPK for
                // clearing "9000", so callers look up AccountIDs with numbers in this form.
                accountNo = IBANFunc.TransferFormat(accountNo);
                if (bankClearingNo == "9000")
                {
                    accountNo = ESRFunc.TransferFormatPK(accountNo);
                }

                // Hashtable returns null for a missing key; a repeated number keeps its first id.
                // The id is stored even when it is Guid.Empty.
                if (accountIDs[accountNo] == null)
                {
                    accountIDs.Add(accountNo, accountId);
                }
                if ((!string.IsNullOrEmpty(oldIban)) && (accountIDs[oldIban] == null))
                {
                    accountIDs.Add(oldIban, accountId);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Read mandant database and get mandants and accounts.
        /// </summary>
        /// <returns></returns>
        public bool ReadMandanten()
        {
            // The Jet 4.0 OLE DB provider opens mandantPath as an Access database file.
            conn = new OleDbConnection();
            conn.ConnectionString = string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Data source={0}", mandantPath);

            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Medium, LogManager.LogType.UserMode, string.Format(Strings.ConnectionStringMandant, conn.ConnectionString));
            try
            {
                conn.Open();
                ds = GetMandantenInfo();
                conn.Close();
                // Returns true once both tables are loaded; any exception is logged and gives
                // false, leaving dsMandant as it was.
                return (ds != null);
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Return Mandants and their accounts.
        /// </summary>
        /// <returns></returns>
        public DataSet GetMandantenInfo()
        {
            OleDbDataAdapter mandantenDataAdapter = new OleDbDataAdapter();
            OleDbCommand selectCommandMandanten = new OleDbCommand("SELECT * from TBMandant", conn);
            mandantenDataAdapter.SelectCommand = selectCommandMandanten;
            OleDbCommandBuilder mdb = new OleDbCommandBuilder(mandantenDataAdapter);
            DataSet ds = new DataSet("mand");
            mandantenDataAdapter.Fill(ds, "mand");

            OleDbDataAdapter accountDataAdapter = new OleDbDataAdapter();
            OleDbCommand selectCommandAccounts = new OleDbCommand("SELECT * from TBAccount", conn);
            accountDataAdapter.SelectCommand = selectCommandAccounts;
            OleDbCommandBuilder adb = new OleDbCommandBuilder(accountDataAdapter);
            accountDataAdapter.Fill(ds, "acct");

            return ds;
        }

        /// <summary>
        /// Import Mandant in database.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="row"></param>
        /// <param name="mandantRootPath"></param>
        /// <param name="newMandatorId"></param>
        /// <param name="oldPassword"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public PayMaker32ImportState ImportMandant(Form parent, DataRow row, string mandantRootPath, out int newMandatorId, out string oldPassword, out string password, out int mandNumber, out string newMandantName)
        {
            mandNumber = 0;
            newMandantName = string.Empty;
            newMandatorId = 0;
            string sDebugOutputMandantPassword = null;
            try
            {
                //Calculate new id and password
                int number;
                int.TryParse(row["NUMMER"].ToString(), out number);

                oldPassword = string.Empty;
                password = row["PASSWORT"].ToString();
                // Only when IsVisible holds is the stored text deciphered with the mandant number;
                // otherwise the raw PASSWORT value is passed on and oldPassword stays empty.
                var passwd = password.IsVisible();
                if (passwd)
                {
                    password = Cryptor.DecipherText(password, number);
                    if (!string.IsNullOrEmpty(password))
                    {
                        oldPassword = password;
                        // With no handler attached, the deciphered password is used unchanged; a
                        // handler returning false stops the import before anything is inserted.
                        if (WinPayMandantImportPassword != null)
                            if (!WinPayMandantImportPassword(row["ADRESSE1"].ToString(), ref password, number))
                                return PayMaker32ImportState.UserCancelled;
                    }
                }
                // Any id of 0 or below counts as failure and returns MandatorDBError.
                newMandatorId = DAL.DalUserData.Mandator.InsertFromDataRow(row, password, WinFibuLinked(row, mandantRootPath), number, oldPassword,
                    out mandNumber, out newMandantName, out sDebugOutputMandantPassword);
                if (newMandatorId <= 0)
                    return PayMaker32ImportState.MandatorDBError;

                //Modify mandator list, so actual list will be updated
                EventCenter.FireMandatorListModified();

                // OKwithPW is returned whenever the decipher branch ran, even if it produced an
                // empty password.
                if (passwd)
                    return PayMaker32ImportState.OKwithPW;
                return PayMaker32ImportState.OK;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                oldPassword = string.Empty;
                password = string.Empty;
                return PayMaker32ImportState.MandatorDBError;
            }
        }


        /// <summary>
        /// Import all accounts from PayMaker 32 mandant.
        /// </summary>
        /// <param name="mandRow"></param>
        public void ImportAccounts(DataRow mandRow)
        {
            // The map is recreated, so ids from an earlier call are dropped; ds must already be
            // loaded by ReadMandanten.
            accountIDs = new Hashtable();
            foreach (DataRow row in ds.Tables["acct"].Rows)
            {
                // Accounts belong to the mandant when their DSN_Mandant text equals the mandant's
                // DSN text.
                if (row["DSN_Mandant"].ToString() == mandRow["DSN"].ToString())
                {
                    ImportAccount(row);
                }
            }
        }
        #endregion Public Methods
    }
}
