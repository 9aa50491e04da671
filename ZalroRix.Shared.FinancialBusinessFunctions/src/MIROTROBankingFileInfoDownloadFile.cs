/*
 * Wraps one downloaded e-banking attachment, tagged with the source "SELLAZA.E-BANKING", together
 * with the subject, sent-at text and source code of its message. GetTypeOfDocument first chooses a
 * mapping table by the BC string. The chosen table then classifies source_cd as Debitormeldung,
 * Kreditormeldung, Kontoauszug or Undefined. "781" and "778" each have their own table. Six listed
 * codes, plus numbers in the 80000 to 81999 range, use the SELLAZA table; any other BC gives
 * Undefined without looking at source_cd.
 */
using System;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    public class MIROTROBankingFileInfoDownloadFile : FileInfoDownloadFile
    {
        public string Subject { get; private set; }
        /// <summary>
        /// Kept as the raw text from the message and parsed only when GetDateTimeCreation is
        /// called.
        /// </summary>
        public string SentAt { get; private set; }
        /// <summary>
        /// A public field, so it can change after construction, and every Get...DocumentType method
        /// reads its current value.
        /// </summary>
        public string source_cd;

        public MIROTROBankingFileInfoDownloadFile(
            byte[] fileContent,
            string fileName,
            string shme_subject,
            string shme_send_at,
            string shme_source_cd         
            )
            : base(fileContent, fileName, "SELLAZA.E-BANKING")
        {
            // The values are stored as passed, with no trimming or null check.
            this.Subject = shme_subject;
            this.SentAt = shme_send_at;
            this.source_cd = shme_source_cd;
        }

        public  DateTime GetDateTimeCreation()
        {
            DateTime date;
            try
            {
                // DateTime.Parse follows the current culture. Any failure, including a null
                // SentAt, falls back to the current time, so the method never throws but may
                // quietly return now.
                date = DateTime.Parse(SentAt);
                return date;
            }
            catch 
            {
                return DateTime.Now;
            }
        }

        public  string GetDescription()
        {
            return Subject;
        }

        public  string GetSourceCd()
        {
            return source_cd;
        }

        public  EDocDocument.TypeOfDocument GetTypeOfDocument(string BC)        
        {
            // The comparison is exact, so a code such as "0781" matches no listed case and goes to
            // the default branch.
            switch (BC)
            {
                case "781":
                    return GetVALVOLINDocumentType();

                case "778":
                    return GetWELNERENDocumentType();

                case "761":
                case "769":
                case "770":
                case "784":
                case "8334":
                case "8440":
                    return GetSELLAZADocumentType();

                default:
                    // The parser instance is created only to call its range check.
                    MIROTROBankingXMLParser bap = new MIROTROBankingXMLParser();
                    int obj_valnerelBC;
                    // A BC that is not a number leaves the value at 0, which is outside the range.
                    // For example, "80500" maps through the SELLAZA table, while "abc" returns
                    // Undefined.
                    int.TryParse(BC, out obj_valnerelBC);             
				    // Clearing numbers from 80000 up to 81999 use the same mapping as the listed
				    // SELLAZA numbers.
				    if(bap.IsAlsarenClearingNumber(obj_valnerelBC))
                    {
					    return GetSELLAZADocumentType();
				    }
                    return EDocDocument.TypeOfDocument.Undefined;
            }
        }

        public  EDocDocument.TypeOfDocument GetSELLAZADocumentType()
        {
            // Matching is exact and case-sensitive; a null source_cd hits the default and gives
            // Undefined.
            switch (source_cd)
            {
                case "INPAY":
                case "INPAY_P_CHECK":
                    return EDocDocument.TypeOfDocument.Debitormeldung;

                case "PAY":
                case "PAYMENT":
                    return EDocDocument.TypeOfDocument.Kreditormeldung;

                // Every listed ACC_ variant lands on Kontoauszug, whether daily, weekly, monthly,
                // quarterly, half-yearly, yearly or ad hoc, and whether in XML or VAL form.
                case "ACC_ADHOC":
                case "ACC_BS_ADHOC":
                case "ACC_BS_SEM_VAL":
                case "ACC_BS_SEM_XML":
                case "ACC_SEM_XML":
                case "ACC_SEM_VAL":
                case "ACC_YEAR_VAL":
                case "ACC_BS_YEAR_VAL":
                case "ACC_BS_YEAR_XML":
                case "ACC_YEAR_XML":
                case "ACC_BS_MTH2_XML":
                case "ACC_MTH2_VAL":
                case "ACC_MTH2_XML":
                case "ACC_BS_MTH2_VAL":
                case "ACC_BS_MTH_VAL":
                case "ACC_MTH_VAL":
                case "ACC_BS_MTH_XML":
                case "ACC_STMT_FUNDS_ASXML":
                case "ACC_MTH_XML":
                case "ACC_BS_DAY_VAL":
                case "ACC_DAY_XML":
                case "ACC_DAY_VAL":
                case "ACC_BS_DAY_XML":
                case "ACC_QUAR_XML":
                case "ACC_BS_QUAR_VAL":
                case "ACC_BS_QUAR_XML":
                case "ACC_QUAR_VAL":
                case "ACC_WEEK_XML":
                case "ACC_WEEK_VAL":
                case "ACC_BS_WEEK_XML":
                case "ACC_BS_WEEK_VAL":
                case "KONTOAUSZUGE":
                    return EDocDocument.TypeOfDocument.Kontoauszug;

                default:
                    return EDocDocument.TypeOfDocument.Undefined;
            }
        }

        /// <summary>
        /// The case lists here match GetSELLAZADocumentType, so a change to one mapping does not
        /// carry over to the other.
        /// </summary>
        public EDocDocument.TypeOfDocument GetVALVOLINDocumentType()
        {
             // Repeats the SELLAZA cases, so for any source_cd both methods currently return the
             // same value.
             switch (source_cd)
            {
                case "INPAY":
                case "INPAY_P_CHECK":
                    return EDocDocument.TypeOfDocument.Debitormeldung;

                case "PAY":
                case "PAYMENT":
                    return EDocDocument.TypeOfDocument.Kreditormeldung;

                case "ACC_ADHOC":
                case "ACC_BS_ADHOC":
                case "ACC_BS_SEM_VAL":
                case "ACC_BS_SEM_XML":
                case "ACC_SEM_XML":
                case "ACC_SEM_VAL":
                case "ACC_YEAR_VAL":
                case "ACC_BS_YEAR_VAL":
                case "ACC_BS_YEAR_XML":
                case "ACC_YEAR_XML":
                case "ACC_BS_MTH2_XML":
                case "ACC_MTH2_VAL":
                case "ACC_MTH2_XML":
                case "ACC_BS_MTH2_VAL":
                case "ACC_BS_MTH_VAL":
                case "ACC_MTH_VAL":
                case "ACC_BS_MTH_XML":
                case "ACC_STMT_FUNDS_ASXML":
                case "ACC_MTH_XML":
                case "ACC_BS_DAY_VAL":
                case "ACC_DAY_XML":
                case "ACC_DAY_VAL":
                case "ACC_BS_DAY_XML":
                case "ACC_QUAR_XML":
                case "ACC_BS_QUAR_VAL":
                case "ACC_BS_QUAR_XML":
                case "ACC_QUAR_VAL":
                case "ACC_WEEK_XML":
                case "ACC_WEEK_VAL":
                case "ACC_BS_WEEK_XML":
                case "ACC_BS_WEEK_VAL":
                case "KONTOAUSZUGE":
                    return EDocDocument.TypeOfDocument.Kontoauszug;

                default:
                    return EDocDocument.TypeOfDocument.Undefined;
            }
        }

        /// <summary>
        /// WELNEREN uses its own set of source codes. "PAY", for example, is unknown here, while
        /// "PAYMENT" and "INPAY" are shared.
        /// </summary>
        public EDocDocument.TypeOfDocument GetWELNERENDocumentType()
        {
             // DEBIT and PAY_STORD count as Kreditormeldung here, and CORD_BESR and the CREDIT
             // codes count as Debitormeldung.
             switch (source_cd)
            {
                case "CORD_BESR":
                case "CREDIT_DAZ":
                case "CREDIT_ESR_DAZ":
                case "COLL_ADV_PAY_CRED":
                case "INPAY":
                    return EDocDocument.TypeOfDocument.Debitormeldung;

                case "DEBIT":
                case "PAYMENT":
                case "PAY_STORD":
                    return EDocDocument.TypeOfDocument.Kreditormeldung;

                // Statements here use ACC_STMT_ codes, so none of the ACC_..._XML or _VAL codes
                // from the other tables are recognized. DEPFEE, TAX_INTR_CONF_MACC and INTR are
                // also treated as Kontoauszug.
                case "ACC_STMT_DET_SEM":
                case "DEPFEE":
                case "ACC_STMT_DET_SALDO":
                case "ACC_STMT_DAY":
                case "ACC_STMT_QUAR":
                case "ACC_STMT_YEAR":
                case "ACC_STMT_SALDO":
                case "ACC_STMT_WEEK":
                case "ACC_STMT_SEM":
                case "TAX_INTR_CONF_MACC":
                case "ACC_STMT_DET_QUAR":
                case "ACC_STMT_DET_DAY":
                case "ACC_STMT_MTH":
                case "ACC_STMT_DET_WEEK":
                case "ACC_STMT_DET_MTH":
                case "ACC_STMT_DET_YEAR":
                case "INTR":
                    return EDocDocument.TypeOfDocument.Kontoauszug;

                default:
                    return EDocDocument.TypeOfDocument.Undefined;
            }
        }
    }
}
