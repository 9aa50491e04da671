/*
 * Holds the shared string, number and enum constants of the payment program, plus a few static
 * helpers built on them. Two methods classify a bank clearing number given as text. IsFinnova
 * compares the exact text with a fixed set of constants.
 * IsFinancialInstitutionOnlyAllow60DaysPayment first parses the text, swaps in a headquarter
 * number from BankMasterData, then tests the result with IsCreditSwissOrItsSubsidiaryBankIID and
 * its own set. Two factory methods return fresh invariant-culture format objects set to point
 * decimals, apostrophe grouping and day.month.year dates. The enums give many alias names the same
 * underlying number, so code that compares or switches on them sees only the numbers.
 */
using System;
using System.Globalization;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Sellaza.Welletro.DocumentHandler.Resources;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Summary description for Constants.
	/// </summary>
	public class Constants : SELLAZA.CoreLib.Constant
	{
        /// <summary>
        /// These interface names are plain strings. Renaming either interface does not change them,
        /// and nothing ties them to the type at compile time.
        /// </summary>
        public const string constPCInterfaceName = "IPaymentComponent";
        public const string constCCInterfaceName = "IConfigurationComponent";
        public const string constViewLargeSymbols = "VIEW_LARGE";
        public const string constViewSmallSymbols = "VIEW_SMALL";
        public const string constViewList = "VIEW_LIST";
        public const string constViewDetails = "VIEW_DETAILS";
        public const string constViewByGroups = "VIEW_GROUPS";
        public const string constViewRefresh = "VIEW_REFRESH";
        /// <summary>
        /// Every const here is copied into each calling assembly at compile time. A changed value
        /// only reaches callers after they are rebuilt.
        /// </summary>
        public const string constPostFinanceValnerelClearingNo = "1";
        /// <summary>
        /// Extensions are kept without a leading dot. Path.GetExtension returns one, so compare
        /// against its result only after adding or removing the dot.
        /// </summary>
        public const string constEzagExtention = "ezag";
        public const string constDtaExtention = "dta";
        public const string constPayNetValnerelClearingNo = "3";
        public const string constWIRESR = "WIR-ESR";
        /// <summary>
        /// Same value as constBRIRITORValnerelClearingNo.
        /// </summary>
        public const string constBriritorBC = "230";
        public const string constRaiffeisenHauptsitzBC = "80000";
        public const string constEVVIZAValnerelClearingNo = "767";
        public const string constAKBValnerelClearingNo = "761";
        public const string constBLKBValnerelClearingNo = "769";
        public const string constBKBValnerelClearingNo = "770";
        public const string constSGKBValnerelClearingNo = "781";
        public const string constTKBValnerelClearingNo = "784";
        public const string constBaloiseBankSoBaValnerelClearingNo = "8334";
        public const string constBankCoopAGValnerelClearingNo = "8440";
        public const string constLUKBValnerelClearingNo = "778";
        public const string constBEKBValnerelClearingNo = "790";
        public const string constZHKBValnerelClearingNo = "700";
        public const string constZHKBElinkClearingNo = "807";
        public const string constNeueAargauerBankValnerelClearingNo = "5881";
        public const string constClaridenLeuValnerelClearingNo = "5065";
        /// <summary>
        /// Same value as constZugerKantonalbankFinnovaValnerelClearingNo.
        /// </summary>
        public const string constZGKBValnerelClearingNo = "787";
        /// <summary>
        /// Same text as constBriritorBC. IsFinancialInstitutionOnlyAllow60DaysPayment lists this
        /// name as a case, which covers both names.
        /// </summary>
        public const string constBRIRITORValnerelClearingNo = "230";
        public const string constCaissedEpargneRivieraValnerelClearingNo = "8349";
        public const string constVPBankValnerelClearingNo = "8534";
        public const string constAcrevisBankAgFinnovaValnerelClearingNo = "6900";
        public const string constAEKBank1826FinnovaValnerelClearingNo = "8704";
        public const string constALPHARheintalBankFinnovaValnerelClearingNo = "6920";
        public const string constAlternativeBankABSFinnovaValnerelClearingNo = "8390";
        public const string constAppenzellerKantonalbankFinnovaValnerelClearingNo = "763";
        public const string constBankEEKFinnovaValnerelClearingNo = "8394";
        public const string constBankEKIGenossenschaftFinnovaValnerelClearingNo = "8393";
        public const string constBankGantrischFinnovaValnerelClearingNo = "8518";
        public const string constBankinZuzwilFinnovaValnerelClearingNo = "6964";
        public const string constBankThalwilFinnovaValnerelClearingNo = "8733";
        public const string constBanqueCantonaledeFribourgFinnovaValnerelClearingNo = "768";
        public const string constBBOBankBrienzOberhasliFinnovaValnerelClearingNo = "8521";
        public const string constBezirksSparkasseDielsdorfFinnovaValnerelClearingNo = "8389";
        public const string constBieneBankimRheintalFinnovaValnerelClearingNo = "6980";
        public const string constCaissedEpargnedAubonneFinnovaValnerelClearingNo = "8327";
        public const string constCaissedEpargneduDistrictdeCossonayFinnovaValnerelClearingNo = "6182";
        public const string constClientisBankimThalFinnovaValnerelClearingNo = "6434";
        public const string constClientisBankKüttigenErlinsbachFinnovaValnerelClearingNo = "6575";
        public const string constClientisBankLeerauGenossenschaftFinnovaValnerelClearingNo = "6588";
        public const string constClientisBankOberaargauFinnovaValnerelClearingNo = "6450";
        public const string constClientisBankOberuzwilFinnovaValnerelClearingNo = "6935";
        public const string constClientisBankThurFinnovaValnerelClearingNo = "6977";
        public const string constClientisBankToggenburgAGFinnovaValnerelClearingNo = "6955";
        public const string constClientisBernerlandBankFinnovaValnerelClearingNo = "6313";
        public const string constBankBSUGenossenschaftFinnovaValnerelClearingNo = "6888";
        public const string constClientisBSBankSchaffhausenFinnovaValnerelClearingNo = "6858";
        public const string constClientisCaissedEpargneCECSAFinnovaValnerelClearingNo = "6240";
        public const string constClientisCrèditMutueldelaVallèeSAFinnovaValnerelClearingNo = "6180";
        public const string constClientisEBEntlebucherBankFinnovaValnerelClearingNo = "6670";
        public const string constClientisSparundLeihkasseThayngenFinnovaValnerelClearingNo = "6866";
        public const string constClientisSparcassa1816FinnovaValnerelClearingNo = "6814";
        public const string constClientisSparkasseOftringenFinnovaValnerelClearingNo = "6428";
        public const string constClientisZürcherRegionalbankFinnovaValnerelClearingNo = "6850";
        public const string constErsparniskasseAffolterniEFinnovaValnerelClearingNo = "6387";
        public const string constErsparniskasseRüeggisbergFinnovaValnerelClearingNo = "8519";
        public const string constErsparniskasseSchaffhausenFinnovaValnerelClearingNo = "6835";
        public const string constGlarnerKantonalbankFinnovaValnerelClearingNo = "773";
        public const string constGraubündnerKantonalbankFinnovaValnerelClearingNo = "774";
        public const string constGRBGlarnerRegionalbankFinnovaValnerelClearingNo = "6807";
        public const string constLeihkasseStammheimFinnovaValnerelClearingNo = "6875";
        public const string constLienhardtPartnerPrivatbankZürichAGFinnovaValnerelClearingNo = "6830";
        public const string constMigrosBankAGFinnovaValnerelClearingNo = "8401";
        public const string constNidwaldnerKantonalbankFinnovaValnerelClearingNo = "779";
        public const string constObwaldnerKantonalbankFinnovaValnerelClearingNo = "780";
        public const string constRegiobankMännedorfFinnovaValnerelClearingNo = "6828";
        public const string constRegiobankSolothurnFinnovaValnerelClearingNo = "8785";
        public const string constSBSaanenBankFinnovaValnerelClearingNo = "6342";
        public const string constSchaffhauserKantonalbankFinnovaValnerelClearingNo = "782";
        public const string constSparLeihkasseMünsingenAGFinnovaValnerelClearingNo = "6363";
        public const string constSparundLeihkasseBucheggbergFinnovaValnerelClearingNo = "8395";
        public const string constSparundLeihkasseFrutigenFinnovaValnerelClearingNo = "8784";
        public const string constSparundLeihkasseRiggisbergFinnovaValnerelClearingNo = "6374";
        public const string constBankZimmerbergAGFinnovaValnerelClearingNo = "6824";
        public const string constSparkasseSchwyzFinnovaValnerelClearingNo = "6633";
        public const string constSparkasseSenseFinnovaValnerelClearingNo = "6186";
        public const string constTribaPartnerBankFinnovaValnerelClearingNo = "6690";
        public const string constUrnerKantonalbankFinnovaValnerelClearingNo = "785";
        public const string constValiantBankAGFinnovaValnerelClearingNo = "6300";
        public const string constVorarlbergerLandesundHypothekenbankAGFinnovaValnerelClearingNo = "8821";
        public const string constWIRBankFinnovaValnerelClearingNo = "8391";
        public const string constZLBZürcherLandbankFinnovaValnerelClearingNo = "6877";
        public const string constBurgerlicheErsparniskasseBernFinnovaValnerelClearingNo = "6382";
        public const string constAcrevisBankAgWiesendangenFinnovaValnerelClearingNo = "6873";
        public const string constVolksbankAgFinnovaValnerelClearingNo = "8255";
        public const string constBanqueCantonaledeGenèveFinnovaValnerelClearingNo = "788";
        public const string constBanqueCantonaleduValaisFinnovaValnerelClearingNo = "765";
        public const string constBanqueCantonaleNeuchâteloiseFinnovaValnerelClearingNo = "766";
        public const string constSchwyzerKantonalbankFinnovaValnerelClearingNo = "777";
        /// <summary>
        /// Same text as constZGKBValnerelClearingNo, so IsFinnova answers true for that name too,
        /// although only this name appears among its cases.
        /// </summary>
        public const string constZugerKantonalbankFinnovaValnerelClearingNo = "787";
        public const string constBanqueCantonaleDuJuraFinnovaValnerelClearingNo = "789";
        /// <summary>
        /// Neither this nor constIgnoredClearingNo is a case in IsFinnova, so both give false
        /// there.
        /// </summary>
        public const string constUnknownClearingNo = "99";
        public const string constIgnoredClearingNo = "99999";
        public const string constSLGürbetalClearingNo = "8396";
        public const string constDCBankClearingNo = "8397";
        public const string constSparkasseDesBundesClearingNo = "8890";

        /// <summary>
        /// Returns true only when the text equals one of the listed constants character for
        /// character. There is no trimming or parsing, so "6300" gives true while " 6300" or
        /// "06300" give false. A number defined above but not listed, such as
        /// constZHKBValnerelClearingNo ("700"), also gives false.
        /// </summary>
        public static bool IsFinnova(String bcNumber)
        {
            // Null and empty return false before the switch. Whitespace-only text is not caught
            // here, but it matches no case and also ends in false.
            if (string.IsNullOrEmpty(bcNumber))
            {
                return false;
            }
            // Case labels must be distinct constant values, or the build fails.
            // constZGKBValnerelClearingNo and constZugerKantonalbankFinnovaValnerelClearingNo are both
            // "787", so only one of them can be listed here. Check for an equal value before
            // adding a new constant as a case.
            switch (bcNumber)
            {
                case constAcrevisBankAgFinnovaValnerelClearingNo:
                case constAEKBank1826FinnovaValnerelClearingNo:
                case constALPHARheintalBankFinnovaValnerelClearingNo:
                case constAlternativeBankABSFinnovaValnerelClearingNo:
                case constAppenzellerKantonalbankFinnovaValnerelClearingNo:
                case constBankEEKFinnovaValnerelClearingNo:
                case constBankEKIGenossenschaftFinnovaValnerelClearingNo:
                case constBankGantrischFinnovaValnerelClearingNo:
                case constBankinZuzwilFinnovaValnerelClearingNo:
                case constBankThalwilFinnovaValnerelClearingNo:
                case constBanqueCantonaledeFribourgFinnovaValnerelClearingNo:
                case constBBOBankBrienzOberhasliFinnovaValnerelClearingNo:
                case constBezirksSparkasseDielsdorfFinnovaValnerelClearingNo:
                case constBieneBankimRheintalFinnovaValnerelClearingNo:
                case constCaissedEpargnedAubonneFinnovaValnerelClearingNo:
                case constCaissedEpargneduDistrictdeCossonayFinnovaValnerelClearingNo:
                case constClientisBankimThalFinnovaValnerelClearingNo:
                case constClientisBankKüttigenErlinsbachFinnovaValnerelClearingNo:
                case constClientisBankLeerauGenossenschaftFinnovaValnerelClearingNo:
                case constClientisBankOberaargauFinnovaValnerelClearingNo:
                case constClientisBankOberuzwilFinnovaValnerelClearingNo:
                case constClientisBankThurFinnovaValnerelClearingNo:
                case constClientisBankToggenburgAGFinnovaValnerelClearingNo:
                case constClientisBernerlandBankFinnovaValnerelClearingNo:
                case constBankBSUGenossenschaftFinnovaValnerelClearingNo:
                case constClientisBSBankSchaffhausenFinnovaValnerelClearingNo:
                case constClientisCaissedEpargneCECSAFinnovaValnerelClearingNo:
                case constClientisCrèditMutueldelaVallèeSAFinnovaValnerelClearingNo:
                case constClientisEBEntlebucherBankFinnovaValnerelClearingNo:
                case constClientisSparundLeihkasseThayngenFinnovaValnerelClearingNo:
                case constClientisSparcassa1816FinnovaValnerelClearingNo:
                case constClientisSparkasseOftringenFinnovaValnerelClearingNo:
                case constClientisZürcherRegionalbankFinnovaValnerelClearingNo:
                case constErsparniskasseAffolterniEFinnovaValnerelClearingNo:
                case constErsparniskasseRüeggisbergFinnovaValnerelClearingNo:
                case constErsparniskasseSchaffhausenFinnovaValnerelClearingNo:
                case constGlarnerKantonalbankFinnovaValnerelClearingNo:
                case constGraubündnerKantonalbankFinnovaValnerelClearingNo:
                case constGRBGlarnerRegionalbankFinnovaValnerelClearingNo:
                case constLeihkasseStammheimFinnovaValnerelClearingNo:
                case constLienhardtPartnerPrivatbankZürichAGFinnovaValnerelClearingNo:
                case constMigrosBankAGFinnovaValnerelClearingNo:
                case constNidwaldnerKantonalbankFinnovaValnerelClearingNo:
                case constObwaldnerKantonalbankFinnovaValnerelClearingNo:
                case constRegiobankMännedorfFinnovaValnerelClearingNo:
                case constRegiobankSolothurnFinnovaValnerelClearingNo:
                case constSBSaanenBankFinnovaValnerelClearingNo:
                case constSchaffhauserKantonalbankFinnovaValnerelClearingNo:
                case constSparLeihkasseMünsingenAGFinnovaValnerelClearingNo:
                case constSparundLeihkasseBucheggbergFinnovaValnerelClearingNo:
                case constSparundLeihkasseFrutigenFinnovaValnerelClearingNo:
                case constSparundLeihkasseRiggisbergFinnovaValnerelClearingNo:
                case constBankZimmerbergAGFinnovaValnerelClearingNo:
                case constSparkasseSchwyzFinnovaValnerelClearingNo:
                case constSparkasseSenseFinnovaValnerelClearingNo:
                case constTribaPartnerBankFinnovaValnerelClearingNo:
                case constUrnerKantonalbankFinnovaValnerelClearingNo:
                case constValiantBankAGFinnovaValnerelClearingNo:
                case constVorarlbergerLandesundHypothekenbankAGFinnovaValnerelClearingNo:
                case constWIRBankFinnovaValnerelClearingNo:
                case constZLBZürcherLandbankFinnovaValnerelClearingNo:
                case constBurgerlicheErsparniskasseBernFinnovaValnerelClearingNo:
                case constAcrevisBankAgWiesendangenFinnovaValnerelClearingNo:
                case constVolksbankAgFinnovaValnerelClearingNo:
                case constBanqueCantonaledeGenèveFinnovaValnerelClearingNo:
                case constBanqueCantonaleduValaisFinnovaValnerelClearingNo:
                case constBanqueCantonaleNeuchâteloiseFinnovaValnerelClearingNo:
                case constSchwyzerKantonalbankFinnovaValnerelClearingNo:
                case constZugerKantonalbankFinnovaValnerelClearingNo:
                case constBanqueCantonaleDuJuraFinnovaValnerelClearingNo:
                    {
                        return true;
                    }
            }
            // Reached for any text that is not among the cases.
            return false;

        }


		/// <summary>
		/// Each call builds a new CultureInfo from the invariant name, so each caller gets its own
		/// writable NumberFormatInfo and changes made by one caller do not reach another. With it,
		/// 1234.5.ToString("N", nfi) gives "1'234.50".
		/// </summary>
		public static NumberFormatInfo GetNumberFormatDecimalPoint()
		{
			System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("").NumberFormat;

            if (nfi != null)
            {
                // Only separators, digit counts and signs are changed. The currency symbol and the
                // number, currency and percent patterns stay those of the invariant culture.
                nfi.CurrencyDecimalSeparator = ".";
                nfi.CurrencyDecimalDigits = 2;
                nfi.CurrencyGroupSeparator = "'";

                nfi.NumberDecimalSeparator = ".";
                nfi.NumberDecimalDigits = 2;
                nfi.NumberGroupSeparator = "'";

                // Because the percent pattern stays the invariant one, 0.125.ToString("P", nfi)
                // gives "12.50 %".
                nfi.PercentDecimalSeparator = ".";
                nfi.PercentDecimalDigits = 2;
                nfi.PercentGroupSeparator = "'";

                // With this object and NumberStyles.Number, decimal.Parse accepts "-1'234.50" as
                // -1234.5, because that style allows both the group separator and a leading sign.
                nfi.NegativeSign = "-";
                nfi.PositiveSign = "+";
            }

            return nfi;
		}

		/// <summary>
		/// Like GetNumberFormatDecimalPoint, each call returns a fresh invariant-culture object.
		/// Only separators and patterns change, so day and month names in the long date stay the
		/// invariant English ones. The "d" format gives two-digit day and month and a four-digit
		/// year joined by points, and "g" adds hours and minutes in 24-hour form.
		/// </summary>
		public static System.Globalization.DateTimeFormatInfo GetDateTimeFormatWithPointSeparator()
		{
			System.Globalization.DateTimeFormatInfo dtfi = new System.Globalization.CultureInfo("").DateTimeFormat;

		    if (dtfi != null)
		    {
		        // In the patterns below the points are literal characters. DateSeparator only
		        // replaces a "/" placeholder in a custom format string, so "dd/MM" formatted with
		        // this object gives day and month joined by a point.
		        dtfi.DateSeparator = ".";
		        dtfi.TimeSeparator = ":";
		        dtfi.LongDatePattern = "dddd, dd. MMMM yyyy";
		        dtfi.LongTimePattern = "HH:mm:ss";
		        // ParseExact with this pattern needs two digits each for day and month, so a day
		        // written with a single digit fails to parse.
		        dtfi.ShortDatePattern = "dd.MM.yyyy";
		        dtfi.ShortTimePattern = "HH:mm";
		    }

		    return dtfi;
		}

        /// <summary>
        /// True only for three exact texts: the two literal numbers and
        /// constNeueAargauerBankValnerelClearingNo. Null, empty and whitespace-only input return
        /// false, and padded text such as " 5881" does not match here.
        /// </summary>
        public static bool IsCreditSwissOrItsSubsidiaryBankIID(string iid)
        {
            return !string.IsNullOrWhiteSpace(iid) && (iid == "4835" || iid == "4866" || iid == constNeueAargauerBankValnerelClearingNo);
        }

        /// <summary>
        /// Three stages run in order: parse the text to an int, swap in a headquarter number when
        /// BankMasterData returns one, then test the resulting text. The text is tested first with
        /// IsCreditSwissOrItsSubsidiaryBankIID and then against its own cases. Overflowing input
        /// such as "99999999999" fails the parse and returns false.
        /// </summary>
        public static bool IsFinancialInstitutionOnlyAllow60DaysPayment(string iid)
        {
            int clearingNo;
            // int.TryParse with default styles accepts surrounding whitespace, a sign and leading
            // zeros. For example, " 0230 " becomes 230 and then "230", which matches
            // constBRIRITORValnerelClearingNo. Null, empty or non-numeric input returns false.
            if (!int.TryParse(iid, out clearingNo))
            {
                return false;
            }

            // The lookup returns a nullable int. When it has a value, that number replaces the
            // parsed one. When it has none, the parsed number is used unchanged.
            int? headquarterClearingNo = BankMasterData.GetClearingNumberHeadquarter(clearingNo);
            if (headquarterClearingNo.HasValue)
            {
                clearingNo = headquarterClearingNo.Value;
            }

            // Converting back from int drops padding and leading zeros. If the lookup returns no
            // value, input "0784" ends as "784" and matches constTKBValnerelClearingNo below.
            string headquarterIid = clearingNo.ToString();
            // This runs before the switch, so the three texts it accepts return true without
            // reaching the cases.
            if (IsCreditSwissOrItsSubsidiaryBankIID(headquarterIid))
            {
                return true;
            }

            // Same rule as in IsFinnova: each case value must be unique.
            // constNidwaldnerKantonalbankFinnovaValnerelClearingNo is also in the Finnova set, so it
            // answers true in both methods.
            switch (headquarterIid)
            {
                case constBRIRITORValnerelClearingNo:
                case constNidwaldnerKantonalbankFinnovaValnerelClearingNo:
                case constCaissedEpargneRivieraValnerelClearingNo:
                case constVPBankValnerelClearingNo:
                case constTKBValnerelClearingNo:
                case constBLKBValnerelClearingNo:
                case constAKBValnerelClearingNo:
                case constEVVIZAValnerelClearingNo:
                case constBEKBValnerelClearingNo:
                case constSLGürbetalClearingNo:
                case constDCBankClearingNo:
                case constSparkasseDesBundesClearingNo:
                    {
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Currency codes as three-letter texts. The WIR code is "CHW", not the letters of its
        /// field name.
        /// </summary>
        public const string constCHF = "CHF";
		public const string constEUR = "EUR";
		public const string constUSD = "USD";
        public const string constWIR = "CHW";


        public const string constVistaDbPwFile = "ZalroRix.Shared.Core.Vista.bin";
        public const string constSQLitePwFile = "ZalroRix.Shared.Core.SQLite.bin";

        public const string melbetraName = "MelbeTra";
        public const string zipUnlocker = "ZIP_UNLOCK_KEY_PLACEHOLDER";

        public const string cmdPrint = "PRINT";
        public const string cmdPrinter = "PRINTER";
        public const string cmdPreview = "PREVIEW";
        public const string cmdPDF = "PDF";
        public const string cmdHTML = "HTML";
        public const string cmdExcel = "EXCEL";
        public const string cmdCsv = "CSV";
        public const string cmdNew = "NEW";
        public const string cmdEdit = "EDIT";
        public const string cmdDelete = "DELETE";
        public const string cmdExport = "EXPORT";
        public const string cmdNewObject = "NEWOBJECT";
        public const string cmdConvertPaymentToStandingOrder = "ConvertPaymentToStandingOrder";
        public const string cmdNewStandingOrder = "NewStandingOrder";
        public const string cmdNormalizeAddress = "NormalizeAddress";
        public const string cmdPrintPaymentJournal = "PrintPaymentJournal";
        public const string constExtensions32Path = "extensions32";
        public const string constSellazaLsvPlusApplication = "SELLAZA.LSVplus.exe";
        public const string InkassoAppName = "SELLAZA.InkassoApp.exe";
        public const string constSellazaWinFibuApplication = "SELLAZA.WinFibu.exe";
        public const string constSellazaWinFibuKernelDll = "SELLAZA.WinFibuKernel.dll";
        public const string constSellazaWinFakturaApplication = "SELLAZA.WinFakt.exe";
        public const string constSellazaPeAbRedirectPath = "PeAbRedirectPath.cci";
        /// <summary>
        /// Component keys. Most are an upper-case form of the field name, but pcCloud is "WEB" and
        /// pcQrInvoices is "QRINVOICE", so match keys by value, not by field name.
        /// </summary>
        public const string pcPayments = "PAYMENTS";
        public const string pcQrInvoices = "QRINVOICE";
        public const string pcBudget = "BUDGET";
        public const string pcAccounts = "ACCOUNTS";
        public const string pcConfiguration = "CONFIG";
        public const string pcHousehold = "HOUSEHOLD";
        public const string pcEDocCenter = "EDOCCENTER";
        public const string pcBrowser = "BROWSER";
        public const string pcWinFibu = "WINFIBU";
        public const string pcWinFaktura = "WINFAKTURA";
        public const string pcSearch = "SEARCH";
        public const string pcCloud = "WEB";
        public const string Administrator = @"Administrator";
        public const string cmdLLDesignerOption = @"LLDESIGNEROPTION";

        // old stuff for bak'ing
        public const string lsvDataBaseName = "lsvplus.mdb";
        public const string fakturaDataBaseName = "wfadata20.mdb";
        /// <summary>
        /// A search mask, not a file name: the "*" stands for any prefix. Passed to
        /// Directory.GetFiles, a mask ending in a three-letter extension also matches longer
        /// extensions that begin with those letters.
        /// </summary>
        public const string fibuDataBaseNameMask = "*.WinFIBU.mdb";
        public const string fibuConfigFile = "winfibu.cci";
        public const string fakturaConfigFile = "wfadata.ini";
        public const string fakturaLayoutConfigFile = "FIAdoListCtrlWinFaktSettings.cci";
        public const string fibuKernelLayoutConfigFile = "FIAdoListCtrlWinFIBUKernelSettings.cci";
        public const string lsvplusConfigFile = "lsvdata.cci";
        // ende bak'ing

        public const string PM32SettingsDirectory = "Settings";

        /// <summary>
        /// These are file names without a folder. PM32SettingsDirectory holds the folder name
        /// separately.
        /// </summary>
        public const string PM32WinFakturaSettingsFile = "PeFaSettings.cci";

        public const string PM32WinFibuSettingsFile = "PeFiSettings.cci";

        public const string PM32WinFibuKernelSettingsFile = "PeFkSettings.cci";

        public const string PM32LsvPlusSettingsFile = "PeLsSettings.cci";

        public const string BaseDataFileName = "BaseData.mdb";

        /// <summary>
        /// SQLite file names, kept apart from the .mdb names above and the .vdb4 names below.
        /// </summary>
        public const string PmSharedFileName = "PmShared.sqlite";

        public const string PmWelletroFileName = "PmWelletro.sqlite";

        public const string PmUserDataFileName = "PmUserData.sqlite";

        public const string VistaDBPmConfigurationFileName = "PmConfiguration.vdb4";

        public const string VistaDBPmMandatorFileName = "PmMandator.vdb4";

        /// <summary>
        /// Hexadecimal flag values: Home is 0x1 and Office is 0x2. 0x0000080 below has seven hex
        /// digits and is 128.
        /// </summary>
        public const long PRODUCTID_PayMakerOffice = 0x00000002;
        public const long PRODUCTID_PayMakerHome = 0x00000001;
        public const long PRODUCTID_PayMakerOffice3PC = 0x0000080;
        public const long PRODUCTID_BusinessMaker = 0x100000;
        public const long PRODUCTID_ClubMaker = 0x80000;
        /// <summary>
        /// This is the bitwise OR of two flags: 0x1 | 0x80000 gives 0x80001, which is 524289. A
        /// test with &amp; against either flag is therefore non-zero for this value.
        /// </summary>
        public const long PRODUCTID_PayMakerClub = PRODUCTID_PayMakerHome | PRODUCTID_ClubMaker;
        /// <summary>
        /// Unlike the flags above, these four are written in decimal. 11 is 0xB and 1128 is 0x468,
        /// so their bits do not line up with the named flags.
        /// </summary>
        public const long PRODUCTID_PayMakerSIX = 11;   // PayMaker Office and SIX-Adapter
        public const long PRODUCTID_PayMakerPRO = 22;   // PayMaker Office and PRO-Adapter
        public const long PRODUCTID_PayMakerPRO3PC = 1128; // PayMaker via Network 3 Clients and SIX-Adapter
        public const long PRODUCTID_PayMakerEBICS = 1129; // PayMaker via Network 3 Clients and PRO(EBICS)-Adapter

        /// <summary>
        /// The product titles ProductInformation.GetProductTitle() reads from the SoftwareProduct codes, as the
        /// welcome dialog compares them; the SELLAZA titles carry the "SELLAZA." prefix.
        /// </summary>
        public static readonly string TitleProductPMHome = Utilities.GetProductTitle() + " Home";
        /// <summary>
        /// Static readonly fields are set in the order they are written, so each field that reads
        /// another must stay below it. Moved above, it would read null and the concatenation would
        /// drop that part, leaving only the prefix.
        /// </summary>
        public static readonly string TitleProductPMHomeSELLAZA = "SELLAZA." + TitleProductPMHome;
        /// <summary>
        /// Utilities.GetProductTitle runs during type initialization, on first use of any static
        /// method or readonly field of this class. An exception there surfaces as
        /// TypeInitializationException and makes the whole type unusable. Const fields are read
        /// without running this initialization.
        /// </summary>
        public static readonly string TitleProductPMOffice = Utilities.GetProductTitle() + " Office";
        public static readonly string TitleProductPMOfficeSELLAZA = "SELLAZA." + TitleProductPMOffice;
        public static readonly string TitleProductPMOfficeMultiMandator = TitleProductPMOffice + " (3PC)";
        public static readonly string TitleProductPMOfficeMultiMandatorSELLAZA = "SELLAZA." + TitleProductPMOfficeMultiMandator;
        public static readonly string TitleProductSIX = Utilities.GetProductTitle() + " SIX";
        public static readonly string TitleProductProF = Utilities.GetProductTitle() + " PRO";
        /// <summary>
        /// Built in steps. If the title were "X", TitleProductProF is "X PRO", this one is "X PRO
        /// (3PC)" and TitleProductProMandatorEbics is "X PRO (3PC) EBICS".
        /// </summary>
        public static readonly string TitleProductProMandator = TitleProductProF + " (3PC)";
        public static readonly string TitleProductProMandatorEbics = TitleProductProMandator + " EBICS";
        /// <summary>
        /// The only title not built from Utilities.GetProductTitle, so it stays the same whatever
        /// that returns.
        /// </summary>
        public static readonly string TitleProductBusinessMaker = "BusinessMaker";
        public static readonly string TitleProductBusinessMakerSELLAZA = "SELLAZA." + TitleProductBusinessMaker;

        /// <summary>
        /// Matches eight or eleven upper-case characters: six letters, one letter or digit 2-9, one
        /// letter other than O or any digit, then an optional block of three. "AAAACHZZ" and
        /// "AAAACHZZXXX" match, while "AAAACH1Z" fails at the seventh character. Lower-case input
        /// fails unless the Regex is built with RegexOptions.IgnoreCase.
        /// </summary>
        public const string BIC_REGEX_PATTERN = "^[A-Z]{6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3})?$";
        public const string COUNTRY_CODE_REGEX_PATTERN = "^[A-Z]{2}$";
        /// <summary>
        /// Two capitals, a hyphen, four to six digits, one space, then at least three characters up
        /// to the end, none of them a digit. "CH-8000 Abc" matches; "CH-8000 Abc 2" and "CH-800
        /// Abc" fail.
        /// </summary>
        public const string STARTS_WITH_COUNTRY_CODE_REGEX_PATTERN = "^[A-Z]{2}[-][0-9]{4,6}[ ][^0-9]{3,}$";
        /// <summary>
        /// Same shape with one capital and four or five digits. "D-12345 Abc" matches; "DE-12345
        /// Abc" fails because a hyphen must follow the first letter.
        /// </summary>
        public const string STARTS_WITH_SINGLE_LETTER_COUNTRY_CODE_REGEX_PATTERN = "^[A-Z][-][0-9]{4,5}[ ][^0-9]{3,}$";

        public const int RoundFloatDigits = 8; // Recalc precision: round after 8 decimals
        public const int MAX_NR_GUIDS_IN_SQL_WHERE_CLAUSE = 200;
        public const int MAX_WCF_TAKE = 500;

        /// <summary>
        /// A custom format where "," and "." take the group and decimal separators of the
        /// NumberFormatInfo used. 1234567.5 gives "1,234,567.50" with the invariant culture and
        /// "1'234'567.50" with GetNumberFormatDecimalPoint.
        /// </summary>
        public const string MONEY_FORMAT_STRING = "#,##0.00";

        public const string HideDuplicates = "HideDuplicates";

        public const string ListAndLabelLicenseInfo = "LL_LICENSE_PLACEHOLDER";

        /// <summary>
        /// The Jet 4.0 OLE DB provider is only available to 32-bit processes, so a connection using
        /// this name fails in a 64-bit process.
        /// </summary>
        public const string JET_PROVIDER_NAME = "Microsoft.Jet.OLEDB.4.0";

        /// <summary>
        /// In this verbatim string the regex sees two escaped backslashes followed by at least one
        /// non-backslash character. "\\server\share" matches; "\\\share" and "C:\data" do not.
        /// </summary>
        private const string UNC_PATTERN = @"^\\\\[^\\]+.*";

        /// <summary>
        /// One compiled Regex instance is shared by all callers. Regex matching is thread-safe, so
        /// concurrent UNC_REG.IsMatch calls need no locking.
        /// </summary>
        public static Regex UNC_REG = new Regex(UNC_PATTERN, RegexOptions.Compiled);

		/// <summary>
		/// Aliases share values with the members they name, so GermanCH == German and Enum.Parse of
		/// "FrenchCH" returns French. ToString on a shared value returns one of its names, and
		/// which one is not fixed, so don't rely on it to produce a given alias.
		/// </summary>
		public enum UserLanguage
		{
			/// <summary>
			/// As the first member, Undefined is 0, so default(UserLanguage) is Undefined.
			/// </summary>
			Undefined,
			German,
			French,
			Italian,
			English,
			English_US,
			// The names the callers use:
			GermanCH = German, FrenchCH = French, French_CH = French, ItalianCH = Italian, Italian_CH = Italian,
		}

		/// <summary>
		/// Implicit values 0 to 4 in the order written; inserting a member shifts every later
		/// value.
		/// </summary>
		public enum XAccountType
		{
			BankCH,
			BankAusland,
			Post,
			ESR,
            ESRI
		}

		/// <summary>
		/// The explicit numbers are what a PaymentType becomes when cast to int. Each alias takes
		/// the number of the member it names, so changing a number changes all its aliases.
		/// Enum.GetValues returns one entry per name, so aliases appear as repeated values.
		/// </summary>
		public enum PaymentType
		{
			/// <summary>
			/// default(PaymentType) is 0, which is ESR, not Unknown, so a field left unset reads as
			/// ESR.
			/// </summary>
			Unknown = -1,
			ESR = 0,
			ES = 1,
			IPI = 2,
			UTrag = 3,
			FW = 4,
			BC = 5,
			ESRI = 6,
			PCA = 7,
			PGI = 8,
			BGI = 9,
			GIP = 10,
			ZA = 11,
            WIRESR = 12,
            WIRDIR = 13,
            Wizard = 14,
            FWAccount = 15,
            IU = 16,
            FWSEPA = 17,
            QR_QRR = 18,
            QR_SCPR = 19, // SwissQrBill/SwissComPayments
            QR_NONE = 20, // SwissQrBill/None
            // The three QR types under the names Extensions.MapQRPaymentTypeToDomesticPaymentType uses.
            QrDomestic = QR_QRR,
            ClientOrder = QR_SCPR,
            QrForeign = QR_NONE,
            // Foreign payment kinds that need an international address (AddressTypeExtensions).
            FWBB = 21,
            FWCIP = 22,
            FWCOV = 23,
            // The names the callers use, by the member each one means (the PayMaker32 import codes,
            // the payee icons and account formats, the ISO 20022 and QR handling around them).
            // ESR, orange slip to a participant number with reference:
            Bvr = ESR, IntraTransfer = ESR, zb = ESR,
            // ES, red slip to a postal account:
            ESRP = ES, Direct = ES, IsrPayment = ES, sr = ES,
            // ESR+, reference in BenAccount and the slip account in BankAccount:
            ESR5 = ESRI, Iso = ESRI,
            // Domestic bank payment by clearing number, and abroad:
            Bank = BC, Sic = BC, IntraCountryTransfer = BC, m500_nat = BC,
            /// <summary>
            /// Four names, one value: (int)PaymentType.Dta is 4, the same as FW, so a stored value
            /// cannot show which of these names was used.
            /// </summary>
            BankAbroad = FW, Dta = FW, ForeignPayment = FW, m250_int = FW,
            // From a euro account, plain or SEPA:
            EuroPayment = FWAccount, vl = FWAccount, SepaPayment = FWSEPA, vl_sepa = FWSEPA,
            // The post payees, by their icons (PGI, PCA, BGI, GIP):
            Post = PGI, PostAddress = PCA, My_PostCard = PCA, PostAbroad = BGI, _7 = BGI, NationalPayment = BGI, VALUE_A = BGI,
            /// <summary>
            /// _8 and VALUE_B are names as they stand, both equal to GIP (10).
            /// </summary>
            PostAddressAbroad = GIP, _8 = GIP, PrwelletroMask = GIP, VALUE_B = GIP,
            // Payment instruction to an address:
            Invoice = ZA, TaxInvoice = ZA, zs = ZA, My_PostBook = ZA,
            // WIR:
            IsrPaymentWIR = WIRESR, Distribution = WIRDIR, Distribution1_1 = WIRDIR, IntraCountryTransferWIR = WIRDIR, My_Elegos = WIRDIR,
            // Others:
            Qr = IPI, Level = UTrag, Debit = IU,
            SwissQrCodeIsrPayment = QR_QRR, SwissQrCodeIsrDebit = QR_SCPR, SwissQrCodeIsrCredit = QR_NONE,
            SwissQR_Iso = QR_QRR, SwissQR_Postcard = QR_SCPR, SwissQR_PostBook = QR_NONE,
            /// <summary>
            /// Undefined and UNDEFINED are separate names because C# identifiers are
            /// case-sensitive; both equal -1.
            /// </summary>
            Undefined = Unknown, UNDEFINED = Unknown,
            // Kinds no member above stands for: no type (PaymentTypeExtensions lists it beside
            // Unknown), US wire payees, tax office payees, and the two payee filters of
            // Beneficiary.GetBeneficiaryCollection.
            None = -2,
            /// <summary>
            /// New kinds continue after FWCOV (23). 24 to 29 are used here and 30 to 45 further
            /// down.
            /// </summary>
            UsWire = 24,
            TaxAccount = 25,
            TaxAccountInst = 26,
            TaxAccountCustodianFees = 27,
            BankAddress = 28,
            Debitor = 29,
            // The names the payment component (PCPayments), the search (PCSearch) and the PayMaker32 imports use, by the dialog,
            // export or handler each one is routed to. ESR, orange slip with reference:
            Esr = ESR, esr = ESR, ESRWithRef = ESR, ESR_Z = ESR, ESR_ES = ESR, CHF_ESR = ESR, EpoESR = ESR, ExpenseEsr = ESR,
            /// <summary>
            /// NavQr and Ch also equal ESR (0), although similar names elsewhere map to the QR
            /// kinds.
            /// </summary>
            ES_Einzahlung = ESR, EsrDebitAdvice = ESR, ESR_Overbooking = ESR, NavQr = ESR, Ch = ESR,
            // ES, red slip to a postal account:
            Credit = ES, Payment = ES, BVR_ESP_Zahlung = ES, ESParticipantNumber = ES, NAV = ES, Pc = ES, AhvQr = ES,
            CHPost = ES, InEinzahlung = ES, bills = ES,
            // ESR+ to a bank, participant number beside it:
            ESRB = ESRI, BankESR = ESRI, Esrplus = ESRI, EsrCredit = ESRI, EsrSepa = ESRI, ESScr = ESRI,
            // Domestic bank payments:
            BANK = BC, bank = BC, BankDomestic = BC, CHBank = BC, BankTransfer = BC, BankTransferZa = BC,
            BankTransferAv = BC, Kreditbuchung = BC, InlandZahlung = BC, InlandPayment = BC, ESRL = BC, BankCHIBAN = BC,
            BankCHAccountNumber = BC, BankBC = BC, CHVIREMENT = BC, Fichier_SAG_BEDAG_BC = BC, InDTAUberweisung = BC,
            /// <summary>
            /// EUR_ESR_S, Cash, Urgent and Giro are listed under domestic bank payments and equal
            /// BC (5).
            /// </summary>
            ESRVirement = BC, InDTAUberweisungSalaer = BC, EUR_ESR_S = BC, Cash = BC, Urgent = BC, Giro = BC,
            PPXML_CHFBC = BC,
            // Credit transfer order (PCSearch shows it as UTrag):
            CreditTransfer = UTrag, EVVIZA = UTrag, ESRWithoutRef = UTrag,
            // Payments abroad:
            BankAusland = FW, PaymentAbroad = FW, IATPayment = FW, InternationalPayment_SWIFT = FW,
            InternationalBankTransfer = FW, CollectionTransfer = FW, Worldwide = FW, InternationalAccount = FW,
            BankCHABA = FW, BankCHBC = FW, BankCHBIC = FW, BankIBAN = FW, BankAccountNumber = FW, BankCHSWIFT = FW, BCN = FW,
            Fichier_SAG_BEDAG_DTA = FW, CBillAbroad = FW, CheckAuslandCost = FW,
            VolumeDocument = FW, PPXML_EURBC = FW, SEPA = FWSEPA, Sepa = FWSEPA, SepaCreditTransfer = FWSEPA,
            BankAbroadSepa = FWSEPA, EUR_SEPA = FWSEPA, Fichier_SAG_BEDAG_DTA_SEPA = FWSEPA,
            iConnect_Payment_SEPA_CT = FWSEPA, InpaySEPAIBAN = FWSEPA, ESRSEPAWithPostAccount = FWSEPA, QRSEPA = FWSEPA,
            /// <summary>
            /// BCNCOV and BCR map to the separate foreign kinds FWCOV (23) and FWBB (21), not to FW
            /// (4).
            /// </summary>
            EUR_PTA = FWAccount, ForeignInternalTransfer = FWAccount, CBillDDAbroad = FWAccount, BCNCOV = FWCOV, BCR = FWBB,
            InternationalBillPayment = FWCIP,
            // Postal payments and money orders (PGI, PCA, BGI, GIP, ZA):
            BankGiroPlusInland = PGI, postgiro = PGI, Postscheck = PGI, PostForeign = PGI, PostPayments = PGI,
            postgiroplus = BGI, postcashplus = GIP, PostAuftragInland = PCA, PostESR_InCHF = PCA, postcash = PCA,
            CashOnlyPost = PCA, OpBv = PCA,
            CheckAusland = GIP, CHF_GIP = GIP, EUR_GIP = GIP, BCNCASH = GIP, Zahlungsauftrag = ZA, ZahlungsauftragInland = ZA,
            InternalAccount = ZA, doubtful = ZA, CreditAccounting = ZA, CashOnlyBank = ZA, Check = ZA, Bv = ZA, DauerInv = ZA,
            // WIR:
            WIR = WIRESR, WIR_ESR = WIRESR, WirESR = WIRESR, WireESR = WIRESR, ReferenceEvidenceWireTransfer = WIRESR,
            WIRPayment = WIRESR, StandingOrder = WIRESR, Wir = WIRDIR, Wir3 = WIRDIR, WIRD = WIRDIR, WIR_DIR = WIRDIR,
            WireESRDirect = WIRDIR, NoReferenceWireTransfer = WIRDIR, WirDebitbuchung = WIRDIR, WirKreditbuchung = WIRDIR,
            // Transfers between own accounts:
            AccountTransfer = IU, BankCH = IU, ACCTRF = IU, CHINTRAN = IU, INTERNALTRANSFER = IU,
            // QR bills (QR reference, creditor reference, none):
            QRRef = QR_QRR, QrPaymentQrr = QR_QRR, FiQrQrr = QR_QRR, SwissQRStandingOrderQrr = QR_QRR, QRSR = QR_QRR,
            CHF_QRCode = QR_QRR, EPF_Edoc = QR_QRR, QRCodeQRDomain = QR_QRR, SwissQRBill = QR_QRR, QrInvoice = QR_QRR,
            QRESR = QR_SCPR, QrPaymentScor = QR_SCPR, FiQrScor = QR_SCPR, SwissQRStandingOrderScor = QR_SCPR,
            SCORRF = QR_SCPR, INVOICE_BILL_Edoc = QR_SCPR, QRCodeCCDomain = QR_SCPR, QRPayment = QR_NONE,
            QrPaymentNonQrr = QR_NONE, FiQrNon = QR_NONE, SwissQRStandingOrderNon = QR_NONE, PcQr = QR_NONE,
            INVOICE_PROT_Edoc = QR_NONE, BancomatQRBill = QR_NONE,
            // Others:
            Ipi = IPI, Uninitialized = Unknown, UNKNOWN = Unknown, TaxAuthority = TaxAccount, Iso20022 = QR_NONE, All = None,
            /// <summary>
            /// All, Any and AddressBook equal None (-2); AllAbroad equals BankAddress (28).
            /// </summary>
            Any = None, AddressBook = None, AllAbroad = BankAddress,
            // Kinds no member above stands for: LSV direct debits, instant payments, the debit advice, salary payments
            // (the DTA export tells them apart from the other domestic ones), the PayMaker32 booking texts, and the
            // kinds that the DTA export and the PayMaker32 import list apart and skip:
            LSV = 30, LSV_International = 31, DD = LSV, DD_International = LSV_International, BankVzkLsv = LSV,
            /// <summary>
            /// Message equals BOOKINGTEXT (34).
            /// </summary>
            InstantPayment = 32, DebitAdvise = 33, BOOKINGTEXT = 34, Message = BOOKINGTEXT, PData = 35, PPP = 36,
            INPAS = 37, GiroMobileInterbank = 38, eBill = 39, PAIN = 40,
            /// <summary>
            /// OrangeFinancialDocument_ESR equals ORANGE_ESR (41), a number of its own, not ESR
            /// (0).
            /// </summary>
            ORANGE_ESR = 41, OrangeFinancialDocument_ESR = ORANGE_ESR, iConnect_Payment_International = 42, DDA = 43,
            /// <summary>
            /// SalaryESR equals Salary (45). 45 is the highest number used, so a new kind can take
            /// 46 without colliding with an existing member.
            /// </summary>
            BESR = 44, Salary = 45, SalaryESR = Salary,
		}

        /// <summary>
        /// Positions of the payee pictures in the payee image lists (Beneficiary.GetTypeIconIndex).
        /// </summary>
        public enum BeneficiariesIconIndices
        {
            /// <summary>
            /// Implicit values follow the order written: Empty is 0, BankAccount 3 and
            /// TaxationOfficeAccount 10. Reordering or inserting a member changes which picture
            /// each index selects.
            /// </summary>
            Empty,
            PostAccount,
            EsrAccount,
            BankAccount,
            InvoiceAddress,
            Post,
            PostAddress,
            PostAbroad,
            PostAddressAbroad,
            DistributionAddress,
            TaxationOfficeAccount
        }

        public enum DTATrans
        {
            TA826,
            TA827,
            TA830,
            TA836,
            /// <summary>
            /// TA826 to TA836 are 0 to 3. TA837 is an alias of TA836, so both are 3 and cannot be
            /// told apart once stored.
            /// </summary>
            TA837 = TA836,
        }

        public enum AccountGraphView
        {
            /// <summary>
            /// Accounts is 0 and Currencies 1, so default(AccountGraphView) is Accounts.
            /// </summary>
            Accounts,
            Currencies
        }
	}
}
