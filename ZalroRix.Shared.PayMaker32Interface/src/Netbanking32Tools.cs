/*
 * Provides two checks that decide whether the user should be told about other installed products;
 * each runs only when ProductCodes.IsNetBanking() is true. One compares the merged legacy edition
 * info from EditionInfo with the previous edition name in the user context and classifies the
 * outcome as an EditionInstalled value. The other probes Windows Installer for related products
 * across a fixed list of install IDs and reports whether at least two are found. Both log a
 * warning on any exception and return their neutral value, so a failed check shows no message.
 */
namespace ZalroRix.Shared.PayMaker32Interface
{
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Log;
    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.SDK;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class Netbanking32Tools
    {
        /// <summary>
        /// Composite format template; the {0} slot receives one install ID.
        /// </summary>
        private static string PRODUCT_INSTALL_ID = "18a58759-{0}-47eb-b1d9-90b23910c7f0";

        /// <summary>
        /// Example: "1003" yields "{18a58759-1003-47eb-b1d9-90b23910c7f0}", the braced GUID form
        /// passed to MsiEnumRelatedProducts.
        /// </summary>
        private static string SELLAZANetBankingProductInstallID(string installID)
        {
            string text = string.Format(PRODUCT_INSTALL_ID, installID);
            return "{" + text + "}";
        }
        /// <summary>
        /// Each entry is substituted into PRODUCT_INSTALL_ID in list order; adding an ID adds one
        /// more upgrade code to probe.
        /// </summary>
        private static readonly List<string> SELLAZANetBankingInstallIDs = new List<string>
        {
            "1003",
            "1004",
            "1005",
            "1006",
            "1007",
            "1008",
            "1009",
            "1010",
            "1011",
            "1012",
            "1013",
            "1014",
            "1017",
            "1018",
            "1019",
            "1020",
            "1021",
            "1023",
            "1024",
            "1025",
            "1026",
            "1027",
            "1029",
            "1030",
            "1031",
            "1032",
            "1033",
            "1034",
            "1035",
            "1036",
            "1037",
            "1038",
            "1039"
        };

        /// <summary>
        /// Underlying values run 0 to 3; the aliases share values with the first four names, so
        /// comparisons treat each alias and its counterpart as equal.
        /// </summary>
        public enum EditionInstalled
        {
            SameOrNoneEdition,
            OtherEdition,
            DifferentEdition,
            FullEdition,
            // The names the migration dialog uses: several editions, another NetBanking edition, a full product.
            PayMaker32AndCLXNB = DifferentEdition, OtherSELLAZAInstalled = OtherEdition, OtherProdukte = FullEdition
        }

        /// <summary>
        /// Returns SameOrNoneEdition for non-NetBanking products, on any exception, and when the
        /// edition matches the previous edition name. Otherwise DifferentEdition wins when several
        /// editions were merged, then FullEdition for PayMaker, BusinessMaker or ClubMaker, and
        /// OtherEdition for the rest.
        /// </summary>
        public static Netbanking32Tools.EditionInstalled Netbanking32InstalldNeedToShowEditionInfo()
        {
            Netbanking32Tools.EditionInstalled result = Netbanking32Tools.EditionInstalled.SameOrNoneEdition;
            if (ProductCodes.IsNetBanking())
            {
                try
                {
                    EditionInfo payMaker32EditionInfo = EditionInfo.GetPayMaker32EditionInfo();
                    if (payMaker32EditionInfo.DifferentEditionsInstalled)
                    {
                        result = Netbanking32Tools.EditionInstalled.DifferentEdition;
                    }
                    else if (string.Compare(payMaker32EditionInfo.Edition, UserContext.Instance.PreviousEditionName, true) != 0)
                    {
                        // Reached when the merged edition differs from the previous edition name,
                        // compared ignoring case; two nulls count as equal, one null against a
                        // name counts as different.
                        if (payMaker32EditionInfo.Product == EditionInfo.ProductType.PayMaker || payMaker32EditionInfo.Product == EditionInfo.ProductType.BusinessMaker || payMaker32EditionInfo.Product == EditionInfo.ProductType.ClubMaker)
                        {
                            result = Netbanking32Tools.EditionInstalled.FullEdition;
                        }
                        else
                        {
                            result = Netbanking32Tools.EditionInstalled.OtherEdition;
                        }
                    }
                    else
                    {
                        result = Netbanking32Tools.EditionInstalled.SameOrNoneEdition;
                    }
                }
                catch (Exception exception)
                {
                    // Exceptions from reading license files, parsing versions or using the
                    // returned info are only logged, and result keeps its initial
                    // SameOrNoneEdition.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Dal, "An error has occured while reading out a previous old edition information. Message to warn user will not be displayed.", exception);
                }
            }
            return result;
        }

        /// <summary>
        /// True only when related products are found for at least two different IDs; a single hit
        /// returns false.
        /// </summary>
        public static bool OtherSELLAZANetBankingInstalled()
        {
            bool result = false;
            int num = 0;
            if (ProductCodes.IsNetBanking())
            {
                try
                {
                    using (List<string>.Enumerator enumerator = SELLAZANetBankingInstallIDs.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            string current = enumerator.Current;
                            string text = SELLAZANetBankingProductInstallID(current);
                            if (!string.IsNullOrEmpty(text))
                            {
                                // Room for one related product code, which is a braced GUID of 38
                                // characters.
                                StringBuilder stringBuilder = new StringBuilder(64);
                                // Index 0 asks for the first product related to this upgrade code;
                                // a hit is detected only by the buffer having content afterwards.
                                Msi.MsiEnumRelatedProducts(text, 0, 0, stringBuilder);
                                if (stringBuilder.Length > 0)
                                {
                                    num++;
                                }
                                // Stops at the second hit, since more hits cannot change the
                                // result.
                                if (num > 1)
                                {
                                    result = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A failure anywhere in probing yields false, so no multiple-installation
                    // message is shown.
                    result = false;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Dal, "An error has occured while checking for an other NetBanking installation. Message to inform user about multiple NetBanking installations will not be displayed.", exception);
                }
            }
            return result;
        }
    }
}
