/*
 * Runs the download side of an EBICS client job: it turns a requested data type into an EBICS
 * order type, exchanges signed initialisation, transfer and confirmation requests with the bank
 * over HTTP, and stores the result through the job result, the log and the output file.
 * GenericDownload with a DataType picks the order type and decides between a single request and a
 * loop that downloads one file per request. It then calls the full GenericDownload overload, which
 * reads the contract through ReadDatabase and drives the segment exchange. The methods share the
 * instance fields filename, jobDetail, contractXml, contractPath, logPath and zvdfLog, and several
 * of them change filename, jobDetail, contractXml or zvdfLog for later calls. The helpers read job
 * settings from modem.ini text, look up host and session rows in the dataset, rewrite MT940 files
 * and open the contract dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace NorviVo
{
    internal partial class ClassEClientJob1
    {
        /// <summary>
        /// Returns order parameters for the first session-info row whose order type and host id
        /// match the arguments, or null when no row matches. Both comparisons trim and upper-case
        /// each side, so " sta " matches "STA".
        /// </summary>
        private ClassEbicsOrderParams GetOrderParamsFromV2OrderType(string orderType, DataSetEbicsClient.DataTableEbicsHostsRow bank)
        {
            ClassEbicsOrderParams orderPars = null;
            // The IsOrderTypeNull check comes first in the condition, so rows with no order type
            // are skipped before OrderType is read.
            var serverJob = (from sn in dataSetEbicsClient.EbicsServerIndividualSessionInfo
                             where (!sn.IsOrderTypeNull()      && sn.OrderType.Trim().ToUpper() == orderType.Trim().ToUpper())
                             where (sn.HostId.Trim().ToUpper() == bank.Id.Trim().ToUpper())
                             select sn).FirstOrDefault();
            if (serverJob != null)
            {
#pragma warning disable 0618
                orderPars = new ClassEbicsOrderParams(serverJob, filename);
#pragma warning restore 0618
            }
            return orderPars;
        }
        /// <summary>
        /// Same lookup as the order-type variant, but it matches the numeric Session column against
        /// jobCode and skips rows where Session is null. Returns null when nothing matches.
        /// </summary>
        private ClassEbicsOrderParams GetOrderParamsFromSessionNo(int jobCode, DataSetEbicsClient.DataTableEbicsHostsRow bank)
        {
            ClassEbicsOrderParams orderPars = null;
            var serverJob = (from sn in dataSetEbicsClient.EbicsServerIndividualSessionInfo
                             where (!sn.IsSessionNull() && sn.Session == jobCode)
                             where (sn.HostId.Trim().ToUpper() == bank.Id.Trim().ToUpper())
                             select sn).FirstOrDefault();
            if (serverJob != null)
            {
#pragma warning disable 0618
                orderPars = new ClassEbicsOrderParams(serverJob, filename);
#pragma warning restore 0618
            }
            return orderPars;
        }
        /// <summary>
        /// Returns the first host row whose Prpty_Iid equals bc written as a decimal string, for
        /// example 80000 becomes "80000". hostId only affects logging: the returned row is chosen
        /// by bc alone.
        /// </summary>
        private DataSetEbicsClient.DataTableEbicsHostsRow GetFinInstitute(int bc, string hostId)
        {
            // This stricter query, on bc and the exact, case-sensitive EbicsHostId, only decides
            // whether an info line is written. Its row is discarded.
            if ((from fis in dataSetEbicsClient.DataTableEbicsHosts
                 where (fis.Prpty_Iid == bc.ToString())
                 where (fis.EbicsHostId == hostId)
                 select fis).FirstOrDefault() == null)
            {
                WriteLog(string.Format("Info: GetFinInstitute({0}, '{1}') returns 0 rows.", bc, hostId));
            }
            // The row actually returned ignores hostId, so a bank whose host id differs from the
            // argument is still found. A null return is logged as an error, and the caller must
            // handle it.
            DataSetEbicsClient.DataTableEbicsHostsRow bank = (from fis in dataSetEbicsClient.DataTableEbicsHosts
                                                              where (fis.Prpty_Iid == bc.ToString())
                                                              select fis).FirstOrDefault();
            if (bank == null)
            {
                WriteLog(string.Format("Error: GetFinInstitute({0} /*, '{1}'*/) returns 0 rows too :-(.", bc, hostId));
            }
            return bank;
        }
        /// <summary>
        /// Assigns the same constant codes and text to all three outputs. Nothing is read from a
        /// response or from job state.
        /// </summary>
        internal void GetEbicsReturnCodes(out string reportTextCode, out string reportTextText, out string bodyReturnCode)
        {
            reportTextCode = "000000";
            reportTextText = "[EBICS_OK] - 'Fake'";
            bodyReturnCode = "000000";
        }
        /// <summary>
        /// Finds the line "&lt;jobNr&gt;.EBICS=&lt;value&gt;" in the modem.ini text and splits the
        /// value into a receive flag and an order type. If no line has that exact key, it throws.
        /// </summary>
        private void GetEbicsJob(int jobNr, string modemIniString,
            out string orderType, out bool isReveive)
        {
            // Turns CRLF and lone CR into LF, so the split below gives the same lines whatever
            // line endings the text uses.
            modemIniString = modemIniString.Replace("\r\n", "\n").Replace("\r\n", "\n").Replace("\r", "\n");
            // Each line is split at its first '=' into key and value; other lines are skipped.
            var modemIniParts = modemIniString.Split(new char[] { '\n' });
            // For jobNr 3 the key is "3.EBICS". The key must equal the text before '=' exactly, so
            // surrounding spaces or different case prevent a match.
            string startOfLine = string.Format("{0}.EBICS", jobNr);

            for (int i = 0; i < modemIniParts.Length; i++)
            {
                int eq = modemIniParts[i].IndexOf('=');
                // Only the first line with this key is used, and the method returns as soon as it
                // has been parsed.
                if (eq >= 0 && modemIniParts[i].Substring(0, eq) == startOfLine)
                {
                    string value = modemIniParts[i].Substring(eq + 1);
                    // Values shorter than 8 characters are rejected before the fixed-offset
                    // Substring calls below, and the exception names the key and the value.
                    if (value.Length < 8)
                    {
                        throw new Exception(string.Format(
                        "Invalid Modem.Ini entry: {0}={1}", startOfLine, value));
                    }
                    // isReveive is true only when the value starts with the upper-case text "RCV".
                    isReveive = value.Substring(0, 3) == "RCV";
                    // orderType drops the first four characters and the last one. For "RCV(STA)"
                    // (length 8) the call is Substring(4, 3), which gives "STA".
                    orderType = value.Substring(4, value.Length - 5);
                    return;
                }
            }
            // Reached only when no line carries the key. The out parameters are never assigned on
            // this path.
            throw new Exception(string.Format("Cannot find Modem.ini Entry {0}=...", startOfLine));
        }
        /// <summary>
        /// Reads the text after "&lt;jobNr&gt;.FTXPARAM=" on the first matching line. valnerelParam
        /// stays empty when there is no such line or nothing follows the '='.
        /// </summary>
        private void GetValnerelParam(int jobNr, string modemIniString, out string valnerelParam)
        {
            valnerelParam = string.Empty;
            modemIniString = modemIniString.Replace("\r\n", "\n").Replace("\r\n", "\n").Replace("\r", "\n");
            var modemIniParts = modemIniString.Split(new string[] { "\n" }, StringSplitOptions.None);
            string startOfLine = string.Format("{0}.FTXPARAM=", jobNr);

            for (int i = 0; i < modemIniParts.Length; i++)
            {
                // The line must be strictly longer than the prefix. A line such as "3.FTXPARAM="
                // with nothing after '=' is skipped and the search goes on, so a later line with a
                // value can still be used.
                if ((modemIniParts[i].Length > startOfLine.Length) && (modemIniParts[i].Substring(0, startOfLine.Length) == startOfLine))
                {
                    valnerelParam = modemIniParts[i].Substring(startOfLine.Length);
                    return;
                }
            }
        }
        /// <summary>
        /// Rewrites an MT940 file in place and puts the bank code in front of every account field
        /// (":25:") that has no '/' yet. Other lines are copied unchanged.
        /// </summary>
        private void MergeBc2MT940(string filename, int bc)
        {
            string data = string.Empty;
            // The file is read and written as Windows-1252 (code page 1252), so non-ASCII bytes
            // keep the same values when the file is written back.
            using (var fsr = new StreamReader(filename, Encoding.GetEncoding(1252)))
            {
                data = fsr.ReadToEnd();
            }
            // The split is on '\n' only, so any '\r' stays at the end of each part and is written
            // back as it was.
            var parts = data.Split(new string[] { "\n" }, StringSplitOptions.None);
            var sb = new System.Text.StringBuilder(data.Length + 1000);
            foreach (string part in parts)
            {
                // For bc 80000, ":25:12345678" becomes ":25:80000/12345678". A line that already
                // has a slash, or is 5 characters or shorter, is left as it is.
                if ((part.Length > 5) && (part.Substring(0, 4) == ":25:") && (part.IndexOf('/') < 0))
                {
                    sb.Append(part.Replace(":25:", string.Format(":25:{0}/", bc)) + "\n");
                }
                else
                {
                    // '\n' is added after every part, including the last one. A file that ended
                    // with '\n' therefore comes back with one more newline at the end.
                    sb.Append(part + "\n");
                }
            }
            // The old file is deleted before the new content is written. If the write fails, the
            // original content is gone.
            File.Delete(filename);
            using (var fsw = new StreamWriter(filename, false, Encoding.GetEncoding(1252)))
            {
                fsw.Write(sb.ToString());
            }
        }
        /// <summary>
        /// Decides between LsvPlus and Dta from the first three bytes of the current filename: the
        /// text "875" gives LsvPlus, and anything else gives Dta.
        /// </summary>
        private DataType GetDtaLsvPlusFileformat()
        {
            string sNumeric = null;
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                System.IO.BinaryReader br = new System.IO.BinaryReader(fs, System.Text.Encoding.Default);
                // ReadBytes returns fewer bytes for a file shorter than three bytes. The resulting
                // string cannot equal "875", so such files, empty ones included, count as Dta.
                byte[] fileBuffer = br.ReadBytes(3);
                br.Close();
                sNumeric = System.Text.ASCIIEncoding.ASCII.GetString(fileBuffer);
            }
            if (sNumeric == "875")
            {
                return DataType.LsvPlus;
            }
            else
            {
                return DataType.Dta;
            }
        }
        /// <summary>
        /// Shows the contract dialog modally with the current job fields, then saves through one of
        /// two form methods once the dialog is closed. Any exception is shown in a message box and
        /// not rethrown, and the return value is always an empty string.
        /// </summary>
        private string DisplayContractDlg(bool isValnerelCh)
        {
            try
            {
                int bc = -1;
                // bc is looked up only for isValnerelCh; otherwise -1 is passed to the dialog.
                if (isValnerelCh)
                    bc = GetBcFromDBPath();
                // The dialog language comes from the command line. A null result means no
                // supported language argument was found.
                var frm = new FormEbicsContract1(GetLanguage());
                frm.SetJobParameter(jobNr, jobCode, jobDetail, contractXml, filename, modemIniString, bc, logPath, contractPath, logFileFullPath, valnerelInstallPath);
                frm.ShowDialog();
                // The save target depends only on isValnerelCh, not on how the dialog was closed:
                // false saves with SaveContractInValnerelDb, true with
                // SaveContractDetailsInSwoxDll.
                if (!isValnerelCh)
                {
                    frm.SaveContractInValnerelDb();
                }
                else
                {
                    frm.SaveContractDetailsInSwoxDll();
                }
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is shown to the user. The method
                // then returns normally.
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return string.Empty;
        }
        /// <summary>
        /// Looks through the process arguments for one starting with "-1=" and maps its next two
        /// letters, in any case, to a culture name. For example "-1=FR" gives "fr-FR". Unknown
        /// codes are skipped and the scan continues, and null is returned when nothing matches.
        /// </summary>
        private string GetLanguage()
        {
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                // Environment.GetCommandLineArgs also returns the executable path as its first
                // element. That element only matches if it happens to start with "-1=".
                if ((arg.Length >= 5) && (arg.Substring(0, 3) == "-1="))
                {
                    switch (arg.Substring(3, 2).ToLower())
                    {
                        case "de":
                            return "de";
                        case "en":
                            return "en";
                        case "fr":
                            return "fr-FR";
                        case "it":
                            return "it";
                        default:
                            break;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Reads the bank code from the name of the last folder in contractPath. A path ending in
        /// "\12345" gives 12345, while an empty name or a name that is not a number gives -1.
        /// </summary>
        private int GetBcFromDBPath()
        {
            var dbPath = new System.IO.DirectoryInfo(contractPath).Name;
            if (string.IsNullOrEmpty(dbPath))
                return -1;
            try
            {
                // Convert.ToInt32 throws for text that is not a number and for values outside the
                // Int32 range. Both cases are caught below and give -1.
                return Convert.ToInt32(dbPath);
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Returns at once when localJob_doNotSave is set. Otherwise it waits in steps of 100 ms
        /// for as long as the native job state reads 3, and there is no upper limit on the wait.
        /// </summary>
        private void SaveJobResult()
        {
            if (localJob_doNotSave)
            {
                return;
            }

            int jobState = ClassNativeMethods.GetEbicsJobState();
            while (jobState == 3)
            {
                Thread.Sleep(100);
                jobState = ClassNativeMethods.GetEbicsJobState();
            }
        }
        /// <summary>
        /// Sends received data to a writer chosen by jobCode: 100 logs the data and saves it as a
        /// numbered XML file, and 200 or 201 append it to filename. For any other code nothing is
        /// written, and the result is an empty path.
        /// </summary>
        private string SaveData(string data)
        {
            string resultFile = string.Empty;
            switch (jobCode)
            {
                case 100:
                    WriteLog("Protocol:\r\n" + data);
                    resultFile = SaveXmlFileAsDtaPtk(data);
                    break;
                case 200:
                case 201:
                    resultFile = SaveAsciiFile(data);
                    break;
                default:
                    break;
            }
            return resultFile;
        }
        private string SaveXmlFileAsDtaPtk(string data)
        {
            var fi = new FileInfo(filename);
            // For filename "C:\in\job.dat" the candidates are "C:\in\ALV.job.dat.000.xml",
            // "...001.xml" and so on. The "000" format pads to three digits and grows past 999.
            string filenamePattern = Path.Combine(fi.DirectoryName, "ALV." + fi.Name + ".{0}.xml");
            int i = 0;
            string lvlFileName = string.Empty;
            // The loop stops at the first name that does not exist or when the counter reaches its
            // cap. At the cap, the last name is used even if that file exists, and Save then
            // overwrites it.
            do
            {
                lvlFileName = string.Format(filenamePattern, i.ToString("000"));
                i++;
            } while (File.Exists(lvlFileName) && (i < 999999));
            var xd = new XmlDocument();
            // LoadXml throws on text that is not well-formed XML. The exception reaches the
            // caller, and no file is written.
            xd.LoadXml(data);
            xd.Save(lvlFileName);
            return lvlFileName;
        }
        /// <summary>
        /// Appends the data to filename as Windows-1252 text. The file is created if it does not
        /// exist, and the same path is returned.
        /// </summary>
        private string SaveAsciiFile(string data)
        {
            var st = new StreamWriter(filename, true, Encoding.GetEncoding(1252));
            st.Write(data);
            st.Close();
            st.Dispose();
            return filename;
        }
        internal string GetJobLogPath()
        {
            return logPath;
        }
        /// <summary>
        /// Writes one line to the day log, whose path is built the first time it is needed and then
        /// reused.
        /// </summary>
        private void WriteLog(string logLine)
        {
            if (string.IsNullOrEmpty(zvdfLog))
            {
                // On the 7th of the month the name is "ZVDF_07.Log.Txt" under logPath. Because
                // zvdfLog is cached, a process that runs past midnight keeps writing to the file
                // of the day it started.
                zvdfLog = Path.Combine(logPath, "ZVDF_" + DateTime.Today.Day.ToString("00") + ".Log.Txt");
            }
            ClassLogger.WriteLog(logLine, zvdfLog);
        }
        /// <summary>
        /// Without valnerelDbPath, the stored contract path is used, or the default file in
        /// contractPath. With valnerelDbPath, the file must exist in that folder, otherwise an exception
        /// is thrown.
        /// </summary>
        private ClassClientConfiguration ReadDatabase(string valnerelDbPath = null)
        {
            // A local copy is used, so a request with valnerelDbPath never changes the contractXml
            // field.
            string lContractXml = contractXml;
            var isValnerelRequest = !string.IsNullOrWhiteSpace(valnerelDbPath);
            if (!isValnerelRequest)
            {
                // The default contract file is only looked for when no contract path is stored
                // yet. If it is missing, lContractXml stays empty and the length check below
                // throws.
                if (string.IsNullOrEmpty(lContractXml))
                {
                    var fileName = Path.Combine(contractPath, "SELLAZA.Ebics.001.xml");
                    if (File.Exists(fileName))
                        lContractXml = fileName;
                }
            }
            else
            {
                lContractXml = Path.Combine(valnerelDbPath, "SELLAZA.Ebics.001.xml");
                if (!File.Exists(lContractXml))
                    throw new FileNotFoundException("Cannot find EBICS DB of technical user.", lContractXml);
            }
            // Any usable path ends in ".xml", so it must be longer than 4 characters. This check
            // also keeps the Substring below from getting a negative length.
            if (lContractXml.Length <= 4)
            {
                throw new Exception("Invalid contract. E.g. the contract is not in the correct initialized state.\r\n\t(contractPath: '" + contractPath + "'; contractXml: '" + lContractXml + "')");
            }
            // The configuration is given the path without its last four characters, so
            // "C:\c\SELLAZA.Ebics.001.xml" becomes "C:\c\SELLAZA.Ebics.001".
            var cltCfg = new ClassClientConfiguration(lContractXml.Substring(0, lContractXml.Length - 4));
            cltCfg.LoadConfigData();
            // Only the normal contract path is stored back into contractXml, so later calls skip
            // the default-file lookup. The technical user's path is never stored.
            if (!isValnerelRequest)
            {
                contractXml = lContractXml;
            }
            return cltCfg;
        }
        /// <summary>
        /// Maps dataType to an EBICS order type, plus an FDL file format and a longer timeout for
        /// some types. It then either downloads everything in one request or loops with one file
        /// per request, depending on jobDetail. Unknown types are reported as result 9, and the
        /// error text is returned.
        /// </summary>
        private string GenericDownload(DataType dataType, ref bool success, ref bool nodata, bool isPrimayJob,
                                        out int secondJobRc, out string secondJobErrMsg)
        {
            // Several cases below use the older X-prefixed order type before this fixed date and
            // the Z-prefixed one from that date on, comparing with today's local date.
            DateTime transitionDate = new DateTime(2017, 4, 10);

            // These defaults stay in place when the single-request or loop path leaves them
            // unchanged. Callers that run a secondary job read them afterwards.
            secondJobRc = -1;
            secondJobErrMsg = "No second error message defined.";

            int timeoutMilliseconds = -1;
            string orderType = string.Empty;

            string fdlFileformat = string.Empty, errMsg = string.Empty;

            EbicsDialect eduDialect;
            string ctryCode;
            // The dialect and country code come from the bank code field bc. With the French
            // dialect, some statement types are sent as "FDL" with a file format, and the others
            // keep their own order type.
            eduDialect = ClassFrenchDialect.GetEbicsDialect(bc, out ctryCode);

            switch (dataType)
            {
                case ClassEClientJob1.DataType.MT940: // Kontoauszug
                    if (eduDialect == EbicsDialect.french)
                    {
                        orderType = "FDL";
                        fdlFileformat = ClassFrenchDialect.GetEbicsFxlFileFormat(bc, DataType.MT940);
                    }
                    else
                        orderType = "STA";
                    break;
                case ClassEClientJob1.DataType.MT940_ZK3: // Girokontostand
                    orderType = "ZK3";
                    break;
                case ClassEClientJob1.DataType.MT940_ZB2:
                    orderType = "ZB2";
                    break;
                case ClassEClientJob1.DataType.mt90_mitTiff:
                    orderType = "ZZ9";
                    break;
                case ClassEClientJob1.DataType.MT940_Multibanking_ZST:
                    orderType = "ZST";
                    break;
                case ClassEClientJob1.DataType.MT942_Multibanking_ZVM:
                    orderType = "ZVM";
                    break;
                case ClassEClientJob1.DataType.MT942Intra:
                    orderType = "VMK";
                    break;
                case ClassEClientJob1.DataType.MT942Intra_ZB3:
                    orderType = "ZB3";
                    break;
                case ClassEClientJob1.DataType.MT942Intra_ZK4:
                    orderType = "ZK4";
                    break;
                case ClassEClientJob1.DataType.MT942Vm: // Multi-Bank-Kontovormerkung-Datei
                    orderType = "ZB1";
                    break;
                case ClassEClientJob1.DataType.MT571:
                    orderType = "WPC";
                    break;
                case ClassEClientJob1.DataType.MT300: // Devisengeschäfte
                    orderType = "ZD2";
                    break;
                case ClassEClientJob1.DataType.MT320: // Geldhandel
                    orderType = "ZD3";
                    break;
                case ClassEClientJob1.DataType.MT330: // Anforderung Rückbestätigungen
                    orderType = "ZD4";
                    break;
                case ClassEClientJob1.DataType.MT350: // Meldesystem
                    orderType = "ZD5";
                    break;
                case ClassEClientJob1.DataType.MT513: // Avisdatei
                    orderType = "ZD2";
                    break;
                case ClassEClientJob1.DataType.MT515_ZAG: // Ausstehende Aufträge
                    orderType = "ZAG";
                    break;
                case ClassEClientJob1.DataType.MT515_ZW1: // Valoravis
                    orderType = "ZW1";
                    break;
                case ClassEClientJob1.DataType.MT535_ZW2:
                    orderType = "ZW2";
                    break;
                case ClassEClientJob1.DataType.MT536:
                    orderType = "ZW3";
                    break;
                case ClassEClientJob1.DataType.MT566:
                    orderType = "ZW4";
                    break;
                case ClassEClientJob1.DataType.MT590:
                    orderType = "ZW5";
                    break;
                case ClassEClientJob1.DataType.MT900: // Transaktionsbestätigung belastet
                    orderType = "ZK1";
                    break;
                case ClassEClientJob1.DataType.MT910: // Transaktionsbestätigung gutgeschrieben
                    orderType = "ZK2";
                    break;
                case ClassEClientJob1.DataType.Esr:
                    orderType = "ZB6";
                    break;
                case ClassEClientJob1.DataType.Esr_ZK5: // ISR-/ESR-Abrechnungsdatei
                    orderType = "ZK5";
                    break;
                case ClassEClientJob1.DataType.LSV_Rekap_ZL1: // LSV - Rekapitulation
                    orderType = "ZL1";
                    break;
                case ClassEClientJob1.DataType.LSV_Notfication_ZL2: // LSV-Notifikation
                    orderType = "ZL2";
                    break;
                case ClassEClientJob1.DataType.Lsv_V11: // LSV+ Geschäftsvorfall
                    orderType = "ZZL";
                    // For this type, bank code 80000 uses "XB6" before the transition date and
                    // "ZZL" from then on. Every other bank always uses "ZZL".
                    if ((bc == 80000) && ((DateTime.Today < transitionDate)))
                    {
                        orderType = "XB6";
                    }
                    break;
                case ClassEClientJob1.DataType.Devisen: // DKI - Devisenkursinformationen
                    orderType = "DKI";
                    break;
                case ClassEClientJob1.DataType.Devisen_ZX1: // Datei mit offenen Aufträgen (Devisenkursinformationen)
                    orderType = "ZX1";
                    break;
                case ClassEClientJob1.DataType.FT63: // Datei mit Batchinformationen
                    orderType = "ZD1";
                    break;
                case ClassEClientJob1.DataType.HAC: // HAC- Archiv-Datei (ESR/POST)
                    orderType = "HAC";
                    break;
                case ClassEClientJob1.DataType.HPD: // Lagen HPD-PTK
                    orderType = "HPD";
                    break;
                case ClassEClientJob1.DataType.MT535: // Depotart des Kunden
                    orderType = "WPC";
                    break;
                case ClassEClientJob1.DataType.DownloadUsingJobDetail: // Abholung nicht druckbar
                    orderType = GetOrderTypeFromJobDetail();
                    break;
                case DataType.DtaOhneUnterschrift:  // customer stmt. no sig. verific.
                    orderType = "ZN1";
                    break;
                case DataType.Dta:  // customer, cash mgmt. stmt.
                    orderType = "ZN2";
                    break;
                case DataType.MT101:                // ISO20022 payment
                    orderType = "ZN5";
                    break;
                case DataType.LsvPlus:              // ISO20022 direct debit
                    orderType = "ZN7";
                    break;
                case DataType.EDoc:                 // Standard XML-Format
                    orderType = "ZDF";
                    timeoutMilliseconds = 600000;   // 10 minutes for ZDF which might be larger than 1 MB
                    break;
                case DataType.EDoc_ZIP:             // Standard XML-Format
                    orderType = "ZIP";
                    timeoutMilliseconds = 600000;   // 10 minutes for ZIP which might be larger than 1 MB
                    break;
                case DataType.pain002_ch:           // Ackno-/Data-Report 
                    // Bank code 8836 and any bank code above 99999 use "CRC", and all others use
                    // "Z01". For example, bc 100000 gives "CRC".
                    if (bc == 8836) {
                        orderType = "CRC";
                    } else if (bc > 99999) {
                        orderType = "CRC";
                    } else {
                        orderType = "Z01";
                    }
                    break;
                case ClassEClientJob1.DataType.camt_053_c53: // Raiffeisendatei camt.053
                    if (eduDialect == EbicsDialect.french)
                    {
                        orderType = "FDL";
                        fdlFileformat = ClassFrenchDialect.GetEbicsFxlFileFormat(bc, DataType.camt_053_c53);
                    }
                    else
                        orderType = "C53";
                    break;
                case DataType.camt_053_z53:         // Electronic bank account stmnt. (ISO20022 camt053)
                case DataType.camt_053_Raiff_mitDetails_ohneEsr_auchOhne_Z53:  // Raiffeisendatei mit Details, ohne ESR, auch ohne ZIP
                    if (eduDialect == EbicsDialect.french)
                    {
                        orderType = "FDL";
                        fdlFileformat = ClassFrenchDialect.GetEbicsFxlFileFormat(bc, DataType.camt_053_z53);
                    }
                    else
                        orderType = "Z53";
                    break;
                case DataType.camt_053_Raiff_mitDetails_ohneEsr_auchOhne_ZZT:  // Raiffeisendatei mit Details, ohne ESR, auch ohne ZIP
                    orderType = "ZZT";
                    break;
                case DataType.camt_053_mitTiff:     // ISO 20022 camt.053
                    orderType = "ZZ3";              // Raiffeisen bank
                    timeoutMilliseconds = 600000;   // 10 minutes for ZZ3 which might be larger than 1 MB
                    break;
                case DataType.camt_054_mitTiff:     // TA Multibanking benefit
                    orderType = "ZZ4";              // Raiffeisen bank
                    timeoutMilliseconds = 600000;   // 10 minutes for ZZ4 which might be larger than 1 MB
                    break;
                case DataType.camt_054_ZS2:         // TA Multibanking benefit
                    orderType = "ZS2";              // Raiffeisen bank
                    break;
                case DataType.camt_052_c52:         // camt 052 Inter day info
                    orderType = "C52";
                    break;
                case DataType.camt_052_z52:         // camt 052 Inter day info
                    orderType = "Z52";
                    break;
                case DataType.camt_054_c54:         // camt 054 credit info
                    orderType = "C54";
                    break;
                case DataType.camt_054_z54:         // camt 054 credit info (EPC notification)
                    orderType = "Z54";
                    break;
                case DataType.camt_052_Raiff_mitDetails_ohneEsr:  // Raiffeisendatei mit Details, ohne ESR
                    // Each of these cases picks between an older and a newer order type only by
                    // comparing today's date with transitionDate. The bank code plays no part
                    // here.
                    if (DateTime.Today < transitionDate) {
                        orderType = "X2A"; // German: BTS 52-1 bzw. 52-I
                    } else {
                        orderType = "ZZB";
                    }
                    break;
                case DataType.camt_052_Raiff_ohneDetails_ohneEsr_auchOhne:
                    if (DateTime.Today < transitionDate) {
                        orderType = "X2D"; // German: BTS 52-2 bzw. 52-II
                    } else {
                        orderType = "ZZC";
                    }
                    break;
                case DataType.camt_052_Raiff_ohneDetails_ohneEsr:
                    if (DateTime.Today < transitionDate) {
                        orderType = "X2E"; // German: BTS 52-3 bzw. 52-III
                    } else {
                        orderType = "ZZD";
                    }
                    break;
                case DataType.camt_053_Raiff_mitDetails_ohneEsr:  // Raiffeisendatei mit Details, ohne ESR
                    if (DateTime.Today < transitionDate) {
                        orderType = "X3A"; // German: BTS 53-1 bzw. 53-I
                    } else {
                        orderType = "ZZE";
                    }
                    break;
                case DataType.camt_053_Raiff_ohneDetails_ohneEsr_auchOhne:
                    if (DateTime.Today < transitionDate) {
                        orderType = "X3B"; // German: BTS 53-2 bzw. 53-II
                    } else {
                        orderType = "ZZF";
                    }
                    break;
                case DataType.camt_053_Raiff_ohneDetails_ohneEsr:
                    if (DateTime.Today < transitionDate) {
                        orderType = "X3C"; // German: BTS 53-3 bzw. 53-III
                    } else {
                        orderType = "ZZG";
                    }
                    break;
                case DataType.camt_054_Raiff_Zip_ESR:
                    if (DateTime.Today < transitionDate) {
                        orderType = "C54"; // German: BTS 54-4 bzw. 54-IV
                    } else {
                        orderType = "Z54";
                    }
                    break;
                case DataType.camt_054_Raiff_Zip_LSV:
                    if (DateTime.Today < transitionDate) {
                        orderType = "X4C"; // German: BTS 54-3 bzw. 54-III
                    } else {
                        orderType = "ZZQ";
                    }
                    break;
                case DataType.camt_054_Raiff_Zip_Belastungen:
                    if (DateTime.Today < transitionDate) {
                        orderType = "X4A"; // German: BTS 54-1 bzw. 54-I
                    } else {
                        orderType = "ZZJ";
                    }
                    break;
                case DataType.camt_054_Raiff_Zip_SonsGutschr:
                    if (DateTime.Today < transitionDate) {
                        orderType = "X4B"; // German: BTS 54-2 bzw. 54-II
                    } else {
                        orderType = "ZZK";
                    }
                    break;
                // Unknown types return before any network access. A primary job stores rc 9
                // through SaveJobResult, and a secondary job reports it only in the out values.
                default:
                    success = false;
                    nodata = true;
                    errMsg = string.Format("Unknown 'dataType': {0}", dataType.ToString());

                    if (isPrimayJob)
                    {
                        SaveJobResult(9, errMsg);
                    }
                    else
                    {
                        secondJobRc = 9;
                        secondJobErrMsg = errMsg;
                    }
                    WriteLog(errMsg);
                    return errMsg;
            }

            // "0:PTK" is rewritten to "1:PTK" in the field itself. That job detail therefore
            // always takes the single-request path below, and later calls see the changed value.
            if (jobDetail == "0:PTK")
            {
                jobDetail = "1:PTK";
                WriteLog("NorviVo change jobDetail from '0:PTK' to '0:PTK' to avoid endless loop.");
            }

            var bParamIsEmpty = string.IsNullOrEmpty(jobDetail) ? "true" : "false";
            var bFirstIsOne = string.IsNullOrEmpty(jobDetail) ? "-" : ((jobDetail[0] == '1') ? "true" : "false");
            WriteLog(string.Format("jobDetail is empty: {0}; jobDetail[0] == '1': {1}", bParamIsEmpty, bFirstIsOne));
            // An empty jobDetail, or one whose first character is '1', runs one request with
            // append false. Any other first character, such as '0', runs the per-file loop.
            if (string.IsNullOrEmpty(jobDetail) || (jobDetail[0] == '1'))
            {
                WriteLog("Downlaod Type: Receive all data over one request.");
                return GenericDownload(eduDialect, orderType, fdlFileformat, ctryCode, ref success, ref nodata, isPrimayJob, false, out secondJobRc, out secondJobErrMsg, timeoutMilliseconds, false);
            }
            else
            {
                // lSuccess and lNodata hold the result of one loop pass, while success and nodata
                // collect the totals for the caller.
                bool lSuccess = false;
                bool lNodata = true;
                string results = string.Empty;

                int i = 0;
                do
                {
                    lSuccess = false;
                    lNodata = true;

                    WriteLog(string.Format("Download Type: Receive one file only with one request. Loop: {0}", i));

                    // wenn das File bereits 'XYZ.000' benannt ist, dann finde eine passende Erweiterung
                    if (File.Exists(filename))
                    {
                        // Only a file that already exists is renamed. If filename does not exist
                        // yet, this pass downloads into it as it is.
                        var fi = new System.IO.FileInfo(filename);
                        // The rename applies only to a three-digit extension such as ".000" or
                        // ".042". The first four characters after the base name are replaced, so
                        // "STA.000" leads to tries of "STA.000", "STA.001" and so on.
                        if (fi.Extension == ".000" || IsExtension3Numeric(fi.Extension))
                        {
                            // finde eine passende Erweiterung
                            string filenamePattern = Path.Combine(fi.DirectoryName, fi.Name.Substring(0, fi.Name.Length - 4) + ".{0}");
                            // Takes the first free name from 000 to 9999 and stores it in the
                            // filename field, so the next pass and any later method call use it.
                            // From 1000 on the number has four digits.
                            int j = 0;
                            while (j <= 9999)
                            {
                                string lvl = string.Format(filenamePattern, j.ToString("000"));
                                if (!File.Exists(lvl))
                                {
                                    filename = lvl;
                                    break;
                                }
                                j++;
                            }
                            // If every candidate exists, the first pass still downloads into the
                            // unchanged filename, and later passes end the loop instead.
                            if ((j > 9999) && (i > 0))
                                break;
                        }
                        else
                        {
                            // An existing file without a numeric extension can only be written on
                            // the first pass. Later passes stop, so the first result is not
                            // written over.
                            if (i > 0)
                                break;
                        }
                    }

                    // Every pass after the first sets append to true. The error texts of all
                    // passes are joined into results.
                    results += GenericDownload(eduDialect, orderType, fdlFileformat, ctryCode, ref lSuccess, ref lNodata, isPrimayJob, false, out secondJobRc, out secondJobErrMsg, timeoutMilliseconds, (i > 0));
                    success = lSuccess;
                    // nodata is only updated while it is still true. Once any pass has received
                    // data, it stays false, while success always holds the last pass's value.
                    if (nodata)
                    {
                        nodata = lNodata;
                    }
                    // The loop goes on only while the last pass both succeeded and received data.
                    // A "no data" or failed pass ends it.
                    i++;
                } while (!(lNodata) && (lSuccess));
                return results;
            }
        }
        /// <summary>
        /// True only for a four-character extension made of a dot and three digits, such as ".123".
        /// ".12a" and ".1234" give false. Char.IsDigit also accepts Unicode decimal digits from
        /// other scripts.
        /// </summary>
        private bool IsExtension3Numeric(string ext)
        {
            if (ext.Length != 4)
                return false;
            if (ext[0] != '.')
                return false;

            for (int i = 1; i <= 3; i++)
            {
                if (!Char.IsDigit(ext[i]))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Runs a download with the German dialect, no FDL file format and country "DE". All other
        /// arguments are passed through unchanged.
        /// </summary>
        private string GenericDownload(string orderType, ref bool success, ref bool nodata, bool isPrimayJob, 
                                       bool useTransportSignatureOnly, out int secondJobRc, out string secondJobErrMsg, int reqMillisecsTimeout, bool append)
        {
            return GenericDownload(EbicsDialect.german, orderType, string.Empty, "DE", ref success, ref nodata, 
                                   isPrimayJob, useTransportSignatureOnly, out secondJobRc, out secondJobErrMsg, reqMillisecsTimeout, append);
        }
        /// <summary>
        /// Performs one complete EBICS download: it loads the contract, sends a signed
        /// initialisation request, keeps sending transfer requests until all segments have arrived,
        /// and then sends a signed confirmation. Results go to SaveJobResult for a primary job and
        /// to the out values for a secondary job.
        /// </summary>
        private string GenericDownload(ClassEClientJob1.EbicsDialect ebicsDialect, string orderType, string fdlFileformat,
            string countryCode, ref bool success, ref bool nodata, bool isPrimayJob, 
            bool useTransportSignatureOnly, out int secondJobRc, out string secondJobErrMsg, int reqMillisecsTimeout, bool append)
        {
            string errMsg = string.Empty;
            // isPrimaryJob == false: FireAndForget job
            secondJobRc = -1;
            secondJobErrMsg = "No second error message defined.";

            if (string.IsNullOrEmpty(zvdfLog))
            {
                zvdfLog = Path.Combine(logPath, "ZVDF_" + DateTime.Today.Day.ToString("00") + ".Log.Txt");
            }

            // "ZDF" always gets 10 minutes, whatever timeout the caller passed.
            if (orderType == "ZDF")
                reqMillisecsTimeout = 600000;   // 10 minutes for ZDF which might be larger than 1 MB

            bool isTechUser;
            string systemId, clientCertPath;
            // When a technical user is set, its configuration is read from the folder in
            // clientCertPath. Its HIA authentication keys then sign the requests, while all other
            // keys come from the normal contract.
            isTechUser = GetSystemIdParameter(out systemId, out clientCertPath);

            try
            {
                ClassClientConfiguration cltCfgTechUser = null;
                if (isTechUser)
                    cltCfgTechUser = ReadDatabase(clientCertPath);
                var cltCfg = ReadDatabase();

                string bic, ptk, dnsName, urlPath;
                int ptkPort;
                string hostId, partnerId, userId;
                int secureProtocol;
                string clientCertPwd;
                SignVersion signVersion;
                // If the contract parameters cannot be read, the result is stored with
                // SaveJobResult even for a secondary job, and secondJobRc stays -1.
                if (!cltCfg.GetContractParameters(zvdfLog,
                    out bic, out ptk, out dnsName, out urlPath, out ptkPort, out hostId, out partnerId, out userId,
                    out secureProtocol, out clientCertPwd, out signVersion))
                {
                    success = false;
                    nodata = true;
                    errMsg = string.Format("Cannot find EBICS contract.");

                    SaveJobResult(9, errMsg);
                    WriteLog(errMsg);

                    return errMsg;
                }

                WriteLog(string.Format("DwnLd '{0}'\r\n\tPtk: {1}\r\n\tDNS/Path: {2}/{3}:{4}\r\n\tHostId: {5}\r\n\tP/U-Id: {6}/{7}\r\n\tBIC: {8}\r\n\tSign Version: {9}",
                    orderType, ptk, dnsName, urlPath, ptkPort, hostId, partnerId, userId, bic, signVersion.ToString()));

                // Only the value 5 lets the download go on. Any other value ends it with result 9
                // before any request is sent.
                switch (secureProtocol)
                {
                    case 5:
                        break;
                    default:
                        success = false;
                        nodata = true;
                        errMsg = string.Format("Invalid 'initState': {0}", secureProtocol);

                        if (isPrimayJob)
                        {
                            SaveJobResult(9, errMsg);
                        }
                        else
                        {
                            secondJobRc = 9;
                            secondJobErrMsg = errMsg;
                        }
                        WriteLog(errMsg);

                        return errMsg;
                }

                var signing = new ClassXmlSigning(cltCfg.keysIni, isTechUser ? cltCfgTechUser.keysHiaAuth : cltCfg.keysHiaAuth, clientCertPwd);

                ClassResponseTypeDwnldInitialisationData resp = null;
                string dwnSegment, resultCode;
                bool isSegmentDownloadComplete;
                int numberOfSegments = 0;
                int transactionId = 0;

                string reqXml, respXml;

                // VALNEREL Parameter von modem.ini nach .. aber nur wenn die als FTXPARAM für den Job dasteht
                string valnerelParam;
                // The FTXPARAM value for this job, or an empty string, goes into the
                // initialisation request.
                GetValnerelParam(jobNr, modemIniString, out valnerelParam);

                var req = new ClassReqInitialisationData(hostId, partnerId, userId, ebicsDialect,
                    orderType, fdlFileformat,
                    countryCode,
                    cltCfg, clientCertPwd, valnerelParam, true, true, useTransportSignatureOnly);
                if (isTechUser)
                    req.SetTechUser(systemId);
                req.CreateXml(out reqXml);

                do
                {
                    // "HEV" requests are sent unsigned and without key digests. Every other order
                    // type is signed again before each send.
                    if (orderType != "HEV")
                    {
                        // numberOfSegments is still 0 before the first response, so the bank key
                        // digests go only into the initialisation request. Transfer requests are
                        // signed without them.
                        if (numberOfSegments == 0)
                        {
                            req.AddBankPubKeyDigests(ref reqXml);
                        }

                        // sign message: write SignatureValue in 'SignedInfo' of 'AuthSignature' and attach 'Signed Info' in 'AuthSignature'
                        signing.SignEbicsRequest(reqXml, out reqXml);
                    }

                    // the request is now prepared to be send
                    WriteLog(string.Format("Request: '{0}'", reqXml));

                    // Test: the request is valid
                    var test = new ClassTestEbicsMessage1(reqXml);
                    // The validation objects only analyse and display the message. Their result
                    // does not stop the request from being sent.
                    test.AnalyseMessage();
                    test.DisplayDebugResult(string.Format("Validation Result: Generic Download Message '{0}' to send.", orderType));

                    // send out the request
                    var http = new ClassHttp();
                    // A negative timeout is passed on as it is when the data type did not set one.
                    http.Post(ptk, dnsName, ptkPort, urlPath, reqXml, out respXml, reqMillisecsTimeout, zvdfLog);

                    // Test: the response is valid
                    var test1 = new ClassTestEbicsMessage1(respXml);
                    test1.AnalyseMessage();
                    test1.DisplayDebugResult(string.Format("Validation Result: Response on Generic Download Message '{0}.", orderType));

                    // the response is now avaliable to be parsed
                    WriteLog(string.Format("Response: '{0}'", respXml));

                    // HEV request ends here, no transmit needed
                    if (orderType == "HEV")
                    {
                        // An "HEV" exchange ends after the first response. No response is parsed,
                        // and no job result or out value is set apart from the defaults.
                        return string.Empty;
                    }

                    // One response object is created with the configurations and then reloaded for
                    // each later segment, so its state carries over between segments.
                    if (resp == null)
                        resp = new ClassResponseTypeDwnldInitialisationData(respXml, cltCfg, cltCfgTechUser, isTechUser, hostId, clientCertPwd);
                    else
                        resp.LoadResponseXml(respXml);

                    // prepare to transmit the second request
                    resp.ParseResponse(filename);
                    if (string.IsNullOrEmpty(resp.SignProofString))
                        WriteLog("Signature: OK");
                    else
                        WriteLog(string.Format("Signed Fragment: '{0}'", resp.SignProofString));

                    int numberOfSegmentsBcd;
                    // Reads the result code, the current segment, the segment count, the
                    // transaction id and the completion flag from the parsed response. append is
                    // passed through to it.
                    resultCode = DesplayResponseDetail(orderType, out dwnSegment, out numberOfSegmentsBcd, out numberOfSegments, out transactionId, out isSegmentDownloadComplete, resp, append);
                    // The exchange stops when the download is complete, when the result code is
                    // not zero, or when no segment came back. Convert.ToInt32 throws on a code
                    // that is not a number, and the catch below then reports result 9.
                    if ((isSegmentDownloadComplete) || (Convert.ToInt32(resultCode) != 0) || string.IsNullOrEmpty(dwnSegment))
                    {
                        break;
                    }
                    else
                    {
                        // The next transfer request asks for segment numberOfSegments + 1 within
                        // the same transactionId.
                        req.CreateTransferXml(dwnSegment, numberOfSegments + 1, transactionId, out reqXml);
                    }
                } while (!(isSegmentDownloadComplete));

                // A non-zero code, or no segment, ends the job without a confirmation. Only code
                // "090005" counts as success, and it gives rc 1 with nodata true. Any other code
                // gives rc 9 and the text from GetEbicsErrorText.
                if ((Convert.ToInt32(resultCode) != 0) || string.IsNullOrEmpty(dwnSegment))
                {
                    success = (resultCode == "090005");
                    nodata = true;
                    errMsg = GetEbicsErrorText(resultCode);
                    if (isPrimayJob)
                    {
                        SaveJobResult(success ? 1 : 9, errMsg);
                    }
                    else
                    {
                        secondJobRc = success ? 1 : 9;
                        secondJobErrMsg = errMsg;
                    }
                    WriteLog(errMsg);
                    return errMsg;
                }


                // The confirmation is built from the last segment value and signed with the same
                // signing object as the download requests.
                var reqConfirm = new ClassReqConfirmationData(hostId, dwnSegment, cltCfg, clientCertPwd);
                reqConfirm.CreateXml(out reqXml);

                // sign message: write SignatureValue in 'SignedInfo' of 'AuthSignature' and attach 'Signed Info' in 'AuthSignature'
                signing.SignEbicsRequest(reqXml, out reqXml);

                // the request 2nd request is now prepared to be send
                var test2 = new ClassTestEbicsMessage1(reqXml);
                test2.AnalyseMessage();
                test2.DisplayDebugResult(string.Format("Validation Result: Generic Download Confirm Message on '{0}' to send.", orderType));

                // send out the request
                var httpReqConfirm = new ClassHttp();
                // The confirmation is sent with timeout -1, whatever timeout the download used.
                httpReqConfirm.Post(ptk, dnsName, ptkPort, urlPath, reqXml, out respXml, -1, zvdfLog);

                var test3 = new ClassTestEbicsMessage1(respXml);
                test3.AnalyseMessage();
                test3.DisplayDebugResult(string.Format("Validation Result: Response on Generic Confirm Download Message on '{0}.", orderType));

                // The confirmation response only goes to the validation display. Success and rc 1
                // are set without reading its return code.
                success = true;
                nodata = false;
                if (isPrimayJob)
                {
                    SaveJobResult(1, "000000 (EBICS_OK)");
                }
                else
                {
                    secondJobRc = 1;
                    secondJobErrMsg = "000000 (EBICS_OK)";
                }
                WriteLog("Daten erfolgreich abgeholt und über 'transactionId' betätigt.");
                return string.Empty;
            }
            catch (Exception ex)
            {
                // On any exception the result is 9, stored in the job result for a primary job and
                // in the out values otherwise, and the method returns an empty string.
                success = false;
                nodata = true;
                errMsg = string.Format("Error: {0}", ex.ToString());
                if (isPrimayJob)
                {
                    SaveJobResult(9, errMsg);
                }
                else
                {
                    secondJobRc = 9;
                    secondJobErrMsg = errMsg;
                }
                WriteLog(errMsg);
                return string.Empty;
            }
        }
        /// <summary>
        /// Beispiel: jobDetail = "0:PTK" => "PTK"
        /// </summary>
        private string GetOrderTypeFromJobDetail()
        {
            // Everything after the first ':' is returned, so "0:a:b" gives "a:b". A jobDetail with
            // no ':' throws, and one that ends in ':' gives an empty order type.
            int ind = jobDetail.IndexOf(':');
            if (ind < 0)
                throw new Exception(string.Format("Invalid jobDetail: '{0}'.", jobDetail));
            return jobDetail.Substring(ind + 1);
        }
    }
}
