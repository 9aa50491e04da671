/*
 * Builds a summary of the installed legacy product from its license files. The license state file
 * lists product files, each product file is read into an EditionInfo, and these are merged into
 * one result. Merging keeps the first file's data while all files agree on product type and
 * edition. Once they disagree, the result takes the highest-ranked product type, uses its enum
 * name for every language title, clears both edition fields and sets DifferentEditionsInstalled.
 * The version number is raised to the highest seen in either case, and ProductName then picks the
 * title for the current user language.
 */
namespace ZalroRix.Shared.PayMaker32Interface
{
    using ZalroRix.Shared.Core;
    using static ZalroRix.Shared.Core.Constants;
    using ZalroRix.Shared.SDK;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Holds the product type, version, per-language titles and edition of one product file, or the
    /// merged view of several files.
    /// </summary>
    public class EditionInfo
    {
        /// <summary>
        /// Relative to the shell dynamic data folder; the values in its LicConfig section name the
        /// product files to read.
        /// </summary>
        private const string FileLicState = @"Licenses\LicState.cci";
        private const string SectionLicConfig = "LicConfig";
        /// <summary>
        /// Product file names from LicConfig are combined under this folder, which itself sits
        /// under the shell data folder.
        /// </summary>
        private const string PathProductFile = @"Licenses\Products";
        private const string SectionEditionInfo = "EditionInfo";
        private const string KeyType = "Type";
        private const string KeyVersion = "Version";
        private const string KeyEdition = "Edition";
        private const string KeySubEdition = "SubEdition";
        private const string SectionProductInfo = "ProductInfo";
        private const string KeyTitleGerman = "TitleGerman";
        private const string KeyTitleFrench = "TitleFrench";
        private const string KeyTitleItalian = "TitleItalian";
        private const string KeyTitleEnglish = "TitleEnglish";
        /// <summary>
        /// Defaults to PayMaker; GetType also falls back to PayMaker for unknown type codes.
        /// </summary>
        public ProductType Product = ProductType.PayMaker;
        public string ProductName
        {
            get
            {
                string result = null;
                // Any language not listed below falls back to the German title.
                switch (UserContext.Instance.Language)
                {
                    case UserLanguage.German:
                        result = this.ProductNameGerman;
                        break;
                    case UserLanguage.French:
                        result = this.ProductNameFrench;
                        break;
                    case UserLanguage.Italian:
                        result = this.ProductNameItalian;
                        break;
                    case UserLanguage.English:
                        result = this.ProductNameEnglish;
                        break;
                    default:
                        result = this.ProductNameGerman;
                        break;
                }
                return result;
            }
        }
        public string ProductTypeName
        {
            get
            {
                return this.Product.ToString();
            }
        }

        public string VersionNo;
        public string ProductNameGerman;
        public string ProductNameFrench;
        public string ProductNameItalian;
        public string ProductNameEnglish;
        public string Edition;
        public string SubEdition;
        /// <summary>
        /// Set only by merging, when two product files differ in product type or edition; a single
        /// file leaves it false.
        /// </summary>
        public bool DifferentEditionsInstalled;

        /// <summary>
        /// Returns null when the shell data path is empty, LicState.cci is absent, its LicConfig
        /// section is empty, or none of the listed product files exists. Otherwise the first
        /// existing file seeds the result and later files are merged into it.
        /// </summary>
        public static EditionInfo GetPayMaker32EditionInfo()
        {
            EditionInfo result = null;
            string path = PayMaker32Tools.GetShellDynamicDataPath();
            if (!string.IsNullOrEmpty(path))
            {
                string path2 = System.IO.Path.Combine(path, FileLicState);
                if (File.Exists(path2))
                {
                    Dictionary<string, string> privateProfileSection = Kernel32.GetPrivateProfileSection(path2, SectionLicConfig);
                    if (privateProfileSection != null && privateProfileSection.Count > 0)
                    {
                        // Keys are ignored; only the values matter, and empty values are skipped.
                        foreach (string text in privateProfileSection.Keys)
                        {
                            string text2 = privateProfileSection[text];
                            if (!string.IsNullOrEmpty(text2))
                            {
                                // Example: a value X.cci becomes <shell data
                                // path>\Licenses\Products\X.cci after both Combine calls.
                                text2 = System.IO.Path.Combine(PathProductFile, text2);
                                text2 = System.IO.Path.Combine(path, text2);
                                EditionInfo.GetEdition(text2, ref result);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Missing files are skipped without effect. The ref parameter carries the running result
        /// across calls, so the loop in GetPayMaker32EditionInfo must pass the same variable each
        /// time.
        /// </summary>
        private static void GetEdition(string productFile, ref EditionInfo editionInfo)
        {
            if (File.Exists(productFile))
            {
                EditionInfo edition = EditionInfo.GetEdition(productFile);
                if (editionInfo == null)
                {
                    editionInfo = edition;
                }
                else if (editionInfo.Product != edition.Product || editionInfo.Edition != edition.Edition)
                {
                    // Reached when product type or edition differ, with edition compared
                    // case-sensitively. After this branch Edition is null, so any later file with
                    // a non-null edition takes this branch again.
                    editionInfo.Product = GetMoreSignificantProduct(editionInfo.Product, edition.Product);
                    // Every language gets the same merged enum name, such as ClubMaker, in place
                    // of the per-file titles.
                    string productName = editionInfo.Product.ToString();
                    editionInfo.ProductNameGerman = productName;
                    editionInfo.ProductNameFrench = productName;
                    editionInfo.ProductNameItalian = productName;
                    editionInfo.ProductNameEnglish = productName;
                    editionInfo.Edition = null;
                    editionInfo.SubEdition = null;
                    editionInfo.DifferentEditionsInstalled = true;
                }

                // For the first file both values come from the same object and the branch is
                // skipped, so Version parsing happens only when the strings differ.
                if (editionInfo.VersionNo != edition.VersionNo)
                {
                    editionInfo.VersionNo = GetHigherVersion(editionInfo.VersionNo, edition.VersionNo);
                }
            }
        }

        /// <summary>
        /// Ranks NetBanking &lt; PayMaker &lt; ClubMaker &lt; BusinessMaker, the same order as the
        /// enum values 1 to 4, and returns the first argument unless the second ranks higher.
        /// Example: (ClubMaker, PayMaker) keeps ClubMaker; (PayMaker, BusinessMaker) gives
        /// BusinessMaker.
        /// </summary>
        private static ProductType GetMoreSignificantProduct(ProductType productType1, ProductType productType2)
        {
            ProductType result = productType1;
            if (result == ProductType.NetBanking && (productType2 == ProductType.PayMaker || productType2 == ProductType.ClubMaker || productType2 == ProductType.BusinessMaker))
            {
                result = productType2;
            }
            else if (result == ProductType.PayMaker && (productType2 == ProductType.ClubMaker || productType2 == ProductType.BusinessMaker))
            {
                result = productType2;
            }
            else if (result == ProductType.ClubMaker && productType2 == ProductType.BusinessMaker)
            {
                result = productType2;
            }
            return result;
        }

        /// <summary>
        /// Both strings must parse as System.Version, otherwise the constructor throws. Parts
        /// compare numerically, so "2.10" beats "2.9"; on equal versions the first string is
        /// returned.
        /// </summary>
        private static string GetHigherVersion(string version1, string version2)
        {
            string result = version1;
            Version version3 = new Version(version1);
            Version version4 = new Version(version2);
            if (version3.CompareTo(version4) == -1)
            {
                result = version2;
            }
            return result;
        }

        /// <summary>
        /// Reads one product file: type, version and both edition fields come from the EditionInfo
        /// section, the four titles from ProductInfo. Values are stored as the profile reader
        /// returns them.
        /// </summary>
        private static EditionInfo GetEdition(string productFile)
        {
            var editionInfo = new EditionInfo
            {
                Product = GetType(Kernel32.GetPrivateProfileString(SectionEditionInfo, KeyType, productFile)),
                VersionNo = Kernel32.GetPrivateProfileString(SectionEditionInfo, KeyVersion, productFile),
                ProductNameGerman = Kernel32.GetPrivateProfileString(SectionProductInfo, KeyTitleGerman, productFile),
                ProductNameFrench = Kernel32.GetPrivateProfileString(SectionProductInfo, KeyTitleFrench, productFile),
                ProductNameItalian = Kernel32.GetPrivateProfileString(SectionProductInfo, KeyTitleItalian, productFile),
                ProductNameEnglish = Kernel32.GetPrivateProfileString(SectionProductInfo, KeyTitleEnglish, productFile),
                Edition = Kernel32.GetPrivateProfileString(SectionEditionInfo, KeyEdition, productFile),
                SubEdition = Kernel32.GetPrivateProfileString(SectionEditionInfo, KeySubEdition, productFile),
                DifferentEditionsInstalled = false
            };
            return editionInfo;
        }

        /// <summary>
        /// Both CM and WC map to ClubMaker; any other code, including an empty or missing one,
        /// gives PayMaker.
        /// </summary>
        private static ProductType GetType(string type)
        {
            ProductType result = ProductType.PayMaker;
            if (type == "NB")
            {
                result = ProductType.NetBanking;
            }
            else if (type == "PM")
            {
                result = ProductType.PayMaker;
            }
            else if (type == "CM" || type == "WC")
            {
                result = ProductType.ClubMaker;
            }
            else if (type == "BM")
            {
                result = ProductType.BusinessMaker;
            }
            return result;
        }
        /// <summary>
        /// Declared in rank order starting at 1; GetMoreSignificantProduct spells out the same
        /// ranking explicitly.
        /// </summary>
        public enum ProductType
        {
            NetBanking = 1,
            PayMaker,
            ClubMaker,
            BusinessMaker
        }
    }
}
