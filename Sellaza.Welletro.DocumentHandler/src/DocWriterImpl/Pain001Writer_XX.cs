/*
 * Builds a pain.001 credit-transfer XML document from payment callbacks. Document fills the group
 * header and leaves NbOfTxs and CtrlSum empty. Each payment callback forwards to the subclass's
 * Payment. Subclasses build blocks with BuildPaymentInformation, then BuildTransactionInformation,
 * which adds to the shared transaction count and total. Total checks the caller's total against
 * that sum, fills the empty totals, adjusts namespaces and writes the output, so Document must
 * come first and Total last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Resources;
using Sellaza.Welletro.DocumentHandler.Schemas;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
	internal abstract class Pain001Writer_XX : Pain00xWriter, IPaymentCallbacks
	{
		/// <summary>
		/// Supplies the message id in Document, where it is dereferenced without a null check, so
		/// it has to be set before Document runs.
		/// </summary>
		protected IPaymentInfo callback;

		protected PaymentProtocol Protocol;

		/// <summary>
		/// Element name passed to Iso20022Writer.WriteParty when the debtor party is written.
		/// </summary>
		protected string bicOrBeiElemName;

		protected string bicElemName;

		protected SchemaPayment schema;

		public Pain001Writer_XX(Stream output, SchemaPayment schema, SchemaHelper.SchemaInfo schemaInfo, string frameElementName)
			: base(output, schemaInfo, frameElementName)
		{
			this.schema = schema;
			// Pain00109 names the agent's BIC element "BICFI"; every other schema value uses
			// "BIC".
			bicElemName = ((schema == SchemaPayment.Pain00109) ? "BICFI" : "BIC");
		}

		public abstract void Payment(Transaction t, byte[] data, bool? isSepa = null);

		public abstract bool IsValidIban(string value);

		public abstract bool IsValidBic(string value);

		public virtual void Document(PaymentDocument d, byte[] data)
		{
			// Starts each document with an empty set of payment-information entries, so none are
			// carried over from an earlier document.
			pmntInfos.Clear();
			var identifierPainDocument = new IdentifierPainDocument();
			// A readable identifier keeps its MsgId. If the MsgId is blank, or the identifier
			// can't be read, the callback is asked, and a 32-hex-digit GUID ("N" format) is the
			// last fallback. The result is serialized back into d.Identifier so the caller can see
			// which id was used.
			if (identifierPainDocument.Deserialize(d.Identifier))
			{
				if (identifierPainDocument.MsgId.IsNullOrWhiteSpace())
				{
					identifierPainDocument.MsgId = callback.MsgId(d);
				}
				if (identifierPainDocument.MsgId.IsNullOrWhiteSpace())
				{
					identifierPainDocument.MsgId = Guid.NewGuid().ToString("N");
				}
				d.Identifier = identifierPainDocument.Serialize(d.Identifier);
			}
			else
			{
				identifierPainDocument.MsgId = callback.MsgId(d);
				if (identifierPainDocument.MsgId.IsNullOrWhiteSpace())
				{
					identifierPainDocument.MsgId = Guid.NewGuid().ToString("N");
				}
				d.Identifier = identifierPainDocument.Serialize(d.Identifier);
			}
			// MsgId is limited to 35 characters; longer ids are cut.
			grpHdr.Add(new XElement("MsgId", identifierPainDocument.MsgId.Cut(35)));
			// DateTime.MinValue counts as "not set" and is replaced by local now, which is also
			// stored back on the document.
			if (d.CreatedAt == DateTime.MinValue)
			{
				d.CreatedAt = DateTime.Now;
			}
			// "s" gives yyyy-MM-ddTHH:mm:ss with no time-zone offset.
			grpHdr.Add(new XElement("CreDtTm", d.CreatedAt.ToString("s")));
			// Left empty here; Total fills both once every transaction has been counted.
			nbOfTxs = new XElement("NbOfTxs");
			grpHdr.Add(nbOfTxs);
			ctrlSum = new XElement("CtrlSum");
			grpHdr.Add(ctrlSum);
			XElement initgPty = new XElement("InitgPty");
			if (d.Initiator != null && !d.Initiator.Name.IsNullOrWhiteSpace())
			{
				initgPty.Add(new XElement("Nm", d.Initiator.Name.ConvertToIso20022().Cut(70)));
			}
			else
			{
				initgPty.Add(new XElement("Nm", "UNKNOWN"));
			}
			grpHdr.Add(initgPty);
			// Resets the running count and sum that BuildTransactionInformation adds to and Total
			// checks.
			numberOfTransactions = 0;
			totalAmount = 0m;
		}

		public virtual void Batch(PaymentBatchInformation b, byte[] data)
		{
		}

		/// <summary>
		/// The country argument is ignored; every payment kind below goes through the same abstract
		/// Payment.
		/// </summary>
		public virtual void ChIntPayment(Transaction t, PaymentCountry c, byte[] data)
		{
			Payment(t, data);
		}

		public virtual void PcPayment(Transaction t, byte[] data)
		{
			Payment(t, data);
		}

		public virtual void ChequeOrder(Transaction t, byte[] data)
		{
			Payment(t, data);
		}

		public virtual void EsrPayment(Transaction t, byte[] data)
		{
			Payment(t, data);
		}

		public virtual void IntPaymentSepa(Transaction t, byte[] data)
		{
			Payment(t, data);
		}

		public virtual void MoneyOrder(Transaction t, byte[] data)
		{
			Payment(t, data);
		}

		public virtual void Total(Total t, byte[] data)
		{
			if (writeBLvlSum)
			{
				// Writes each payment-information block's own count and sum into the placeholders
				// that BuildPaymentInformation created for it.
				foreach (BLvlCtrlSumNbrOfTrx item in bLvlSumList)
				{
					item.NbOfTrx.Add(item.NbOfTrxCalc.ToString());
					item.CtrlSum.Add(item.CtrlSumCalc.ToStringWithPoint(2));
				}
			}
			decimal totalAmount = t.TotalAmount;
			// Example: a caller total of 100.00 against an accumulated 99.50 throws here, so
			// WriteOutputStream is never reached and nothing is written.
			if (totalAmount != this.totalAmount)
			{
				throw new Exception($"Total amount has a wrong value. Expected[{this.totalAmount}], Passes[{totalAmount}]");
			}
			nbOfTxs.Add(numberOfTransactions.ToString());
			ctrlSum.Add(this.totalAmount.ToStringWithPoint(2));
			// Every descendant gets the namespace fix before serialization.
			foreach (XElement element in root.Descendants())
			{
				FixNameSpace(element, xmlns);
			}
			WriteOutputStream();
		}

		public virtual void EndOfFile(List<Error> errorList = null)
		{
		}

		/// <summary>
		/// Builds a candidate PmtInf for t and lets GetOrCreatePmntInf return either it or an
		/// existing block. With block-level sums on, it also selects curBLvlSum, so it must run
		/// before BuildTransactionInformation for the same transaction.
		/// </summary>
		public virtual XElement BuildPaymentInformation(Transaction t, XElement paymentTypeInformation = null)
		{
			XElement dbtrElement = null;
			XElement pmtInf = new XElement("PmtInf");
			pmtInf.Add(new XElement("PmtMtd", "TRF"));
			if (t.BatchBooking.HasValue)
			{
				pmtInf.Add(new XElement("BtchBookg", t.BatchBooking.Value ? "true" : "false"));
			}
			// Created on every call but kept only if no entry with the same PmtInfId exists yet.
			BLvlCtrlSumNbrOfTrx bLvlCtrlSumNbrOfTrx = new BLvlCtrlSumNbrOfTrx();
			if (writeBLvlSum)
			{
				bLvlCtrlSumNbrOfTrx.NbOfTrx = new XElement("NbOfTxs");
				pmtInf.Add(bLvlCtrlSumNbrOfTrx.NbOfTrx);
				bLvlCtrlSumNbrOfTrx.CtrlSum = new XElement("CtrlSum");
				pmtInf.Add(bLvlCtrlSumNbrOfTrx.CtrlSum);
			}
			if (paymentTypeInformation != null)
			{
				pmtInf.Add(paymentTypeInformation);
			}
			if (schema == SchemaPayment.Pain00109)
			{
				// For Pain00109, a value date at exactly midnight gives Dt with the date only; any
				// other time of day gives DtTm with the full timestamp.
				XElement content = ((!(t.ValueDate.TimeOfDay == new TimeSpan(0, 0, 0))) ? new XElement("DtTm", t.ValueDate.ToString("s")) : new XElement("Dt", t.ValueDate.ToString("yyyy-MM-dd")));
				pmtInf.Add(new XElement("ReqdExctnDt", content));
			}
			else
			{
				pmtInf.Add(new XElement("ReqdExctnDt", t.ValueDate.ToString("yyyy-MM-dd")));
			}
			// Debtor and debtor name are required before the party is written; a missing one
			// aborts the whole build with an exception.
			if (t.Debitor == null || t.Debitor.Name.IsNullOrWhiteSpace())
			{
				throw new Exception("Debitor name must be specified.");
			}
			Iso20022Writer.WriteParty("Dbtr", t.Debitor, pmtInf, bicOrBeiElemName, true);
			if (!IsValidIban(t.DebitorAccount))
			{
				throw new Exception($"Debitor account must be a valid IBAN [{(t.DebitorAccount.IsNullOrWhiteSpace() ? "null" : t.DebitorAccount)}].");
			}
			// The IBAN is written in technical form: no spaces, upper case.
			dbtrElement = new XElement("DbtrAcct", new XElement("Id", new XElement("IBAN", GetTechnicalFormatIban(t.DebitorAccount))));
			if (!string.IsNullOrEmpty(t.DebitorAccountCurrency))
			{
				dbtrElement.Add(new XElement("Ccy", t.DebitorAccountCurrency));
			}
			pmtInf.Add(dbtrElement);
			dbtrElement = new XElement("DbtrAgt");
			XElement finInstnId = new XElement("FinInstnId");
			// A BIC, when given, must pass the subclass check and is written upper case. Without
			// one, the agent is written as Othr/Id "NOTPROVIDED".
			if (t.DebitorAgent != null && !t.DebitorAgent.Bic.IsNullOrWhiteSpace())
			{
				if (!IsValidBic(t.DebitorAgent.Bic))
				{
					throw new Exception($"BIC of debitor agent is not valid [{t.DebitorAgent.Bic}].");
				}
				finInstnId.Add(new XElement(bicElemName, t.DebitorAgent.Bic.ConvertToIso20022().ToUpper()));
			}
			else
			{
				finInstnId.Add(new XElement("Othr", new XElement("Id", "NOTPROVIDED")));
			}
			dbtrElement.Add(finInstnId);
			pmtInf.Add(dbtrElement);
			Iso20022Writer.WriteChargeBearer(t.ChargeBearer, pmtInf);
			XElement existingOrNewPmtInf = GetOrCreatePmntInf(pmtInf, t);
			if (writeBLvlSum)
			{
				IdentifierPainTransaction identifierPainTransaction = new IdentifierPainTransaction();
				identifierPainTransaction.Deserialize(t.Identifier);
				// Matches on the PmtInfId read from the transaction identifier, so transactions
				// with equal ids share one counter.
				BLvlCtrlSumNbrOfTrx existingBLvlSum = bLvlSumList.Where((BLvlCtrlSumNbrOfTrx x) => x.PmntInfId == identifierPainTransaction.PmtInfId).FirstOrDefault();
				if (existingBLvlSum == null)
				{
					bLvlCtrlSumNbrOfTrx.PmntInfId = identifierPainTransaction.PmtInfId;
					bLvlSumList.Add(bLvlCtrlSumNbrOfTrx);
					curBLvlSum = bLvlCtrlSumNbrOfTrx;
					return existingOrNewPmtInf;
				}
				curBLvlSum = existingBLvlSum;
			}
			return existingOrNewPmtInf;
		}

		public virtual XElement BuildTransactionInformation(Transaction t)
		{
			XElement cdtTrfTxInf = new XElement("CdtTrfTxInf");
			XElement pmtId = new XElement("PmtId");
			cdtTrfTxInf.Add(pmtId);
			IdentifierPainTransaction identifierPainTransaction = new IdentifierPainTransaction();
			identifierPainTransaction.Deserialize(t.Identifier);
			if (!identifierPainTransaction.InstrId.IsNullOrWhiteSpace())
			{
				pmtId.Add(new XElement("InstrId", identifierPainTransaction.InstrId.Cut(35)));
			}
			// A generated EndToEndId is written back to t, so the caller sees the same value as
			// the XML.
			if (t.EndToEndId.IsNullOrWhiteSpace())
			{
				t.EndToEndId = GetEndToEndId();
			}
			pmtId.Add(new XElement("EndToEndId", t.EndToEndId.Cut(35)));
			decimal amount = t.Amount;
			// These running totals are what Total later compares against t.TotalAmount.
			totalAmount += amount;
			numberOfTransactions++;
			string value;
			// Currencies with no minor unit are formatted with zero decimal places; all others use
			// two.
			if (Iso20022Writer.IsZeroDecimalCurrency(t.Currency))
			{
				value = amount.ToStringWithPoint(0);
			}
			else
			{
				value = amount.ToStringWithPoint(2);
			}
			XElement instdAmt = new XElement("InstdAmt", value);
			instdAmt.Add(new XAttribute("Ccy", t.Currency));
			cdtTrfTxInf.Add(new XElement("Amt", instdAmt));
			if (writeBLvlSum)
			{
				// Relies on curBLvlSum having been chosen by a preceding BuildPaymentInformation
				// call.
				curBLvlSum.NbOfTrxCalc++;
				curBLvlSum.CtrlSumCalc += t.Amount;
			}
			return cdtTrfTxInf;
		}

		public virtual XElement GetPaymentTypeInformationB(Transaction t, string localInstrumentCd = "", string localInstrumentPrtry = "")
		{
			// If only Purpose is set and its description also names a CategoryPurposeCode, that
			// code is stored on t as the category purpose.
			if (t.Purpose.HasValue && !t.CategoryPurpose.HasValue && EnumsExtensions.TryParseByDescription<CategoryPurposeCode>(EnumsExtensions.GetEnumDescription(t.Purpose.Value, null), out var result))
			{
				t.CategoryPurpose = result;
			}
			// An empty service level defaults to "SEPA" and is stored on t. A whitespace-only
			// value is kept unchanged and skips the SEPA checks.
			if (string.IsNullOrEmpty(t.ServiceLevel))
			{
				t.ServiceLevel = "SEPA";
			}
			XElement pmtTpInf = new XElement("PmtTpInf");
			if (t.ServiceLevel.ToUpper() == "SEPA")
			{
				string creditorAccount = t.CreditorAccount;
				if (creditorAccount.IsNullOrWhiteSpace())
				{
					throw new Exception("SEPA validation failed. Creditor IBAN has be to provided.");
				}
				if (!Account.IsValidBankAccount(creditorAccount))
				{
					throw new Exception("SEPA validation failed. Creditor account is not an valid IBAN.");
				}
				// The first two characters of the creditor account are taken as the country code,
				// after the account has passed the IBAN check.
				if (!SepaData.IsSepaCountry(t.CreditorAccount.Substring(0, 2)))
				{
					throw new Exception(string.Format("SEPA validation failed. Creditor account is not from a SEPA country. [{0}]", t.CreditorAccount));
				}
			}
			if (t.Priority == PaymentPriority.Express)
			{
				pmtTpInf.Add(new XElement("InstrPrty", "HIGH"));
			}
			if (!t.ServiceLevel.IsNullOrWhiteSpace())
			{
				pmtTpInf.Add(new XElement("SvcLvl", new XElement("Cd", t.ServiceLevel)));
			}
			// A local-instrument code takes precedence; the proprietary value is used only when no
			// code is given.
			if (!string.IsNullOrWhiteSpace(localInstrumentCd))
			{
				pmtTpInf.Add(new XElement("LclInstrm", new XElement("Cd", localInstrumentCd)));
			}
			else if (!string.IsNullOrWhiteSpace(localInstrumentPrtry))
			{
				pmtTpInf.Add(new XElement("LclInstrm", new XElement("Prtry", localInstrumentPrtry)));
			}
			// Proprietary is never written as a CtgyPurp code.
			if (t.CategoryPurpose.HasValue && t.CategoryPurpose != CategoryPurposeCode.Proprietary)
			{
				pmtTpInf.Add(new XElement("CtgyPurp", new XElement("Cd", t.CategoryPurpose.GetEnumDescription(""))));
			}
			// Returning null lets BuildPaymentInformation leave PmtTpInf out entirely.
			if (pmtTpInf.IsEmpty)
			{
				return null;
			}
			return pmtTpInf;
		}

		public virtual string GetTechnicalFormatIban(string value)
		{
			// Example: "ch93 0076 2011" becomes "CH9300762011".
			return value.RemoveSpaces().ToUpper();
		}
	}
}
