/*
 * Builds an ISO 20022 customer credit transfer initiation with root CstmrCdtTrfInitn on top of
 * Pain001Writer_XX, adding one transaction per Payment call. Payment gets a payment-information
 * block from BuildPaymentInformation, which forces the charge bearer, and passes the transaction's
 * local instrument code and proprietary value into the payment type information. It then appends
 * and fills a transaction element. The FI variant of the 001.003.03 schema switches party
 * identifiers to AnyBIC. IsValidBic decides whether a creditor agent is written, and a creditor
 * account that fails IsValidIban throws.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Schemas;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    class Pain001Writer_DE : Pain001Writer_XX
    {
        /// <summary>
        /// The schema enum selects the schema info handed to the base. A null protocol becomes an
        /// empty PaymentProtocol, so Protocol is set after construction.
        /// </summary>
        public Pain001Writer_DE(System.IO.Stream output, PaymentProtocol protocol, IPaymentInfo cb, SchemaPayment schema)
            : base(output, schema, SchemaHelper.GetSchemaInfo(schema), "CstmrCdtTrfInitn")
        {
            callback = cb;
            if (protocol != null) Protocol = protocol;
            else Protocol = new PaymentProtocol(); // Protocol Data
            writeBLvlSum = true;
            // Only the Pain_001_003_03_SEPA_FI schema renames the party BIC/BEI element to AnyBIC.
            // This changes every WriteParty call in Payment, but not the creditor agent, which
            // uses bicElemName.
            if (schema == SchemaPayment.Pain_001_003_03_SEPA_FI) bicOrBeiElemName = "AnyBIC";
        }

        // Creates a single credit transfer element which represents one payment transaction
        public override void Payment(Transaction t, byte[] data, bool? isSepa = null)
        {
	        XElement creditorAgent;
	        // When the transaction has no LocalInstrument, the ?. operators make both local
	        // instrument arguments null. The code is cast to Enum so that its description text is
	        // passed on.
	        var paymentInformation = BuildPaymentInformation(t,
                GetPaymentTypeInformationB(t, ((Enum)t.LocalInstrument?.Code).GetEnumDescription(), t.LocalInstrument?.Proprietary));
            var creditTransfer = BuildTransactionInformation(t);

            // The transaction element is attached first and then filled. Its children are added in
            // the sequence below, which is the element order of the output.
            paymentInformation.Add(creditTransfer);

            // --> UltimateDebitor
            Iso20022Writer.WriteParty(
                "UltmtDbtr",
                t.UltimateDebitor,
                creditTransfer,
                bicOrBeiElemName,
                true);
            // An absent or invalid creditor BIC does not stop the payment; CdtrAgt is just not
            // written.
            if ((t.CreditorAgent != null) && IsValidBic(t.CreditorAgent.Bic))
            {
                creditorAgent = new XElement("CdtrAgt");
                var finInstnId = new XElement("FinInstnId");
                // The agent BIC is normalized by ConvertToIso20022, uppercased and written under
                // bicElemName, while parties use bicOrBeiElemName.
                finInstnId.Add(new XElement(bicElemName, t.CreditorAgent.Bic.ConvertToIso20022().ToUpper()));
                creditorAgent.Add(finInstnId);
                creditTransfer.Add(creditorAgent);
            }
            // UltmtDbtr and possibly CdtrAgt are already attached when this throws for a null
            // creditor or a blank creditor name.
            if ((t.Creditor == null) || (t.Creditor.Name.IsNullOrWhiteSpace()))
            {
                throw new Exception("Creditor name must be specified.");
            }

            // --> Creditor data records
            Iso20022Writer.WriteParty("Cdtr", t.Creditor, creditTransfer, bicOrBeiElemName, true);
            // The IBAN is checked and written in its normalized form. A blank account is shown as
            // "null" in the exception message.
            if (!IsValidIban(t.CreditorAccount)) throw new Exception(string.Format("Creditor account must be a valid IBAN [{0}].", t.CreditorAccount.IsNullOrWhiteSpace() ? "null" : t.CreditorAccount));
            // -_-> Creditor account (IBAN)
            creditorAgent = new XElement("CdtrAcct",
                new XElement("Id", new XElement("IBAN", GetTechnicalFormatIban(t.CreditorAccount))));
            creditTransfer.Add(creditorAgent);
            // -_-> UltCreditor
            Iso20022Writer.WriteParty("UltmtCdtr", t.UltimateCreditor, creditTransfer, bicOrBeiElemName, true);

            // --> Purpose
            if (t.Purpose != null)
            {
                creditTransfer.Add(new XElement("Purp", new XElement("Cd", t.Purpose.GetEnumDescription())));
            }

            // --> Remittance Information (unstructured)
            if (t.PaymentReason != null && t.PaymentReason.GetType() == typeof(PaymentInformationUnstructured))
            {
                creditorAgent = t.PaymentReason.Accept(new Iso20022Writer(), 140);
                if ((creditorAgent != null) && (!creditorAgent.IsEmpty)) creditTransfer.Add(new XElement("RmtInf", creditorAgent));
            }
        }

        public override XElement BuildPaymentInformation(
            Transaction t, XElement paymentTypeInformation = null)
        {
            // Any service level is accepted here. The only change is that the charge bearer on the
            // caller's transaction object is overwritten before the base builds the block.
            t.ChargeBearer = Enums.Expenses.ServiceLevel;
            return base.BuildPaymentInformation(t, paymentTypeInformation);
        }

        // Valid Iban Pattern [CC][0-9]{2,2}[a-zA-Z0-9]{1,30}; numeric characters are not allowed for countries
        public override bool IsValidIban(string value)
        {
            if (value == null) return false;
            // Some customers has IBANs according Swift-Format - without blanks.
            value = GetTechnicalFormatIban(value);
            // The pattern has no anchors, so the normalized value passes if the run of two
            // capitals, two digits and one or more letters or digits appears anywhere in it.
            return Regex.IsMatch(value, @"[A-Z]{2,2}[0-9]{2,2}[a-zA-Z0-9]{1,30}");
        }

        // Valid Bic Pattern [A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}
        public override bool IsValidBic(string value)
        {
            if (value == null) return false;
            // Uppercasing lets lowercase input pass the letter classes. The unanchored pattern
            // then needs only a matching eight- or eleven-character run somewhere in the value.
            value = value.ToUpper();
            return Regex.IsMatch(value, @"[A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}");
        }
    }
}
