/*
 * Runs one EBICS V3 job for this client object and records its outcome in jobRcText. It first
 * loads the client data set from a template if needed, then looks up the host row for bc and
 * hostId. Next it turns jobCode into ebicsOrderParams through a job-detail, V2-order-type or
 * session-number lookup. BTU, BTD and HTD transfer types go to the generic V3 upload or download.
 * Any other transfer type falls back to a switch on jobCode that picks a DataType, often by bc or
 * by reading the file, and calls GenericUpload or GenericDownload; the success, nodata and errMsg
 * state those calls leave then sets the result.
 */
using System;
using System.IO;
using System.Linq;
using static NorviVo.ClassEbicsOrderParams;

namespace NorviVo
{
    /// <summary>
    /// Partial class including job related methods.
    /// </summary>
    partial class ClassEClientJob1
    {
        #region EBICS v3 job execution

        /// <summary>
        /// Executes a job.
        /// </summary>
        /// <param name="isFirstJob">True if this is the first job of a job group.</param>
        /// <param name="isLastJob">True if this is the last job of a job group.</param>
        /// <param name="jobIndex">Index of the job.</param>
        private void ExecuteV3(bool isFirstJob, bool isLastJob, int jobIndex)
        {
            // Mark as not saved.
            jobResultSaved = false;
            // The whole job sits in one try block. An exception from a lookup, an unsupported
            // order type, an unknown job code or any transfer call becomes jobRcText in the catch
            // below instead of leaving the method. The result save after the catch then still
            // runs.
            try
            {
                // This first entry marks the start of a V3 job in the log, before any lookup that
                // can fail or return early.
                WriteLog("EBICS V3 job.");

                // tmpString receives the text returned by each upload or download call. Every
                // branch logs it and then resets it to empty. The block near the end that chooses
                // between the no-data and save-data paths tests this variable.
                string tmpString = string.Empty;
                // The MT940 account count and account numbers start as -1 and empty. Only the
                // GenericDownload calls overwrite them, through their two out parameters.
                int mt940AccountCount = -1;
                string mt940AccountNumbers = string.Empty;

                // Init global vars.
                success = nodata = true;
                // errMsg is cleared for each job. A failing job's jobRcText, which uses errMsg,
                // therefore cannot carry a message left by an earlier job run through this object.
                errMsg = string.Empty;
                // This default is kept by every branch that assigns no type. Codes 105 and 114
                // hand EbicsV3 straight to GenericUpload. When a V3 transfer branch handles the
                // job, the value stays EbicsV3, so the MT940 merge check after the switch cannot
                // match.
                DataType jobDatatype = DataType.EbicsV3;

                // Read institute row.
                if (dataSetEbicsClient == null)
                {
                    // The data set is a cached field and is built only on the first call that
                    // finds it null. Later jobs on the same object reuse the rows already read.
                    dataSetEbicsClient = new DataSetEbicsClient();
                    // The template XML held in Vorlagen.EbicsClientInstanceData is turned into a
                    // stream so that DataSet.ReadXml can parse it. The using block disposes the
                    // stream once ReadXml has consumed it.
                    using (Stream stream = GenerateStreamFromString(Vorlagen.EbicsClientInstanceData))
                    {
                        dataSetEbicsClient.ReadXml(stream);
                    }
                }
                // This is the host row for the current bc and hostId. Every order-parameter lookup
                // below takes this row, so it has to exist before any order type can be resolved.
                DataSetEbicsClient.DataTableEbicsHostsRow finInstituteRow = GetFinInstitute(bc, hostId);
                if (finInstituteRow == null)
                {
                    // Returning here happens inside the try but before SaveJobResult, which is not
                    // in a finally block. A job whose host row is missing therefore writes no job
                    // result, and jobResultSaved stays false.
                    return;
                }

                // Codes 1 and 2 bypass EBICS entirely and only show the contract dialog.
                // DisplayContractDlg receives true for code 2 and false for code 1.
                if (jobCode == 1 || jobCode == 2)
                {
                    // Download / Upload contract -> Contract dialog.
                    WriteLog("Display Ctrct Dlg.");
                    tmpString = DisplayContractDlg(jobCode == 2);
                    WriteLog("Ctrct Dlg closed.");
                    // Like the missing-host case, this return skips the job-result save at the end
                    // of the method. Contract-dialog jobs therefore leave jobRcText and the saved
                    // result untouched.
                    return;
                }
                else if (jobCode == 138)
                {
                    // EBICS generic (Upload) -> Get EBICS order type from jobDetail param.
                    string ebicsOrderParamAsString;
                    bool isEbicsOrderParamDownload;
                    // Code 138 is tested before the general 100 to 997 range further down, so it
                    // never uses the session-number lookup. GetEbicsJob reads the order type
                    // string for jobNr from modemIniString. The download flag it also returns is
                    // not used here; the 138/259 case of the legacy switch reads it again.
                    GetEbicsJob(jobNr, modemIniString, out ebicsOrderParamAsString, out isEbicsOrderParamDownload);
                    // The V2 order type string and the host row are converted into V3 order
                    // parameters. They are stored in the shared ebicsOrderParams field, which the
                    // null and admin-order-type checks, the start log entry and the transfer-type
                    // switch below all read.
                    this.ebicsOrderParams = GetOrderParamsFromV2OrderType(ebicsOrderParamAsString, finInstituteRow);
                }
                else if (jobCode == 259 || jobCode == 998)
                {
                    // EBICS download V2 orders -> Get EBICS order type from GetOrderTypeFromJobDetail.
                    string ebicsOrderParamAsString = jobCode == 998 ? GetOrderTypeFromJobDetail() : ebicsV2OrderType;
                    // For 998 the order type comes from the job detail text, and for 259 from the
                    // ebicsV2OrderType field. Because 259 is matched here before the range test,
                    // it does not go through the session-number path, although it lies between 100
                    // and 997.
                    this.ebicsOrderParams = GetOrderParamsFromV2OrderType(ebicsOrderParamAsString, finInstituteRow);
                }
                else if (jobCode > 99 && jobCode < 998)
                {
                    // EBICS session No -> Get EBICS order type from GetOrderParamsFromSessionNo.
                    int ebicsSessionNo = GetSessionBaseDataSessionNo(jobCode);
                    // Every other code from 100 to 997 is first converted by
                    // GetSessionBaseDataSessionNo. The log records both numbers because the lookup
                    // receives the converted session number, not jobCode itself.
                    WriteLog($"Session# converted: Got {jobCode} -> Request {ebicsSessionNo}.");
                    // The session number is resolved against the host row, so for example a
                    // jobCode of 130 is converted first and the converted value is looked up.
                    // Codes from 3 to 99, 0, negatives and codes above 998 reach none of these
                    // branches, and ebicsOrderParams is not assigned for them in this call.
                    this.ebicsOrderParams = GetOrderParamsFromSessionNo(ebicsSessionNo, finInstituteRow);
                }

                // A null field means no order parameters could be produced for this job. The
                // thrown message ends the job and reaches jobRcText through the catch, with no
                // transfer attempted.
                if (this.ebicsOrderParams == null)
                {
                    throw new Exception($"Unsupported order type '{jobCode}'");
                }
                else if (string.IsNullOrWhiteSpace(this.ebicsOrderParams.GetAdminOrderType()))
                {
                    // Order parameters that exist but have a blank admin order type are also
                    // rejected before any transfer. The message adds the parameters' own session
                    // text so the entry can be traced in the log.
                    throw new Exception($"BTF Parameter not available: {jobCode} - ({ebicsOrderParams.GetSessionParameter4Log()})");
                }

                // The flag stays true unless a V3 transfer branch below handles the job. It gates
                // the legacy jobCode switch, so each job runs through at most one of the two
                // transfer paths.
                bool executeEbicsJobAV3 = true;

                // The start entry is built by the order parameters themselves, so it describes the
                // resolved V3 order rather than the raw jobCode.
                WriteLog(this.ebicsOrderParams.GetStartTransferLogEntry());
                // Only the BTU, BTD and HTD transfer types have branches here. Any other transfer
                // type matches no case, leaves executeEbicsJobAV3 true and passes the job to the
                // jobCode switch, which then chooses the format from the job code and bc.
                switch (this.ebicsOrderParams.GetTransferType())
                {
                    case TransferType.BTU:
                        // Unlike GenericUpload, the V3 upload takes no DataType argument. It
                        // reports its outcome only through the ref flags success and nodata and
                        // its returned text.
                        tmpString = GenericUploadV3(ref success, ref nodata);
                        WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                        // After logging, the returned text is cleared; the same reset follows
                        // every transfer call in this method.
                        tmpString = string.Empty;
                        // With the flag cleared, the jobCode switch below is skipped for this job.
                        executeEbicsJobAV3 = false;
                        break;

                    case TransferType.BTD:
                    case TransferType.HTD:
                        // BTD and HTD share the generic V3 download. Like the upload, it uses only
                        // the ref flags and its returned text, and jobDatatype keeps its EbicsV3
                        // default.
                        tmpString = GenericDownloadV3(ref success, ref nodata);
                        WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                        tmpString = string.Empty;
                        executeEbicsJobAV3 = false;
                        break;
                }

                if (executeEbicsJobAV3)
                {
                    // This is the legacy dispatch, reached only when the transfer type was not
                    // BTU, BTD or HTD. The upload cases are 100 to 199 apart from 138, and the
                    // download cases are 200 to 266 and 998. Cases 138 and 259 choose upload or
                    // download at run time, and any other code throws from the default case.
                    switch (jobCode)
                    {
                        // Document upload orders.

                        case 100:
                            // The start entry is written before the file format is detected, so a
                            // failure inside GetDtaLsvPlusFileformat still leaves the file name in
                            // the log.
                            WriteLog($"Start upload DTA/LSV+. ({filename})");
                            // DTA/LSV+ jobs take their DataType from GetDtaLsvPlusFileformat, not
                            // a fixed value. The chosen type stays in jobDatatype, which is also
                            // what the MT940 merge check compares later.
                            jobDatatype = GetDtaLsvPlusFileformat();
                            // The last GenericUpload argument is true for every document upload in
                            // this switch. Only the signature-file case 199 passes false.
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 101:
                            WriteLog($"Start upload MT101. ({filename})");
                            jobDatatype = DataType.MT101;
                            // Case 101 passes the literal DataType.MT101, which is the same value
                            // just stored in jobDatatype, so either form gives GenericUpload the
                            // same type.
                            tmpString = GenericUpload(DataType.MT101, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 105:
                        case 114:
                            WriteLog($"Start upload DTA without MAC. ({filename})");
                            // Codes 105 and 114 assign no type here, so GenericUpload receives the
                            // EbicsV3 default set at the start of the try block.
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 111:
                            WriteLog($"Start upload DTA Eilzahlungen. ({filename})");
                            // Cases 111 through 120 each differ only in the fixed DataType they
                            // store. The store into jobDatatype comes before the call so that the
                            // upload and the later merge check see the same type.
                            jobDatatype = DataType.DtaEil;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 115:
                            WriteLog($"Start upload DTA Dispo. ({filename})");
                            jobDatatype = DataType.DtaDispo;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 118:
                            WriteLog($"Start upload DTA Einzel. ({filename})");
                            jobDatatype = DataType.DtaEinzel;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 119:
                            WriteLog($"Start upload DTA Einzel-Express. ({filename})");
                            jobDatatype = DataType.DtaEinzelExpress;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 120:
                            WriteLog($"Start upload DTA Test. ({filename})");
                            jobDatatype = DataType.DtaTest;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 129:
                            WriteLog($"Start upload pain.008. ({filename})");
                            // pain008 is the starting value. It stays the result unless the bc
                            // check below and the file inspection choose a more specific variant.
                            jobDatatype = DataType.pain008;
                            // Only bc 1, 9000 and 230 lead to reading the file. For every other bc
                            // value, plain pain008 is used without opening the file.
                            if (bc == 1 || bc == 9000 || bc == 230)
                            {
                                // GetPain008Type reads filename to get a category string. The
                                // switch maps six strings to specific types; for example
                                // "SEPA/B2B" yields pain008_XE4 and "CHDD/DDCOR1" yields
                                // pain008_XL5.
                                string pain008Type = GetPain008Type(filename);
                                // The detected string is logged before mapping. A value that
                                // matches no case and ends in the default can therefore still be
                                // seen in the log.
                                WriteLog($"\t The pain.008 type is: '{pain008Type}'.");
                                switch (pain008Type)
                                {
                                    case "SEPA/CORE":
                                        jobDatatype = DataType.pain008_XE3;
                                        break;

                                    case "SEPA/B2B":
                                        jobDatatype = DataType.pain008_XE4;
                                        break;

                                    case "CHTA/LSV+":
                                        jobDatatype = DataType.pain008_XL3;
                                        break;

                                    case "CHTA/BDD":
                                        jobDatatype = DataType.pain008_XL4;
                                        break;

                                    case "CHDD/DDCOR1":
                                        jobDatatype = DataType.pain008_XL5;
                                        break;

                                    case "CHDD/DDB2B":
                                        jobDatatype = DataType.pain008_XL6;
                                        break;

                                    default:
                                        // Any string not listed, including a category unknown to
                                        // this switch, falls back to the same pain008 type the
                                        // non-inspected bc values get.
                                        jobDatatype = DataType.pain008;
                                        break;
                                }
                            }
                            // The upload runs with whichever pain.008 type was chosen, and that
                            // type also remains in jobDatatype after the call.
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 130:
                            // Case 130 picks the pain.001 type in three tiers. Some bc values are
                            // decided by the version read from the file. A fixed list always gets
                            // pain001_003_03_cct. Every remaining value is decided by a numeric
                            // range test in the default case.
                            switch (bc)
                            {
                                case 8836:
                                    // For bc 8836 the detailed pain.001 version read from the file
                                    // decides. The two ze11 variants map to pain001_001_003_xic,
                                    // and every other version maps to pain001_003_03_cct.
                                    switch (GetDetailedPain001Version(filename))
                                    {
                                        case Pain001Version.pain_001_003_03_ze11:
                                        case Pain001Version.pain_001_003_03_ze11_28:
                                            jobDatatype = DataType.pain001_001_003_xic;
                                            break;

                                        default:
                                            jobDatatype = DataType.pain001_003_03_cct;
                                            break;
                                    }
                                    break;

                                case 761:
                                case 769:
                                case 781:
                                case 784:
                                case 788:
                                case 8710:
                                    // For this group of bc values the file's version selects the
                                    // type. pain.001.001.02 is rejected outright. The CH variant
                                    // maps to pain001_ch and pain_001_001_03 to
                                    // pain001_001_003_xic. pain_001_003_03 and any unlisted
                                    // version map to pain001_003_03_cct.
                                    switch (GetDetailedPain001Version(filename))
                                    {
                                        case Pain001Version.pain_001_001_02:
                                            // This exception ends the job before any upload or
                                            // start log entry, and the catch turns its message
                                            // into jobRcText.
                                            throw new Exception("Unsupported data type 'pain.001.001.02'.");
                                        case Pain001Version.pain_001_001_03_ch_02:
                                            jobDatatype = DataType.pain001_ch;
                                            break;
                                        case Pain001Version.pain_001_001_03:
                                            jobDatatype = DataType.pain001_001_003_xic;
                                            break;
                                        case Pain001Version.pain_001_003_03:
                                            jobDatatype = DataType.pain001_003_03_cct;
                                            break;
                                        default:
                                            jobDatatype = DataType.pain001_003_03_cct;
                                            break;
                                    }
                                    break;

                                case 21050000:
                                case 30030880:
                                case 37010050:
                                case 50040099:
                                case 50060400:
                                case 50130600:
                                case 50324000:
                                case 60050101:
                                case 70050000:
                                    // The bc values listed one by one here get pain001_003_03_cct
                                    // without the file being read.
                                    jobDatatype = DataType.pain001_003_03_cct;
                                    break;

                                default:
                                    // Remaining bc values are split by range, with both ends
                                    // included. For example, bc 5000 lies within 1 to 90000 and
                                    // yields pain001_ch. A bc of 0, a negative value or 100000
                                    // yields pain001_003_03_cct.
                                    if (bc >= 1 && bc <= 90000)
                                    {
                                        jobDatatype = DataType.pain001_ch;
                                    }
                                    else
                                    {
                                        jobDatatype = DataType.pain001_003_03_cct;
                                    }
                                    break;
                            }
                            // The start entry is written only after the type is chosen. A job
                            // rejected for pain.001.001.02 therefore shows the exception in the
                            // log but no start entry.
                            WriteLog($"Start upload pain.001. ({filename})");
                            // The chosen pain.001 type is passed unchanged, with true as the last
                            // argument like the other document uploads.
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 131:
                            WriteLog($"Start upload DTAUS. ({filename})");
                            jobDatatype = DataType.DtaUs0;
                            // Cases 131 and 132 pass the DataType literal, while 133 to 137 pass
                            // jobDatatype. In each case both hold the same value, so the upload
                            // and the merge check agree.
                            tmpString = GenericUpload(DataType.DtaUs0, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 132:
                            WriteLog($"Start upload DTAUS. ({filename})");
                            jobDatatype = DataType.DtaUsBcdtau;
                            tmpString = GenericUpload(DataType.DtaUsBcdtau, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 133:
                            WriteLog($"Start upload DTAUS. ({filename})");
                            jobDatatype = DataType.DtaUsBcdtaf;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 134:
                            WriteLog($"Start upload DTAUS. ({filename})");
                            jobDatatype = DataType.DtaUsBcdtaiz;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 135:
                            WriteLog($"Start upload DTAUS. ({filename})");
                            jobDatatype = DataType.DtaUsEbicstaf;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 136:
                            WriteLog($"Start upload DTAUS. ({filename})");
                            jobDatatype = DataType.DtaUsEbicstazv;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 137:
                            WriteLog($"Start upload DTAUS. ({filename})");
                            jobDatatype = DataType.DtaUsEbicstabank;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 139:
                            WriteLog($"Start upload FZ01 (BRIRITOR VE data). ({filename})");
                            jobDatatype = DataType.FZ01;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 140:
                            WriteLog($"Start upload DTAZV. ({filename})");
                            jobDatatype = DataType.DTAZV;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 141:
                            WriteLog($"Start upload GT836. ({filename})");
                            jobDatatype = DataType.GT836;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 142:
                            WriteLog($"Start upload MTD10. ({filename})");
                            jobDatatype = DataType.MTD10;
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, true);
                            WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 199:
                            WriteLog($"Save signature file. (Source: {filename})");
                            jobDatatype = DataType.EBICS_2_5_Signature_File;
                            // GenericUpload is called here with false, where every other upload in
                            // this switch passes true. The log wording treats this step as saving
                            // a signature file taken from filename.
                            tmpString = GenericUpload(jobDatatype, ref success, ref nodata, false);
                            WriteLog($"End of save sig. file. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;
                        // End: Document upload orders.


                        // Document download orders.

                        case 200:
                            WriteLog($"Start download MT940. ({filename}, iid: {bc})");
                            // The MT940 type depends on bc. Values 1 and 9000 share mt90_mitTiff,
                            // and 230 and 781 each get their own variant. Any other value, 8525
                            // included, gets plain MT940, the only type the merge step after the
                            // switch acts on.
                            switch (bc)
                            {
                                case 1:
                                case 9000:
                                    jobDatatype = DataType.mt90_mitTiff;
                                    break;

                                case 230:
                                    jobDatatype = DataType.MT940_ZK3;
                                    break;

                                case 781:
                                    jobDatatype = DataType.MT940_ZB2;
                                    break;

                                default:
                                    jobDatatype = DataType.MT940;
                                    break;
                            }
                            // Every GenericDownload call in this switch passes true. Each one
                            // writes the MT940 account count and numbers into the locals declared
                            // at the top, whatever the format.
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 201:
                            WriteLog($"Start download ESR. ({filename})");
                            // bc 230 selects the ZK3 variant of the ESR download, and every other
                            // bc value gets ZB2.
                            jobDatatype = bc == 230 ? DataType.GenericEbicsDownload_Z53_DataCH01_ZK3 : DataType.GenericEbicsDownload_Z53_DataCH01_ZB2;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 204:
                            WriteLog($"Start download MT571. ({filename})");
                            jobDatatype = DataType.Generic_MT571;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 211:
                            WriteLog($"Start download Ex.Rates. ({filename})");
                            // This is the same two-way split on bc 230 as the ESR download, here
                            // choosing between the ZK5 and ZB4 exchange-rate variants.
                            jobDatatype = bc == 230 ? DataType.GenericEbicsDownload_ExratZK5 : DataType.GenericEbicsDownload_ExratZB4;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            // string.Format builds the same end entry that the interpolated
                            // strings build in the other cases.
                            WriteLog(string.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", (success ? "true" : "false"), (nodata ? "true" : "false"), (tmpString.Length > 0 ? "empty" : tmpString)));
                            tmpString = string.Empty;
                            break;

                        case 212:
                        case 213:
                        case 216:
                            WriteLog($"Start download protocol FT63/DTA Ptk. ({filename})");
                            // Job codes 212, 213 and 216 share the Z52 protocol download type, so
                            // they differ only in the job code that resolved their order
                            // parameters.
                            jobDatatype = DataType.GenericEbicsDownload_Z52;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 218:
                            WriteLog($"Start download intradays. ({filename})");
                            // The intraday type depends on bc. 230 gets ZK4, while 764, 8838 and
                            // 9000 get ZB3, so for example bc 8838 yields MT942Intra_ZB3. Every
                            // other value gets MT942Intra.
                            if (bc == 230)
                            {
                                jobDatatype = DataType.MT942Intra_ZK4;
                            }
                            else if (bc == 764 || bc == 8838 || bc == 9000)
                            {
                                jobDatatype = DataType.MT942Intra_ZB3;
                            }
                            else // Z47 as default
                            {
                                jobDatatype = DataType.MT942Intra;
                            }
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog(string.Format("End of dnld. (success: {0}; nodata: {1}; message: {2}", (success ? "true" : "false"), (nodata ? "true" : "false"), (tmpString.Length > 0 ? "empty" : tmpString)));
                            tmpString = string.Empty;
                            break;

                        case 220:
                            WriteLog($"Start download MT942 VM. ({filename})");
                            // Case 220 downloads with the EAZ type for every bc value.
                            jobDatatype = DataType.EAZ;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 221:
                            WriteLog($"Start download e-dokuments. ({filename})");
                            // Case 221 overwrites the shared jobDetail field with a fixed value
                            // before downloading. The field is not restored, so anything in this
                            // object that reads jobDetail later in the same run sees "0:ES01".
                            this.jobDetail = "0:ES01";
                            // bc 12000 and 15000 receive e-documents with the EDoc_ZIP type, and
                            // all other values use EDoc.
                            if (bc == 12000 || bc == 15000)
                            {
                                jobDatatype = DataType.EDoc_ZIP;
                            }
                            else
                            {
                                jobDatatype = DataType.EDoc;
                            }
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 222:
                            WriteLog($"Start download LSV rekap and error list. ({filename})");
                            // Codes 222 and 223 each use one fixed generic download type,
                            // regardless of bc.
                            jobDatatype = DataType.GenericEbicsDownload_StatuszB5;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 223:
                            WriteLog($"Start download LSV avis. ({filename})");
                            jobDatatype = DataType.GenericEbicsDownload_AvisoZB6;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 228:
                            WriteLog($"Start download MT513. ({filename})");
                            jobDatatype = DataType.MT513;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 229:
                            WriteLog($"Start download MT515. ({filename})");
                            // Only bc 8805 gets MT515_ZAG. Every other value, as the comment below
                            // says, gets MT515_ZW1.
                            if (bc == 8805)
                            {
                                jobDatatype = DataType.MT515_ZAG;
                            }
                            else
                            {
                                // ZW1 as default
                                jobDatatype = DataType.MT515_ZW1;
                            }
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 230:
                            WriteLog($"Start download MT571 and/or MT535. ({filename})");
                            // Only bc 781 gets MT535_ZW2, and all other values use MT535.
                            if (bc == 781)
                            {
                                jobDatatype = DataType.MT535_ZW2;
                            }
                            else // Use MT535 as default
                            {
                                jobDatatype = DataType.MT535;
                            }
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 231:
                            WriteLog($"Start download MT536. ({filename})");
                            jobDatatype = DataType.MT536;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 233:
                            WriteLog($"Start download MT940 (Multibanking). ({filename})");
                            // The two multibanking codes, 233 and 234, use fixed CH multibanking
                            // types for statements and intradays regardless of bc.
                            jobDatatype = DataType.MT940_Multibanking_CH;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 234:
                            WriteLog($"Start download MT942-Intradays (Multibanking). ({filename})");
                            jobDatatype = DataType.MT942_Ori_Intraday_Multibanking_CH;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 241:
                            WriteLog($"Start download pain.002 protocoll. ({filename})");
                            jobDatatype = DataType.GenericEbicsDownload_pain002;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 243:
                            WriteLog($"Start download camt.053 as ZIP. ({filename})");
                            // In the camt.053 selection, bc 1 and 9000 get camt_053_mitTiff, a
                            // long explicit list gets camt_053_z53, and 80000 has its own rule.
                            // All other values get camt_053_c53; for example bc 6300 yields
                            // camt_053_z53 and bc 100 yields camt_053_c53.
                            switch (bc)
                            {
                                case 1:
                                case 9000:
                                    jobDatatype = DataType.camt_053_mitTiff;
                                    break;

                                case 50:
                                case 230:
                                case 700:
                                case 761:
                                case 765:
                                case 768:
                                case 769:
                                case 770:
                                case 777:
                                case 778:
                                case 784:
                                case 787:
                                case 788:
                                case 789:
                                case 6300:
                                case 6313:
                                case 6342:
                                case 6363:
                                case 6374:
                                case 6670:
                                case 6807:
                                case 6830:
                                case 6888:
                                case 6900:
                                case 6920:
                                case 6955:
                                case 8389:
                                case 8393:
                                case 8394:
                                case 8395:
                                case 8440:
                                case 8519:
                                case 8521:
                                case 8704:
                                case 8733:
                                case 8805:
                                case 8821:
                                case 8838:
                                    jobDatatype = DataType.camt_053_z53;
                                    break;

                                case 80000:
                                    // bc 80000 starts with the Z53 variant. It switches to the ZZT
                                    // variant only when IsActivateRaiffeisenZZT returns true, so
                                    // that check decides between the two on each run.
                                    jobDatatype = DataType.camt_053_Raiff_mitDetails_ohneEsr_auchOhne_Z53;
                                    if (IsActivateRaiffeisenZZT())
                                    {
                                        jobDatatype = DataType.camt_053_Raiff_mitDetails_ohneEsr_auchOhne_ZZT;
                                    }
                                    break;

                                default:
                                    // The c53 default covers every bc value absent from the lists
                                    // above, including values outside any range.
                                    jobDatatype = DataType.camt_053_c53;
                                    break;
                            }
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 244:
                            WriteLog($"Start download camt.054 as ZIP ({filename})");
                            // The camt.054 selection differs from camt.053 in three ways. bc 700
                            // gets camt_054_ZS2 instead of joining the shared list. bc 781 and
                            // 80000 are in the camt_054_z54 list. The default is camt_054_c54.
                            switch (bc)
                            {
                                case 1:
                                case 9000:
                                    jobDatatype = DataType.camt_054_mitTiff;
                                    break;

                                case 700:
                                    jobDatatype = DataType.camt_054_ZS2;
                                    break;

                                case 50:
                                case 230:
                                case 761:
                                case 765:
                                case 768:
                                case 769:
                                case 770:
                                case 777:
                                case 778:
                                case 781:
                                case 784:
                                case 787:
                                case 788:
                                case 789:
                                case 6300:
                                case 6313:
                                case 6342:
                                case 6363:
                                case 6374:
                                case 6670:
                                case 6807:
                                case 6830:
                                case 6888:
                                case 6900:
                                case 6920:
                                case 6955:
                                case 8389:
                                case 8393:
                                case 8394:
                                case 8395:
                                case 8440:
                                case 8519:
                                case 8521:
                                case 8704:
                                case 8733:
                                case 8805:
                                case 8821:
                                case 8838:
                                case 80000:
                                    // For example, bc 781 yields camt_054_z54 here, while for
                                    // camt.053 it falls to the c53 default because it is absent
                                    // from that list.
                                    jobDatatype = DataType.camt_054_z54;
                                    break;

                                default:
                                    // C54 as default
                                    jobDatatype = DataType.camt_054_c54;
                                    break;
                            }
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 247:
                            WriteLog($"Start download camt.052 as ZIP ({filename})");
                            // camt.052 has no mitTiff branch. The listed bc values, 80000
                            // included, get camt_052_z52 and all others camt_052_c52. The list
                            // differs from camt.053: 777 and 8805 are absent, so bc 777 yields
                            // camt_052_c52.
                            switch (bc)
                            {

                                case 50:
                                case 230:
                                case 700:
                                case 761:
                                case 765:
                                case 768:
                                case 769:
                                case 770:
                                case 778:
                                case 784:
                                case 787:
                                case 788:
                                case 789:
                                case 6300:
                                case 6313:
                                case 6342:
                                case 6363:
                                case 6374:
                                case 6670:
                                case 6807:
                                case 6830:
                                case 6888:
                                case 6900:
                                case 6920:
                                case 6955:
                                case 8389:
                                case 8393:
                                case 8394:
                                case 8395:
                                case 8440:
                                case 8519:
                                case 8521:
                                case 8704:
                                case 8733:
                                case 8821:
                                case 8838:
                                case 80000:
                                    jobDatatype = DataType.camt_052_z52;
                                    break;

                                default:
                                    // C52 as default
                                    jobDatatype = DataType.camt_052_c52;
                                    break;
                            }
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 248:
                            WriteLog("Start download HAC protocoll. (" + filename + ")");
                            // The HAC protocol is fetched with the V3 generic download rather than
                            // GenericDownload. No DataType is chosen, and jobDatatype keeps its
                            // EbicsV3 default.
                            tmpString = GenericDownloadV3(ref success, ref nodata);
                            WriteLog("End of dnld. (success: " + (success ? "true" : "false") + "; nodata: " + (nodata ? "true" : "false") + "; message: " + (tmpString.Length > 0 ? "empty" : tmpString));
                            tmpString = string.Empty;
                            break;

                        case 249:
                            WriteLog($"Start download MT566. ({filename})");
                            // Codes 249 through 257 each map to one fixed generic SWIFT download
                            // type, regardless of bc.
                            jobDatatype = DataType.GenericEbicsDownload_MT566;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 250:
                            WriteLog($"Start download MT320. ({filename})");
                            jobDatatype = DataType.GenericEbicsDownload_MT320;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 252:
                            WriteLog($"Start download MT330. ({filename})");
                            jobDatatype = DataType.GenericEbicsDownload_MT330;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 253:
                            WriteLog($"Start download MT350. ({filename})");
                            jobDatatype = DataType.GenericEbicsDownload_MT350;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 254:
                            WriteLog($"Start download MT590. ({filename})");
                            jobDatatype = DataType.GenericEbicsDownload_MT590;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 255:
                            WriteLog($"Start download MT900. ({filename})");
                            jobDatatype = DataType.GenericEbicsDownload_MT900;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 256:
                            WriteLog($"Start download MT910. ({filename})");
                            jobDatatype = DataType.GenericEbicsDownload_MT910;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 257:
                            WriteLog($"Start download MT300. ({filename})");
                            jobDatatype = DataType.GenericEbicsDownload_MT300;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 258:
                            WriteLog($"Start download MT940 SWIFT (known as MT940 over MT5xx). ({filename})");
                            // Code 258 uses MT940_SWIFT, which differs from the plain MT940 type
                            // the merge check looks for, so the merge never follows it.
                            jobDatatype = DataType.MT940_SWIFT;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 259:
                        case 138:
                            // Get EBICS order type from jobDetail param.
                            string ebicsOrderParamAsString;
                            bool isEbicsOrderParamDownload;
                            // Cases 259 and 138 read the job definition again to learn the
                            // direction, and the returned flag picks download or upload. For 259
                            // this is the first GetEbicsJob call in the job, since its order
                            // parameters came from ebicsV2OrderType.
                            GetEbicsJob(jobNr, modemIniString, out ebicsOrderParamAsString, out isEbicsOrderParamDownload);
                            if (isEbicsOrderParamDownload)
                            {
                                // jobDatatype is set to a generic marker type that no transfer
                                // call here receives. Only the merge check after the switch sees
                                // it, and it never matches MT940.
                                jobDatatype = DataType.GenericEbicsDownload;
                                WriteLog($"Start generic download ordertype {ebicsOrderParamAsString}. ({filename})");
                                // The download itself still goes through the V3 generic call,
                                // which takes its order from the ebicsOrderParams resolved at the
                                // start.
                                tmpString = GenericDownloadV3(ref success, ref nodata);
                                WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                                tmpString = string.Empty;
                                WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                                tmpString = string.Empty;
                            }
                            else
                            {
                                jobDatatype = DataType.GenericEbicsUpload;
                                WriteLog($"Start generic upload ordertype {ebicsOrderParamAsString}. ({filename})");
                                // The upload direction likewise uses the V3 generic upload, with
                                // the order type named in the log entry above.
                                tmpString = GenericUploadV3(ref success, ref nodata);
                                WriteLog($"End of upld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                                tmpString = string.Empty;
                            }
                            break;

                        case 260:
                            WriteLog($"Start download HPD bank parameters. ({filename})");
                            jobDatatype = DataType.HPD;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 261:
                            WriteLog($"Start download camt.054 (ZIP) ESR. ({filename})");
                            // For code 261 only bc 80000 differs, getting camt_054_Raiff_Zip_ESR.
                            // Every other value, 8805 included, gets camt_054_ZS2.
                            switch (bc)
                            {
                                case 8805:
                                    jobDatatype = DataType.camt_054_ZS2;
                                    break;
                                case 80000:
                                    jobDatatype = DataType.camt_054_Raiff_Zip_ESR;
                                    break;
                                default:
                                    jobDatatype = DataType.camt_054_ZS2;
                                    break;
                            }
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 262:
                            WriteLog($"Start download camt.054 (ZIP) LSV. ({filename})");
                            // Codes 262 to 264 each use one fixed camt.054 ZIP type for every bc
                            // value.
                            jobDatatype = DataType.camt_054_Z54_ZIP_LSV;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 263:
                            WriteLog($"Start download camt.054 (ZIP) Belastungsanzeigen. ({filename})");
                            jobDatatype = DataType.camt_054_Z54_ZIP_Belastungsanzeige;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 264:
                            WriteLog($"Start download camt.054 (ZIP) sonstige Gutschriften. ({filename})");
                            jobDatatype = DataType.camt_054_Z54_ZIP_Sonstige_Gutschrift;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 265:
                            WriteLog($"Start download LSV V11. ({filename})");
                            // Code 265 uses the LSV type for every bc value.
                            jobDatatype = DataType.LSV;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 266:
                            WriteLog($"Start download camt.054 ESR as XML ({filename})");
                            if (bc == 781)
                            {
                                jobDatatype = DataType.camt_054_z54;
                            }
                            else
                            {
                                jobDatatype = DataType.camt_054_z54;
                            }
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;

                        case 998: // Generic BTD / Download using adjustable job detail parameters (V3)
                            // Code 998 downloads with the V3 generic DataType. The log shows the
                            // jobDetail text that also supplied its order type at the start of the
                            // job.
                            WriteLog($"Start download using jobDetail:'{this.jobDetail}'. ({filename})");
                            jobDatatype = DataType.V3GenericEbicsDownload;
                            tmpString = GenericDownload(jobDatatype, ref success, ref nodata, true, out mt940AccountCount, out mt940AccountNumbers);
                            WriteLog($"End of dnld. (success: {(success ? "true" : "false")}; nodata: {(nodata ? "true" : "false")}; message: {(tmpString.Length > 0 ? "empty" : tmpString)}");
                            tmpString = string.Empty;
                            break;
                        // End: Document download orders.

                        default:
                            // Any code not listed throws. For example, 150 resolves its order
                            // parameters through the session-number path and then ends here if its
                            // transfer type matched none of the V3 branches.
                            throw new Exception($"Unknown job ({jobCode}).");
                    }
                }
                // success reflects the last transfer call. It was set to true at the start, so it
                // reads false only when a callee cleared it through its ref parameter.
                WriteLog((success ? "Job executed successful." : "Job executed NOT successful."));

                // Merge MT940 files if applicable (Settings/Address Book Entry).
                if (success && bc == 8525 && jobDatatype == DataType.MT940)
                {
                    // The merge runs only when three conditions hold: the job succeeded, bc is
                    // 8525, and jobDatatype is plain MT940. Only the default branch of case 200
                    // sets that type, so other codes never merge.
                    MergeBc2MT940(filename, bc);
                }

                if (isLastJob)
                {
                    // isLastJob only adds a log entry. This method makes no logout call of its
                    // own.
                    WriteLog("Execute 'Logout' / ..done.");
                }

                // Save data, if any
                if (string.IsNullOrEmpty(tmpString))
                {
                    // With no text to save, jobRcText becomes "No data." on success or errMsg on
                    // failure. errMsg was cleared at the start, so it stays empty unless something
                    // wrote to it during the job.
                    WriteLog("Got NO data.");
                    jobRcText = (success) ? "No data." : errMsg;
                }
                else
                {
                    // At most the first 300 characters appear in the log. A 1000-character result
                    // logs the length 1000 and characters 0 to 299.
                    WriteLog($"Got data: length {tmpString.Length}. ('{(tmpString.Length > 300 ? tmpString.Substring(0, 300) : tmpString)}'..)");
                    // SaveData stores the text and returns the file name it used.
                    string savedDataFileName = SaveData(tmpString);
                    // Only code 100 keeps that file name, in filenameDtaProtocol, for a later
                    // protocol display.
                    if (jobCode == 100)
                    {
                        // DtaLsvPlus job --> save DTA data file name for later "ShowDtaProtocol" call.
                        filenameDtaProtocol = savedDataFileName;
                    }
                    // This is the same success/errMsg choice as the no-data path, except that the
                    // success text is "Success".
                    jobRcText = (success) ? "Success" : errMsg;
                }
            }
            catch (Exception ex)
            {
                // jobRcText gets the message, a blank line, then ToString with its stack trace.
                // There is no rethrow, so the method continues to the result save after any
                // exception raised inside the try.
                jobRcText = ex.Message + "\r\n\r\n" + ex.ToString();
                WriteLog("Error. Exception: " + jobRcText);
            }

            //
            // Save job result.
            //
            SaveJobResult();
            // SaveJobResult runs just before this entry, after normal completion and after a
            // caught exception, but not after the early returns for a missing host row or a
            // contract dialog. The trailing line breaks separate this job's log from the next one.
            WriteLog("End NorviVo: Job result saved.\r\n------------\r\n\r\n");
        }

        #endregion
    }

}
