/*
 * Reads a payment file once through the DocumentHandler reader and summarises it: the detected
 * format, a clearing number taken from the debtor side, the payment count, the total amount, two
 * execution-date window flags and a three-level validity. GetPaymentFileAnalyser detects the
 * format from the stream, asks ReaderFactory for a reader and hands it a private
 * MyPaymentCallback, which collects the transactions and any file total the reader reports. Every
 * summary value is then computed from that callback's collected state. If reading fails or no
 * reader is returned, the same values are computed from whatever was collected, with validity
 * capped at ContainsSomeError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.Shared.Core;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Payments;
using SELLAZA.CoreLib;
using System.IO;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using static Sellaza.Welletro.DocumentHandler.FileChecker;
using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	internal class PaymentFileAnalyzer
	{
		/// <summary>
		/// Valid comes only from a completed read. ContainsSomeError means the same content checks
		/// passed but the read threw or no reader was returned. Invalid covers everything else.
		/// </summary>
		internal enum Validity
		{
			Invalid,
			ContainsSomeError,
			Valid
		}

		/// <summary>
		/// Instances come only from GetPaymentFileAnalyser, so each property is set once through an
		/// object initializer.
		/// </summary>
		private PaymentFileAnalyzer()
		{
		}

		internal PaymentFormat Format { get; private set; }
		internal string ValnerelClearingNumber { get; private set; }
		internal int NumberOfPayments { get; private set; }
		internal decimal TotalAmount { get; private set; }
		internal bool ContainsPaymentWithExecutionDate60DaysOrLater { get; private set; }
		internal bool ContainsPaymentWithExecutionDateMoreThan10DaysInThePast { get; private set; }
		internal Validity IsValid { get; private set; }

		internal static PaymentFileAnalyzer GetPaymentFileAnalyser(string filePath)
		{
			// A missing path or a missing file throws to the caller; later failures are logged and
			// turned into a result instead.
			if (string.IsNullOrEmpty(filePath))
				throw new ArgumentNullException("filePath");
			if (!File.Exists(filePath))
				throw new FileNotFoundException(filePath);

			// Declared outside the try so the fallback result can still report the format and
			// whatever the callback gathered before a failure.
			PaymentFormat paymentFormat = PaymentFormat.Undefined;
			MyPaymentCallback myPaymentCallback = new MyPaymentCallback();

			try
			{
				using (var myFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
				{
					// An unrecognised file type maps to Undefined and skips reading, which leads
					// to the fallback result marked Invalid.
					paymentFormat = ToPaymentFormat(new FileChecker().GetFileType(myFileStream));
					if (paymentFormat != PaymentFormat.Undefined)
					{
						var myIso20022Reader = ReaderFactory.GetReader(myFileStream, myPaymentCallback);
						if (myIso20022Reader != null)
						{
							// Reading pushes each transaction and any total into
							// myPaymentCallback; all values below are read from it afterwards.
							myIso20022Reader.ReadStream(myFileStream,true);
							// This is the only place Validity.Valid can be produced. The 0.1M
							// threshold equals what TotalAmount returns for an empty file, so a
							// file without payments fails both the count and the amount test.
							return new PaymentFileAnalyzer
							{
								Format = paymentFormat,
								ValnerelClearingNumber = myPaymentCallback.ValnerelClearingNumber,
								NumberOfPayments = myPaymentCallback.NumberOfPayments,
								TotalAmount = myPaymentCallback.TotalAmount,
								ContainsPaymentWithExecutionDate60DaysOrLater =
									myPaymentCallback.ContainsTransactionWithExecutionDateGreaterThanAllowedExecutionDate(
										LatestAllowedExecutionDateOfPayments),
								ContainsPaymentWithExecutionDateMoreThan10DaysInThePast =
									paymentFormat != PaymentFormat.ESR && // z.B. SQLI dürfen weiterhin alte Execdates enthalten, PaymentCheckingFct.CheckContentOfFile wird dann aber den EsrVal aufrufen, der Execdates zu aktuellsten Devisen ändern wird
									myPaymentCallback.ContainsTransactionWithExecutionDateSmallerThanAllowedExecutionDate(
										EearliestAllowedExecutionDateOfPayments),
								IsValid =
									!string.IsNullOrEmpty(myPaymentCallback.ValnerelClearingNumber) &&
									myPaymentCallback.NumberOfPayments > 0 &&
									myPaymentCallback.TotalAmount > 0.1M &&
									paymentFormat != PaymentFormat.Undefined
										? Validity.Valid
										: Validity.Invalid
							};
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Swallowed after logging so the caller still gets an analyser; transactions
				// collected before the exception stay in the callback.
				Utilities.LogException(ex);
			}

			// Reached when the format is Undefined, the reader is null, or reading threw. With an
			// Undefined format the validity test cannot pass, so ContainsSomeError needs a known
			// format plus collected payments, e.g. a read that threw after several transactions.
			return new PaymentFileAnalyzer
			{
				Format = paymentFormat,
				ValnerelClearingNumber = myPaymentCallback.ValnerelClearingNumber,
				NumberOfPayments = myPaymentCallback.NumberOfPayments,
				TotalAmount = myPaymentCallback.TotalAmount,
				ContainsPaymentWithExecutionDate60DaysOrLater = myPaymentCallback.ContainsTransactionWithExecutionDateGreaterThanAllowedExecutionDate(LatestAllowedExecutionDateOfPayments),
				ContainsPaymentWithExecutionDateMoreThan10DaysInThePast = paymentFormat != PaymentFormat.ESR && // z.B. SQLI dürfen weiterhin alte Execdates enthalten, PaymentCheckingFct.CheckContentOfFile wird dann aber den EsrVal aufrufen, der Execdates zu aktuellsten Devisen ändern wird
				                                                          myPaymentCallback.ContainsTransactionWithExecutionDateSmallerThanAllowedExecutionDate(EearliestAllowedExecutionDateOfPayments),
				IsValid = !string.IsNullOrEmpty(myPaymentCallback.ValnerelClearingNumber) && myPaymentCallback.NumberOfPayments > 0 && myPaymentCallback.TotalAmount > 0.1M && paymentFormat != PaymentFormat.Undefined ? Validity.ContainsSomeError : Validity.Invalid
			};
		}

		/// <summary>
		/// Gives midnight of the day 60 days ahead: at 15:00 on day D it returns D+60 00:00. An
		/// execution date of D+60 at midnight is therefore not later and is not flagged, while D+61
		/// is.
		/// </summary>
		public static DateTime LatestAllowedExecutionDateOfPayments
		{
			get
			{
				var date = DateTime.Now.AddDays(60);
				return new DateTime(date.Year, date.Month, date.Day);
			}
		}

		/// <summary>
		/// Gives midnight ten days back: on day D it returns D-10 00:00. The strict &lt; comparison
		/// lets D-10 pass and flags D-11 or earlier.
		/// </summary>
		public static DateTime EearliestAllowedExecutionDateOfPayments
		{
			get
			{
				var date = DateTime.Now.AddDays(-10);
				return new DateTime(date.Year, date.Month, date.Day);
			}
		}

		/// <summary>
		/// A null file type, or any format not listed, falls through to Undefined.
		/// </summary>
		private static PaymentFormat ToPaymentFormat(FileType fileType)
		{
			if (fileType != null)
			{
				switch (fileType.Format)
				{
					// DocumentHandler's FileChecker names a pain.001 file by its schema (PAIN001 and its DE/AT variants).
					case FileFormat.PAIN001:
					case FileFormat.PAIN001_DE:
					case FileFormat.PAIN001_AT:
					case FileFormat.Iso20022:  // iso 
						return PaymentFormat.Iso;
					case FileFormat.Iso20022Bc:  // iso 
						return PaymentFormat.Bc;

					case FileFormat.Esr:  // esr
						return PaymentFormat.ESR;
				}
			}

			return PaymentFormat.Undefined;
		}

		/// <summary>
		/// Receives reader callbacks during ReadStream and keeps only the transactions and the last
		/// reported total; batch, document and end-of-file notifications are ignored. Derived
		/// values are recomputed on every property access.
		/// </summary>
		private class MyPaymentCallback : IPaymentCallbacks
		{
			internal MyPaymentCallback()
			{
				Transactions = new List<Transaction>();
				TotalValue = null;
			}

			private List<Transaction> Transactions { get; set; }
			private Total TotalValue { get; set; }

			internal string ValnerelClearingNumber
			{
				get
				{
					// Prefers the first transaction whose debtor agent carries a Csi, and falls
					// back to the first debtor account that is a Swiss IBAN only if none does.
					// Either raw value goes through BankClearing before being returned; with
					// neither, the result is empty, which makes the file Invalid.
					if (Transactions.Any(t => t.DebitorAgent != null && !string.IsNullOrEmpty(t.DebitorAgent.Csi)))
					{
						var clearingNo = Transactions.First(t => t.DebitorAgent != null && !string.IsNullOrEmpty(t.DebitorAgent.Csi)).DebitorAgent.Csi;
						return BankClearing.Instance.GetValnerelClearingNo(clearingNo, false);
					}
					if (Transactions.Any(t => !string.IsNullOrEmpty(t.DebitorAccount) && IBANFunc.IsSwissIBAN(t.DebitorAccount)))
					{
						var clearingNo = IBANFunc.ExtractClearing(Transactions.First(t => !string.IsNullOrEmpty(t.DebitorAccount) && IBANFunc.IsSwissIBAN(t.DebitorAccount)).DebitorAccount);
						return BankClearing.Instance.GetValnerelClearingNo(clearingNo, false);
					}
					return string.Empty;
				}
			}

			internal int NumberOfPayments
			{
				get { return Transactions.Count(); }
			}

			internal bool ContainsTransactionWithExecutionDateGreaterThanAllowedExecutionDate(DateTime executionDate)
			{
				// The later-date check applies only when Constants allows 60 days for the derived
				// clearing number; otherwise the result is false. A transaction counts if its
				// ExecutionDate is set and later, or its ValueDate is set and later; MinValue and
				// MaxValue mark an unset ValueDate and are skipped.
				return NeedToCheckTransactionWithLaterExecutionDate && Transactions.Any(r => (r.ExecutionDate != null && r.ExecutionDate > executionDate) || (r.ValueDate != DateTime.MinValue && r.ValueDate != DateTime.MaxValue && r.ValueDate > executionDate));
			}

			public bool ContainsTransactionWithExecutionDateSmallerThanAllowedExecutionDate(DateTime executionDate)
			{
				// Applies the same test as above with the comparison reversed and without the
				// clearing-number condition.
				return Transactions.Any(r => (r.ExecutionDate != null && r.ExecutionDate < executionDate) || (r.ValueDate != DateTime.MinValue && r.ValueDate != DateTime.MaxValue && r.ValueDate < executionDate));
			}

			private bool NeedToCheckTransactionWithLaterExecutionDate
			{
				get { return Constants.IsFinancialInstitutionOnlyAllow60DaysPayment(ValnerelClearingNumber); }
			}

			internal decimal TotalAmount
			{
				get
				{
					// A total reported by the reader takes precedence over summing the
					// transactions. Without one, an empty list yields 0.1M, which does not exceed
					// the validity threshold; otherwise the amounts are summed, e.g. 40.00 and
					// 60.50 give 100.50.
					if (TotalValue == null)
					{
						if(!Transactions.Any())
							return 0.1M;
						return Transactions.Sum(t => t.Amount);
					}
					return TotalValue.TotalAmount;
				}
			}

            // IPaymentCallbacks
            public void Batch(PaymentBatchInformation b, byte[] data)
            {
            }

            /// <summary>
            /// Every transaction-bearing callback, including both Payment overloads, funnels here,
            /// so each transaction counts once in NumberOfPayments.
            /// </summary>
            private void AddTransaction(Transaction t)
			{
				Transactions.Add(t);
			}

            // IPaymentCallbacks
            public void ChequeOrder(Transaction t, byte[] data)
            {
                AddTransaction(t);
            }

            // IPaymentCallbacks
            public void ChIntPayment(Transaction t, Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.PaymentCountry c, byte[] data)
            {
                AddTransaction(t);
            }

            // IPaymentCallbacks
            public void Document(PaymentDocument d, byte[] data)
			{

			}

            // IPaymentCallbacks
            public void EsrPayment(Transaction t, byte[] data)
            {
                AddTransaction(t);
            }

            // IPaymentCallbacks
            public void IntPaymentSepa(Transaction t, byte[] data)
            {
                AddTransaction(t);
            }

            // IPaymentCallbacks
            public void MoneyOrder(Transaction t, byte[] data)
            {
                AddTransaction(t);
            }

            // IPaymentCallbacks
            public void Payment(Transaction t, byte[] data)
            {
                AddTransaction(t);
            }

            // IPaymentCallbacks
            public void PcPayment(Transaction t, byte[] data)
            {
                AddTransaction(t);
            }

            // IPaymentCallbacks
            public void Total(Total t, byte[] data)
            {
                // Overwrites any earlier total, so when several Total callbacks arrive the last
                // one is used.
                TotalValue = t;
            }

            // IPaymentCallbacks
            public void Payment(Transaction t, byte[] data, bool? isSepa = null)
            {
                AddTransaction(t);
            }

			// IPaymentCallbacks
			public void EndOfFile(List<Sellaza.Welletro.DocumentHandler.DataContracts.Error> errorList = null)
			{ }
		}
	}
}
