/*
 * Runs one configured banking job and records its outcome. It first logs the job, then either
 * hands the whole job to ExecuteV3 when GetEbicsVersion reports "H005", or maps jobCode (and for
 * many jobs the bank code bc) to a DataType and passes that to GenericUpload or GenericDownload.
 * Those calls report back through the success and nodata fields, passed by ref, and the closing
 * section turns them and errMsg into jobRcText. Any exception thrown inside the try, including the
 * unknown-job and unsupported pain.001 cases, is caught and stored in jobRcText. SaveJobResult
 * then runs once, except on the H005 path and for job codes 1 and 2, which return before reaching
 * it.
 */
using System;
using System.Reflection;

namespace NorviVo
{
    internal partial class ClassEClientJob1
    {
        /// <summary>
        /// Executes the job described by this instance's fields (jobCode, jobNr, bc, filename,
        /// jobDetail and others). isFirstJob only adds the start banner and isLastJob only adds the
        /// logout log line; both are also forwarded to ExecuteV3. jobIndex is used only in log
        /// text.
        /// </summary>
        internal void Execute(bool isFirstJob, bool isLastJob, int jobIndex)
        {
            // Cleared before the try block, so the flag is false from the start of this call even
            // if the very first logging call throws.
            jobResultSaved = false;

            // Everything up to the catch is inside this try, so a failure in any step, including
            // the deliberate throws for unknown job codes and unsupported pain.001 files, is
            // turned into jobRcText instead of leaving the method.
            try
            {
                if (isFirstJob)
                {
                    // The banner is written only for the first job of a run and shows the version
                    // of the executing assembly, read through reflection.
                    WriteLog(String.Format("Start NorviVo\t\tVersion: {0}\r\n======================================", Assembly.GetExecutingAssembly().GetName().Version));
                }

                {
                    {
                        {
                            // Logs jobIndex, jobCode, jobNr, bank code bc and filename, so every
                            // later line of this job's log can be matched to these identifying
                            // values.
                            WriteLog(String.Format("Execute job #{0}.\r\n\t> Job: {1} (Id: {2})\r\n\t> Bank: {3}\r\n\t> Filename: {4}", jobIndex, jobCode, jobNr, bc, filename));
                        }

                        {
                            {
                                // Only job code 259 prints the configured ebicsV2OrderType; code
                                // 138 shares the generic order-type branch further down but does
                                // not produce this line.
                                if (jobCode == 259)
{
                                    // The log text states that the V2 order type may be translated
                                    // for EBICS V3; this method itself performs no such
                                    // translation.
                                    WriteLog(String.Format("\tJob {0}: Request using EBICS V2.x OrderType '{1}'. (Will be translated into EBICS V3 AdminOrderType with BTF if needed.)", jobCode, ebicsV2OrderType));
                                }
}
                        }
                    }
                }

                // retVal holds the string returned by the upload or download calls; each case
                // below sets it back to String.Empty after its closing log line.
                string retVal = String.Empty;

                // irplLen and filenameRpl are only filled as out arguments of GenericDownload; the
                // starting values -1 and empty mark that no download has run yet.
                int irplLen = -1;
                string filenameRpl = String.Empty;
                // success and nodata start as true before any transfer, and each GenericUpload or
                // GenericDownload call updates them by ref. A case that throws before its transfer
                // call leaves both at true, while the catch block still records the error.
                success = nodata = true;
                // errMsg is cleared because a failed job copies it into jobRcText at the end;
                // without this reset, a message left from an earlier run on the same instance
                // would be reported again.
                errMsg = String.Empty;
                // Starts as DataType.Unknown; most cases overwrite it, but cases 105 and 114 do
                // not, and cases 1 and 2 return without using it.
                DataType dataType = DataType.Unknown;

                // A "H005" result from GetEbicsVersion sends the whole job to ExecuteV3, and none
                // of the job-code mapping below is used for it.
                if (GetEbicsVersion() == "H005") // e.g. container(!) version with ZIP9
                {
                    // execute via NorviVoV3
                    ExecuteV3(isFirstJob, isLastJob, jobIndex);
                    // This return exits the method before SaveJobResult and the closing log line
                    // at the end, so on this path this method writes no job result itself.
                    return;
                }
                else
                { // <- prev version

                // Dispatches on jobCode. Every listed case follows the same order: log the start,
                // choose dataType (often depending on bc), run the transfer, log success and
                // nodata, then clear retVal. Codes not listed reach the default and throw.
                switch (jobCode)
                {
                    // Codes 1 and 2 open the contract dialog instead of transferring data;
                    // DisplayContractDlg receives true only for code 2 and false for code 1.
                    case 1: // Create keys / SSZU order
                    case 2: // Create HA bank-technical key / HCS order
                        {
                            WriteLog("Display Ctrct Dlg.");
                            // The dialog result is stored in retVal, but the return below leaves
                            // the method before retVal, SaveJobResult or the final log lines are
                            // reached.
                            retVal = DisplayContractDlg((jobCode == 2));
                            WriteLog("Ctrct Dlg closed.");
                        }
                        // Returning here rather than breaking skips the success log, the result
                        // text handling and SaveJobResult for both dialog jobs.
                        return;
                    // Code 100 takes its upload format from the file itself rather than from a
                    // fixed DataType.
                    case 100: // Upload DTAUS0/DTAUS0/5
                        {
                            WriteLog(String.Format("Start upload DTA/LSV+. ({0})", filename));
                            // GetDtaLsvPlusFileformat decides the DataType, so the same job code
                            // can upload different DTA or LSV+ formats depending on the file
                            // content.
                            dataType = GetDtaLsvPlusFileformat(); // this will call correct methods for upload contrast jobCode 102,103 and 104 consolidated into 100
                            // The fourth argument is true here and in every other GenericUpload
                            // call in this method except job 199, which passes false.
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            // Clearing retVal after the log line repeats in every case; it means
                            // the result text below is decided from success and errMsg, not from
                            // the returned string.
                            retVal = String.Empty;
                        }
                        break;
                    // Code 101 uploads with a fixed DataType.MT101 regardless of bank code.
                    case 101: // Upload Mandate
                        {
                            WriteLog(String.Format("Start upload MT101. ({0})", filename));
                            dataType = DataType.MT101;
                            // The literal DataType.MT101 is passed rather than the dataType
                            // variable; both hold the same value, so the merge check after the
                            // switch sees the same type that was uploaded.
                            retVal = GenericUpload(DataType.MT101, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Codes 105 and 114 set no dataType, so GenericUpload receives the initial
                    // DataType.Unknown.
                    case 105:
                    case 114:
                        {
                            WriteLog(String.Format("Start upload DTA without MAC. ({0})", filename));
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Codes 111, 115, 118, 119 and 120 each map to one fixed DTA DataType, with no
                    // bank-specific variation.
                    case 111:// “Eilzahlungen“ DTAUS0/DTAUS0/3 (polish banks)
                        {
                            WriteLog(String.Format("Start upload DTA Eilzahlungen. ({0})", filename));
                            dataType = DataType.DtaEil;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 115:// „Dispositionen“ DTAUS0/DTAUS0/38 (polish banks)
                        {
                            WriteLog(String.Format("Start upload DTA Dispo. ({0})", filename));
                            dataType = DataType.DtaDispo;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 118:// Eilzahlungen DTAUS0/DTAUS0/23
                        {
                            WriteLog(String.Format("Start upload DTA Einzel. ({0})", filename));
                            dataType = DataType.DtaEinzel;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 119:// Eilzahlungen DTAUS0/DTAUS0/24
                        {
                            WriteLog(String.Format("Start upload DTA Einzel-Express. ({0})", filename));
                            dataType = DataType.DtaEinzelExpress;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 120:// „Test“ DTAUS0/DTAUS0/22 (polish banks)
                        {
                            WriteLog(String.Format("Start upload DTA Test. ({0})", filename));
                            dataType = DataType.DtaTest;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 129 uploads pain.008; only bank codes 1, 9000 and 230 get a variant
                    // chosen from the file, all others upload as plain pain008.
                    case 129: // With HAC: #67
                        {
                            WriteLog(String.Format("Start upload pain.008. ({0})", filename));
                            dataType = DataType.pain008;
                            // The bank test runs before the file is read, so GetPain008Type is
                            // called only for these three bank codes.
                            if (bc == 1 || bc == 9000 || bc == 230) // these old banks want encrypted container too; needed with 130 and 129
                            {
                                // The returned string is matched exactly and case-sensitively
                                // against six known labels. For example, "SEPA/B2B" selects
                                // pain008_XE4, while "sepa/b2b" or any unknown label falls to the
                                // default and stays pain008.
                                var pain008Type = GetPain008Type(filename);
                                // Logging the detected label shows in the job log why a given
                                // variant was chosen, including when the default was used.
                                WriteLog(String.Format("\t The pain.008 type is: '{0}'.", pain008Type));
                                switch (pain008Type)
                                {
                                    case "SEPA/CORE":
                                        dataType = DataType.pain008_XE3;
                                        break;
                                    case "SEPA/B2B":
                                        dataType = DataType.pain008_XE4;
                                        break;
                                    case "CHTA/LSV+":
                                        dataType = DataType.pain008_XL3;
                                        break;
                                    case "CHTA/BDD":
                                        dataType = DataType.pain008_XL4;
                                        break;
                                    case "CHDD/DDCOR1":
                                        dataType = DataType.pain008_XL5;
                                        break;
                                    case "CHDD/DDB2B":
                                        dataType = DataType.pain008_XL6;
                                        break;
                                    default:
                                        dataType = DataType.pain008;
                                        break;
                                }
                            }
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 130 uploads pain.001; the DataType depends on bc and, for some banks,
                    // on the pain.001 version detected in the file.
                    case 130: // With HAC: #67   PostFinance 8836; other pain.001.003 -> pain.001_c
                        {
                            // Explicit case labels are matched before the default, so bank codes
                            // such as 761 or 8710 never reach the range rule below even though
                            // they lie between 1 and 90000.
                            switch (bc)
                            {
                                // Bank 8836 reads the detailed version of the file: either of the
                                // two ch_02 versions selects pain001_001_003_xic, any other
                                // version selects pain001_003_03_cct.
                                case 8836: // PostFinance needs v2.03 (or v2.04)
                                    // GetDetailedPain001Version reads the file named in filename,
                                    // so the file must be readable at this point or the job fails
                                    // through the catch block.
                                    var ver = GetDetailedPain001Version(filename);
                                    if (ver == Pain001Version.pain_001_003_03_ch_02 || ver == Pain001Version.pain_001_001_03_ch_02)
                                    {
                                        // OK, is in Ordnung
                                        dataType = DataType.pain001_001_003_xic;
                                    }
                                    else
                                    {
                                        // Every other detected version for bank 8836, including
                                        // unrecognised ones, falls back to pain001_003_03_cct.
                                        dataType = DataType.pain001_003_03_cct;  // "old" behaviour. pain001_xc otherwise!
                                    }
                                    break;
                                // Banks 761, 769, 781, 784, 788 and 8710 share one
                                // version-dependent mapping; a file detected as pain_001_001_03
                                // for bank 769, for example, uploads as pain001_001_003_xic.
                                case 761: // Raiffeisen bank until v2.x needs V2 pain.001...
                                case 769:
                                case 781: // Raiffeisen bank until v2.x needs V2 pain.001...
                                case 784:
                                case 788:
                                case 8710: // Raiffeisen bank until v2.x needs V2 pain.001...
                                    switch (GetDetailedPain001Version(filename))
                                    {
                                        // This throw is caught by the outer catch: no upload runs,
                                        // the start-upload log line is never written, and
                                        // jobRcText receives the exception text while success
                                        // stays true.
                                        case Pain001Version.pain_001_001_02: throw new Exception("Unsupported data type 'pain.001.001.02'.");
                                        // A ch_02 file for these banks uploads as pain001_ch, the
                                        // same type the default range rule would give a bank
                                        // without its own case.
                                        case Pain001Version.pain_001_001_03_ch_02: dataType = DataType.pain001_ch; break; // V2
                                        case Pain001Version.pain_001_001_03: dataType = DataType.pain001_001_003_xic; break;// V2
                                        case Pain001Version.pain_001_003_03: dataType = DataType.pain001_003_03_cct;  break;  // V3
                                        // Unrecognised versions for this bank group upload as
                                        // pain001_003_03_cct, the same result as pain_001_003_03.
                                        default: dataType = DataType.pain001_003_03_cct;  break;  // V3
                                    }
                                    break;
                                // these all need V3.2/3.3 pain.001
                                case 21050000:
                                case 30030880:
                                case 37010050:
                                case 50040099:
                                case 50060400:
                                case 50130600:
                                case 50324000:
                                case 60050101:
                                case 70050000:
                                    // All below need V32/V33/V10, no V3.1 supported anymore -> hard coded
                                    dataType = DataType.pain001_003_03_cct;
                                    // The nine listed bank codes always upload as
                                    // pain001_003_03_cct, whatever version the file contains.
                                    break;
                                // Any other bank code is decided by range alone: bc 500 or 90000
                                // gives pain001_ch, while bc 0, a negative code or 90001 gives
                                // pain001_003_03_cct.
                                default: // these flavours need 'old' versionized pain.001 - (auch die bei gleicher Flavour bereits konfigurierten Banken)
                                    if (bc >= 1 && bc <= 90000)
                                    {
                                        dataType = DataType.pain001_ch;
                                    }
                                    else
                                    {
                                        // different banks (flavours)
                                        dataType = DataType.pain001_003_03_cct;
                                    }
                                    break;
                            };

                            // Unlike most cases, the start line is logged only after dataType has
                            // been chosen, so a throw from the version switch leaves no start line
                            // in the log.
                            WriteLog(String.Format("Start upload pain.001. ({0})", filename));
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Codes 131 to 137 each map to one fixed dtaus variant that differs by record
                    // layout; none of them depends on the bank code.
                    case 131: // With HAC:#62/#63
                        {
                            WriteLog(String.Format("Start upload DTAUS. ({0})", filename));
                            dataType = DataType.dtaus_68tot_3lzeile_390stellen_iff;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 132: // With HAC: #68/#69
                        {
                            WriteLog(String.Format("Start upload DTAUS. ({0})", filename));
                            dataType = DataType.dtaus_68tot_3lzeile_1355stellen_iff;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 133:// With HAC: #71/#72
                        {
                            WriteLog(String.Format("Start upload DTAUS. ({0})", filename));
                            dataType = DataType.dtaus_68tot_mltltsltsl_780stellen_iff;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 134: // With HAC: #103/#104
                        {
                            WriteLog(String.Format("Start upload DTAUS. ({0})", filename));
                            dataType = DataType.dtaus_68tot_3lzeile_1515stellen_neg_saldo;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 135:// With HAC: #105/#106
                        {
                            WriteLog(String.Format("Start upload DTAUS. ({0})", filename));
                            dataType = DataType.dtaus_68tot_3lzeile_1355stellen_neg_saldo;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 136:// With HAC: #211/#212
                        {
                            WriteLog(String.Format("Start upload DTAUS. ({0})", filename));
                            dataType = DataType.dtaus_68tot_9lzeile_780stellen_iff;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 137:// With HAC: #213/#214
                        {
                            WriteLog(String.Format("Start upload DTAUS. ({0})", filename));
                            dataType = DataType.dtaus_68tot_9lzeile_780stellen_neg_saldo;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 139 uploads FZ01 data with a fixed DataType.
                    case 139:// With HAC: #73/#74
                        {
                            WriteLog(String.Format("Start upload FZ01 (BRIRITOR VE data). ({0})", filename));
                            dataType = DataType.FZ01;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 140 uploads the single DTAZV variant used in this method, with no bank
                    // dependence.
                    case 140:// With HAC: #219/#222
                        {
                            WriteLog(String.Format("Start upload DTAZV. ({0})", filename));
                            dataType = DataType.dtazv_68tot_mltltsltsl_780stellen_iff;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 141 uploads GT836 and code 142 the MTD10 layout; both use a fixed type.
                    case 141: //  With HAC: #7/#65
                        {
                            WriteLog(String.Format("Start upload GT836. ({0})", filename));
                            dataType = DataType.GT836;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 142: // With HAC: #25/#26
                        {
                            WriteLog(String.Format("Start upload MTD10. ({0})", filename));
                            dataType = DataType.mtd10_3lzeile_75stellen;
                            retVal = GenericUpload(dataType, ref success, ref nodata, true);
                            WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 199 goes through GenericUpload with DataType.TM, but with false as the
                    // fourth argument, which no other upload call in this method passes.
                    case 199: // save signature file
                        {
                            WriteLog(String.Format("Save signature file. (Source: {0})", filename));
                            dataType = DataType.TM;
                            retVal = GenericUpload(dataType, ref success, ref nodata, false);
                            // This log line reports the saved signature file instead of an upload,
                            // but success and nodata come from the same GenericUpload call as the
                            // other uploads.
                            WriteLog(String.Format("End of save sig. file. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 200 downloads MT940, with the variant chosen by bank code: 1 or 9000
                    // give mt90_mitTiff, 230 gives MT940_ZK3, 781 gives MT940_ZB2, and any other
                    // bank gives plain MT940.
                    case 200:
                        {
                            WriteLog(String.Format("Start download MT940. ({0}, iid: {1})", filename, bc));
                            switch (bc)
                            {
                                case 1: // cc_mit_tiff_in_ReceiveEbicsSimple: needs V3.0
                                case 9000: // cc_mit_tiff_in_ReceiveEbicsSimple: needs V3.0
                                    dataType = DataType.mt90_mitTiff;
                                    break;
                                case 230: // needing V3.2/V3.3
                                    dataType = DataType.MT940_ZK3;
                                    break;
                                case 781:// needing V3.0 and .ZB2
                                    dataType = DataType.MT940_ZB2;
                                    break;
                                default:
                                    // This default is the only place in the switch that assigns
                                    // DataType.MT940, which makes job 200 the only job that can
                                    // trigger the merge step after the switch.
                                    dataType = DataType.MT940;
                                    break;
                            }
                            // GenericDownload fills irplLen and filenameRpl as out values on every
                            // download call; this method does not read them afterwards.
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 201 downloads ESR, using ESRV3 only for bank 230.
                    case 201:
                        {
                            WriteLog(String.Format("Start download ESR. ({0})", filename));
                            dataType = bc == 230 ? DataType.ESRV3 : DataType.ESR; // <<= this maybe calls correct method for 200 & 272 consolidated into 201
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 204: // https://www.postfinance.ch/de/messages/ebics-message-format-zusatzinformationen-download.html
                        {
                            WriteLog(String.Format("Start download MT571. ({0})", filename));
                            dataType = DataType.MT571;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 211 downloads exchange rates and likewise switches to the ZF2 variant
                    // only for bank 230.
                    case 211:
                        {
                            WriteLog(String.Format("Start download Ex.Rates. ({0})", filename));
                            dataType = bc == 230 ? DataType.Exrates_ZF2 : DataType.Exrates; // this maybe calls correct method consolidated to 211
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Codes 212, 213 and 216 share one download of DataType.Postkorb; the log line
                    // does not show which of the three codes ran.
                    case 212:
                    case 213:
                    case 216:
                        {
                            WriteLog(String.Format("Start download protocol FT63/DTA Ptk. ({0})", filename));
                            dataType = DataType.Postkorb;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // This case has no braces of its own. Bank 230 is tested first, then 764, 8838
                    // and 9000 get the ZB3 variant and every other bank gets plain MT942Intra.
                    case 218:
                        WriteLog(String.Format("Start download intradays. ({0})", filename));
                        // Because 230 is handled before the inner switch, adding 230 to that
                        // switch would have no effect.
                        if (bc == 230) // needing V3.2/V3.3
                        {
                            dataType = DataType.MT942Intra_ZK4;
                        }
                        else // w/r
                        {
                            switch (bc)
                            {
                                case 764:
                                case 8838:
                                case 9000:
                                    dataType = DataType.MT942Intra_ZB3;
                                    break;
                                default:
                                    dataType = DataType.MT942Intra;
                                    break;
                            }
                        }
                        retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                        WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                        retVal = String.Empty;
                        break;
                    case 220:
                        {
                            WriteLog(String.Format("Start download MT942 VM. ({0})", filename));
                            dataType = DataType.MT942VM;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 221 downloads e-documents as EDoc_ZIP for banks 12000 and 15000 and as
                    // EDoc for all others.
                    case 221:
                        {
                            WriteLog(String.Format("Start download e-dokuments. ({0})", filename));
                            // jobDetail is overwritten with "0:ES01" before the download, so
                            // whatever jobDetail held for this job is replaced for this call and
                            // for anything that reads the field later.
                            jobDetail = "0:ES01"; // "ES01" := "Full download of e-documents, incl. status update and ESR"
                            switch (bc)
                            {
                                case 12000:
                                case 15000:
                                    dataType = DataType.EDoc_ZIP;
                                    break;
                                default:
                                    dataType = DataType.EDoc;
                                    break;
                            }
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 222:
                        {
                            WriteLog(String.Format("Start download LSV rekap and error list. ({0})", filename));
                            dataType = DataType.SOLVACLER;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 223:
                        {
                            WriteLog(String.Format("Start download LSV avis. ({0})", filename));
                            dataType = DataType.SOLVAANZV;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 228: // "Download MT513 - only Banca Popolare di Sondrio"
                        {
                            WriteLog(String.Format("Start download MT513. ({0})", filename));
                            dataType = DataType.MT513;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 229 downloads MT515 as MT515_ZAG for bank 8805 and MT515_ZW1 for every
                    // other bank.
                    case 229: // "Download MT515 - PostFinance Corporate"
                        {
                            WriteLog(String.Format("Start download MT515. ({0})", filename));
                            switch (bc)
                            {
                                case 8805: // Raiffeisen needs V3.0 and .ZAG
                                    dataType = DataType.MT515_ZAG;
                                    break;
                                default:
                                    dataType = DataType.MT515_ZW1;
                                    break;
                            }
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 230 downloads MT535, switching to MT535_ZW2 only for bank 781.
                    case 230: // "Download MT535/MT571 - PostFinance Corporate"
                        {
                            WriteLog(String.Format("Start download MT571 and/or MT535. ({0})", filename));
                            switch (bc)
                            {
                                case 781: // Raiffeisen needs V3.0 and .ZW2
                                    dataType = DataType.MT535_ZW2;
                                    break;
                                default:
                                    dataType = DataType.MT535;
                                    break;
                            }
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 231: // "Download MT536 - only PostFinance"
                        {
                            WriteLog(String.Format("Start download MT536. ({0})", filename));
                            dataType = DataType.MT536;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 233: // "Load MT940 messages by multibanking"
                        {
                            WriteLog(String.Format("Start download MT940 (Multibanking). ({0})", filename));
                            dataType = DataType.MT940Multi;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 234: // "Load MT942 messages for Intradays by multibanking"
                        {
                            WriteLog(String.Format("Start download MT942-Intradays (Multibanking). ({0})", filename));
                            dataType = DataType.MT942I_Multi;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 241:
                        {
                            WriteLog(String.Format("Start download pain.002 protocoll. ({0})", filename));
                            dataType = DataType.PAIN002;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 243 downloads camt.053 in four ways: 1 and 9000 with TIFF, a long list
                    // of banks as camt_053_z53, bank 80000 by a runtime setting, and all others as
                    // camt_053_c53.
                    case 243:
                        {
                            WriteLog(String.Format("Start download camt.053 as ZIP. ({0})", filename));
                            switch (bc)
                            {
                                case 1: // cc_mit_tiff_in_ReceiveEbicsSimple: needs V3.0
                                case 9000: // cc_mit_tiff_in_ReceiveEbicsSimple: needs V3.0
                                    dataType = DataType.camt_053_mitTiff;
                                    break;
                                case 50: // Thurgauer Kantonalbank
                                case 230: // needing V3.2/V3.3
                                case 700: // needing V3.0
                                case 761: // needing V3.0
                                case 765: // needing V 3.0
                                case 768: // needing V3.0
                                case 769: // needing V3.0
                                case 770: // needing V3.0
                                case 774: // needing V3.0
                                case 777: // needing V3.0
                                case 778: // needing V3.0 
                                case 781: // needing V3.0 
                                case 784: // needing V3.0 
                                case 787: // needing V3.0
                                case 788: // needing V3.0
                                case 789: // needing V3.0
                                case 790: // needing V3.0
                                case 6300: // needing V3.0
                                case 6313: // needing V3.0
                                case 6342: // needing V3.0
                                case 6363: // needing V3.0
                                case 6374: // needing V3.0
                                case 6670: // needing V3.0
                                case 6807: // needing V3.0
                                case 6830: // needing V3.0
                                case 6888: // needing V3.0
                                case 6900: // needing V3.0
                                case 6920: // needing V3.0
                                case 6955: // needing V3.0
                                case 8389: // needing V3.0
                                case 8393: // needing V3.0
                                case 8394: // needing V3.0
                                case 8395: // needing V3.0
                                case 8401: // needing V3.0
                                case 8440: // needing V3.0
                                case 8519: // needing V3.0
                                case 8521: // needing V3.0
                                case 8704: // needing V3.0
                                case 8733: // needing V3.0
                                case 8805: // needing V3.0
                                case 8821: // needing V3.0
                                case 8838: // needing V3.0
                                    dataType = DataType.camt_053_z53;
                                    break;
                                // IsActivateRaiffeisenZZT is checked each time this job runs for
                                // bank 80000, so the choice between the ZZT and Z53 variants can
                                // change between runs without code changes.
                                case 80000: // cc_Raiff -> is now using new camt_053_zzz variants
                                    if ( IsActivateRaiffeisenZZT() )
                                    {
                                        dataType = DataType.camt_053_Raiff_mitDetails_ohneEsr_auchOhne_ZZT;
                                    }
                                    else
                                    {
                                        dataType = DataType.camt_053_Raiff_mitDetails_ohneEsr_auchOhne_Z53;
                                    }
                                    break;
                                // A bank missing from the list above, for example 9999, downloads
                                // camt_053_c53.
                                default:
                                    dataType = DataType.camt_053_c53;
                                    break;
                            }
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 244 uses a bank list that differs from job 243: bank 700 gets
                    // camt_054_ZS2 here instead of the shared z54 variant, and bank 80000 joins
                    // the z54 list instead of having its own runtime check.
                    case 244:
                        {
                            WriteLog(String.Format("Start download camt.054 as ZIP ({0})", filename));
                            switch (bc)
                            {
                                case 1: // cc_mit_tiff_in_ReceiveEbicsSimple: needs V3.0
                                case 9000: // cc_mit_tiff_in_ReceiveEbicsSimple: needs V3.0
                                    dataType = DataType.camt_054_mitTiff;
                                    break;
                                case 700:// needing V3.0
                                    dataType = DataType.camt_054_ZS2;
                                    break;
                                case 50: // Thurgauer Kantonalbank
                                case 230: // needing V3.2/V3.3
                                case 761: // needing V3.0
                                case 765: // needing V3.0
                                case 768: // needing V3.0
                                case 769: // needing V3.0
                                case 770: // needing V3.0
                                case 774: // needing V3.0
                                case 777: // needing V3.0
                                case 778: // needing V3.0
                                case 781: // needing V3.0
                                case 784: // needing V3.0
                                case 787: // needing V3.0
                                case 788: // needing V3.0
                                case 789:// needing V3.0
                                case 790:// needing V3.0
                                case 6300: // needing V3.0
                                case 6313: // needing V3.0
                                case 6342: // needing V3.0
                                case 6363: // needing V3.0
                                case 6374: // needing V3.0
                                case 6670: // needing V3.0
                                case 6807: // needing V3.0
                                case 6830: // needing V3.0
                                case 6888: // needing V3.0
                                case 6900: // needing V3.0
                                case 6920: // needing V3.0
                                case 6955: // needing V3.0
                                case 8389: // needing V3.0
                                case 8393: // needing V3.0
                                case 8394: // needing V3.0
                                case 8395: // needing V3.0
                                case 8401: // needing V3.0
                                case 8440: // needing V3.0
                                case 8519: // needing V3.0
                                case 8521: // needing V3.0
                                case 8704: // needing V3.0
                                case 8733: // needing V3.0
                                case 8805: // needing V3.0
                                case 8821: // needing V3.0
                                case 8838: // needing V3.0
                                case 80000: // cc_Raiff
                                    // Banks in this list, including 80000, download camt_054_z54;
                                    // unlisted banks fall to camt_054_c54.
                                    dataType = DataType.camt_054_z54;
                                    break;
                                default:
                                    dataType = DataType.camt_054_c54;
                                    break;
                            }
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 247 has its own bank list. It has no TIFF variant, so banks 1 and 9000
                    // get camt_052_c52, and banks 777, 781 and 8805, which are listed for jobs 243
                    // and 244, also get c52 here.
                    case 247:
                        {
                            WriteLog(String.Format("Start download camt.052 as ZIP ({0})", filename));
                            switch (bc)
                            {
                                case 50: // Thurgauer Kantonalbank
                                case 230: // needing V3.2/V3.3
                                case 700: // needing V3.0
                                case 761: // needing V3.0
                                case 765: // needing V3.0
                                case 768: // needing V3.0
                                case 769: // needing V3.0
                                case 770: // needing V3.0
                                case 774:// needing V3.0
                                case 778: // needing V3.0
                                case 784: // needing V3.0
                                case 787: // needing V3.0
                                case 788: // needing V3.0
                                case 789: // needing V3.0
                                case 790: // needing V3.0
                                case 6300:// needing V3.0
                                case 6313: // needing V3.0
                                case 6342: // needing V3.0
                                case 6363: // needing V3.0
                                case 6374: // needing V3.0
                                case 6670: // needing V3.0
                                case 6807: // needing V3.0
                                case 6830: // needing V3.0
                                case 6888: // needing V3.0
                                case 6900: // needing V3.0
                                case 6920: // needing V3.0
                                case 6955: // needing V3.0
                                case 8389: // needing V3.0
                                case 8393: // needing V3.0
                                case 8394: // needing V3.0
                                case 8395: // needing V3.0
                                case 8401: // needing V3.0
                                case 8440: // needing V3.0
                                case 8519: // needing V3.0
                                case 8521: // needing V3.0
                                case 8704: // needing V3.0
                                case 8733: // needing V3.0
                                case 8821: // needing V3.0
                                case 8838: // needing V3.0
                                case 80000: // cc_Raiff
                                    // Editing one of the three camt bank lists does not change the
                                    // others; a bank that must move must be edited in each job's
                                    // switch separately.
                                    dataType = DataType.camt_052_z52;
                                    break;
                                default:
                                    dataType = DataType.camt_052_c52;
                                    break;
                            }
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Codes 248 to 258 each download one fixed DataType with no bank-specific
                    // variation.
                    case 248:
                        {
                            WriteLog(String.Format("Start download HAC protocoll. ({0})", filename));
                            dataType = DataType.HAC;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 249:
                        {
                            WriteLog(String.Format("Start download MT566. ({0})", filename));
                            dataType = DataType.MT566;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 250:
                        {
                            WriteLog(String.Format("Start download MT320. ({0})", filename));
                            dataType = DataType.MT320;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 252:
                        {
                            WriteLog(String.Format("Start download MT330. ({0})", filename));
                            dataType = DataType.MT330;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 253:
                        {
                            WriteLog(String.Format("Start download MT350. ({0})", filename));
                            dataType = DataType.MT350;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 254:
                        {
                            WriteLog(String.Format("Start download MT590. ({0})", filename));
                            dataType = DataType.MT590;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 255:
                        {
                            WriteLog(String.Format("Start download MT900. ({0})", filename));
                            dataType = DataType.MT900;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 256:
                        {
                            WriteLog(String.Format("Start download MT910. ({0})", filename));
                            dataType = DataType.MT910;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 257:
                        {
                            WriteLog(String.Format("Start download MT300. ({0})", filename));
                            dataType = DataType.MT300;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 258:
                        {
                            WriteLog(String.Format("Start download MT940 SWIFT (known as MT940 over MT5xx). ({0})", filename));
                            dataType = DataType.MT940SWIFT;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Codes 138 and 259 take the EBICS order type and transfer direction from the
                    // job configuration instead of from a hard-coded DataType.
                    case 138: // was: H003 / H004 / Upload of any (D versionized .002 request) - for testing mainly // e.g PostFinance GDV use jobNr 5562
                    case 259: // Individuell // was: HVD -> Download / Display / Retrieve of any (D versionized .002 request: e.g administering the ("old" legacy) EBICS user ID roles in PostFinance Corporate @web)
                        {
                            string sEbicsOrderType;
                            bool eDirection;
                            // GetEbicsJob looks up the job by jobNr in modemIniString and returns
                            // the order type string and the direction flag through out parameters.
                            GetEbicsJob(jobNr, modemIniString, out sEbicsOrderType, out eDirection);

                            // A true direction flag leads to a download, false to an upload;
                            // dataType is set only to mark which generic branch ran.
                            if (eDirection)
                            {
                                dataType = DataType.GenericEbicsDownload;
                                WriteLog(String.Format("Start generic download ordertype {0}. ({1})", sEbicsOrderType, filename));
                                // -1 is passed when no longer download time is requested for the
                                // order type.
                                int maximumDownloadMilliseconds013 = -1;
                                // Only the exact, case-sensitive order types "ZZ3", "ZZ4" and
                                // "ZDF" raise the limit; "zz3", for example, keeps -1.
                                if (sEbicsOrderType == "ZZ3" || sEbicsOrderType == "ZZ4" || sEbicsOrderType == "ZDF") // WAT download needs 10 Minutes!!!!
                                {
                                    // 600000 milliseconds is 10 × 60 × 1000, that is ten minutes.
                                    maximumDownloadMilliseconds013 = 600000; // 10 minutes
                                }
                                // This overload takes the order type string rather than a DataType
                                // and has extra arguments (true, false, the time limit, false)
                                // that the typed download calls above do not pass.
                                retVal = GenericDownload(sEbicsOrderType, ref success, ref nodata, true, false, out irplLen, out filenameRpl, maximumDownloadMilliseconds013, false);
                                WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                                retVal = String.Empty;
                            }
                            else
                            {
                                dataType = DataType.GenericEbicsUpload;
                                WriteLog(String.Format("Start generic upload ordertype {0}. ({1})", sEbicsOrderType, filename));
                                // The upload counterpart also takes the order type string
                                // directly, with true as its fourth argument like the typed
                                // uploads.
                                retVal = GenericUpload(sEbicsOrderType, ref success, ref nodata, true);
                                WriteLog(String.Format("End of upld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                                retVal = String.Empty;
                            }
                        }
                        break;
                    case 260:
                        {
                            WriteLog(String.Format("Start download HPD bank parameters. ({0})", filename));
                            dataType = DataType.HPD;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 261 downloads camt.054 ESR: bank 700 gets camt_054_z54, bank 80000
                    // camt_054_Raiff_Zip_ESR, and 8805 and every other bank camt_054_ZS2.
                    case 261:
                        {
                            WriteLog(String.Format("Start download camt.054 (ZIP) ESR. ({0})", filename));
                            switch (bc)
                            {
                                case 700: // needing V3.0
                                    dataType = DataType.camt_054_z54;
                                    break;
                                case 8805: // needing V3.0
                                    dataType = DataType.camt_054_ZS2;
                                    break;
                                case 80000: // cc_raiff_pwb
                                    dataType = DataType.camt_054_Raiff_Zip_ESR; // Join CAMT.054 & CAMT.053
                                    break;
                                default:
                                    dataType = DataType.camt_054_ZS2;
                                    break;
                            }
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Codes 262, 263 and 264 download camt.054 as the fixed ZS6, ZS8 and ZS4
                    // variants, and code 265 downloads LSV, all independent of the bank code.
                    case 262:
                        {
                            WriteLog(String.Format("Start download camt.054 (ZIP) LSV. ({0})", filename));
                            dataType = DataType.camt_054_ZS6;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 263:
                        {
                            WriteLog(String.Format("Start download camt.054 (ZIP) Belastungsanzeigen. ({0})", filename));
                            dataType = DataType.camt_054_ZS8;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 264:
                        {
                            WriteLog(String.Format("Start download camt.054 (ZIP) sonstige Gutschriften. ({0})", filename));
                            dataType = DataType.camt_054_ZS4;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    case 265:
                        {
                            WriteLog(String.Format("Start download LSV V11. ({0})", filename));
                            dataType = DataType.LSV;
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 266 maps bank 781 and every other bank to the same camt_054_z54 type.
                    case 266: // camt.054 as XML ZZR
                        {
                            WriteLog(String.Format("Start download camt.054 ESR as XML ({0})", filename));
                            switch (bc)
                            {
                                case 781: // cc_Raiff_schweiz
                                    dataType = DataType.camt_054_z54;
                                    break;
                                default: // generic bank
                                    dataType = DataType.camt_054_z54;
                                    break;
                            }
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 267 likewise maps bank 4835 and every other bank to camt_054_z54; the
                    // separate case keeps the bank explicitly listed.
                    case 267:  // camt.054 ZZQ QR-Rechnung ISO XML
                        {
                            WriteLog(String.Format("Start download camt.054 QRR ({0})", filename));
                            switch (bc)
                            {
                                case 4835: // Easybank (as of 07/2020)
                                    dataType = DataType.camt_054_z54; // NOT: camt_054_V3; Leave here, correct is 'z54'!
                                    break;
                                default:  // generic bank
                                    dataType = DataType.camt_054_z54;
                                    break;
                            }
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // Code 998 downloads DataType.ANY and logs jobDetail first, since that field
                    // is what this special download relies on to describe its request.
                    case 998:
                        {
                            WriteLog(String.Format("Start download using jobDetail:'{0}'. ({1})", jobDetail, filename));
                            dataType = DataType.ANY; // special
                            retVal = GenericDownload(dataType, ref success, ref nodata, true, out irplLen, out filenameRpl);
                            WriteLog(String.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", success ? "true" : "false", nodata ? "true" : "false", retVal.Length > 0 ? "empty" : retVal));
                            retVal = String.Empty;
                        }
                        break;
                    // An unlisted jobCode throws; the catch block turns the "Unknown job" message
                    // into jobRcText, and SaveJobResult still runs.
                    default:
                        throw new Exception(String.Format("Unknown job ({0}).", jobCode));
                }
                // Reports the success flag as last set by the transfer call of the chosen case.
                WriteLog(success ? "Job executed successful." : "Job executed NOT successful.");

                //We merge all single MT940 to one only if the Ausgabeinstitut iid is 8525
                if (success && (bc == 8525) && (dataType == ClassEClientJob1.DataType.MT940))
                {
                    // Runs only when the download succeeded, bc is 8525 and dataType is exactly
                    // MT940, which in this switch means job 200 for bank 8525 through the default
                    // mapping. MergeBc2MT940 receives the job's filename and bank code.
                    MergeBc2MT940(filename, bc);
                }


                } // end old else

                // isLastJob only adds this log line; no logout call is made in this method.
                if (isLastJob)
                {
                    WriteLog(String.Format("Execute 'Logout' / ..done."));
                }

                // Decides the final result text; null and empty are treated alike by
                // String.IsNullOrEmpty.
                if (String.IsNullOrEmpty(retVal))
                {
                    WriteLog("Got NO data.");

                    // With no data, a successful job reports "No data." and a failed one reports
                    // errMsg, which may still be the empty string set at the start if nothing
                    // filled it.
                    if (success)
                        jobRcText = "No data.";	// labels should same as 'EbicsApi.EDownloadOrderState'
                    else
                        jobRcText = errMsg;
                }
                else
                {
                    // Only the first 300 characters are logged; a 1000-character result logs its
                    // length 1000 and characters 0 to 299, while a 120-character result is logged
                    // whole.
                    WriteLog(String.Format("Got data: length {0}. ('{1}'..)", retVal.Length, retVal.Length > 300 ? retVal.Substring(0, 300) : retVal));

                    // SaveData writes the returned data and returns the name of the output file.
                    String sOutputFn = SaveData(retVal);

                    // Only for job 100 is the output file name kept in filenameDtaProtocol.
                    if (jobCode == 100)
                        filenameDtaProtocol = sOutputFn;

                    // With data, a successful job reports "Success"; otherwise errMsg is reported,
                    // as in the no-data branch.
                    if (success)
                        jobRcText = "Success";
                    else
                        jobRcText = errMsg;
                }
            }
            catch (Exception e)
            {
                // The stored text is the exception message, a blank line, then e.ToString(), which
                // repeats the message together with the exception type and stack trace.
                jobRcText = e.Message + "\r\n\r\n" + e.ToString();
                // The same combined text goes to the log, so the log and the saved job result show
                // identical error details.
                WriteLog("Error. Exception: " + jobRcText);
            }

            // Placed after the try/catch, so the result is saved after both normal completion and
            // a caught exception; only the returns for H005 and for jobs 1 and 2 bypass it.
            SaveJobResult();
            // The closing separator lines are written only after SaveJobResult returns, so their
            // presence in the log shows that the result was saved.
            WriteLog("End NorviVo: Job result saved.\r\n------------\r\n\r\n");
        }
    }
}
