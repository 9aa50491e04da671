/*
 * Validates licence keys in two stages: a local checksum test, then an online query to the licence
 * server. The server's answer is written back into ProductInformation and into the Licence section
 * of UserContext's XML configuration. When the server returns no licence data, a grace period
 * based on a stored last-online-check timestamp decides whether the key still counts as valid.
 * Getters read the maintenance end, the subscription flag and the maximum version back from that
 * same section. GetMessageText maps any status to a user-facing string.
 */
using System;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using static ZalroRix.Shared.Core.NovaClient;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.DAL.DalShared;
using WelleTro.SELLAZAUpdate.Client;
using System.Xml.Serialization;
using WelleTro.SELLAZAUpdate.Shared;
using Feature = ZalroRix.Shared.Core.Feature;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    /// <summary>
    /// Provides Methods to check the license
    /// </summary>
    public static class LicenseKeyChecker
    {
        #region public members

        /// <summary>
        /// Represents the current version of the software
        /// </summary>
        private const int CURRENT_MAJOR_VERSION = 4;

        /// <summary>
        /// Key to store the license key into the configuration files
        /// </summary>
        private const string LicenseSectionKey            = "Licence";

        /// <summary>
        /// Key to store MaintenanceEnd in XMLConfig under LicenceSection
        /// </summary>
        private const string LicenseMaintValueKey         = "MaintenanceEnd";

        /// <summary>
        /// Key to store max software version in XMLConfig under LicenceSection
        /// </summary>
        private const string LicenseMaxVersionValueKey    = "MaxVersion";
        /// <summary>
        /// Config key for the last successful online check, stored as a file-time number and read
        /// by GetLastOnlineCheckTimeStamp.
        /// </summary>
        private const string LicenseLastOnlineCheck = "LastOnlineCheck";

        
        /// <summary>
        /// Config key holding the maintenance subscription flag as the text of a bool.
        /// </summary>
        private const string LicenseAbo = "LicenseAbo";

        /// <summary>
        /// Provides the status of a license
        /// </summary>
        public enum LicenseStatus
        {
            Unknown= 0, // default. Not even offline check done
            Valid = 1,
            Expired = 2, 
            Locked = 3,
            WrongProduct = 4,
            InvalidChecksum = 5,
            DowngradeNotAllowed = 6,
            WrongPrgVersion = 7,
            OnlineCheckRequired = 8,
            /// <summary>
            /// The aliases below share values with the members above, so a switch case on Valid
            /// also catches LICENSE_OK and Ok, and Enum.Parse accepts either spelling.
            /// </summary>
            PossibleManipulation = 9,
            // The names the main program uses (049 MainForm.CheckLicense, InfoDemoTime); a licence that must be
            // checked online first is blocked until then.
            LICENSE_OK = Valid, Ok = Valid, LICENSE_EXPIRED = Expired, LICENSE_LOCKED = Locked,
            LICENSE_WRONG_PRODUCT = WrongProduct, LICENSE_INVALID_CHECKSUM = InvalidChecksum,
            LICENSE_WRONG_PRG_VERSION = WrongPrgVersion, LICENSE_temporarily_blocked = OnlineCheckRequired,
            // A trial licence, which the server no longer hands out (MainForm treats it as valid).
            LICENSE_IS_TRIAL = 10
        }

        #endregion

        #region public members

        /// <summary>
        /// Overwritten on every online check from the server answer; it is an empty string when the
        /// server returned nothing.
        /// </summary>
        public static string WebshopCustomerId;

        #endregion

        #region public methods

        /// <summary>
        /// Calculates the checksum for a given licensekey
        /// </summary>
        /// <param name="licenseKey">The licensekey to emulate checksum caluclation</param>
        /// <returns>The calculated checksum</returns>
        public static string GetCheckSum(string licenseKey)
        {
            int checkSum = 0;

            // The bound reduces to 21 whatever the key length, since Length - (Length - 21) is 21,
            // so at most the first 21 characters count; the break stops early for shorter keys.
            for (int myCounter = 0; myCounter < licenseKey.Length - (licenseKey.Length - 23 + 2); myCounter++)
            {
                if (myCounter >= licenseKey.Length)
                {
                    break;
                }

                // The character's UTF-16 code is the value that gets weighted.
                int myTemp = Convert.ToChar(licenseKey.Substring(myCounter, 1));

                // Weights cycle 1, 3, 2 by position. Example for a key starting "ABC": 65*1 + 66*3
                // + 67*2 = 397.
                switch (myCounter % 3)
                {
                    case 0:
                        checkSum += myTemp;
                        break;
                    case 1:
                        checkSum += myTemp * 3;
                        break;
                    default:
                        checkSum += myTemp * 2;
                        break;
                }
            }

            // Keeps the sum in 0..250; for the example, 397 % 251 = 146.
            checkSum %= 251;

            // Formats argument 0 as uppercase hex with no padding, so the result has one or two
            // digits: 146 gives "92" and 10 gives "A".
            return string.Format("{00:X}", checkSum);
        }

        /// <summary>
        /// Checks the licensekey by checkssum emulation
        /// </summary>
        /// <param name="licenseKey">the licensekey</param>
        /// <returns>The status of the license</returns>
        public static LicenseStatus OfflineCheck(string licenseKey)
        {
            string myCheckSum = LicenseKeyChecker.GetCheckSum(licenseKey);

            // The key passes when its end matches the computed hex text; a one-digit checksum is
            // compared against the last character only.
            if (!licenseKey.EndsWith(myCheckSum))
            {
                return LicenseStatus.InvalidChecksum;
            }
            else
            {
                return LicenseStatus.Valid;
            }
        }

        /// <summary>
        /// Rebuilds the licence structure from the XML stored in ProductInformation. It returns
        /// null when no product info or no licence XML is stored, and LoadXml throws on malformed
        /// XML.
        /// </summary>
        public static WelleTro.SELLAZAUpdate.Shared.LicenseInfo GetCurrentLicenseInfo()
        {
            ProductInformation productInfo = ProductInformation.Get();
            if (productInfo == null || productInfo.LicenseXml == null)
                return null;
            XmlDocument licenseInfoDocument = new XmlDocument();
            licenseInfoDocument.LoadXml(productInfo.LicenseXml);
            return new WelleTro.SELLAZAUpdate.Shared.LicenseInfo(licenseInfoDocument);
        }

        /// <summary>
        /// Checks a licensekey online
        /// </summary>
        /// <param name="licenseKey">the license</param>
        /// <returns>The status of the license</returns>
        public static LicenseStatus CheckLicenseOnlineAndUpdateLocalProductInformation(string licenseKey, CallbackHandler handler, out int daysRemainingBeforeNextRequiredOnlineChecks)
        {
            // -1 means no reminder; it is set only in the no-answer branch, once more than 20 but
            // at most 40 whole days have passed.
            daysRemainingBeforeNextRequiredOnlineChecks = -1;
            
            // A key with a bad checksum is rejected before any network call.
            LicenseStatus licenseStatus = OfflineCheck(licenseKey);
            if (licenseStatus != LicenseStatus.Valid)
                return licenseStatus; // License key internal structure wrong.
            //check for existing license approach in case of online problems, licensekey not changed and no license expires
            ProductInformation productInformation = ProductInformation.Get();
            string existingLicenseKey = productInformation.LicenseKey;
            var licenseServer = UserContext.Instance.NovaLicenseServer;
            string testlicenseServer = InitEnvironment.GetLicenseServer();
            // A non-empty server from InitEnvironment overrides the server held in UserContext.
            if (!String.IsNullOrEmpty(testlicenseServer))
                licenseServer = testlicenseServer;
            new OnlineUpdate(ProductInformation.CreateMinimalAppInfo());
            var extendedLicenseInfo = ZalroRix.Shared.Core.NovaClient.GetLicenseStatusExtendedNova(licenseServer, licenseKey, productInformation.Product);
            // A null answer leaves licenseInfo null, which sends the method into the grace-period
            // branch below.
            WebshopCustomerId = extendedLicenseInfo?.WebshopCustomerId??string.Empty;
            WelleTro.SELLAZAUpdate.Shared.LicenseInfo licenseInfo = extendedLicenseInfo?.LicenseStructurePMV2;
            long? productId = null;
            long? licenseId = null;
            var productLevelNew = 0;
            if (licenseInfo != null)
            {
                // Maps the server status by name; Enum.Parse throws ArgumentException if the name
                // matches no member.
                licenseStatus =
                    (LicenseStatus)Enum.Parse(typeof(LicenseStatus), licenseInfo.Status.ToString());
                productId = ProductCodes.GetCodeId("SoftwareProduct", licenseInfo.Product);
                licenseId = ProductCodes.GetCodeId("License", licenseInfo.License);
                if (!productId.HasValue)
                {
                    licenseStatus = LicenseStatus.WrongProduct;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARNING, LogManager.LogType.FILE, "ProductId null");
                }
                // A licence of type "UL" is refused when no key is stored locally yet.
                if (licenseInfo.License == "UL" && existingLicenseKey == null)
                {
                    licenseStatus = LicenseStatus.WrongProduct;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARNING, LogManager.LogType.FILE, "Update license can only be applied to registered version");
                }

                // When the key equals the stored one, the licence XML is refreshed right away,
                // even if a later check ends with an error status.
                if (String.Equals(existingLicenseKey, licenseKey))
                { // Live-Update of LicenseXML for an existing license
                   ProductInformation.SetLicenseXml(licenseInfo.ToXmlDocument().OuterXml);
                }
            }
            else
            {
                // Order matters here. The timestamp must exist before the day checks, because
                // GetLastOnlineCheckTimeStamp parses it with long.Parse and would throw on an
                // empty value. A first run without a server answer therefore starts the 40-day
                // count now.
                SetLastOnlineCheckTimeStampToNowIfItIsNotAlreadySet();
                // Example: 30 days since the last check keeps Valid and reports 10 days remaining;
                // 41 days gives OnlineCheckRequired.
                if(IsLastOnlineCheckMoreThan40DaysAgo())
                    licenseStatus = LicenseStatus.OnlineCheckRequired;
                else if (IsLastOnlineCheckMoreThan20DaysAgo())
                    daysRemainingBeforeNextRequiredOnlineChecks = CalculateDaysRemainingBeforeNextRequiredOnlineChecks();
            }

            // Only a server answer with a Valid status reaches the updates below; the grace-period
            // case returns Valid without touching stored data.
            if (licenseStatus == LicenseStatus.Valid && licenseInfo != null)
            {
                if (productId.HasValue)
                {
                    // A product id that differs from the current one needs both the
                    // ChangeProductCode feature and a binding of that feature to the new id.
                    if (UserContext.Instance.ProductId != productId)
                    { // Product change
                        if (!UserContext.Instance.IsEnabled(Feature.ChangeProductCode))
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARNING, LogManager.LogType.FILE,
                                              "License doesn't have feature that allows a product change");
                            return LicenseStatus.WrongProduct;
                        }
                        if (
                            !UserContext.Instance.IsBindingEnabled(Feature.ChangeProductCode,
                                Convert.ToString(productId.Value), null))
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARNING, LogManager.LogType.FILE,
                                              "No 'ChangeProductCode' feature for a product change to " +
                                              productId);
                            return LicenseStatus.WrongProduct;
                        }
                    }
                }

                // Example: product "ab3" yields 3, which is below 4, so WrongPrgVersion is
                // returned. "nb3" never matches, and neither does "abc3", so both pass this test.
                if (!string.IsNullOrEmpty(licenseInfo.Product) &&
                    MajorVersionRegex.IsMatch(licenseInfo.Product) == true &&
                    int.Parse(MajorVersionRegex.Match(licenseInfo.Product).Value) < CURRENT_MAJOR_VERSION)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARNING, LogManager.LogType.FILE, "WrongPrgVersion: " + GetMessageText(LicenseStatus.WrongPrgVersion));
                    return LicenseStatus.WrongPrgVersion;
                }
                // The stamp is written before the downgrade check below, so a refused downgrade
                // still counts as a successful online check.
                SetLastOnlineCheckTimeStampToNow();
                string oldLicenceMaintEnd = UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseMaintValueKey].Value;
                if (oldLicenceMaintEnd == string.Empty)
                    oldLicenceMaintEnd = null;
                // Maintenance end is stored as DateTime ticks. An empty config value and a missing
                // date both compare as null, so the file is written only when the value changes.
                string newLicenceMaintEnd = licenseInfo.MaintenanceEnd.HasValue ? Convert.ToString(licenseInfo.MaintenanceEnd.Value.Ticks) : null;
                if (!string.Equals(oldLicenceMaintEnd, newLicenceMaintEnd))
                    Utilities.WriteProfileString(LicenseSectionKey, LicenseMaintValueKey, newLicenceMaintEnd,UserContext.Instance.XmlConfig);
                if (licenseInfo.MaintenanceEnd.HasValue)
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.FILE, "License Maintenance-End:" + licenseInfo.MaintenanceEnd.Value.ToShortDateString());
                var oldAbo = UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseAbo].Value;
                // Convert.ToString on a bool gives "True" or "False", which GetLicenseAbo parses
                // back. Both the in-memory setting and the file are updated.
                var newAbo = Convert.ToString(extendedLicenseInfo.HasMaintenanceAbo);
                if (oldAbo != newAbo)
                {
                    UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseAbo].Value = newAbo;
                    Utilities.WriteProfileString(LicenseSectionKey, LicenseAbo, newAbo, UserContext.Instance.XmlConfig);
                }

                string oldMaxVersion = UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseMaxVersionValueKey].Value;
                if (oldMaxVersion == string.Empty)
                    oldMaxVersion = null;
                // A licence without MaxVersion writes null, which clears the stored value.
                string newMaxVersion = licenseInfo?.MaxVersion?.ToString();
                if (!string.Equals(oldMaxVersion, newMaxVersion))
                    Utilities.WriteProfileString(LicenseSectionKey, LicenseMaxVersionValueKey, newMaxVersion,UserContext.Instance.XmlConfig);

                // This is the level of the product XML stored before this update; it is compared
                // with the level in the newly fetched features.
                int productLevel = GetProductLevel(ProductInformation.Get().ProductXml);
                string xmlFeatures = null;
                var newProduct = String.IsNullOrEmpty(productInformation.Product)
                    ? licenseInfo.Product
                    : productInformation.Product;
                // An existing product name takes precedence over the product in the server answer.
                xmlFeatures = GetFeatures(licenseServer, licenseKey, newProduct, productLevel, ProductInformation.GetProductTitle(), productInformation.SoftwareProduct.Value).OuterXml;
                if (xmlFeatures != null)
                {
                    string productXml = xmlFeatures;
                    productLevelNew = GetProductLevel(productXml);
                    // A lower level is refused before UpdateInfo, so the stored key, licence XML
                    // and product XML stay unchanged.
                    if (productLevelNew < productLevel)
                        return LicenseStatus.DowngradeNotAllowed;
                    // Stores the key, licence XML, product, product XML and licence id, then
                    // switches UserContext to the new product id if it changed.
                    ProductInformation.UpdateInfo(licenseKey, licenseInfo.ToXmlDocument().OuterXml, licenseInfo.Product, productXml, licenseId);
                    if (productId.HasValue && UserContext.Instance.ProductId != productId)
                        UserContext.Instance.ProductId = productId.Value;
                }
                
            }

            // With a server answer this is the parsed or adjusted status; without one it is Valid
            // or OnlineCheckRequired.
            return licenseStatus;
        }

        private static void GetLanrelorData(string novaLicenseServer, WelleTro.SELLAZAUpdate.Shared.LicenseInfo licenseInfo, string licId)
        {
            try
            {
                // Runs only for that product id, and only when the server, licence info and
                // licence id are all present; otherwise nothing is fetched.
                if (UserContext.Instance.ProductId == 524288 && (
                    !String.IsNullOrEmpty(novaLicenseServer) && (licenseInfo != null) && !String.IsNullOrEmpty(licId)))
                {
                    AddressInfoDTO addressInfo = GetAddressInfoForPayMaker(novaLicenseServer, licenseInfo.LicenseKey);

                    // Copies the address data fetched for the licence key into the object stored
                    // in UserContext.
                    LanrelorData resultObject = new LanrelorData
                        {
                            License = licenseInfo.LicenseKey,
                            LicenseId = licId,
                            CustomerFirstName = addressInfo.FirstName,
                            CustomerLastName = addressInfo.LastName,
                            CustomerEmail = addressInfo.EMail,
                            CustomerStreet = addressInfo.Street,
                            CustomerStreetNumber = addressInfo.StreetNr,
                            CustomerCity = addressInfo.City,
                            CustomerPostalCode = addressInfo.Zip,
                            CustomerCompany = addressInfo.Enterprise,
                            CustomerTel = addressInfo.Tel,
                            CustomerFax = addressInfo.Fax,
                            CustomerTitle = addressInfo.Title,
                            CustomerId = addressInfo.OxCustNr.ToString()
                        };
                    UserContext.Instance.LanrelorBaseDataObject = resultObject;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null address answer, is only logged as a warning.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARNING, LogManager.LogType.FILE, "FG Data Error:" + ex.Message);
            }
            finally
            {
                // Set in finally, so the loaded flag becomes true even when the data was skipped
                // or failed.
                UserContext.Instance.IsLanrelorBaseDataLoaded = true;
            }
        }

        /// <summary>
        /// Returns the maintenance-end from the configuration file.
        /// </summary>
        /// <returns>Returns the Maintenance-End as DateTime. NULL if not set.</returns>
        public static DateTime? GetMaintenanceEnd()
        {
            string maintenanceEndString = UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseMaintValueKey].Value;
            DateTime? maintenanceEnd = null;

            long ticks;
            // A missing or non-numeric value yields null.
            if (maintenanceEndString != null && Int64.TryParse(maintenanceEndString, out ticks))
                maintenanceEnd = new DateTime(ticks);

            return maintenanceEnd;
        }

        public static bool GetLicenseAbo()
        {
            var licenseAbo = UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseAbo].Value;
            var result = false;
            // Boolean.TryParse accepts "True" or "False" in any letter case; anything else, or no
            // value, yields false.
            if (licenseAbo != null && Boolean.TryParse(licenseAbo, out result))
                return result;
            return false;
        }

        /// <summary>
        /// Returns the max software version the license is valid for.
        /// </summary>
        /// <returns>Returns the Max-SoftwareVersion as Version. NULL if not set or couldn't parse.</returns>
        public static System.Version GetMaxVersion()
        {
            string maxVersionString = UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseMaxVersionValueKey].Value;
            System.Version maxVersion = null;

            if (!String.IsNullOrEmpty(maxVersionString))
            {
                try
                {
                    // The Version constructor throws on malformed text; the value is then logged
                    // and ignored, and the method returns null.
                    maxVersion = new System.Version(maxVersionString);
                }
                catch (Exception ex)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.CAUGHT_EXCEPTION, LogManager.LogType.FILE, "Invalid Version string in settings. Value ignored.", ex);
                }
            }

            return maxVersion;
        }

        /// <summary>
        /// Returns the product level from the license.
        /// </summary>
        /// <param name="xmlProduct">ProductInfo from the LicenseKeyChecker. May be null.</param>
        /// <returns>ProductLevel of an existing/valid LicenseKeyChecker. 0 as default if no valid LicenseKeyChecker. (See ProductInfo; PL_UNLIMITED=0;PL_1K=1;PL_2K=2;...)</returns>
        private static int GetProductLevel(string xmlProduct)
        {
            // No product XML means level 0; malformed XML throws from LoadXml.
            if (String.IsNullOrEmpty(xmlProduct))
                return 0;

            XmlDocument productInfoLevelDocument = new XmlDocument();
            productInfoLevelDocument.LoadXml(xmlProduct);
            return new WelleTro.SELLAZAUpdate.Shared.ProductInfo(productInfoLevelDocument).ProductLevel;
        }

        public static string MessageTitle { get { return Strings.REGISTRATION; } }

        #region public methods

        public static string GetMessageText(LicenseStatus licenseStatus)
        {
            // Aliases share values, so they land in the same cases. Unknown, InvalidChecksum,
            // PossibleManipulation and LICENSE_IS_TRIAL fall through to the generic failure text.
            switch (licenseStatus)
            {
                case LicenseStatus.Valid:
                    return Strings.REGISTRATION_SUCCESS;

                case LicenseStatus.Locked:
                    return Strings.REGISTRATION_LOCKED;

                case LicenseStatus.Expired:
                    return Strings.REGISTRATION_EXPIRED;

                case LicenseStatus.WrongProduct:
                    return Strings.REGISTRATION_WRONG_PRODUCT;

                case LicenseStatus.DowngradeNotAllowed:
                    return Strings.REGISTRATION_DOWNGRADE_NOT_ALLOWED;

                case LicenseStatus.WrongPrgVersion:
                    return Strings.Registration_WrongPrgVersion;

                case LicenseStatus.OnlineCheckRequired:
                    return Strings.OnlineCheckRequired;
                default:
                    return Strings.REGISTRATION_FAILED;
            }
        }
        #endregion

        #endregion

        #region private methods


        private static bool IsLastOnlineCheckMoreThan40DaysAgo()
        {
            DateTime lastOnlineCheckTimestamp = GetLastOnlineCheckTimeStamp();
            // TimeSpan.Days counts whole days only: 40 days and 23 hours gives 40, which is not
            // more than 40.
            return DateTime.Now.Subtract(lastOnlineCheckTimestamp).Days > MAX_DAYS_WITHOUT_ONLINE_LICENSE_CHECK;
        }

        private static bool IsLastOnlineCheckMoreThan20DaysAgo()
        {
            DateTime lastOnlineCheckTimestamp = GetLastOnlineCheckTimeStamp();
            // This is the reminder threshold: from 21 whole days on, the caller reports the days
            // left.
            return DateTime.Now.Subtract(lastOnlineCheckTimestamp).Days > 20;
        }

        public static int CalculateDaysRemainingBeforeNextRequiredOnlineChecks()
        {

            DateTime lastOnlineCheckTimestamp = GetLastOnlineCheckTimeStamp();

            int daysSinceLastOnlineCheck = DateTime.Now.Subtract(lastOnlineCheckTimestamp).Days;
            // Example: 25 days since the check gives 40 - 25 = 15, and at 45 days the result is
            // held at 1. A timestamp in the future gives negative days, and the result is capped
            // at 40.
            var daysRemainingBeforeNextRequiredOnlineChecks = Math.Min(MAX_DAYS_WITHOUT_ONLINE_LICENSE_CHECK,
                Math.Max(1, MAX_DAYS_WITHOUT_ONLINE_LICENSE_CHECK - daysSinceLastOnlineCheck));
            return daysRemainingBeforeNextRequiredOnlineChecks;
        }

        private static DateTime GetLastOnlineCheckTimeStamp()
        {
            // The value is written with ToFileTimeUtc and read here with FromFileTime, which
            // returns local time; an empty or non-numeric value makes long.Parse throw.
            return DateTime.FromFileTime(long.Parse(UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseLastOnlineCheck].Value));
        }

        private static void SetLastOnlineCheckTimeStampToNowIfItIsNotAlreadySet()
        {
            // Writes the stamp when the section, the key or its value is missing or empty. An
            // existing stamp is kept, so the grace period keeps counting from the last real online
            // check.
            if ( UserContext.Instance.XmlConfig.Settings[LicenseSectionKey] == null ||
                UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseLastOnlineCheck] == null ||
                string.IsNullOrEmpty(UserContext.Instance.XmlConfig.Settings[LicenseSectionKey][LicenseLastOnlineCheck].Value))
                SetLastOnlineCheckTimeStampToNow();
        }

        private static void SetLastOnlineCheckTimeStampToNow()
        {
            // Written as a decimal file-time string in UTC.
            Utilities.WriteProfileString(LicenseSectionKey,LicenseLastOnlineCheck, DateTime.Now.ToFileTimeUtc().ToString(),UserContext.Instance.XmlConfig);
        }
       

        /// <summary>Regular Expression to check a major version
        /// (2 lowercase letter)[not matching "nb"] followed by 1 to *ANY NUMBER OF DIGITS* digits (\d+) lookAhead: ([.]home)*$)
        /// But this time using lookbehind instead of capture group.
        /// </summary>
        private static System.Text.RegularExpressions.Regex MajorVersionRegex = new System.Text.RegularExpressions.Regex(@"(?<=^[a-z]{2})(?<!^nb)\d+(?=([.]home)*$)", RegexOptions.Compiled);
        /// <summary>
        /// Used both as the grace limit and as the cap in
        /// CalculateDaysRemainingBeforeNextRequiredOnlineChecks.
        /// </summary>
        private const int MAX_DAYS_WITHOUT_ONLINE_LICENSE_CHECK = 40;
        #endregion private methods
    }
}
