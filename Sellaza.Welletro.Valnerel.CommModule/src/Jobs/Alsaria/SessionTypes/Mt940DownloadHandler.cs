/*
 * Fetches an account overview and per-account statement text from a bank web service over HTTP
 * POST, stores the raw replies as batch log files, and converts each statement into MT940-style
 * tagged lines written to a new downloaded-content file. ExecuteTask drives the flow: the overview
 * call yields the account list, then each account is downloaded from a start date kept in an ini
 * profile up to today. Both requests send the session id from the shared login result, and each
 * successful reply replaces that id with the returned SID, so the calls must run one after
 * another. A nested Calculator keeps a running balance in integer hundredths while the conversion
 * replays the bookings.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Net;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Alsaria;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using System.Runtime.ExceptionServices;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria.SessionTypes
{
    /// <summary>
    /// Works as an ISessionHandler on an existing login: it reads and rewrites the SessionId of the
    /// injected login result and does no login of its own.
    /// </summary>
    class Mt940DownloadHandler : ISessionHandler
    {
        //Fields
        private readonly IHelperManager _specificPlatform;
        private readonly IValnerelIntraService _valnerelIntraService;
        private readonly IValnerelLogManager _valnerelLogger;
        private readonly LogType _logType;
        private readonly AlsariaParams _sellazaParams;
        private readonly SessionTypeDTO _sessionType;
        private readonly AlsariaContractDTO _contract;
        private readonly BaseLoginResult _loginResult;
        private readonly string _languageCode;
        private FileManager _fileManager;

        //Constructors
        public Mt940DownloadHandler(
            IHelperManager specificPlatform,
            IValnerelIntraService valnerelIntraService,
            IValnerelLogManager valnerelLogger,
            LogType logType,
            AlsariaParams sellazaParams,
            SessionTypeDTO sessionType,
            AlsariaContractDTO contract,
            BaseLoginResult loginResult,
            string languageCode
        )
        {
            _specificPlatform = specificPlatform;
            _valnerelIntraService = valnerelIntraService;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _sessionType = sessionType;
            _contract = contract;
            _loginResult = loginResult;
            _languageCode = languageCode;

            // The file manager is built once from the same platform, service, logger and log type;
            // it supplies the ini path, adds files to the batch log item and confirms converted
            // files.
            _fileManager = new FileManager(specificPlatform, valnerelIntraService, valnerelLogger, logType);
        }

        //Methods
        public async Task<ExeResult> ExecuteTask(
            string logGuid,
            ContractDetailDTO contractDetail,
            BatchLogItemDTO batchLogItem
            )
        {
            // Starts at code 0 with IspContinue; later steps overwrite code, description and
            // status as results arrive.
            var exeResult = new ExeResult();
            exeResult.Result.ResultCode = 0;
            exeResult.Status = ExeStatus.IspContinue;

            // The ini file holds a per-account lastSelect date that sets where each statement
            // download starts and is advanced after a successful conversion.
            var iniFilePath = await _fileManager.GetIniFilePath(logGuid, contractDetail, "Alsaria.ini");

            // On success the overview call also replaces the session id, so it must finish before
            // any statement download.
            var downloadResponse = await GetKtoOverview(logGuid);
            if (downloadResponse.Result.ResultCode != 0)
            {
                exeResult.Result.ResultCode = downloadResponse.Result.ResultCode;
                exeResult.Result.ResultDescription = downloadResponse.Result.ResultDescription;
            }

            if (downloadResponse.Result == null)
            {
                exeResult.Result.ResultCode = 99;
                exeResult.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Message = \"DownloadResponse is NULL in Mt940DownloadHandler.ExecuteTask\"", logGuid);
                exeResult.Status = ExeStatus.IspFatalError;
                return exeResult;
            }
            // A nonzero code ends the run here: code 1 keeps IspContinue, while any other code,
            // such as 9 for an unreadable STATUS, gives IspFatalError.
            exeResult.Result.ResultCode = downloadResponse.Result.ResultCode;
            exeResult.Result.ResultDescription = downloadResponse.Result.ResultDescription;
            if (downloadResponse.Result.ResultCode != 0)
            {
                exeResult.Status = downloadResponse.Result.ResultCode == 1 ? ExeStatus.IspContinue : ExeStatus.IspFatalError;
                return exeResult;
            }

            // The raw overview is stored as a source file before any account is parsed, so it is
            // kept even if later steps fail.
            if (false == await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, "Overview.Txt", downloadResponse.Data, "Alsaria.I002", FilePurposeDTO.Src))
            {
                exeResult.Result.ResultCode = 1097;
                exeResult.Result.ResultDescription = string.Format("LogGuid = \"{0}\" add file \"{1}\" to batch log item Id = \"{2}\"", logGuid, "Overview.Txt", batchLogItem.Id);
                exeResult.Status = ExeStatus.IspTerminate;
                return exeResult;
            }

            // The account list comes from a lazy query, so its lines are parsed only as the loop
            // below walks them.
            var kontoNumbers = this.GetKontoNumbers(downloadResponse.Data);

            // Set only when at least one account yields converted content; otherwise the final
            // code becomes 6.
            var gotData = false;

            foreach (var kontoNumber in kontoNumbers)
            {
                // Blank entries are skipped, but they still reach the result logging at the end of
                // the loop body.
                if (!string.IsNullOrWhiteSpace(kontoNumber))
                {
                    // The default window runs six months back to today, e.g. a run on 15.03.24
                    // asks from 15.09.23 to 15.03.24.
                    var toDate = DateTime.Now.ToString("dd.MM.yy");
                    var fromDate = DateTime.Now.AddMonths(-6).ToString("dd.MM.yy");

                    // The profile section joins bank id, contract number and account with '|', so
                    // each account of each contract keeps its own lastSelect; a stored value
                    // replaces the six-month default.
                    var section = string.Format("{0}|{1}|{2}", _sellazaParams.BankId, contractDetail.Number, kontoNumber);
                    fromDate = _specificPlatform.ConfigManager.GetProfileValue(section, "lastSelect", fromDate, iniFilePath);

                    // Exceptions from the HTTP path come back as code -1 rather than being thrown.
                    downloadResponse = await this.DownloadTask(logGuid, kontoNumber, fromDate, toDate);
                    // A failed download marks the run fatal and the loop goes on with the next
                    // account; success paths never reset the code, so it stays in exeResult.
                    if (downloadResponse.Result.ResultCode != 0)
                    {
                        exeResult.Result.ResultCode = downloadResponse.Result.ResultCode;
                        exeResult.Result.ResultDescription = downloadResponse.Result.ResultDescription;
                        exeResult.Status = ExeStatus.IspFatalError;
                    }
                    else
                    {
                        // The raw statement is stored under the account number, e.g. account
                        // 12345678 gives 12345678.Txt.
                        var fileName = string.Format("{0}.Txt", kontoNumber);
                        if (false == await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, fileName, downloadResponse.Data, "Alsaria.STMTS", FilePurposeDTO.Src))
                        {
                            exeResult.Result.ResultCode = 1097;
                            exeResult.Result.ResultDescription = string.Format("LogGuid = \"{0}\" add file \"{1}\" to batch log item Id = \"{2}\"", logGuid, fileName, batchLogItem.Id);
                            exeResult.Status = ExeStatus.IspTerminate;
                            return exeResult;
                        }

                        var convertResponse = this.GetMt940String(downloadResponse.Data);

                        await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" Original Content = \"{1}\", MT940 Content = \"{2}\"", logGuid, downloadResponse.Data, convertResponse.Data);
                        // Missing tags make the conversion return code 0 with null Data, so this
                        // test is what filters them out; content of 20 characters or fewer also
                        // counts as no data.
                        if (convertResponse.Result.ResultCode == 0 && convertResponse.Data != null && convertResponse.Data.Length > 20)
                        {
                            gotData = true;

                            // Converted output goes to a new file with purpose Xsrc, apart from
                            // the Src files holding the raw replies.
                            var file4DownloadedContent = await _fileManager.CreateFile4DownloadedContentTask(contractDetail, batchLogItem, FilePurposeDTO.Xsrc);

                            if (!await _fileManager.Write2File(file4DownloadedContent.FullFilePath, convertResponse.Data))
                            {
                                exeResult.Result.ResultCode = 1097;
                                exeResult.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Cannot write in FullFilePath = \"{1}\"", logGuid, file4DownloadedContent.FullFilePath);
                                exeResult.Status = ExeStatus.IspTerminate;
                                return exeResult;
                            }

                            //
                            //Confirm the file.
                            //
                            var confirmResult = await _fileManager.ConfirmReceivedFile(logGuid, file4DownloadedContent);
                            // A confirmation problem does not stop the run; its text is only
                            // appended to the result description.
                            if (!string.IsNullOrEmpty(confirmResult.ResultDescription))
                            {
                                exeResult.Result.ResultDescription += "; " + confirmResult.ResultDescription;
                            }

                            // lastSelect moves to today only after the converted file was written,
                            // so an account with no usable data keeps its old start date for the
                            // next run.
                            _specificPlatform.ConfigManager.WriteProfileValue(section, "lastSelect", DateTime.Today.ToString("dd.MM.yy"), iniFilePath);
                        }
                    }
                }

                // Logged on every pass while a nonzero code is set, so an earlier error is logged
                // again for each later account.
                if (exeResult.Result.ResultCode != 0)
                {
                    await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" ResultCode = \"{1}\", Result Description = \"{2}\"", logGuid, exeResult.Result.ResultCode, exeResult.Result.ResultDescription);
                }
            }

            // Code 6 replaces any code set before when no account produced converted data; Status
            // keeps its last value.
            if (!gotData)
            {
                exeResult.Result.ResultCode = 6;
            }

            // Code 9996, which can come from a server STATUS, turns the status back to
            // IspContinue.
            if (exeResult.Result.ResultCode == 9996)
            {
                exeResult.Status = ExeStatus.IspContinue;
            }

            return exeResult;
        }

        /// <summary>
        /// Reads the statement text by fixed columns: takes account number and current balance,
        /// backs all listed movements out of that balance, then replays the rows in reverse file
        /// order, writing one :20:/:25:/:28:/:60F: block per booking date with :61: and :86: lines
        /// per row and a :62F: closing balance.
        /// </summary>
        private CommResponse GetMt940String(string source)
        {
            // The booking text sits in columns 10 to 44 of each row.
            const int posTextStart = 10;
            const int lenText = 35;

            // Two decimal places, so amounts are kept as whole hundredths, e.g. 1.234,56 as
            // 123456.
            var calc = new Calculator(2);
            var sb = new StringBuilder();

            var statementItems = new List<string>();

            var res = new CommResponse()
            {
                Result = new Result()
                {
                    ResultCode = 0,
                }
            };

            //
            //Konto-Nummer
            //
            var idx = source.IndexOf("Konto-Nummer");
            // Missing tags return code 0 with only a description and null Data; ExecuteTask treats
            // this as no data.
            if (idx < 0)
            {
                res.Result.ResultDescription = "No data found (tag 'Konto-Nummer')";
                return res;
            }
            // Skips the 12 characters of the tag and keeps the rest of that line with all spaces
            // removed, e.g. " 12 345 678" gives 12345678.
            idx += 12;
            var kontoNr = source.Substring(idx).Split(new string[] { "\r\n" }, StringSplitOptions.None).First().Trim().Replace(" ", ""); //aktuelle Zeile

            //
            //Kontosaldo: 1.234,56
            //
            idx = source.IndexOf("Saldo:", idx);
            // The search starts after the account tag, so an earlier "Saldo:" is not picked up.
            if (idx < 0)
            {
                res.Result.ResultDescription = "No data found (tag 'Saldo:')";
                return res;
            }
            // Skips the tag and one more character; the rest of the line is the current balance,
            // which starts the calculator's total.
            idx += 7;
            var saldoAmount = source.Substring(idx).Split(new string[] { "\r\n" }, StringSplitOptions.None).First().Trim(); //aktuelle Zeile
            calc.Add(saldoAmount);

            //
            //Suche Spaltentref "Betrag Valuta" in der 3. Zeile von "Text"
            //
            if (-1 == (idx = source.IndexOf("Betrag      Valuta", idx)))
            {
                res.Result.ResultDescription = "No data found (tag 'Betrag Valuta')";
                return res;
            }

            //
            //Zeilenstruktur:
            //Zeile 1 (ab idx)
            //Zeile 2
            //Zeile 3: auswerten
            //- 
            //- 
            //Zeile N: Ende
            //
            idx = source.IndexOf("\r\n", idx) + 2; //Beginn Zeile 2
            // Together with the previous step this moves past the header line and the line after
            // it, so parsing starts at the third line.
            idx = source.IndexOf("\r\n", idx) + 2; //Beginn Zeile 3
            // Empty lines are dropped, so blank lines between rows do not end the list.
            var fileLines = source.Substring(idx).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            var saldoTotal = 0L;
            foreach (var fileLine in fileLines)
            {
                // Rows are read up to column 69, so the first shorter line ends the booking list.
                if (fileLine.Length < 70)
                {
                    break;
                }

                // Amount is in columns 45 to 55 and the sign in column 56; debits are added back
                // and credits taken off, e.g. balance 1.000,00 with one debit of 200,00 leaves
                // 120000, the balance before the listed movements.
                var saldoCurrency = fileLine.Substring(45, 11).Trim();
                saldoTotal = fileLine[56] == '-' ? calc.Add(saldoCurrency) : calc.Sub(saldoCurrency);

                statementItems.Add(fileLine);
            }

            // No booking rows also returns code 0 with null Data, so ExecuteTask counts the
            // account as having no data.
            var lastIndex = statementItems.Count - 1;
            if (lastIndex < 0)
            {
                res.Result.ResultDescription = "Keine Umsatzzeile gefunden.";
                return res;
            }

            // "*" means no date block has been opened yet.
            var lastDate = "*";
            var ww = "F";
            // Currency is fixed to CHF for every balance line.
            var currency = "CHF";
            var dummy = "S051";
            var addBAi = "NONREF";
            var referenceFor1 = "";

            string line;
            // Walking backwards re-applies each movement, so after each row the total is the
            // balance after that booking.
            for (var i = lastIndex; i >= 0; i--)
            {
                var row = statementItems[i];
                // Reorders a dd.mm.yy date into yyMMdd, e.g. 15.03.24 becomes 240315.
                var thisDate = row.Substring(6, 2) + row.Substring(3, 2) + row.Substring(0, 2);
                var bookingText = row.Substring(posTextStart, lenText).Trim(); //trimmen fehlt im WEB-Programm
                var amount = row.Substring(45, 11).Trim();
                var sign = row[56];
                // Columns 62 to 69 hold a second dd.mm.yy date, also turned into yyMMdd.
                var thisAaDat = row.Substring(68, 2) + row.Substring(65, 2) + row.Substring(62, 2);

                // A new date opens a new statement block, so each booking date becomes its own
                // statement.
                if (lastDate != thisDate)
                {
                    // Before opening the next block, the previous one is closed with the running
                    // total, e.g. total 123456 gives :62F:C240315CHF1234,56 with that block's
                    // date.
                    if (lastDate != "*")
                    {
                        var kapbchd = calc.VorzeichenCoD;
                        var kapPlus = calc.IsPlus;
                        var kapTotal = calc.GetTotal(',');
                        line = string.Format(":62{0}:{1}{2}{3}{4}\r\n", ww, kapbchd, lastDate, currency, kapTotal);
                        sb.Append(line);
                    }
                    lastDate = thisDate;
                    // The :28: number is the day of year of the booking date.
                    var auftragsDat = this.GetAuftragsNummer(thisDate);
                    line = string.Format("\r\n:20:{0}\r\n:25:{1}/{2}\r\n:28:{3}\r\n", "STARTUMS", _sellazaParams.BankId, kontoNr, auftragsDat);
                    sb.Append(line);
                    //
                    //Saldo am Von-Datum
                    //
                    var bilsc = calc.VorzeichenCoD;
                    var plus = calc.IsPlus;
                    var total = calc.GetTotal(',');
                    // The opening balance of a block equals the closing balance of the one before,
                    // since no amount is applied between the two lines.
                    line = string.Format(":60{0}:{1}{2}{3}{4}\r\n", ww, bilsc, lastDate, currency, total);
                    sb.Append(line);
                }
                // The amount is applied after the :60F: line so that line shows the balance before
                // the day's bookings.
                if (sign != '-')
                    calc.Add(amount);
                else
                    calc.Sub(amount);

                sign = sign == '-' ? 'D' : 'C';
                // Drops commas and turns the dot into a comma, e.g. 1,234.56 becomes 1234,56.
                amount = amount.Replace(",", "").Replace('.', ',');
                // E.g. value date 240316, booking date 240315 and a debit of 1234,56 give
                // :61:2403160315DF1234,56S051NONREF//.
                line = string.Format(":61:{0}{1}{2}{3}{4}{5}{6}//{7}\r\n", thisAaDat, thisDate.Substring(2), sign, ww, amount, dummy, addBAi, referenceFor1);
                sb.Append(line);
                line = string.Format(":86:{0}\r\n", bookingText);
                sb.Append(line);
            }
            //
            //Saldo am Bis-Datum (auch am von-Datum, falls es keine Einzelpositionen gibt)
            //
            if (lastDate != "*")
            {
                // Closes the last open block with the final running total.
                var kursc = calc.VorzeichenCoD;
                var total = calc.GetTotal(',');
                line = string.Format(":62{0}:{1}{2}{3}{4}\r\n", ww, kursc, lastDate, currency, total);
                sb.Append(line);
            }
            
            res.Data = sb.ToString();
            return res;
        }

        
        /// <summary>
        /// Turns a yyMMdd date into its day of year, e.g. 240315 is 15 March 2024, day 75.
        /// </summary>
        private string GetAuftragsNummer(string buchungsdatum)
        {
            var y = int.Parse(buchungsdatum.Substring(0, 2)) + 2000;
            var m = int.Parse(buchungsdatum.Substring(2, 2));
            var d = int.Parse(buchungsdatum.Substring(4, 2));
            var dt = new DateTime(y, m, d);
            return dt.DayOfYear.ToString();
        }

        /// <summary>
        /// Takes every non-empty line after the line containing "Kontonummer"; the first 25
        /// characters of each, trimmed and without spaces, are the account number.
        /// </summary>
        private IEnumerable<string> GetKontoNumbers(string fileContent)
        {
            var idx = fileContent.IndexOf("Kontonummer");
            idx = fileContent.IndexOf("\r\n", idx) + 2;

            return fileContent.Substring(idx).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(fileLine =>
                {
                    return fileLine.Substring(0, 25).Trim().Replace(" ", "");
                });
        }

        /// <summary>
        /// Posts the KTOUEBERSICHT request with the current session id and passes the reply to the
        /// overview parser.
        /// </summary>
        private async Task<CommResponse> GetKtoOverview(string logGuid)
        {
            var composedUrl = string.Format("https://{0}{1}", _sellazaParams.BaseUrl, _sellazaParams.Url);
            var httpBody = string.Format("FUNCTION=KTOUEBERSICHT&BANK={0}&LANGUAGE={1}&VTX_SID={2}", _sellazaParams.BankName, _languageCode, _loginResult.SessionId);
            // Request and reply both use ISO-8859-1.
            var encoding = Encoding.GetEncoding("ISO-8859-1");

            // The session id is masked in the logged body.
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" RequestMessage = \"{1}\", HttpBody = \"{2}\"", logGuid, composedUrl, MaskSecret(httpBody, _loginResult.SessionId));

            ICredentials credentials = null;
            // Proxy credentials are built only when a proxy user is set; otherwise none are
            // passed.
            if (!string.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                credentials = new NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }

            var par = new XHttpWebRequestPar()
            {
                Method = HttpMethod.Post,
                Url = composedUrl,
                Accept = "*/*",
                ContentType = "application/x-www-form-urlencoded",
                Message = httpBody,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = credentials,
                UserAgent = _sellazaParams.UserAgent,
            };

            var res = await _specificPlatform.HttpWebRequest.Post(par);

            // A null reply becomes an empty string, which the parser turns into code 9.
            var resData = (res != null) ? res.XmlData : string.Empty;
            // The returned SID is masked in the logged reply.
            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, MaskSecret(resData, StringUtil.ExtractSubString(resData, "<SID>", "</SID>", 0)));

            var response = this.GetKtoOverviewResponse(logGuid, resData);
            return response;
        }

        /// <summary>
        /// Reads STATUS, ERR_MSG, FILE and SID from the reply; STATUS must have five characters,
        /// and the four after the first become the result code.
        /// </summary>
        private CommResponse GetKtoOverviewResponse(string logGuid, string xmlRes)
        {
            var res = new CommResponse()
            {
                Result = new Result()
                {
                    ResultCode = 0,
                    ResultDescription = null,
                }
            };

            var status = StringUtil.ExtractSubString(xmlRes, "<STATUS>", "</STATUS>", 0);
            // A missing STATUS means the reply is not the expected page.
            if (string.IsNullOrWhiteSpace(status))
            {
                res.Result.ResultCode = 9;
                res.Result.ResultDescription = "Unexpected page received. (ALSARIA::GetKtoOverview)";
                return res;
            }
            if (status.Length != 5)
            {
                res.Result.ResultDescription = string.Format("Unknown STATUS: '{0}'", status);
                res.Result.ResultCode = 9;
                return res;
            }
            var intStatus = 0;
            // The first character is skipped, e.g. a STATUS whose last four characters are 0000
            // gives code 0.
            if (!int.TryParse(status.Substring(1), out intStatus))
            {
                res.Result.ResultDescription = string.Format("Unknown STATUS: '{0}'", status);
                res.Result.ResultCode = 9;
                return res;
            }

            var errMsg = StringUtil.ExtractSubString(xmlRes, "<ERR_MSG>", "</ERR_MSG>", 0);
            var fileContent = StringUtil.ExtractSubString(xmlRes, "<FILE>", "</FILE>", 0);
            var sid = StringUtil.ExtractSubString(xmlRes, "<SID>", "</SID>", 0);

            //
            //Send feedback
            //
            res.Result.ResultCode = intStatus;
            // On code 0 the FILE content is returned and the SID becomes the session id for the
            // next request; any other code returns ERR_MSG.
            if (intStatus == 0)
            {
                res.Data = fileContent;

                //
                //SessionId for next command
                //
                _loginResult.SessionId = sid;
            }
            else
            {
                res.Result.ResultDescription = errMsg;
            }

            return res;
        }

        /// <summary>
        /// Wraps the statement download so any exception becomes a code -1 result; the exception is
        /// captured in the catch and logged as fatal after it.
        /// </summary>
        protected async Task<CommResponse> DownloadTask(
            string logGuid,
            string kontoNumber,
            string fromDate,
            string toDate
        )
        {
            ExceptionDispatchInfo capturedException = null;
            CommResponse res;
            try
            {
                res = await this.HttpGetDownloadTask(logGuid, kontoNumber, fromDate, toDate);
            }
            catch (Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
                res = new CommResponse();
                res.Result = new Result();
                res.Result.ResultCode = -1;
                res.Result.ResultDescription = string.Format("LogGuid = \"{0}\" Exception in Mt940DownloadHandler.DownloadTask: Message = \"{1}\"", logGuid, ex.Message);
            }

            if (null != capturedException && null != capturedException.SourceException)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in Mt940DownloadHandler.DownloadTask: ", logGuid);
            }

            return res;
        }

        /// <summary>
        /// Posts the KTOAUSZUG request for one account and date range, with empty amount bounds.
        /// </summary>
        private async Task<CommResponse> HttpGetDownloadTask(string logGuid, string kontoNumber, string fromDate, string toDate)
        {
            var composedUrl = string.Format("https://{0}{1}", _sellazaParams.BaseUrl, _sellazaParams.Url);
            var httpBody = string.Format("FUNCTION=KTOAUSZUG&BANK={0}&LANGUAGE={1}&VTX_SID={2}&VON_DAT={3}&BIS_DAT={4}&VON_BETRAG=&BIS_BETRAG=&KONTO={5}", _sellazaParams.BankName, _languageCode, _loginResult.SessionId, fromDate, toDate, kontoNumber);
            var encoding = Encoding.GetEncoding("ISO-8859-1");

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" RequestMessage = \"{1}\", HttpBody = \"{2}\"", logGuid, composedUrl, MaskSecret(httpBody, _loginResult.SessionId));

            ICredentials credentials = null;
            if (!string.IsNullOrEmpty(_sellazaParams.HttpProxyUser))
            {
                credentials = new NetworkCredential(_sellazaParams.HttpProxyUser, _sellazaParams.HttpProxyPassword);
            }

            var par = new XHttpWebRequestPar()
            {
                Method = HttpMethod.Post,
                Url = composedUrl,
                Accept = "*/*",
                ContentType = "application/x-www-form-urlencoded",
                Message = httpBody,
                RequestEncoding = encoding,
                ResponseEncoding = encoding,
                ProxyUrl = _sellazaParams.HttpProxy,
                ProxyCredentials = credentials,
                UserAgent = _sellazaParams.UserAgent,
            };

            var res = await _specificPlatform.HttpWebRequest.Post(par);

            var resData = (res != null) ? res.XmlData : string.Empty;

            await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" XmlResponse = \"{1}\"", logGuid, MaskSecret(resData, StringUtil.ExtractSubString(resData, "<SID>", "</SID>", 0)));

            var response = await this.GetDownloadResponse(logGuid, resData);

            return response;
        }
        /// <summary>
        /// Same STATUS rules as the overview parser; code 0 returns FILE and replaces the session
        /// id with the returned SID.
        /// </summary>
        private async Task<CommResponse> GetDownloadResponse(string logGuid, string xmlRes)
        {
            var res = new CommResponse()
            {
                Result = new Result()
                {
                    ResultCode = 0,
                    ResultDescription = null,
                }
            };

            var status = StringUtil.ExtractSubString(xmlRes, "<STATUS>", "</STATUS>", 0);
            if (string.IsNullOrWhiteSpace(status))
            {
                res.Result.ResultCode = 9;
                res.Result.ResultDescription = "Unexpected page received. (ALSARIA::GetDownloadResponse)";
                return res;
            }
            if (status.Length != 5)
            {
                res.Result.ResultDescription = string.Format("Unknown STATUS: '{0}'", status);
                res.Result.ResultCode = 9;
                return res;
            }
            var intStatus = 0;
            if (false == int.TryParse(status.Substring(1), out intStatus))
            {
                res.Result.ResultDescription = string.Format("Unknown STATUS: '{0}'", status);
                res.Result.ResultCode = 9;
                return res;
            }

            var errMsg = StringUtil.ExtractSubString(xmlRes, "<ERR_MSG>", "</ERR_MSG>", 0);
            var fileContent = StringUtil.ExtractSubString(xmlRes, "<FILE>", "</FILE>", 0);
            var sid = StringUtil.ExtractSubString(xmlRes, "<SID>", "</SID>", 0);

            //
            //Send feedback
            //
            res.Result.ResultCode = intStatus;
            if (intStatus == 0)
            {
                res.Data = fileContent;

                //
                //SessionId for next command
                //
                _loginResult.SessionId = sid;
            }
            else
            {
                res.Result.ResultDescription = errMsg;
            }
            return res;
        }

        /// <summary>
        /// Replaces every occurrence of the secret with ***; an empty or null secret returns the
        /// text unchanged, since replacing an empty string would throw.
        /// </summary>
        private static string MaskSecret(string text, string secret)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(secret))
            {
                return text;
            }
            return text.Replace(secret, "***");
        }

        //Properties
        public Boolean SetSessionInactive { get; private set; }

        //Helper Classes
        private class Calculator
        {
            /// <summary>
            /// Keeps a running total in whole minor units, e.g. hundredths with two decimal places.
            /// </summary>
            private readonly int _decimalPlaces;
            private Int32 _divider;
            private Int64 _total;

            public Calculator(Int32 decimalPlaces)
            {
                _decimalPlaces = decimalPlaces;
                // With two decimal places the divider is 100.
                _divider = (int)Math.Pow(10, decimalPlaces);
                _total = 0;
            }

            public Int64 Add(string amount)
            {
                // All commas and dots are removed before parsing, so 1.234,56 becomes 123456
                // hundredths.
                _total += long.Parse(amount.Replace(",", "").Replace(".", ""));
                return _total;
            }

            public Int64 Sub(string amount)
            {
                // Same parsing as Add, but the amount is subtracted.
                _total -= long.Parse(amount.Replace(",", "").Replace(".", ""));
                return _total;
            }

            public String GetTotal(Char decimalSign)
            {
                // Formats with a '.' decimal point and then swaps it for the given sign. The
                // amount is written without a sign; VorzeichenCoD gives the direction.
                return string.Format("{0:F" + _decimalPlaces + "}", (decimal)Math.Abs(_total) / _divider).Replace('.', decimalSign);
            }

            public String VorzeichenCoD
            {
                get
                {
                    // A zero total counts as credit, C.
                    if (_total >= 0)
                    {
                        return "C";
                    }
                    else
                    {
                        return "D";
                    }
                }
            }

            public Boolean IsPlus
            {
                get
                {
                    // Same test as VorzeichenCoD, so zero counts as positive.
                    return (_total >= 0);
                }
            }
        }

    }
}
