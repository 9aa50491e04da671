/*
 * Reads and writes three status values kept on the first client-app row of the local SQLite
 * database: workflow, contact migration and finance migration. Each stored value is used as the ID
 * of a row in the client-app status table, whose Status text the private getters return as a
 * StatusObj. The public Get...Enum methods turn that text into an FGStatuses number through the
 * statuses dictionary, falling back to the row ID, and GetFGStatusArgsObject bundles the three
 * results. WriteFGStatus stores a number in the column chosen by StatusType, accepting only
 * numbers that map back to a non-empty text in the dictionary. Each read opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;

using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalmeRo.Brokers.LinqToSQLite;
using ZalroRix.Shared.Core;

namespace SELLAZA.ZaldaZo.DB
{
    /// <summary>
    /// Pairs the ID of a client-app status row with its Status text, as returned by the private
    /// getters.
    /// </summary>
    public class StatusObj
    {
        public int ID { get; set; }
        public String Status { get; set; }
    }
    public class DbStatusBroker
    {

        /// <summary>
        /// Selects which column WriteFGStatus writes, with ContactMe standing for the workflow
        /// column. Members are also cast to int in this class, where ContactMe is 0.
        /// </summary>
        public enum StatusType
        { 
            ContactMe,
            ContactMigration,
            FinanceMigration,
        }

        /// <summary>
        /// Maps status texts from the status table to FGStatuses numbers. The Get...Enum methods
        /// look texts up in it, and GetStringFromDictionary searches it by value to check numbers
        /// before they are written. The empty-string entry is never reached by the text lookups,
        /// which first skip null or empty texts.
        /// </summary>
        Dictionary<String, int> statuses = new Dictionary<string, int>
        {
            {String.Empty, FGStatuses.None},
            {"virgin", FGStatuses.Virgin},
            {"get_first_contact", FGStatuses.GetFirstContact},
            {"contactme_done", FGStatuses.ContactMeDone},            
            {"contact_data_exported", FGStatuses.ContactsDataExported},
            {"migra_contacts_done", FGStatuses.ContactsMigrationDoneSuccess},
            {"migra_contacts_cancelled", FGStatuses.ContactsMigrationCancelled},     
            {"finance_data_exported", FGStatuses.FinanceDataExported},
            {"migra_finance_done", FGStatuses.FinanceMigrationDone},
            {"migra_finance_done_success", FGStatuses.FinanceMigrationDoneSuccess},
            {"migra_finance_cancelled", FGStatuses.FinanceMigrationCancelled}
        };

        /// <summary>
        /// Set by the constructor; every read and write opens a new SQLiteConnection from it.
        /// </summary>
        private String connectionString = String.Empty;

        public DbStatusBroker(String conString)
        {
            this.connectionString = conString;
        }

        /// <summary>
        /// Follows the first client-app row's WorkFlowStatusID to the matching status row and
        /// returns its ID and text. Null comes back when there is no client-app row, no workflow
        /// ID, no matching status row, an empty Status text, or an exception, which is logged with
        /// its details.
        /// </summary>
        public StatusObj GetWorkflowStatus()
        {
            try
            {
                using (Main broker = new Main(new SQLiteConnection(connectionString)))
                {
                    FGSelteDorClientApp clientApp = broker.FGSelteDorClientApp.FirstOrDefault();
                    if (clientApp != null)
                    {
                        int? fstatus = clientApp.WorkFlowStatusID;
                        if (fstatus != null)
                        {
                            FGSelteDorClientAppStatus fstat = broker.FGSelteDorClientAppStatus.FirstOrDefault(s => s.ID == fstatus.Value);
                            if (fstat != null)
                            {
                                return String.IsNullOrEmpty(fstat.Status) ? null : new StatusObj { ID = fstat.ID, Status = fstat.Status };
                            }
                        }
                    }
                };
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "GetWorkflowStatus: " + ex);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetWorkflowStatus but through ContactMigrationStatusID, with the same
        /// null cases.
        /// </summary>
        private StatusObj GetContactsStatus()
        {
            try
            {
                using (Main broker = new Main(new SQLiteConnection(connectionString)))
                {
                    FGSelteDorClientApp clientApp = broker.FGSelteDorClientApp.FirstOrDefault();
                    if (clientApp != null)
                    {
                        int? fstatus = clientApp.ContactMigrationStatusID;
                        if (fstatus != null)
                        {
                            FGSelteDorClientAppStatus fstat = broker.FGSelteDorClientAppStatus.FirstOrDefault(s => s.ID == fstatus.Value);
                            if (fstat != null)
                            {
                                return String.IsNullOrEmpty(fstat.Status) ? null : new StatusObj { ID = fstat.ID, Status = fstat.Status };
                            }
                        }
                    }
                };
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "GetContactsStatus: " + ex);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetWorkflowStatus but through FinanceMigrationStatusID, with the same
        /// null cases.
        /// </summary>
        private StatusObj GetFinanceStatus()
        {
            try
            {
                using (Main broker = new Main(new SQLiteConnection(connectionString)))
                {
                    FGSelteDorClientApp clientApp = broker.FGSelteDorClientApp.FirstOrDefault();
                    if (clientApp != null)
                    {
                        int? fstatus = clientApp.FinanceMigrationStatusID;
                        if (fstatus != null)
                        {
                            FGSelteDorClientAppStatus fstat = broker.FGSelteDorClientAppStatus.FirstOrDefault(s => s.ID == fstatus.Value);
                            if (fstat != null)
                            {
                                return String.IsNullOrEmpty(fstat.Status) ? null : new StatusObj { ID = fstat.ID, Status = fstat.Status };
                            }
                        }
                    }
                };
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "GeFinanceStatus: " + ex);
            }
            return null;
        }

        /// <summary>
        /// Stores fgStatus in the workflow, contact-migration or finance-migration column of the
        /// first client-app row, as chosen by type; the getters later use that number as a status
        /// row ID. Returns true after the submit, and false when fgStatus is rejected, no
        /// client-app row exists, or an exception is logged.
        /// </summary>
        public bool WriteFGStatus(int fgStatus, StatusType type)
        {
            try
            {
                using (Main broker = new Main(new SQLiteConnection(connectionString)))
                {
                    // The status number, not type, is compared with ContactMe cast to int, so a
                    // fgStatus of 0 is rejected before any row is read.
                    if (fgStatus != (int)DbStatusBroker.StatusType.ContactMe)
                    {
                        FGSelteDorClientApp clientApp = broker.FGSelteDorClientApp.FirstOrDefault();
                        // The reverse lookup limits writes to numbers listed in statuses under a
                        // non-empty text; a number found only under the empty-string key is
                        // refused.
                        if (clientApp != null && GetStringFromDictionary(fgStatus) != null)
                        {
                            if (type == DbStatusBroker.StatusType.ContactMe)
                            {
                                clientApp.WorkFlowStatusID = fgStatus;
                            }
                            else if (type == DbStatusBroker.StatusType.ContactMigration)
                            {
                                clientApp.ContactMigrationStatusID = fgStatus;
                            }
                            else if (type == DbStatusBroker.StatusType.FinanceMigration)
                            {
                                clientApp.FinanceMigrationStatusID = fgStatus;
                            }
                                broker.SubmitChanges();
                                return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "Couldn't write FG status.");                
            }
            return false;
        }

        /// <summary>
        /// Derives the contact-me stage from all three statuses. When a workflow status exists, any
        /// non-empty migration status returns ContactMeDone whatever the workflow text; otherwise a
        /// known workflow text is mapped through statuses, and an unknown text returns its row ID
        /// when above 1. All other cases, including a missing workflow status even with migration
        /// statuses set, or an exception, return 0; e.g. unknown text with ID 5 gives 5, with ID 1
        /// gives 0.
        /// </summary>
        public int GetCurrentContactMeStatusEnum()
        {
            try
            {
                StatusObj contactsStatus = GetContactsStatus();
                StatusObj financeStatus = GetFinanceStatus();
                StatusObj status = GetWorkflowStatus();
                if (status != null && !String.IsNullOrEmpty(status.Status))
                {
                    if ((contactsStatus != null && !String.IsNullOrEmpty(contactsStatus.Status)) || (financeStatus != null && !String.IsNullOrEmpty(financeStatus.Status)))
                    {
                        return FGStatuses.ContactMeDone;
                    }
                    else
                    {
                        if (statuses.ContainsKey(status.Status))
                        {
                            return statuses[status.Status];
                        }
                        else
                        {
                            if (status.ID > 1)
                            {
                                return status.ID;
                            }
                            return (int)DbStatusBroker.StatusType.ContactMe;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "Couldn't retrieve FG enum status.");                
            }
            return (int)DbStatusBroker.StatusType.ContactMe;
        }

        /// <summary>
        /// Maps the contact-migration text through statuses, or returns the status row ID when the
        /// text is unknown and the ID is above 1; every other case, such as unknown text with ID 1
        /// or no status, yields null.
        /// </summary>
        public int? GetCurrentContactMigrationStatusEnum()
        {
            try
            {
                StatusObj contactsStatus = GetContactsStatus();
                if (contactsStatus != null && !String.IsNullOrEmpty(contactsStatus.Status))
                {
                    if (statuses.ContainsKey(contactsStatus.Status))
                    {
                        return statuses[contactsStatus.Status];
                    }
                    else
                    {
                        if (contactsStatus.ID > 1)
                        {
                            return contactsStatus.ID;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "Couldn't retrieve FG contact enum status.");                
            }
            return null;
        }

        /// <summary>
        /// Applies the same rule as GetCurrentContactMigrationStatusEnum to the finance-migration
        /// status.
        /// </summary>
        public int? GetCurrentFinanceMigrationStatusEnum()
        {
            try
            {
                StatusObj financeStatus = GetFinanceStatus();
                if (financeStatus != null && !String.IsNullOrEmpty(financeStatus.Status))
                {
                    if (statuses.ContainsKey(financeStatus.Status))
                    {
                        return statuses[financeStatus.Status];
                    }
                    else
                    {
                        if (financeStatus.ID > 1)
                        {
                            return financeStatus.ID;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "Couldn't retrieve FG finance enum status.");            
            }
            return null;
        }

        /// <summary>
        /// Collects the three derived numbers, turning a null migration result into 0. Because
        /// GetCurrentContactMeStatusEnum also reads both migration statuses, each migration status
        /// row is read twice per call, each time on a new connection.
        /// </summary>
        public FGStatusArgs GetFGStatusArgsObject()
        {
            int? contactMeStatus = GetCurrentContactMeStatusEnum();
            int? contactMigrationStatus = GetCurrentContactMigrationStatusEnum();
            int? financeMigrationStatus = GetCurrentFinanceMigrationStatusEnum();

            return new FGStatusArgs
            {
                ContactMeStatus = contactMeStatus.HasValue? contactMeStatus.Value : 0,
                ContactMigrationStatus = contactMigrationStatus.HasValue? contactMigrationStatus.Value : 0,
                FinanceMigrationStatus = financeMigrationStatus.HasValue ? financeMigrationStatus.Value : 0
            };
        }

        /// <summary>
        /// Reverse lookup returning the first key found whose value equals fg, or null when no
        /// entry has that value or that first key is empty. If several keys share fg, the key found
        /// follows the dictionary's enumeration order, and an empty first match gives null even
        /// when another key is non-empty.
        /// </summary>
        private String GetStringFromDictionary(int fg)
        {
            String status = null;
            if (statuses.ContainsValue(fg))
            {
                String stat = statuses.Where(ss => ss.Value == fg).Select(x => x.Key).FirstOrDefault();
                if (!String.IsNullOrEmpty(stat))
                {
                    status = stat;
                }
            }
            return status;
        }

    }
}
