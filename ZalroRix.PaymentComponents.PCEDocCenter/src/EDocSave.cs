/*
 * Imports downloaded e-documents into the database and, optionally, into a folder on disk.
 * SaveEDocuments loops over the batch and hands each file to SaveEDocument. SaveEDocument picks a
 * branch by file extension, contract type, clearing number or sniffed content, then creates
 * package, document and file records under a node tree (financial institution, then XML or PDF,
 * then account). While doing so it adds the same node names to the EDocumentInfoPath passed by
 * ref. WriteDocumentOnFileSystem then uses that path as the relative folder on disk. Each branch
 * that writes records does so inside its own transaction scope and calls Complete only after every
 * record is created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZalroRix.Shared.Compression;
using static ZalroRix.Shared.Compression.Targz;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Utilities.AccountStatements;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using SELLAZA.CoreLib;
using EntitySpaces.Interfaces;
using Ionic.Zip;
using Sellaza.Welletro.DocumentHandler;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
	public class EDocSave
	{

		/// <summary>
		/// Indicates whether a PostFinance XML file was found.
		/// </summary>
		private static bool hasPfXml;

		/// <summary>
		/// Saves the eDocuments
		/// </summary>
		/// <param name="listEDocumentInfos">A list of EDocumentInfos containing the data (filename, filecontent) we need to save</param>
		/// <returns>Returns true, if more than 0 files were downloaded or stored to the storage space.</returns>
		internal static bool SaveEDocuments(List<FileInfoDownloadFile> listEDocumentInfos, String valnerelClearingNo, BackgroundWorker backgroundWorker, SaveSpaceInfoDownload saveSpaceInfoDownload)
		{
			// Reset first so that the dialog at the end reflects only the files of this batch, not
			// an earlier one.
			hasPfXml = false;

			// Both root nodes must exist before any document is filed under them; throwing here
			// aborts the whole batch before a single file is touched.
			if (EDocNode.CreateNodeRootDownloadNode() == null)
			{
				throw new Exception("RootDownloadNode was not found or can't be created");
			}

			if (EDocNode.CreateRootFolderNode() == null)
			{
				throw new Exception("RootFolderNode was not found or can't be created");
			}

			// These hold file names rather than counters, because LogAction receives the lists
			// themselves. The return value only asks whether either list is non-empty.
			var downloadedCount = new List<String>();
			var fileSystemCount = new List<String>();

			int n = 0;
			foreach (var eDocumentInfo in listEDocumentInfos)
			{
				// The path starts at the root download node name; SaveEDocument appends the bank
				// name and then the XML or PDF node name, so the folder on disk mirrors the
				// database node tree.
				EDocumentInfoPath eDocumentInfoPath = new EDocumentInfoPath(eDocumentInfo, Strings.Node_RootDownloaded);

				// Do we save EDocs?
				if (SaveEDocument(eDocumentInfo, valnerelClearingNo, ref eDocumentInfoPath))
				{
					downloadedCount.Add(eDocumentInfo.FileName);
				}

				// Runs whether or not the database save succeeded. After a failure the path holds
				// only the parts added before the failure, for example just the bank name. The &&
				// short-circuits, so nothing is written when WriteToFileSystem is false.
				if (saveSpaceInfoDownload.WriteToFileSystem && WriteDocumentOnFileSystem(saveSpaceInfoDownload.SaveDir, eDocumentInfoPath))
				{
					fileSystemCount.Add(eDocumentInfoPath.DocumentInfo.FileName);
				}

				n++;
				if (backgroundWorker != null)
				{
					// The float cast avoids integer division, which would give 0 until the last
					// file. Example: the 3rd of 4 files gives 3/4 = 0.75, times 100 = 75. Count
					// cannot be zero here because the loop is iterating over the list.
					int progress = (int)(((float)n / listEDocumentInfos.Count) * 100);

					if (progress >= 0 && progress <= 100)
					{
						backgroundWorker.ReportProgress(progress);
					}
				}
			}

			// Logged even when no file was stored, in which case an empty list is passed.
			EDocCenterUtilities.LogAction(EDocCenterUtilities.LogActionType.DownloadFiles, String.Empty, String.Empty, downloadedCount);

			if (saveSpaceInfoDownload.WriteToFileSystem)
			{
				EDocCenterUtilities.LogAction(EDocCenterUtilities.LogActionType.SaveFiles, String.Empty, saveSpaceInfoDownload.SaveDir, fileSystemCount);
			}

			// Shown only once, after the whole batch is processed and logged, however many
			// PostFinance XML documents were found; ShowDialog is modal and blocks until the user
			// closes it.
			if (hasPfXml)
			{
				DlgKtoXML dlg = new DlgKtoXML();
				dlg.ShowDialog();
			}

			return downloadedCount.Any() || fileSystemCount.Any();
		}

		/// <summary>
		/// Saves the given e-document
		/// </summary>
		/// <param name="eDocumentInfo">Contains the data (filename, filecontent) of the eDocument we need to save</param>
		/// <returns>Returns true, if we saved a file in our database.</returns>
		private static bool SaveEDocument(FileInfoDownloadFile eDocumentInfo, string valnerelClearingNo, ref EDocumentInfoPath eDocumentInfoPath)
		{
			// Stays false unless a branch completes its transaction or the content is recognised
			// as a RASD file.
			bool ret = false;

			// Only the final fallback branch uses this, to identify the file format from its bytes
			// rather than its name.
			Sellaza.Welletro.DocumentHandler.FileChecker fileChecker = new Sellaza.Welletro.DocumentHandler.FileChecker();

			try
			{

				ValnerelFinancialBusinessFunctions valnerelFinancialBusinessFunctions = new ValnerelFinancialBusinessFunctions();

				// Get the name of the FI
				String FIName = BankClearing.Instance.GetBankName(valnerelClearingNo, false);

				// Create the node for this FI in case it does not exist yet
				Guid? nodeIdFinancialInstitution = EDocNode.CreateFinancialInstitutionsNode(valnerelClearingNo, FIName);

				// Added before any branching, so every path, including that of an unrecognised or
				// failing file, contains the bank name.
				eDocumentInfoPath.AddPathPart(FIName);


				// The extension test is case-insensitive through ToLower. A .tar.gz from any other
				// clearing number is not handled here; it falls through to the content check in
				// the last else branch.
				if (eDocumentInfo.FileName.ToLower().EndsWith(".tar.gz") && (valnerelClearingNo == Constants.constPostFinanceValnerelClearingNo))
				{
					// A null list sends the file to the error branch below, which logs UnknowTarGz
					// and returns false.
					List<TargzFile> targzFilelist = Targz.GetListFiles(new MemoryStream(eDocumentInfo.FileContent) { Position = 0 }, EDocCenterUtilities.DefaultEncodingFile);

					if (targzFilelist != null)
					{
						for (int i = 0; i < targzFilelist.Count; i++)
						{
							// Every archive entry stream is rewound to the start before the
							// entries are parsed into PostFinance XML infos.
							targzFilelist[i].memoryStreamFile.Seek(0, SeekOrigin.Begin);
						}

						using (var transaction = new esTransactionScope())
						{
							// Built from the archive's file name only; it supplies the delivery
							// type for the package.
							PostFinanceTarGzFileInfo pFTarGzFileInfo = new PostFinanceTarGzFileInfo(eDocumentInfo.FileName);

							// The cast of the nullable node id throws InvalidOperationException
							// when it is null. The outer catch logs that and returns false.
							EDocNode edocXmlNode = EDocNode.CreateXMLNode((Guid)nodeIdFinancialInstitution);

							eDocumentInfoPath.AddPathPart(Strings.Node_XML);

							// A single package holds the whole archive's bytes; every XML document
							// found in it is linked to this package.
							EDocPackage edocPackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName, valnerelClearingNo, pFTarGzFileInfo.DeliveryType, false);

							List<TargzFile> restFiles;
							// Main XML files become documents; the remaining entries, minus the
							// pictures that belong to those XML files, come back as restFiles.
							List<PostFinanceXmlInfo> postMainFileList = GetPostMainFileList(targzFilelist, out restFiles);

							// Make the memory streams readable again
							for (int i = 0; i < restFiles.Count; i++)
							{
								restFiles[i].memoryStreamFile.Seek(0, SeekOrigin.Begin);
							}

							// The rest files are stored once as attachments and their ids are
							// reused for every XML document. Example: 2 XML documents and 3 rest
							// files give 3 attachment rows and 6 relations, not 6 rows.
							Guid[] restFileIdsArray = new Guid[restFiles.Count];
							int nArrayPos = 0;
							foreach (var fileInfo in restFiles)
							{
								EDocFile restFile = EDocFile.Create(fileInfo.targzFileInfo.fileName, fileInfo.memoryStreamFile.ToArray(), EDocFile.TypeOfFileUsage.Attachment);
								restFileIdsArray[nArrayPos] = (Guid)restFile.FileId;
								++nArrayPos;
							}

							foreach (var postFinanceXmlInfo in postMainFileList)
							{
								// Set inside the loop, so an archive with no main XML file leaves
								// the flag unchanged.
								hasPfXml = true;
								String displayAccountNumber = postFinanceXmlInfo.AccountNumber;
								// The formatted number is only used as the node's display name;
								// the raw account number is used for the account id lookups.
								ESRFunc.DisplayFormatPK(ref displayAccountNumber);
								EDocNode edocAccountNode = EDocNode.CreateAccountNode(((Guid)edocXmlNode.NodeId), displayAccountNumber, Account.GetIDFromAccount(KindOfDB.CCMaster, postFinanceXmlInfo.AccountNumber, true));
								// The account node and the document both carry the id looked up
								// from the raw account number; the dates, document type and
								// language come from the parsed XML.
								EDocDocument edocDocXmlFile = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocAccountNode.NodeId), Account.GetIDFromAccount(KindOfDB.CCMaster, postFinanceXmlInfo.AccountNumber, true), postFinanceXmlInfo.CreationDate, postFinanceXmlInfo.DocumentType, postFinanceXmlInfo.Language, EDocDocument.TypeOfFile.XML, postFinanceXmlInfo.StartDate, postFinanceXmlInfo.EndDate, postFinanceXmlInfo.DueDate);
								EDocFile edocXmlFile = EDocFile.Create(postFinanceXmlInfo.XmlFileName, EDocCenterUtilities.DefaultEncodingFile.GetBytes(postFinanceXmlInfo.XmlFileContent), EDocFile.TypeOfFileUsage.eDocFile);
								EDocDocumentFile.CreateRelation((Guid)edocDocXmlFile.DocumentId, (Guid)edocXmlFile.FileId);

								foreach (var restFileId in restFileIdsArray)
								{
									EDocDocumentFile.CreateRelation((Guid)edocDocXmlFile.DocumentId, restFileId);
								}

								// Pictures belong to one XML document, so they are stored and
								// linked per document rather than shared like the rest files.
								if (postFinanceXmlInfo.ListPicture != null)
								{
									// Save each picture in the list
									foreach (var pic in postFinanceXmlInfo.ListPicture)
									{
										EDocFile edocPicFile = EDocFile.Create(pic.FileName, pic.Image, EDocFile.TypeOfFileUsage.Picture);
										EDocDocumentFile.CreateRelation((Guid)edocDocXmlFile.DocumentId, (Guid)edocPicFile.FileId);
									}
								}

							}

							// True even when postMainFileList is empty; in that case only the
							// package and the attachments were stored.
							ret = true;
							transaction.Complete();
						}
					}
					else
					{
						ret = false;
						// Logs the archive that could not be listed, together with its content
						// formatted for logging; ret is false, so the file is not counted as
						// downloaded.
						String errorMsg = String.Format(Strings.UnknowTarGz, eDocumentInfo.FileName);
						LogManager.LogLevel logLevel = LogManager.LogLevel.Error;
						string fileContentForLogging = String.Empty;
						LogManager.LogType logType = LogManager.LogType.FilesToDB;
						fileContentForLogging = FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent);
						LogManager.Instance.WriteLogMsg(logLevel, logType, errorMsg, fileContentForLogging);
					}
				}
				else if (eDocumentInfo.FileName.ToLower().EndsWith(".pdf"))
				{
					// Do we have an Avaloq PDF?
					if (eDocumentInfo.ContractType == "AVALOQ")
					{
						using (var transaction = new esTransactionScope())
						{
							// A file marked AVALOQ but of another type throws InvalidCastException
							// here; the outer catch logs it.
							AvaloqFileInfoDownloadFile avaloqEDocFileInfo = (AvaloqFileInfoDownloadFile)eDocumentInfo;

							EDocNode edocNode = EDocNode.CreatePDFNode((Guid)nodeIdFinancialInstitution);

							eDocumentInfoPath.AddPathPart(Strings.Node_PDF);


							EDocPackage edocPackage = EDocPackage.Create(avaloqEDocFileInfo.FileContent, avaloqEDocFileInfo.FileName, valnerelClearingNo, EDocPackage.TypeOfDelivery.Download, false, avaloqEDocFileInfo.CreatedAt, avaloqEDocFileInfo.DisplayText);
							// No account id is linked; the type is Unknown and the language is
							// fixed to DE, with the date taken from the download metadata.
							EDocDocument edocDoc = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocNode.NodeId), null, avaloqEDocFileInfo.CreatedAt, EDocDocument.TypeOfDocument.Unknown, EDocDocument.DocumentLanguage.DE, EDocDocument.TypeOfFile.PDF);
							EDocFile edocFile = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent, EDocFile.TypeOfFileUsage.eDocFile);
							EDocDocumentFile.CreateRelation((Guid)edocDoc.DocumentId, (Guid)edocFile.FileId);

							ret = true;
							transaction.Complete();

							return ret;
						}
					}

					switch (valnerelClearingNo)
					{
						case Constants.constPostFinanceValnerelClearingNo:
							using (var transaction = new esTransactionScope())
							{
								PostFinancePDFFileInfo pFPDFInfo = new PostFinancePDFFileInfo(eDocumentInfo.FileName);

								// Not all filenames contain a date, eg Jahreszertifikat.
								if (pFPDFInfo.CreationDate == DateTime.MinValue)
								{
									// Falls back to the import time when the name yields no date,
									// so the package and the document never carry
									// DateTime.MinValue.
									pFPDFInfo.creationDate = DateTime.Now;
								}

								EDocNode edocNode = EDocNode.CreatePDFNode((Guid)nodeIdFinancialInstitution);

								eDocumentInfoPath.AddPathPart(Strings.Node_PDF);

								EDocPackage edocPackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName, valnerelClearingNo, pFPDFInfo.DeliveryType, false, pFPDFInfo.CreationDate);
								EDocDocument edocDoc = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocNode.NodeId), null, pFPDFInfo.CreationDate, pFPDFInfo.EDocTypeOfDocument, EDocDocument.DocumentLanguage.DE, pFPDFInfo.EDocTypeOfFile);
								EDocFile edocFile = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent, EDocFile.TypeOfFileUsage.eDocFile);
								EDocDocumentFile.CreateRelation((Guid)edocDoc.DocumentId, (Guid)edocFile.FileId);

								ret = true;
								transaction.Complete();
							}
							break;

						case Constants.constZHKBValnerelClearingNo:
							using (var transaction = new esTransactionScope())
							{
								// The subject (Betreff) from the download metadata is passed in
								// together with the file name to derive date, description and
								// document type.
								ZhkbPDFFileInfo zhkbPDFInfo = new ZhkbPDFFileInfo(eDocumentInfo.FileName, ((BralarexFileInfoDownloadFile)eDocumentInfo).Betreff);

								EDocNode edocNode = EDocNode.CreatePDFNode((Guid)nodeIdFinancialInstitution);

								eDocumentInfoPath.AddPathPart(Strings.Node_PDF);

								EDocPackage edocPackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName, valnerelClearingNo, EDocPackage.TypeOfDelivery.Download, false, zhkbPDFInfo.CreationDate, zhkbPDFInfo.Description);
								EDocDocument edocDoc = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocNode.NodeId), null, zhkbPDFInfo.CreationDate, zhkbPDFInfo.EDocTypeOfDocument, EDocDocument.DocumentLanguage.DE, EDocDocument.TypeOfFile.PDF);
								EDocFile edocFile = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent, EDocFile.TypeOfFileUsage.eDocFile);
								EDocDocumentFile.CreateRelation((Guid)edocDoc.DocumentId, (Guid)edocFile.FileId);

								ret = true;
								transaction.Complete();
							}
							break;

						// These eight clearing numbers share one path. The downloaded item
						// supplies the creation date and description, and derives the document
						// type from the clearing number.
						case Constants.constAKBValnerelClearingNo:
						case Constants.constBLKBValnerelClearingNo:
						case Constants.constBKBValnerelClearingNo:
						case Constants.constSGKBValnerelClearingNo:
						case Constants.constTKBValnerelClearingNo:
						case Constants.constBaloiseBankSoBaValnerelClearingNo:
						case Constants.constBankCoopAGValnerelClearingNo:
						case Constants.constLUKBValnerelClearingNo:
							// Same record chain as the other PDF branches: package, then document
							// under the PDF node, then file, then the relation between them.
							using (var transaction = new esTransactionScope())
							{
								MIROTROBankingFileInfoDownloadFile bankingPdf = (MIROTROBankingFileInfoDownloadFile)eDocumentInfo;

								EDocNode edocNode = EDocNode.CreatePDFNode((Guid)nodeIdFinancialInstitution);

								eDocumentInfoPath.AddPathPart(Strings.Node_PDF);

								EDocPackage edocPackage = EDocPackage.Create(bankingPdf.FileContent, bankingPdf.FileName,
									valnerelClearingNo, EDocPackage.TypeOfDelivery.Download, false, bankingPdf.GetDateTimeCreation(),
									bankingPdf.GetDescription());

								EDocDocument edocDoc = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocNode.NodeId), null,
									bankingPdf.GetDateTimeCreation(), bankingPdf.GetTypeOfDocument(valnerelClearingNo), EDocDocument.DocumentLanguage.DE,
									EDocDocument.TypeOfFile.PDF);

								EDocFile edocFile = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent, EDocFile.TypeOfFileUsage.eDocFile);
								EDocDocumentFile.CreateRelation((Guid)edocDoc.DocumentId, (Guid)edocFile.FileId);

								ret = true;
								transaction.Complete();
							}
							break;

						case Constants.constBRIRITORValnerelClearingNo:
							using (var transaction = new esTransactionScope())
							{
								// Date, description and document type are all derived from the
								// file name alone.
								BriritorPDFFileInfo briritorPdfInfo = new BriritorPDFFileInfo(eDocumentInfo.FileName);

								EDocNode edocNode = EDocNode.CreatePDFNode((Guid)nodeIdFinancialInstitution);

								eDocumentInfoPath.AddPathPart(Strings.Node_PDF);

								EDocPackage edocPackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName,
									valnerelClearingNo, EDocPackage.TypeOfDelivery.Download, false, briritorPdfInfo.CreationDate,
									briritorPdfInfo.Description);
								EDocDocument edocDoc = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocNode.NodeId), null,
									briritorPdfInfo.CreationDate, briritorPdfInfo.EDocTypeOfDocument, EDocDocument.DocumentLanguage.DE,
									EDocDocument.TypeOfFile.PDF);
								EDocFile edocFile = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent,
									EDocFile.TypeOfFileUsage.eDocFile);
								EDocDocumentFile.CreateRelation((Guid)edocDoc.DocumentId, (Guid)edocFile.FileId);

								ret = true;
								transaction.Complete();
							}
							break;

						default:
							// For any other clearing number, TryParse leaves 0 on failure, and
							// that 0 is what gets checked.
							MIROTROBankingXMLParser cb = new MIROTROBankingXMLParser();
							int tmpVALNERELClearing;
							int.TryParse(valnerelClearingNo, out tmpVALNERELClearing);
							// Clearing numbers recognised here are handled exactly like the eight
							// listed above.
							if (cb.IsAlsarenClearingNumber(tmpVALNERELClearing))
							{
								using (var transaction = new esTransactionScope())
								{
									var bankingPdf = (MIROTROBankingFileInfoDownloadFile)eDocumentInfo;

									EDocNode edocNode = EDocNode.CreatePDFNode((Guid)nodeIdFinancialInstitution);

									eDocumentInfoPath.AddPathPart(Strings.Node_PDF);

									EDocPackage edocPackage = EDocPackage.Create(bankingPdf.FileContent, bankingPdf.FileName,
						valnerelClearingNo, EDocPackage.TypeOfDelivery.Download, false, bankingPdf.GetDateTimeCreation(),
						bankingPdf.GetDescription());

									EDocDocument edocDoc = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocNode.NodeId), null,
										bankingPdf.GetDateTimeCreation(), bankingPdf.GetTypeOfDocument(valnerelClearingNo), EDocDocument.DocumentLanguage.DE,
										EDocDocument.TypeOfFile.PDF);

									EDocFile edocFile = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent, EDocFile.TypeOfFileUsage.eDocFile);
									EDocDocumentFile.CreateRelation((Guid)edocDoc.DocumentId, (Guid)edocFile.FileId);

									ret = true;
									transaction.Complete();
								}
							}
							else
							{
								using (var transaction = new esTransactionScope())
								{
									// Generic PDF handling: the date comes from CreatedAt and the
									// type is Unknown.
									EDocNode edocNode = EDocNode.CreatePDFNode((Guid)nodeIdFinancialInstitution);

									eDocumentInfoPath.AddPathPart(Strings.Node_PDF);


									EDocPackage edocPackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName, valnerelClearingNo, EDocPackage.TypeOfDelivery.Download, false, eDocumentInfo.CreatedAt);
									EDocDocument edocDoc = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocNode.NodeId), null, eDocumentInfo.CreatedAt, EDocDocument.TypeOfDocument.Unknown, EDocDocument.DocumentLanguage.DE, EDocDocument.TypeOfFile.PDF);
									EDocFile edocFile = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent, EDocFile.TypeOfFileUsage.eDocFile);
									EDocDocumentFile.CreateRelation((Guid)edocDoc.DocumentId, (Guid)edocFile.FileId);

									ret = true;
									transaction.Complete();
								}
							}
							break;
					}
				}
				else if (eDocumentInfo.FileName.ToLower().EndsWith(".zip"))
				{
					// Only these clearing numbers are handled; for any other .zip, ret stays false
					// and nothing is logged.
					if (BCSystem.IsFinnova(valnerelClearingNo.ToString()))
					{
						using (var transaction = new esTransactionScope())
						{
							MemoryStream memstream = new MemoryStream(eDocumentInfo.FileContent);

							// The archive is read with DotNetZip from the in-memory bytes; entries
							// are extracted without a password.
							ZipFile zip = ZipFile.Read(memstream);

							var entries = zip.Entries;  //zip unencrypted
							// Ensures the PDF node name is added to the path only once, however
							// many entries the archive has. An empty archive adds none, yet still
							// returns true.
							bool pdfPathPartAdded = false;
							foreach (ZipEntry e in entries)
							{
								byte[] pdfContent = null;
								String pdfFileName = "";

								pdfFileName = e.FileName;

								MemoryStream st = new MemoryStream();
								e.Extract(st);
								pdfContent = st.ToArray();

								// Date, description and type are derived from both the archive
								// name and the entry name.
								FinnovaPDFFileInfo finPDFInfo = new FinnovaPDFFileInfo(eDocumentInfo.FileName, pdfFileName);

								EDocNode edocNode = EDocNode.CreatePDFNode((Guid)nodeIdFinancialInstitution);

								if (!pdfPathPartAdded)
								{
									eDocumentInfoPath.AddPathPart(Strings.Node_PDF);
									pdfPathPartAdded = true;
								}

								// One package per entry, each holding the whole zip's bytes.
								// Example: a zip with 3 PDFs gives 3 packages, 3 documents and 3
								// files, but the file files only the entry's own bytes.
								EDocPackage edocPackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName, valnerelClearingNo, EDocPackage.TypeOfDelivery.Download, false, finPDFInfo.CreationDate, finPDFInfo.Description);
								EDocDocument edocDoc = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocNode.NodeId), null, finPDFInfo.CreationDate, finPDFInfo.EDocTypeOfDocument, EDocDocument.DocumentLanguage.DE, EDocDocument.TypeOfFile.PDF);
								EDocFile edocFile = EDocFile.Create(pdfFileName, pdfContent, EDocFile.TypeOfFileUsage.eDocFile);
								EDocDocumentFile.CreateRelation((Guid)edocDoc.DocumentId, (Guid)edocFile.FileId);
							}
							ret = true;
							transaction.Complete();
						}
					}

				}
				else
				{
					// A camt054.xml file?
					if (fileChecker.GetFileType(new MemoryStream(eDocumentInfo.FileContent)).Format == Sellaza.Welletro.Common.Constants.FileFormat.Camt054xml)
					{
						using (var transaction = new esTransactionScope())
						{
							Camt054FileInfo camt054FileInfo = new Camt054FileInfo(eDocumentInfo.FileName, eDocumentInfo.FileContent);

							// An Unknown document type is only logged as a file name format error;
							// the file is still saved.
							if (camt054FileInfo.EDocTypeOfDocument == EDocDocument.TypeOfDocument.Unknown)
							{
								string logMessage = string.Format(Strings.FileNameFormatError, eDocumentInfo.FileName);
								LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.FilesToDB,
									logMessage, FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent));
							}

							EDocNode edocXmlNode = EDocNode.CreateXMLNode((Guid)nodeIdFinancialInstitution);

							eDocumentInfoPath.AddPathPart(Strings.Node_XML);


							String displayAccountNumber = camt054FileInfo.AccountNumber;
							ESRFunc.DisplayFormatPK(ref displayAccountNumber);

							EDocNode edocAccountNode = EDocNode.CreateAccountNode((Guid)edocXmlNode.NodeId, displayAccountNumber, Account.GetIDFromAccount(KindOfDB.CCMaster, camt054FileInfo.AccountNumber, true));

							// The clearing number is taken from the file only for the package. The
							// bank name and institution node above were already resolved with the
							// original empty value. The parameter is a local copy, so the caller's
							// value does not change.
							if (String.IsNullOrEmpty(valnerelClearingNo))
							{
								valnerelClearingNo = camt054FileInfo.ClearingNumber;
							}

							EDocPackage edocPackage = EDocPackage.Create(eDocumentInfo.FileContent, eDocumentInfo.FileName, valnerelClearingNo, camt054FileInfo.DeliveryType, false, camt054FileInfo.CreationDate, camt054FileInfo.MessageArtText);

							EDocDocument edocDocXmlFile = EDocDocument.Create(((Guid)edocPackage.PackageId), ((Guid)edocAccountNode.NodeId), Account.GetIDFromAccount(KindOfDB.CCMaster, camt054FileInfo.AccountNumber, true), camt054FileInfo.CreationDate, camt054FileInfo.EDocTypeOfDocument, camt054FileInfo.EDocumentLanguage, camt054FileInfo.EDocTypeOfFile);
							EDocFile edocXmlFile = EDocFile.Create(eDocumentInfo.FileName, eDocumentInfo.FileContent, EDocFile.TypeOfFileUsage.eDocFile);
							EDocDocumentFile.CreateRelation((Guid)edocDocXmlFile.DocumentId, (Guid)edocXmlFile.FileId);

							ret = true;
							transaction.Complete();
						}
					}
					else if (fileChecker.GetFileType(new MemoryStream(eDocumentInfo.FileContent)).Format == Sellaza.Welletro.Common.Constants.FileFormat.ValnerelRASD)
					{
						// A RASD file is only logged at Info level and nothing is stored, yet it
						// returns true, so it is counted as downloaded.
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.FilesToDB,
							eDocumentInfo.FileName, FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent));
						ret = true;
					}
					else
					{
						ret = false;
						// Unrecognised content is logged as an error and returns false.
						String errorMsg = String.Format(Strings.UnknowEDocument, eDocumentInfo.FileName);
						LogManager.LogLevel logLevel = LogManager.LogLevel.Error;
						string fileContentForLogging = String.Empty;
						LogManager.LogType logType = LogManager.LogType.FilesToDB;
						fileContentForLogging = FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent);
						LogManager.Instance.WriteLogMsg(logLevel, logType, errorMsg, fileContentForLogging);
					}
				}
			}
			catch (Exception ex)
			{
				// Reached by any failure in the branches, including failed casts and a null
				// institution node id. The using block is then left without Complete being called.
				ret = false;
				// The placeholders are swapped on purpose: {1} is the file name and {0} the full
				// exception text.
				String errorMsg = String.Format("Exception while saveing to DB. FileName: {1}\r\n{0}", ex.ToString(), eDocumentInfo.FileName);
				LogManager.LogLevel logLevel = LogManager.LogLevel.Error;
				var fileContentForLogging = String.Empty;
				LogManager.LogType logType = LogManager.LogType.FilesToDB;
				fileContentForLogging = FileFormat.GetFileContentForLogging(eDocumentInfo.FileContent);
				LogManager.Instance.WriteLogMsg(logLevel, logType, errorMsg, fileContentForLogging);
			}

			return ret;

		}

		/// <summary>
		/// Split the files in the targzip file as xml files (eDocument) and the rest files.
		/// We assume that the xml files has name like "position_post_1.xml" or "position_529_post_3.xml"
		/// and the "rest"-files has a name like "post_33_PersonenIdent" or "post_328_20200731". So if the 
		/// first part of the name get the id "1" or "529" then the file is an xml file. 
		/// We also check the content of the xml files if age of post is at least "1". If so xml file will be
		/// handled as an eDocument and saved.     
		/// </summary>
		/// <returns>the PostFinanceXmlInfo for the mainfile</returns>
		internal static List<PostFinanceXmlInfo> GetPostMainFileList(List<TargzFile> targzList, out List<TargzFile> restFiles)
		{
			// A copy, so removals never change the caller's list; it starts as all entries and
			// shrinks.
			restFiles = new List<TargzFile>(targzList);
			List<String> restFileList = new List<String>();
			// The parser decides which entries are main XML files and which pictures each one
			// references.
			List<PostFinanceXmlInfo> postMainIdentFileList = new AccountStatements().GetListPostFinanceXmlInfo(targzList);
			// Go through all main ident files
			foreach (PostFinanceXmlInfo postFinanceXmlInfo in postMainIdentFileList)
			{

				foreach (TargzFile targzFile in targzList)
				{
					// Case-insensitive name match. The matched XML entry leaves the rest list, and
					// its picture names are queued for the second pass.
					if (string.Compare(postFinanceXmlInfo.XmlFileName, targzFile.targzFileInfo.fileName, true) == 0)
					{
						restFiles.Remove(targzFile);

						if (postFinanceXmlInfo.ListPicture != null)
						{
							// Collect the file name of each picture in the list
							foreach (var pic in postFinanceXmlInfo.ListPicture)
							{
								restFileList.Add(pic.FileName);
							}
						}
					}
				}
			}
			// Second pass removes the pictures. Example: entries a.xml (with picture p.jpg), p.jpg
			// and x.txt leave only x.txt as a rest file.
			foreach (String fileName in restFileList)
			{
				foreach (TargzFile targzFile in targzList)
				{
					if (string.Compare(targzFile.targzFileInfo.fileName, fileName, true) == 0)
					{
						restFiles.Remove(targzFile);
					}
				}
			}
			return postMainIdentFileList;
		}

		/// <summary>
		/// Writes the document to the storage space.
		/// </summary>
		/// <returns>Returns true, if we saved a file on the storage space.</returns>
		internal static bool WriteDocumentOnFileSystem(String saveDir, EDocumentInfoPath eDocumentInfoPath)
		{
			bool functionReturnValue = false;

			try
			{
				// The folder is saveDir combined with the relative node path; the file keeps its
				// original name. If DocumentPath were rooted, Path.Combine would ignore saveDir.
				functionReturnValue = WriteFile(Path.Combine(saveDir, eDocumentInfoPath.DocumentPath), eDocumentInfoPath.DocumentInfo.FileName, eDocumentInfoPath.DocumentInfo.FileContent);

			}
			catch (Exception exc)
			{
				// Failures here, for example invalid path characters, are logged with the file
				// name and content, and the method returns false.
				Exceptions.AddData(exc, "FileName", eDocumentInfoPath.DocumentInfo.FileName);
				Exceptions.AddData(exc, "Content", FileFormat.GetFileContentForLogging(eDocumentInfoPath.DocumentInfo.FileContent));
				ZalroRix.Shared.Core.Utilities.LogException("Exception while storing on file system", exc);
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Writes the bytes to path\fileName, returning true only when File.WriteAllBytes succeeds.
		/// An empty path, an empty file name, or null or zero-length content is logged and returns
		/// false.
		/// </summary>
		private static bool WriteFile(String path, String fileName, byte[] fileContent)
		{
			bool functionReturnValue = false;

			//*** check for missing infos (path, filename, filecontent)
			if (!String.IsNullOrEmpty(path) && !String.IsNullOrEmpty(fileName) && fileContent != null && fileContent.Length > 0)
			{
				//*** check if folder already exists, if not create it
				if (DirectoryHelper.ExistsStorageFolder(path))
				{
					String pathFileName = Path.Combine(path, fileName);
					try
					{
						// Creates the file or overwrites an existing file of the same name.
						File.WriteAllBytes(pathFileName, fileContent);
						functionReturnValue = true;
					}
					catch (Exception ex)
					{
						// The error is logged and not rethrown, so the catch in
						// WriteDocumentOnFileSystem never sees write failures; the caller only
						// gets false.
						Exceptions.AddData(ex, "pathFileName", pathFileName);
						Exceptions.AddData(ex, "fileContent", FileFormat.GetFileContentForLogging(fileContent));

						String message = String.Format(Strings.ErrorWritingFile, pathFileName);
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Application, message, ex);
					}
				}
				else
				{
					String message = String.Format(Strings.ErrorCreatingFolder, path);
					String logContent = String.Empty;
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Application, message, logContent);
				}
			}
			else
			{
				// The content may be null here; it is still passed to the logging formatter.
				String details = String.Format("Path: {0}\r\nFilename: {1}\r\nFilecontent: {2}\r\n", path, fileName, FileFormat.GetFileContentForLogging(fileContent));
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.FilesToDB, "Error while writing file. Not all given parameters have values.", details);
			}

			return functionReturnValue;
		}

	}
}
