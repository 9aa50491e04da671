/*
 * Uploads a payment file to the server as a multipart form POST and turns the HTTP reply into an
 * AvaloqResult. BuildRequest prefixes COMMAND_URL with the base URL, and ExecuteCommand then posts
 * to that URL with an afp-lang query. When FileContents is unset, the file at FullPath is
 * rewritten on disk with LF endings and read, and its bytes stay cached for later calls. A 200
 * reply gives "OK" plus the body, other replies give a message from JSON notifications or from the
 * status, and exceptions give status -1.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using XHelper.ServiceContracts;

namespace XHelper.Avaloq.Commands {
	public class UploadCommand : BaseCommand {
		#region Constructor

		#endregion Constructor

		#region Properties

		public string PaymentFileType { get; set; }

		public string AdviceOption { get; set; }

		/// <summary>
		/// Read only when FileContents is null, and rewritten in place by removeCRLF first.
		/// </summary>
		public string FullPath;
		public string ResponseFilePath;
		/// <summary>
		/// Appended to the URL as the afp-lang value exactly as given.
		/// </summary>
		public string Language;

		private byte[] fileContents_;
		private X509Certificate2 _certificate;

		public byte[] FileContents {
			get { return fileContents_; }
			set {
				fileContents_ = value;
			}
		}

		#endregion Properties

		#region Methods

		public override async Task<IAvaloqResult> ExecuteCommand(HttpClient request) {
			await Logger.Debug("Entered UploadCommand.ExecuteCommand");

			var result_ = new AvaloqResult();
			// Kept as the part's file name only when the caller set FileContents directly.
			string fileName = "Upload.dta";

			// Assigning fileContents_ caches the bytes, so a later call uploads them again without
			// touching the disk.
			if (FileContents == null) {
				removeCRLF(FullPath);
				var fileInfo = new FileInfo(FullPath);
				fileName = fileInfo.Name;
				fileContents_ = File.ReadAllBytes(fileInfo.FullName);
			}

			var requestMessage = new HttpRequestMessage(HttpMethod.Post, COMMAND_URL);
			// These headers go on the HttpClient itself, so they also reach the PostAsync call
			// below.
			request.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
			request.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
			request.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "multipart/form-data");
			request.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			request.DefaultRequestHeaders.TryAddWithoutValidation("Cookie", AuthenticationCookie.Value);

			var multiPartContent = new MultipartFormDataContent();

			multiPartContent.Add(new StringContent(AdviceOption), "\"adviceOption\"");

			var fileContent = new ByteArrayContent(fileContents_);
		    fileContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                FileName = "\"" + fileName + "\"",
                Name = "\"data\""
            };

			multiPartContent.Add(fileContent, "data", fileName);

			requestMessage.Method = HttpMethod.Post;
			requestMessage.Content = multiPartContent;

			string testUrl_ = COMMAND_URL + "?afp-lang=" + Language;

		    // The whole multipart body, file bytes included, is serialized as text for the debug
		    // log.
		    var requestString = await requestMessage.Content.ReadAsStringAsync();
            await Logger.Debug("Request: " + requestString);

			try {
				var httpResult = await request.PostAsync(testUrl_, requestMessage.Content);

				var statusCode = httpResult.StatusCode;
				var responseContent = httpResult.Content;

                // The body is read here for logging and read again by bankResponseToString below.
                var body = await responseContent.ReadAsStringAsync();
                await Logger.Debug("Response: "+ body);

				if (statusCode == HttpStatusCode.OK) {
                    await Logger.Debug("Response OK");
					result_.Message = "OK";
					result_.StatusCode = (int)statusCode;
					result_.ResultData = Encoding.UTF8.GetBytes(bankResponseToString(responseContent));
				} else if (responseContent != null) {
					var strContent = bankResponseToString(responseContent);

					// Other errors are parsed as JSON, and the first notification builds the
					// message, e.g. severity "ERROR" with message "Invalid file" gives
					// "ERROR:Invalid file"; a parse failure lands in the catch.
					if (statusCode != HttpStatusCode.BadRequest) {
						var body1 = (dynamic)JsonConvert.DeserializeObject(strContent);
						var notifications = body1["notifications"];
						result_.Message = notifications.First["severity"] + ":" + notifications.First["message"];
					} else {
						result_.Message = statusCode.ToString();
					}

					result_.StatusCode = (int)statusCode;
					result_.ResultData = Encoding.UTF8.GetBytes(strContent);

                    await Logger.Debug("Response is not OK : " + strContent);
				} else {
                    await Logger.Debug("Response is not OK, and contents are empty ");
					result_.StatusCode = (int)statusCode;
					result_.Message = string.IsNullOrEmpty(httpResult.ReasonPhrase) ? StringResource.Error : httpResult.ReasonPhrase;

					await Logger.Debug("The contents of server's response " + result_.Message);
				}
			} catch (Exception ex) {
				// -1 separates failures with no usable HTTP status, such as network or JSON
				// errors, from real status codes.
				result_.StatusCode = -1;
				result_.Message = ex.Message;

				await Logger.DebugException("Error in AvaloqProtocol.UploadFile", ex);
			}

			await Logger.Debug("Exited UploadCommand.ExecuteCommand");

			return result_;
		}

		/// <summary>
		/// The base gets the bare baseUrl here, while the other overload passes the prefixed
		/// command URL.
		/// </summary>
		public override WebRequestHandler BuildRequest(string baseUrl, X509Certificate2 certificate) {
			COMMAND_URL = baseUrl + COMMAND_URL;
			var request = base.BuildRequest(baseUrl, certificate);
			_certificate = certificate;

			return request;
		}

		public override WebRequestHandler BuildRequest(string baseUrl) {
			COMMAND_URL = baseUrl + COMMAND_URL;

			return base.BuildRequest(COMMAND_URL);
		}

		protected void storeBankResponse(HttpContent responseContent) {
			File.WriteAllText(ResponseFilePath, bankResponseToString(responseContent));
		}

		/// <summary>
		/// Blocks until the whole body has been read as a string.
		/// </summary>
		protected string bankResponseToString(HttpContent responseContent) {
			return responseContent.ReadAsStringAsync().Result;
		}

		/// <summary>
		/// Reads and rewrites the whole file in its own encoding, so it also alters the file
		/// the caller supplied.
		/// </summary>
		protected void removeCRLF(string fullPath) {
			// Read text File_ 
			string resultString;
			Encoding encoding;
			// If a byte order mark is present, its encoding wins over code page 28591, and
			// CurrentEncoding then reports the encoding used, so the rewrite keeps it.
			using (var reader = new StreamReader(fullPath, Encoding.GetEncoding(28591), true)) {
				resultString = reader.ReadToEnd();
				encoding = reader.CurrentEncoding;
			}

			// Convert all CRLF line endings to LF
			resultString = resultString.Replace("\r\n", "\n");

			File.WriteAllText(fullPath, resultString, encoding);
		}

		#endregion Methods
	}
}
