/*
 * Reads and writes electronic document records in the user database through an EntitySpaces
 * entity. Static helpers build queries on the document table, often inner-joined to the package
 * table, and return either entity collections (null when nothing loads) or DataTables plus a bool
 * telling whether any row came back. Each helper that takes an ID array resolves it through
 * GetCollectionFromGuidArray, changes or deletes the loaded rows, and on an exception records the
 * message in UserContext.Instance.LastErrorMessage and logs it instead of throwing. Instance
 * members handle creation, a Save that goes through DalDBManager's retry path, and lazily loaded
 * related files, node and package, while the nested enums give meaning to the short codes stored
 * in the DocumentType, Language and FileType columns.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Data.OleDb;
using System.Runtime.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// The navigation properties further down are marked XmlIgnore, so XML serialization of this
	/// entity never reads their getters and never triggers their lazy database queries.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract]
	[XmlType("EDocDocument")]
	public class EDocDocument : esEDocDocument
	{
		/// <summary>
		/// Returns every document of one node, newest DateTimeCreation first, or null instead of an
		/// empty collection when the query loads no row, so callers must test for null rather than
		/// Count.
		/// </summary>
		public static EDocDocumentCollection LoadFromNodeId(Guid nodeId)
		{
			EDocDocumentCollection retVal = new EDocDocumentCollection(KindOfDB.UserDb);

			retVal.Query
				.Select(
					retVal.Query.DocumentId,
					retVal.Query.PackageId,
					retVal.Query.AccountId,
					retVal.Query.NodeId,
					retVal.Query.DocumentType,
					retVal.Query.ReadState,
					retVal.Query.DateTimeCreation,
					retVal.Query.Language,
					retVal.Query.FileType,
					retVal.Query.StartDate,
					retVal.Query.EndDate,
					retVal.Query.DueDate
				)
				.Where(retVal.Query.NodeId.Equal(nodeId))
				.OrderBy(retVal.Query.DateTimeCreation.Descending);

			if (retVal.Query.Load())
			{
				return retVal;
			}

			return null;
		}

		/// <summary>
		/// Loads all columns of the documents in one package, or null when there are none; the
		/// package cleanup in DeleteEDocDocument relies on that null to decide that a package has
		/// become empty.
		/// </summary>
		public static EDocDocumentCollection GetEDocumentFromPackage(Guid packageId)
		{
			EDocDocumentCollection retVal = new EDocDocumentCollection(KindOfDB.UserDb);

			retVal.Query.Where(retVal.Query.PackageId.Equal(packageId));

			if (retVal.Query.Load())
			{
				return retVal;
			}

			return null;
		}

		/// <summary>
		/// Fills dataTable with the documents of a node plus each package's DateTimeDownload,
		/// limited by creation date, by the current mandator and, when active, by a document-type
		/// filter; returns whether any row came back. Unlike LoadFromNode, this method has no catch
		/// block, so query errors propagate to the caller.
		/// </summary>
		public static bool Load(Guid nodeId, out DataTable dataTable, DateTime fromDateTime, DateTime toDateTime, FilterDocumentGroup filterDocumentGroup)
		{
			DateTime filterFromDateTime = fromDateTime;
			DateTime filterToDateTime = toDateTime;
			dataTable = null;

			EDocDocumentQuery eDocDocumentQuery = new EDocDocumentQuery(KindOfDB.UserDb);
			EDocPackageQuery eDocPackageQuery = new EDocPackageQuery(KindOfDB.UserDb);

			eDocDocumentQuery
				.Select(
					eDocDocumentQuery.DocumentType,
					eDocDocumentQuery.DocumentId,
					eDocDocumentQuery.DateTimeCreation,
					eDocDocumentQuery.ReadState,
					eDocDocumentQuery.FileType,
					eDocPackageQuery.DateTimeDownload,
                    eDocDocumentQuery.StartDate,
                    eDocDocumentQuery.EndDate,
                    eDocDocumentQuery.DueDate
                )
				.InnerJoin(eDocPackageQuery)
				.On(eDocDocumentQuery.PackageId.Equal(eDocPackageQuery.PackageId));

			// Every condition collected in this list is handed to Where in a single call at the
			// end, so the node condition comes first and further restrictions are appended as they
			// apply.
			var filterDocumentTypeList = new List<object>();
			filterDocumentTypeList.Add(eDocDocumentQuery.NodeId.Equal(nodeId));

            // Read from the CCEDocCenter profile section with false as the default, so the lower
            // date bound is applied unless the setting is turned on explicitly.
            Boolean IgnoreStartDateFilter = Settings.GetProfileBool("CCEDocCenter", "IgnoreStartDateFilter", false, null, false);
            if (filterDocumentGroup != null && filterDocumentGroup.IsFilterActive())
			{
				List<string> databaseFilter = filterDocumentGroup.GetDatabaseFilter();
				if (databaseFilter != null && databaseFilter.Count > 0)
				{
					filterDocumentTypeList.Add(eDocDocumentQuery.DocumentType.In(databaseFilter));
				}
				else
				{
					// DocumentId is the primary key loaded through LoadByPrimaryKey and is
					// therefore never null, so an active filter that yields no document types
					// matches no row at all instead of silently showing every type.
					filterDocumentTypeList.Add(eDocDocumentQuery.DocumentId.IsNull());
				}
            }

            if (!IgnoreStartDateFilter)
                filterDocumentTypeList.Add(eDocDocumentQuery.DateTimeCreation.GreaterThanOrEqual(filterFromDateTime));

            // The range is half-open: a row created exactly at toDateTime is excluded, so passing
            // midnight of two consecutive days selects exactly the first day and nothing of the
            // second.
            filterDocumentTypeList.Add(eDocDocumentQuery.DateTimeCreation.LessThan(filterToDateTime));

			// The mandator is taken from the package side of the join, so documents whose package
			// belongs to another mandator are hidden even when they sit in the requested node.
			filterDocumentTypeList.Add(eDocPackageQuery.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

			eDocDocumentQuery.Where(filterDocumentTypeList.ToArray());
			dataTable = eDocDocumentQuery.LoadDataTable();

			return (dataTable.Rows.Count > 0);
		}

		/// <summary>
		/// Same join as Load but without date, type or mandator limits and ordered by download
		/// time, newest first. On any error it stores a message built from Strings.String2 and the
		/// exception text, logs, and returns false; dataTable stays null if the query itself
		/// failed.
		/// </summary>
		public static bool LoadFromNode(Guid nodeId, out DataTable dataTable)
		{
			dataTable = null;

			try
			{
				EDocDocumentQuery eDocDocumentQuery = new EDocDocumentQuery(KindOfDB.UserDb);
				EDocPackageQuery eDocPackageQuery = new EDocPackageQuery(KindOfDB.UserDb);

				eDocDocumentQuery
					.Select(
						eDocDocumentQuery.DocumentType,
						eDocDocumentQuery.DocumentId,
						eDocDocumentQuery.DateTimeCreation,
						eDocDocumentQuery.ReadState,
						eDocDocumentQuery.FileType,
						eDocPackageQuery.DateTimeDownload
					)
					.InnerJoin(eDocPackageQuery)
					.On(eDocDocumentQuery.PackageId.Equal(eDocPackageQuery.PackageId))
					.Where(eDocDocumentQuery.NodeId.Equal(nodeId))
					.OrderBy(eDocPackageQuery.DateTimeDownload.Descending);

				dataTable = eDocDocumentQuery.LoadDataTable();

				return (dataTable.Rows.Count > 0);
			}
			catch (Exception eError)
			{
				UserContext.Instance.LastErrorMessage = string.Format("{0}\n\n{1}", Strings.String2, eError.Message);
				Utilities.LogException(eError);
				return false;
			}
		}

		/// <summary>
		/// Loads the single-document variant of the LoadFromNode columns by DocumentId; the inner
		/// join means a document whose package row is missing yields no row and returns false.
		/// </summary>
		public static bool GetEDocDocumentProperties(Guid documentId, out DataTable dataTable)
		{
			dataTable = null;

			try
			{
				EDocDocumentQuery eDocDocumentQuery = new EDocDocumentQuery(KindOfDB.UserDb);
				EDocPackageQuery eDocPackageQuery = new EDocPackageQuery(KindOfDB.UserDb);

				eDocDocumentQuery
					.Select(
						eDocDocumentQuery.DocumentType,
						eDocDocumentQuery.DocumentId,
						eDocDocumentQuery.DateTimeCreation,
						eDocDocumentQuery.ReadState,
						eDocDocumentQuery.FileType,
						eDocPackageQuery.DateTimeDownload
					)
					.InnerJoin(eDocPackageQuery)
					.On(eDocDocumentQuery.PackageId.Equal(eDocPackageQuery.PackageId))
					.Where(eDocDocumentQuery.DocumentId.Equal(documentId));

				dataTable = eDocDocumentQuery.LoadDataTable();

				return (dataTable.Rows.Count > 0);
			}
			catch (Exception eError)
			{
				UserContext.Instance.LastErrorMessage = string.Format("{0}\n\n{1}", Strings.String2, eError.Message);
				Utilities.LogException(eError);
				return false;
			}
		}

		/// <summary>
		/// ReadState false marks an unread document; the two conditions are combined with &amp; so
		/// both must hold. Returns null, not an empty collection, when the node has no unread
		/// documents.
		/// </summary>
		public static EDocDocumentCollection GetUnreadEDocument(Guid nodeId)
		{
			EDocDocumentCollection retVal = new EDocDocumentCollection(KindOfDB.UserDb);

			retVal.Query.Where(retVal.Query.ReadState.Equal(false) & retVal.Query.NodeId.Equal(nodeId));

			if (retVal.Query.Load())
			{
				return retVal;
			}

			return null;
		}

		/// <summary>
		/// Inserts a new unread document and saves it immediately through the retry-aware Save
		/// override. The enum arguments are cast to short because the columns store short codes,
		/// for example TypeOfFile.XML is written as 2.
		/// </summary>
		public static EDocDocument Create(Guid packageId, Guid nodeId, Guid? accountId, DateTime? creationDate, TypeOfDocument documentType, DocumentLanguage language, TypeOfFile fileType, DateTime? startDate = null, DateTime? endDate = null, DateTime? dueDate = null)
		{
            EDocDocument retVal = new EDocDocument(KindOfDB.UserDb, DbOpenMode.ReadWrite);

			// This calls the AddNew declared below, which gives the entity a fresh Guid as
			// DocumentId before the other fields are set.
			retVal.AddNew();
			retVal.PackageId = packageId;
			retVal.AccountId = accountId;
			retVal.NodeId = nodeId;
			retVal.DocumentType = (short)documentType;
			retVal.ReadState = false;
			retVal.DateTimeCreation = creationDate;
			retVal.Language = (short)language;
			retVal.FileType = (short)fileType;

			retVal.StartDate = startDate;
			retVal.EndDate = endDate;
			retVal.DueDate = dueDate;
			retVal.Save();
			return retVal;
		}

		/// <summary>
		/// Sets the read flag on the given documents and returns the IDs of those whose flag
		/// actually changed. With three IDs of which one is already read, a call with true returns
		/// two IDs. Unknown IDs are skipped silently, and after any failure the list is emptied so
		/// that callers never act on a partial result.
		/// </summary>
		public static IList<Guid> SetReadState(Guid[] documentIds, bool documentIsReaded)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;

			List<Guid> Retval = new List<Guid>();

			try
			{
				EDocDocumentCollection EDocumentCollection = GetCollectionFromGuidArray(documentIds, DbOpenMode.ReadWrite);
				if (EDocumentCollection != null)
				{
					foreach (EDocDocument EDocument in EDocumentCollection)
					{
						if (EDocument.ReadState != documentIsReaded)
						{
							EDocument.ReadState = documentIsReaded;

							if (EDocument.DocumentId.HasValue)
							{
								Retval.Add(EDocument.DocumentId.Value);
							}
						}
					}

					// Saving is skipped when nothing changed, which avoids an unneeded database
					// round trip for an already consistent selection.
					if (Retval.Count > 0)
					{
						EDocumentCollection.Save();
					}
				}
			}
			catch (Exception eError)
			{
				UserContext.Instance.LastErrorMessage = eError.Message;
				Utilities.LogException(eError);
				Retval.Clear();
			}

			return Retval;
		}

		/// <summary>
		/// Returns false when none of the IDs loads, because retVal keeps its initial false;
		/// otherwise the result comes from the collection overload below. The collection is opened
		/// ReadOnly because that overload reloads each document for writing itself.
		/// </summary>
		public static bool DeleteEDocDocument(Guid[] documentIds)
		{
			bool retVal = false;

			UserContext.Instance.LastErrorMessage = string.Empty;

			try
			{
				EDocDocumentCollection EDocumentCollection = GetCollectionFromGuidArray(documentIds, DbOpenMode.ReadOnly);
				if (EDocumentCollection != null)
				{
					retVal = DeleteEDocDocument(EDocumentCollection);
				}
			}
			catch (Exception eError)
			{
				UserContext.Instance.LastErrorMessage = eError.Message;
				Utilities.LogException(eError);
                retVal = false;
			}

			return (retVal);
		}

		/// <summary>
		/// For each document it deletes the file assignments, then the document, then the package
		/// once no document points to it any more. Problems in the individual steps only append
		/// text to LastErrorMessage while the result stays true; false comes only from a null
		/// collection or an exception, which aborts the loop partway through.
		/// </summary>
		public static bool DeleteEDocDocument(EDocDocumentCollection eDocDocumentCollection)
		{
			bool retVal = false;

			UserContext.Instance.LastErrorMessage = string.Empty;

			try
			{
				if (eDocDocumentCollection != null)
				{
					foreach (EDocDocument EDocument in eDocDocumentCollection)
					{
						// PackageId is captured before the document is deleted, because afterwards
						// it is still needed to check whether the package has become empty.
						Guid? PackageId = EDocument.PackageId;

						if (!EDocDocumentFile.DeleteAssignments(EDocument.DocumentId.Value))
						{
							UserContext.Instance.LastErrorMessage += "EDocDocumentFile.DeleteAssignments return: false";
						}

						// The passed collection may have been opened ReadOnly, so each row is
						// reloaded by primary key in ReadWrite mode and the delete is saved
						// through that new instance.
						EDocDocument DocumentToBeDelete = EDocDocument.Load(EDocument.DocumentId.Value, DbOpenMode.ReadWrite);
						DocumentToBeDelete.MarkAsDeleted();
						DocumentToBeDelete.Save();

						if (PackageId.HasValue)
						{
							// This query runs after the Save above, so the document just deleted
							// is no longer counted; a null or empty result means it was the
							// package's last document.
							EDocDocumentCollection EDocumentsInPackage = GetEDocumentFromPackage(PackageId.Value);
							if ((EDocumentsInPackage == null) || (EDocumentsInPackage.Count == 0))
							{
								if (!EDocPackage.DeleteEDocPackage(PackageId.Value))
								{
									UserContext.Instance.LastErrorMessage += "EDocPackage.DeleteEDocPackage return: false";
								}
							}
						}
						else
						{
							UserContext.Instance.LastErrorMessage += "PackageId - No Package assigned to the eDocument";
						}
					}
				}
				else
				{
					UserContext.Instance.LastErrorMessage = Strings.String1;
					return false;
				}

				retVal = true;
			}
			catch (Exception eError)
			{
				UserContext.Instance.LastErrorMessage = eError.Message;
				Utilities.LogException(eError);
                retVal = false;
			}

			return (retVal);
		}

		/// <summary>
		/// Reassigns the documents to newNodeId and saves them all in one call. It also returns
		/// true when none of the IDs loads, because a null collection simply skips the update.
		/// </summary>
		public static bool MoveEDocDocument(Guid[] documentIds, Guid newNodeId)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;

			try
			{
				EDocDocumentCollection EDocumentCollection = GetCollectionFromGuidArray(documentIds, DbOpenMode.ReadWrite);
				if (EDocumentCollection != null)
				{
					foreach (EDocDocument EDocument in EDocumentCollection)
					{
						EDocument.NodeId = newNodeId;
					}

					EDocumentCollection.Save();
				}

				return true;
			}
			catch (Exception eError)
			{
				UserContext.Instance.LastErrorMessage = eError.Message;
				Utilities.LogException(eError);
                return false;
			}
		}

		/// <summary>
		/// Duplicates each document into newNodeId together with its file assignments, all inside
		/// one EntitySpaces transaction scope. An exception leaves the using block before Complete
		/// is reached, so the scope is disposed without being completed and the method returns
		/// false.
		/// </summary>
		public static bool CopyEDocDocument(Guid[] documentIds, Guid newNodeId)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;

			try
			{
				using (esTransactionScope eTransaction = new esTransactionScope())
				{
					EDocDocumentCollection EDocumentCollection = GetCollectionFromGuidArray(documentIds, DbOpenMode.ReadOnly);
					if (EDocumentCollection != null)
					{
						foreach (EDocDocument EDocument in EDocumentCollection)
						{
							EDocDocument newEDocument = new EDocDocument(KindOfDB.UserDb, DbOpenMode.ReadWrite);

							// Create a copy of the eDocument to the new Node
							newEDocument.AddNew();
							DalDBManager.CopyValues(EDocument, newEDocument, false);
							// DocumentId is assigned after CopyValues so that the copy gets its
							// own key no matter which values were copied from the source row.
							newEDocument.DocumentId = Guid.NewGuid();
							newEDocument.NodeId = newNodeId;
							newEDocument.Save();

							// Create new Assignments for the copied eDocument
							EDocDocumentFile.CopyAssignmentsFromDocument(EDocument.DocumentId.Value, newEDocument.DocumentId.Value);
						}
					}

					eTransaction.Complete();
				}

                return true;
            }
            catch (Exception eError)
			{
				UserContext.Instance.LastErrorMessage = eError.Message;
				Utilities.LogException(eError);
                return false;
			}
		}

		/// <summary>
		/// Appends the file name, content and usage type of every file linked to the document to
		/// the caller's table, if one is given. The return value reflects only the rows loaded by
		/// this call, so merging into a table that already holds rows does not make a later empty
		/// result look non-empty.
		/// </summary>
		public static bool GetFilesFromDocument(Guid documentId, DataTable dataTable)
		{
			try
			{
				EDocFileQuery fileQuery = new EDocFileQuery(KindOfDB.UserDb);
				EDocDocumentFileQuery docuFileQuery = new EDocDocumentFileQuery(KindOfDB.UserDb);
				EDocDocumentQuery docuQuery = new EDocDocumentQuery(KindOfDB.UserDb);

				// Combine the tables
				fileQuery.Select(fileQuery.FileName, fileQuery.FileContent, fileQuery.FileUsageType)
					// Assure that the Tables are related with the specified attribute 
					.LeftJoin(docuFileQuery)
					.On(fileQuery.FileId.Equal(docuFileQuery.FileId))
					.InnerJoin(docuQuery)
					.On(docuFileQuery.DocumentId.Equal(docuQuery.DocumentId))
					.Where(docuQuery.DocumentId.Equal(documentId));

				DataTable loadedTable = fileQuery.LoadDataTable();
				if (dataTable != null)
				{
					dataTable.Merge(loadedTable);
				}

				return (loadedTable.Rows.Count > 0);
			}
			catch (Exception eError)
			{
				UserContext.Instance.LastErrorMessage = string.Format("{0}\n\n{1}", Strings.String2, eError.Message);
				Utilities.LogException(eError);
				return false;
			}
		}

		/// <summary>
		/// Maps a stored number to TypeOfFile; null or a failed parse yields Undefined. Enum.Parse
		/// accepts any numeric string, so 7 becomes the undefined value (TypeOfFile)7 rather than
		/// throwing, and GetFileTypeText then falls into its default branch.
		/// </summary>
		public static TypeOfFile GetFileType(Nullable<int> fileTypeInt)
		{
			TypeOfFile retVal = TypeOfFile.Undefined;
			if (fileTypeInt.HasValue)
			{
				try
				{
					retVal = (TypeOfFile)Enum.Parse(typeof(TypeOfFile), fileTypeInt.ToString());
				}
				catch (Exception eError)
				{
					retVal = TypeOfFile.Undefined;
					System.Diagnostics.Trace.Write(eError.Message + "\n", "Error");
				}
			}

			return retVal;
		}

		public static string GetFileTypeText(Nullable<int> fileTypeInt)
		{
			return GetFileTypeText(GetFileType(fileTypeInt));
		}

		/// <summary>
		/// Alias members such as Camt054 share the value of XML, so the switch on the value covers
		/// them through the base cases; every other value returns the undefined label.
		/// </summary>
		public static string GetFileTypeText(TypeOfFile fileType)
		{
			string retVal = string.Empty;

			switch (fileType)
			{
				case TypeOfFile.PDF:
					retVal = Strings.FormatPdf;
					break;

				case TypeOfFile.XML:
					retVal = Strings.FormatXml;
					break;

				case TypeOfFile.Undefined:
				default:
					retVal = Strings.FormatUndefined;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Works like GetFileType: a null input gives Undefined, and an unlisted number such as 50
		/// parses to a bare numeric value that GetDocumentTypeText later shows with the undefined
		/// label.
		/// </summary>
		public static TypeOfDocument GetDocumentType(Nullable<int> documentTypeInt)
		{
			TypeOfDocument retVal = TypeOfDocument.Undefined;
			if (documentTypeInt.HasValue)
			{
				try
				{
					retVal = (TypeOfDocument)Enum.Parse(typeof(TypeOfDocument), documentTypeInt.ToString());
				}
				catch (Exception eError)
				{
					retVal = TypeOfDocument.Undefined;
					System.Diagnostics.Trace.Write(eError.Message + "\n", "Error");
				}
			}

			return retVal;
		}

		public static string GetDocumentTypeText(Nullable<int> documentTypeInt)
		{
			return GetDocumentTypeText(GetDocumentType(documentTypeInt));
		}

		/// <summary>
		/// Aliases resolve through their shared value, for example ZVConfirmationPayment equals 104
		/// and therefore returns the Kreditorzahlungsbestaetigung label.
		/// </summary>
		public static string GetDocumentTypeText(TypeOfDocument documentType)
		{
			string retVal = string.Empty;

			switch (documentType)
			{
				case TypeOfDocument.Kontoauszug:
					retVal = Strings.DocTypeKontoauszug;
					break;

				case TypeOfDocument.Kreditormeldung:
					retVal = Strings.DocTypeKreditormeldung;
					break;

				case TypeOfDocument.Debitormeldung:
					retVal = Strings.DocTypeDebitormeldung;
					break;

				case TypeOfDocument.Depotmeldung:
					retVal = Strings.DocTypeDepotmeldung;
					break;

				case TypeOfDocument.KreditormeldungCamt054:
					retVal = Strings.DocTypeKreditormeldungCamt054;
					break;

				case TypeOfDocument.DebitormeldungCamt054EsEsr:
					retVal = Strings.DocTypeDebitormeldungCamt054EsEsr;
					break;

				case TypeOfDocument.KreditorAuftragsbestaetigung:
					retVal = Strings.DocTypeKreditorAuftragsbestaetigung;
					break;

				case TypeOfDocument.KreditorAusfuehrungsbestaetigung:
					retVal = Strings.DocTypeKreditorAusfuehrungsbestaetigung;
					break;

				case TypeOfDocument.KreditorEinzelbestaetigung:
					retVal = Strings.DocTypeKreditorEinzelbestaetigung;
					break;

				case TypeOfDocument.KreditorZahlungsbestaetigung:
					retVal = Strings.DocTypeKreditorZahlungsbestaetigung;
					break;

				case TypeOfDocument.KreditorVerarbeitungsmeldung:
					retVal = Strings.DocTypeKreditorVerarbeitungsmeldung;
					break;

				case TypeOfDocument.KreditorListeTransaktionen:
					retVal = Strings.DocTypeKreditorListeTransaktionen;
					break;

				case TypeOfDocument.DebitorAuftragsbestaetigung:
					retVal = Strings.DocTypeDebitorAuftragsbestaetigung;
					break;

				case TypeOfDocument.DebitorAusfuehrungsbestaetigung:
					retVal = Strings.DocTypeDebitorAusfuehrungsbestaetigung;
					break;

				case TypeOfDocument.DebitorVerarbeitungsmeldung:
					retVal = Strings.DocTypeDebitorVerarbeitungsmeldung;
					break;

				case TypeOfDocument.DebitorListeTransaktionen:
					retVal = Strings.DocTypeDebitorListeTransaktionen;
					break;

				case TypeOfDocument.Undefined:
				default:
					retVal = Strings.DocTypeUndefined;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Clears AccountId on every document that references the given account and saves the whole
		/// set at once; the documents themselves stay in place. When no document matches, nothing
		/// is saved, and exceptions are not caught here.
		/// </summary>
		public static void RemoveAccountIds(Guid accountId)
		{
			EDocDocumentCollection eDocDocumentCollection = new EDocDocumentCollection(KindOfDB.UserDb, DbOpenMode.ReadWrite);

			eDocDocumentCollection.Query.Select(
					eDocDocumentCollection.Query.DocumentId,
					eDocDocumentCollection.Query.PackageId,
					eDocDocumentCollection.Query.AccountId,
					eDocDocumentCollection.Query.NodeId,
					eDocDocumentCollection.Query.DocumentType,
					eDocDocumentCollection.Query.ReadState,
					eDocDocumentCollection.Query.DateTimeCreation,
					eDocDocumentCollection.Query.Language,
					eDocDocumentCollection.Query.FileType,
					eDocDocumentCollection.Query.StartDate,
					eDocDocumentCollection.Query.EndDate,
					eDocDocumentCollection.Query.DueDate
			)
			.Where(eDocDocumentCollection.Query.AccountId.Equal(accountId));

			if (eDocDocumentCollection.Query.Load())
			{
				foreach (EDocDocument eDocDocument in eDocDocumentCollection)
				{
					eDocDocument.AccountId = null;
				}

				eDocDocumentCollection.Save();
			}
		}

		/// <summary>
		/// Loads all documents whose DocumentId is in the given array, with the requested open
		/// mode. It returns null both when the ToStrings conversion gives null and when no document
		/// matches, and every caller treats that null as nothing to do.
		/// </summary>
		private static EDocDocumentCollection GetCollectionFromGuidArray(Guid[] guids, DbOpenMode dbOpenMode)
		{
			string[] stringGuids = guids.ToStrings();
			if (stringGuids != null)
			{
				EDocDocumentCollection EDocumentCollection = new EDocDocumentCollection(KindOfDB.UserDb, dbOpenMode);
				EDocumentCollection.Query.Where(EDocumentCollection.Query.DocumentId.In(stringGuids));
				if (EDocumentCollection.Query.Load())
				{
					return EDocumentCollection;
				}
			}
			return null;
		}

		/// <summary>
		/// When true, the parameterless Save goes through DalDBManager.SaveEntityWithRetry; the
		/// flag is also cleared for the duration of that call.
		/// </summary>
		public bool RetryOperations = true;

		/// <summary>
		/// Leaves the connection settings as they are; CreateInstance and DeleteOptimistic use this
		/// constructor.
		/// </summary>
		public EDocDocument()
		{
		}

		/// <summary>
		/// Opens the connection in ReadOnly mode, so an entity built this way needs the
		/// two-argument constructor with ReadWrite if it is to be saved.
		/// </summary>
		public EDocDocument(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public EDocDocument(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Hides the base AddNew and only assigns a new Guid key; calls made through a base-class
		/// reference do not reach this method.
		/// </summary>
		public new virtual void AddNew()
		{
			DocumentId = Guid.NewGuid();
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

		public override EntitySpaces.Core.esEntity CreateInstance()
		{
			return new EDocDocument();
		}

		/// <summary>
		/// While the retry save runs, RetryOperations is false, so a Save call re-entering this
		/// override goes straight to base.Save instead of recursing. The finally block restores the
		/// flag even when the retry save throws, so the next call uses the retry path again.
		/// </summary>
		public override void Save() 
		{
			if (RetryOperations) 
			{
				RetryOperations = false;
				try
				{
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
				base.Save(); //NOSAVE
		}

		/// <summary>
		/// Loads one document by key; it returns null both when the key is absent and after an
		/// error, and only the error case leaves a message in LastErrorMessage.
		/// </summary>
		public static EDocDocument Load(Guid documentId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			UserContext.Instance.LastErrorMessage = "";

			EDocDocument eDocumentToLoad = new EDocDocument(KindOfDB.UserDb, dbOpenMode);

			try
			{
                if (eDocumentToLoad.LoadByPrimaryKey(documentId))
                {
                    return eDocumentToLoad;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception eError)
            {
                UserContext.Instance.LastErrorMessage = eError.Message;
                Utilities.LogException(eError);

                return null;
            }
        }
        /// <summary>
        /// Returns false and sets the Strings.String1 message when the key does not exist; unlike
        /// DeleteEDocDocument it touches neither file assignments nor the package.
        /// </summary>
        public static bool Delete(Guid documentId)
        {
            UserContext.Instance.LastErrorMessage = "";

			EDocDocument eDocumentToLoad = new EDocDocument(KindOfDB.UserDb, DbOpenMode.ReadWrite);

			try
			{
                if (eDocumentToLoad.LoadByPrimaryKey(documentId))
                {
                    eDocumentToLoad.MarkAsDeleted();
                    eDocumentToLoad.Save();

                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
            }
            catch (Exception eError)
            {
                UserContext.Instance.LastErrorMessage = eError.Message;
                Utilities.LogException(eError);

                return false;
            }
        }

		/// <summary>
		/// Deletes by key without reading the row first. AcceptChanges makes the new object count
		/// as an unchanged existing row, so MarkAsDeleted produces a delete of that key instead of
		/// discarding an unsaved addition.
		/// </summary>
		public static void DeleteOptimistic(Guid documentId)
		{
			EDocDocument eDocumentToLoad = new EDocDocument() { DocumentId = documentId };

			eDocumentToLoad.AcceptChanges();
			eDocumentToLoad.MarkAsDeleted();
			eDocumentToLoad.Save();
		}

		/// <summary>
		/// Same key-only delete, but calls the Save overload that takes an access type rather than
		/// the parameterless retry-aware override above.
		/// </summary>
		public static void DeleteOptimistic(Guid documentId, esSqlAccessType sqlAccessType)
		{
			EDocDocument eDocumentToLoad = new EDocDocument() { DocumentId = documentId };

			eDocumentToLoad.AcceptChanges();
			eDocumentToLoad.MarkAsDeleted();
			eDocumentToLoad.Save(sqlAccessType);
		}

		public static implicit operator EDocDocumentProxyStub(EDocDocument entity)
		{
			return new EDocDocumentProxyStub(entity);
		}

		/// <summary>
		/// Lazily builds the files linked to this document through the document-file table, reusing
		/// this entity's connection name and string. It is registered for post-save so it is saved
		/// after this document; when lazy loading is disabled or DocumentId is null, an empty
		/// collection is returned and cached.
		/// </summary>
		[XmlIgnore]
		public EDocFileCollection UpToEDocFileCollection
		{
			get
			{
				if (_UpToEDocFileCollection == null)
				{
					_UpToEDocFileCollection = new EDocFileCollection();
					_UpToEDocFileCollection.es.Connection.Name = es.Connection.Name;
					_UpToEDocFileCollection.es.Connection.ConnectionString = es.Connection.ConnectionString;
					this.SetPostSave("UpToEDocFileCollection", _UpToEDocFileCollection);

					if (!es.IsLazyLoadDisabled)
					{
						if (this.DocumentId.HasValue)
						{
							EDocFileQuery query = new EDocFileQuery("m");
							EDocDocumentFileQuery joinQuery1 = new EDocDocumentFileQuery("j");

							query.Select(query);
							query.InnerJoin(joinQuery1).On(query.FileId == joinQuery1.FileId);
							query.Where(joinQuery1.DocumentId == this.DocumentId);

							_UpToEDocFileCollection.Load(query);
						}
					}
				}

				return _UpToEDocFileCollection;
			}

			set
			{
				// Only null may be assigned; doing so drops the cached collection and its
				// post-save registration, so the next get queries again.
				if (value != null) throw new Exception("'value' Must be null");

				if (_UpToEDocFileCollection != null)
				{
					this.RemovePostSave("UpToEDocFileCollection");

					_UpToEDocFileCollection = null;
				}
			}
		}

		/// <summary>
		/// Queues a new link row between this document and the file in a collection shared with
		/// DissociateEDocFileCollection; it is written when this document is saved, through the
		/// post-save registration.
		/// </summary>
		public void AssociateEDocFileCollection(EDocFile entity)
		{
			if (_EDocDocumentFileCollection == null)
			{
				_EDocDocumentFileCollection = new EDocDocumentFileCollection();
				_EDocDocumentFileCollection.es.Connection.Name = es.Connection.Name;
				_EDocDocumentFileCollection.es.Connection.ConnectionString = es.Connection.ConnectionString;
				this.SetPostSave("EDocDocumentFileCollection", _EDocDocumentFileCollection);
			}

			EDocDocumentFile obj = _EDocDocumentFileCollection.AddNew();
			obj.DocumentId = this.DocumentId;
			obj.FileId = entity.FileId;
		}

		/// <summary>
		/// Builds a link row with the same key pair, marks it unchanged and then deleted, so the
		/// following save deletes the existing link without loading it first.
		/// </summary>
		public void DissociateEDocFileCollection(EDocFile entity)
		{
			if (_EDocDocumentFileCollection == null)
			{
				_EDocDocumentFileCollection = new EDocDocumentFileCollection();
				_EDocDocumentFileCollection.es.Connection.Name = es.Connection.Name;
				_EDocDocumentFileCollection.es.Connection.ConnectionString = es.Connection.ConnectionString;
				this.SetPostSave("EDocDocumentFileCollection", _EDocDocumentFileCollection);
			}

			EDocDocumentFile obj = _EDocDocumentFileCollection.AddNew();
			obj.DocumentId = this.DocumentId;
			obj.FileId = entity.FileId;
			obj.AcceptChanges();
			obj.MarkAsDeleted();
		}

		/// <summary>
		/// Describes how a prefetch of the document-file rows is joined: child and parent are both
		/// matched on the DocumentId column, with a single-column key.
		/// </summary>
		public static EntitySpaces.Interfaces.esPrefetchMap Prefetch_EDocDocumentFileCollectionByDocumentId
		{
			get
			{
				EntitySpaces.Interfaces.esPrefetchMap map = new EntitySpaces.Interfaces.esPrefetchMap();

				map.PrefetchDelegate = new EntitySpaces.Interfaces.esPrefetchDelegate(EDocDocumentFileCollectionByDocumentId_Delegate);
				map.PropertyName = "EDocDocumentFileCollectionByDocumentId";
				map.MyColumnName = "DocumentId";
				map.ParentColumnName = "DocumentId";
				map.IsMultiPartKey = false;

				return map;
			}
		}

		/// <summary>
		/// Joins the parent document query onto the root query by DocumentId, makes the child query
		/// the root on the first level, and sets You to the parent so a deeper prefetch level joins
		/// onto it.
		/// </summary>
		static private void EDocDocumentFileCollectionByDocumentId_Delegate(EntitySpaces.Interfaces.esPrefetchParameters data)
		{
			EDocDocumentQuery parent = new EDocDocumentQuery(data.NextAlias());
			EDocDocumentFileQuery me = (data.You != null) ? data.You as EDocDocumentFileQuery : new EDocDocumentFileQuery(data.NextAlias());

			if (data.Root == null)
				data.Root = me;

			data.Root.InnerJoin(parent
				).On(parent.DocumentId == me.DocumentId
				);

			data.You = parent;
		}

		/// <summary>
		/// Lazily loads the link rows with this document's ID and records DocumentId for rows added
		/// later. With lazy loading disabled the collection stays empty but the key is still
		/// recorded; with no DocumentId it is neither loaded nor keyed.
		/// </summary>
		[XmlIgnore]
		public EDocDocumentFileCollection EDocDocumentFileCollectionByDocumentId
		{
			get
			{
				if (_EDocDocumentFileCollectionByDocumentId == null)
				{
					_EDocDocumentFileCollectionByDocumentId = new EDocDocumentFileCollection();
					_EDocDocumentFileCollectionByDocumentId.es.Connection.Name = this.es.Connection.Name;
					_EDocDocumentFileCollectionByDocumentId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;

					this.SetPostSave("EDocDocumentFileCollectionByDocumentId", _EDocDocumentFileCollectionByDocumentId);

					if (this.DocumentId.HasValue)
					{
						if (!es.IsLazyLoadDisabled)
						{
							_EDocDocumentFileCollectionByDocumentId.Query.Where(_EDocDocumentFileCollectionByDocumentId.Query.DocumentId == this.DocumentId);
							_EDocDocumentFileCollectionByDocumentId.Query.Load();
						}

						// Auto-hookup Foreign Keys
						_EDocDocumentFileCollectionByDocumentId.fks.Add("DocumentId", this.DocumentId);
					}
				}

				return _EDocDocumentFileCollectionByDocumentId;
			}

			set
			{
				if (value != null) throw new Exception("'value' Must be null");

				if (_EDocDocumentFileCollectionByDocumentId != null)
				{
					this.RemovePostSave("EDocDocumentFileCollectionByDocumentId");

					_EDocDocumentFileCollectionByDocumentId = null;
				}
			}
		}

		/// <summary>
		/// Returns null whenever lazy loading is disabled, even if a node was assigned earlier. The
		/// node is registered for pre-save, so it is saved before this document and the NodeId it
		/// supplies exists first.
		/// </summary>
		[XmlIgnore]
		public EDocNode UpToEDocNodeByNodeId
		{
			get
			{
				if (es.IsLazyLoadDisabled) return null;

				if (_UpToEDocNodeByNodeId == null && NodeId.HasValue)
				{

					_UpToEDocNodeByNodeId = new EDocNode();
					_UpToEDocNodeByNodeId.es.Connection.Name = this.es.Connection.Name;
					_UpToEDocNodeByNodeId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToEDocNodeByNodeId", _UpToEDocNodeByNodeId);
					_UpToEDocNodeByNodeId.Query.Where(_UpToEDocNodeByNodeId.Query.NodeId == this.NodeId);
					_UpToEDocNodeByNodeId.Query.Load();
				}

				return _UpToEDocNodeByNodeId;
			}

			set
			{
				// The previous pre-save entry is always removed first, so after a replacement only
				// the new node is saved ahead of this document; assigning null also clears NodeId.
				this.RemovePreSave("UpToEDocNodeByNodeId");


				if (value == null)
				{
					this.NodeId = null;
					_UpToEDocNodeByNodeId = null;
				}
				else
				{
					this.NodeId = value.NodeId;
					_UpToEDocNodeByNodeId = value;
					this.SetPreSave("UpToEDocNodeByNodeId", _UpToEDocNodeByNodeId);
				}

			}
		}

		/// <summary>
		/// Follows the same pattern as the node parent: a cached, pre-saved package loaded by
		/// PackageId, and null whenever lazy loading is disabled.
		/// </summary>
		[XmlIgnore]
		public EDocPackage UpToEDocPackageByPackageId
		{
			get
			{
				if (es.IsLazyLoadDisabled) return null;

				if (_UpToEDocPackageByPackageId == null && PackageId.HasValue)
				{

					_UpToEDocPackageByPackageId = new EDocPackage();
					_UpToEDocPackageByPackageId.es.Connection.Name = this.es.Connection.Name;
					_UpToEDocPackageByPackageId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToEDocPackageByPackageId", _UpToEDocPackageByPackageId);
					_UpToEDocPackageByPackageId.Query.Where(_UpToEDocPackageByPackageId.Query.PackageId == this.PackageId);
					_UpToEDocPackageByPackageId.Query.Load();
				}

				return _UpToEDocPackageByPackageId;
			}

			set
			{
				this.RemovePreSave("UpToEDocPackageByPackageId");


				if (value == null)
				{
					this.PackageId = null;
					_UpToEDocPackageByPackageId = null;
				}
				else
				{
					this.PackageId = value.PackageId;
					_UpToEDocPackageByPackageId = value;
					this.SetPreSave("UpToEDocPackageByPackageId", _UpToEDocPackageByPackageId);
				}

			}
		}

		/// <summary>
		/// Only the name EDocDocumentFileCollectionByDocumentId is recognised; any other name
		/// yields null.
		/// </summary>
		protected override EntitySpaces.Core.esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			EntitySpaces.Core.esEntityCollectionBase coll = null;

			if (name == "EDocDocumentFileCollectionByDocumentId")
			{
				coll = this.EDocDocumentFileCollectionByDocumentId;
			}
			return coll;
		}

		protected override List<EntitySpaces.Core.esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<EntitySpaces.Core.esPropertyDescriptor> props = new List<EntitySpaces.Core.esPropertyDescriptor>();

			// The only hierarchical child exposed is the document-file collection, described with
			// a sample EDocDocumentFile as its element type.
			props.Add(new EntitySpaces.Core.esPropertyDescriptor(this, "EDocDocumentFileCollectionByDocumentId", typeof(EDocDocumentFileCollection), new EDocDocumentFile()));
			return props;
		}

		private EDocFileCollection _UpToEDocFileCollection;

		/// <summary>
		/// Holds link rows queued by Associate and Dissociate; it is kept separate from the loaded
		/// collection below, so queued changes never mix with rows read from the database.
		/// </summary>
		private EDocDocumentFileCollection _EDocDocumentFileCollection;
		private EDocDocumentFileCollection _EDocDocumentFileCollectionByDocumentId;

		#region Enums

		/// <summary>
		/// Stored as a short in the Language column; the upper-case aliases share the numeric
		/// values of the main members, so parsing either name gives the same stored code.
		/// </summary>
		public enum DocumentLanguage
		{
			Undefined = 0,
			German = 1,
			French = 2,
			Italian = 3,
			English = 4,
			// The names the e-document center (PCEDocCenter) uses:
			DE = German, GERMAN = German, FRENCH = French, ITALIAN = Italian, ENGLISH = English,
		}

		/// <summary>
		/// Stored as a short in DocumentType. The main codes are 0 to 6 and 101 to 110; every alias
		/// reuses one of them, so no alias adds a new stored code.
		/// </summary>
		public enum TypeOfDocument
		{
			Undefined = 0,
			Kontoauszug = 1,
			Kreditormeldung = 2,
			Debitormeldung = 3,
			Depotmeldung = 4,
			KreditormeldungCamt054 = 5,
			DebitormeldungCamt054EsEsr = 6,

			KreditorAuftragsbestaetigung = 101,
			KreditorAusfuehrungsbestaetigung = 102,
			KreditorEinzelbestaetigung = 103,
			KreditorZahlungsbestaetigung = 104,
			KreditorVerarbeitungsmeldung = 105,
			KreditorListeTransaktionen = 106,
			
			DebitorAuftragsbestaetigung = 107,
			DebitorAusfuehrungsbestaetigung = 108,
			DebitorVerarbeitungsmeldung = 109,
			DebitorListeTransaktionen = 110,

			// The names the PostFinance statement reader (AccountStatements) gives by file number: ZV = credit transfers, AV = direct debits.
			KontoExport = Kontoauszug,
			Unknown = Undefined,
			ZVConfirmationOrderData = KreditorListeTransaktionen,
			ZVConfirmationOrder = KreditorAuftragsbestaetigung,
			ZVConfirmationPre = KreditorEinzelbestaetigung,
			ZVConfirmationProcessing = KreditorVerarbeitungsmeldung,
			ZVConfirmationPayment = KreditorZahlungsbestaetigung,
			ZVConfirmationRejection = KreditorAusfuehrungsbestaetigung,
			AVConfirmationOrderData = DebitorListeTransaktionen,
			AVConfirmationOrder = DebitorAuftragsbestaetigung,
			AVConfirmationProcessing = DebitorVerarbeitungsmeldung,
			AVConfirmationRejection = DebitorAusfuehrungsbestaetigung,
			// The names the e-document center (PCEDocCenter) uses: PostFinance's rep/as = statement, cre/cs = credit advice,
			// deb/ds = debit advice, dpo = depot; BCO = camt.054 of ESR/QR credits, BTO = any other camt.054; a
			// document of no fixed type (Document, VALNEREL) is shown by its package's description.
			AssetReport = Kontoauszug, Credit = Debitormeldung, Debit = Kreditormeldung, TransactionReport = Depotmeldung,
			BCO = DebitormeldungCamt054EsEsr, BTO = KreditormeldungCamt054, Document = Undefined, VALNEREL = Undefined,
        }

		/// <summary>
		/// Stored as a short in FileType; each alias maps to 1 or 2, so only three codes can appear
		/// in the database.
		/// </summary>
		public enum TypeOfFile
		{
			Undefined = 0,
			PDF = 1,
			XML = 2,
			// The names the e-document center (PCEDocCenter) uses:
			Pdf = PDF, Document = PDF, EMail = PDF, Camt054 = XML, OnlyInfos = XML, File = XML,
		}

		#endregion
	}
}
