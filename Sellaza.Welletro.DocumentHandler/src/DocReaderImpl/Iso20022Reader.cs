/*
 * Maps ISO 20022 XML elements onto the DataContracts model: parties, accounts, agents, balances,
 * entry summaries, transaction details with their charges, interest, dates, prices, quantities and
 * tax, plus payment status and mandate blocks. Each reader takes an XElement, pulls child values
 * by path with GetXmlValue or GetXElement(s), and builds one contract object, calling smaller
 * readers for nested blocks. Readers that parse numbers, dates or booleans return a *Result
 * wrapper with a Value and possibly an Error. Each caller copies a child Error into its own result
 * and returns at once, so the first parse failure travels up unchanged. Readers that only copy
 * text return the object directly, and many return null for a null element. No state is shared
 * between calls, and a CdtDbtInd of DBIT turns a parsed amount negative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// Apart from the instance method GetAccountNumber, every member is static, and derived readers
    /// call the protected ones directly. The nested *Result classes pair each contract type with
    /// the Error carried by ErrorResult.
    /// </summary>
    internal class Iso20022Reader
    {
        /// <summary>
        /// Each *Result class adds a typed Value to ErrorResult. Callers check HasError before
        /// trusting Value. Readers assign fields before a failing step, so a result that carries an
        /// Error may still hold a partly filled Value.
        /// </summary>
        public class BalanceResult : ErrorResult
        {
            public Balance Value { get; set; }
        }
        public class TransactionsSummaryResult : ErrorResult
        {
            public TransactionsSummary Value { get; set; }
        }
        public class MandateReleatedInformationResult : ErrorResult
        {
            public MandateReleatedInformation Value { get; set; }
        }
        public class AvailabilityResult : ErrorResult
        {
            public Availability Value { get; set; }
        }
        public class TransactionDetailsResult : ErrorResult
        {
            public TransactionDetails Value { get; set; }
        }
        public class BatchInformationResult : ErrorResult
        {
            public BatchInformation Value { get; set; }
        }
        public class AmountDetailsResult : ErrorResult
        {
            public AmountDetails Value { get; set; }
        }
        public class AmountAndCurrencyXchangeDetailsResult : ErrorResult
        {
            public AmountAndCurrencyXchangeDetails Value { get; set; }
        }
        public class PropAmountAndCurrencyXchangeDetailsResult : ErrorResult
        {
            public PropAmountAndCurrencyXchangeDetails Value { get; set; }
        }
        public class CurrencyExchangeResult : ErrorResult
        {
            public CurrencyExchange Value { get; set; }
        }
        public class TransactionReferenceReportResult : ErrorResult
        {
            public TransactionReferenceReport Value { get; set; }
        }
        public class ChargesInformationResult : ErrorResult
        {
            public ChargesInformation Value { get; set; }
        }
        public class ChargesRecordResult : ErrorResult
        {
            public ChargesRecord Value { get; set; }
        }
        public class TransactionInterestResult : ErrorResult
        {
            public TransactionInterest Value { get; set; }
        }
        public class RelatedDatesResult : ErrorResult
        {
            public RelatedDates Value { get; set; }
        }
        public class PropDateTimeResult : ErrorResult
        {
            public PropDateTime Value { get; set; }
        }
        public class RelatedPriceResult : ErrorResult
        {
            public RelatedPrice Value { get; set; }
        }
        public class PropAmountResult : ErrorResult
        {
            public PropAmount Value { get; set; }
        }
        public class RelatedQuantitiesResult : ErrorResult
        {
            public RelatedQuantities Value { get; set; }
        }
        public class QuantityResult : ErrorResult
        {
            public Quantity Value { get; set; }
        }
        public class PropQuantityResult : ErrorResult
        {
            public PropQuantity Value { get; set; }
        }
        public class TaxResult : ErrorResult
        {
            public Tax Value { get; set; }
        }
        public class AmendmentInformationDetailsResult : ErrorResult
        {
            public AmendmentInformationDetails Value { get; set; }
        }
        public class TaxAmountResult : ErrorResult
        {
            public TaxAmount Value { get; set; }
        }
        public class TaxRecordResult : ErrorResult
        {
            public TaxRecord Value { get; set; }
        }
        public class TaxPeriodResult : ErrorResult
        {
            public TaxPeriod Value { get; set; }
        }
        public class TaxAmountDetailsResult : ErrorResult
        {
            public TaxAmountDetails Value { get; set; }
        }
        public class NumberOfTransactionsPerStatusResult : ErrorResult
        {
            public NumberOfTransactionsPerStatus Value { get; set; }
        }
        /// <summary>
        /// Returned by GetNumberOfTransactionsStates, which gives null rather than an empty list
        /// when no NbOfTxsPerSts children exist.
        /// </summary>
        public class NumberOfTransactionsPerStatusListResult : ErrorResult
        {
            public List<NumberOfTransactionsPerStatus> Value { get; set; }
        }
        /// <summary>
        /// Returned by GetPaymentTransactionInformations, which gives null when the element has no
        /// TxInfAndSts children.
        /// </summary>
        public class PaymentTransactionInformationListResult : ErrorResult
        {
            public List<PaymentTransactionInformation> Value { get; set; }
        }

        /// <summary>
        /// Reads a postal address block and returns null for a null element. When AdrTp is missing
        /// or TryParseByDescription cannot match it, the type falls back to
        /// AddressType.PostalAddress.
        /// </summary>
        protected static PostalAddress GetAddress(XElement xElem)
        {
            if (xElem == null) return null;

            AddressType addressType;
            if (!TryParseByDescription(xElem.GetXmlValue("AdrTp"), out addressType))
                addressType = AddressType.PostalAddress;

            // The two post-office-box fields are always set to empty strings rather than read from
            // the XML. AddressLines gathers the AdrLine values through the plural GetXmlValues.
            return new PostalAddress
            {
                Type = addressType,
                Department = xElem.GetXmlValue("Dept"),
                SubDepartment = xElem.GetXmlValue("SubDept"),
                Street = xElem.GetXmlValue("StrtNm"),
                BuildingNumber = xElem.GetXmlValue("BldgNb"),
                PostOfficeBox = "",
                PostOfficeBoxNumber = "",
                Zip = xElem.GetXmlValue("PstCd"),
                City = xElem.GetXmlValue("TwnNm"),
                CountrySubDivision = xElem.GetXmlValue("CtrySubDvsn"),
                Country = xElem.GetXmlValue("Ctry"),
                AddressLines = xElem.GetXmlValues("AdrLine")
            };
        }
        /// <summary>
        /// Builds a Party from Nm, PstlAdr, the identification under Id, CtryOfRes and CtctDtls. A
        /// null element gives null. Only Nm and the address are set in the initializer; the rest is
        /// filled step by step below.
        /// </summary>
        protected static Party GetParty(XElement xElem)
        {
            if (xElem == null) return null;

            var pty = new Party()
            {
                Name = xElem.GetXmlValue("Nm"),
                Address = GetAddress(xElem.GetXElement("PstlAdr"))
            };

            // An organisation id takes precedence. The private-id branch runs only when Id/OrgId
            // is absent, so an element carrying both ids yields an OrganizationIdentification and
            // the PrvtId data is dropped.
            var idElem = xElem.GetXElement("Id/OrgId");

            string contactDetailsName, contactDetailsOther;

            if (idElem != null)
            {
                // AnyBIC is preferred, and BICOrBEI is read only when AnyBIC is blank, so either
                // tag name ends up in BicOrBei. The Othr children become a list through
                // GetIdentifications, or null when there are none.
                var bic = idElem.GetXmlValue("AnyBIC");
                if (bic.IsNullOrWhiteSpace())
                    bic = idElem.GetXmlValue("BICOrBEI");

                pty.Id = new OrganizationIdentification
                {
                    BicOrBei = bic,
                    Other = GetIdentifications(idElem.GetXElements("Othr"))
                };
            }
            else
            {
                idElem = xElem.GetXElement("Id/PrvtId");

                if (idElem != null)
                {
                    var prvtId = new PrivateIdentification();

                    var strDate = idElem.GetXmlValue("DtAndPlcOfBirth/BirthDt");

                    // BirthDt is converted only when it has text. Convert.ToDateTime throws a
                    // FormatException on text it cannot parse, so a malformed birth date escapes
                    // as an exception instead of an Error result.
                    if (!strDate.IsNullOrWhiteSpace())
                        prvtId.BirthDate = Convert.ToDateTime(strDate);

                    prvtId.CityOfBirth = idElem.GetXmlValue("DtAndPlcOfBirth/CityOfBirth");

                    prvtId.ProvinceOfBirth = idElem.GetXmlValue("DtAndPlcOfBirth/PrvcOfBirth");

                    prvtId.CountryOfBirth = idElem.GetXmlValue("DtAndPlcOfBirth/CtryOfBirth");

                    prvtId.Other = GetIdentifications(idElem.GetXElements("Othr"));

                    pty.Id = prvtId;
                }
            }

            pty.CountryOfResidence = xElem.GetXmlValue("CtryOfRes");

            contactDetailsName = xElem.GetXmlValue("CtctDtls/Nm");
            contactDetailsOther = xElem.GetXmlValue("CtctDtls/Othr");

            // ContactDetails stays null unless Nm or Othr under CtctDtls has text. Each part is
            // then copied only when it is non-blank, so a block with just a name leaves Other at
            // its default.
            if (!contactDetailsName.IsNullOrWhiteSpace()
                || !contactDetailsOther.IsNullOrWhiteSpace())
            {
                pty.ContactDetails = new NameOther();

                if (!contactDetailsName.IsNullOrWhiteSpace())
                    pty.ContactDetails.Name = contactDetailsName;

                if (!contactDetailsOther.IsNullOrWhiteSpace())
                    pty.ContactDetails.Other = contactDetailsOther;
            }

            return pty;
        }
        /// <summary>
        /// Fills an existing InitiatingParty in place, using the same identification and contact
        /// rules as GetParty but without a postal address. Passing the target lets
        /// GetMessageRecipient reuse it for a MessageRecipient. GetInitParty and
        /// GetMessageRecipient check xElem for null before calling.
        /// </summary>
        protected static void FillInitParty(XElement xElem, InitiatingParty pty)
        {
            pty.Name = xElem.GetXmlValue("Nm");

            var idElem = xElem.GetXElement("Id/OrgId");

            string contactDetailsName;
            string contactDetailsOther;

            if (idElem != null)
            {
                var bic = idElem.GetXmlValue("AnyBIC");
                if (bic.IsNullOrWhiteSpace())
                    bic = idElem.GetXmlValue("BICOrBEI");

                pty.Id = new OrganizationIdentification
                {
                    BicOrBei = bic,
                    Other = GetIdentifications(idElem.GetXElements("Othr"))
                };
            }
            else
            {
                // Same fallback as in GetParty: the private id is read only when no Id/OrgId
                // exists, and pty.Id is left untouched when neither is present.
                idElem = xElem.GetXElement("Id/PrvtId");

                if (idElem != null)
                {
                    var prvtId = new PrivateIdentification();

                    var strDate = idElem.GetXmlValue("DtAndPlcOfBirth/BirthDt");

                    if (!strDate.IsNullOrWhiteSpace())
                        prvtId.BirthDate = Convert.ToDateTime(strDate);

                    prvtId.CityOfBirth = idElem.GetXmlValue("DtAndPlcOfBirth/CityOfBirth");

                    prvtId.ProvinceOfBirth = idElem.GetXmlValue("DtAndPlcOfBirth/PrvcOfBirth");

                    prvtId.CountryOfBirth = idElem.GetXmlValue("DtAndPlcOfBirth/CtryOfBirth");

                    prvtId.Other = GetIdentifications(idElem.GetXElements("Othr"));

                    pty.Id = prvtId;
                }
            }

            pty.CountryOfResidence = xElem.GetXmlValue("CtryOfRes");

            contactDetailsName = xElem.GetXmlValue("CtctDtls/Nm");
            contactDetailsOther = xElem.GetXmlValue("CtctDtls/Othr");

            // As in GetParty, the NameOther object is created only if at least one contact part
            // has text.
            if (!contactDetailsName.IsNullOrWhiteSpace()
                || !contactDetailsOther.IsNullOrWhiteSpace())
            {
                pty.ContactDetails = new NameOther();

                if (!contactDetailsName.IsNullOrWhiteSpace())
                    pty.ContactDetails.Name = contactDetailsName;

                if (!contactDetailsOther.IsNullOrWhiteSpace())
                    pty.ContactDetails.Other = contactDetailsOther;
            }
        }
        /// <summary>
        /// Reads one generic identification: Id, the scheme as either SchmeNm/Cd or SchmeNm/Prtry,
        /// and Issr. A null element gives null. All four values are copied as text.
        /// </summary>
        protected static Identification<string> GetIdentification(XElement xElem)
        {
            if (xElem == null) return null;

            return new Identification<string>
            {
                Id = xElem.GetXmlValue("Id"),
                SchemeCode = xElem.GetXmlValue("SchmeNm/Cd"),
                SchemeName = xElem.GetXmlValue("SchmeNm/Prtry"),
                Issuer = xElem.GetXmlValue("Issr")
            };
        }
        /// <summary>
        /// Returns null, not an empty list, in three cases: the input is null, the input is empty,
        /// or no element produced an identification. Callers therefore see either null or a
        /// non-empty list.
        /// </summary>
        protected static List<Identification<string>> GetIdentifications(List<XElement> xElements)
        {
            if (xElements == null || xElements.Any() == false) return null;

            var list = new List<Identification<string>>();

            Identification<string> id;

            foreach (var elem in xElements)
            {
                id = GetIdentification(elem);
                if (id != null) list.Add(id);
            }

            return list.Any() ? list : null;
        }
        /// <summary>
        /// Creates a fresh InitiatingParty and lets FillInitParty populate it. A null element gives
        /// null.
        /// </summary>
        protected static InitiatingParty GetInitParty(XElement xElem)
        {
            if (xElem == null) return null;

            var pty = new InitiatingParty();

            FillInitParty(xElem, pty);

            return pty;
        }
        /// <summary>
        /// Adds two things on top of FillInitParty: the postal address and the flat
        /// ContactDetailsName and ContactDetailsOther fields. These flat fields are copied even
        /// when blank, unlike the NameOther object, which FillInitParty builds only when one part
        /// has text.
        /// </summary>
        protected static void FillMessageRecipient(XElement xElem, MessageRecipient r)
        {
            FillInitParty(xElem, r);

            r.Address = GetAddress(xElem.GetXElement("PstlAdr"));

            r.ContactDetailsName = xElem.GetXmlValue("CtctDtls/Nm");
            r.ContactDetailsOther = xElem.GetXmlValue("CtctDtls/Othr");
        }
        /// <summary>
        /// A null element gives null; otherwise a new MessageRecipient is filled through
        /// FillMessageRecipient.
        /// </summary>
        protected static MessageRecipient GetMessageRecipient(XElement xElem)
        {
            if (xElem == null) return null;

            var r = new MessageRecipient();

            FillMessageRecipient(xElem, r);

            return r;
        }
        /// <summary>
        /// A null element gives null; otherwise FillAgent reads the financial institution data into
        /// a new Agent.
        /// </summary>
        protected static Agent GetAgent(XElement xElem)
        {
            if (xElem == null) return null;

            var a = new Agent();

            FillAgent(xElem, a);

            return a;
        }
        /// <summary>
        /// Reads the FinInstnId child of the agent element. It takes the name, the BIC (BICFI
        /// first, BIC when that is blank), the clearing-system member id with its Cd or Prtry
        /// system id, the postal address and Othr. The branch comes from BrnchId next to
        /// FinInstnId, not from inside it.
        /// </summary>
        private static void FillAgent(XElement xElem, Agent agt)
        {
            var xFin = xElem.GetXElement("FinInstnId");

            agt.Name = xFin.GetXmlValue("Nm");

            agt.Bic = xFin.GetXmlValue("BICFI");

            if (agt.Bic.IsNullOrWhiteSpace())
                agt.Bic = xFin.GetXmlValue("BIC");

            agt.Csi = xFin.GetXmlValue("ClrSysMmbId/MmbId");

            agt.CsiCode = xFin.GetXmlValue("ClrSysMmbId/ClrSysId/Cd");

            agt.CsiName = xFin.GetXmlValue("ClrSysMmbId/ClrSysId/Prtry");

            agt.Address = GetAddress(xFin.GetXElement("PstlAdr"));

            agt.Other = GetIdentification(xFin.GetXElement("Othr"));

            agt.Branch = GetBranch(xElem.GetXElement("BrnchId"));
        }
        /// <summary>
        /// A proprietary agent is an Agt element plus a Tp text. FillAgent runs on the Agt child,
        /// while Tp is read from the outer element. A null outer element gives null.
        /// </summary>
        protected static PropAgent GetPropAgent(XElement xElem)
        {
            if (xElem == null) return null;

            var xAgent = xElem.GetXElement("Agt");

            var pa = new PropAgent();

            FillAgent(xAgent, pa);

            pa.Type = xElem.GetXmlValue("Tp");

            return pa;
        }
        /// <summary>
        /// Copies branch Id and Nm as text and reads its PstlAdr through GetAddress. A null element
        /// gives null.
        /// </summary>
        protected static Branch GetBranch(XElement xElem)
        {
            if (xElem == null) return null;

            return new Branch
            {
                Id = xElem.GetXmlValue("Id"),
                Name = xElem.GetXmlValue("Nm"),
                Address = GetAddress(xElem.GetXElement("PstlAdr"))
            };
        }
        /// <summary>
        /// Returns the IBAN under Id, or the Othr/Id value when the IBAN is blank. For example,
        /// &lt;Id&gt;&lt;Othr&gt;&lt;Id&gt;12345&lt;/Id&gt;&lt;/Othr&gt;&lt;/Id&gt; with no IBAN
        /// yields "12345". Unlike the other readers, this is an instance method.
        /// </summary>
        protected string GetAccountNumber(XElement xElem)
        {
            var val = xElem.GetXmlValue("Id/IBAN");

            if (val.IsNullOrWhiteSpace())
            {
                val = xElem.GetXmlValue("Id/Othr/Id");
            }

            return val;
        }
        /// <summary>
        /// Fills the identifying part of an account. It reads IBAN and Othr from Id, the type code
        /// from Tp/Cd (Proprietary when Tp or its code is missing or unmatched), the Tp/Prtry text,
        /// Ccy and Nm. Owner and servicer are added only by FillAccount.
        /// </summary>
        protected static void FillRelatedAccount(XElement xElem, Account acc)
        {
            var xId = xElem.GetXElement("Id");
            acc.IBAN = xId.GetXmlValue("IBAN");
            acc.Other = GetIdentification(xId.GetXElement("Othr"));

            acc.Type = GetCashAccountTypeCode(xElem.GetXElement("Tp"));
            acc.TypeName = xElem.GetXmlValue("Tp/Prtry");

            acc.Currency = xElem.GetXmlValue("Ccy");

            acc.Name = xElem.GetXmlValue("Nm");
        }
        /// <summary>
        /// A null element gives null; otherwise only the identifying fields are filled, without
        /// owner or servicer.
        /// </summary>
        protected static Account GetRelatedAccount(XElement xElem)
        {
            if (xElem == null) return null;

            var acc = new Account();
            FillRelatedAccount(xElem, acc);

            return acc;
        }
        /// <summary>
        /// Adds the owner party (Ownr) and the servicing agent (Svcr) to the fields
        /// FillRelatedAccount sets. Each is null when its element is absent.
        /// </summary>
        protected static void FillAccount(XElement xElem, Account acc)
        {
            FillRelatedAccount(xElem, acc);

            acc.Owner = GetParty(xElem.GetXElement("Ownr"));

            acc.Servicer = GetAgent(xElem.GetXElement("Svcr"));
        }
        protected static Account GetAccount(XElement xElem)
        {
            if (xElem == null) return null;

            var acc = new Account();
            FillAccount(xElem, acc);

            return acc;
        }
        /// <summary>
        /// Prtry text takes precedence: the Cd lookup runs only when Prtry is empty, so Code is not
        /// set when Prtry has text. If there is no Prtry and the lookup falls back to Proprietary,
        /// nothing is left to report and null is returned. Example:
        /// &lt;Tp&gt;&lt;Prtry&gt;SAV&lt;/Prtry&gt;&lt;/Tp&gt; keeps "SAV", while an empty
        /// &lt;Tp/&gt; gives null.
        /// </summary>
        protected static CodeProprietary<CashAccountTypeCode> GetAccountType(XElement xElem)
        {
            if (xElem == null) return null;

            var val = new CodeProprietary<CashAccountTypeCode>
            {
                Proprietary = xElem.GetXmlValue("Prtry")
            };

            if (string.IsNullOrEmpty(val.Proprietary))
            {
                val.Code = GetCashAccountTypeCode(xElem);
            }

            if (String.IsNullOrEmpty(val.Proprietary) && val.Code == CashAccountTypeCode.Proprietary)
                return null;

            return val;
        }
        /// <summary>
        /// Reads one balance element. Checks run in a fixed order: credit-line flag, credit-line
        /// amount, Amt, CdtDbtInd, then Dt. The first failure is returned together with the fields
        /// filled so far. Amt uses the non-optional DecTokenR, and both the indicator and the Dt
        /// block are required.
        /// </summary>
        protected static BalanceResult GetBalance(XElement xElem)
        {
            var result = new BalanceResult();

            // The balance type keeps both the code from Tp/CdOrPrtry/Cd (Proprietary when
            // unmatched) and the text from Tp/CdOrPrtry/Prtry side by side. Unlike GetAccountType,
            // neither one suppresses the other.
            var xType = xElem.GetXElement("Tp");

            result.Value = new Balance
            {
                Type = new CodeProprietary<BalanceTypeCode>
                {
                    Code = GetBalanceTypeCode(xType.GetXElement("CdOrPrtry")),
                    Proprietary = xType.GetXmlValue("CdOrPrtry/Prtry"),
                }
            };

            // SubType is built only when Tp/SubTp exists, using the same code-plus-text pairing as
            // the main type.
            var xSubType = xType.GetXElement("SubTp");
            if (xSubType != null)
            {
                result.Value.SubType = new CodeProprietary<ExternalBalanceSubTypeCode>
                {
                    Code = GetExternalBalanceSubTypeCode(xSubType.GetXElement("CdOrPrtry")),
                    Proprietary = xSubType.GetXmlValue("CdOrPrtry/Prtry"),
                };
            }


            // The credit-line flag and amount are optional. A null parse result leaves
            // HasCreditLine and CreditLineAmount null, and only a real parse error stops the read.
            var boolResult = FlatTextParser.OptBoolTokenR("Credit line included", xElem.GetXmlValue("CdtLine/Incl"));
            if (boolResult != null && boolResult.HasError)
                result.Error = boolResult.Error;

            if (result.HasError)
                return result;

            result.Value.HasCreditLine = boolResult?.Value;

            var decResult = FlatTextParser.OptDecTokenR("Credit line amount", xElem.GetXmlValue("CdtLine/Amt"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.CreditLineAmount = decResult?.Value;

            // The credit-line currency is the Ccy attribute of CdtLine/Amt; it is copied as text
            // even when the amount is absent.
            result.Value.CreditLineCurrency = xElem.GetXmlValue("CdtLine/Amt", "Ccy");

            decResult = FlatTextParser.DecTokenR("Amount", xElem.GetXmlValue("Amt"));
            if (decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Amount = decResult.Value;

            result.Value.Currency = xElem.GetXmlValue("Amt", "Ccy");

            // The indicator must be exactly CRDT or DBIT, compared case-sensitively here. Anything
            // else, an empty string included, ends with E1501. DBIT negates the amount: Amt 250.00
            // with DBIT is stored as -250.00.
            var str = xElem.GetXmlValue("CdtDbtInd");

            switch (str)
            {
                case "CRDT":
                    // Do nothing
                    break;
                case "DBIT":
                    result.Value.Amount *= -1;
                    break;
                default:
                    result.Error = new Error("E1501", $"Incorrect ISO20022 Format. Value '{str}' is not allowed for CreditDebitIndicator.", null, str);
                    return result;
            }

            // Dt holds either a Dt or a DtTm child. A missing Dt element makes GetDateOrDateTime
            // return null, which produces E1503 here. An Error set inside GetDateOrDateTime is
            // kept on result, and the method still assigns ValueDate and returns.
            var dtResult = GetDateOrDateTime(xElem.GetXElement("Dt"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (dtResult == null)
            {
                result.Error = new Error("E1503", $"Incorrect ISO20022 Format. Element <Dt> is mandatory in {xElem}.");
                return result;
            }

            result.Value.ValueDate = dtResult.Value;

            return result;
        }
        /// <summary>
        /// Reads the entry summary block; a null element gives null. Each of TtlNtries,
        /// TtlCdtNtries and TtlDbtNtries fills its own fields only when present. After that, every
        /// TtlNtriesPerBkTxCd element becomes a TransactionCodeCounter. Any parse error stops the
        /// read and returns what was filled so far.
        /// </summary>
        protected static TransactionsSummaryResult GetTransactionsSummary(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new TransactionsSummaryResult { Value = new TransactionsSummary() };

            // tsum only aliases result.Value for the negation further down; it holds no separate
            // state.
            TransactionsSummary tsum;

            // <xs:element name="TtlNtries" type="TransactionsSummary3ISO">
            var xNtry = xElem.GetXElement("TtlNtries");
            if (xNtry != null)
            {
                // All three values in this group are optional; a null parse result leaves the
                // field null without an error.
                var intResult = FlatTextParser.OptInt32TokenR("Number of entries", xNtry.GetXmlValue("NbOfNtries"));
                if (intResult != null && intResult.HasError)
                    result.Error = intResult.Error;

                if (result.HasError)
                    return result;

                result.Value.NumberOfEntries = intResult?.Value;


                var decResult = FlatTextParser.OptDecTokenR("Sum", xNtry.GetXmlValue("Sum"));

                if (decResult != null && decResult.HasError)
                    result.Error = decResult.Error;

                if (result.HasError)
                    return result;

                result.Value.Sum = decResult?.Value;


                decResult = FlatTextParser.OptDecTokenR("Total net amount", xNtry.GetXmlValue("TtlNetNtryAmt"));
                if (decResult != null && decResult.HasError)
                    result.Error = decResult.Error;

                if (result.HasError)
                    return result;

                result.Value.TotalNetAmount = decResult?.Value;

                // An empty indicator is accepted like CRDT, and values other than CRDT or DBIT
                // give E1501. Only TotalNetAmount is negated; Sum is kept as sent. For example,
                // Sum 140 with TtlNetNtryAmt 40 and DBIT gives Sum 140 and TotalNetAmount -40, and
                // a missing net amount stays null.
                var str = xNtry.GetXmlValue("CdtDbtInd");
                switch (str)
                {
                    case "":
                    case "CRDT":
                        // Do nothing
                        break;
                    case "DBIT":
                        tsum = result.Value;
                        tsum.TotalNetAmount *= -1;
                        break;
                    default:
                        result.Error = new Error("E1501", $"Incorrect ISO20022 Format. Value '{str}' is not allowed for CreditDebitIndicator.", null, str);
                        return result;
                }
            }

            // <xs:element name="TtlCdtNtries" type="TransactionsSummary1ISO" />
            xNtry = xElem.GetXElement("TtlCdtNtries");
            if (xNtry != null)
            {
                // The credit and debit totals keep their sign as sent, because no indicator is
                // read for these two groups.
                var intResult = FlatTextParser.OptInt32TokenR("Number of credit entries", xNtry.GetXmlValue("NbOfNtries"));
                if (intResult != null && intResult.HasError)
                    result.Error = intResult.Error;

                if (result.HasError)
                    return result;

                result.Value.NumberOfCredits = intResult?.Value;

                var decResult = FlatTextParser.OptDecTokenR("Credit sum", xNtry.GetXmlValue("Sum"));
                if (decResult != null && decResult.HasError)
                    result.Error = decResult.Error;

                if (result.HasError)
                    return result;

                result.Value.SumCredits = decResult?.Value;
            }

            // <xs:element name="TtlDbtNtries" type="TransactionsSummary1ISO" />
            xNtry = xElem.GetXElement("TtlDbtNtries");
            if (xNtry != null)
            {
                var intResult = FlatTextParser.OptInt32TokenR("Number of debit entries", xNtry.GetXmlValue("NbOfNtries"));
                if (intResult != null && intResult.HasError)
                    result.Error = intResult.Error;

                if (result.HasError)
                    return result;

                result.Value.NumberOfDebits = intResult?.Value;

                var decResult = FlatTextParser.OptDecTokenR("Debit sum", xNtry.GetXmlValue("Sum"));
                if (decResult != null && decResult.HasError)
                    result.Error = decResult.Error;

                if (result.HasError)
                    return result;

                result.Value.SumDebits = decResult?.Value;
            }

            //            <xs:element name="TtlNtriesPerBkTxCd" type="TransactionsSummary2ISO" minOccurs="0" maxOccurs="unbounded" />
            var xNtries = xElem.GetXElements("TtlNtriesPerBkTxCd");
            // TxCodeSummaries is created only when at least one per-code element exists, so it
            // stays null otherwise rather than becoming an empty list.
            if (xNtries != null && xNtries.Any())
            {
                result.Value.TxCodeSummaries = new List<TransactionsSummary.TransactionCodeCounter>();

                TransactionsSummary.TransactionCodeCounter cnt;
                foreach (var xntry in xNtries)
                {
                    // <xs:complexType name="TransactionsSummary2ISO">
                    cnt = new TransactionsSummary.TransactionCodeCounter();

                    // <xs:complexType name="TransactionsSummary3ISO">
                    var intResult = FlatTextParser.OptInt32TokenR("Number of entries", xntry.GetXmlValue("NbOfNtries"));
                    if (intResult != null && intResult.HasError)
                        result.Error = intResult.Error;

                    if (result.HasError)
                        return result;

                    cnt.NumberOfEntries = intResult?.Value;


                    var decResult = FlatTextParser.OptDecTokenR("Sum", xntry.GetXmlValue("Sum"));

                    if (decResult != null && decResult.HasError)
                        result.Error = decResult.Error;

                    if (result.HasError)
                        return result;

                    cnt.Sum = decResult?.Value;


                    decResult = FlatTextParser.OptDecTokenR("Total net amount", xntry.GetXmlValue("TtlNetNtryAmt"));
                    if (decResult != null && decResult.HasError)
                        result.Error = decResult.Error;

                    if (result.HasError)
                        return result;

                    cnt.TotalNetAmount = decResult?.Value;

                    // The same indicator rule as TtlNtries applies. Empty or CRDT keeps the sign,
                    // and DBIT negates only this counter's TotalNetAmount. Any other value ends
                    // with E1501, and the counters already added remain in the list.
                    var str = xntry.GetXmlValue("CdtDbtInd");
                    switch (str)
                    {
                        case "":
                        case "CRDT":
                            // Do nothing
                            break;
                        case "DBIT":
                            cnt.TotalNetAmount *= -1;
                            break;
                        default:
                            result.Error = new Error("E1501", $"Incorrect ISO20022 Format. Value '{str}' is not allowed for CreditDebitIndicator.", null, str);
                            return result;
                    }
                    // FcstInd is stored as raw text, not parsed as a boolean. The transaction code
                    // is null when BkTxCd is absent.
                    cnt.ForecastIndicator = xntry.GetXmlValue("FcstInd");

                    cnt.TransactionCode = GetTransactionCode(xntry.GetXElement("BkTxCd"));

                    result.Value.TxCodeSummaries.Add(cnt);
                }
            }

            return result;
        }
        /// <summary>
        /// Copies the domain, family and sub-family codes and the proprietary code with its issuer.
        /// Both halves are read independently, so an element may fill one, both or neither. A null
        /// element gives null.
        /// </summary>
        protected static BankTransactionCode GetTransactionCode(XElement xElem)
        {
            if (xElem == null) return null;

            return new BankTransactionCode
            {
                DomainCode = xElem.GetXmlValue("Domn/Cd"),
                DomainFamilyCode = xElem.GetXmlValue("Domn/Fmly/Cd"),
                DomainSubFamilyCode = xElem.GetXmlValue("Domn/Fmly/SubFmlyCd"),
                Code = xElem.GetXmlValue("Prtry/Cd"),
                CodeIssuer = xElem.GetXmlValue("Prtry/Issr"),
            };
        }
        /// <summary>
        /// Returns null for a null element. Otherwise it prefers the Dt child and falls back to
        /// DtTm, setting E1503 when both are blank. The text goes through Convert.ToDateTime, so an
        /// unparsable value throws rather than producing an Error.
        /// </summary>
        protected static DateTimeResult GetDateOrDateTime(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new DateTimeResult();

            var str = xElem.GetXmlValue("Dt");

            if (str.IsNullOrWhiteSpace())
                str = xElem.GetXmlValue("DtTm");

            if (str.IsNullOrWhiteSpace())
            {
                result.Error = new Error("E1503", $"Incorrect ISO20022 Format. Element <Dt> is mandatory in {xElem}.");
                return result;
            }

            result.Value = Convert.ToDateTime(str);

            return result;
        }
        /// <summary>
        /// Reads one Avlbty entry: an optional day count and actual date under Dt, a required Amt,
        /// and a required CRDT or DBIT indicator. The element itself is used without a null check;
        /// GetTransactionDetails only passes existing elements.
        /// </summary>
        protected static AvailabilityResult GetAvailability(XElement xElem)
        {
            var result = new AvailabilityResult { Value = new Availability() };

            //<xs:element name="Dt">
            //  <xs:complexType>
            var intResult = FlatTextParser.OptInt32TokenR("Number of days", xElem.GetXmlValue("Dt/NbOfDays"));
            if (intResult != null && intResult.HasError)
                result.Error = intResult.Error;

            if (result.HasError)
                return result;

            result.Value.NumberOfDays = intResult?.Value;

            // ActlDt goes through Convert.ToDateTime directly. Blank text gives null, but
            // malformed text throws instead of returning an Error.
            var str = xElem.GetXmlValue("Dt/ActlDt");
            if (str.IsNullOrWhiteSpace())
                result.Value.ActualDate = null;
            else
                result.Value.ActualDate = Convert.ToDateTime(str);
            //  </xs:complexType>
            //</xs:element>

            //<xs:element name="Amt">
            //  <xs:complexType>
            var decResult = FlatTextParser.DecTokenR("Amount", xElem.GetXmlValue("Amt"));
            if (decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Amount = decResult.Value;

            result.Value.Currency = xElem.GetXmlValue("Amt", "Ccy");

            // Unlike the summary reader, an empty indicator is rejected with E1501 here. DBIT
            // negates the amount, so 75 becomes -75.
            str = xElem.GetXmlValue("CdtDbtInd");

            switch (str)
            {
                case "CRDT":
                    // Do nothing
                    break;
                case "DBIT":
                    result.Value.Amount *= -1;
                    break;
                default:
                    result.Error = new Error(
                        "E1501"
                        , $"Incorrect ISO20022 Format. Value '{str}' is not allowed for CreditDebitIndicator."
                        , null, str);
                    return result;
            }
            //  </xs:complexType>
            //</xs:element>

            return result;
        }
        /// <summary>
        /// Reads a Chrgs block: an optional total with its Ccy, plus one or more ChargesRecord
        /// entries. Records stays null when the block has neither an Amt nor any Rcrd.
        /// </summary>
        protected static ChargesInformationResult GetChargesInfo(XElement xElem)
        {
            var result = new ChargesInformationResult { Value = new ChargesInformation() };

            var decResult = FlatTextParser.OptDecTokenR("Total charges & tax amount", xElem.GetXmlValue("TtlChrgsAndTaxAmt"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.TotalAmount = decResult?.Value;
            result.Value.TotalCurrency = xElem.GetXmlValue("TtlChrgsAndTaxAmt", "Ccy");

            // <xs:element name="Rcrd">
            if (xElem.GetXElement("Amt") != null)
            {
                result.Value.Records = new List<ChargesRecord>();
                var cr = GetChargeRecord(xElem);
                if (cr.HasError) result.Error = cr.Error;
                if (result.HasError) return result;
                result.Value.Records.Add(cr.Value);
            }
            else
            {
                var xRecords = xElem.GetXElements("Rcrd");

                if (xRecords != null && xRecords.Any())
                {
                    result.Value.Records = new List<ChargesRecord>();

                    ChargesRecordResult cr;
                    foreach (var xRec in xRecords)
                    {
                        cr = GetChargeRecord(xRec);
                        if (cr.HasError) result.Error = cr.Error;
                        if (result.HasError) return result;

                        result.Value.Records.Add(cr.Value);
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Parses one charge record. Amt is required through the non-optional DecTokenR; the
        /// indicator, inclusion flag, type, rate, bearer, party and tax are all optional.
        /// </summary>
        protected static ChargesRecordResult GetChargeRecord(XElement xElem)
        {
            var result = new ChargesRecordResult { Value = new ChargesRecord() };

            var decResult = FlatTextParser.DecTokenR("Total charges & tax amount", xElem.GetXmlValue("Amt"));
            if (decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Amount = decResult.Value;

            result.Value.Currency = xElem.GetXmlValue("Amt", "Ccy");

            // A blank indicator is allowed and keeps the sign. Otherwise only CRDT or DBIT pass,
            // with DBIT negating the amount, and any other text yields E1501.
            var str = xElem.GetXmlValue("CdtDbtInd");

            if (!str.IsNullOrWhiteSpace())
            {
                switch (str)
                {
                    case "CRDT":
                        // Do nothing
                        break;
                    case "DBIT":
                        result.Value.Amount *= -1;
                        break;
                    default:
                        result.Error = new Error("E1501", $"Incorrect ISO20022 Format. Value '{str}' is not allowed for CreditDebitIndicator.", null, str);
                        return result;
                }
            }

            var boolResult = FlatTextParser.OptBoolTokenR("Charges included", xElem.GetXmlValue("ChrgInclInd"));
            if (boolResult != null && boolResult.HasError)
                result.Error = boolResult.Error;

            if (result.HasError)
                return result;

            result.Value.ChargesIncluded = boolResult?.Value;

            // Tp/Cd BRKF maps to TradingBrokerage and COMM to SalesCommission. Any other code,
            // including a missing one, becomes Proprietary. The Prtry id and issuer are copied
            // whatever the code was.
            var xelemTp = xElem.GetXElement("Tp");
            if (xelemTp != null)
            {
                var code = xelemTp.GetXmlValue("Cd");
                switch (code)
                {
                    case "BRKF":
                        result.Value.Type = ChargesRecord.ChargesType.TradingBrokerage;
                        break;
                    case "COMM":
                        result.Value.Type = ChargesRecord.ChargesType.SalesCommission;
                        break;
                    default:
                        result.Value.Type = ChargesRecord.ChargesType.Proprietary;
                        break;
                }

                result.Value.TypeName = xelemTp.GetXmlValue("Prtry/Id");
                result.Value.TypeIssuer = xelemTp.GetXmlValue("Prtry/Issr");
            }

            decResult = FlatTextParser.OptDecTokenR("Rate", xElem.GetXmlValue("Rate"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Rate = decResult?.Value;

            // GetExpenses matches Br case-insensitively; absent or unknown text gives
            // Expenses.Undefined.
            result.Value.Bearer = GetExpenses(xElem.GetXmlValue("Br"));

            // Pty and Agt both feed Party, and both are read with GetAgent. Agt is read second, so
            // when both exist the Agt agent replaces the Pty one.
            if (xElem.GetXElement("Pty") != null)
                result.Value.Party = GetAgent(xElem.GetXElement("Pty"));

            if (xElem.GetXElement("Agt") != null)
                result.Value.Party = GetAgent(xElem.GetXElement("Agt"));

            // xelemTp is reused for the Tax child. TaxCharges is created with Id and Currency
            // before the rate and amount are parsed. A parse error therefore returns a record
            // whose Tax has text but no numbers.
            xelemTp = xElem.GetXElement("Tax");
            if (xelemTp != null)
            {
                result.Value.Tax = new TaxCharges
                {
                    Id = xelemTp.GetXmlValue("Id"),
                    Currency = xelemTp.GetXmlValue("Amt", "Ccy"),
                };

                decResult = FlatTextParser.OptDecTokenR("Rate", xelemTp.GetXmlValue("Rate"));
                if (decResult != null && decResult.HasError)
                    result.Error = decResult.Error;

                if (result.HasError)
                    return result;

                result.Value.Tax.Rate = decResult?.Value;

                decResult = FlatTextParser.OptDecTokenR("Amount", xelemTp.GetXmlValue("Amt"));
                if (decResult != null && decResult.HasError)
                    result.Error = decResult.Error;

                if (result.HasError)
                    return result;

                result.Value.Tax.Amount = decResult?.Value;
            }

            return result;
        }
        /// <summary>
        /// Reads one Intrst entry: a required Amt, plus an optional reason, type, rate and from/to
        /// range. Currency and reason are copied before the amount is parsed, so they survive an
        /// amount error.
        /// </summary>
        protected static TransactionInterestResult GetTransactionInterest(XElement xElem)
        {
            var result = new TransactionInterestResult { Value = new TransactionInterest() };

            result.Value.Currency = xElem.GetXmlValue("Amt", "Ccy");
            result.Value.Reason = xElem.GetXmlValue("Rsn");

            var decResult = FlatTextParser.DecTokenR("Amount", xElem.GetXmlValue("Amt"));
            if (decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Amount = decResult.Value;
            // Only DBIT flips the sign. Any other indicator, unknown text included, leaves the
            // amount positive and raises no error, unlike the other amount readers.
            var str = xElem.GetXmlValue("CdtDbtInd");
            if (str == "DBIT")
                result.Value.Amount *= -1;

            var xTp = xElem.GetXElement("Tp");
            if (xTp != null)
            {
                // INDY maps to EInterestTypeCode.Indy and OVRN to Overrun. Any other code leaves
                // TypeCode null, while the Prtry text is still copied to Type.
                var cd = xTp.GetXmlValue("Cd");
                switch (cd)
                {
                    case "INDY":
                        result.Value.TypeCode = EInterestTypeCode.Indy;
                        break;
                    case "OVRN":
                        result.Value.TypeCode = EInterestTypeCode.Overrun;
                        break;
                    default:
                        result.Value.TypeCode = null;
                        break;
                }

                result.Value.Type = xTp.GetXmlValue("Prtry");
            }

            // When Rate exists, the percentage comes from Rate/Tp/Pctg through the non-optional
            // parser, and Rate/Tp/Othr becomes the description. xTp is reassigned to the inner Tp
            // element before both reads.
            xTp = xElem.GetXElement("Rate");
            if (xTp != null)
            {
                xTp = xTp.GetXElement("Tp");
                decResult = FlatTextParser.DecTokenR("PercentageRate", xTp.GetXmlValue("Pctg"));
                if (decResult.HasError)
                    result.Error = decResult.Error;

                if (result.HasError)
                    return result;

                result.Value.Rate = decResult.Value;

                result.Value.RateDescription = xTp.GetXmlValue("Othr");
            }

            // With FrToDt present, FrDtTm and ToDtTm are both parsed by the non-optional
            // DateTimeTokenR, start first. A failure on the start leaves ToDate unset.
            xTp = xElem.GetXElement("FrToDt");
            if (xTp != null)
            {
                var dtResult = FlatTextParser.DateTimeTokenR("FromDateTime", xTp.GetXmlValue("FrDtTm"));
                if (dtResult.HasError)
                    result.Error = dtResult.Error;

                if (result.HasError)
                    return result;

                result.Value.FromDate = dtResult.Value;

                dtResult = FlatTextParser.DateTimeTokenR("FromDateTime", xTp.GetXmlValue("ToDtTm"));
                if (dtResult.HasError)
                    result.Error = dtResult.Error;

                if (result.HasError)
                    return result;

                result.Value.ToDate = dtResult.Value;
            }

            return result;
        }
        /// <summary>
        /// Reads batch header data: the message and payment-information ids as text, plus an
        /// optional transaction count and total. A null element gives null.
        /// </summary>
        protected static BatchInformationResult GetBatchInformation(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new BatchInformationResult
            {
                Value = new BatchInformation()
                {
                    MsgId = xElem.GetXmlValue("MsgId"),
                    PaymentInformationId = xElem.GetXmlValue("PmtInfId"),
                }
            };

            var intResult = FlatTextParser.OptInt32TokenR("Number of transactions", xElem.GetXmlValue("NbOfTxs"));
            if (intResult != null && intResult.HasError)
                result.Error = intResult.Error;

            if (result.HasError)
                return result;

            result.Value.NumberOfTrx = intResult?.Value;

            //<xs:element name="TtlAmt">
            //  <xs:complexType>
            var decResult = FlatTextParser.OptDecTokenR("Total amount", xElem.GetXmlValue("TtlAmt"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.TotalAmount = decResult?.Value;

            // Apply the CreditDebitIndicator
            if (result.Value.TotalAmount != null)
            {
                // The indicator is checked only when a total was parsed, and a blank indicator is
                // skipped. So TtlAmt 500 with DBIT stores -500, while the same indicator without
                // TtlAmt is neither applied nor validated.
                var str = xElem.GetXmlValue("CdtDbtInd");
                if (!str.IsNullOrWhiteSpace())
                {
                    switch (str)
                    {
                        case "CRDT":
                            // Do nothing
                            break;
                        case "DBIT":
                            var val = result.Value;
                            val.TotalAmount *= -1;
                            break;
                        default:
                            result.Error = new Error("E1501", $"Incorrect ISO20022 Format. Value '{str}' is not allowed for CreditDebitIndicator.", null, str);
                            return result;
                    }
                }
            }
            //  </xs:complexType>
            //</xs:element>

            return result;
        }
        /// <summary>
        /// Maps the bearer code case-insensitively: DEBT to Our, CRED to Benificiare, SHAR to
        /// Shared, SLEV to ServiceLevel. Blank or any other text gives Undefined.
        /// </summary>
        protected static Expenses GetExpenses(string val)
        {
            if (val.IsNullOrWhiteSpace()) return Expenses.Undefined;

            switch (val.ToUpper())
            {
                case "DEBT":
                    return Expenses.Our;
                case "CRED":
                    return Expenses.Benificiare;
                case "SHAR":
                    return Expenses.Shared;
                case "SLEV":
                    return Expenses.ServiceLevel;
                default:
                    return Expenses.Undefined;
            }
        }
        /// <summary>
        /// Only PENS and SALA, in any letter case, are recognised. Blank or other codes give
        /// defaultValue, which is Normal unless the caller passes something else, null included.
        /// </summary>
        protected static PaymentPurpose? GetPurpose(string val, PaymentPurpose? defaultValue = PaymentPurpose.Normal)
        {
            if (val.IsNullOrWhiteSpace()) return defaultValue;

            switch (val.ToUpper())
            {
                case "PENS":
                    return PaymentPurpose.Pension;
                case "SALA":
                    return PaymentPurpose.Salary;
                default:
                    return defaultValue;
            }
        }
        /// <summary>
        /// Builds one TransactionDetails from a transaction element. These steps can fail and stop
        /// the read, in this order: amount, amount details, availabilities, charges, interest,
        /// related dates, price, quantities and tax. The other blocks are copied without error
        /// checks. trxCodeParent and referenceParent let the caller attach a code and reference
        /// from outside this element.
        /// </summary>
        protected static TransactionDetailsResult GetTransactionDetails(XElement xElem, BankTransactionCode trxCodeParent = null, string referenceParent = null)
        {
            var result = new TransactionDetailsResult { Value = new TransactionDetails() };
            if (referenceParent != null)
            {
                result.Value.ReferenceParent = referenceParent;
            }

            result.Value.References = GetTransactionReferences(xElem.GetXElement("Refs"));

            // Amt is optional here, unlike in GetBalance, so a missing amount leaves Amount null.
            // The three-argument GetXmlValue overloads read both the amount and its Ccy.
            var decResult = FlatTextParser.OptDecTokenR("Amount", xElem.GetXmlValue("Amt", "", null));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Amount = decResult?.Value;

            result.Value.Currency = xElem.GetXmlValue("Amt", "Ccy", null);

            // The indicator is upper-cased before matching. DBIT negates the amount, and a null
            // amount stays null. Any other value is ignored instead of producing an error.
            var str = xElem.GetXmlValue("CdtDbtInd", "").ToUpper();

            switch (str)
            {
                case "CRDT":
                    // Do nothing
                    break;
                case "DBIT":
                    result.Value.Amount *= -1;
                    break;
            }

            var amtDetResult = GetAmountDetails(xElem.GetXElement("AmtDtls"));
            if (amtDetResult != null && amtDetResult.HasError)
                result.Error = amtDetResult.Error;

            if (result.HasError)
                return result;

            result.Value.AmountDet = amtDetResult?.Value;

            // Filling Availabilities block
            var xList = xElem.GetXElements("Avlbty"); // available payment
            // Each Avlbty element becomes an Availability. The list is created only when at least
            // one exists, and a failing entry stops the whole read.
            if (xList != null && xList.Any())
            {
                result.Value.Availabilities = new List<Availability>();
                foreach (var xAvlbty in xList)
                {
                    var avrResult = GetAvailability(xAvlbty);
                    if (avrResult.HasError) result.Error = avrResult.Error;
                    if (result.HasError) return result;

                    result.Value.Availabilities.Add(avrResult.Value);
                }
            }

            // TrxCodeParent receives the result of trxCodeParent.Clone() rather than the caller's
            // reference itself. It stays unset when no parent code is passed.
            if (trxCodeParent != null)
                result.Value.TrxCodeParent = trxCodeParent.Clone();

            result.Value.TrxCode = GetTransactionCode(xElem.GetXElement("BkTxCd"));

            xList = xElem.GetXElements("Chrgs");
            if (xList != null && xList.Any())
            {
                result.Value.Charges = new List<ChargesInformation>();

                foreach (var xCharge in xList)
                {
                    var chResult = GetChargesInfo(xCharge);
                    if (chResult.HasError) result.Error = chResult.Error;
                    if (result.HasError) return result;

                    result.Value.Charges.Add(chResult.Value);
                }
            }

            xList = xElem.GetXElements("Intrst");
            if (xList != null && xList.Any())
            {
                result.Value.Interests = new List<TransactionInterest>();

                foreach (var xElemLoop in xList)
                {
                    var trResult = GetTransactionInterest(xElemLoop);
                    if (trResult.HasError) result.Error = trResult.Error;
                    if (result.HasError) return result;

                    result.Value.Interests.Add(trResult.Value);
                }
            }

            result.Value.RelatedParties = GetTransactionParties(xElem.GetXElement("RltdPties"));

            result.Value.RelatedAgents = GetReleatedAgents(xElem.GetXElement("RltdAgts"));

            // GetPurpose with its Normal default never returns null, so .Value reads Pension,
            // Salary or Normal. The raw Prtry text goes to PurposeText separately.
            result.Value.Purpose = GetPurpose(xElem.GetXmlValue("Purp/Cd")).Value;
            result.Value.PurposeText = xElem.GetXmlValue("Purp/Prtry");

            // Every RltdRmtInfo element becomes an entry through GetRemittanceInformation. An
            // element with neither Strd nor Ustrd adds a null entry to the list.
            xList = xElem.GetXElements("RltdRmtInfo");
            if (xList != null && xList.Any())
            {
                result.Value.RelatedPaymentReasons = new List<PaymentInformation>();
                xList.ForEach(x => result.Value.RelatedPaymentReasons.Add(GetRemittanceInformation(x)));
            }

            result.Value.PaymentReason = GetRemittanceInformation(xElem.GetXElement("RmtInf"));

            // The nested readers below return null for an absent element, so ?.Value leaves the
            // field null rather than failing. Only a non-null result with HasError stops the read.
            var xdtl = GetRelatedDates(xElem.GetXElement("RltdDts"));
            if (xdtl != null && xdtl.HasError) result.Error = xdtl.Error;
            if (result.HasError) return result;
            result.Value.RelDates = xdtl?.Value;

            var xprice = GetRelatedPrice(xElem.GetXElement("RltdPric"));
            if (xprice != null && xprice.HasError) result.Error = xprice.Error;
            if (result.HasError) return result;
            result.Value.RelPrice = xprice?.Value;

            var xquantity = GetRelatedQuantities(xElem.GetXElement("RltdQties"));
            if (xquantity != null && xquantity.HasError) result.Error = xquantity.Error;
            if (result.HasError) return result;
            result.Value.RelQuantities = xquantity?.Value;

            result.Value.FinInstrId = GetFinancialInstrumentId(xElem.GetXElement("FinInstrmId"));

            var xtax = GetTax(xElem.GetXElement("Tax"));
            if (xtax != null && xtax.HasError) result.Error = xtax.Error;
            if (result.HasError) return result;
            result.Value.Tax = xtax?.Value;

            result.Value.ReturnInfo = GetReturnInformation(xElem.GetXElement("RtrInf"));

            result.Value.CorpAction = GetCorporateAction(xElem.GetXElement("CorpActn"));

            result.Value.SafeKeepingAcc = GetAccount(xElem.GetXElement("SfkpgAcct"));

            result.Value.AdditionalInfo = xElem.GetXmlValue("AddtlTxInf");

            return result;
        }
        /// <summary>
        /// Copies each reference id as text and splits the proprietary reference into its type
        /// (Prtry/Tp) and value (Prtry/Ref). A null element gives null.
        /// </summary>
        protected static TransactionReferences GetTransactionReferences(XElement xElem)
        {
            if (xElem == null) return null;

            return new TransactionReferences
            {
                MsgId = xElem.GetXmlValue("MsgId"),
                ServicerReference = xElem.GetXmlValue("AcctSvcrRef"),
                PaymentInfId = xElem.GetXmlValue("PmtInfId"),
                InstructionId = xElem.GetXmlValue("InstrId"),
                EndToEndId = xElem.GetXmlValue("EndToEndId"),
                TransactionId = xElem.GetXmlValue("TxId"),
                MandateId = xElem.GetXmlValue("MndtId"),
                ChequeNumber = xElem.GetXmlValue("ChqNb"),
                ClearingSystemRef = xElem.GetXmlValue("ClrSysRef"),
                ReferenceType = xElem.GetXmlValue("Prtry/Tp"),
                Reference = xElem.GetXmlValue("Prtry/Ref"),
            };
        }
        /// <summary>
        /// Each named role is read independently and stays null when absent. Accounts go through
        /// GetAccount, so their owner and servicer come along. Every Prtry child becomes an
        /// OtherParties entry, built by GetParty on the Prtry element itself.
        /// </summary>
        protected static TransactionParties GetTransactionParties(XElement xElem)
        {
            if (xElem == null) return null;

            var pty = new TransactionParties
            {
                InitiatingParty = GetParty(xElem.GetXElement("InitgPty")),
                Debitor = GetParty(xElem.GetXElement("Dbtr")),
                DebitorAccount = GetAccount(xElem.GetXElement("DbtrAcct")),
                UltimateDebitor = GetParty(xElem.GetXElement("UltmtDbtr")),
                Creditor = GetParty(xElem.GetXElement("Cdtr")),
                CreditorAccount = GetAccount(xElem.GetXElement("CdtrAcct")),
                UltimateCreditor = GetParty(xElem.GetXElement("UltmtCdtr")),
                TradingParty = GetParty(xElem.GetXElement("TradgPty")),
            };

            var xList = xElem.GetXElements("Prtry");

            if (xList != null && xList.Any())
            {
                pty.OtherParties = new List<Party>();

                foreach (var xParty in xList)
                    pty.OtherParties.Add(GetParty(xParty));
            }

            return pty;
        }
        /// <summary>
        /// Returns one remittance entry. It is structured when Strd exists, unstructured only when
        /// there is no Strd, and null when neither is present. An element carrying both yields only
        /// the structured part.
        /// </summary>
        protected static PaymentInformation GetRemittanceInformation(XElement xElem)
        {
            if (xElem == null) return null;

            PaymentInformation pi = null;

            var val = xElem.GetXElement("Strd");

            if (val != null)
            {
                var ris = new PaymentInformationStructured
                {
                    ReferredDocInfo = val.GetXmlValues("RfrdDocInf"),
                    ReferredDocAmount = val.GetXmlValue("RfrdDocAmt"),
                };

                // CreditorRefInfo is built only when CdtrRefInf exists, and its Type only when a
                // Tp child exists. The code, proprietary text and issuer are stored side by side
                // without precedence.
                var creditorRefElement = val.GetXElement("CdtrRefInf");
                if (creditorRefElement != null)
                {
                    ris.CreditorRefInfo = new CreditorReferenceInfo();

                    var referenceTypeElement = creditorRefElement.GetXElement("Tp");
                    if (referenceTypeElement != null)
                    {
                        ris.CreditorRefInfo.Type = new CodeProprietary<string>
                        {
                            Code = referenceTypeElement.GetXmlValue("CdOrPrtry/Cd"),
                            Proprietary = referenceTypeElement.GetXmlValue("CdOrPrtry/Prtry"),
                            Issuer = referenceTypeElement.GetXmlValue("Issr"),
                        };
                    }

                    ris.CreditorRefInfo.Reference = creditorRefElement.GetXmlValue("Ref");
                }

                // Invoicer and invoicee are taken as plain text. AddtlRmtInf and RfrdDocInf use
                // the plural GetXmlValues, and RfrdDocAmt is kept as text rather than parsed as a
                // number.
                ris.Invoicer = val.GetXmlValue("Invcr");
                ris.Invoicee = val.GetXmlValue("Invcee");
                ris.AdditionalInfo = val.GetXmlValues("AddtlRmtInf");

                pi = ris;
            }
            else
            {
                val = xElem.GetXElement("Ustrd");

                // The unstructured text is XElement.Value, which joins all text below Ustrd.
                if (val != null)
                    pi = new PaymentInformationUnstructured
                    {
                        Value = val.Value
                    };
            }

            return pi;
        }
        /// <summary>
        /// Unlike GetRemittanceInformation, this reads both Strd and Ustrd into one
        /// RemittanceInformation. The object is returned even when neither is present, with both
        /// parts left unset.
        /// </summary>
        protected static RemittanceInformation GetRemittanceInformations(XElement xElem)
        {
            if (xElem == null) return null;

            var ri = new RemittanceInformation();

            var val = xElem.GetXElement("Strd");

            if (val != null)
            {
                ri.Strd = new PaymentInformationStructured
                {
                    ReferredDocInfo = val.GetXmlValues("RfrdDocInf"),
                    ReferredDocAmount = val.GetXmlValue("RfrdDocAmt"),
                };

                var creditorRefElement = val.GetXElement("CdtrRefInf");
                if (creditorRefElement != null)
                {
                    ri.Strd.CreditorRefInfo = new CreditorReferenceInfo();

                    var referenceTypeElement = creditorRefElement.GetXElement("Tp");
                    if (referenceTypeElement != null)
                    {
                        ri.Strd.CreditorRefInfo.Type = new CodeProprietary<string>
                        {
                            Code = referenceTypeElement.GetXmlValue("CdOrPrtry/Cd"),
                            Proprietary = referenceTypeElement.GetXmlValue("CdOrPrtry/Prtry"),
                            Issuer = referenceTypeElement.GetXmlValue("Issr"),
                        };
                    }

                    ri.Strd.CreditorRefInfo.Reference = creditorRefElement.GetXmlValue("Ref");
                }

                ri.Strd.Invoicer = val.GetXmlValue("Invcr");
                ri.Strd.Invoicee = val.GetXmlValue("Invcee");
                ri.Strd.AdditionalInfo = val.GetXmlValues("AddtlRmtInf");
            }

            val = xElem.GetXElement("Ustrd");

            if (val != null)
            {
                ri.Ustrd = new PaymentInformationUnstructured
                {
                    Value = val.Value
                };
            }

            return ri;
        }
        /// <summary>
        /// Reads AmtDtls: four optional amount-with-exchange groups, each through
        /// GetAmountAndCurrencyXchangeDetails using the Amt child layout, then any PrtryAmt
        /// entries. A missing group leaves its field null, and the first parse error stops the
        /// read.
        /// </summary>
        protected static AmountDetailsResult GetAmountDetails(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new AmountDetailsResult { Value = new AmountDetails() };

            //<xs:element name="InstdAmt" type="AmountAndCurrencyExchange3" minOccurs="0" />
            AmountAndCurrencyXchangeDetailsResult axgresult = GetAmountAndCurrencyXchangeDetails(xElem.GetXElement("InstdAmt"), false);
            if (axgresult != null && axgresult.HasError)
                result.Error = axgresult.Error;

            if (result.HasError)
                return result;

            result.Value.InstructedAmount = axgresult?.Value;

            //<xs:element name="TxAmt" type="AmountAndCurrencyExchange3ISO" minOccurs="0" />
            axgresult = GetAmountAndCurrencyXchangeDetails(xElem.GetXElement("TxAmt"), false);
            if (axgresult != null && axgresult.HasError)
                result.Error = axgresult.Error;

            if (result.HasError)
                return result;

            result.Value.TransactionAmount = axgresult?.Value;

            //<xs:element name="CntrValAmt" type="AmountAndCurrencyExchange3ISO" minOccurs="0" />
            axgresult = GetAmountAndCurrencyXchangeDetails(xElem.GetXElement("CntrValAmt"), false);
            if (axgresult != null && axgresult.HasError)
                result.Error = axgresult.Error;

            if (result.HasError)
                return result;

            result.Value.CounterValueAmount = axgresult?.Value;

            //<xs:element name="AnncdPstnAmt" type="AmountAndCurrencyExchange3ISO" minOccurs="0" />
            axgresult = GetAmountAndCurrencyXchangeDetails(xElem.GetXElement("AnncdPstnAmt"), false);
            if (axgresult != null && axgresult.HasError)
                result.Error = axgresult.Error;

            if (result.HasError)
                return result;

            result.Value.AnnouncedPostingAmount = axgresult?.Value;


            // Each PrtryAmt must carry a recognised Tp; an unknown type ends the read with E1504
            // and the entries added so far stay in the list.
            var xList = xElem.GetXElements("PrtryAmt");
            if (xList != null && xList.Any())
            {
                result.Value.ProprietaryAmounts = new List<PropAmountAndCurrencyXchangeDetails>();

                PropAmountAndCurrencyXchangeDetailsResult paxgrs;
                foreach (var xel in xList)
                {
                    paxgrs = GetPropAmountAndCurrencyXchangeDetails(xel);
                    if (paxgrs.HasError)
                        result.Error = paxgrs.Error;

                    if (result.HasError)
                        return result;

                    result.Value.ProprietaryAmounts.Add(paxgrs.Value);
                }
            }

            return result;
        }
        /// <summary>
        /// A null element gives null. Otherwise a fresh result is filled by
        /// FillAmountAndCurrencyXchangeDetails, where isInstructed selects where the amount is read
        /// from.
        /// </summary>
        protected static AmountAndCurrencyXchangeDetailsResult GetAmountAndCurrencyXchangeDetails(XElement xElem, bool isInstructed = false)
        {
            if (xElem == null) return null;

            var result = new AmountAndCurrencyXchangeDetailsResult { Value = new AmountAndCurrencyXchangeDetails() };

            FillAmountAndCurrencyXchangeDetails(xElem, result, isInstructed);

            return result;
        }
        /// <summary>
        /// With isInstructed false, the amount and its Ccy come from an Amt child. With true, an
        /// empty path is passed to GetXmlValue for both instead, as used for Amt/InstdAmt in
        /// GetTransactionReferenceReport. The amount is required; CcyXchg is optional, but its rate
        /// is parsed strictly when present.
        /// </summary>
        private static void FillAmountAndCurrencyXchangeDetails(XElement xElem, AmountAndCurrencyXchangeDetailsResult result, bool isInstructed = false)
        {
            var tag = "Amt";

            if (isInstructed)
                tag = "";

            var decResult = FlatTextParser.DecTokenR("Amount", xElem.GetXmlValue(tag));
            if (decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return;

            result.Value.Amount = decResult.Value;

            result.Value.Currency = xElem.GetXmlValue(tag, "Ccy");

            var dtResult = GetCurrencyXchange(xElem.GetXElement("CcyXchg"));

            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return;

            result.Value.Xchange = dtResult?.Value;
        }
        /// <summary>
        /// Repeats the steps of the overload above for PropAmountAndCurrencyXchangeDetailsResult,
        /// so a change to one should be mirrored in the other.
        /// </summary>
        private static void FillAmountAndCurrencyXchangeDetails(XElement xElem, PropAmountAndCurrencyXchangeDetailsResult result, bool isInstructed = false)
        {
            var tag = "Amt";

            if (isInstructed)
                tag = "";

            var decResult = FlatTextParser.DecTokenR("Amount", xElem.GetXmlValue(tag));
            if (decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return;

            result.Value.Amount = decResult.Value;

            result.Value.Currency = xElem.GetXmlValue(tag, "Ccy");

            var dtResult = GetCurrencyXchange(xElem.GetXElement("CcyXchg"));

            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return;

            result.Value.Xchange = dtResult?.Value;
        }
        /// <summary>
        /// The Tp mapping runs even after the fill step has set an Error. OCMT maps to Original,
        /// ECMT to Euro and IBS to InterbankSettlement. Any other value, a missing Tp included,
        /// replaces the error with E1504. With a valid Tp, a fill error stays on the result.
        /// </summary>
        protected static PropAmountAndCurrencyXchangeDetailsResult GetPropAmountAndCurrencyXchangeDetails(XElement xElem)
        {
            var result = new PropAmountAndCurrencyXchangeDetailsResult { Value = new PropAmountAndCurrencyXchangeDetails() };

            FillAmountAndCurrencyXchangeDetails(xElem, result, false);

            var str = xElem.GetXmlValue("Tp");
            switch (str)
            {
                case "OCMT":
                    result.Value.Type = PropAmountAndCurrencyXchangeDetails.AmountType.Original;
                    break;
                case "ECMT":
                    result.Value.Type = PropAmountAndCurrencyXchangeDetails.AmountType.Euro;
                    break;
                case "IBS":
                    result.Value.Type = PropAmountAndCurrencyXchangeDetails.AmountType.InterbankSettlement;
                    break;
                default:
                    result.Error = new Error("E1504", $"Incorrect ISO20022 Format. Value '{str}' is not allowed for proprietary amount type.", null, str);
                    return result;
            }

            return result;
        }
        /// <summary>
        /// Reads CcyXchg. The source, target and unit currencies and the contract id are copied as
        /// text first, XchgRate is required and parsed as a decimal, and QtnDt is optional. A null
        /// element gives null.
        /// </summary>
        protected static CurrencyExchangeResult GetCurrencyXchange(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new CurrencyExchangeResult
            {
                Value = new CurrencyExchange()
                {
                    SourceCurrency = xElem.GetXmlValue("SrcCcy"),
                    TargetCurrency = xElem.GetXmlValue("TrgtCcy"),
                    UnitCurrency = xElem.GetXmlValue("UnitCcy"),
                    ContractId = xElem.GetXmlValue("CtrctId"),
                }
            };

            //<xs:element name="XchgRate">
            //  <xs:simpleType>

            var decResult = FlatTextParser.DecTokenR("Exchange rate", xElem.GetXmlValue("XchgRate"));
            if (decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Rate = decResult.Value;
            //  </xs:simpleType>
            //</xs:element>

            var str = xElem.GetXmlValue("QtnDt");

            // QtnDt goes through Convert.ToDateTime, so a malformed date throws instead of
            // returning an Error.
            if (str.IsNullOrWhiteSpace())
                result.Value.QuotationDate = null;
            else
                result.Value.QuotationDate = Convert.ToDateTime(str);

            return result;
        }
        /// <summary>
        /// Each agent role is read independently with GetAgent and stays null when absent. Every
        /// Prtry child becomes a PropAgent, whose Agt and Tp are read by GetPropAgent.
        /// </summary>
        protected static RelatedAgents GetReleatedAgents(XElement xElem)
        {
            if (xElem == null) return null;

            var ra = new RelatedAgents
            {
                DebitorAgent = GetAgent(xElem.GetXElement("DbtrAgt")),
                CreditorAgent = GetAgent(xElem.GetXElement("CdtrAgt")),
                IntermediaryAgent1 = GetAgent(xElem.GetXElement("IntrmyAgt1")),
                IntermediaryAgent2 = GetAgent(xElem.GetXElement("IntrmyAgt2")),
                IntermediaryAgent3 = GetAgent(xElem.GetXElement("IntrmyAgt3")),
                ReceivingAgent = GetAgent(xElem.GetXElement("RcvgAgt")),
                DevileringAgent = GetAgent(xElem.GetXElement("DlvrgAgt")),
                IssuingAgent = GetAgent(xElem.GetXElement("IssgAgt")),
                SettlementPlace = GetAgent(xElem.GetXElement("SttlmPlc")),
            };

            var xProps = xElem.GetXElements("Prtry");
            if (xProps != null && xProps.Any())
            {
                ra.ProprietaryAgents = new List<PropAgent>();

                foreach (var xProp in xProps)
                    ra.ProprietaryAgents.Add(GetPropAgent(xProp));
            }

            return ra;
        }
        /// <summary>
        /// Parses seven optional dates in a fixed order, each with OptDateTimeTokenR. A missing tag
        /// leaves its field null, while a malformed one stops the read and leaves the later dates
        /// unset. Prtry entries are read last.
        /// </summary>
        protected static RelatedDatesResult GetRelatedDates(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new RelatedDatesResult { Value = new RelatedDates() };

            var dtResult = FlatTextParser.OptDateTimeTokenR("AcceptanceDateTime", xElem.GetXmlValue("AccptncDtTm"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.AcceptedAt = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("ContractualSettlementDate", xElem.GetXmlValue("TradActvtyCtrctlSttlmDt"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.ContractualSettledOn = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("TradeDate", xElem.GetXmlValue("TradDt"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.BookedOn = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("InterbankSettlementData", xElem.GetXmlValue("IntrBkSttlmDt"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.InterbankSettledOn = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("StartDate", xElem.GetXmlValue("StartDt"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.StartedOn = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("EndDate", xElem.GetXmlValue("EndDt"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.EndedOn = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("TransactionDateTime", xElem.GetXmlValue("TxDtTm"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.TransactedAt = dtResult?.Value;

            // Each Prtry child becomes a PropDateTime. The list exists only when there is at least
            // one, and a failing entry ends the read.
            var xList = xElem.GetXElements("Prtry");

            if (xList != null && xList.Any())
            {
                result.Value.Proprietary = new List<PropDateTime>();

                PropDateTimeResult prpResult;
                foreach (var xProp in xList)
                {
                    prpResult = GetPropDateTime(xProp);
                    if (prpResult.HasError) result.Error = prpResult.Error;
                    if (result.HasError) return result;

                    result.Value.Proprietary.Add(prpResult.Value);
                }
            }

            return result;
        }
        /// <summary>
        /// Reads a proprietary date: Tp as text, and a date from Dt/Dt or Dt/DtTm. Both write the
        /// same field and DtTm is read second, so when both exist the DtTm value wins. With
        /// neither, Dt is left unset and no error is raised.
        /// </summary>
        protected static PropDateTimeResult GetPropDateTime(XElement xElem)
        {
            //<xs:complexType name="PropietaryDateInformation9">
            var result = new PropDateTimeResult
            {
                Value = new PropDateTime
                {
                    Type = xElem.GetXmlValue("Tp")
                }
            };

            var str = xElem.GetXmlValue("Dt/Dt");

            if (!str.IsNullOrWhiteSpace())
            {
                var m = FlatTextParser.DateTimeTokenR("Date", str);
                if (m.HasError) result.Error = m.Error;
                if (result.HasError) return result;

                result.Value.Dt = m.Value;
            }

            str = xElem.GetXmlValue("Dt/DtTm");
            if (!str.IsNullOrWhiteSpace())
            {
                var m = FlatTextParser.DateTimeTokenR("DateTime", str);
                if (m.HasError) result.Error = m.Error;
                if (result.HasError) return result;

                result.Value.Dt = m.Value;
            }

            return result;
        }
        /// <summary>
        /// The deal price and its Ccy are optional. Each Prtry child is parsed by GetPropAmount,
        /// whose Pric is required, and the first failing entry ends the read.
        /// </summary>
        protected static RelatedPriceResult GetRelatedPrice(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new RelatedPriceResult { Value = new RelatedPrice() };

            var decResult = FlatTextParser.OptDecTokenR("DealPrice", xElem.GetXmlValue("DealPric"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.DealPrice = decResult?.Value;

            result.Value.DealCurrency = xElem.GetXmlValue("DealPric", "Ccy");


            var xList = xElem.GetXElements("Prtry");

            if (xList != null && xList.Any())
            {
                result.Value.Proprietary = new List<PropAmount>();

                PropAmountResult prpResult;
                foreach (var xProp in xList)
                {
                    prpResult = GetPropAmount(xProp);
                    if (prpResult.HasError) result.Error = prpResult.Error;
                    if (result.HasError) return result;

                    result.Value.Proprietary.Add(prpResult.Value);
                }
            }

            return result;
        }
        /// <summary>
        /// Type and currency are copied before the price is parsed, so a result with an Error still
        /// carries them. The element is used without a null check; GetRelatedPrice only passes
        /// existing children.
        /// </summary>
        protected static PropAmountResult GetPropAmount(XElement xElem)
        {
            //<xs:complexType name="PropietaryPrice8">
            var result = new PropAmountResult
            {
                Value = new PropAmount
                {
                    Type = xElem.GetXmlValue("Tp"),
                    Currency = xElem.GetXmlValue("Pric", "Ccy")
                }
            };

            var decResult = FlatTextParser.DecTokenR("Price", xElem.GetXmlValue("Pric"));
            if (decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Amount = decResult.Value;

            return result;
        }
        /// <summary>
        /// Reads the optional Qty block and each Prtry entry. Prtry entries take their numbers from
        /// their own Qty child through GetPropQuantity.
        /// </summary>
        protected static RelatedQuantitiesResult GetRelatedQuantities(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new RelatedQuantitiesResult { Value = new RelatedQuantities() };

            var qtyResult = GetQuantity(xElem.GetXElement("Qty"));
            if (qtyResult != null && qtyResult.HasError)
                result.Error = qtyResult.Error;

            if (result.HasError)
                return result;

            result.Value.Quantity = qtyResult?.Value;

            //<xs:element name="Prtry" type="PropietaryQuantity6ISO" minOccurs="0" maxOccurs="unbounded" />
            var xList = xElem.GetXElements("Prtry");            
            if (xList != null && xList.Any())
            {
                result.Value.Proprietary = new List<PropQuantity>();

                PropQuantityResult pqResult;
                foreach (var xProp in xList)
                {
                    pqResult = GetPropQuantity(xProp);
                    if (pqResult.HasError) result.Error = pqResult.Error;
                    if (result.HasError) return result;

                    result.Value.Proprietary.Add(pqResult.Value);
                }
            }

            return result;
        }
        /// <summary>
        /// A null element gives null; otherwise FillQuantity parses the three optional values into
        /// a new Quantity.
        /// </summary>
        protected static QuantityResult GetQuantity(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new QuantityResult { Value = new Quantity() };

            FillQuantity(xElem, result);

            return result;
        }
        /// <summary>
        /// Unit, face amount and amortised amount are all optional decimals, and their currencies
        /// are the Ccy attributes of FaceAmt and AmtsdVal. An error on an earlier value stops the
        /// later ones.
        /// </summary>
        private static void FillQuantity(XElement xElem, QuantityResult result)
        {
            var decResult = FlatTextParser.OptDecTokenR("Unit", xElem.GetXmlValue("Unit"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return;

            result.Value.Unit = decResult?.Value;


            decResult = FlatTextParser.OptDecTokenR("Face amount", xElem.GetXmlValue("FaceAmt"));

            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return;

            result.Value.FaceAmount = decResult?.Value;

            result.Value.FaceCurrency = xElem.GetXmlValue("FaceAmt", "Ccy");

            decResult = FlatTextParser.OptDecTokenR("Amortized amount", xElem.GetXmlValue("AmtsdVal"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return;

            result.Value.AmortisedAmount = decResult?.Value;

            result.Value.AmortisedCurency = xElem.GetXmlValue("AmtsdVal", "Ccy");
        }
        /// <summary>
        /// The type comes from the outer Tp, while the numbers come from the Qty child through the
        /// PropQuantityResult overload of FillQuantity.
        /// </summary>
        protected static PropQuantityResult GetPropQuantity(XElement xElem)
        {
            //<xs:complexType name="PropietaryQuantity6ISO">
            var result = new PropQuantityResult
            {
                Value = new PropQuantity
                {
                    Type = xElem.GetXmlValue("Tp")
                }
            };

            FillQuantity(xElem.GetXElement("Qty"), result);

            return result;
        }
        /// <summary>
        /// Same steps as the QuantityResult overload, kept separate for PropQuantityResult. Both
        /// overloads should change together.
        /// </summary>
        private static void FillQuantity(XElement xElem, PropQuantityResult result)
        {
            var decResult = FlatTextParser.OptDecTokenR("Unit", xElem.GetXmlValue("Unit"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return;

            result.Value.Unit = decResult?.Value;


            decResult = FlatTextParser.OptDecTokenR("Face amount", xElem.GetXmlValue("FaceAmt"));

            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return;

            result.Value.FaceAmount = decResult?.Value;

            result.Value.FaceCurrency = xElem.GetXmlValue("FaceAmt", "Ccy");

            decResult = FlatTextParser.OptDecTokenR("Amortized amount", xElem.GetXmlValue("AmtsdVal"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return;

            result.Value.AmortisedAmount = decResult?.Value;

            result.Value.AmortisedCurency = xElem.GetXmlValue("AmtsdVal", "Ccy");
        }
        /// <summary>
        /// Copies ISIN and the proprietary type and id pair independently, without parsing. A null
        /// element gives null.
        /// </summary>
        protected static FinacialInstrumentId GetFinancialInstrumentId(XElement xElem)
        {
            if (xElem == null) return null;

            return new FinacialInstrumentId
            {
                Isin = xElem.GetXmlValue("ISIN"),
                IdType = xElem.GetXmlValue("Prtry/Tp"),
                Id = xElem.GetXmlValue("Prtry/Id")
            };

        }
        /// <summary>
        /// Reads a Tax block. The creditor and debitor tax parties and the text fields come first.
        /// Then one Rcrd through GetTaxRecord, the two totals, the date and the sequence number
        /// follow, stopping at the first parse failure.
        /// </summary>
        protected static TaxResult GetTax(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new TaxResult
            {
                Value = new Tax
                {
                    Creditor = GetTaxParty(xElem.GetXElement("Cdtr")),
                    Debitor = GetTaxParty(xElem.GetXElement("Dbtr")),
                    AdminZone = xElem.GetXmlValue("AdmstnZn"),
                    ReferenceNumber = xElem.GetXmlValue("RefNb"),
                    Method = xElem.GetXmlValue("Mtd"),
                    TotalTaxableBaseCurrency = xElem.GetXmlValue("TtlTaxblBaseAmt", "Ccy"),
                    TotalTaxCurrency = xElem.GetXmlValue("TtlTaxAmt", "Ccy"),
                }
            };

            // Rcrd is requested with the singular GetXElement, and its result is stored as
            // Details.
            var trecResult = GetTaxRecord(xElem.GetXElement("Rcrd"));
            if (trecResult != null && trecResult.HasError)
                result.Error = trecResult.Error;

            if (result.HasError)
                return result;

            result.Value.Details = trecResult?.Value;

            var decResult = FlatTextParser.OptDecTokenR("TotalTaxableBaseAmount", xElem.GetXmlValue("TtlTaxblBaseAmt"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.TotalTaxableBaseAmount = decResult?.Value;

            decResult = FlatTextParser.OptDecTokenR("TotalTaxableBaseAmount", xElem.GetXmlValue("TtlTaxAmt"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.TotalTaxAmount = decResult?.Value;

            // Dt is parsed as an optional date-time and stored as DueOn; SeqNb is then parsed as
            // an optional Int32.
            var dtResult = FlatTextParser.OptDateTimeTokenR("Date", xElem.GetXmlValue("Dt"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.DueOn = dtResult?.Value;

            var intResult = FlatTextParser.OptInt32TokenR("SequenceNumber", xElem.GetXmlValue("SeqNb"));
            if (intResult != null && intResult.HasError)
                result.Error = intResult.Error;

            if (result.HasError)
                return result;

            result.Value.SequenceNumber = intResult?.Value;

            return result;
        }
        /// <summary>
        /// Copies tax id, registration id, tax type and the Authstn title and name as text. A null
        /// element gives null.
        /// </summary>
        protected static TaxParty GetTaxParty(XElement xElem)
        {
            if (xElem == null) return null;

            return new TaxParty
            {
                TaxId = xElem.GetXmlValue("TaxId"),
                RegistrationId = xElem.GetXmlValue("RegnId"),
                TaxType = xElem.GetXmlValue("TaxTp"),
                AuthTitle = xElem.GetXmlValue("Authstn/Titl"),
                AuthName = xElem.GetXmlValue("Authstn/Nm"),
            };

        }
        /// <summary>
        /// Text fields are set first, then the TaxAmt and Prd blocks follow, each optional. A parse
        /// error in either is returned with the text fields already filled.
        /// </summary>
        protected static TaxRecordResult GetTaxRecord(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new TaxRecordResult
            {
                Value = new TaxRecord
                {
                    Type = xElem.GetXmlValue("Tp"),
                    Category = xElem.GetXmlValue("Ctgy"),
                    CategoryDet = xElem.GetXmlValue("CtgyDtls"),
                    DebitorStatus = xElem.GetXmlValue("DbtrSts"),
                    CertificateId = xElem.GetXmlValue("CertId"),
                    FormsCode = xElem.GetXmlValue("FrmsCd"),
                    AdditionalInfo = xElem.GetXmlValue("AddtlInf"),
                }
            };

            var amtResult = GetTaxAmount(xElem.GetXElement("TaxAmt"));
            if (amtResult != null && amtResult.HasError)
                result.Error = amtResult.Error;

            if (result.HasError)
                return result;

            result.Value.TaxAmount = amtResult?.Value;

            var prdResult = GetTaxPeriod(xElem.GetXElement("Prd"));
            if (prdResult != null && prdResult.HasError)
                result.Error = prdResult.Error;

            if (result.HasError)
                return result;

            result.Value.Period = prdResult?.Value;

            return result;
        }
        /// <summary>
        /// Yr is parsed with the date-time parser, like the from and to dates, so Year holds a
        /// date-time value rather than a bare number. All three are optional.
        /// </summary>
        protected static TaxPeriodResult GetTaxPeriod(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new TaxPeriodResult
            {
                Value = new TaxPeriod
                {
                    Type = xElem.GetXmlValue("Tp"),
                }
            };

            var dtResult = FlatTextParser.OptDateTimeTokenR("Year", xElem.GetXmlValue("Yr"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.Year = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("FromDate", xElem.GetXmlValue("FrToDt/FrDt"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.FromDate = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("ToDate", xElem.GetXmlValue("FrToDt/ToDt"));
            if (dtResult != null && dtResult.HasError)
                result.Error = dtResult.Error;

            if (result.HasError)
                return result;

            result.Value.ToDate = dtResult?.Value;

            return result;
        }
        /// <summary>
        /// Rate, taxable base and total are optional decimals, with the currencies taken from the
        /// Ccy of TaxblBaseAmt and TtlAmt. Each Dtls child becomes a TaxAmountDetails.
        /// </summary>
        protected static TaxAmountResult GetTaxAmount(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new TaxAmountResult
            {
                Value = new TaxAmount
                {
                    TaxableBaseCurrency = xElem.GetXmlValue("TaxblBaseAmt", "Ccy"),
                    TotalCurrency = xElem.GetXmlValue("TtlAmt", "Ccy"),
                }
            };

            var decResult = FlatTextParser.OptDecTokenR("Rate", xElem.GetXmlValue("Rate"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Rate = decResult?.Value;

            decResult = FlatTextParser.OptDecTokenR("TaxableBaseAmount", xElem.GetXmlValue("TaxblBaseAmt"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.TaxableBaseAmount = decResult?.Value;

            decResult = FlatTextParser.OptDecTokenR("TotalTaxableBaseAmount", xElem.GetXmlValue("TtlAmt"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.TotalAmount = decResult?.Value;

            var xList = xElem.GetXElements("Dtls");
            if (xList != null && xList.Any())
            {
                result.Value.Details = new List<TaxAmountDetails>();

                TaxAmountDetailsResult tResult;
                foreach (var xDtls in xList)
                {
                    tResult = GetTaxAmountDetails(xDtls);
                    if (tResult.HasError) result.Error = tResult.Error;
                    if (result.HasError) return result;

                    result.Value.Details.Add(tResult.Value);
                }
            }

            return result;
        }
        /// <summary>
        /// Each detail has an optional amount with its Ccy and an optional period read by
        /// GetTaxPeriod.
        /// </summary>
        protected static TaxAmountDetailsResult GetTaxAmountDetails(XElement xElem)
        {
            var result = new TaxAmountDetailsResult { Value = new TaxAmountDetails() };

            var decResult = FlatTextParser.OptDecTokenR("Amount", xElem.GetXmlValue("Amt"));
            if (decResult != null && decResult.HasError)
                result.Error = decResult.Error;

            if (result.HasError)
                return result;

            result.Value.Amount = decResult?.Value;

            result.Value.Currency = xElem.GetXmlValue("Amt", "Ccy");

            var prdResult = GetTaxPeriod(xElem.GetXElement("Prd"));
            if (prdResult != null && prdResult.HasError)
                result.Error = prdResult.Error;

            if (result.HasError)
                return result;

            result.Value.Period = prdResult?.Value;

            return result;
        }
        /// <summary>
        /// Collects every child named tag as a ReturnInformation. It returns null when xElem is
        /// null or has no such children, never an empty list.
        /// </summary>
        protected static List<ReturnInformation> GetReturnInformations(XElement xElem, string tag)
        {
            if (xElem == null) return null;

            var xList = xElem.GetXElements(tag);
            if (xList == null || !xList.Any()) return null;

            var list = new List<ReturnInformation>();
            foreach (var xlElem in xList)
                list.Add(GetReturnInformation(xlElem));

            return list;
        }
        /// <summary>
        /// Rsn/Cd is matched by description, and a code that does not match leaves ReturnReason
        /// unset. Rsn/Prtry is read only when Cd is blank; it then sets ReturnReason to Proprietary
        /// and puts the text in ReasonText.
        /// </summary>
        protected static ReturnInformation GetReturnInformation(XElement xElem)
        {
            if (xElem == null) return null;

            var info = new ReturnInformation
            {
                OriginalTxCode = GetTransactionCode(xElem.GetXElement("OrgnlBkTxCd")),
                ReturnOriginator = GetParty(xElem.GetXElement("Orgtr")),
            };

            var str = xElem.GetXmlValue("Rsn/Cd");

            if (!str.IsNullOrWhiteSpace())
            {
                StatusReasonCode val;
                if (TryParseByDescription(str, out val))
                    info.ReturnReason = val;
            }
            else
            {
                str = xElem.GetXmlValue("Rsn/Prtry");

                if (!str.IsNullOrWhiteSpace())
                {
                    info.ReturnReason = StatusReasonCode.Proprietary;
                    info.ReasonText = str;
                }
            }

            info.AdditionalInfo = xElem.GetXmlValues("AddtlInf");
            return info;
        }
        /// <summary>
        /// Copies the corporate-action code, number, proprietary text, event type and event id as
        /// text. A null element gives null.
        /// </summary>
        protected static CorporateAction GetCorporateAction(XElement xElem)
        {
            if (xElem == null) return null;

            return new CorporateAction
            {
                Code = xElem.GetXmlValue("Cd"),
                Number = xElem.GetXmlValue("Nb"),
                Text = xElem.GetXmlValue("Prtry"),
                Type = xElem.GetXmlValue("EvtTp"),
                Id = xElem.GetXmlValue("EvtId"),
            };
        }
        /// <summary>
        /// Priority, clearing channel, sequence type and category purpose are looked up on direct
        /// children of this element. Service level and local instrument come from the SvcLvl and
        /// LclInstrm sub-elements. The first three lookups give null when unmatched, while the
        /// category-purpose lookup falls back to Proprietary.
        /// </summary>
        protected static PaymentTypeInformation GetPaymentTypeInformation(XElement xElem)
        {
            if (xElem == null) return null;

            return new PaymentTypeInformation
            {
                InstructionPriority = GetInstructionPriorityCode(xElem),
                ServiceLevel = GetServiceLevel(xElem.GetXElement("SvcLvl")),
                ClearingChannel = GetClearingChannelCode(xElem),
                LocalInstrument = GetLocalInstrument(xElem.GetXElement("LclInstrm")),
                SequenceType = GetSequenceTypeCode(xElem),
                CategoryPurpose = GetCategoryPurposeCode(xElem),
            };
        }
        /// <summary>
        /// Returns null when the element is null or has no NbOfTxsPerSts children. Otherwise it
        /// produces one entry per child, stopping at the first failing one.
        /// </summary>
        protected static NumberOfTransactionsPerStatusListResult GetNumberOfTransactionsStates(XElement xElem)
        {
            if (xElem == null) return null;

            var xList = xElem.GetXElements("NbOfTxsPerSts");

            if (xList == null || !xList.Any()) return null;

            var result = new NumberOfTransactionsPerStatusListResult { Value = new List<NumberOfTransactionsPerStatus>() };

            NumberOfTransactionsPerStatusResult stResult;
            foreach (var xSt in xList)
            {
                stResult = GetNumberOfTransactionsState(xSt);
                if (stResult.HasError) result.Error = stResult.Error;
                if (result.HasError) return result;

                result.Value.Add(stResult.Value);
            }

            return result;
        }
        /// <summary>
        /// DtldSts maps to a DetailedStatusCode, or null when unmatched. DtldNbOfTxs is required
        /// through the non-optional Int32TokenR, and DtldCtrlSum is optional.
        /// </summary>
        protected static NumberOfTransactionsPerStatusResult GetNumberOfTransactionsState(XElement xElem)
        {
            var result = new NumberOfTransactionsPerStatusResult
            {
                Value = new NumberOfTransactionsPerStatus
                {
                    DetailedStatus = GetDetailedStatusCode(xElem),
                }
            };

            var intResult = FlatTextParser.Int32TokenR("Detailed Number of Transaction", xElem.GetXmlValue("DtldNbOfTxs"));
            if (intResult.HasError) result.Error = intResult.Error;
            if (result.HasError) return result;

            result.Value.NumberOfTrx = intResult.Value;

            var decResult = FlatTextParser.OptDecTokenR("Detailed Control Sum", xElem.GetXmlValue("DtldCtrlSum"));
            if (decResult != null && decResult.HasError) result.Error = decResult.Error;
            if (result.HasError) return result;

            result.Value.TotalAmount = decResult?.Value;

            return result;
        }
        /// <summary>
        /// Builds one PaymentTransactionInformation per TxInfAndSts child and returns null when
        /// there are none. Each OrgnlTxRef is parsed first, and an error there stops the loop.
        /// Status reasons come from StsRsnInf children through GetReturnInformations.
        /// </summary>
        protected static PaymentTransactionInformationListResult GetPaymentTransactionInformations(XElement xElem)
        {
            var xList = xElem.GetXElements("TxInfAndSts");

            if (xList == null || !xList.Any()) return null;

            var result = new PaymentTransactionInformationListResult { Value = new List<PaymentTransactionInformation>() };

            TransactionReferenceReportResult trr;
            foreach (var xTx in xList)
            {
                trr = GetTransactionReferenceReport(xTx.GetXElement("OrgnlTxRef"));
                if (trr != null && trr.HasError) result.Error = trr.Error;
                if (result.HasError) return result;

                var ii = new PaymentTransactionInformation
                {
                    InstructionId = xTx.GetXmlValue("OrgnlInstrId"),
                    StatusId = xTx.GetXmlValue("StsId"),
                    EndToEndId = xTx.GetXmlValue("OrgnlEndToEndId"),
                    TransactionStatus = GetTransactionIndividualStatusCode(xTx),
                    StatusReasonInformations = GetReturnInformations(xTx, "StsRsnInf"),
                    TransactionReference = trr?.Value,
                };

                result.Value.Add(ii);
            }

            return result.Value.Any() ? result : null;
        }
        /// <summary>
        /// Copies mandate id, signature and frequency as text. It then parses the amendment
        /// details, signature date, amendment flag and the first and final collection dates in that
        /// order, returning at the first error.
        /// </summary>
        protected static MandateReleatedInformationResult GetMandateReleatedInformation(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new MandateReleatedInformationResult
            {
                Value = new MandateReleatedInformation
                {
                    MandateIdentification = xElem.GetXmlValue("MndtId"),
                    ElectronicSignature = xElem.GetXmlValue("ElctrncSgntr"),
                    Frequency = xElem.GetXmlValue("Frqcy"),
                }
            };

            var aidResult = GetAmendmentInformationDetails(xElem.GetXElement("AmdmntInfDtls"));
            if (aidResult != null && aidResult.HasError) result.Error = aidResult.Error;
            if (result.HasError) return result;
            result.Value.AmendmentInformationDetails = aidResult?.Value;

            var dtResult = FlatTextParser.OptDateTimeTokenR("DateOfSignature", xElem.GetXmlValue("DtOfSgntr"));
            if (dtResult != null && dtResult.HasError) result.Error = dtResult.Error;
            if (result.HasError) return result;
            result.Value.DateOfSignature = dtResult?.Value;

            var boolResult = FlatTextParser.OptBoolTokenR("AmendmentIndicator", xElem.GetXmlValue("AmdmntInd"));
            if (boolResult != null && boolResult.HasError) result.Error = boolResult.Error;
            if (result.HasError) return result;

            result.Value.AmendmentIndicator = boolResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("FirstCollectionDate", xElem.GetXmlValue("FrstColltnDt"));
            if (dtResult != null && dtResult.HasError) result.Error = dtResult.Error;
            if (result.HasError) return result;
            result.Value.FirstCollectionDate = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("FinalCollectionDate", xElem.GetXmlValue("FnlColltnDt"));
            if (dtResult != null && dtResult.HasError) result.Error = dtResult.Error;
            if (result.HasError) return result;
            result.Value.FinalCollectionDate = dtResult?.Value;

            return result;
        }
        /// <summary>
        /// Reads the original mandate data. Every party, agent and account is read independently
        /// and stays null when absent, and only OrgnlFnlColltnDt is parsed.
        /// </summary>
        protected static AmendmentInformationDetailsResult GetAmendmentInformationDetails(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new AmendmentInformationDetailsResult
            {
                Value = new AmendmentInformationDetails()
                {
                    MandateId = xElem.GetXmlValue("OrgnlMndtId"),
                    CreditorSchemeIdentification = GetParty(xElem.GetXElement("OrgnlCdtrSchmeId")),
                    CreditorAgent = GetAgent(xElem.GetXElement("OrgnlCdtrAgt")),
                    CreditorAgentAccount = GetAccount(xElem.GetXElement("OrgnlCdtrAgtAcct")),
                    Debtor = GetParty(xElem.GetXElement("OrgnlDbtr")),
                    DebtorAccount = GetAccount(xElem.GetXElement("OrgnlDbtrAcct")),
                    DebtorAgent = GetAgent(xElem.GetXElement("OrgnlDbtrAgt")),
                    DebtorAgentAccount = GetAccount(xElem.GetXElement("OrgnlDbtrAgtAcct")),
                    Frequency = xElem.GetXmlValue("OrgnlFrqcy"),
                }
            };

            var dtResult = FlatTextParser.OptDateTimeTokenR("FinalCollectionDt", xElem.GetXmlValue("OrgnlFnlColltnDt"));
            if (dtResult != null && dtResult.HasError) result.Error = dtResult.Error;
            if (result.HasError) return result;
            result.Value.FinalCollectionDt = dtResult?.Value;

            return result;
        }
        /// <summary>
        /// Copies parties, agents, accounts, payment type and remittance first. It then parses
        /// three optional dates, the mandate block and the two amounts, stopping at the first
        /// error. A null element gives null.
        /// </summary>
        protected static TransactionReferenceReportResult GetTransactionReferenceReport(XElement xElem)
        {
            if (xElem == null) return null;

            var result = new TransactionReferenceReportResult
            {
                Value = new TransactionReferenceReport
                {
                    CreditorSchemeIdentification = GetParty(xElem.GetXElement("CdtrSchmeId")),
                    PaymentTypeInformation = GetPaymentTypeInformation(xElem.GetXElement("PmtTpInf")),
                    PaymentMethod = GetPaymentMethodCode(xElem),
                    RemittanceInformation = GetRemittanceInformation(xElem.GetXElement("RmtInf")),
                    UltimateDebtor = GetParty(xElem.GetXElement("UltmtDbtr")),
                    Debtor = GetParty(xElem.GetXElement("Dbtr")),
                    DebtorAccount = GetAccount(xElem.GetXElement("DbtrAcct")),
                    DebtorAgent = GetAgent(xElem.GetXElement("DbtrAgt")),
                    CreditorAgent = GetAgent(xElem.GetXElement("CdtrAgt")),
                    Creditor = GetParty(xElem.GetXElement("Cdtr")),
                    CreditorAccount = GetAccount(xElem.GetXElement("CdtrAcct")),
                    UltimateCreditor = GetParty(xElem.GetXElement("UltmtCdtr")),
                }
            };

            var dtResult = FlatTextParser.OptDateTimeTokenR("InterbankSettlementData", xElem.GetXmlValue("IntrBkSttlmDt"));
            if (dtResult != null && dtResult.HasError) result.Error = dtResult.Error;
            if (result.HasError) return result;
            result.Value.InterbankSettlementDate = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("RequestedCollectionDate", xElem.GetXmlValue("ReqdColltnDt"));
            if (dtResult != null && dtResult.HasError) result.Error = dtResult.Error;
            if (result.HasError) return result;
            result.Value.RequestedCollectionDate = dtResult?.Value;

            dtResult = FlatTextParser.OptDateTimeTokenR("RequestedExecutionDate", xElem.GetXmlValue("ReqdExctnDt"));
            if (dtResult != null && dtResult.HasError) result.Error = dtResult.Error;
            if (result.HasError) return result;
            result.Value.RequestedExecutionDate = dtResult?.Value;

            var mrirResult = GetMandateReleatedInformation(xElem.GetXElement("MndtRltdInf"));
            if (mrirResult != null && mrirResult.HasError) result.Error = mrirResult.Error;
            if (result.HasError) return result;
            result.Value.MandateRelatedInformation = mrirResult?.Value;

            // InstdAmt is read with isInstructed true, so its amount and Ccy come from the
            // InstdAmt element itself. EqvtAmt uses the default and expects an Amt child.
            var amtResult = GetAmountAndCurrencyXchangeDetails(xElem.GetXElement("Amt/InstdAmt"), true);
            if (amtResult != null && amtResult.HasError) result.Error = amtResult.Error;
            if (result.HasError) return result;
            result.Value.InstructedAmount = amtResult?.Value;

            amtResult = GetAmountAndCurrencyXchangeDetails(xElem.GetXElement("Amt/EqvtAmt"));
            if (amtResult != null && amtResult.HasError) result.Error = amtResult.Error;
            if (result.HasError) return result;
            result.Value.EquivalentAmount = amtResult?.Value;

            return result;
        }

        /// <summary>
        /// Reads a SvcLvl element into a code and proprietary pair. The Cd lookup runs only when
        /// Prtry is empty, so a present Prtry leaves Code unset.
        /// </summary>
        protected static CodeProprietary<ServiceLevelCode> GetServiceLevel(XElement xElem)
        {
            if (xElem == null) return null;

            var val = new CodeProprietary<ServiceLevelCode>
            {
                Proprietary = xElem.GetXmlValue("Prtry")
            };

            if (string.IsNullOrEmpty(val.Proprietary))
            {
                val.Code = GetServiceLevelCode(xElem);
            }

            // The same rule holds for the service level: proprietary text wins, and the result is
            // null when the code is Proprietary and there is no text.
            if (String.IsNullOrEmpty(val.Proprietary) && val.Code == ServiceLevelCode.Proprietary)
                return null;

            return val;
        }
        /// <summary>
        /// Applies the same precedence as GetServiceLevel to LclInstrm: the Prtry text first,
        /// otherwise the Cd lookup, and null when that lookup only yields Proprietary.
        /// </summary>
        protected static CodeProprietary<LocalInstrumentCode> GetLocalInstrument(XElement xElem)
        {
            if (xElem == null) return null;

            var val = new CodeProprietary<LocalInstrumentCode>
            {
                Proprietary = xElem.GetXmlValue("Prtry")
            };

            if (string.IsNullOrEmpty(val.Proprietary))
            {
                val.Code = GetLocalInstrumentCode(xElem);
            }

            if (String.IsNullOrEmpty(val.Proprietary) && val.Code == LocalInstrumentCode.Proprietary)
                return null;

            return val;
        }
        /// <summary>
        /// The code lookup here goes through GetCategoryPurposeCode, which reads a CtgyPurp child
        /// of the passed element rather than Cd. The Prtry-first rule and the null fallback are the
        /// same as in the other pair readers.
        /// </summary>
        protected static CodeProprietary<CategoryPurposeCode> GetCategoryPurpose(XElement xElem)
        {
            if (xElem == null) return null;

            var val = new CodeProprietary<CategoryPurposeCode>
            {
                Proprietary = xElem.GetXmlValue("Prtry")
            };

            if (string.IsNullOrEmpty(val.Proprietary))
            {
                val.Code = GetCategoryPurposeCode(xElem);
            }

            if (String.IsNullOrEmpty(val.Proprietary) && val.Code == CategoryPurposeCode.Proprietary)
                return null;

            return val;
        }
        /// <summary>
        /// The text is upper-cased and then matched by description. Blank or unmatched text gives
        /// defaultValue, which is null unless supplied. For example, "cash" is tried as "CASH".
        /// </summary>
        protected static CategoryPurposeCode? GetCategoryPurpose(string val, CategoryPurposeCode? defaultValue = null)
        {
            if (val.IsNullOrWhiteSpace()) return defaultValue;

            CategoryPurposeCode pc;
            if (TryParseByDescription(val.ToUpper(), out pc))
                return pc;

            return defaultValue;
        }

        // Code to EnumValue
        protected static PaymentMethodCode? GetPaymentMethodCode(XElement xElem)
        {
            // Returns the PaymentMethodCode whose description matches PmtMtd, or null when the
            // element, the tag or a match is missing.
            if (xElem == null) return null;

            PaymentMethodCode pmc;
            var sp = xElem.GetXmlValue("PmtMtd");
            if (TryParseByDescription(sp, out pmc))
                return pmc;

            return null;
        }

        /// <summary>
        /// The tag is supplied by the caller. A null element or an unmatched value gives Undefined
        /// rather than null, so callers never have to handle a missing code.
        /// </summary>
        protected static TransactionGroupStatusCode GetTransactionGroupStatusCode(XElement xElem, string tag)
        {
            if (xElem == null) return TransactionGroupStatusCode.Undefined;

            TransactionGroupStatusCode tc;
            if (TryParseByDescription(xElem.GetXmlValue(tag), out tc))
                return tc;

            return TransactionGroupStatusCode.Undefined;
        }
        /// <summary>
        /// Matches TxSts by description. A null element or an unmatched value gives null, which
        /// GetPaymentTransactionInformations stores as it is.
        /// </summary>
        protected static TransactionIndividualStatusCode? GetTransactionIndividualStatusCode(XElement xElem)
        {
            if (xElem == null) return null;

            TransactionIndividualStatusCode tc;
            if (TryParseByDescription(xElem.GetXmlValue("TxSts"), out tc))
                return tc;

            return null;
        }

        /// <summary>
        /// Matches InstrPrty by description, or null when absent or unmatched.
        /// </summary>
        protected static InstructionPriorityCode? GetInstructionPriorityCode(XElement xElem)
        {
            if (xElem == null) return null;

            InstructionPriorityCode ipc;
            if (TryParseByDescription(xElem.GetXmlValue("InstrPrty"), out ipc))
                return ipc;

            return null;
        }
        /// <summary>
        /// Matches ClrChanl by description, or null when absent or unmatched.
        /// </summary>
        protected static ClearingChannelCode? GetClearingChannelCode(XElement xElem)
        {
            if (xElem == null) return null;

            ClearingChannelCode ccc;
            if (TryParseByDescription(xElem.GetXmlValue("ClrChanl"), out ccc))
                return ccc;

            return null;
        }
        /// <summary>
        /// Non-nullable: a null element or an unmatched CtgyPurp gives Proprietary.
        /// GetCategoryPurpose(XElement) treats that value as "no code" when no Prtry text exists.
        /// </summary>
        protected static CategoryPurposeCode GetCategoryPurposeCode(XElement xElem)
        {
            if (xElem == null) return CategoryPurposeCode.Proprietary;
            CategoryPurposeCode cpc;
            if (TryParseByDescription(xElem.GetXmlValue("CtgyPurp"), out cpc))
                return cpc;

            return CategoryPurposeCode.Proprietary;
        }
        /// <summary>
        /// Matches DtldSts by description, or null when absent or unmatched.
        /// </summary>
        protected static DetailedStatusCode? GetDetailedStatusCode(XElement xElem)
        {
            if (xElem == null) return null;

            DetailedStatusCode tc;
            if (TryParseByDescription(xElem.GetXmlValue("DtldSts"), out tc))
                return tc;

            return null;
        }
        /// <summary>
        /// Proprietary serves as the "nothing matched" value. GetServiceLevel relies on it to
        /// return null when there is also no Prtry text.
        /// </summary>
        protected static ServiceLevelCode GetServiceLevelCode(XElement xElem)
        {
            if (xElem == null) return ServiceLevelCode.Proprietary;

            ServiceLevelCode slc;
            if (TryParseByDescription(xElem.GetXmlValue("Cd"), out slc))
                return slc;

            return ServiceLevelCode.Proprietary;
        }
        /// <summary>
        /// Proprietary is the "nothing matched" value, which GetLocalInstrument turns into null
        /// when there is no Prtry text.
        /// </summary>
        protected static LocalInstrumentCode GetLocalInstrumentCode(XElement xElem)
        {
            if (xElem == null) return LocalInstrumentCode.Proprietary;

            LocalInstrumentCode lic;
            if (TryParseByDescription(xElem.GetXmlValue("Cd"), out lic))
                return lic;

            return LocalInstrumentCode.Proprietary;
        }
        /// <summary>
        /// Matches SeqTp by description, or null when absent or unmatched.
        /// </summary>
        protected static SequenceTypeCode? GetSequenceTypeCode(XElement xElem)
        {
            if (xElem == null) return null;

            SequenceTypeCode stc;
            if (TryParseByDescription(xElem.GetXmlValue("SeqTp"), out stc))
                return stc;

            return null;
        }
        /// <summary>
        /// Proprietary is the "nothing matched" value, which is used by FillRelatedAccount for Type
        /// and by GetAccountType to decide on null.
        /// </summary>
        protected static CashAccountTypeCode GetCashAccountTypeCode(XElement xElem)
        {
            if (xElem == null) return CashAccountTypeCode.Proprietary;

            CashAccountTypeCode cc;
            if (TryParseByDescription(xElem.GetXmlValue("Cd"), out cc))
                return cc;

            return CashAccountTypeCode.Proprietary;
        }
        /// <summary>
        /// Proprietary is returned when Cd is missing or unmatched. GetBalance stores it as it is,
        /// next to any Prtry text.
        /// </summary>
        protected static BalanceTypeCode GetBalanceTypeCode(XElement xElem)
        {
            if (xElem == null) return BalanceTypeCode.Proprietary;

            BalanceTypeCode btc;
            if (TryParseByDescription(xElem.GetXmlValue("Cd"), out btc))
                return btc;

            return BalanceTypeCode.Proprietary;
        }
        /// <summary>
        /// Works like GetBalanceTypeCode for the balance sub-type: Proprietary when Cd is missing
        /// or unmatched.
        /// </summary>
        protected static ExternalBalanceSubTypeCode GetExternalBalanceSubTypeCode(XElement xElem)
        {
            if (xElem == null) return ExternalBalanceSubTypeCode.Proprietary;

            ExternalBalanceSubTypeCode ebstc;
            if (TryParseByDescription(xElem.GetXmlValue("Cd"), out ebstc))
                return ebstc;

            return ExternalBalanceSubTypeCode.Proprietary;
        }
    }
}
