/*
 * Reads and writes club (mandator) contact data, countries, regions and occupations held in the
 * local SQLite tables, and packages finance export files into one zip per mandate. Read methods
 * build SQL text and pass it, together with a mapper, to the database helper, which calls the
 * mapper for each row. Write methods turn the input objects into JSON and then into string
 * dictionaries, rename the keys to the table's column names, and let the helper issue updates or
 * inserts. The application state supplies the workflow status and the UI language, which decide
 * the query shape and the column used.
 */
namespace DataAccess.SQLite
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Data;
    using DataAccess.External.LanrelorIntermediateServer.Model;
    using DataAccess.Model;
    using DataAccess.SQLite.Common.Contract;
    using Infrastructure.Cache.Contract;
    using Newtonsoft.Json;
    using System.Windows.Forms;
    using System.IO.Compression;

    #endregion

    public class ContactDetailsRepository : IContactDetailsRepository
    {
        #region Private Variables

        private readonly IDatabaseHelper _databaseHelper;
        private readonly IDataRecordMappingHelper _dataRecordMappingHelper;
        /// <summary>
        /// Read for the "workflowstatus" and "language" keys. Only the constructor assigns it.
        /// </summary>
        private IApplicationState _applicationState;

        #endregion

        #region Constructor

        public ContactDetailsRepository(IDatabaseHelper databaseHelper, IDataRecordMappingHelper dataRecordMappingHelper, IApplicationState applicationState)
        {
            _databaseHelper = databaseHelper;
            _dataRecordMappingHelper = dataRecordMappingHelper;
           _applicationState = applicationState;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the club contact details list.
        /// </summary>
        /// <returns></returns>
        public List<ClubContactDetailsDataModel> GetClubContactDetailsList()
        {
            string query = string.Empty;

            // At workflow status 3 or higher, each mandator is joined to its own contact and
            // address through A.contact_id and A.address_id, and rows whose client app is marked
            // deleted are filtered out. Below 3, every mandator is paired with every client app
            // row by the cross join, and contact and address come through the client app's ids.
            if (_applicationState.GetValue<int>("workflowstatus") >= 3)
            {
                query = "select A.id, C.id contact_id, D.id address_id ,  A.title ,  C.firstname , C.lastname , C.email , C.gender ,  C.salutation , A.number_contacts ,";
                query = query + " C.details ,  A.website,   C.mobile_number ,  D.corr_co , A.founding_year ,A.desired_date,A.desired_time,  A.cm_club_id ,  A.correspondance_language, ";
                // cm_club_id is selected twice, the second time as cm_mandate_id, because
                // MapClubContactDetails reads both column names.
                query = query + " D.corr_country ,D.corr_region, A.cm_club_id as cm_mandate_id, D.corr_city ,   D.corr_postbox ,  D.corr_street , D.corr_postalcode ,B.workflow_status_id  ,A.occupation";
                query = query + " from fg_seltedor_mandator A INNER JOIN fg_seltedor_clientapp B on A.clientapp_id = B.id ";
                query = query + " inner JOIN fg_seltedor_club_contact C on C.id = A.contact_id ";
                query = query + " INNER JOIN fg_seltedor_club_address D on D.id = A.address_id where B.is_deleted = 0";
            }
            else
            {
                query = "select A.id, C.id contact_id, D.id address_id ,  A.title ,  C.firstname , C.lastname , C.email , C.gender ,  C.salutation , A.number_contacts ,";
                query = query + " C.details ,  A.website,   C.mobile_number ,  D.corr_co , A.founding_year ,A.desired_date,A.desired_time,  A.cm_club_id ,  A.correspondance_language, ";
                query = query + " D.corr_country ,D.corr_region, A.cm_club_id as cm_mandate_id,D.corr_city ,   D.corr_postbox ,  D.corr_street , D.corr_postalcode ,B.workflow_status_id  ,A.occupation";
                query = query + " from fg_seltedor_mandator A cross join fg_seltedor_clientapp B ";
                query = query + " inner JOIN fg_seltedor_club_contact C on C.id = B.contact_id ";
                query = query + " INNER JOIN fg_seltedor_club_address D on D.id = B.address_id  ";
            }

            // Both branches select the same column list, so MapClubContactDetails works for either
            // query.
            return _databaseHelper.GetAll(query, MapClubContactDetails);
        }

        /// <summary>
        /// Gets the club contact details.
        /// </summary>
        /// <returns></returns>
        public ClubContactDetailsDataModel GetClubContactDetails()
        {
            // Takes contact and address through the client app row. LIMIT 1 together with
            // GetFirstorDefault yields a single model.
            var query = "select A.id, A.contact_id, A.address_id,  A.title ,  C.firstname , C.lastname , C.email , C.gender ,  C.salutation , A.number_contacts ,";
            query = query + " C.details ,  A.website,   C.mobile_number ,  D.corr_co , A.founding_year ,  A.cm_club_id ,  A.correspondance_language, ";
            query = query + " D.corr_country ,D.corr_region, D.corr_city ,   D.corr_postbox ,  D.corr_street , D.corr_postalcode ,B.workflow_status_id  ,A.occupation";
            query = query + " from fg_seltedor_mandator A INNER JOIN fg_seltedor_clientapp B on A.clientapp_id = B.id ";
            query = query + " inner JOIN fg_seltedor_club_contact C on C.id = B.contact_id ";
            query = query + " INNER JOIN fg_seltedor_club_address D on D.id = B.address_id LIMIT 1;";
            return _databaseHelper.GetFirstorDefault(query, MapClubContactDetails);

        }

        public List<CountriesDataModel> GetCountries()
        {
            string language = string.Empty;
            try
            {
                language = _applicationState.GetValue<string>("language");

                if (string.IsNullOrWhiteSpace(language))
                    language = "de";

            }
            catch
            {
                language = "de";

            }
            // Rows with a null main_country_id are the top-level countries, while regions point to
            // their country through main_country_id (see GetRegions). All three language columns
            // are returned, and MapCountries stores each of them.
            var query = "select id, country_en, country_fr, country_de, main_country_id  from fg_seltedor_country where main_country_id is NULL;";
            return _databaseHelper.GetAll(query, MapCountries);
        }

        public List<CountriesDataModel> GetCountriesWithLanguage()
        {
            string language = string.Empty;
            try
            {
                // A missing or blank language, or any exception from the state lookup, falls back
                // to "de".
                language = _applicationState.GetValue<string>("language");

                if (string.IsNullOrWhiteSpace(language))
                    language = "de";

            }
            catch
            {
                language = "de";

            }
            // Only en, fr and de pass this check, so the concatenated column is always country_en,
            // country_fr or country_de. For example, a language of "it" becomes "de" and the query
            // selects country_de.
            if (language != "en" && language != "fr" && language != "de")
                language = "de";
            // The chosen column is aliased to country, so MapCountriesWithLanguage can read one
            // fixed name whatever the language.
            var query = "select id, country_" + language+ " country, main_country_id  from fg_seltedor_country where main_country_id is NULL;";
            return _databaseHelper.GetAll(query, MapCountriesWithLanguage);
        }
        public List<CountriesDataModel> GetRegions(int countryID)
        {
            string language = string.Empty;
            try
            {
                language = _applicationState.GetValue<string>("language");

                if (string.IsNullOrWhiteSpace(language))
                    language = "de";

            }
            catch
            {
                language = "de";

            }
            // Returns the rows whose main_country_id equals countryID, that is, the regions of
            // that country, with all three language columns.
            var query = "select id, country_en, country_fr, country_de, main_country_id  from fg_seltedor_country where main_country_id = " + countryID + " ;";
            return _databaseHelper.GetAll(query, MapCountries);
        }

        public List<CountriesDataModel> GetRegionsWithLanguage(int countryID)
        {
            string language = string.Empty;
            try
            {
                language = _applicationState.GetValue<string>("language");

                if (string.IsNullOrWhiteSpace(language))
                    language = "de";

            }
            catch
            {
                language = "de";

            }
            if (language != "en" && language != "fr" && language != "de")
                language = "de";
            // Uses the same language check and column alias as GetCountriesWithLanguage, limited
            // to the children of countryID.
            var query = "select id, country_" + language +" country, main_country_id  from fg_seltedor_country where main_country_id = " + countryID + " ;";

            return _databaseHelper.GetAll(query, MapCountriesWithLanguage);
        }
        /// <summary>
        /// For every cm_mandate_id in fg_seltedor_mandator, copies the files in Migrations\finance
        /// whose names start with that id and a dot into a subfolder named after the id. It then
        /// zips each subfolder of the finance folder to &lt;name&gt;.zip beside it and deletes the
        /// subfolder. Any exception is caught and shown in a message box, so callers never see it.
        /// </summary>
        public void CreateFinanceDB()
        {
            try
            {
                CMDTO Mandants = GetClubMakerMandantDetails();

                // The club list holds only cm_mandate_id values; GetClubMakerMandantDetails fills
                // no other field.
                List<Mandants> ClubMandants = Mandants.club;

                string FinancePath = Settings.EnvironMentVariables.APPPath + "\\Migrations\\finance";

                // Existing .zip files are removed first, because ZipFile.CreateFromDirectory
                // throws when the target archive already exists.
                if (System.IO.Directory.Exists(FinancePath))
                    DeleteZipFiles(FinancePath);

                string MandantFinanceFolder = string.Empty;

                foreach (Mandants mandate in ClubMandants)
                {
                    // If the finance folder does not exist, the method returns at the first
                    // mandate and nothing is copied or zipped.
                    if (!System.IO.Directory.Exists(FinancePath))
                    {
                        return;
                    }
                    string MandanateId = mandate.cm_mandate_id;

                    // The per-mandate folder sits directly inside the finance folder, so the
                    // zipping pass below picks it up.
                    MandantFinanceFolder = FinancePath + "\\" + MandanateId;

                    // The trailing dot means only names that have a dot right after the id match,
                    // so id 12 does not pick up files beginning with 123.
                    string StartString = MandanateId.ToString() + '.' ;

                    var Files = new System.IO.DirectoryInfo(FinancePath)
                                .GetFiles(StartString + "*.*");
                    
                    foreach (var file in Files)
                    {
                        var sourceFile = System.IO.Path.Combine(FinancePath, file.Name);
                        var destFile = System.IO.Path.Combine(MandantFinanceFolder, file.Name);
                        // The mandate folder is created only when at least one file matches, so
                        // mandates without files leave no folder and produce no zip.
                        if (!System.IO.Directory.Exists(MandantFinanceFolder))
                        {
                            System.IO.Directory.CreateDirectory(MandantFinanceFolder);
                        }
                        // File.Copy without overwrite throws if the target file already exists,
                        // and the outer catch then ends the whole run.
                        System.IO.File.Copy(sourceFile, destFile);

                    }
                    

                    // This pass runs inside the mandate loop, so each iteration zips and deletes
                    // every subfolder present at that moment. A folder filled for an earlier
                    // mandate is already gone when the next mandate starts.
                    string[] subdirectoryEntries = System.IO.Directory.GetDirectories(FinancePath);

                    foreach (string subdirectory in subdirectoryEntries)
                    {
                        string sFolder = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(subdirectory));

                        System.IO.DirectoryInfo diSourceData = new System.IO.DirectoryInfo(subdirectory);

                        string DestName = diSourceData.Name;

                        // The archive is named after the subfolder, for example subfolder 12
                        // becomes finance/12.zip. The *.Zip cleanup at the start of the next run
                        // removes it.
                        string path = FinancePath + "/" + DestName + ".zip";

                        ZipFile.CreateFromDirectory(subdirectory, path);

                        // The recursive delete removes the copied files with the folder, leaving
                        // only the archive and the original files in the finance folder.
                        System.IO.Directory.Delete(subdirectory, true);
                    }

                }
            }
            catch (Exception ex)
            {
                // The message shows only ex.Message, and the method returns normally after the
                // user closes it.
                MessageBox.Show("Exception while preparing zio file  - " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes every file matching *.Zip directly in FinanceFolder, not in its subfolders. The
        /// return value is always false, and CreateFinanceDB ignores it.
        /// </summary>
        static bool DeleteZipFiles(string FinanceFolder)
        {
            if (System.IO.Directory.Exists(FinanceFolder))
            {
                string[] files = System.IO.Directory.GetFiles(FinanceFolder, "*.Zip");
                foreach (string s in files)
                {
                    System.IO.File.Delete(s);
                }

            }
            return false;
        }


        public CMDTO GetClubMakerMandantDetails()
        {
            CMDTO finalCMDTO = new CMDTO();
            var query = "select cm_mandate_id from fg_seltedor_mandator";
            // Every mandator row becomes one Mandants with only cm_mandate_id set, so the list has
            // one entry per row.
            finalCMDTO.club = _databaseHelper.GetAll<Mandants>(query, MapCMMandantsID);
            return finalCMDTO;
        }
        private Mandants MapCMMandantsID(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            return new Mandants
            {
                cm_mandate_id = _dataRecordMappingHelper.GetString(dataRecord, "cm_mandate_id")
            };
        }
        /// <summary>
        /// Builds a CMDTO from the client app row with is_deleted = 1: license_id and
        /// installation_id come from that row, then the club list from the mandators linked to it.
        /// </summary>
        public CMDTO GetClubmakerConfig()
        {
            var query = "select license_id, installation_id from fg_seltedor_clientapp where is_deleted = 1";
            CMDTO finalCMDTO = _databaseHelper.GetFirstorDefault(query, MapLicNInst);

            var query1 = "select id from fg_seltedor_clientapp where is_deleted = 1";
            // MapAppId stores the client app's id in the cm_mandate_id field, so app.cm_mandate_id
            // here holds the client app id used in the filter below.
            Mandants app = _databaseHelper.GetFirstorDefault(query1, MapAppId);
            query = "select cm_club_id, title from fg_seltedor_mandator WHERE clientapp_id =" + app.cm_mandate_id;
            // MapMandantsID puts cm_club_id into cm_mandate_id and the mandator title into title.
            finalCMDTO.club = _databaseHelper.GetAll(query, MapMandantsID);
            return finalCMDTO;
        }

        private Mandants MapAppId(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            return new Mandants
            {
                cm_mandate_id = _dataRecordMappingHelper.GetString(dataRecord, "id")
            };
        }
        /// <summary>
        /// Returns true when at least one client app row has is_deleted = 1. In that case it first
        /// sets lastupdated to a fixed literal timestamp on every row with is_deleted = 0. A count
        /// of zero returns false and writes nothing.
        /// </summary>
        public bool ISInitRowAvailableInCientApp()
        {
            var query = "select count(*) from fg_seltedor_clientapp where is_deleted = 1";
            var RowCount = _databaseHelper.GetScalar(query);
            if (RowCount > 0)
            {
                query = "update  fg_seltedor_clientapp  set lastupdated = '1770-06-03T14:32:59' where is_deleted = 0";
                _databaseHelper.ExecuteNonQuery(query);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// CountryName takes the German column, and the French and English names go to their own
        /// fields. A null main_country_id (a top-level country) becomes RegionId 0, because
        /// Convert.ToInt32 of a null object returns 0.
        /// </summary>
        private CountriesDataModel MapCountries(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            return new CountriesDataModel
            {
                Id = _dataRecordMappingHelper.GetInteger(dataRecord, "id"),
                CountryName = _dataRecordMappingHelper.GetString(dataRecord, "country_de"),
                CountryName_fr = _dataRecordMappingHelper.GetString(dataRecord, "country_fr"),
                CountryName_en = _dataRecordMappingHelper.GetString(dataRecord, "country_en"),
                RegionId = Convert.ToInt32(_dataRecordMappingHelper.GetNullableInteger(dataRecord, "main_country_id"))
                

            };
        }

        /// <summary>
        /// Reads the aliased country column, so it fits only queries that select
        /// country_&lt;lang&gt; as country. RegionId follows the same null-to-0 rule as
        /// MapCountries.
        /// </summary>
        private CountriesDataModel MapCountriesWithLanguage(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            return new CountriesDataModel
            {
                Id = _dataRecordMappingHelper.GetInteger(dataRecord, "id"),
                CountryName = _dataRecordMappingHelper.GetString(dataRecord, "country"),
                RegionId = Convert.ToInt32(_dataRecordMappingHelper.GetNullableInteger(dataRecord, "main_country_id"))


            };
        }


        public List<OccupationDataModel> GetOccupations()
        {
            // Self-join on fg_seltedor_occupation: each row is paired with its parent through
            // main_activity_id, and the parent's activity becomes the sport column. Rows without a
            // matching parent are left out by the inner join.
            string query = "select A.id, A.activity, B.activity sport from fg_seltedor_occupation A INNER join fg_seltedor_occupation B where A.main_activity_id  = B.id;";
            return _databaseHelper.GetAll(query, MapOccupations);
        }

        private OccupationDataModel MapOccupations(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            // OccupationGroup receives the parent activity selected as sport, so it groups
            // occupations under their main activity.
            return new OccupationDataModel
            {
                   OccupationId= _dataRecordMappingHelper.GetInteger(dataRecord, "id"),
                    OccupationNmae = _dataRecordMappingHelper.GetString(dataRecord, "activity"),
                    OccupationGroup = _dataRecordMappingHelper.GetString(dataRecord, "sport"),

            };
        }

        /// <summary>
        /// Missing corr_country and workflow_status_id default to 1, while the other nullable ids
        /// (occupation, contact, address, region) default to 0 through GetValueOrDefault. Number of
        /// contacts and founding year stay strings.
        /// </summary>
        public ClubContactDetailsDataModel MapClubContactDetails(IDataRecord dataRecord)
        {
            if (dataRecord == null)
                throw new ArgumentNullException("dataRecord");

            var clubContactDetailsDataModel = new ClubContactDetailsDataModel
            {
                Id = _dataRecordMappingHelper.GetInteger(dataRecord, "id"),
                ClubName = _dataRecordMappingHelper.GetString(dataRecord, "title"),
                FirstName = _dataRecordMappingHelper.GetString(dataRecord, "firstname"),
                LastName = _dataRecordMappingHelper.GetString(dataRecord, "lastname"),
                Email = _dataRecordMappingHelper.GetString(dataRecord, "email"),
                Gender = _dataRecordMappingHelper.GetString(dataRecord, "gender"),
                Salutation = _dataRecordMappingHelper.GetString(dataRecord, "salutation"),
                Numberofmembers = _dataRecordMappingHelper.GetString(dataRecord, "number_contacts"),
                Message = _dataRecordMappingHelper.GetString(dataRecord, "details"),
                Website = _dataRecordMappingHelper.GetString(dataRecord, "website"),
                Mobile = _dataRecordMappingHelper.GetString(dataRecord, "mobile_number"),
                CareOf = _dataRecordMappingHelper.GetString(dataRecord, "corr_co"),
                ClubFoundingYear = _dataRecordMappingHelper.GetString(dataRecord, "founding_year"),
                ClubId = _dataRecordMappingHelper.GetString(dataRecord, "cm_club_id"),
                CorrespondenceLanguage = _dataRecordMappingHelper.GetString(dataRecord, "correspondance_language"),
                CountryId = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "corr_country").HasValue ? _dataRecordMappingHelper.GetNullableInteger(dataRecord, "corr_country").GetValueOrDefault() : 1,
                Location = _dataRecordMappingHelper.GetString(dataRecord, "corr_city"),
                OccupationID= _dataRecordMappingHelper.GetNullableInteger(dataRecord, "occupation").GetValueOrDefault(),
                POBox = _dataRecordMappingHelper.GetString(dataRecord, "corr_postbox"),
                Street = _dataRecordMappingHelper.GetString(dataRecord, "corr_street"),
                ZipCode = _dataRecordMappingHelper.GetString(dataRecord, "corr_postalcode"),
                ContactId = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "contact_id").GetValueOrDefault(),
                AddressId = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "address_id").GetValueOrDefault(),
                RegionId = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "corr_region").GetValueOrDefault(),
                WorkflowStatusId = _dataRecordMappingHelper.GetNullableInteger(dataRecord, "workflow_status_id").HasValue ? _dataRecordMappingHelper.GetNullableInteger(dataRecord, "workflow_status_id").GetValueOrDefault() : 1,
                cm_mandate_id = _dataRecordMappingHelper.GetString(dataRecord, "cm_mandate_id"),
                desired_date = _dataRecordMappingHelper.GetString(dataRecord, "desired_date"),
                desired_time = _dataRecordMappingHelper.GetString(dataRecord, "desired_time")
                
            };

            return clubContactDetailsDataModel;
        }

        /// <summary>
        /// Each part of the input is serialized to JSON and read back as a string-to-string
        /// dictionary whose keys serve as column names for the helper. The key renames are plain
        /// text replacements over the whole JSON string.
        /// </summary>
        public string UpdateClubContactDetails(ContactDetailsInput contactDetailsInput)
        {
            var jsonRequestContact = JsonConvert.SerializeObject(contactDetailsInput.ClubContactData);
            var jsonDictionaryData = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonRequestContact);

            // client_club_id and club_title become the mandator columns cm_club_id and title.
            var ClubData = JsonConvert.SerializeObject(contactDetailsInput.ClubData);
            ClubData = ClubData.Replace("client_club_id", "cm_club_id");
            ClubData = ClubData.Replace("club_title", "title");
            var jsonDictionaryclubDatas = JsonConvert.DeserializeObject<Dictionary<string, string>>(ClubData);

            var jsonRquestContactData = JsonConvert.SerializeObject(contactDetailsInput.ContactData);
            // first_name and last_name become the contact table's firstname and lastname columns.
            jsonRquestContactData = jsonRquestContactData.Replace("first_name", "firstname");
            jsonRquestContactData = jsonRquestContactData.Replace("last_name", "lastname");
            var jsonDictionarycontactDatas = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonRquestContactData);

            // An Id greater than 0 means an existing mandator, so the address, mandator and
            // contact rows are each updated by their own id. Otherwise all three are inserted. The
            // helper's results are not checked, and the method always returns an empty string.
            if (contactDetailsInput.Id > 0)
            {
                var updateAddressDetailsResult = _databaseHelper.Update("fg_seltedor_club_address", jsonDictionaryData, " id = " + contactDetailsInput.AddressId);
                var updateClubDetailsResult = _databaseHelper.Update("fg_seltedor_mandator", jsonDictionaryclubDatas, " id = " + contactDetailsInput.Id);
                var updateContactDetailsResult = _databaseHelper.Update("fg_seltedor_club_contact", jsonDictionarycontactDatas, " id = " + contactDetailsInput.ContactId);
            }
            else
            {
                var updateClubDetailsResult = _databaseHelper.Insert("fg_seltedor_mandator", jsonDictionaryclubDatas);
                var updateAddressDetailsResult = _databaseHelper.Insert("fg_seltedor_club_address", jsonDictionaryData);
                var updateContactDetailsResult = _databaseHelper.Insert("fg_seltedor_club_contact", jsonDictionarycontactDatas);
            }

            return string.Empty;
        }

        /// <summary>
        /// Update contact details for multiple clubs
        /// </summary>
        /// <param name="contactDetailsInput"></param>
        /// <returns></returns>
        public string UpdateClubContactDetailsList(List<ContactDetailsInput> contactDetailsInput)
        {

            // Unlike UpdateClubContactDetails, entries with Id 0 or less are skipped rather than
            // inserted, and the cm_club_id pair is cut out of the club JSON so that column is not
            // written.
            foreach (var inputContact in contactDetailsInput)
            {
                var jsonRequestContact = JsonConvert.SerializeObject(inputContact.ClubContactData);
                var jsonDictionaryData = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonRequestContact);

                var ClubData = JsonConvert.SerializeObject(inputContact.ClubData);
                ClubData = ClubData.Replace("client_club_id", "cm_club_id");
                // Removes the text from "cm_club_id": up to just before the quote of club_title,
                // which relies on cm_club_id coming before club_title in the serialized order. For
                // example, {"cm_club_id":"7","club_title":"X"} gives start 1, end 19 and count
                // 19-1-1=17, leaving {"club_title":"X"}.
                ClubData = RemoveStringsFromJson(ClubData, "\"cm_club_id\":", "club_title",-1);
                ClubData = ClubData.Replace("club_title", "title");
                var jsonDictionaryclubDatas = JsonConvert.DeserializeObject<Dictionary<string, string>>(ClubData);

                var jsonRquestContactData = JsonConvert.SerializeObject(inputContact.ContactData);
                jsonRquestContactData = jsonRquestContactData.Replace("first_name", "firstname");
                jsonRquestContactData = jsonRquestContactData.Replace("last_name", "lastname");
                var jsonDictionarycontactDatas = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonRquestContactData);

                if (inputContact.Id > 0)
                {
                    // The three updates target rows by the AddressId, Id and ContactId carried in
                    // each input, in the same order as the single-item method.
                    var updateAddressDetailsResult = _databaseHelper.Update("fg_seltedor_club_address", jsonDictionaryData, " id = " + inputContact.AddressId);
                    var updateClubDetailsResult = _databaseHelper.Update("fg_seltedor_mandator", jsonDictionaryclubDatas, " id = " + inputContact.Id);
                    var updateContactDetailsResult = _databaseHelper.Update("fg_seltedor_club_contact", jsonDictionarycontactDatas, " id = " + inputContact.ContactId);
                }
            }
            
            return string.Empty;

        }

        /// <summary>
        /// cm_club_id is stored in the cm_mandate_id field of Mandants, alongside the title.
        /// </summary>
        private Mandants MapMandantsID(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            return new Mandants
            {
                cm_mandate_id = _dataRecordMappingHelper.GetString(dataRecord, "cm_club_id"),
                title = _dataRecordMappingHelper.GetString(dataRecord, "title")
            };
        }

        /// <summary>
        /// Fills only license_id and installation_id. GetClubmakerConfig sets the club list
        /// afterwards.
        /// </summary>
        private CMDTO MapLicNInst(IDataRecord dataRecord)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            return new CMDTO
            {
                license_id = _dataRecordMappingHelper.GetString(dataRecord, "license_id"),
                installation_id = _dataRecordMappingHelper.GetString(dataRecord, "installation_id")
            };
        }


        /// <summary>
        /// Removes the span from the first occurrence of startIndexString up to endIndex + length -
        /// 1, so a length of -1 keeps the character just before endIndexString. If the start string
        /// is missing, or count is 1 or less (for example when the end string is missing or comes
        /// first), the input is returned unchanged.
        /// </summary>
        private string RemoveStringsFromJson(string jsonAddress,string startIndexString,string endIndexString, int length)
        {
            int startIndex = jsonAddress.IndexOf(startIndexString);
            int endIndex = jsonAddress.IndexOf(endIndexString);
            
            int count = endIndex - startIndex + length;

            if (count > 1)
                return startIndex < 0 ? jsonAddress : jsonAddress.Remove(startIndex, count);
            else
                return jsonAddress;
        
        }
        #endregion

    }
}
