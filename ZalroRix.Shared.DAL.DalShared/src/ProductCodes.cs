using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalShared
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Common;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System.Diagnostics;
    using System.Linq;
    using global::EntitySpaces.Core;
    using global::EntitySpaces.Interfaces;
    using global::EntitySpaces.DynamicQuery;
    
	#region
	
	/// <summary>
	/// Encapsulates the 'ProductCodes' table
	/// </summary>

	[Serializable]
	[DataContract]
	[XmlType("ProductCodes")]
	[DebuggerDisplay("Data = {Debug}")]
	public class ProductCodes : esProductCodes
	{
        #region Static utility methods

        private const int CURRENT_LICENSE_VERSION = 5;

        private const string NETBANING_IDENTIFICATION_STARTS_WITH = "nb.";

        /// <summary>
        /// Lowest license version that the name patterns accept as a single digit: the running
        /// major version when it is between 5 and 9, otherwise 5. A version of 10 or more falls
        /// back to 5, because the value is used as the low end of a single-digit character class.
        /// </summary>
        private static readonly string REQUIRED_MIN_LICENSE_VERSION =
            UserContext.Instance != null && UserContext.Instance.MajorVersion >= 5 &&
            UserContext.Instance.MajorVersion < 10
                ? UserContext.Instance.MajorVersion.ToString()
                : CURRENT_LICENSE_VERSION.ToString();

        /// <summary>
        /// Matches the version digit that directly follows the first two letters, e.g. the "6" in
        /// "pm6.office". Replacing it with nothing gives "pm.office". The lookahead with an
        /// optional dot does not require anything to follow.
        /// </summary>
        private static readonly string NAME_REG_PATTERN = string.Format("(?<=^[a-z][a-z])[{0}-9](?=[.]?)",
            REQUIRED_MIN_LICENSE_VERSION);

        /// <summary>
        /// With a minimum of 5 this accepts "pm.office.3pc" and "pm5.office.3pc" to
        /// "pm9.office.3pc", but not "pm4.office.3pc".
        /// </summary>
        private static readonly string NAME_3PC_REG_PATTERN = string.Format("^pm[{0}-9]?[.]office[.]3pc$",
            REQUIRED_MIN_LICENSE_VERSION);

        private static readonly string NAME_PMCLUB_REG_PATTERN = string.Format("^pm[{0}-9]?[.]club$",
            REQUIRED_MIN_LICENSE_VERSION);

        /// <summary>
        /// Unlike the other patterns, any digit 0-9 is accepted here, and the format argument is
        /// not used because the pattern has no placeholder. The unescaped dot in "pro.3pc" matches
        /// any character.
        /// </summary>
        private static readonly string NAME_PM6SKU_REG_PATTERN = string.Format("^pm[0-9]?[.](basic|pro|pro.3pc|ebics)$",
            REQUIRED_MIN_LICENSE_VERSION);

        private static global::System.Text.RegularExpressions.Regex AlternativeNameRegex =
            new System.Text.RegularExpressions.Regex(NAME_REG_PATTERN,
                System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Matches the prefix "nb" plus a version digit from 3 to 9 and a dot, provided that at
        /// least two lower-case letters follow up to the end of the string. For example "nb5.xy"
        /// becomes "nb.xy".
        /// </summary>
        public static global::System.Text.RegularExpressions.Regex NetbankingAlternativeNameReg =
            new System.Text.RegularExpressions.Regex("^nb[3-9][.](?=[a-z]{2,}$)",
                System.Text.RegularExpressions.RegexOptions.Compiled);

        private static global::System.Text.RegularExpressions.Regex PayMakerOffice3PCAlternativeNameReg =
            new System.Text.RegularExpressions.Regex(NAME_3PC_REG_PATTERN,
                System.Text.RegularExpressions.RegexOptions.Compiled);

        private static global::System.Text.RegularExpressions.Regex PayMakerClubAlternativeNameReg =
            new System.Text.RegularExpressions.Regex(NAME_PMCLUB_REG_PATTERN,
                System.Text.RegularExpressions.RegexOptions.Compiled);

        private static global::System.Text.RegularExpressions.Regex PayMaker6SKUAlternativeNameReg =
            new System.Text.RegularExpressions.Regex(NAME_PM6SKU_REG_PATTERN,
                System.Text.RegularExpressions.RegexOptions.Compiled);

        public const string OlLicenseShopName = "OL";

        public const string LicenseCodeName = "License";

        public const string SoftwareProductCodeName = "SoftwareProduct";

        /// <summary>
        /// Shop name that all three-PC office variants are mapped to when looked up.
        /// </summary>
        public const string PayMakerOffice3PcOnlineShopName = "pm.office.3pc.full";

        /// <summary>
        /// Returns description for a licence code name.
        /// </summary>
        /// <param name="codeName">codename (Prodcut, License...)</param>
        /// <param name="codeId">id of the codename</param>
        public static string GetCodeDescription(string codeName, long? codeId)
        {
            // A null id gives an empty string without touching the database.
            if (!codeId.HasValue)
                return string.Empty;

            // Loads the whole table and compares ids only, so codeName is not used. If several
            // rows share the id, the last one loaded wins. An unknown id gives an empty string.
            ProductCodesCollection codes = new ProductCodesCollection(KindOfDB.DalShared);
            codes.LoadAll();
            var strCodeDescription = string.Empty;
            foreach (var code in codes)
                if(code.CodeId==codeId)
                    strCodeDescription = code.Description;

            return strCodeDescription;
        }

        /// <summary>
        /// Get the CodeId of a paymaker product specified with a codename and an online shop name.
        /// </summary>
        /// <returns>CodeId or null if not exists</returns>
        public static long? GetCodeId(string codeName, string onlineShopName)
        {
            ProductCodes item = new ProductCodes(KindOfDB.DalShared);
            // An exact key match wins. Only when it fails are the alternative, version-free shop
            // names tried.
            if (item.LoadByPrimaryKey(codeName, onlineShopName))
            {
                return item.CodeId;
            }

            return GetCodeIdByAlternativeOnlineShopNames(codeName, onlineShopName);
        }

        /// <summary>
        /// Gets the code identifier by alternative online shop names, if virtual ids are used.
        /// </summary>
        /// <param name="codeName">Name of the code.</param>
        /// <param name="onlineShopName">Name of the online shop.</param>
        /// <returns></returns>
        private static long? GetCodeIdByAlternativeOnlineShopNames(string codeName, string onlineShopName)
        {
            // Only products can have virtual ids.
            if (!string.IsNullOrEmpty(codeName) && codeName == SoftwareProductCodeName)
            {
                var alternativeOnlineShopNames = GetAlternativeOnlineShopNames(onlineShopName);
                ProductCodes productCodes = new ProductCodes(KindOfDB.DalShared);

                foreach (string oShopName in alternativeOnlineShopNames)
                {
                    // The same entity is reused for each candidate name, and the first name that
                    // loads wins. The list holds at most one name, so this is a single extra
                    // lookup at most.
                    if (productCodes.LoadByPrimaryKey(codeName, oShopName))
                    {
                        return productCodes.CodeId;
                    }
                } 
            }

            return null;
        }

        /// <summary>
        /// Gets the virtual online shop names.
        /// </summary>
        /// <param name="onlineShopName">Name of the online shop.</param>
        /// <returns></returns>
        private static List<string> GetAlternativeOnlineShopNames(string onlineShopName)
        {
            List<string> osNames = new List<string>();
            if (string.IsNullOrEmpty(onlineShopName) || onlineShopName.Length < 3)
            {
                return osNames;
            }

            if (NetbankingAlternativeNameReg.IsMatch(onlineShopName))
            {
                string netbankingVirtualName = NetbankingAlternativeNameReg.Replace(onlineShopName, NETBANING_IDENTIFICATION_STARTS_WITH);
                osNames.Add(netbankingVirtualName);
            }
            else if (PayMakerOffice3PCAlternativeNameReg.IsMatch(onlineShopName))
            {
                osNames.Add(PayMakerOffice3PcOnlineShopName);
            }
            else if (PayMaker6SKUAlternativeNameReg.IsMatch(onlineShopName))
            {
                // The SKU name is mapped by the product the user runs, not only by the name. For
                // example "pm6.basic" becomes "pm.home" only for a BASIC user. ".pro.3pc" must be
                // tested before ".pro", because it also contains ".pro".
                if (UserContext.Instance.ProductId == (long)SoftwareProducts.BASIC && onlineShopName.Contains(".basic"))
                {
                    osNames.Add("pm.home");
                }
                else if (UserContext.Instance.ProductId == (long)SoftwareProducts.PRO_3PC && onlineShopName.Contains(".pro.3pc"))
                {
                    osNames.Add(PayMakerOffice3PcOnlineShopName);
                }
                else if (UserContext.Instance.ProductId == (long)SoftwareProducts.PRO && onlineShopName.Contains(".pro"))
                {
                    osNames.Add("pm.office");
                }
                else
                {
                    // Fallback: strip the version digit, e.g. "pm6.pro" becomes "pm.pro". A digit
                    // below the minimum version is not stripped, so the name stays unchanged.
                    string officeVirtualName = AlternativeNameRegex.Replace(onlineShopName, string.Empty);
                    osNames.Add(officeVirtualName);
                }
            }
            else if (PayMakerClubAlternativeNameReg.IsMatch(onlineShopName))
            {
                // For this one product id every club name is mapped to "cm", whatever its version.
                if (UserContext.Instance.ProductId == 524288)
                {
                    osNames.Add("cm");
                }
                else
                {
                    string clubVirtualName = AlternativeNameRegex.Replace(onlineShopName, string.Empty);
                    osNames.Add(clubVirtualName);
                }
            }
            else if (AlternativeNameRegex.IsMatch(onlineShopName))
            {
                // Generic case, e.g. "pm7.office" becomes "pm.office". The pattern does not anchor
                // the end, so any name with two letters and an allowed digit at the start
                // qualifies.
                string virtualName = AlternativeNameRegex.Replace(onlineShopName, string.Empty);
                osNames.Add(virtualName);
            }

            return osNames;
        }

        /// <summary>
        /// Gets the online shop name of the product id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        public static string GetOnlineShopName(long productId)
        {
            // Reverse lookup restricted to software product rows. Returns null when the id has no
            // row, and the first loaded row if there are several.
            ProductCodes item = new ProductCodes(KindOfDB.DalShared);
            item.Query
                .Select(item.Query.OnlineShopName)
                .Where(item.Query.CodeName.Equal(SoftwareProductCodeName))
                .Where(item.Query.CodeId.Equal(productId));

            if (!item.Query.Load())
                return null;

            return item.OnlineShopName;
        }

        /// <summary>
        /// Determines whether license is open license.
        /// </summary>
        /// <param name="licenseCodeId">The license code id.</param>
        /// <returns>
        /// <c>true</c> if license is open license; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsLicenseOpenLicense(int licenseCodeId)
        {
            ProductCodes item = new ProductCodes(KindOfDB.DalShared);
            item.Query
                .Select(item.Query.IsOpenLicence)
                .Where(item.Query.CodeId.Equal(licenseCodeId))
                .Where(item.Query.CodeName.Equal(LicenseCodeName));

            if (!item.Query.Load())
                return false;

            // A row whose IsOpenLicence is null counts as not open.
            return item.IsOpenLicence.GetValueOrDefault();
        }

        /// <summary>
        /// Determines whether the license is retail.
        /// </summary>
        /// <param name="license">The license code.</param>
        /// <returns>
        ///   <c>true</c> if this license is retail; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsLicenseRetail(int license)
        {
            ProductCodes item = new ProductCodes(KindOfDB.DalShared);
            item.Query
                .Select(item.Query.IsRetail)
                .Where(item.Query.CodeId.Equal(license))
                .Where(item.Query.CodeName.Equal(LicenseCodeName));

            if (!item.Query.Load())
                return false;

            // Unlike IsLicenseOpenLicense, a null IsRetail in an existing row throws
            // InvalidOperationException. A missing row gives false.
            return item.IsRetail.Value;
        }

        /// <summary>
        /// The current product counts as netbanking when its shop name starts with "nb.". The
        /// prefix test is culture-sensitive, and a product with no shop name counts as false.
        /// </summary>
        public static bool IsNetBanking()
        {
            bool result = false;

            string shopName = ProductCodes.GetOnlineShopName(UserContext.Instance.ProductId);
            if (!string.IsNullOrEmpty(shopName) && shopName.StartsWith(NETBANING_IDENTIFICATION_STARTS_WITH))
            {
                result = true;
            }

            return result;
        }

        #endregion

        public bool RetryOperations = true;
		/// <summary>
		/// Initializes a new instance of the <see cref="ProductCodes"/> class.
		/// </summary>
		public ProductCodes()
		{
		}

        public ProductCodes(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnlyWithLocking);
        }

        public ProductCodes(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

		public virtual void AddNew()
		{
		}

		#region DebuggerDisplay

		/// <summary>        
		/// Special for debugging allows you to view the data via the debugger's watches.
		/// The debugger will automatically call this property so we can see the contents
		/// of the class.  
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}
		#endregion

        public override esEntity CreateInstance()
        {
            return new ProductCodes();
        }

        /// <summary>
        /// Saves the ProductCodes object. If it is a new ProductCodes
        /// an Add Transaction will be created to Add the
        /// object to the database, if not, an Update Transaction
        /// is created to update the existing object.
        /// Will bypass regular Save mechanisms if it's RetryOperations property is true
        ///  and try to handle concurrency issues.
        /// </summary>
        public override void Save()
        {
            // The flag is cleared before the retry helper runs, so its inner call to Save reaches
            // base.Save. The finally block restores it even when the save fails.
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

        #region Logging, Catching Exceptions and Show messages

        public static ProductCodes Load(string codeName, string onlineShopName, DbOpenMode dbOpenMode = DbOpenMode.ReadOnlyWithLocking)
        {
            UserContext.Instance.LastErrorMessage = "";

            ProductCodes dal = new ProductCodes(KindOfDB.DalShared, dbOpenMode);
            try
            {
                // The key is the pair of codeName and onlineShopName. No alternative-name fallback
                // is tried here, unlike GetCodeId.
                if (dal.LoadByPrimaryKey(codeName, onlineShopName))
                    return dal;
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

        public static bool Delete(string codeName, string onlineShopName)
        {
            UserContext.Instance.LastErrorMessage = "";

            ProductCodes dal = new ProductCodes(KindOfDB.DalShared, DbOpenMode.ReadWriteNoLocking);
            try
            {
                if (dal.LoadByPrimaryKey(codeName, onlineShopName))
                {
                    dal.MarkAsDeleted();
                    dal.Save();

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

        #endregion

        #region Deletion: Optimistic Deletion

        ///<summary>
        /// Deletes a specific ProductCodes using optimistic deletion (just sets the CodeName, OnlineShopName property without loading the whole object)
        ///</summary> 
        ///<remarks>
        /// Use when you're absolutely certain about the CodeName, OnlineShopName
        ///</remarks>
        public static void DeleteOptimistic(string codeName, string onlineShopName)
        {
            ProductCodes dal = new ProductCodes();
            // Both key parts must be set before AcceptChanges so that the delete targets exactly
            // that row.
            dal.CodeName = codeName;
            dal.OnlineShopName = onlineShopName;
            dal.AcceptChanges();
            dal.MarkAsDeleted();
            dal.Save();
        }

        ///<summary>
        /// Deletes a specific ProductCodes using optimistic deletion (just sets the CodeName, OnlineShopName property without loading the whole object)
        ///</summary> 
        ///<remarks>
        /// Use when you're absolutely certain about the CodeName, OnlineShopName
        ///</remarks>
        public static void DeleteOptimistic(string codeName, string onlineShopName, esSqlAccessType sqlAccessType)
        {
            ProductCodes dal = new ProductCodes();
            dal.CodeName = codeName;
            dal.OnlineShopName = onlineShopName;
            dal.AcceptChanges();
            dal.MarkAsDeleted();
            dal.Save(sqlAccessType);
        }
        #endregion

        #region Stub
        /// <summary>
        /// Creates a default Stub object using this <see cref="T:ProductCodes"/> entity.
        /// </summary>
        /// <returns>An instance of the <see cref="T:ProductCodesProxyStub"/> class</returns>
        public static implicit operator ProductCodesProxyStub(ProductCodes entity)
        {
            return new ProductCodesProxyStub(entity);
        }
        #endregion
    }
	#endregion

    #region
    [Serializable]
    [CollectionDataContract]
    [ToolboxItem(false)]
    [XmlType("ProductCodesCollection")]
    [DebuggerDisplay("Count = {Count}")]
    public class ProductCodesCollection : esProductCodesCollection, IEnumerable<ProductCodes>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProductCodesCollection"/> class.
		/// </summary>
        public ProductCodesCollection()
        {
        }

        public ProductCodesCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnlyWithLocking);
        }

        public ProductCodesCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

        /// Will bypass regular LoadAll mechanisms
        /// and try to handle timeout issues due to db lockings.
        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        #region Convenience Methods

        public ProductCodes FindByPrimaryKey(string codeName, string onlineShopName)
        {
            // The comparison is ordinal and case-sensitive, so "License" and "license" do not
            // match, and SingleOrDefault throws on duplicate keys.
            return this.SingleOrDefault(e => (e.CodeName == codeName && e.OnlineShopName == onlineShopName));
        }

        #endregion

        #region Stub
        /// <summary>
        /// Creates a default Stub object using this <see cref="T:ProductCodesCollection"/> classes entities.
        /// </summary>
        /// <returns>An instance of the <see cref="T:ProductCodesCollectionProxyStub"/> class</returns>
        public static implicit operator ProductCodesCollectionProxyStub(ProductCodesCollection coll)
        {
            return new ProductCodesCollectionProxyStub(coll);
        }
        #endregion

        [DataContract]
        [KnownType(typeof(ProductCodes))]
        public class ProductCodesCollectionWCFPacket : esCollectionWCFPacket<ProductCodesCollection>
        {
            public static implicit operator ProductCodesCollection(ProductCodesCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator ProductCodesCollectionWCFPacket(ProductCodesCollection collection)
            {
                return new ProductCodesCollectionWCFPacket() { Collection = collection };
            }
        }
    }
	#endregion

	#region
	
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class ProductCodesQuery : esProductCodesQuery
	{
        public ProductCodesQuery()
        {
        }

        public ProductCodesQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.ReadOnlyWithLocking);
        }

        public ProductCodesQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
        }

		public ProductCodesQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        /// Will bypass regular Load mechanisms
        /// and try to handle timeout issues due to db lockings.
        public override bool Load()
        {
            // Loads made by GetOnlineShopName and the license checks go through this retry helper.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "ProductCodesQuery";
		}

		#region Serialization Code
	
		/// <summary>
		/// For Serialization
		/// </summary>		
		public static explicit operator string(ProductCodesQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		
		/// <summary>
		/// For Serialization
		/// </summary>		
		public static explicit operator ProductCodesQuery(string query)
		{
			return (ProductCodesQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(ProductCodesQuery));
		}

		#endregion
	}
	#endregion
}
