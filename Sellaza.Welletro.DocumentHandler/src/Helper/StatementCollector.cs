/*
 * Buffers account statements passed to it, merges consecutive parts for the same account, and
 * replays the merged result to an inner IStatementCallbacks. Statement starts or extends a
 * buffered statement, and while collect is set, Movement and MovementDetails calls are held with
 * it. FinalizeStatement checks the balances and then forwards the pending document, the statement
 * and its movements in arrival order. Reports and notifications clear collect, so they and any
 * movements that follow go straight to inner. Document holds at most two pending documents, and
 * EndOfFile flushes whatever statement is still buffered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Iso20022 = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Statements;
using System.IO;

namespace Sellaza.Welletro.DocumentHandler.Helper
{
	class StatementCollector : IStatementCallbacks
	{
		/// <summary>
		/// A buffered movement with its raw bytes and the details that arrived after it, kept so
		/// that all of them can be replayed to inner after their statement.
		/// </summary>
		class MovementPlusDetails
		{
			public Iso20022.Movement Mov { get; set; }
			public byte[] Data { get; set; }
			public List<MovDetails> Details { get; set; }
		}

		class MovDetails
		{
			public Iso20022.MovementDetails Det { get; set; }
			public byte[] Data { get; set; }
		}

		private readonly IStatementCallbacks inner;

		private Iso20022.StatementDocument currentDocument;
		private byte[] currentDocHeader;
		private byte[] currentDocTrailer;
		/// <summary>
		/// A second document that arrived while the current one was still pending; it becomes the
		/// current document once the current one has been forwarded.
		/// </summary>
		private Iso20022.StatementDocument skippedDocument;
		private byte[] skippedDocHeader;
		private byte[] skippedDocTrailer;
		private Iso20022.AccountStatement currentStatement;
		private byte[] currentStaData;

		private List<MovementPlusDetails> currentMovements;
		private MovementPlusDetails currentMov;

		/// <summary>
		/// Set by Statement and cleared by AccountReport and CreditDebitNotification; it decides
		/// whether movements are buffered or passed straight through.
		/// </summary>
		private bool collect;

		public StatementCollector(IStatementCallbacks cb)
		{
			inner = cb;
			currentDocument = null;
			currentDocHeader = null;
			currentDocTrailer = null;
			currentStatement = null;
			currentStaData = null;
			collect = false;
			currentMovements = null;
			currentMov = null;
		}

		public int BcNrFromSwift(string swift)
		{
			return inner?.BcNrFromSwift(swift) ?? 0;
		}

		public Iso20022.Attachment FindPictureByReference(string reference, string[] extensions)
		{
			return inner?.FindPictureByReference(reference, extensions);
		}

		/// <summary>
		/// A part for the same account that has the same sequence numbers and no opening balance is
		/// merged into the buffered statement; anything else flushes the buffer first. For example,
		/// part A (account X, seq 5, opening balance) followed by part B (X, seq 5, no opening
		/// balance) gives one statement whose OtherIds holds B's UniqueId, with both parts'
		/// balances and concatenated bytes.
		/// </summary>
		public void Statement(Iso20022.AccountStatement sta, byte[] data)
		{
			collect = true;
			currentMov = null;

			if (currentStatement == null)
			{
				currentStatement = sta;
				currentStaData = data;
				currentMovements = new List<MovementPlusDetails>();
				return;
			}

			if (AreSameAccounts(sta.Acc, currentStatement.Acc))
			{
				if (sta.Balances.Any(x => x.Type.Code == BalanceTypeCode.PreviouslyClosedBooked || x.Type.Code == BalanceTypeCode.OpeningBooked) ||
					sta.ElectronicSequenceNumber != currentStatement.ElectronicSequenceNumber || sta.LegalSequnceNumber != currentStatement.LegalSequnceNumber)
				{
					FinalizeStatement();
					currentStatement = sta;
					currentStaData = data;
					currentMovements = new List<MovementPlusDetails>();
					return;
				}

				// Dataformat says these values can only be added if account, sequence numbers and unique ids are the same.
				// Since we MUST have an opening balance in our statements we assume that any statement that has an opening balance goes into a new statement.

				// File Entry reference
				if (currentStatement.OtherIds == null)
				{
					currentStatement.OtherIds = new List<string>();
				}
				currentStatement.OtherIds.Add(sta.UniqueId);

				// Balances
				currentStatement.Balances.AddRange(sta.Balances);

				// Optional information
				if (currentStatement.AddtionalInfo.IsNullOrWhiteSpace())
				{
					currentStatement.AddtionalInfo = sta.AddtionalInfo;
				}

				// Creation date
				if (currentStatement.CreatedAt == DateTime.MinValue)
				{
					currentStatement.CreatedAt = sta.CreatedAt;
				}

				// Date range
				if (currentStatement.FromToDate == null)
				{
					currentStatement.FromToDate = sta.FromToDate;
				}
				else if (sta.FromToDate != null)
				{
					// The merged period is widened to cover both parts: 1–10 merged with 5–15
					// becomes 1–15.
					if (currentStatement.FromToDate.FromDateTime > sta.FromToDate.FromDateTime)
					{
						currentStatement.FromToDate.FromDateTime = sta.FromToDate.FromDateTime;
					}
					if (currentStatement.FromToDate.ToDateTime < sta.FromToDate.ToDateTime)
					{
						currentStatement.FromToDate.ToDateTime = sta.FromToDate.ToDateTime;
					}
				}

				// Identification
				if (currentStatement.Id.IsNullOrWhiteSpace())
				{
					currentStatement.Id = sta.Id;
				}

				// Related Account
				if (currentStatement.ReleatedAccount == null)
				{
					currentStatement.ReleatedAccount = sta.ReleatedAccount;
				}

				// Summary
				if (currentStatement.Summary == null)
				{
					currentStatement.Summary = sta.Summary;
				}
				else
				{
					currentStatement.Summary.Merge(sta.Summary);
				}

				// Append data
				using (var ms = new MemoryStream())
				{
					// Either byte array may be null; the existing bytes come first, so the
					// forwarded data follows the parts' arrival order.
					if (currentStaData != null)
					{
						ms.Write(currentStaData, 0, currentStaData.Length);
					}
					if (data != null)
					{
						ms.Write(data, 0, data.Length);
					}
					currentStaData = ms.ToArray();
				}
			}
			else
			{
				// A different account always closes the buffered statement before the new one is
				// buffered.
				FinalizeStatement();
				currentStatement = sta;
				currentStaData = data;
				currentMovements = new List<MovementPlusDetails>();
			}
		}

		public void AccountReport(Iso20022.AccountStatement rpt, byte[] data)
		{
			// Collect is cleared before anything is forwarded, so the movements that follow a
			// report reach inner directly instead of being attached to a buffered statement.
			collect = false;
			ForwardDocument();
			inner?.AccountReport(rpt, data);
		}

		public void CreditDebitNotification(Iso20022.AccountStatement n, byte[] data)
		{
			collect = false;
			ForwardDocument();
			inner?.CreditDebitNotification(n, data);
		}

		public void Document(Iso20022.StatementDocument d, byte[] header, byte[] trailer)
		{
			// With documents A, B and C in turn, A stays current, B is held as skipped, and C then
			// replaces B; A takes B's trailer and B's header is dropped.
			if (currentDocument == null)
			{
				currentDocument = d;
				currentDocHeader = header;
				currentDocTrailer = trailer;
			}
			else if (skippedDocument == null)
			{
				skippedDocument = d;
				skippedDocHeader = header;
				skippedDocTrailer = trailer;
			}
			else
			{
				// Ignore header, keep new trailer
				currentDocTrailer = skippedDocTrailer;
				skippedDocument = d;
				skippedDocHeader = header;
				skippedDocTrailer = trailer;
			}
		}

		/// <summary>
		/// Reports and notifications are not buffered: their document goes to inner before them,
		/// unless a buffered statement still holds it.
		/// </summary>
		private void ForwardDocument()
		{
			// While a statement is buffered, the document is not forwarded here; FinalizeStatement
			// sends it ahead of that statement instead.
			if (currentStatement == null && currentDocument != null)
			{
				inner?.Document(currentDocument, currentDocHeader, currentDocTrailer);
				currentDocument = skippedDocument;
				currentDocHeader = skippedDocHeader;
				currentDocTrailer = skippedDocTrailer;
				skippedDocument = null;
				skippedDocHeader = null;
				skippedDocTrailer = null;
			}
		}

		public void EndOfFile(List<DataContracts.Error> errorList = null)
		{
			// The trailer of a still-pending skipped document moves onto the current document
			// before the final flush forwards it.
			if (skippedDocument != null)
			{
				currentDocTrailer = skippedDocTrailer;
			}
			FinalizeStatement();
			inner?.EndOfFile(errorList);
		}

		public void Movement(Iso20022.Movement mov, byte[] data)
		{
			// MovementDetails adds to the latest buffered movement; Statement resets currentMov,
			// so after each Statement a Movement has to come before any details.
			if (collect)
			{
				currentMov = new MovementPlusDetails
				{
					Mov = mov,
					Data = data,
					Details = new List<MovDetails>()
				};
				currentMovements.Add(currentMov);
			}
			else
			{
				inner?.Movement(mov, data);
			}
		}

		public void MovementDetails(Iso20022.MovementDetails det, byte[] data)
		{
			if (collect)
			{
				currentMov.Details.Add(new MovDetails
				{
					Det = det,
					Data = data
				});
			}
			else
			{
				inner?.MovementDetails(det, data);
			}
		}

		/// <summary>
		/// Currencies must match first. A non-blank, equal left IBAN decides a match; otherwise
		/// Other.Id must be non-blank and equal, and then an equal non-blank BIC, or failing that
		/// an equal non-blank CSI, decides it. For example, two CHF accounts with a blank IBAN,
		/// Other.Id "123" on both, a blank BIC and equal CSIs match.
		/// </summary>
		private bool AreSameAccounts(Iso20022.Account left, Iso20022.Account right)
		{
			if (left.Currency != right.Currency)
			{
				return false;
			}
			if (!left.IBAN.IsNullOrWhiteSpace())
			{
				if (left.IBAN == right.IBAN)
				{
					return true;
				}
			}
			if (!left.Other?.Id.IsNullOrWhiteSpace() ?? false)
			{
				if (left.Other?.Id == right.Other?.Id)
				{
					if (!left.Servicer?.Bic.IsNullOrWhiteSpace() ?? false)
					{
						if (left.Servicer?.Bic == right.Servicer?.Bic)
						{
							return true;
						}
					}
					if (!left.Servicer?.Csi.IsNullOrWhiteSpace() ?? false)
					{
						if (left.Servicer?.Csi == right.Servicer?.Csi)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		private void FinalizeStatement()
		{
			// Both balance checks throw before anything is forwarded, so a statement with neither
			// an opening nor a previously closed booked balance, or with no closing booked
			// balance, never reaches inner.
			if (currentStatement != null)
			{
				// Ensure that we have an opening balance (14-06-22.007R)
				if (!currentStatement.Balances.Any(x => x.Type.Code == BalanceTypeCode.OpeningBooked || x.Type.Code == BalanceTypeCode.PreviouslyClosedBooked))
				{
					throw new Exception("Account statement does not have an opening balance.");
				}
				// Ensure that we have a closing balance (overkill?) (14-06-22.007R)
				if (!currentStatement.Balances.Any(x => x.Type.Code == BalanceTypeCode.ClosingBooked))
				{
					throw new Exception("Account statement does not have a closing balance.");
				}

				if (currentDocument != null)
				{
					inner?.Document(currentDocument, currentDocHeader, currentDocTrailer);
					currentDocument = skippedDocument;
					currentDocHeader = skippedDocHeader;
					currentDocTrailer = skippedDocTrailer;
					skippedDocument = null;
					skippedDocHeader = null;
					skippedDocTrailer = null;
				}

				// According to 14-06-22.007R "ISO2 Statement (camt.053) Format specifications for ISO generated" section 2.3.4.3
				currentStatement.Balances.RemoveAll(x => x.Type.Code == BalanceTypeCode.InterimBooked);
				currentStatement.Balances.RemoveAll(x => x.Type.Code == BalanceTypeCode.InterimAvailable);

				// However many parts were merged, the statement goes out as one final page.
				currentStatement.Pagination = new Iso20022.Pagination
				{
					IsLastPage = true,
					PageNumber = 1
				};

				inner?.Statement(currentStatement, currentStaData);
			}
			// Buffered movements follow their statement, each with its details, in arrival order.
			if (currentMovements != null)
			{
				foreach (var mov in currentMovements)
				{
					inner?.Movement(mov.Mov, mov.Data);
					foreach (var det in mov.Details)
					{
						inner.MovementDetails(det.Det, det.Data);
					}
				}
			}
			currentStatement = null;
			currentStaData = null;
		}
	}
}
