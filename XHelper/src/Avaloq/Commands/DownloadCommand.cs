/*
 * Downloads a file for one command from a server endpoint and stores it on disk and in the result.
 * ExecuteCommand builds a GET URL from the public fields and maps the HTTP status to the result.
 * On 200, processDownloadSuccessfull saves the body to a file when Content-Disposition is present,
 * or otherwise reads it as a JSON notification message. A saved file is then post-processed by
 * Command: "EDOC" files are zipped or renamed, and CAMT052/053/054 and PAIN002 archives are
 * expanded into a file list. BuildRequest prefixes COMMAND_URL with the base URL, and
 * ExecuteCommand uses that combined value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Linq;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace XHelper.Avaloq.Commands
{
    public class DownloadCommand : BaseCommand
    {
        /// <summary>
        /// Picks the post-processing ("EDOC" or an ISO code accepted by isDocumentISOFile) and
        /// names the subfolder used when DownloadPath is empty.
        /// </summary>
        public string Command;

        /// <summary>
        /// Sent unchanged as dateFrom, and only when non-empty.
        /// </summary>
        public string Start;

        /// <summary>
        /// Sent unchanged as dateTo, and only when non-empty.
        /// </summary>
        public string End;

        public string OnlyNew;

        /// <summary>
        /// Sent as afp-lang when non-empty.
        /// </summary>
        public string Lang;

        public string Portfolio;

        /// <summary>
        /// Sent as accountNumber when non-empty.
        /// </summary>
        public string IBAN;

        /// <summary>
        /// When empty, files go under Download\&lt;Command&gt;\ in the current directory. Otherwise
        /// this is the target file for most commands. For ISO commands its parent directory holds a
        /// temporary downloaded.dat, and in Dev2 mode the path itself receives the file list.
        /// </summary>
        public string DownloadPath;

        /// <summary>
        /// Together with a non-empty DownloadPath, ISO archives are unpacked to disk instead of
        /// being loaded into result.FileList.
        /// </summary>
        public bool UseDev2Logic;

        public DownloadCommand(bool useDev2Logic)
        {
            this.UseDev2Logic = useDev2Logic;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>The command.</returns>
        public async override Task<IAvaloqResult> ExecuteCommand(HttpClient client)
        {
            await Logger.Debug("Entered DownloadCommand.ExecuteCommand");
            IAvaloqResult result = new AvaloqResult();

            UriBuilder uriBuilder = new UriBuilder(COMMAND_URL);
            // A port of -1 makes UriBuilder leave the port out of the URL text.
            uriBuilder.Port = -1;
            // Parsing the existing query keeps any parameters already in COMMAND_URL; the
            // collection's ToString URL-encodes the added values.
            var query = HttpUtility.ParseQueryString(uriBuilder.Query);

            if (!string.IsNullOrEmpty(this.Start))
                query["dateFrom"] = this.Start;

            if (!string.IsNullOrEmpty(this.End))
                query["dateTo"] = this.End;

            if (!string.IsNullOrEmpty(this.Lang))
                query["afp-lang"] = this.Lang;

            if (!string.IsNullOrEmpty(this.IBAN))
                query["accountNumber"] = this.IBAN;

            uriBuilder.Query = query.ToString();

            string fullUrl = uriBuilder.ToString();

            await Logger.Debug("Full download URL :" + fullUrl);
            try
            {
                client.Timeout = new TimeSpan(0, 3, 0);

                HttpResponseMessage response = await client.GetAsync(fullUrl);

                // Only 200 goes on to processing. 422 gets its own code so callers can tell "no
                // data" from a failure.
                if (response.StatusCode == HttpStatusCode.OK)
                    await this.processDownloadSuccessfull(response, result);
                else if (response.StatusCode == (HttpStatusCode)422)
                {//UnprocessableEntity
                    result.StatusCode = 422;
                    result.Message = "No data";
                }
                else
                {
                    // Every other status is reported as -1 with a generic message, and the
                    // response is only logged.
                    result.StatusCode = -1;
                    result.Message = StringResource.Error;
                    await Logger.Debug("Response from the server was : " + response.StatusCode.ToString() + " " + response.ToString());
                    await Logger.Debug("Failed to download");
                }
            }
            catch (Exception ex)
            {
                // Network errors, timeouts and exceptions from file post-processing all end here,
                // so a StatusCode of 200 set earlier is overwritten with -1.
                result.StatusCode = -1;
                result.Message = ex.Message;
                await Logger.DebugException("Error in DownloadCommand.ExecuteCommand ", ex);
            }

            await Logger.Debug("Exited DownloadCommand.ExecuteCommand");
            return result;
        }

        /// <summary>
        /// Moves the file on disk rather than only computing a name. For example, C:\d\a.txt with
        /// ".pdf" becomes C:\d\a.pdf, and the old path no longer exists. File.Move throws if the
        /// target already exists.
        /// </summary>
        protected string changeFileExtension(string filePath, string extension)
        {
            string path = System.IO.Path.GetDirectoryName(filePath);
            string newFileName = System.IO.Path.GetFileNameWithoutExtension(filePath);

            string newFullPath = System.IO.Path.Combine(path, newFileName + extension);
            System.IO.File.Move(filePath, newFullPath);
            return newFullPath;
        }

        /// <summary>
        /// Build the web request handler..
        /// </summary>
        /// <param name="baseUrl">The base URL.</param>
        /// <param name="certificate">The certificate.</param>
        /// <returns>The request.</returns>
        public override WebRequestHandler BuildRequest(string baseUrl, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            // Each call prepends baseUrl again; ExecuteCommand reads the combined value.
            COMMAND_URL = baseUrl + COMMAND_URL;
            return base.BuildRequest(baseUrl, certificate);
        }

        public override WebRequestHandler BuildRequest(string baseUrl)
        {
            COMMAND_URL = baseUrl + COMMAND_URL;
            // Unlike the certificate overload, this one hands the already combined URL to the
            // base.
            return base.BuildRequest(COMMAND_URL);
        }

        protected async Task processDownloadSuccessfull(HttpResponseMessage response, IAvaloqResult result)
        {
            await Logger.Debug("Entered 'processDownloadSuccessfull' method.");
            Stream httpStream = await response.Content.ReadAsStreamAsync();
            HttpContentHeaders headers = response.Content.Headers;

            // A Content-Disposition header is what marks the body as a file. Without it, the body
            // is parsed as a JSON message instead.
            if (headers.ContentDisposition != null)
            {
                await Logger.Debug("Entered 'headers_.ContentDisposition != null' branch - the file is present.");
                string filePath = string.Empty;

                if (string.IsNullOrEmpty(this.DownloadPath))
                {
                    String outputDirectory = Path.Combine(Directory.GetCurrentDirectory(), "Download\\" + this.Command + "\\");
                    if (!Directory.Exists(outputDirectory))
                        Directory.CreateDirectory(outputDirectory);

                    // Fallback name from the current tick count with a .txt extension, used when
                    // the server name is blank or rejected.
                    filePath = DateTime.Now.Ticks.ToString() + ".txt";

                    if (headers.ContentDisposition != null)
                    {
                        // Quotes become spaces, and GetFileName drops any directory parts from the
                        // server-supplied name.
                        string serverFileName = Path.GetFileName((headers.ContentDisposition.FileName ?? string.Empty).Replace('\"', ' '));
                        string candidatePath = Path.Combine(outputDirectory, serverFileName);
                        // The server name is only used when the combined full path still begins
                        // with the output directory; otherwise the tick-based name stays.
                        if (!string.IsNullOrWhiteSpace(serverFileName) &&
                            Path.GetFullPath(candidatePath).StartsWith(Path.GetFullPath(outputDirectory), StringComparison.OrdinalIgnoreCase))
                            filePath = candidatePath;
                    }

                    await Logger.Debug("File path was built - didn't get it from ValnerelIntra :" + filePath);
                }
                else
                {
                    // For ISO10200 files, download the zip archive to a temp file next to the given path.
                    // For all other commands, just download the content straight to given path
                    if (isDocumentISOFile(Command))
                    { // For ISO10200 files, download the zip archive to a temp file
                        // ISO archives are first saved as downloaded.dat beside DownloadPath,
                        // because DownloadPath itself may later receive the file list.
                        filePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.DownloadPath), "downloaded.dat");
                    }
                    else
                    {
                        filePath = this.DownloadPath;
                    }
                }

                // File.Create overwrites any existing file at this path.
                using (var fileStream = System.IO.File.Create(filePath))
                {
                    long l = 0;
                    using (StreamReader sreader = new StreamReader(httpStream))
                    {
                        httpStream.CopyTo(fileStream);
                        l = fileStream.Length;

                        // Always copy the result data, even if downloading ISO10200 - this prevents passing an empty byte[].
                        if (result.ResultData == null)
                            result.ResultData = new byte[l];

                        fileStream.Seek(0, System.IO.SeekOrigin.Begin);
                        // The saved file is read back into ResultData, so the bytes are both on
                        // disk and in the result. The int cast limits this to files under 2 GB. If
                        // ResultData was already set, it must hold at least l bytes.
                        await fileStream.ReadAsync(result.ResultData, 0, (int)l);
                        fileStream.Flush();
                        // The stream is closed here, so the post-processing below can move,
                        // compress or delete the same file while still inside the outer using
                        // block.
                        fileStream.Close();
                        // Success is set before post-processing; an exception thrown there is
                        // turned into -1 by ExecuteCommand.
                        result.StatusCode = 200; // OK
                        result.Message = "OK";
                    }

                    await Logger.Debug("Downloaded response : " + response.Content.ReadAsStringAsync()?.ToString());

                    // Exact, case-sensitive match; any other command keeps the file as downloaded.
                    if (this.Command == "EDOC")
                        this.processEDocuments(filePath);
                    else if (isDocumentISOFile(this.Command))
                    {
                        // Dev2 writes the file list to DownloadPath; without one the files go into the result.
                        if (UseDev2Logic && !string.IsNullOrEmpty(this.DownloadPath))
                        { // Dev2 code
                            this.processISOFilesDownloadDev2(this.DownloadPath, filePath);
                        }
                        else
                        { // Client code
                            this.processISOFilesDownload(filePath, result);
                        }
                    }
                }
            }
            else
            {
                await this.processReturnedMessage(response, result);
            }
        }


        /// <summary>
        /// Only reached from the 200 branch, so StatusCode ends up 200 here even though no file was
        /// returned. With empty content, the status and message are not set here.
        /// </summary>
        protected async Task processReturnedMessage(HttpResponseMessage response, IAvaloqResult result)
        {
            string stringContents = await response.Content.ReadAsStringAsync();

            if (!string.IsNullOrEmpty(stringContents))
            {
                await Logger.Debug("Response from the server: " + stringContents);
                // Strips the six-character )]}',\n prefix that some servers put before JSON, so it
                // can be parsed.
                if (stringContents.StartsWith(")]}',\n"))
                    stringContents = stringContents.Remove(0, 6);

                dynamic o = JsonConvert.DeserializeObject(stringContents);

                // Only the first notification is reported, as "severity:message", for example
                // "ERROR:Invalid date". A body that is not JSON throws and ends as -1 in
                // ExecuteCommand.
                var first = o["notifications"];
                if (first != null && first.First != null)
                {
                    result.Message = first.First["severity"] + ":" + first.First["message"];
                }
                else
                {
                    await Logger.Debug("Can't parse response string from the server, response is : " + stringContents);
                }

                result.StatusCode = (int)response.StatusCode;
                await Logger.Debug("Failed to download :" + stringContents);
            }
            else
                await Logger.Debug("Download failed. The server response had empty content.");
        }

        /// <summary>
        /// Sorts out ISO10200 file lists, into multiple files, so that the firma command does not process all
        /// files listed in the ISO10200 file.
        /// </summary>
        /// <param name="fileListPath"></param>
        /// <param name="archiveFile"></param>
        protected void processISOFilesDownloadDev2(string fileListPath, string archiveFile)
        {
            XFileCompression compress = new XFileCompression();
            // For a zip, the archive's content list is written to fileListPath, the entries are
            // extracted beside the archive, and the archive is deleted.
            if (compress.IsValidZipArchive(archiveFile))
            {
                compress.WriteArchiveContentsToFile(archiveFile, fileListPath);
                string outputDirectory = System.IO.Path.GetDirectoryName(archiveFile);
                compress.UncompressFile(archiveFile, outputDirectory);
                File.Delete(archiveFile);
            }
            else
            { // Write the name of the downloaded file as the file list
                // For a non-zip, the list holds a header and the downloaded.dat path, and that
                // file is kept.
                StringBuilder sb = new StringBuilder("+++ Result File List +++");
                sb.AppendLine();
                sb.AppendLine(archiveFile);
                File.WriteAllText(fileListPath, sb.ToString());
            }
        }

        /// <summary>
        /// Sorts out ISO10200 file lists, into multiple files, so that the firma command does not process all
        /// files listed in the ISO10200 file.
        /// </summary>
        /// <param name="archiveFile"></param>
        /// <param name="result"></param>
        protected void processISOFilesDownload(string archiveFile, IAvaloqResult result)
        {
            XFileCompression compress = new XFileCompression();
            if (compress.IsValidZipArchive(archiveFile))
            {
                // Replaces any existing FileList with the archive's entries.
                result.FileList = compress.WriteArchiveContentToFileList(archiveFile);
            }
            else
            { // Add the downloaded file to the result file list
                if (result.FileList == null)
                    result.FileList = new List<XFileListItem>();

                // Only Content is set, so this item carries the raw bytes without a name.
                XFileListItem fileListItem = new XFileListItem()
                {
                    Content = System.IO.File.ReadAllBytes(archiveFile)
                };
                result.FileList.Add(fileListItem);
            }
            // The temporary file is deleted in both branches, so the content then exists only in
            // the result.
            File.Delete(archiveFile);
        }

        protected void processEDocuments(string filePath)
        {
            string extension = System.IO.Path.GetExtension(filePath);
            XFileCompression compress = new XFileCompression();
            // For a non-zip, a .dat file is compressed in place, and any other file is renamed to
            // .pdf and then compressed. For example, 123.txt becomes 123.pdf before compression.
            if (!compress.IsValidZipArchive(filePath))
            {
                // Contains matches any extension with "dat" in it, such as ".data".
                if (extension.Contains("dat"))
                {
                    compress.CompressFile(filePath, filePath);
                }
                else
                {
                    string newFullPath = changeFileExtension(filePath, ".pdf");
                    compress.CompressFile(newFullPath, newFullPath);
                }
            }
            else if (!extension.Contains("dat"))
            {
                // A zip that is not .dat is renamed to .zip and left uncompressed again.
                changeFileExtension(filePath, ".zip");
            }
        }

        protected bool isDocumentISOFile(string command)
        {
            // The comparison is exact and case-sensitive, so "camt053" returns false, and a null
            // command also returns false.
            if (string.Compare(command, "CAMT052") == 0 ||
                string.Compare(command, "CAMT053") == 0 ||
                string.Compare(command, "CAMT054") == 0 ||
                string.Compare(command, "PAIN002") == 0)
                return true;

            return false;
        }
    }
}
