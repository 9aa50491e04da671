/*
 * Stores customer details and the mandator list in a local SQLite database through the Main data
 * context, which each public method opens on a fresh connection built from the string given to the
 * constructor. WriteCustomerData keeps one client-app row linked to one contact row and one
 * address row: when the stored license differs from the incoming one it wipes all three tables and
 * recreates them, otherwise it updates the linked rows in place. New contact and address IDs come
 * from GetContactAndAddressId as the highest stored ID plus one. WriteMandatorsData replaces the
 * stored mandator rows, while CheckMandators only refreshes titles of rows already stored. Every
 * public method reports success as a bool and logs exceptions instead of throwing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalmeRo.Brokers.LinqToSQLite;
using ZalroRix.Shared.Core;


namespace SELLAZA.ZaldaZo.DB
{
    public class DbCustomerDataBroker
    {

        /// <summary>
        /// Set once by the constructor and used to open a new SQLiteConnection inside every public
        /// call; no connection is kept between calls.
        /// </summary>
        private string connectionString = String.Empty;

        public DbCustomerDataBroker(string conString)
        {
            this.connectionString = conString;
        }


        /// <summary>
        /// Computes the next contact and address IDs as the highest stored ID plus one, or 1 when
        /// the table is empty; e.g. addresses with IDs 3 and 7 give addId 8, and no contacts give
        /// conId 1. Both outputs stay -1 only when broker is null.
        /// </summary>
        private void GetContactAndAddressId(Main broker, out int conId, out int addId)
        {
            addId = -1;
            conId = -1;
            if (broker != null)
            {
                // Ordering by ID descending and taking the first row picks the row with the
                // highest ID, or null for an empty table.
                FGSelteDorClubAddress address = broker.FGSelteDorClubAddress.OrderByDescending(a => a.ID).FirstOrDefault();
                FGSelteDorClubContact contact = broker.FGSelteDorClubContact.OrderByDescending(c => c.ID).FirstOrDefault();
                if (address != null)
                {
                    addId = address.ID + 1;
                }
                else
                {
                    addId = 1;
                }

                if (contact != null)
                {
                    conId = contact.ID + 1;
                }
                else
                {
                    conId = 1;
                }
            }
        }

        /// <summary>
        /// Saves the customer details from fd into the first client-app row and its linked contact
        /// and address rows. It returns true once SubmitChanges succeeds, and false for a null fd
        /// or when any step throws, in which case only a fixed message is logged.
        /// </summary>
        public bool WriteCustomerData(LanrelorData fd)
        {
            try
            {
                if (fd == null)
                {
                    return false;
                }

                // The context and its connection are disposed when the block exits, whether
                // through the return below or an exception.
                using (Main broker = new Main(new SQLiteConnection(connectionString)))
                {
                    FGSelteDorClientApp clientApp = broker.FGSelteDorClientApp.FirstOrDefault();
                    // Two cases lead to a fresh set of rows: no client-app row yet, or a row whose
                    // LicenseID differs from fd.LicenseId. An equal license goes to the update
                    // branch instead.
                    if ((clientApp == null) || (clientApp.LicenseID != fd.LicenseId))
                    {
                        // A license change discards every client-app, address and contact row, not
                        // only the linked ones, so the tables afterwards hold only data for the
                        // new license.
                        if (clientApp != null && clientApp.LicenseID != fd.LicenseId)
                        {
                            //delete rows that are out of date
                            List<FGSelteDorClientApp> clientApps = broker.FGSelteDorClientApp.ToList();
                            broker.FGSelteDorClientApp.DeleteAllOnSubmit(clientApps);

                            List<FGSelteDorClubAddress> addresses = broker.FGSelteDorClubAddress.ToList();
                            broker.FGSelteDorClubAddress.DeleteAllOnSubmit(addresses);

                            List<FGSelteDorClubContact> contacts = broker.FGSelteDorClubContact.ToList();
                            broker.FGSelteDorClubContact.DeleteAllOnSubmit(contacts);

                            // Submitting the deletions before the IDs are computed lets
                            // GetContactAndAddressId see the emptied tables, so after a license
                            // change the new IDs restart at 1.
                            broker.SubmitChanges();

                            clientApp = null;
                        }

                        int contactId = 0;
                        int addressId = 0;
                        // The broker is constructed above and is never null here, so both IDs come
                        // back as at least 1 and the -1 checks below let both inserts through.
                        GetContactAndAddressId(broker, out contactId, out addressId);
                        if (contactId != -1)
                        {
                            //insert fresh data
                            broker.FGSelteDorClubContact.InsertOnSubmit(new FGSelteDorClubContact()
                            {
                                ID = contactId,
                                FirstName = fd.CustomerFirstName,
                                LastName = fd.CustomerLastName,
                                Email = fd.CustomerEmail,
                                MobileNumber = fd.CustomerTel,
                                FaxNumber = fd.CustomerFax
                            });
                        }

                        if (addressId != -1)
                        {
                            // The street line joins street and number with a space; e.g. "Main"
                            // and "5" give "Main 5", only "Main" gives "Main " with a trailing
                            // space, only "5" gives "5", and both empty leave an empty string.
                            String sStreet = String.Empty;
                            if (!String.IsNullOrEmpty(fd.CustomerStreet))
                            {
                                sStreet += fd.CustomerStreet + " ";
                            }
                            if (!String.IsNullOrEmpty(fd.CustomerStreetNumber))
                            {
                                sStreet += fd.CustomerStreetNumber;
                            }
                            broker.FGSelteDorClubAddress.InsertOnSubmit(new FGSelteDorClubAddress()
                            {
                                ID = addressId,
                                COrrCity = fd.CustomerCity,
                                COrrPostalCode = fd.CustomerPostalCode,
                                COrrStreet = sStreet,
                                COrrCO = fd.CustomerCompany                                
                            });
                        }
                        // The new client-app row starts at workflow status 1 and links to the
                        // contact and address IDs just computed.
                        clientApp = new FGSelteDorClientApp()
                        {
                            LicenseID = fd.LicenseId,
                            WorkFlowStatusID = 1,
                            AddressID = addressId,
                            ContactID = contactId,
                            UserLanguage = String.Empty
                        };

                        // Nothing is written yet; the queued inserts are committed by the single
                        // SubmitChanges after the if/else.
                        broker.FGSelteDorClientApp.InsertOnSubmit(clientApp);                        
                    }
                    else
                    {
                        // This branch is reached only when LicenseID already equals fd.LicenseId,
                        // so the assignment leaves the value unchanged.
                        clientApp.LicenseID = fd.LicenseId;

                        String sStreet = String.Empty;
                        if (!String.IsNullOrEmpty(fd.CustomerStreet))
                        {
                            sStreet += fd.CustomerStreet + " ";
                        }
                        if (!String.IsNullOrEmpty(fd.CustomerStreetNumber))
                        {
                            sStreet += fd.CustomerStreetNumber;
                        }

                        // When both links are set, the existing contact and address rows are
                        // updated in place and keep their IDs. A link that points at no stored row
                        // is skipped, so no row is created for it.
                        if (clientApp.AddressID != null && clientApp.AddressID != null &&
                            clientApp.ContactID != null && clientApp.ContactID != null)
                        {
                            FGSelteDorClubAddress address = broker.FGSelteDorClubAddress.Where(a => a.ID == clientApp.AddressID).FirstOrDefault();
                            FGSelteDorClubContact contact = broker.FGSelteDorClubContact.Where(c => c.ID == clientApp.ContactID).FirstOrDefault();

                            if (address != null)
                            {                                
                                address.COrrCity = fd.CustomerCity;
                                address.COrrPostalCode = fd.CustomerPostalCode;
                                address.COrrStreet = sStreet;
                                address.COrrCO = fd.CustomerCompany; 
                            }

                            if (contact != null)
                            {
                                contact.FirstName = fd.CustomerFirstName;
                                contact.LastName = fd.CustomerLastName;
                                contact.Email = fd.CustomerEmail;
                                contact.MobileNumber = fd.CustomerTel;
                                contact.FaxNumber = fd.CustomerFax;
                            }
                        }
                        else
                        {
                            int contactId = 0;
                            int addressId = 0;
                            // If either link is missing, new contact and address rows are inserted
                            // with fresh IDs and both links are overwritten; a previously linked
                            // row is not deleted.
                            GetContactAndAddressId(broker, out contactId, out addressId);
                            if (contactId != -1)
                            {
                                //insert fresh data
                                broker.FGSelteDorClubContact.InsertOnSubmit(new FGSelteDorClubContact()
                                {
                                    ID = contactId,
                                    FirstName = fd.CustomerFirstName,
                                    LastName = fd.CustomerLastName,
                                    Email = fd.CustomerEmail,
                                    MobileNumber = fd.CustomerTel,
                                    FaxNumber = fd.CustomerFax
                                });
                            }

                            if (addressId != -1)
                            {
                                broker.FGSelteDorClubAddress.InsertOnSubmit(new FGSelteDorClubAddress()
                                {
                                    ID = addressId,
                                    COrrCity = fd.CustomerCity,
                                    COrrPostalCode = fd.CustomerPostalCode,
                                    COrrStreet = sStreet,
                                    COrrCO = fd.CustomerCompany
                                });
                            }
                            clientApp.UserLanguage = String.Empty;
                            clientApp.ContactID = contactId;
                            clientApp.AddressID = addressId;
                        }
                    }

                    // Commits all queued deletions, inserts and field changes from either branch
                    // in one call; the tracked address, contact and client-app entities changed
                    // above need no explicit update call.
                    broker.SubmitChanges();

                    return true;
                } 
            }
            catch (Exception ex)
            {
                // Only a fixed message is logged, not the exception, and false is returned below.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "Couldn't write FG data.");                
            }
            return false;
        }        

        /// <summary>
        /// Replaces the stored mandator rows with the list from Mandator.GetAll, attaching each row
        /// to the first client-app row. Returns false without logging when no client-app row
        /// exists, and true after the inserts are submitted.
        /// </summary>
        public bool WriteMandatorsData(LanrelorData fd)
        {
            try
            {
                using (Main broker = new Main(new SQLiteConnection(connectionString)))
                {
                    FGSelteDorClientApp clientApp = broker.FGSelteDorClientApp.FirstOrDefault();
                    if (clientApp != null)
                    {
                        MandatorCollection mandators = Mandator.GetAll();
                        List<FGSelteDorManDatOr> manDatsOr = broker.FGSelteDorManDatOr.ToList();
                        // The old rows are deleted and submitted before any insert is queued, so
                        // if a later step throws, the table is left empty rather than holding the
                        // previous list.
                        broker.FGSelteDorManDatOr.DeleteAllOnSubmit(manDatsOr);
                        broker.SubmitChanges();
                        for (int i = 0; i < mandators.Count; i++)
                        {
                            Mandator mandator = mandators[i];
                            // A mandator without an ID is stored with an empty CmClubID. The title
                            // falls back to Description when Name is null or empty, e.g. Name ""
                            // and Description "Club A" give "Club A".
                            String clubId = mandator.MandatorId.HasValue ? mandator.MandatorId.Value.ToString() : String.Empty;
                            FGSelteDorManDatOr newItem = new FGSelteDorManDatOr()
                            {
                                ClientAppID = clientApp.ID,
                                CmClubID = clubId,
                                Title = !String.IsNullOrEmpty(mandator.Name) ? mandator.Name : mandator.Description
                            };
                            broker.FGSelteDorManDatOr.InsertOnSubmit(newItem);
                        }
                        // All inserts go in one SubmitChanges; an empty mandator collection leaves
                        // the table empty and still returns true.
                        broker.SubmitChanges();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "Couldn't write FG mandator data.");                
            }
            return false;
        }

        /// <summary>
        /// Refreshes the titles of stored mandator rows from Mandator.GetAll without adding or
        /// removing rows. Each mandator is matched to the first stored row with the same CmClubID,
        /// regardless of ClientAppID, so a mandator with no stored row is skipped and one without
        /// an ID matches a row whose CmClubID is empty. Returns false when no client-app row exists
        /// or on an exception.
        /// </summary>
        public bool CheckMandators()
        {
            try
            {
                using (Main broker = new Main(new SQLiteConnection(connectionString)))
                {
                    FGSelteDorClientApp clientApp = broker.FGSelteDorClientApp.FirstOrDefault();
                    if (clientApp != null)
                    {
                        MandatorCollection mandators = Mandator.GetAll();
                        // The rows are loaded once so each match runs in memory; they remain
                        // tracked by the broker, so the title changes are saved by the
                        // SubmitChanges below.
                        List<FGSelteDorManDatOr> manDatOrs = broker.FGSelteDorManDatOr.ToList();
                        for (int i = 0; i < mandators.Count; i++)
                        {
                            Mandator mandator = mandators[i];
                            String clubId = mandator.MandatorId.HasValue ? mandator.MandatorId.Value.ToString() : string.Empty;
                            FGSelteDorManDatOr existingItem = manDatOrs.FirstOrDefault(mm => mm.CmClubID == clubId);
                            if (existingItem != null)
                            {
                                existingItem.Title = !String.IsNullOrEmpty(mandator.Name) ? mandator.Name : mandator.Description;
                            }
                        }

                        broker.SubmitChanges();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is the same as in WriteMandatorsData, so the log does not tell the
                // two methods apart.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.System, LogManager.LogType.File, "Couldn't write FG mandator data.");
            }
            return false;
        }

    }
}
