namespace NorviVo
{
	using System;
	using System.Linq;
	using System.Security.Cryptography;
	using System.Text;
	using System.Windows.Forms;
	using System.IO;

	internal partial class ClassEClientJob1
	{
		#region Methods

		/// <summary>
		/// A generic upload using EBICS V3.
		/// </summary>
		/// <param name="success">Outputs will contain the method's success-state.</param>
		/// <param name="nodata">Outputs will contain if the method processed data.</param>
		private string GenericUploadV3(ref bool success, ref bool nodata)
		{
			// Logging and control
			if (string.IsNullOrEmpty(this.zvdfLog))
				this.zvdfLog = Path.Combine(this.logPath, string.Format("ZVDF_{0:00}.Log.Txt", DateTime.Today.Day));

			// Check input file that does not exist.
			if (this.ebicsOrderParams.IsUploadWithoutFile() == false &&
			    File.Exists(this.filename) == false)
			{
				success = false;
				nodata = true;
				this.errMsg = string.Format("Cannot find file '" + filename + "' for uplaod.");
				this.SaveJobResult(9, this.errMsg);
				this.WriteLog(this.errMsg);
				return this.errMsg;
			}

			// Read config and client parameters.
			string signatureSystemId, techUserId;
			// Signature-system mode is decided here. When true, the request is authenticated with
			// the tech user's HIA auth key instead of the contract's own key.
			var signatureSystemMode = this.GetSystemIdParameter(out signatureSystemId, out techUserId);
			try
			{
				// Read config for ebicsTechUser.
				ClassClientConfiguration configEbicsTechUser = null;
				// The tech-user configuration is loaded only in signature-system mode. Later code
				// dereferences configEbicsTechUser only under the same flag, so it may stay null
				// otherwise.
				if (signatureSystemMode)
					configEbicsTechUser = this.ReadDatabase(techUserId);

				// Get parameters (from config & client params)
				var config = this.ReadDatabase();
				string bankName, ebicsUri, dnsName, dnsPath, hostId, partnerId, userId, ebicsVersion;
				int dnsPort;
				int ebicsInitState;
				SignVersion signVersion;
				// Contract lookup failure is reported as job result 9 and returned. No signing or
				// network traffic happens before the contract is known.
				if (
					!config.GetContractParameters(
						                              this.zvdfLog, out bankName, out ebicsUri, out dnsName, out dnsPath, out dnsPort,
						                              out hostId, out partnerId, out userId, out ebicsInitState, out ebicsVersion,
						                              out signVersion))
				{
					success = false;
					nodata = true;
					this.errMsg = string.Format("Cannot find EBICS contract.");
					this.SaveJobResult(9, this.errMsg);
					this.WriteLog(this.errMsg);
					return this.errMsg;
				}

				// Write to log
				var paramLog = this.ebicsOrderParams.GetOrderParams4Log("\r\n\t");
				this.WriteLog(
					string.Format(
						              "UpLd\r\n\t{0}\r\n\tPtk: {1}\r\n\tDNS/Path: {2}/{3}:{4}\r\n\tHostId: {5}\r\n\tP/U-Id: {6}/{7}\r\n\tBIC: {8}\r\n\tSign Version: {9}",
						              paramLog, ebicsUri, dnsName, dnsPath, dnsPort, hostId, partnerId, userId, bankName, signVersion));

				// Check initState
				if (ebicsInitState != 5)
				{
					success = false;
					nodata = true;
					this.errMsg = string.Format("EBICS contract not ready/fully initialised. ('initState': {0}",
					                            ebicsInitState);
					this.SaveJobResult(9, this.errMsg);
					this.WriteLog(this.errMsg);
					return errMsg;
				}

				// Sign/hash bytes to upload.
				string signature, hcsPubKeyOrderDataB64;
				// The signature is built before the request object exists, because it is loaded
				// into the initialisation request together with the data. For HCS the out value
				// carries the new public-key order data.
				signature = CreateSignatureV3(config, signVersion, partnerId, userId, ebicsVersion, out hcsPubKeyOrderDataB64);

				// XSG only signs. The signature file and the job result are already written, so no upload follows.
				if (!string.IsNullOrWhiteSpace(this.filename) && this.ebicsOrderParams.GetAdminOrderType() == "XSG")
				{
					success = true;
					nodata = true;
					return string.Empty;
				}

				// Build upload request (data file sent in the request payload).
				string plaintextFileToUploadIn64;
				this.GetValnerelParam(this.jobNr, this.modemIniString, out plaintextFileToUploadIn64);
				// Fixed to false on this path, so the V3 request is always built without multiple
				// test signatures.
				var testSignatures = false;
				var ebicsReqInit = new ClassReqInitialisationDataV3(hostId, partnerId, userId, this.ebicsOrderParams, config, ebicsVersion,
				                                                    plaintextFileToUploadIn64, testSignatures);
				// HCS sends the generated key order data as its payload instead of reading the
				// job's file.
				if (this.ebicsOrderParams.GetAdminOrderType() == "HCS")
				{
					ebicsReqInit.LoadUploadData4Hcs(hcsPubKeyOrderDataB64, signature);
				}
				else
					ebicsReqInit.LoadUploadData(this.filename, signature);

				if (signatureSystemMode)
					ebicsReqInit.SetTechUser(signatureSystemId);

				string xmlDoc;
				ebicsReqInit.CreateXml(out xmlDoc);
				// Bank public-key digests are inserted after CreateXml and before signing, so they
				// are covered by the request signature.
				ebicsReqInit.AddBankPubKeyDigests(ref xmlDoc);

				// Get/store plaintext key to use for encrypting data in segments to follow later.
				var plainTransactionKey = ebicsReqInit.GetTransactionKey();

				// Sign Request.
				var sgn = new ClassXmlSigning(config.keysIni, signatureSystemMode ? configEbicsTechUser.keysHiaAuth : config.keysHiaAuth, ebicsVersion);
				// Signing replaces xmlDoc in place. Any change to the XML after this line would
				// invalidate the signature.
				sgn.SignEbicsRequest(xmlDoc, out xmlDoc);
				WriteLog("Request: '" + xmlDoc + "'");

				// Validate Request
				var tst1 = new ClassTestEbicsMessage1(xmlDoc);
				// The validation result is only shown or logged. It does not stop the upload on a
				// failed check.
				tst1.AnalyseMessage();
				tst1.DisplayDebugResult("Validation: Generic Upload Request V3 '" + this.ebicsOrderParams.GetAdminOrderType() +
				                        "'");

				// Send/Request
				var htp1 = new ClassHttp();
				string plainXmlResponseData;
				htp1.Post(ebicsUri, dnsName, dnsPort, dnsPath, xmlDoc, out plainXmlResponseData, -1, this.zvdfLog);

				// Validate Response
				var validator = new ClassTestEbicsMessage1(plainXmlResponseData);
				validator.AnalyseMessage();
				validator.DisplayDebugResult("Validation: Generic Upload Response V3 '" + ebicsOrderParams.GetAdminOrderType() + "'");

				// Parse Response (initialisation request returns transactionId).
				var respUploadInit = new ClassResponseTypeUpldInitialisationData(plainXmlResponseData, config,
				                                                                 configEbicsTechUser, signatureSystemMode, hostId, ebicsVersion);
				respUploadInit.ParseResponse();

				// Display more info/detail about response (to log file).
				if (string.IsNullOrEmpty(respUploadInit.SignProofString))
					this.WriteLog("Signature: OK");
				else
					this.WriteLog(string.Format("Signed Fragment: '{0}'", respUploadInit.SignProofString));

				string transactionId;
				int segmentNumber;
				// An empty transactionId after the initialisation response means the bank did not
				// open a transaction. This is treated as failure.
				var retCodeFinal = this.DesplayResponseDetail(this.ebicsOrderParams.GetAdminOrderType(), out transactionId, out segmentNumber, respUploadInit, ebicsVersion);

				// Check result.
				if (string.IsNullOrEmpty(transactionId))
				{
					success = false;
					nodata = true;
					this.errMsg = string.Format("Upload error: {0} {1} (Header rc: {2} {3})", retCodeFinal,
					                            this.GetEbicsErrorText(retCodeFinal), respUploadInit.GetHeaderRc(),
					                            respUploadInit.GetHeaderReportText());
					this.SaveJobResult(9, this.errMsg);
					this.WriteLog(errMsg);

					// Clean up 'pending' file if any.
					ebicsReqInit.DeletePreparedUploadFile();
					return errMsg;
				}

				// Send (finalise) segments
				bool? segmentsDone = null;
				// segmentIndex is zero-based while the request wants a one-based segment number.
				// For example, index 0 sends segment 1.
				var segmentIndex = 0;
				do
				{
					// Prepare data.
					ebicsReqInit = new ClassReqInitialisationDataV3(hostId, partnerId, userId,
					                                                this.ebicsOrderParams, config, ebicsVersion,
					                                                string.Empty, testSignatures);
					// Read/set payload data to upload, segment by segment.
					ebicsReqInit.LoadUploadData(this.filename, transactionId, plainTransactionKey, segmentIndex + 1);

					// Construct final request.
					ebicsReqInit.CreateXml(out xmlDoc);

					// Sign final request.
					sgn.SignEbicsRequest(xmlDoc, out xmlDoc);

					// Validate final request.
					validator = new ClassTestEbicsMessage1(xmlDoc);
					validator.AnalyseMessage();
					validator.DisplayDebugResult(string.Format("Validation Result: Request Transfer Message Tr.ID'{0}.", transactionId));

					// Send final request.
					htp1 = new ClassHttp();
					htp1.Post(ebicsUri, dnsName, dnsPort, dnsPath, xmlDoc, out plainXmlResponseData, -1, this.zvdfLog);

					// Validate response.
					validator = new ClassTestEbicsMessage1(plainXmlResponseData);
					validator.AnalyseMessage();
					validator.DisplayDebugResult(string.Format("Validation Result: Response Transfer Message Tr.ID'{0}.", transactionId));

					respUploadInit = new ClassResponseTypeUpldInitialisationData(plainXmlResponseData, config,
					                                                             configEbicsTechUser, signatureSystemMode, hostId, ebicsVersion);
					respUploadInit.ParseResponse();

					// Display more info/detail about response.
					if (string.IsNullOrEmpty(respUploadInit.SignProofString))
						this.WriteLog("Signature: OK");
					else
						this.WriteLog(string.Format("Signed Fragment: '{0}'", respUploadInit.SignProofString));

					retCodeFinal = this.DesplayResponseDetail(this.ebicsOrderParams.GetAdminOrderType(), out transactionId, out segmentNumber, respUploadInit, ebicsVersion);

					// Check result - done or next loop.
					if (string.IsNullOrEmpty(transactionId))
					{
						// Check if this was an empty upload that succeded.
						if (this.ebicsOrderParams.IsUploadWithoutFile() &&
						    retCodeFinal == "000000" &&
						    respUploadInit.GetHeaderRc() == "000000")
						{
							// This was an upload with an empty file (out of data).
							success = true;
							nodata = true;
							this.errMsg = string.Empty;
							this.SaveJobResult(1, "000000 (EBICS_OK)");
							return this.errMsg;
						}

						// Error = return with logging.
						success = false;
						nodata = true;
						this.errMsg = string.Format("Upload error: {0} {1} (Header rc: {2} {3})", retCodeFinal,
						                            this.GetEbicsErrorText(retCodeFinal), respUploadInit.GetHeaderRc(),
						                            respUploadInit.GetHeaderReportText());
						this.SaveJobResult(9, this.errMsg);
						this.WriteLog(errMsg);

						// Clean up 'pending' file if any.
						ebicsReqInit.DeletePreparedUploadFile();
						return errMsg;
					}

					// Get segment information/status - is final yet?
					respUploadInit.GetSegmentInformation(out segmentIndex, out segmentsDone);
				} while (!segmentsDone.HasValue || !segmentsDone.Value);

				// Clean up.
				ebicsReqInit.DeletePreparedUploadFile();

				// Return result.
				success = true;
				nodata = false;
				this.SaveJobResult(1, "000000 (EBICS_OK)");
				this.WriteLog("Datei erfolgreich übermittelt und über 'transactionId' betätigt.");
				return string.Empty;
			}
			catch (Exception e)
			{
				success = false;
				nodata = true;
				// The catch returns string.Empty even on error. Callers must check success, not
				// the returned text, to detect failure here.
				this.errMsg = string.Format("Error: {0}", e.ToString());
				this.SaveJobResult(9, this.errMsg);
				this.WriteLog(errMsg);
				return string.Empty;
			}
		}

		/// <summary>
		/// Creates the signature.
		/// </summary>
		/// <param name="config">The configuration from db.</param>
		/// <param name="signVersion">The sign version.</param>
		/// <param name="partnerId">The partner id.</param>
		/// <param name="userId">The user id.</param>
		/// <param name="ebicsVersion">The ebics version.</param>
		/// <param name="hcsPubKeyOrderDataB64">Out: HCS order data.</param>
		/// <returns></returns>
		/// <exception cref="System.Exception">
		/// Unknown signature version: '{0}'.
		/// </exception>
		private string CreateSignatureV3(ClassClientConfiguration config, SignVersion signVersion, string partnerId, string userId,
		                                 string ebicsVersion, out string hcsPubKeyOrderDataB64)
		{
			// This signer uses the contract's own keys, never the tech user's. The tech user only
			// affects the XML authentication signature.
			var sgn = new ClassSignFile(config.keysIni, config.keysHiaAuth, config.keysHiaCryp, ebicsVersion);
			var signature = string.Empty;
			string hashOfFile = null;
			hcsPubKeyOrderDataB64 = null;
			// With no data file, what gets signed depends on the order type. Unlisted types fall
			// to default and return an empty signature.
			if (string.IsNullOrWhiteSpace(this.filename)) // no data file specified
			{
				// Check if there is a file or only a 'hash'.
				var orderType = this.ebicsOrderParams.GetAdminOrderType();
				switch (orderType)
				{
					case "SPR":
						string hashOfOneBlank;
						var signaturePerformatType = false;
						// A005 signs a one-blank byte array marked as a performat signature. A006
						// signs the hash of one blank without that flag. Any other version throws.
						switch (signVersion)
						{
							case SignVersion.A005:
								hashOfOneBlank = sgn.GetOneBlankByteArray();
								signaturePerformatType = true;
								break;
							case SignVersion.A006:
								hashOfOneBlank = sgn.GetHashOfOneBlank(); // A006: Empty 'FileWithPerformateSignature'.
								signaturePerformatType = false;
								break;
							default:
								throw new Exception(string.Format("Unknown signature version: '{0}'.", signVersion));
						}
						signature = sgn.GetFileSignatureDataDoc(partnerId, userId, signVersion, hashOfOneBlank, hostId, signaturePerformatType);
						break;
					case "HVE":
					case "HVS":
						// Use prepared hash.
						hashOfFile = this.GetValueFromParameters("hash", string.Empty);
						if (!string.IsNullOrWhiteSpace(hashOfFile))
							signature = sgn.GetFileSignatureDataDoc(partnerId, userId, SignVersion.A005, hashOfFile, hostId);
						else
						{
							// Error msg: We should never run in this context.
							this.success = false;
							this.nodata = true;
							this.errMsg = "There is no file or hash for the upload specified (order type '" + orderType + "'.";
							this.SaveJobResult(9, this.errMsg);
							this.WriteLog(errMsg);
							throw new Exception(errMsg);
						}
						break;
					case "HCS":
						// Create new ini/hia files for new public keys that will be handed to bank.
						config.CreateNewKeys4Hcs(partnerId, userId);

						// Create XML order data for public keys (request INI and HIA) with new keys.
						hcsPubKeyOrderDataB64 = config.newAuthKeys.CreateXmlHcsH005(config.newAuthKeys, config.newCrypKeys, config.newSignKeys,
						                                                          partnerId, userId,
						                                                          ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion));

						// Sign hash of public keys and initialize request ('AuthenticationSignature')
						signature = sgn.GetFileSignatureDataDoc(partnerId, userId, SignVersion.A005, hcsPubKeyOrderDataB64, hostId, true); // Always version 'A005' = 'true'.
						break;
					default:
						break;
				}
			}
			else // order type uses data file: not HPB / SPR / HVE / HVS / HCS
			{
				var isSignOnly = this.ebicsOrderParams.GetAdminOrderType() == "XSG";
				// Test signatures are never used for XSG.
				var testSignatures = !isSignOnly && this.GetTestSignatures();
				// XSG only signs. The signature is written to the file named by the VALNEREL parameter
				// and the method returns without any upload.
				if (isSignOnly) // sign only (one signature)
				{
					signature = sgn.GetFileSignatureDataDoc(2, this.filename, partnerId, userId, SignVersion.A005);

					var sigFilePath = string.Empty;
					this.GetValnerelParam(this.jobNr, this.modemIniString, out sigFilePath);

					// File.CreateText overwrites an existing file at sigFilePath.
					using (TextWriter tw = File.CreateText(sigFilePath))
					{
						tw.Write(signature);
					}

					this.success = true;
					this.nodata = true;
					this.SaveJobResult(1, "000000 (EBICS_OK)");
					return string.Empty;
				}
				if (testSignatures)
				{
					var srcPath = @"c:\_transfer";
					var fiFile = new FileInfo(this.filename);
					var path1 = fiFile.DirectoryName;
					// The pattern "#?" matches the file name plus "#" and one further character,
					// then ".sig.xml".
					var pattern = fiFile.Name + ".#?.sig.xml";
					var filesSigs = Directory.GetFiles(path1, pattern, SearchOption.TopDirectoryOnly);
					// Last chance: From destination folder.
					if (filesSigs == null || filesSigs.Length == 0)
					{
						if (Directory.Exists(srcPath))
						{
							pattern = fiFile.Name + ".#?.sig.xml";
							filesSigs = Directory.GetFiles(srcPath, pattern, SearchOption.TopDirectoryOnly);
						}
					}
					// If no signature files are found in either folder, the code falls back to the
					// normal single signature below.
					if (filesSigs == null || filesSigs.Length == 0) // If no signatures found then disable mimic testing.
						testSignatures = false;
					else
					{
						// Build Q&A string.
						var msg = "Test Einlieferung einer Datei mit mehreren Signaturen\r\n\r\nEingeliefert werden die Signaturen:\r\n   - [Signatur des Senders/dieses Users]\r\n";
						foreach (var file in filesSigs)
						{
							msg = msg + "   - " + file + "\r\n";
						}
						msg = msg + "\r\n\r\n";
						// The combined signature is built from part 1, part 2, each file's raw
						// content in the order Directory.GetFiles returns them, and then part 3.
						signature = sgn.GetFileSignatureDataDoc(1, this.filename, partnerId, userId, SignVersion.A005);
						signature = signature + sgn.GetFileSignatureDataDoc(2, this.filename, partnerId, userId, SignVersion.A005);
						foreach (var file in filesSigs)
						{
							using (var sr = new StreamReader(file))
							{
								signature = signature + sr.ReadToEnd();
							}
						}
						signature = signature + sgn.GetFileSignatureDataDoc(3, this.filename, partnerId, userId, SignVersion.A005);

						// Do you want to include all signatures or just the senders signature?
						msg = msg + signature;
						msg = msg + "\r\n\r\nSollen die zusätzlichen Signaturen (aus Datei(en)) gesendet werden?";
						// This shows a modal dialog and blocks the job until the user answers.
						// Choosing No discards the combined signature and falls back to the single
						// signature.
						if (DialogResult.No ==
						    MessageBox.Show(msg, "Test senden Signaturen", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
						{
							signature = string.Empty;
							testSignatures = false;
						}
					}
				}
				// This is the normal path, and also the fallback when test signatures are off, not
				// found or declined.
				if (testSignatures == false)
					signature = sgn.GetFileSignatureDataDoc(this.filename, partnerId, userId, SignVersion.A005);
			}
			return signature;
		}
		/// <summary>
		/// A different version of GenericUpload() with more pre defined values to select from. Not using encoding constant!
		/// </summary>
		/// <param name="dataType">The data type that selects the order type.</param>
		/// <param name="success">Will contain the method's success-state.</param>
		/// <param name="nodata">Will contain if the method processed data.</param>
		/// <param name="saveJobResult">use to supress job update when working in 'chain' (like ACK sendiung)</param>
		/// <returns>Error msg (string.Empty on no error).</returns>
		internal string GenericUpload(ClassEClientJob1.DataType dataType, ref bool success, ref bool nodata, bool saveJobResult)
		{
			string orderType;
			string errMsg = string.Empty;
			string fileFormat = string.Empty;
			var file = this.filename;
			string countryCode;
			var uploadWithTransportSignatureOnly = false;
			// The dialect also outputs countryCode, which is passed through to the request.
			var ebicsDialect = ClassFrenchDialect.GetEbicsDialect(this.bc, out countryCode);

			// Check input file that does not exist (exception: static data).
			if (dataType != DataType.EbicsHve && dataType != DataType.EbicsHvs &&
			    dataType != DataType.EbicsSpr && dataType != DataType.EbicsHcs && File.Exists(file) == false)
			{
				success = false;
				nodata = true;
				errMsg = string.Format("Cannot find file '{0}'.", file);
				this.SaveJobResult(9, errMsg);
				this.WriteLog(errMsg);
				return errMsg;
			}

			switch (dataType)
			{
				case DataType.DtaDispo:
					orderType = "XKF";
					break;
				case DataType.DtaEil:
					orderType = "XKE";
					break;
				case DataType.DtaTest:
					orderType = "XKT";
					break;
				case DataType.DtaEinzel:
					orderType = "XKG";
					break;
				case DataType.DtaEinzelExpress:
					orderType = "XKH";
					break;
				case DataType.DtaOhneUnterschrift:
					orderType = "XKC";
					break;
				case DataType.Dta:
					// Dta maps by bank: French dialect uses FUL with a file format, bc 8525 uses
					// DTA, and all others use XKD.
					if (ebicsDialect == ClassEClientJob1.EbicsDialect.french)
					{
						orderType = "FUL";
						fileFormat = ClassFrenchDialect.GetEbicsFxlFileFormat(this.bc, ClassEClientJob1.DataType.Dta);
					}
					else if (this.bc == 8525)
						orderType = "DTA";
					else
						orderType = "XKD";
					break;
				case DataType.MT100:
					throw new Exception("MT100 is not a supported format.");
				case DataType.MT101:
					orderType = "RFT";
					break;
				case DataType.LsvPlus:
				case DataType.pain008_XL1:
					orderType = "XL1";
					break;
				case DataType.pain001_ch:
					orderType = "XE2";
					break;
				case DataType.pain001_001_003_xic:
					// The XIC variant becomes XE2 only for bc 8710 and XN9 for every other bank.
					if (this.bc == 8710)
						orderType = "XE2";
					else
						orderType = "XN9";
					break;
				case DataType.pain001_003_03_cct:
				case DataType.pain001_001_003:
					orderType = "CCT";
					break;
				case DataType.pain008:
					orderType = "XE3";
					break;
				case DataType.pain008_XE3:
					orderType = "XE3";
					break;
				case DataType.pain008_XE4:
					orderType = "XE4";
					break;
				case DataType.pain008_XL3:
					orderType = "XL3";
					break;
				case DataType.pain008_XL4:
					orderType = "XL4";
					break;
				case DataType.pain008_XL5:
					orderType = "XL5";
					break;
				case DataType.pain008_XL6:
					orderType = "XL6";
					break;
				case DataType.UploadUsingJobDetail:
					orderType = GetOrderTypeFromJobDetail();
					break;
				case DataType.DtAus_IZV:
					orderType = "IZV";
					break;
				case DataType.DtAus_DTE:
					orderType = "DTE";
					break;
				case DataType.DtAus_IZG:
					orderType = "IZG";
					break;
				case DataType.DtAus_IZL:
					orderType = "IZL";
					break;
				case DataType.DtAus_ECS:
					orderType = "ECS";
					break;
				case DataType.DtAus_POZ:
					orderType = "POZ";
					break;
				case DataType.DtAus_DTV:
					orderType = "DTV";
					break;
				case DataType.DtAzv_AZV:
					orderType = "AZV";
					break;
				case DataType.BriritorFz01:
					orderType = "XYA";
					break;
				case ClassEClientJob1.DataType.GT836:
					orderType = "FUL";
					fileFormat = ClassFrenchDialect.GetEbicsFxlFileFormat(this.bc, ClassEClientJob1.DataType.GT836);
					// GT836 and MTD10 go as FUL with the transport signature only flag set.
					uploadWithTransportSignatureOnly = true;
					break;
				case ClassEClientJob1.DataType.MTD10:
					orderType = "FUL";
					fileFormat = ClassFrenchDialect.GetEbicsFxlFileFormat(this.bc, ClassEClientJob1.DataType.MTD10);
					uploadWithTransportSignatureOnly = true;
					break;
				#region HTF_05/06 transport base64 encoded bytestream

				case DataType.EbicsSpr:
					orderType = "SPR";
					break;
				case DataType.EbicsHcs:
					orderType = "HCS";
					break;
				#endregion HTF_05/06
				// Unmapped data types are rejected before any contract access.
				default:
					success = false;
					nodata = true;
					errMsg = string.Format("Unknown 'dataType': {0}", dataType.ToString())
					;
					this.SaveJobResult(9, errMsg);
					this.WriteLog(errMsg);
					return errMsg;
			}
			// saveJobResult is passed on, but the error paths inside still save the job result.
			// Only the success paths honour the flag.
			return GenericUpload(ebicsDialect, orderType, fileFormat, countryCode, uploadWithTransportSignatureOnly, ref success, ref nodata, saveJobResult);
		}
		/// <summary>
		/// A different version of GenericUpload() with more pre defined values to select from. Not using encoding constant!
		/// </summary>
		/// <param name="orderType">The EBICS order type, 'XKT' f.e.</param>
		/// <param name="success">Will contain the method's success-state.</param>
		/// <param name="nodata">Will contain if the method processed data.</param>
		/// <param name="saveJobResult">True: Write result (Code/text) to database for active proc/job.</param>
		/// <returns>Error msg (string.Empty on no error).</returns>
		private string GenericUpload(string orderType, ref bool success, ref bool nodata, bool saveJobResult)
		{
			bool uploadWithTransportSignatureOnly = false;

			// This overload always uses the German dialect, country DE and no file format.
			return
				GenericUpload(ClassEClientJob1.EbicsDialect.german, orderType, string.Empty, "DE", uploadWithTransportSignatureOnly,
				              ref success, ref nodata, saveJobResult);
		}
		/// <summary>
		/// Generic upload from Filesystem.
		/// </summary>
		/// <param name="ebicsDialect">Selects application code. Separated into country dialects.</param>
		/// <param name="orderType">The EBICS order type.</param>
		/// <param name="fdlFileformat">File format for FUL orders.</param>
		/// <param name="countryCode">'DE' f.e.</param>
		/// <param name="success">Will contain the method's success-state.</param>
		/// <param name="nodata">Will contain if the method processed data.</param>
		/// <param name="uploadWithTransportSignatureOnly">domFDL uploading: Always hashing the datafile and signing the file as 'real' signature (never sign one blankr).</param>
		/// <param name="saveJobResult">True: Write result (Code/text) to database for active proc/job.</param>
		/// <returns>Error msg (string.Empty on no error).</returns>
		private string GenericUpload(ClassEClientJob1.EbicsDialect ebicsDialect, string orderType, string fdlFileformat, string countryCode,
		                             bool uploadWithTransportSignatureOnly, ref bool success, ref bool nodata, bool saveJobResult)
		{
			var errMsg = string.Empty;
			string xmlDoc; // transfers content both in/out
			string plainXmlResponseData;
			var file = this.filename;

			// Logging and control
			if (string.IsNullOrEmpty(this.zvdfLog))
				this.zvdfLog = Path.Combine(this.logPath, string.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00")));

			// Check input file that does not exist (exception: static data).
			if (orderType != "HVE" && orderType != "HVS" && orderType != "SPR" && orderType != "HCS" && File.Exists(file) == false) // HCS do not provide data file
			{
				success = false;
				nodata = true;
				errMsg = string.Format("Cannot find file '{0}'.", file);
				this.SaveJobResult(9, errMsg);
				this.WriteLog(errMsg);
				return errMsg;
			}

			// Read config and client parameters.
			string signatureSystemId, techUserId;
			var signatureSystemMode = this.GetSystemIdParameter(out signatureSystemId, out techUserId);
			try
			{
				// Read config for ebicsTechUser.
				ClassClientConfiguration configEbicsTechUser = null;
				if (signatureSystemMode)
					configEbicsTechUser = this.ReadDatabase(techUserId);

				// Get parameters (from config & client params)
				var config = this.ReadDatabase();
				string bankName, ebicsUri, dnsName, dnsPath, hostId, partnerId, userId, ebicsVersion;
				int dnsPort;
				int ebicsInitState;
				SignVersion signVersion;
				if (!config.GetContractParameters(this.zvdfLog, out bankName, out ebicsUri, out dnsName, out dnsPath, out dnsPort,
				                                  out hostId, out partnerId, out userId, out ebicsInitState, out ebicsVersion,
				                                  out signVersion))
				{
					success = false;
					nodata = true;
					errMsg = string.Format("Cannot find EBICS contract.");
					this.SaveJobResult(9, errMsg);
					this.WriteLog(errMsg);
					return errMsg;
				}

				// Write to log
				this.WriteLog(
					string.Format(
						              "UpLd '{0}'\r\n\tPtk: {1}\r\n\tDNS/Path: {2}/{3}:{4}\r\n\tHostId: {5}\r\n\tP/U-Id: {6}/{7}\r\n\tBIC: {8}\r\n\tSign Version: {9}",
						              orderType, ebicsUri, dnsName, dnsPath, dnsPort, hostId, partnerId, userId, bankName, signVersion));

				// Check initState
				if (ebicsInitState != 5)
				{
					success = false;
					nodata = true;
					errMsg = string.Format("Invalid 'initState': {0}", ebicsInitState);
					this.SaveJobResult(9, errMsg);
					this.WriteLog(errMsg);
					return errMsg;
				}

				// Sign bytes to upload.
				var sgn = new ClassSignFile(config.keysIni, config.keysHiaAuth, config.keysHiaCryp, ebicsVersion);
				string signature = string.Empty;
				string hashOfFile = null;
				string hcsPubKeyOrderDataB64 = null;
				if (string.IsNullOrWhiteSpace(file)) // no data file specified
				{
					// Check if there is a file or only a 'hash'.
					var orderType2 = orderType;
					switch (orderType2)
					{
						case "SPR":
							string hashOfOneBlank;
							var signaturePerformatType = false;
							switch (signVersion)
							{
								case SignVersion.A005:
									hashOfOneBlank = sgn.GetOneBlankByteArray();
									signaturePerformatType = true;
									break;
								case SignVersion.A006:
									hashOfOneBlank = sgn.GetHashOfOneBlank(); // A006: Empty 'FileWithPerformateSignature'.
									signaturePerformatType = false;
									break;
								default:
									throw new Exception(string.Format("Unknown signature version: '{0}'.", signVersion));
							}
							signature = sgn.GetFileSignatureDataDoc(partnerId, userId, signVersion, hashOfOneBlank, hostId, signaturePerformatType);
							break;
						case "HVE":
						case "HVS":
							// Use prepared hash.
							hashOfFile = this.GetValueFromParameters("hash", string.Empty);
							if (!string.IsNullOrWhiteSpace(hashOfFile))
								signature = sgn.GetFileSignatureDataDoc(partnerId, userId, SignVersion.A005, hashOfFile, hostId);
							else
							{
								// Error msg: We should never run in this context.
								success = false;
								nodata = true;
								errMsg = string.Format("There is no file or hash for the upload specified (order type '{0}'.", orderType2);
								this.SaveJobResult(9, errMsg);
								this.WriteLog(errMsg);
								return errMsg;
							}
							break;
						case "HCS":
							// Create new ini/hia files for new public keys that will be handed to bank.
							config.CreateNewKeys4Hcs();

							// Create XML order data for public keys (request INI and HIA) with new keys.
							config.newAuthKeys.CreateXmlHcsH004(config.newAuthKeys, config.newCrypKeys, config.newSignKeys,
							                                    partnerId, userId,
							                                    ClassEbicsNameSpaces1.GetEbicsXmlns(ebicsVersion), out hcsPubKeyOrderDataB64);

							// Sign hash of public keys and initialize request ('AuthenticationSignature')
							signature = sgn.GetFileSignatureDataDoc(partnerId, userId, SignVersion.A005, hcsPubKeyOrderDataB64, hostId, true); // Always version 'A005' = 'true'.
							break;
						default:
							break;
					}
				}
				else // order type uses data file: not HPB / SPR / HVE / HVS / HCS
				{
					// XSG never uses test signatures. For other order types the setting comes from
					// GetTestSignatures.
					var testSignatures = orderType == "XSG" ? false : this.GetTestSignatures();
					if (orderType == "XSG") // sign only (one signature)
					{
						signature = sgn.GetFileSignatureDataDoc(2, file, partnerId, userId, SignVersion.A005);

						var sigFilePath = string.Empty;
						this.GetValnerelParam(this.jobNr, this.modemIniString, out sigFilePath);

						using (TextWriter tw = File.CreateText(sigFilePath))
						{
							tw.Write(signature);
						}

						success = true;
						nodata = true;
						if (saveJobResult)
							this.SaveJobResult(1, "000000 (EBICS_OK)");
						return string.Empty;
					}
					if (testSignatures)
					{
						// Test Einlieferung mehrerer Signaturen
						var srcPath = @"c:\_transfer";
						var fiFile = new FileInfo(file);
						var path1 = fiFile.DirectoryName;
						var pattern = fiFile.Name + ".#?.sig.xml";
						var filesSigs = Directory.GetFiles(path1, pattern, SearchOption.TopDirectoryOnly);
						// Last chance: From destination folder.
						if (filesSigs == null || filesSigs.Length == 0)
						{
							if (Directory.Exists(srcPath))
							{
								pattern = fiFile.Name + ".#?.sig.xml";
								filesSigs = Directory.GetFiles(srcPath, pattern, SearchOption.TopDirectoryOnly);
							}
						}
						if (filesSigs == null || filesSigs.Length == 0) // If no signatures found then disable mimic testing.
							testSignatures = false;
						else
						{
							// Build Q&A string.
							var msg =
								"Test Einlieferung einer Datei mit mehreren Signaturen\r\n\r\nEingeliefert werden die Signaturen:\r\n   - [Signatur des Senders/dieses Users]\r\n";
							foreach (var filename in filesSigs)
							{
								msg = msg + "   - " + filename + "\r\n";
							}
							msg = msg + "\r\n\r\n";
							signature = sgn.GetFileSignatureDataDoc(1, file, partnerId, userId, SignVersion.A005);
							signature = signature + sgn.GetFileSignatureDataDoc(2, file, partnerId, userId, SignVersion.A005);
							foreach (var filename in filesSigs)
							{
								using (var sr = new StreamReader(filename))
								{
									signature = signature + sr.ReadToEnd();
								}
							}
							signature = signature + sgn.GetFileSignatureDataDoc(3, file, partnerId, userId, SignVersion.A005);

							// Do you want to include all signatures or just the senders signature?
							msg = msg + signature;
							msg = msg + "\r\n\r\nSollen die zusätzlichen Signaturen (aus Datei(en)) gesendet werden?";
							if (DialogResult.No ==
							    MessageBox.Show(msg, "Test senden Signaturen", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
							{
								signature = string.Empty;
								testSignatures = false;
							}
						}
					}
					// Single A005 signature over the file. This also covers the case where test
					// signatures were not found or were declined.
					if (!testSignatures) // Normal upload with BCAM checksum (A005). Is also fallback when no Ebics signature is found for mimic.
						signature = sgn.GetFileSignatureDataDoc(file, partnerId, userId, SignVersion.A005);
				}

				// Build upload request (data file sent in the request payload).
				string plaintextFileToUploadIn64;
				this.GetValnerelParam(this.jobNr, this.modemIniString, out plaintextFileToUploadIn64);
				var ebicsReqInit = new ClassReqInitialisationData(hostId, partnerId, userId, ebicsDialect, orderType, fdlFileformat, countryCode,
				                                                config, ebicsVersion,
				                                                plaintextFileToUploadIn64, true, false, uploadWithTransportSignatureOnly);
				ebicsReqInit.LoadUploadData(file, signature);

				if (signatureSystemMode)
					ebicsReqInit.SetTechUser(signatureSystemId);

				ebicsReqInit.CreateXml(out xmlDoc);
				// The bank key digests must be added before signing so they fall under the
				// signature.
				ebicsReqInit.AddBankPubKeyDigests(ref xmlDoc);

				// Get/store plaintext key to use for encrypting data in segments to follow later.
				var plainTransactionKey = ebicsReqInit.GetTransactionKey();

				// Sign Request
				var sgn2 = new ClassXmlSigning(config.keysIni, signatureSystemMode ? configEbicsTechUser.keysHiaAuth : config.keysHiaAuth,
				                               ebicsVersion);
				sgn2.SignEbicsRequest(xmlDoc, out xmlDoc);
				WriteLog("Request: '" + xmlDoc + "'");

				// Validate Request
				var validator = new ClassTestEbicsMessage1(xmlDoc);
				validator.AnalyseMessage();
				validator.DisplayDebugResult(string.Format("Validation Result: Generic Upload Message '{0}' to send.", orderType));

				// Send/Request/Receive
				var htp1 = new ClassHttp();
				htp1.Post(ebicsUri, dnsName, dnsPort, dnsPath, xmlDoc, out plainXmlResponseData, -1, this.zvdfLog);

				// Validate Response
				validator = new ClassTestEbicsMessage1(plainXmlResponseData);
				validator.AnalyseMessage();
				validator.DisplayDebugResult(string.Format("Validation Result: Response on Generic Upload Message '{0}.", orderType));

				// Parse Response (initialisation request returns transactionId).
				var respUploadInit = new ClassResponseTypeUpldInitialisationData(plainXmlResponseData, config,
				                                                                 configEbicsTechUser, signatureSystemMode, hostId, ebicsVersion);
				respUploadInit.ParseResponse();

				// Display more info/detail about response (to log file).
				if (string.IsNullOrEmpty(respUploadInit.SignProofString))
					this.WriteLog("Signature: OK");
				else
					this.WriteLog(string.Format("Signed Fragment: '{0}'", respUploadInit.SignProofString));

				string transactionId;
				int segmentNumber;
				var retCodeFinal = this.DesplayResponseDetail(orderType, out transactionId, out segmentNumber, respUploadInit, ebicsVersion);

				// Check result.
				if (string.IsNullOrEmpty(transactionId))
				{
					success = false;
					nodata = true;
					errMsg = string.Format("Upload error: {0} {1} (Header rc: {2} {3})", retCodeFinal,
					                       this.GetEbicsErrorText(retCodeFinal), respUploadInit.GetHeaderRc(), respUploadInit.GetHeaderReportText());
					this.SaveJobResult(9, errMsg);
					this.WriteLog(errMsg);

					// Clean up 'pending' file if any.
					ebicsReqInit.DeletePreparedUploadFile();
					return errMsg;
				}

				// Send (finalise) segments
				bool? segmentsDone = null;
				var segmentIndex = 0;
				do
				{
					// Prepare data.
					ebicsReqInit = new ClassReqInitialisationData(hostId, partnerId, userId, ebicsDialect, orderType, fdlFileformat, countryCode,
					                                              config, ebicsVersion, string.Empty, true, false, uploadWithTransportSignatureOnly);
					// Read/set payload data to upload, segment by segment.
					if (orderType == "HCS")
					{
						// Read/set payload data (segment data) to be send with this request.
						ebicsReqInit.LoadUploadData4Hcs(hcsPubKeyOrderDataB64, transactionId, plainTransactionKey, segmentIndex + 1);
					}
					else
						ebicsReqInit.LoadUploadData(file, transactionId, plainTransactionKey, segmentIndex + 1);

					// Construct final request.
					ebicsReqInit.CreateXml(out xmlDoc);

					// Sign final request.
					sgn2.SignEbicsRequest(xmlDoc, out xmlDoc);

					// Only the first segment is additionally logged as Base64 of its UTF-8 text,
					// framed by "X" and "=".
					if (segmentIndex == 0)
						WriteLog(System.Environment.NewLine + "X" +
						         Convert.ToBase64String(Encoding.UTF8.GetBytes(xmlDoc)) + "=");
					// Full XML is logged only for segments 1 to 3. Later segments log their size
					// only, to keep the log bounded.
					if (segmentIndex < 3)
						WriteLog(string.Format("Upload Request Segment {0}:{1}{2}{3}", segmentIndex + 1, System.Environment.NewLine, xmlDoc, System.Environment.NewLine));
					else
						WriteLog(string.Format("Upload Request Segment {0}: [Not logged. Request size: {1} Bytes]", segmentIndex + 1, xmlDoc.Length));

					// Validate final request.
					validator = new ClassTestEbicsMessage1(xmlDoc);
					validator.AnalyseMessage();
					validator.DisplayDebugResult(string.Format("Validation Result: Request Transfer Message Tr.ID'{0}.", transactionId));

					// Send final request.
					htp1 = new ClassHttp();
					htp1.Post(ebicsUri, dnsName, dnsPort, dnsPath, xmlDoc, out plainXmlResponseData, -1, this.zvdfLog);
					WriteLog("Response: '" + plainXmlResponseData + "'");

					// Validate response.
					validator = new ClassTestEbicsMessage1(plainXmlResponseData);
					validator.AnalyseMessage();
					validator.DisplayDebugResult(string.Format("Validation Result: Response Transfer Message Tr.ID'{0}.", transactionId));

					respUploadInit = new ClassResponseTypeUpldInitialisationData(plainXmlResponseData, config,
					                                                             configEbicsTechUser, signatureSystemMode, hostId, ebicsVersion);
					respUploadInit.ParseResponse();

					// Display more info/detail about response.
					if (string.IsNullOrEmpty(respUploadInit.SignProofString))
						this.WriteLog("Signature: OK");
					else
						this.WriteLog(string.Format("Signed Fragment: '{0}'", respUploadInit.SignProofString));

					retCodeFinal = DesplayResponseDetail(orderType, out transactionId, out segmentNumber, respUploadInit, ebicsVersion);

					// Check result - done or next loop.
					if (string.IsNullOrEmpty(transactionId) || // No transactionId found = this was last successfull segment = done = return.
					    (retCodeFinal != "000000" && !retCodeFinal.StartsWith("01")) ||// automatic de-routing staus okay ('011000'...)
				    	(respUploadInit.GetHeaderRc() != "000000" && !respUploadInit.GetHeaderRc().StartsWith("01"))
						)
					{
						// HVE, HVS and SPR count as success only when both codes are exactly
						// 000000. Other cases, including an ended transaction, become errors.
						if (orderType == "HVE" || orderType == "HVS" || orderType == "SPR")
						{
							if (retCodeFinal == "000000" &&
								respUploadInit.GetHeaderRc() == "000000")
							{
								success = true;
								nodata = true;
								errMsg = string.Empty;
								this.SaveJobResult(1, "000000 (EBICS_OK)");
								return errMsg;
							}
						}
						success = false;
						nodata = true;
						errMsg = "Upload error: " + retCodeFinal + " " + this.GetEbicsErrorText(retCodeFinal) + " (Header rc: " + respUploadInit.GetHeaderRc() + " " + respUploadInit.GetHeaderReportText() + ")";
						this.SaveJobResult(9, errMsg);
						this.WriteLog(errMsg);

						// Clean up 'pending' file if any.
						ebicsReqInit.DeletePreparedUploadFile();
						return errMsg;
					}

					// Get segment information/status - is final yet?
					respUploadInit.GetSegmentInformation(out segmentIndex, out segmentsDone);
				} while (!segmentsDone.HasValue || !segmentsDone.Value);

				// Clean up.
				ebicsReqInit.DeletePreparedUploadFile();

				// Return result.
				success = true;
				nodata = false;
				// saveJobResult only suppresses the success record. Errors are always saved.
				if (saveJobResult)
					this.SaveJobResult(1, "000000 (EBICS_OK)");
				this.WriteLog("Datei erfolgreich übermittelt und über 'transactionId' betätigt.");
				return string.Empty;
			}
			catch (Exception e)
			{
				success = false;
				nodata = true;
				errMsg = string.Format("Error: {0}", e.ToString());
				this.SaveJobResult(9, errMsg);
				this.WriteLog(errMsg);
				// The error is returned as an empty string. Callers must rely on success.
				return string.Empty;
			}
		}

		#endregion Methods
	}
}
