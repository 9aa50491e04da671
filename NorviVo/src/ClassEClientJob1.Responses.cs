/*
 * Runs an EBICS download order against a bank server and turns the outcome into a saved job
 * result. GenericDownloadV3 loads the contract and keys, then sends a signed initialisation
 * request. It repeats transfer requests segment by segment until the last one, and finally sends a
 * signed receipt confirmation. Each response passes through the download variant of
 * DesplayResponseDetail, which checks header and transaction data and, on the last segment, writes
 * the order data under the job's filename, unpacking ZIP content into a list file where needed.
 * Body return codes become text through GetEbicsErrorText, and SaveJobResult records the outcome
 * once per job, guarded by the shared jobResultSaved flag.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Web;

namespace NorviVo
{
    internal partial class ClassEClientJob1
    {
        /// <summary>
        /// Maps a six-digit EBICS body return code to a German text for the job log and saved
        /// result. Matching is by exact string, so a code with spaces or without its leading zeros
        /// falls to the default branch. Unknown codes yield "RC: " plus the code, e.g. "099999"
        /// gives "RC: 099999", and a null code gives just "RC: ".
        /// </summary>
        private string GetEbicsErrorText(string bodyRc)
        {
            string bodyRcTxt = string.Empty;
            switch (bodyRc)
            {

                // This is the only code the download loop treats as a plain success that lets it
                // go on to further segments and the confirmation.
                case "000000":
                    bodyRcTxt = "EBICS_OK: Bei der Verarbeitung des EBICS-Requests sind keine fachlichen Fehler aufgetreten.";
                    break;
                case "011301":
                    bodyRcTxt = "EBICS_NO_ONLINE_CHECKS: Die optionale Vorabprüfung wird vom Banksystem nicht unterstützt.";
                    break;
                case "091001":
                    bodyRcTxt = "EBICS_DOWNLOAD_SIGNED_ONLY: Das Banksystem unterstützt für den vorliegenden Auftrag nur bankfachlich signierte Download-Auftragsdaten. Abholdaten mit Auftragsattribut „OZHNN“ anfordern.";
                    break;
                case "091002":
                    bodyRcTxt = "EBICS_DOWNLOAD_UNSIGNED_ONLY: Das Banksystem unterstützt für den vorliegenden Auftrag nur unsignierte Download-Auftragsdaten. Abholdaten mit Auftragsattribut „DZHNN“ senden.";
                    break;
                case "090003":
                    bodyRcTxt = "EBICS_AUTHORISATION_ORDER_TYPE_FAILED: Der Teilnehmer ist nicht zur Einreichung des Auftrags mit der gewählten Auftragsart befugt.";
                    break;
                case "090004":
                    bodyRcTxt = "EBICS_INVALID_ORDER_DATA_FORMAT: Die übergebenen Auftragsdaten entsprechen nicht dem festgelegten Format.";
                    break;
                // GenericDownloadV3 checks for this code literally and saves the job as successful
                // with result 1, even though no file is written.
                case "090005":
                    bodyRcTxt = "EBICS_NO_DOWNLOAD_DATA_AVAILABLE: Für die gewählte Download-Auftragsart sind derzeit keine Daten verfügbar. Mit HAA (falls unterstützt) abfragen, für welche Auftragsarten Daten zum Download bereit stehen.";
                    break;
                case "090006":
                    bodyRcTxt = "EBICS_UNSUPPORTED_REQUEST_FOR_ORDER_INSTANCE: Das Banksystem unterstützt für den konkreten Geschäftsvorfall des Auftrags die gewählte Auftragsanfrage nicht. HVT: Attribut @completeOrderData=\"true\" setzen, um statt der Auftragsdetails die komplette Auftragsdatei zu erhalten.";
                    break;
                case "091105":
                    bodyRcTxt = "EBICS_RECOVERY_NOT_SUPPORTED: Das Banksystem unterstützt Recovery nicht.";
                    break;
                case "091111":
                    bodyRcTxt = "EBICS_INVALID_SIGNATURE_FILE_FORMAT: Die übergebenen EU-Dateien entsprechen nicht dem festgelegten Format. EU Datei kann syntaktisch nicht geparst werden. (keine bankfachliche Prüfung!)";
                    break;
                case "091114":
                    bodyRcTxt = "EBICS_ORDERID_UNKNOWN: Die übergebene Auftragsnummer ist unbekannt. HVE, HVS, HVD, HVT mit unbekannter Kombination PartnerID (=KundenID) / OrderType / OrderID.";
                    break;
                case "091115":
                    bodyRcTxt = "EBICS_ ORDERID_ALREADY_EXISTS: Die übergebene Auftragsnummer ist bereits v handen Für den Kunden wurde bereits ein Auftrag mit derselben Auftragsnummer eingereicht (Doppeleinreichung).";
                    break;
                case "091116":
                    bodyRcTxt = "EBICS_PROCESSING_ERROR: Bei der Verarbeitung des EBICS-Requests sind sonstige fachliche Fehler aufgetreten. Die Nachricht war korrekt, konnte aber aufgrund eines sonstigen fachlicher Fehlers nicht verarbeitet werden.";
                    break;
                case "091201":
                    bodyRcTxt = "EBICS_KEYMGMT_UNSUPPORTED_VERSION_SIGNATURE: Die Algorithmenversion des bankfachlichen Signaturschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten INI, HCS und PUB) INI: unterstützte Algorithmenversionen sind den EBICS-Antragsformularen zu entnehmen PUB/HCS: zulässige Algorithmenversionen sind den Bankparametern (HPD) zu entnehmen.";
                    break;
                case "091202":
                    bodyRcTxt = "EBICS_KEYMGMT_UNSUPPORTED_VERSION_AUTHENTICATION: Die Algorithmenversion des Authentifikationsschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten HIA, HSA, HCS und HCA). HIA, HSA: unterstützte Algorithmenversionen sind den EBICS-Antragsformularen zu entnehmen HCA/HCS: zulässige Algorithmenversionen sind den Bankparametern (HPD) zu entnehmen.";
                    break;
                case "091203":
                    bodyRcTxt = "EBICS_KEYMGMT_UNSUPPORTED_VERSION_ENCRYPTION: Die Algorithmenversion des Verschlüsselungsschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten HIA, HSA, HCS und HCA). Dieser Fehler wird insbesondere ausgegeben, wenn die ab Schema-Version H003 ungültige Verfahrenskennung E001 verwendet wird. HIA, HSA: unterstützte Algorithmenversionen sind den EBICS-Antragsformularen zu entnehmen HCA/HCS: zulässige Algorithmenversionen sind den Bankparametern (HPD) zu entnehmen.";
                    break;
                case "091204":
                    bodyRcTxt = "EBICS_KEYMGMT_KEYLENGTH_ERROR_SIGNATURE: Die Schlüssellänge des bankfachlichen Signaturschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten INI und PUB bzw. HCS). Zulässige Schlüssellängen beim Kreditinstitut erfragen, Schlüssel neu generieren.";
                    break;
                case "091205":
                    bodyRcTxt = "EBICS_KEYMGMT_KEYLENGTH_ERROR_AUTHENTICATION: Die Schlüssellänge des Authentifikationsschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten HIA, HSA, HCS und HCA). Zulässige Schlüssellängen beim Kreditinstitut erfragen, Schlüssel neu generieren.";
                    break;
                case "091206":
                    bodyRcTxt = "EBICS_KEYMGMT_KEYLENGTH_ERROR_ENCRYPTION: Die Schlüssellänge des Verschlüsselungsschlüssels wird vom Kreditinstitut nicht unterstützt (Auftragsarten HIA, HSA, HCS und HCA). Zulässige Schlüssellängen beim Kreditinstitut erfragen, Schlüssel neu generieren.";
                    break;
                case "091207":
                    bodyRcTxt = "EBICS_KEYMGMT_NO_X509_SUPPORT: Das Banksystem unterstützt nicht die Auswertung von X.509-Daten (Auftragsarten INI, HIA, HSA, PUB, HCA, HCS). Schlüssel in XML-Struktur vom Typ ebics:» PubKeyValueType einbetten.";
                    break;
                case "091208":
                    bodyRcTxt = "EBICS_X509_CERTIFICATE_EXPIRED: Das Zertifikat ist abgelaufen und daher ungültig. Die Ablehnung des Requests ist verpflichtend, wenn X.509 in der Version 3 unterstützt wird. Der Teilnehmerstatus bleibt unverändert.";
                    break;
                case "091209":
                    bodyRcTxt = "EBICS_X509_CERTIFICATE_NOT_VALID_YET: Das Zertifikat ist noch nicht gültig, da das Gültig-ab-Datum noch nicht erreicht ist.. Die Ablehnung des Requests ist verpflichtend, wenn X.509 in der Version 3 unterstützt wird. Der Teilnehmerstatus bleibt unverändert..";
                    break;
                case "091210":
                    bodyRcTxt = "EBICS_X509_WRONG_KEY_USAGE: Bei der Zertifikatsprüfung wurde festgestellt, dass das Zertifikat nicht für den aktuellen Einsatzzweck ausgegeben wurde (ist nur bei Auftragsarten des Schlüsselmanagements möglich). ’Key Usage’ ist ein optionales Erweiterungsfeld von X.509-Zertifikaten der Version 3. Wenn dieses Feld nicht belegt ist, wird dieser Returncode ausgegeben. Die Ablehnung des Requests ist verpflichtend, wenn X.509 in der Version 3 unterstützt wird. Der Teilnehmerstatus bleibt unverändert. Hinweis: Es wird kein Returncode ausgegeben, wenn die Liste 'Key Usage’ über den korrekten Einsatzzweck hinaus Werte enthält..";
                    break;
                case "091211":
                    bodyRcTxt = "EBICS_X509_WRONG_ALGORITHM: Bei der Prüfung des Zertifikatsalgorithmus (Signaturalgorithmus) wurde festgestellt, dass das Zertifikat nicht für den aktuellen Einsatzzweck ausgegeben wurde (ist nur bei Auftragsarten des Schlüsselmanagements möglich). Die Ablehnung des Requests ist verpflichtend, wenn X.509 in der Version 3 unterstützt wird. Der Teilnehmerstatus bleibt unverändert.";
                    break;
                case "091212":
                    bodyRcTxt = "EBICS_X509_INVALID_THUMBPRINT: Reserviert für die nächste Version.";
                    break;
                case "091213":
                    bodyRcTxt = "EBICS_X509_CTL_INVALID: Bei der Zertifikatsprüfung wurde festgestellt, dass die Certificate Trust List (CTL) nicht gültig ist, da sie beispielsweise abgelaufen ist. Der Fehler kann nicht vorkommen, wenn selbstsignierte Zertifikate verwendet werden. Die Ablehnung des Requests ist verpflichtend, wenn Zertifikate einer Zertifizierungsinstanz (CA) verwendet werden.";
                    break;
                case "091214":
                    bodyRcTxt = "EBICS_X509_UNKNOWN_CERTIFICATE_AUTHORITY: Die Zertifikatskette kann wegen einer unbekannten Zertifizierungsinstanz (Certificate Authority (CA)) nicht verifiziert werden. Bei Auftragsart INI, PUB oder HCS sowie der Unterstützung von X509v3 gilt: Der Request ist abzuweisen, wenn die Unterschriftsklasse nicht “T” ist. Bei Auftragsart FUL sowie der Unterstützung von X509v3: Der Request ist bei den Auftragsattributen “OZHNN” abzuweisen.";
                    break;
                case "091215":
                    bodyRcTxt = "EBICS_X509_INVALID_POLICY: Reserviert für die nächste Version. Der Fehler kann nicht vorkommen, wenn selbstsignierte Zertifikate verwendet werden. Die Ablehnung des Requests ist verpflichtend, wenn Zertifikate einer Zertifizierungsinstanz (CA) verwendet werden.";
                    break;
                case "091216":
                    bodyRcTxt = "EBICS_X509_INVALID_BASIC_CONSTRAINTS: Reserviert für die nächste Version.";
                    break;
                case "091217":
                    bodyRcTxt = "EBICS_ONLY_X509_SUPPORT: Im Falle von Zertifikaten unterstützt das Banksystem ausschließlich die Auswertung von X509-Daten. Die Nachricht bezieht sich auf die EBICS-Server- Implementierung.";
                    break;
                case "091218":
                    bodyRcTxt = "EBICS_KEYMGMT_DUPLICATE_KEY: Während eines Requests des Schlüsselmamagements wurde festgestellt, dass der Schlüssel oder das Zertifikat (die Authentifikation oder die Verschlüsselung betreffend) gleich dem Schlüssel/Zertifikat für die EU ist (INI, HIA, PUB, HCS,..) Der Request ist abzuweisen und ein anderer Schlüssel /Zertifikat zu verwenden.";
                    break;
                case "091301":
                    bodyRcTxt = "EBICS_SIGNATURE_VERIFICATION_FAILED: Die Verifikation einer EU ist fehlgeschlagen. Bei asynchron durchgeführten Aufträgen kann der Fehler während der Vorabprüfung auftreten. korrekte bankfachliche Signatur erzeugen und Transaktion neu generieren.";
                    break;
                case "091302":
                    bodyRcTxt = "EBICS_ACCOUNT_AUTHORISATION_FAILED: Die Vorabprüfung der Kontoberechtigung ist fehlgeschlagen.";
                    break;
                case "091303":
                    bodyRcTxt = "EBICS_AMOUNT_CHECK_FAILED: Die Vorabprüfung des Kontobetragslimits ist fehlgeschlagen.";
                    break;
                case "091304":
                    bodyRcTxt = "EBICS_SIGNER_UNKNOWN: Ein Unterzeichner des vorliegenden Auftrags ist kein gültiger Teilnehmer.";
                    break;
                case "091305":
                    bodyRcTxt = "EBICS_INVALID_SIGNER_STATE: Der Zustand eines Unterzeichners des vorliegenden Auftrags ist nicht zulässig.";
                    break;
                case "091306":
                    bodyRcTxt = "EBICS_DUPLICATE_SIGNATURE: Der Unterzeichner hat den vorliegenden Auftrag bereits unterschrieben.";
                    break;
                default:
                    bodyRcTxt = "RC: " + bodyRc;
                    break;

            }

            return bodyRcTxt;
        }

        /// <summary>
        /// Records the job's return code and text through the native layer at most once per job.
        /// The first call sets jobResultSaved, and later calls only log and return 0.
        /// GenericDownloadV3 passes 1 for success and 9 for failure. Returns 0 when skipped,
        /// otherwise whatever ClassNativeMethods.SaveJobResult returns.
        /// </summary>
        private int SaveJobResult(int jobRc, string jobRcText)
        {
            if (jobResultSaved)
            {
                WriteLog(string.Format("Information: SaveJobResult({0}, '{1}') called. But Job is already saved. --> No Action.", jobRc, jobRcText));
                return 0;
            }

            WriteLog(string.Format("Information: SaveJobResult({0}, '{1}') called.", jobRc, jobRcText));
            // The flag is set before the doNotSave check, so a job marked not to save still uses
            // up its one save, and later calls are ignored as well.
            jobResultSaved = true;
            if (localJob_doNotSave)
            {
                return 0;
            }


            // Start and end times go out as 14-digit year-month-day-hour-minute-second strings,
            // with the end taken at the moment of saving. A null or empty filename is sent as an
            // empty string, the protocol name is fixed to "EBICS", and bc is passed through.
            return ClassNativeMethods.SaveJobResult(jobNr.ToString(), jobRc, jobStart.ToString("yyyyMMddHHmmss"), DateTime.Now.ToString("yyyyMMddHHmmss"), filenameDtaProtocol, jobRcText, string.IsNullOrEmpty(filename) ? string.Empty : filename, zvdfLog, string.Empty, "EBICS", bc);
        }

        /// <summary>
        /// Checks one download response and, once the last segment of a transaction has arrived,
        /// stores the order data under the job's filename. Header errors and inconsistent segment
        /// data throw. A non-zero body code is returned without touching any file. The out values
        /// come from responseParser.GetResultDetails and drive GenericDownloadV3's decision to send
        /// another transfer request. datasize is the resulting file's byte length, or 0 when
        /// nothing was written.
        /// </summary>
        private string DesplayResponseDetail(string orderType, out string transactionId, out int datasize, out int segmentNumber, out int numSegments, out bool isLastSegment, ClassResponseTypeDwnldInitialisationData responseParser, bool append)
        {
            transactionId = string.Empty;
            datasize = 0;

            responseParser.GetResultDetails(out string headerRc, out string headerReport, out string bodyRc, out transactionId, out string transactionPhase, out numSegments, out segmentNumber, out isLastSegment, out string orderData);
            WriteLog(string.Format("Response Details:\r\n\tHeader RC:{0}\r\n\tHeader Report: {1}\r\n\tBdy RC: {2}\r\n\tTrans-Id: {3}\r\n\tTrans-Phase: {4}\r\n\tSegments: {5}\r\n\tSegm. #: {6}\r\n\tLast Segm: {7}\r\n\tData Len: {8}", headerRc, headerReport, bodyRc, transactionId, transactionPhase, numSegments, segmentNumber, isLastSegment ? "true" : "false", orderData.Length));

            // The header code must be present and numerically zero, so "000000" passes. Anything
            // else throws with the bank's report text first and the code in parentheses.
            if (string.IsNullOrEmpty(headerRc) || Convert.ToInt32(headerRc) != 0)
            {
                throw new Exception(string.Format("Error: {1} (Code: {0})", headerRc, headerReport));
            }

            // A body error, or an empty body code, ends processing here, before any phase checks
            // or file writes.
            if (string.IsNullOrEmpty(bodyRc) || Convert.ToInt32(bodyRc) != 0)
            {
                return bodyRc;
            }
            
            // Phase and counter checks apply only inside a transaction. Segment 1 must report the
            // initialisation phase and later segments the transfer phase, compared
            // case-insensitively. Both counters must be at least 1.
            if (!string.IsNullOrEmpty(transactionId))
            {
                if (segmentNumber == 1 && transactionPhase.ToLower() != "initialisation")
                {
                    throw new Exception(string.Format("Invalid <TransactionPhase> value: '{0}'", transactionPhase));
                }
                if (segmentNumber > 1 && transactionPhase.ToLower() != "transfer")
                {
                    throw new Exception(string.Format("Invalid <TransactionPhase> value: '{0}'", transactionPhase));
                }
                if (numSegments < 1)
                {
                    throw new Exception(string.Format("Invalid <NumSegments> value: '{0}'", numSegments));
                }
                if (segmentNumber < 1)
                {
                    throw new Exception(string.Format("Invalid <SegmentNumber> value: '{0}'", segmentNumber));
                }
            }


            // Files are written only for the last segment of a transaction and only when the
            // parser reports order data. That data takes one of two marker forms here:
            // "TargetFile:" followed by a path, or the literal "ByteArray".
            if (!string.IsNullOrEmpty(transactionId) && isLastSegment && !string.IsNullOrEmpty(orderData))
            {
                // targetFile starts as filename but may gain a ".zip" suffix in the special case
                // below, while filename keeps the final name that datasize is read from.
                string targetFile = filename;
                FileInfo tinfo = new FileInfo(targetFile);
                string tfileext = tinfo.Extension.ToLower();
                bool tzip = false;
                bool extractZip = false;
                // The parser has already put the data in a file, which is moved into place under
                // filename. File.Move throws if that name already exists.
                if (orderData.StartsWith("TargetFile:"))
                {
                    File.Move(orderData.Substring("TargetFile:".Length), targetFile);
                    // Only non-.zip targets of more than one byte are checked for the ZIP
                    // signature in their first two bytes. A .zip target therefore keeps tzip false
                    // and is left untouched.
                    if (!tfileext.Equals(".zip") && tinfo.Length > 1)
                    {
                        using (FileStream stream = File.OpenRead(targetFile))
                        using (var reader = new BinaryReader(stream))
                        {
                            // The length check above ensures two bytes are there to compare.
                            byte[] header = reader.ReadBytes(2);
                            tzip = (header[0] == 0x50 && header[1] == 0x4B);
                            WriteLog(string.Format(">>Got result as 'TargetFile'; zipped: {0}; requestedFileType: '{1}'; orderType: '{2}'; IID: {3}.", tzip ? "true" : "false", tfileext, orderType, bc));
                        }
                    }
                    else
                        WriteLog(string.Format(">>Got result as 'TargetFile'; zipped: not known/not relevant; requestedFileType: '{0}'; orderType: '{1}'; IID: {2}.", tfileext, orderType, bc));
                }
                else if (orderData == "ByteArray")
                {
                    // For byte-array results the parser itself reports whether the data is
                    // ZIP-packed.
                    tzip = responseParser.IsResultOrderByteArrayZipped();
                    WriteLog(string.Format(">>Got result as 'ByteArray'; zipped: {0}; requestedFileType: '{1}'; orderType: '{2}'; IID: {3}.", tzip ? "true" : "false", tfileext, orderType, bc));
                    // Special case1 orderType="ZDF" && bc==4835 && tfileext==".xml": <OrderData>-field not ZIP-packed but contains a zip-archive
                    // Special case2 orderType="ZDF" && bc==5881 && tfileext==".xml": <OrderData>-field not ZIP-packed but contains a zip-archive
                    if (orderType == "ZDF" && ((bc == 4835 || bc == 5881) && tfileext == ".xml"))
                    {
                        // Writing to filename plus ".zip" keeps the final filename free for
                        // ExtractZip, e.g. "order.xml" is first written as "order.xml.zip".
                        targetFile = targetFile + ".zip";
                        extractZip = true;
                        WriteLog(">>Set flag extractZip=true.");
                    }
                    // File.Create overwrites any existing file at targetFile. The byte count comes
                    // from the parser's separate size value, not from the array's length.
                    using (FileStream stream = File.Create(targetFile))
                    {
                        int FileByteCount = 0;
                        FileByteCount = responseParser.GetResultOrderByteArraySize();
                        stream.Write(responseParser.GetResultOrderByteArray(), 0, FileByteCount);
                        WriteLog(string.Format(">>Saved targetFile ({0}); resultingByteCount: {1}.", targetFile, FileByteCount));
                        stream.Close();
                    }
                }

                // The special case takes precedence over tzip, so a ZDF result flagged as zipped
                // is handled only by ExtractZip.
                if (extractZip)
                {
                    WriteLog(string.Format(">>Special case CS/E-DOC: ExtractZip(targetFile, '{0}', true).", filename));
                    ExtractZip(targetFile, filename, true);
                }
                else if (tzip)
                {
                    // ZIP data with a .zip target stays as the archive. Any other extension causes
                    // the archive at targetFile to be replaced by a list of the extracted files.
                    switch (tfileext)
                    {
                        case ".zip":
                            WriteLog(">>No change of original file.");
                            break;
                        case ".txt":
                        case ".csv":
                        default:
                            if (bc == 230 && orderType == "ZK5") // Special case BRIRITOR/ESR V11: <OrderData> in ByteArray zip-packed, but with subdirectory(ies)!
                            {
                                WriteLog(">>Change of original file: ExtractZipArchiveWithEsr(). (Special case BRIRITOR/ESR V11)");
                                this.ExtractZipArchiveWithEsr_ZipArchive(targetFile);
                            }
                            else
                            {
                                WriteLog(">>Change of original file: ExtractZipArchive_ZipArchive().");
                                this.ExtractZipArchive_ZipArchive(targetFile);
                            }
                            break;
                    }
                }
                // datasize is the byte length of filename after any unpacking, which for extracted
                // archives is the list file's size. Convert.ToInt32 throws an OverflowException
                // for files beyond Int32.MaxValue bytes.
                FileInfo finfo = new FileInfo(filename);
                datasize = Convert.ToInt32(finfo.Length);
            }
            // Here the body code parsed to zero, since empty and non-zero codes returned earlier.
            return bodyRc;
        }

        /// <summary>
        /// Extracts the archive into its directory and writes the list of extracted files into a file of the archive's name.
        /// Existing files are kept; the newly extracted ones are saved as targetfile.new(_idx).
        /// </summary>
        /// <param name="sourceZip"></param>
        private void ExtractZipArchive_ZipArchive(string sourceZip)
        {
            // The archive is renamed to ".tmp" first so that its original path can hold the list
            // file. A leftover ".tmp" file of the same name is deleted before the move, because
            // File.Move would otherwise throw.
            string tempFile = sourceZip + ".tmp";
            string protFile = sourceZip;

            if (File.Exists(tempFile))
            {
                File.Delete(tempFile);
            }
            File.Move(sourceZip, tempFile);
            WriteLog(string.Format("	- ExtractZipArchive_ZipArchive(): Moved '{0}' to '{1}'", sourceZip, tempFile));

            FileInfo tempInfo = new FileInfo(tempFile);
            string extractDir = tempInfo.DirectoryName;
            // The base path gets a trailing separator so the containment check below cannot accept
            // a sibling folder whose name merely starts with the same text, e.g. base "D:\in\"
            // rejects "D:\inbox\a.txt".
            string extractBase = Path.GetFullPath(extractDir);
            if (!extractBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                extractBase += Path.DirectorySeparatorChar;
            }
            try
            {
                WriteLog(string.Format("	- ExtractZipArchive_ZipArchive(): Create file '{0}'", protFile));
                // The list file is created at the archive's original path, which is free after the
                // move. It stays open while the entries are extracted.
                using (StreamWriter sw = new StreamWriter(protFile, false))
                {
                    sw.WriteLine("+++ Result File List +++");
                    WriteLog("		- WriteLine('+++ Result File List+++');");
                    using (ZipArchive archive = ZipFile.OpenRead(tempFile))
                    {
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            string idxSaveoldFilename;
                            // Each entry's path is resolved to a full path, so relative parts such
                            // as "..\" are collapsed before the check. For example, entry
                            // "..\x.txt" under "D:\in" resolves to "D:\x.txt" and is skipped; the
                            // comparison ignores case.
                            string destinationPath = Path.GetFullPath(Path.Combine(extractDir, entry.FullName));
                            if (!destinationPath.StartsWith(extractBase, StringComparison.OrdinalIgnoreCase))
                            {
                                WriteLog(string.Format("		- Entry '{0}' skipped: target lies outside of '{1}'.", entry.FullName, extractDir));
                                continue;
                            }
                            // ExtractToFile without the overwrite flag throws if destinationPath
                            // exists, so extraction relies on SaveExistingOldTargetfile having
                            // freed that path. The name it returns is used below to move the old
                            // file back.
                            if (File.Exists(destinationPath))
                            {
                                idxSaveoldFilename = SaveExistingOldTargetfile(destinationPath);
                            }
                            else
                            {
                                idxSaveoldFilename = string.Empty;
                            }
                            entry.ExtractToFile(destinationPath);
                            // Order matters: the new file goes through SaveNewTargetfile before
                            // the old file is moved back, because File.Move throws while
                            // destinationPath is occupied. The list then records the name
                            // SaveNewTargetfile returned instead of the original path.
                            if (!string.IsNullOrEmpty(idxSaveoldFilename))
                            {
                                string idxFilename = SaveNewTargetfile(destinationPath);
                                File.Move(idxSaveoldFilename, destinationPath);
                                destinationPath = idxFilename;
                            }
                            // Skipped entries are not listed, so after the header line the list
                            // holds one line per extracted file.
                            sw.WriteLine(destinationPath);
                            WriteLog(string.Format("		- WriteLine('{0}');", destinationPath));
                        }
                    }
                    sw.Close();
                    sw.Dispose();
                }
                // The temporary archive is removed only after every entry has been extracted and
                // the list file has been closed.
                File.Delete(tempFile);
                WriteLog(string.Format("	- tempFile '{0}' deleted.", tempFile));
            }
            catch (Exception ex)
            {
                // Extraction errors are logged and passed on to the caller. In that case the ".tmp" archive stays on disk
                // and the list file may be incomplete.
                WriteLog("ExtractZipArchive_ZipArchive(" + sourceZip + "): Cannot extract ZipArchive. Exception\r\n" + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Checks an upload initialisation response. A missing or non-zero header code throws with
        /// the bank's report. The body code is returned as is for the caller to judge. datasize is
        /// always 0 here, and transactionId comes straight from the parser.
        /// </summary>
        private string DesplayResponseDetail(string orderType, out string transactionId, out int datasize, ClassResponseTypeUpldInitialisationData responseParser, string ebicsVersion)
        {
            responseParser.GetResultDetails(out string headerRc, out string headerReport, out string bodyRc, out transactionId, out string transactionPhase);
            datasize = 0;

            WriteLog(string.Format("Response Details:\r\n\tHeader RC:{0}\r\n\tHeader Report: {1}\r\n\tBdy RC: {2}\r\n\tTrans-Id: {3}\r\n\tTrans-Phase: {4}", headerRc, headerReport, bodyRc, transactionId, transactionPhase));

            if (string.IsNullOrEmpty(headerRc) || Convert.ToInt32(headerRc) != 0)
            {
                throw new Exception(string.Format("Error: {1} (Code: {0})", headerRc, headerReport));
            }

            if (!string.IsNullOrEmpty(bodyRc))
            {
                int tbodyRc = Convert.ToInt32(bodyRc);
            }

            return bodyRc;
        }

        /// <summary>
        /// Runs one complete EBICS download job and reports through success and nodata rather than
        /// through exceptions. The returned string is the error text for contract, init-state and
        /// body-code failures. It is empty on success, for HEV orders and after exceptions, where
        /// the detail stays in errMsg.
        /// </summary>
        private string GenericDownloadV3(ref bool success, ref bool nodata)
        {
            // Without a preset log, one file per day of the month is used, e.g. day 7 gives
            // "ZVDF_07.Log.Txt" under logPath.
            if (string.IsNullOrEmpty(zvdfLog))
            {
                zvdfLog = Path.Combine(logPath, string.Format("ZVDF_{0:00}.Log.Txt", DateTime.Today.Day));
            }

            // This timeout applies to the initialisation and transfer posts; the confirmation post
            // below passes -1 instead.
            int httpPostTimeout = ebicsOrderParams.GetMsTimeout();

            // When a system id parameter is present, a second configuration read for
            // techProductInfo supplies the authentication keys, and the request is marked with
            // techId. The contract and the other keys still come from clientConfigurationE.
            bool isTech = this.GetSystemIdParameter(out string techId, out string techProductInfo);
            try
            {
                ClassClientConfiguration clientConfigurationM = null;
                if (isTech)
                {
                    clientConfigurationM = this.ReadDatabase(techProductInfo);
                }

                ClassClientConfiguration clientConfigurationE = this.ReadDatabase(null);

                // A missing contract ends the job with result 9 before anything is sent.
                if (!clientConfigurationE.GetContractParameters(zvdfLog, out string bic, out string iPAddress, out string dNSName, out string dNSPath, out int port, out string hostId, out string partnerId, out string userId, out int initState, out string orderParamsString, out SignVersion signVersion))
                {
                    success = false;
                    nodata = true;
                    this.errMsg = string.Format("Cannot find EBICS contract.");
                    this.SaveJobResult(9, this.errMsg);
                    this.WriteLog(this.errMsg);
                    return this.errMsg;
                }

                string orderParams = this.ebicsOrderParams.GetOrderParams4Log("\r\n\t");
                this.WriteLog(string.Format("DwnLd\r\n\t{0}\r\n\tPtk: {1}\r\n\tDNS/Path: {2}/{3}:{4}\r\n\tHostId: {5}\r\n\tP/U-Id: {6}/{7}\r\n\tBIC: {8}\r\n\tSign Version: {9}", orderParams, iPAddress, dNSName, dNSPath, port, hostId, partnerId, userId, bic, signVersion));

                // Only init state 5 lets the download proceed; any other value is saved as result
                // 9 and returned as text.
                if (initState != 5)
                {
                    success = false;
                    nodata = true;
                    this.errMsg = string.Format("EBICS contract not ready/fully initialised. ('initState': {0}", initState);
                    this.SaveJobResult(9, this.errMsg);
                    this.WriteLog(this.errMsg);
                    return errMsg;
                }

                // Signature keys always come from the E configuration. Authentication keys come
                // from the tech configuration when one is in use.
                ClassXmlSigning xmlSigning = new ClassXmlSigning(clientConfigurationE.keysIni, isTech ? clientConfigurationM.keysHiaAuth : clientConfigurationE.keysHiaAuth, orderParamsString);

                ClassResponseTypeDwnldInitialisationData responseParser = null;
                string bodyRc = null;
                string transactionId;
                string httpResp;
                bool isLastSegment;

                int numSegments = 0;
                int segmentNumber = 0;
                this.GetValnerelParam(this.jobNr, this.modemIniString, out string transactionD);

                // The same reqInit object builds the first request and, inside the loop, every
                // transfer request of this transaction.
                ClassReqInitialisationDataV3 reqInit = new ClassReqInitialisationDataV3(hostId, partnerId, userId, ebicsOrderParams, clientConfigurationE, orderParamsString, transactionD, false);
                if (isTech)
                {
                    reqInit.SetTechUser(techId);
                }
                reqInit.CreateXml(out string request);


                // Each pass signs, posts and parses one request. The first pass sends the
                // initialisation request, and later passes send transfer requests built from the
                // previous response.
                do
                {
                    // Bank key digests are added only before the first response, while numSegments
                    // is still 0. HEV requests get neither digests nor a signature.
                    if (ebicsOrderParams.IsNotHev() && numSegments == 0)
                    {
                        reqInit.AddBankPubKeyDigests(ref request);
                    }

                    if (ebicsOrderParams.IsNotHev())
                    {
                        xmlSigning.SignEbicsRequest(request, out request);
                    }

                    this.WriteLog("Request: '" + request + "'");

                    // The request runs through ClassTestEbicsMessage1 for debug output only; its
                    // result does not decide whether the request is sent.
                    ClassTestEbicsMessage1 tClassTestEbicsMessages = new ClassTestEbicsMessage1(request);
                    tClassTestEbicsMessages.AnalyseMessage();
                    tClassTestEbicsMessages.DisplayDebugResult("Validation: Generic Download Request V3 '" + ebicsOrderParams.GetAdminOrderType() + "'");

                    ClassHttp httpClient = new ClassHttp();
                    httpClient.Post(iPAddress, dNSName, port, dNSPath, request, out httpResp, httpPostTimeout, zvdfLog);
                    {
                        ClassTestEbicsMessage1 tClassTestEbicsMessages1 = new ClassTestEbicsMessage1(httpResp);
                        tClassTestEbicsMessages1.AnalyseMessage();
                        tClassTestEbicsMessages1.DisplayDebugResult("Validation : Generic Download Response V3 '" + ebicsOrderParams.GetAdminOrderType());
                    }
                    this.WriteLog("Response: '" + httpResp + "'");

                    // HEV orders end right after the exchange, without parsing, job result or
                    // confirmation, and leave success and nodata unchanged.
                    if (!ebicsOrderParams.IsNotHev())
                    {
                        return string.Empty;
                    }

                    // One parser is created from the first response and reused, loading each
                    // transfer response into it.
                    if (responseParser == null)
                    {
                        responseParser = new ClassResponseTypeDwnldInitialisationData(httpResp, clientConfigurationE, clientConfigurationM, isTech, hostId, orderParamsString);
                    }
                    else
                    {
                        responseParser.LoadResponseXml(httpResp);
                    }

                    responseParser.ParseResponse(filename);

                    // An empty SignProofString is logged as a good signature; otherwise the signed
                    // fragment is logged.
                    if (string.IsNullOrEmpty(responseParser.SignProofString))
                    {
                        WriteLog("Signature: OK");
                    }
                    else
                    {
                        WriteLog(string.Format("Signed Fragment: '{0}'", responseParser.SignProofString));
                    }

                    bodyRc = this.DesplayResponseDetail(ebicsOrderParams.GetAdminOrderType(), out transactionId, out int datasize, out numSegments, out segmentNumber, out isLastSegment, responseParser, false);
                    // The loop stops on the last segment, on a non-zero body code or on a response
                    // without a transaction id. Otherwise the next transfer request is built from
                    // the returned transaction id and segment counters.
                    if (isLastSegment || Convert.ToInt32(bodyRc) != 0 || string.IsNullOrEmpty(transactionId))
                    {
                        break;
                    }
                    reqInit.CreateTransferXml(transactionId, numSegments + 1, segmentNumber, out request);

                } while (!isLastSegment);

                // Body-code failures and answers without a transaction id end here without
                // confirmation. "090005" is saved as result 1 with success true, and every other
                // code as 9; nodata is true in both cases.
                if (Convert.ToInt32(bodyRc) != 0 || string.IsNullOrEmpty(transactionId))
                {
                    success = bodyRc == "090005";
                    nodata = true;
                    this.errMsg = this.GetEbicsErrorText(bodyRc);
                    this.SaveJobResult(success ? 1 : 9, this.errMsg);
                    this.WriteLog(this.errMsg);
                    return this.errMsg;
                }

                // The confirmation request is signed, and its response is only validated and
                // logged, not parsed. Success therefore follows as soon as the post returns.
                ClassReqConfirmationData reqConfirm = new ClassReqConfirmationData(hostId, transactionId, clientConfigurationE, orderParamsString);
                reqConfirm.CreateXml(out request);

                xmlSigning.SignEbicsRequest(request, out request);
                {
                    ClassTestEbicsMessage1 tClassTestEbicsMessages = new ClassTestEbicsMessage1(request);
                    tClassTestEbicsMessages.AnalyseMessage();
                    tClassTestEbicsMessages.DisplayDebugResult("Validation : Generic Download Confirm Request for '" + ebicsOrderParams.GetAdminOrderType() + "'");
                }
                ClassHttp tClassHttp = new ClassHttp();
                tClassHttp.Post(iPAddress, dNSName, port, dNSPath, request, out httpResp, -1, zvdfLog);
                {
                    ClassTestEbicsMessage1 tClassTestEbicsMessages = new ClassTestEbicsMessage1(httpResp);
                    tClassTestEbicsMessages.AnalyseMessage();
                    tClassTestEbicsMessages.DisplayDebugResult("Validation: Generic Confirm Download Response for '" + ebicsOrderParams.GetAdminOrderType());
                }

                // Success is saved as result 1 with a fixed EBICS_OK text.
                success = true;
                nodata = false;
                this.SaveJobResult(1, "000000 (EBICS_OK)");

                this.WriteLog("Daten erfolgreich abgeholt und über 'transactionId' betätigt.");
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception, including those from the header, phase and file steps, is saved
                // as result 9 unless a result was already saved. The method then returns an empty
                // string and leaves the full exception text in errMsg.
                success = false;
                nodata = true;
                this.errMsg = string.Format("Error: {0}", ex.ToString());
                this.SaveJobResult(9, this.errMsg);

                this.WriteLog(this.errMsg);
                return string.Empty;
            }
        }
    }
}
