/*
 * Reads and writes one ProductInformation row, the one with primary key 1, in the
 * KindOfDB.Welletro database. Static title builders combine that row's Product, SoftwareProduct
 * and LicenseKey columns with UserContext and ProductCodes lookups to produce display strings.
 * Static setters fetch the row read-write through Get, change columns, persist through the
 * retrying Save override and then, where needed, update UserContext. Two helpers fill an
 * ApplicationInfo from culture, configuration, UserContext and optionally the row. The remaining
 * static methods load or delete rows by any id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    /// <summary>
    /// Concrete entity over the esProductInformation base that binds connections through
    /// DalDBManager and routes Save through its retry helper.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Data = {Debug}")]
    [DataContract]
    [XmlType("ProductInformation")]
    public class ProductInformation : esProductInformation
    {
        /// <summary>
        /// The software product code for PaymentStudio software.
        /// See ProductCodes table.
        /// </summary>
        private const int PaymentStudioSoftwareProductCode = 1;

        /// <summary>
        /// Resolves a display title by trying several lookups in turn and returning the first
        /// non-empty description; the result can still be null or empty when every lookup fails.
        /// </summary>
        public static string GetProductTitle()
        {
            ProductInformation productInformation = Get();
            string codeDescription;
            // With no stored product code, the title comes from the ProductId held by UserContext
            // under the "SoftwareProduct" category.
            if (string.IsNullOrEmpty(productInformation.Product))
            {
                long id = ZalroRix.Shared.Core.UserContext.Instance.ProductId;
                codeDescription = ZalroRix.Shared.DAL.DalShared.ProductCodes.GetCodeDescription("SoftwareProduct", id);
            }
            else
            {
                // The stored code string is first mapped to its id and then to its description; a
                // code unknown to ProductCodes gives an empty description and falls back to the
                // context ProductId.
                long? id = ZalroRix.Shared.DAL.DalShared.ProductCodes.GetCodeId("SoftwareProduct", productInformation.Product);
                codeDescription = ZalroRix.Shared.DAL.DalShared.ProductCodes.GetCodeDescription("SoftwareProduct", id);
                if (string.IsNullOrEmpty(codeDescription))
                {
                    id = ZalroRix.Shared.Core.UserContext.Instance.ProductId;
                    codeDescription = ZalroRix.Shared.DAL.DalShared.ProductCodes.GetCodeDescription("SoftwareProduct", id);
                }
            }
            // Last resort: the row's SoftwareProduct value is looked up under the "ProductGroup"
            // category instead.
            if (string.IsNullOrEmpty(codeDescription))
            {
                codeDescription = ZalroRix.Shared.DAL.DalShared.ProductCodes.GetCodeDescription("ProductGroup", (long?)productInformation.SoftwareProduct);
            }
            return codeDescription;
        }

        /// <summary>
        /// Title plus either a demo marker or a test-environment suffix, never both; with title "T"
        /// and environment "E" a licensed install gives "T @ E".
        /// </summary>
        public static string GetFullProductTitle()
        {
            string productTitle = GetProductTitle();
            // An empty or null LicenseKey counts as a demo installation here.
            if (string.IsNullOrEmpty(Get().LicenseKey))
            {
                // Returns early, so the test-environment name is not appended in demo mode.
                return $"{productTitle} ({Strings.DEMO_LICENCE})";
            }
            string text = productTitle;
            string testEnvName = ZalroRix.Shared.DAL.DalShared.InfoUrl.GetTestEnvName();
            if (!string.IsNullOrEmpty(testEnvName))
            {
                text += " @ ";
                text += testEnvName;
            }
            return text;
        }

        /// <summary>
        /// Compiles the title of the main window.
        /// </summary>
        /// <returns>Title of the main window.</returns>
        public static string GetMainWindowTitle()
        {
            // Unlike GetFullProductTitle, this appends the mandator and test-environment parts in
            // demo mode too, giving for example "T (demo) - M @ E" in that order.
            string productTitle = GetProductTitle();
            string text;
            if (string.IsNullOrEmpty(Get().LicenseKey))
            {
                text = productTitle;
                text += " (";
                text += Strings.DEMO_LICENCE;
                text += ")";
            }
            else
            {
                text = productTitle;
            }
            // The mandator part is added only when a current mandator name is non-empty.
            if (ZalroRix.Shared.Core.UserContext.Instance.CurrentMandatorName.Length > 0)
            {
                text += " - ";
                text += ZalroRix.Shared.Core.UserContext.Instance.CurrentMandatorName;
            }
            string testEnvName = ZalroRix.Shared.DAL.DalShared.InfoUrl.GetTestEnvName();
            if (!string.IsNullOrEmpty(testEnvName))
            {
                text += " @ ";
                text += testEnvName;
            }
            return text;
        }

        /// <summary>
        /// Always builds a fresh entity bound to the chosen open mode and loads the row with key 1;
        /// the load result is not checked, so callers get an entity object either way and read its
        /// columns directly.
        /// </summary>
        public static ProductInformation Get(ZalroRix.Shared.Core.DbOpenMode dbOpenMode = ZalroRix.Shared.Core.DbOpenMode.RO)
        {
            ProductInformation productInformation = new ProductInformation(ZalroRix.Shared.Core.KindOfDB.Welletro, dbOpenMode);
            productInformation.LoadByPrimaryKey(1);
            return productInformation;
        }

        public static string SetGUID()
        {
            // Read-write mode is needed because a missing GUID is generated and saved here.
            ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
            // A GUID is created only once; later calls return the stored value, so the identifier
            // stays stable across runs.
            if (string.IsNullOrEmpty(productInformation.Guid))
            {
                productInformation.Guid = System.Guid.NewGuid().ToString();
                productInformation.Save();
            }
            return productInformation.Guid;
        }

        public static bool SetBankId(int bankId)
        {
            ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
            productInformation.BankId = bankId;
            productInformation.Save();
            // Returns true whenever Save completes; a failing Save throws instead of returning
            // false.
            return true;
        }

        public static void SetInstallDate()
        {
            ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
            // Only a first install without a license gets a date: a null LicenseKey and no
            // existing InstallDate are both required, and an empty-string key counts as set.
            if (productInformation.LicenseKey == null && !productInformation.InstallDate.HasValue)
            {
                productInformation.InstallDate = DateTime.Now;
                productInformation.Save();
            }
        }

        public static void SetProduct(string product)
        {
            ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
            productInformation.Product = product;
            productInformation.Save();
        }

        public static void SetProductXml(string productXml)
        {
            ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
            productInformation.ProductXml = productXml;
            productInformation.Save();
            // Features are refreshed only after Save succeeds, so a failed save leaves UserContext
            // unchanged.
            ZalroRix.Shared.Core.UserContext.Instance.SetFeatures(productXml);
        }

        public static void SetLicenseXml(string licenseXml)
        {
            ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
            productInformation.LicenseXml = licenseXml;
            productInformation.Save();
        }

        public static bool SetLicenseKey(string licenseKey)
        {
            ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
            productInformation.LicenseKey = licenseKey;
            productInformation.Save();
            // Demo mode follows the new key: null or empty switches demo mode on, any other value
            // switches it off.
            ZalroRix.Shared.Core.UserContext.Instance.DemoMode = string.IsNullOrEmpty(licenseKey);
            return true;
        }

        /// <summary>
        /// Writes all license and product columns in one Save, then refreshes features and demo
        /// mode as SetProductXml and SetLicenseKey do.
        /// </summary>
        public static void UpdateInfo(string licenseKey, string licenseXml, string product, string productXml, long? licenseId)
        {
            ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
            productInformation.LicenseKey = licenseKey;
            productInformation.LicenseXml = licenseXml;
            productInformation.Product = product;
            productInformation.ProductXml = productXml;
            if (licenseId.HasValue)
            {
                // The column holds an int, so an id above int.MaxValue is rejected before Save and
                // the stored row stays unchanged.
                if (licenseId.Value > int.MaxValue)
                {
                    throw new ZalroRix.Shared.Core.InvalidArgumentException("licenseId", licenseId, "Invalid LicenseId. An Id higher than 'int.MaxValue' is not supported.", new ZalroRix.Shared.Core.Argument[0]);
                }
                productInformation.License = (int?)licenseId.Value;
            }
            else
            {
                // A missing licenseId clears the stored license rather than keeping the old value.
                productInformation.License = null;
            }
            productInformation.Save();
            ZalroRix.Shared.Core.UserContext.Instance.SetFeatures(productXml);
            ZalroRix.Shared.Core.UserContext.Instance.DemoMode = string.IsNullOrEmpty(licenseKey);
        }

        public static void SetLicense(int? license)
        {
            ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
            productInformation.License = license;
            productInformation.Save();
        }

        /// <summary>
        /// Gets the bool value that says if the license is a retail license.
        /// </summary>
        /// <returns>True (if retail) or False (if not retail).</returns>
        public static bool IsRetail
        {
            // Loads the row on each read; an install without a License id is never retail.
            get
            {
                ProductInformation productInformation = Get();
    			bool result = false;
    			if (productInformation.License.HasValue)
    			{
    				result = ZalroRix.Shared.DAL.DalShared.ProductCodes.IsLicenseRetail(productInformation.License.Value);
    			}
                return result;
            }
        }

        /// <summary>
        /// Builds the database-free info first, so those fields are present even if the database
        /// part fails.
        /// </summary>
        public static WelleTro.SELLAZAUpdate.Shared.ApplicationInfo CreateMinimalAppInfo()
        {
            WelleTro.SELLAZAUpdate.Shared.ApplicationInfo applicationInfo = CreateMinimalAppInfoWithoutDb();
            applicationInfo.SetSoftwareProduct(PaymentStudioSoftwareProductCode);
            try
            {
                // Opened read-write because a missing GUID is generated and stored, the same way
                // SetGUID does it.
                ProductInformation productInformation = Get(ZalroRix.Shared.Core.DbOpenMode.RW);
                if (string.IsNullOrEmpty(productInformation.Guid))
                {
                    productInformation.Guid = System.Guid.NewGuid().ToString();
                    productInformation.Save();
                }
                applicationInfo.SetGUID(productInformation.Guid);
                applicationInfo.SetLicense(productInformation.License);
                // The license key is passed on only when non-empty; License is passed even when
                // null.
                if (!string.IsNullOrEmpty(productInformation.LicenseKey))
                {
                    applicationInfo.SetLicenseKey(productInformation.LicenseKey);
                }
            }
            catch (Exception e)
            {
                // Any database failure is logged under the Upload type and swallowed, so callers
                // always receive an ApplicationInfo.
                ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Error, ZalroRix.Shared.Core.Log.LogManager.LogType.Upload, e);
                // The fallback GUID is random and not stored, so it differs on every failing call
                // and overwrites any GUID already set before the failure.
                applicationInfo.SetGUID(System.Guid.NewGuid().ToString());
            }
            return applicationInfo;
        }

        public static WelleTro.SELLAZAUpdate.Shared.ApplicationInfo CreateMinimalAppInfoWithoutDb()
        {
            WelleTro.SELLAZAUpdate.Shared.ApplicationInfo applicationInfo = new WelleTro.SELLAZAUpdate.Shared.ApplicationInfo();
            string name = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            // An empty culture name, as with the invariant culture, falls back to "de".
            applicationInfo.SetLanguage(string.IsNullOrEmpty(name) ? "de" : name);
            string value = System.Configuration.ConfigurationManager.AppSettings["PatchState"];
            // A missing or non-integer PatchState setting gives null; for example "3" gives 3 and
            // "abc" gives null.
            if (value != null && int.TryParse(value, out int result))
            {
                applicationInfo.SetPatchState(result);
            }
            else
            {
                applicationInfo.SetPatchState(null);
            }
            applicationInfo.SetDatabaseEngine(ZalroRix.Shared.Core.UserContext.Instance.UsedDatabase.ToString());
            applicationInfo.SetProductId(new long?(ZalroRix.Shared.Core.UserContext.Instance.ProductId));
            return applicationInfo;
        }

        #region Overrides

        /// <summary>
        /// Guards Save against re-entry; it is false only while a retrying save is in progress.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Leaves the connection unbound; CreateInstance and DeleteOptimistic use this constructor.
        /// </summary>
        public ProductInformation() { }

        /// <summary>
        /// Binds the connection for the given database in read-only mode.
        /// </summary>
        public ProductInformation(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.RO);
        }

        public ProductInformation(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        public virtual void AddNew()
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug => base.Debug;

        /// <summary>
        /// Instances created this way get no connection from DalDBManager.
        /// </summary>
        public override esEntity CreateInstance() => new ProductInformation();

        public override void Save()
        {
            // While SaveEntityWithRetry runs the flag is false, so any call back into Save goes
            // straight to base.Save instead of recursing.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored in finally so that a failed save does not leave later saves
                    // bypassing the retry path.
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        /// <summary>
        /// Returns null both when the row is missing and on an exception; only the exception case
        /// sets LastErrorMessage, which is cleared at the start, so callers can tell the two apart.
        /// </summary>
        public static ProductInformation Load(int id, ZalroRix.Shared.Core.DbOpenMode dbOpenMode = ZalroRix.Shared.Core.DbOpenMode.RO)
        {
            ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
            ProductInformation productInformation = new ProductInformation(ZalroRix.Shared.Core.KindOfDB.Welletro, dbOpenMode);
            try
            {
                if (productInformation.LoadByPrimaryKey(id))
                {
                    return productInformation;
                }
            }
            catch (Exception exception)
            {
                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = exception.Message;
                ZalroRix.Shared.Core.Utilities.LogException(exception);
            }
            return null;
        }

        public static bool Delete(int id)
        {
            ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
            ProductInformation productInformation = new ProductInformation(ZalroRix.Shared.Core.KindOfDB.Welletro, ZalroRix.Shared.Core.DbOpenMode.RW);
            try
            {
                if (productInformation.LoadByPrimaryKey(id))
                {
                    productInformation.MarkAsDeleted();
                    productInformation.Save();
                    return true;
                }
                // Reached only when no row has the id; the message is taken from the Strings
                // resources.
                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = Strings.String1;
            }
            catch (Exception exception)
            {
                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = exception.Message;
                ZalroRix.Shared.Core.Utilities.LogException(exception);
            }
            return false;
        }

        /// <summary>
        /// Deletes without reading the row first: AcceptChanges makes the id-only entity look
        /// unchanged and loaded, so MarkAsDeleted and Save issue a delete keyed on the id alone.
        /// </summary>
        public static void DeleteOptimistic(int id)
        {
            ProductInformation productInformation = new ProductInformation
            {
                Id = id
            };
            productInformation.AcceptChanges();
            productInformation.MarkAsDeleted();
            productInformation.Save();
        }

        /// <summary>
        /// Same as the overload above but saves with the given SQL access type.
        /// </summary>
        public static void DeleteOptimistic(int id, esSqlAccessType sqlAccessType)
        {
            ProductInformation productInformation = new ProductInformation
            {
                Id = id
            };
            productInformation.AcceptChanges();
            productInformation.MarkAsDeleted();
            productInformation.Save(sqlAccessType);
        }

        /// <summary>
        /// Wraps the entity in its proxy stub on assignment.
        /// </summary>
        public static implicit operator ProductInformationProxyStub(ProductInformation entity)
        {
            return new ProductInformationProxyStub(entity);
        }

        #endregion
    }
}
