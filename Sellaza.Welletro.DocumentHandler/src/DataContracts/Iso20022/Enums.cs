/*
 * Holds the enumerations used for ISO 20022 document handling and two reflection helpers that
 * convert between enum members and the short codes attached to them through DescriptionAttribute.
 * GetEnumDescription turns a member into its code, falling back to a caller default or the member
 * name. TryParseByDescription goes the other way: it scans the fields of the requested enum for a
 * matching description or, for members without one, a matching name. The helpers share no state
 * and each call reflects over the enum type afresh, so there is no required call order. Members
 * without a Description attribute round-trip through both helpers by their names.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// The class is a container only. Both helpers are static and every enum is nested, so callers
    /// write forms such as Enums.StatusReasonCode.InsufficientFunds, and each helper takes the enum
    /// type from its argument or type parameter.
    /// </summary>
    [Serializable()]
    public class Enums
    {
        /// <summary>
        /// To get the description for an Enum value.
        /// </summary>
        /// <param name="value">To pass the Enum value.</param>
        /// <returns>The description if one exists, otherwise the default value or the Enum name itself.</returns>
        public static string GetEnumDescription(Enum value, string defaultValue = null)
        {
            // Any reflection failure, including a value whose text does not name a field, is
            // turned into the same fallback as a member that has no description.
            try
            {
                // value.ToString() gives the member name for a defined value, and GetField looks
                // up the public static field of that name on the enum type; inherited attributes
                // are not searched. For a value with no named member, such as (ChargeBearerCode)7,
                // ToString gives "7" and GetField returns null. The chained call then throws, and
                // the catch below absorbs it.
                DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType()
                    .GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                    
                // A description always wins over defaultValue; the default is used only when the
                // member has no attribute. Worked: StatusReasonCode.InsufficientFunds gives
                // "AM04". ChargeBearerCode.Shared gives "Shared", or "x" when "x" is passed as
                // defaultValue.
                return (attributes.Length > 0) ? attributes[0].Description : (defaultValue == null ? value.ToString() : defaultValue);
            }
            catch (Exception ex)
            {
                // Mirrors the no-attribute case, so (ChargeBearerCode)7 with no default returns
                // "7". If value itself is null, GetType throws into here. With no default,
                // value.ToString() then throws again and that exception leaves the method; with a
                // default, the default is returned.
                return defaultValue == null ? value.ToString() : defaultValue;
            }
        }

        /// <summary>
        /// Parses an enum value by its description
        /// </summary>
        /// <typeparam name="TEnum">Target enum type</typeparam>
        /// <param name="description">The description</param>
        /// <param name="result">The matching enum value</param>
        /// <returns>True if match was found, otherwise false</returns>
        public static bool TryParseByDescription<TEnum>(string description, out TEnum result)
        {
            // Every failure path, including an exception from reflection or from the cast, ends
            // with false and result set to default(TEnum).
            try
            {
                // The out parameter must be assigned before any return. For these enums,
                // default(TEnum) is the member with value 0, which is the first one declared, such
                // as StatusReasonCode.Proprietary or TransactionGroupStatusCode.Undefined. Callers
                // therefore have to rely on the returned bool, not on result, to tell a match from
                // a miss.
                result = default(TEnum);
                // GetFields() with no binding flags returns the public fields of the type, which
                // for an enum include one static field per member. The first field that matches
                // ends the search, so if two members shared a description, the one returned first
                // would win.
                foreach (FieldInfo fieldInfo in typeof(TEnum).GetFields())
                {
                    // A field that carries a DescriptionAttribute is matched only by that
                    // description, and its name is never tried. So
                    // TryParseByDescription<StatusReasonCode>("Proprietary") returns false,
                    // because that member is described as "PRTRY" and no other field is named
                    // Proprietary.
                    if (Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute)) is DescriptionAttribute
                        attribute)
                    {
                        // The comparison is ordinal and case-sensitive, so "am04" does not match
                        // "AM04". A null description never equals a non-null code, so null finds
                        // no described member and falls through to the name test, which it also
                        // fails.
                        if (attribute.Description != description) continue;
                        // GetValue(null) reads the static member field, and the boxed value is
                        // cast to TEnum. For example, "AM04" against StatusReasonCode ends here
                        // with InsufficientFunds.
                        result = (TEnum) fieldInfo.GetValue(null);
                        return true;
                    }

                    // Reached only for fields without a description. The name test is
                    // case-sensitive too, so TransactionGroupStatusCode accepts "Booked" or
                    // "Undefined" but not "booked".
                    if (fieldInfo.Name != description) continue;
                    // Members such as PurposeCode.Helplessness or CategoryPurposeCode.Unsupported
                    // are found this way. For them, GetEnumDescription writes the name, and that
                    // name parses back here.
                    result = (TEnum) fieldInfo.GetValue(null);
                    return true;
                }

                // No field matched, and result keeps the default set at the start. For example,
                // "PDNG" against TransactionGroupStatusCode ends here, because that enum describes
                // Pending as "PEND" and has no member of that name.
                return false;
            }
            catch (Exception ex)
            {
                // The compiler requires the out parameter to be definitely assigned on this path
                // as well. The value is the same first-member default that a plain miss leaves.
                result = default(TEnum);
                // An exception and an ordinary miss look the same to the caller: both report
                // false.
                return false;
            }
        }
        
        /// <summary>
        /// None of these members has a description, so GetEnumDescription returns names such as
        /// "CreditAdvice", and TryParseByDescription matches only those exact names. None is value
        /// 0, which is also what a failed parse leaves in result.
        /// </summary>
        public enum EDocumentTypes
        {
            None,
            CreditAdvice,
            DebitAdvice,
            StatementOfAccounts,
            PaymentOrderConfirmation,
            DebitOrderConfirmation,
            CertificateOfInterestsEarned,
            /// <summary>
            /// Members are numbered implicitly from 0 in declaration order, so Other is 7.
            /// Inserting a member before it would shift its numeric value, and any stored integer
            /// form depends on that order.
            /// </summary>
            Other
        }

        /// <summary>
        /// These members have no codes. Undefined is declared last, so it is value 4 rather than
        /// the default; default(Expenses) and a failed parse both give Shared.
        /// </summary>
        public enum Expenses
        {
            Shared,
            Our,
            /// <summary>
            /// Without a description, this member is written and parsed by its name exactly as
            /// spelled, Benificiare.
            /// </summary>
            Benificiare,
            ServiceLevel,
            Undefined
        }

        /// <summary>
        /// Undefined is value 2 here, so default(PaymentCountry) and a failed parse give
        /// HomeCountry instead.
        /// </summary>
        public enum PaymentCountry
        {
            HomeCountry,
            ForeignCountries,
            Undefined
        }
        /// <summary>
        /// Normal is value 0 and so is also the failed-parse result; Pension is value 2. All three
        /// are matched by name only.
        /// </summary>
        public enum PaymentPurpose
        {
            Normal,
            Salary,
            Pension
        }

        /// <summary>
        /// Express, not Normal, is value 0, so a failed parse of this enum yields Express.
        /// </summary>
        public enum PaymentPriority  // a.k.a. "Instruction Type" or "Service Level"
        {
            Express,
            Normal
        }
        /// <summary>
        /// These members carry no codes, so GetEnumDescription writes names such as
        /// "BorneByDebtor", and parsing accepts only those names. Shared here and Expenses.Shared
        /// belong to different types and never interfere, because each lookup reflects over one
        /// enum only.
        /// </summary>
        public enum ChargeBearerCode
        {
            BorneByCreditor,
            BorneByDebtor,
            Shared,
            FollowingServiceLevel
        }

        /// <summary>
        /// Grouped is value 0 and the failed-parse result. Names are the only accepted input.
        /// </summary>
        public enum GroupingCode
        {
            Grouped,
            Mixed,
            Single
        }

        /// <summary>
        /// Five undescribed members, BankCheque through ElectronicDraft, take values 0 to 4 in
        /// order. A failed parse yields BankCheque.
        /// </summary>
        public enum ChequeTypeCode
        {
            BankCheque,
            CertifiedCustomerCheque,
            CustomerCheque,
            Draft,
            ElectronicDraft
        }

        /// <summary>
        /// Used by StatusReasonInformation (on rejected incoming messages).
        /// </summary>
        public enum StatusReasonCode
        {
            /// <summary>
            /// Each member's Description is the reason code that GetEnumDescription returns and
            /// TryParseByDescription matches. Every member of this enum is described, so member
            /// names are never accepted as input: "AM04" parses, but "InsufficientFunds" does not.
            /// Proprietary is value 0, the result a failed parse leaves.
            /// </summary>
            [Description("PRTRY")]
            Proprietary,

            /// <summary>
            /// Values are implicit from 0 in declaration order, so AbortedClearingTimeout is 1.
            /// Inserting a code above another member renumbers everything after it, while the code
            /// strings themselves are unaffected.
            /// </summary>
            [Description("AB01")]
            AbortedClearingTimeout,

            [Description("AB02")]
            AbortedClearingFatalError,

            [Description("AB03")]
            AbortedSettlementTimeout,

            [Description("AB04")]
            AbortedSettlementFatalError,

            [Description("AB05")]
            TimeoutCreditorAgent,

            [Description("AB06")]
            TimeoutInstructedAgent,

            [Description("AB07")]
            OfflineAgent,

            [Description("AB08")]
            OfflineCreditorAgent,

            [Description("AB09")]
            ErrorCreditorAgent,

            [Description("AB10")]
            ErrorInstructedAgent,

            [Description("AC01")]
            IncorrectAccountNumber,

            [Description("AC02")]
            InvalidDebtorAccountNumber,

            [Description("AC03")]
            InvalidCreditorAccountNumber,

            [Description("AC04")]
            ClosedAccountNumber,

            [Description("AC05")]
            ClosedDebtorAccountNumber,

            [Description("AC06")]
            BlockedAccount,

            [Description("AC07")]
            ClosedCreditorAccountNumber,

            [Description("AC08")]
            InvalidBranchCode,

            [Description("AC09")]
            InvalidAccountCurrency,

            [Description("AC10")]
            InvalidDebtorAccountCurrency,

            [Description("AC11")]
            InvalidCreditorAccountCurrency,

            [Description("AC12")]
            InvalidAccountType,
            
            [Description("AC13")]
            InvalidDebtorAccountType,

            [Description("AC14")]
            InvalidCreditorAccountType,

            [Description("AG01")]
            TransactionForbidden,

            [Description("AG02")]
            InvalidBankOperationCode,

            [Description("AG03")]
            TransactionNotSupported,

            [Description("AG04")]
            InvalidAgentCountry,

            [Description("AG05")]
            InvalidDebtorAgentCountry,

            [Description("AG06")]
            InvalidCreditorAgentCountry,

            [Description("AG07")]
            UnsuccesfulDirectDebit,

            [Description("AG08")]
            InvalidAccessRights,

            [Description("AG09")]
            PaymentNotReceived,

            [Description("AG10")]
            AgentSuspended,

            [Description("AG11")]
            CreditorAgentSuspended,

            [Description("AGNT")]
            IncorrectAgent,

            [Description("AM01")]
            ZeroAmount,

            [Description("AM02")]
            NotAllowedAmount,

            [Description("AM03")]
            NotAllowedCurrency,

            [Description("AM04")]
            InsufficientFunds,

            [Description("AM05")]
            Duplication,

            [Description("AM06")]
            TooLowAmount,

            [Description("AM07")]
            BlockedAmount,

            /// <summary>
            /// No member carries AM08, so TryParseByDescription&lt;StatusReasonCode&gt;("AM08")
            /// returns false with result Proprietary.
            /// </summary>
            [Description("AM09")]
            WrongAmount,

            [Description("AM10")]
            InvalidControlSum,

            [Description("AM11")]
            InvalidTransactionCurrency,

            [Description("AM12")]
            InvalidAmount,

            [Description("AM13")]
            AmountExceedsClearingSystemLimit,

            [Description("AM14")]
            AmountExceedsAgreedLimit,

            [Description("AM15")]
            AmountBelowClearingSystemMinimum,

            [Description("AM16")]
            InvalidGroupControlSum,

            [Description("AM17")]
            InvalidPaymentInfoControlSum,

            [Description("AM18")]
            InvalidNumberOfTransactions,

            [Description("AM19")]
            InvalidGroupNumberOfTransactions,

            [Description("AM20")]
            InvalidPaymentInfoNumberOfTransactions,

            [Description("AM21")]
            LimitExceeded,

            [Description("AM22")]
            ZeroAmountNotApplied,

            [Description("AM23")]
            AmountExceedsSettlementLimit,

            /// <summary>
            /// The BE series has no members for BE02 or BE03 and resumes at BE04, so those two
            /// texts fail to parse.
            /// </summary>
            [Description("BE01")]
            InconsistentWithEndCustomer,

            [Description("BE04")]
            MissingCreditorAddress,

            [Description("BE05")]
            UnrecognisedInitiatingParty,

            [Description("BE06")]
            UnknownEndCustomer,

            [Description("BE07")]
            MissingDebtorAddress,

            [Description("BE08")]
            MissingDebtorName,

            [Description("BE09")]
            InvalidCountry,

            [Description("BE10")]
            InvalidDebtorCountry,

            [Description("BE11")]
            InvalidCreditorCountry,

            [Description("BE12")]
            InvalidCountryOfResidence,

            [Description("BE13")]
            InvalidDebtorCountryOfResidence,

            [Description("BE14")]
            InvalidCreditorCountryOfResidence,

            [Description("BE15")]
            InvalidIdentificationCode,

            [Description("BE16")]
            InvalidDebtorIdentificationCode,

            [Description("BE17")]
            InvalidCreditorIdentificationCode,

            [Description("BE18")]
            InvalidContactDetails,

            [Description("BE19")]
            InvalidChargeBearerCode,

            [Description("BE20")]
            InvalidNameLength,

            [Description("BE21")]
            MissingName,

            [Description("BE22")]
            MissingCreditorName,

            [Description("CH03")]
            RequestedExecutionDateOrRequestedCollectionDateTooFarInFuture,

            [Description("CH04")]
            RequestedExecutionDateOrRequestedCollectionDateTooFarInPast,

            [Description("CH07")]
            ElementIsNotToBeUsedAtBandCLevel,

            [Description("CH09")]
            MandateChangesNotAllowed,

            [Description("CH10")]
            InformationOnMandateChangesMissing,

            [Description("CH11")]
            CreditorIdentifierIncorrect,

            [Description("CH12")]
            CreditorIdentifierNotUnambiguouslyAtTransactionLevel,

            [Description("CH13")]
            OriginalDebtorAccountIsNotToBeUsed,

            [Description("CH14")]
            OriginalDebtorAgentIsNotToBeUsed,

            [Description("CH15")]
            ElementContentIncludesMoreThan140Characters,

            [Description("CH16")]
            ElementContentFormallyIncorrect,

            [Description("CH17")]
            ElementNotAdmitted,

            [Description("CH19")]
            ValuesWillBeSetToNextTARGETday,

            [Description("CH20")]
            DecimalPointsNotCompatibleWithCurrency,

            [Description("CH21")]
            RequiredCompulsoryElementMissing,

            [Description("CH22")]
            COREandB2BwithinOnemessage,

            [Description("CNOR")]
            Creditorbankisnotregistered,

            [Description("CURR")]
            IncorrectCurrency,

            [Description("CUST")]
            RequestedByCustomer,

            [Description("DNOR")]
            Debtorbankisnotregistered,

            [Description("DS01")]
            ElectronicSignaturesCorrect,

            [Description("DS02")]
            OrderCancelled,

            [Description("DS03")]
            OrderNotCancelled,

            [Description("DS04")]
            OrderRejected,

            [Description("DS05")]
            OrderForwardedForPostprocessing,

            [Description("DS06")]
            TransferOrder,

            [Description("DS07")]
            ProcessingOK,

            [Description("DS08")]
            DecompressionError,

            [Description("DS09")]
            DecryptionError,

            /// <summary>
            /// DS0A to DS0K are declared before DS10. Matching uses the exact text, so their
            /// position in the list affects only the numeric values.
            /// </summary>
            [Description("DS0A")]
            DataSignRequested,

            [Description("DS0B")]
            UnknownDataSignFormat,

            [Description("DS0C")]
            SignerCertificateRevoked,

            [Description("DS0D")]
            SignerCertificateNotValid,

            [Description("DS0E")]
            IncorrectSignerCertificate,

            [Description("DS0F")]
            SignerCertificationAuthoritySignerNotValid,

            [Description("DS0G")]
            NotAllowedPayment,

            [Description("DS0H")]
            NotAllowedAccount,
            
            [Description("DS0K")]
            NotAllowedNumberOfTransaction,

            [Description("DS10")]
            Signer1CertificateRevoked,

            [Description("DS11")]
            Signer1CertificateNotValid,

            [Description("DS12")]
            IncorrectSigner1Certificate,

            [Description("DS13")]
            SignerCertificationAuthoritySigner1NotValid,

            [Description("DS14")]
            UserDoesNotExist,

            [Description("DS15")]
            IdenticalSignatureFound,

            [Description("DS16")]
            PublicKeyVersionIncorrect,

            [Description("DS17")]
            DifferentOrderDataInSignatures,

            [Description("DS18")]
            RepeatOrder,

            [Description("DS19")]
            ElectronicSignatureRightsInsufficient,

            [Description("DS20")]
            Signer2CertificateRevoked,

            [Description("DS21")]
            Signer2CertificateNotValid,

            [Description("DS22")]
            IncorrectSigner2Certificate,

            [Description("DS23")]
            SignerCertificationAuthoritySigner2NotValid,

            [Description("DS24")]
            WaitingTimeExpired,

            [Description("DS25")]
            OrderFileDeleted,

            [Description("DS26")]
            UserSignedMultipleTimes,

            [Description("DS27")]
            UserNotYetActivated,

            [Description("DT01")]
            InvalidDate,

            [Description("DT02")]
            InvalidCreationDate,

            [Description("DT03")]
            InvalidNonProcessingDate,

            [Description("DT04")]
            FutureDateNotSupported,

            [Description("DT05")]
            InvalidCutOffDate,

            [Description("DT06")]
            ExecutionDateChanged,

            /// <summary>
            /// The duplicate-related codes DU01 to DU05, DUPL and AM05 are separate members, each
            /// with its own numeric value.
            /// </summary>
            [Description("DU01")]
            DuplicateMessageID,

            [Description("DU02")]
            DuplicatwelleTroInformationID,

            [Description("DU03")]
            DuplicateTransaction,

            [Description("DU04")]
            DuplicateEndToEndID,

            [Description("DU05")]
            DuplicateInstructionID,

            [Description("DUPL")]
            DuplicatwelleTro,

            [Description("ED01")]
            CorrespondentBankNotPossible,

            [Description("ED03")]
            BalanceInfoRequest,

            [Description("ED05")]
            SettlementFailed,

            [Description("ED06")]
            SettlementSystemNotAvailable,

            [Description("FF01")]
            InvalidFileFormat,

            [Description("FF02")]
            SyntaxError,

            [Description("FF03")]
            InvalidPaymentTypeInformation,

            [Description("FF04")]
            InvalidServiceLevelCode,

            [Description("FF05")]
            InvalidLocalInstrumentCode,

            [Description("FF06")]
            InvalidCategoryPurposeCode,

            [Description("FF07")]
            InvalidPurpose,

            [Description("FF08")]
            InvalidEndToEndId,

            [Description("FF09")]
            InvalidChequeNumber,

            [Description("FF10")]
            BankSystemProcessingError,

            [Description("FF11")]
            ClearingRequestAborted,

            [Description("ID01")]
            CorrespondingOriginalFileStillNotSent,

            [Description("MD01")]
            NoMandate,

            [Description("MD02")]
            MissingMandatoryInformationInMandate,

            [Description("MD05")]
            CollectionNotDue,

            [Description("MD06")]
            RefundRequestByEndCustomer,

            [Description("MD07")]
            EndCustomerDeceased,

            [Description("MS02")]
            NotSpecifiedReasonCustomerGenerated,

            [Description("MS03")]
            NotSpecifiedReasonAgentGenerated,

            [Description("NARR")]
            Narrative,

            [Description("RC01")]
            BankIdentifierIncorrect,

            [Description("RC02")]
            InvalidBankIdentifier,

            [Description("RC03")]
            InvalidDebtorBankIdentifier,

            [Description("RC04")]
            InvalidCreditorBankIdentifier,

            [Description("RC05")]
            InvalidBICIdentifier,

            [Description("RC06")]
            InvalidDebtorBICIdentifier,

            [Description("RC07")]
            InvalidCreditorBICIdentifier,

            [Description("RC08")]
            InvalidClearingSystemMemberIdentifier,

            [Description("RC09")]
            InvalidDebtorClearingSystemMemberIdentifier,

            [Description("RC10")]
            InvalidCreditorClearingSystemMemberIdentifier,

            [Description("RC11")]
            InvalidIntermediaryAgent,

            [Description("RC12")]
            MissingCreditorSchemeId,

            [Description("RCON")]
            RMessageConflict,

            [Description("RF01")]
            NotUniqueTransactionReference,

            [Description("RR01")]
            MissingDebtorAccountorIdentification,

            [Description("RR02")]
            MissingDebtorNameorAddress,

            [Description("RR03")]
            MissingCreditorNameorAddress,

            [Description("RR04")]
            RegulatoryReason,

            [Description("RR05")]
            RegulatoryInformationInvalid,

            [Description("RR06")]
            TaxInformationInvalid,

            [Description("RR07")]
            RemittanceInformationInvalid,

            [Description("RR08")]
            RemittanceInformationTruncated,

            [Description("RR09")]
            InvalidStructuredCreditorReference,

            [Description("RR10")]
            InvalidCharacterSet,

            [Description("RR11")]
            InvalidDebtorAgentServiceID,

            [Description("RR12")]
            InvalidPartyID,

            [Description("SL01")]
            SpecificServiceofferedbyDebtorAgent,

            [Description("SL02")]
            SpecificServiceofferedbyCreditorAgent,

            [Description("SL11")]
            CreditornotonWhitelistofDebtor,

            [Description("SL12")]
            CreditoronBlacklistofDebtor,

            [Description("SL13")]
            MaximumnumberofDirectDebitTransactionsexceeded,

            [Description("SL14")]
            MaximumDirectDebitTransactionAmountexceeded,

            [Description("TA01")]
            TransmissonAborted,

            [Description("TD01")]
            NoDataAvailable,

            [Description("TD02")]
            FileNonReadable,

            [Description("TD03")]
            IncorrectFileStructure,

            [Description("TM01")]
            InvalidCutOffTime,

            [Description("TS01")]
            TransmissionSuccessful,

            /// <summary>
            /// The trailing comma after the last member is valid C# and adds nothing. A new member
            /// can follow it without editing this line, and appending at the end leaves every
            /// existing value unchanged.
            /// </summary>
            [Description("TS04")]
            TransferToSignByHand,
        }

        /// <summary>
        /// Seven described status codes. AcceptedTechnicalValidation is value 0 and the
        /// failed-parse result. Pending is coded PDNG here, while TransactionGroupStatusCode uses
        /// PEND, so the same text does not parse into both enums.
        /// </summary>
        public enum DetailedStatusCode
        {
            [Description("ACTC")]
            AcceptedTechnicalValidation,

            [Description("RJCT")]
            Rejected,

            [Description("PDNG")]
            Pending,

            [Description("ACCP")]
            AcceptedCustomerProfile,

            [Description("ACSP")]
            AcceptedSettlementInProcess,

            [Description("ACSC")]
            AcceptedSettlementCompleted,

            [Description("ACWC")]
            AcceptedWithChange
        }

        public enum TransactionGroupStatusCode  // Group Header or Payment Info or Transaction
        {
            /// <summary>
            /// Undefined has no description, so it is value 0 and also the failed-parse result. It
            /// parses only from the exact text "Undefined", and GetEnumDescription writes it as
            /// "Undefined".
            /// </summary>
            Undefined,
            [Description("ACTC")]
            AcceptedTechnicalValidation,

            [Description("RCVD")]
            Received,

            [Description("PART")]
            PartiallyAccepted,

            /// <summary>
            /// RJCT is shared with the other status enums, but each enum keeps its own numbering:
            /// Rejected is 4 here and 1 in DetailedStatusCode and TransactionIndividualStatusCode.
            /// Casting between these enums therefore lands on a different member, while going
            /// through the code string keeps the meaning.
            /// </summary>
            [Description("RJCT")]
            Rejected,

            [Description("PEND")]
            Pending,

            [Description("ACCP")]
            AcceptedCustomerProfile,

            [Description("ACSP")]
            AcceptedSettlementInProcess,

            [Description("ACSC")]
            AcceptedSettlementCompleted,
 
           [Description("ACWC")]
           AcceptedWithChange,

           /// <summary>
           /// Booked has no code. It is written as its name and parsed only from "Booked".
           /// </summary>
           Booked
        }

        /// <summary>
        /// The codes and their order match DetailedStatusCode, with an undescribed Booked added at
        /// the end. As a result, the first seven members have the same numeric values in both
        /// enums.
        /// </summary>
        public enum TransactionIndividualStatusCode
        {
            [Description("ACTC")]
            AcceptedTechnicalValidation,

            [Description("RJCT")]
            Rejected,

            [Description("PDNG")]
            Pending,

            [Description("ACCP")]
            AcceptedCustomerProfile,

            [Description("ACSP")]
            AcceptedSettlementInProcess,

            [Description("ACSC")]
            AcceptedSettlementCompleted,

            [Description("ACWC")]
            AcceptedWithChange,

            /// <summary>
            /// Booked, value 7, is matched by name because it has no description.
            /// </summary>
            Booked
        }

        /// <summary>
        /// CHK, TRA and TRF are the accepted texts. Cheque is value 0 and the failed-parse result.
        /// </summary>
        public enum PaymentMethodCode
        {
            [Description("CHK")]
            Cheque,

            [Description("TRA")]
            TransferAdvice,

            [Description("TRF")]
            CreditTransfer
        }

        /// <summary>
        /// Code indicating restrictions regarding the movements that must be reported to the account servicer.
        /// </summary>
        public enum DebitCreditReportingIndicatorCode
        {
            /// <summary>
            /// Both is value 0. None of the three members has a description, so names are written
            /// and parsed.
            /// </summary>
            Both,
            Credit,
            Debit
        }

        /// <summary>
        /// INDY and OVRN are the only accepted texts. The names Indy and Overrun are never matched,
        /// because both members are described.
        /// </summary>
        public enum EInterestTypeCode
        {
            [Description("INDY")]
            Indy,
            [Description("OVRN")]
            Overrun
        }
        /// <summary>
        /// Specifies the local payment instrument or service type in a standardised format.
        /// </summary>
        public enum LocalInstrumentCode
        {
            /// <summary>
            /// Codes in this enum vary in form, from two digits to eight letters. They are compared
            /// as whole strings, so no padding or case folding is applied. Proprietary is value 0
            /// and the failed-parse result.
            /// </summary>
            [Description("PRTRY")] //Other, the local instrument name in conveyed in Proprietary element of the document
            Proprietary,
            [Description("TRF")] //Direct Credit – Consumer or Business
            CreditTransfers,
            [Description("82")] //Non pre-authorised Direct Debit Consumer
            NonpreauthorisedDirectDebit,
            [Description("83")] //Pre-authorised Direct Debit Consumer
            PreauthorisedDirectDebit,
            [Description("CPP")] //Direct Credit – Baycash 
            CashPerPost,
            [Description("RTR")] //Direct Credit Debit Returned Items 
            ReturnedCreditTransfers,
            [Description("GST")] //Direct Credit Paystream™
            TruncatedCreditTransfers,
            [Description("DDT")] //Direct Debit Paystream™ Direct Debits
            DirectDebits,
            [Description("RDD")] //Direct Debit Paystream™ Debits Returned Items
            ReturnedDirectDebits,
            [Description("CHN")] //Cheque Paystream™ Cheques
            TruncatedChecks,
            [Description("STR")] //Revoked Direct Credits
            RevokedCreditTransfers,
            [Description("SDD")] //Revoked Direct Debits
            RevokedDirectDebits,
            [Description("SRT")] //Revoked Returned Direct Credit
            RevokedReturnedCreditTransfers,
            [Description("SRD")]   //Revoked Returned Direct Debit
            RevokedReturnedDirectDebits,
            [Description("SCN")]   //Stopped Cheque
            RevokedTruncatedChecks,
            [Description("SGT")]   //Revoked Stopped Cheque
            RevokedTruncatedCreditTransfers,
            [Description("CARD")]  //Card Clearing
            CardClearing,
            [Description("ISE")] // Image cheque collection
            ImagebasedChequeCollection,
            [Description("BSE")] // Paperless cheque collection
            PaperlessChequeCollection,
            [Description("IN")] // Cross Border Customer Credit Transfer
            CrossBorderCustomerCreditTransfer, 
            [Description("58")] // Business to Business Direct Debit
            BusinesstobusinessDirectDebit,
            [Description("19")] // Business to Customer Direct Debit
            BusinesstocustomerDirectDebit, 
            [Description("85")] // PAD accéléré
            PreauthorisedDirectDebitAccelere,
            /// <summary>
            /// The code keeps its leading zero. Because the comparison is textual, "8" would not
            /// select this member, and "08" would not select the member coded "0090".
            /// </summary>
            [Description("08")] // PAD ordinaire
            PreauthorisedDirectDebitOrdinaire,
            [Description("89")] // PAD vérifié
            PreauthorisedDirectDebitVerifie,
            [Description("60")] // Recovered Bill of Exchange or Promissory Note
            RecoveredBillofExchangeorPromissoryNote, 
            /// <summary>
            /// This member and the earlier NonpreauthorisedDirectDebit are separate members whose
            /// names differ only in letter case. They are told apart here by their codes, RIBA and
            /// 82.
            /// </summary>
            [Description("RIBA")] // Non preauthorised direct debit
            Nonpreauthoriseddirectdebit,
            [Description("RIDO")] // Preauthorised revocable direct debit
            PreauthorisedrevocableDirectDebit,
            [Description("RIDV")] // Preauthorised revocable urgent direct debit
            PreauthorisedrevocableurgentDirectDebit,
            /// <summary>
            /// IDEAL and NLGOV are five characters and ACCEPT is six. Length is not checked
            /// anywhere; only exact equality selects a member.
            /// </summary>
            [Description("IDEAL")] // Payments via Internet owned by Currence
            PaymentsviaInternetownedbyCurrence,
            [Description("NLDO")] // Dutch Domestic Bulk Payment
            DutchDomesticBulkPayment,
            [Description("NLUP")] // Dutch Urgent Payment
            DutchUrgentPayment,
            [Description("ACCEPT")] // Payment via Acceptgiro owned by Currence
            PaymentviaAcceptgiroownedbyCurrence,
            [Description("SDN")] // Payments via Standaard Digitale Nota
            PaymentsviaStandaardDigitaleNota,
            [Description("NLGOV")] // Direct debit initiated by the government with special conditions
            Directdebitinitiatedbythegovernmentwithspecialconditions,
            /// <summary>
            /// These four-digit codes are declared out of numeric order, for example 0225 after
            /// 0226 and 0000 last. Declaration order alone fixes the member values.
            /// </summary>
            [Description("0090")] // Mass payment to the beneficiary’s account
            MassPaymentBeneficiary,
            [Description("0091")] // Mass payment to our account
            MassPaymentOurs,
            [Description("0092")] // Mass payment shared
            MassPaymentShared,
            [Description("0002")] // Standing Order
            StandingOrder,
            [Description("0221")] // One-off Authorisation
            OneoffAuthorisation,
            [Description("0224")] // One-off Authorisation – charities
            OneoffAuthorisationCharities,
            [Description("0226")] // One-off Authorisation - construction industry
            OneoffAuthorisationConstructionIndustry,
            [Description("0225")] // One-off Authorisation - tuition fees
            OneoffAuthorisationTuitionFees,
            [Description("0222")] // Standing Order Authorisation - companies
            StandingAuthorisationCompanies,
            [Description("0227")] // Standing Order Authorisation – companies without right to revocation
            StandingAuthorisationCompaniesWithoutDebtorRevocationRight,
            [Description("0220")] // Standing Order Authorisation
            StandingAuthorisationGeneral,
            [Description("0223")] // Standing Order Authorisation - lotteries
            StandingAuthorisationLotteries,
            [Description("0001")] // Converted Bank Payment
            ConvertedBankPayment,
            [Description("0000")] // Business payment
            BusinessPayment,
            [Description("ONCL")] // Overnight (payment day follows debit day)
            Overnight,
            [Description("SDCL")] // Same day (payment day same as debit day)
            SameDay,
            [Description("DDNR")] // DD without the right to direct debits
            CoreNoRefund,
            [Description("DDFA")] // DD with fixed amount (no right of refund)
            DirectDebitFixedAmount,
            [Description("CORE")] // SEPA Direct Debit – Core
            SEPADirectDebitCore,
            /// <summary>
            /// Eight-character codes such as B2BAMIPM and CR1AMIPM parse like any other, by exact
            /// equality with the description.
            /// </summary>
            [Description("B2BAMIPM")] // SEPA B2B Direct Debit – an interbank file contains all AMI transactions of the same payment method
            SEPAB2BDirectDebitAMI,
            [Description("B2B")] // SEPA B2B Direct Debit – an interbank file contains AMI and Non AMI transactions
            SEPABusinesstoBusinessDirectDebit,
            [Description("CR1AMIPM")] // SEPA File Direct Debit – D-1, the file contains all AMI transactions of the same payment method
            SEPACoreD1DirectDebitAMI,
            [Description("CORAMIPM")] // SEPA File Direct Debit – the file contains all AMI transactions of the same payment method
            SEPACoreDirectDebitAMI,
            [Description("COR1")] // SEPA Direct Debit Service Level, Debit with 1- day settlement delay mechanism – Core, the file with AMI and Non AMI transactions
            SEPADirectDebit1DaySettlement,
            [Description("FADAMIPM")] // SEPA Direct Debit Fixed Amount Service Level, the file contains all AMI transactions of the same payment method
            SEPAFADirectDebitAMI,
            /// <summary>
            /// Several of the following three-letter codes differ in one letter, such as CTR and
            /// CTP or POP and POS. A single wrong character makes the parse fail rather than pick a
            /// near match.
            /// </summary>
            [Description("CCI")] // X12 Cash Concentration/Disbursements - Intragroup
            CashConcentrationIntragroup,
            [Description("BTR")] // X12 Machine-to-machine to bank
            BankTransfer,
            [Description("CKS")] // X12 Check-Same Day Settlement Wire
            CheckSameDaySettlementWire,
            [Description("CTR")] // X12 Customer EDC Transaction with Remittance
            CustomerTransfer,
            [Description("CTP")] // X12 Customer EDC Transaction without Remittance
            CustomerTransferPlus,
            [Description("DEP")] // X12 Demand Transfer Deposit to senders account
            DeposittoSendersAccount,
            [Description("FFR")] // X12 Federal Funds Settlement of Return
            FedFundsReturned,
            [Description("FFS")] // X12 Federal Funds Settlement of Sold Position
            FedFundsSold,
            [Description("SVC")] // X12 Non-value service message
            NonValueServiceMessage,
            [Description("DRW")] // X12 Request to draw down on a demand note issued to honour a drawdown request
            DrawdownResponseValuetoHonoraDrawdownRequest,
            [Description("DRB")] // X12 Request to drawdown on a demand note issued by the owner of the demand note
            BanktoBankDrawdownRequestorResponse,
            [Description("DRC")] // X12 Request to drawdown on a demand note issued by a customer or corporation
            CustomerorCorporateDrawdownRequestorResponse,
            [Description("IAT")] // X12 International ACH Transaction
            InternationalACH,
            [Description("CCD")] // X12 Corporate Cash disbursement
            CashConcentrationorDisbursementCorporatecounterparty,
            [Description("CTX")] // X12 Corporate EDC transaction
            CorporateTradeExchange,
            [Description("PPD")] // X12 Prearranged payment or deposit
            PrearrangedPaymentorDepositConsumercounterparty,
            [Description("CIE")] // X12 Customer payments to Utilities
            CustomerInitiatedEntry,
            [Description("RCK")] // X12 Re-presented Returned check entry
            RepresentedCheckEntry,
            [Description("ARC")] // X12 Check truncation entry
            AccountsReceivableCheck,
            [Description("WEB")] // X12 Customer Internet initiated Entry
            InternetInitiatedEntry,
            [Description("POP")] // X12 Checks transferred by Merchant from retail locations
            PointOfPurchase,
            [Description("POS")] // X12 Debit card transactions
            PointOfSale,
            [Description("TEL")] // X12 Customer Initiated via Telephone
            TelephoneInitiatedEntry,
            /// <summary>
            /// SEPAInstantPayment is the last member. Codes appended after it keep every existing
            /// numeric value unchanged.
            /// </summary>
            [Description("INST")] // SEPA Instant Payment
            SEPAInstantPayment
        }

        /// <summary>
        /// Code that identifies how a cheque should be handled by the agent.
        /// </summary>
        public enum InstructionForCreditorAgentCode
        {
            /// <summary>
            /// No codes are attached, so the written text is the member name, such as
            /// "HoldCashForCreditor". PayCreditorByCheque is value 0.
            /// </summary>
            PayCreditorByCheque,
            HoldCashForCreditor,
            PhoneBeneficiary,
            Telecom
        }
        /// <summary>
        /// Identifies the priority of the instruction for the end-to-end information between the initiating and receiving institutions.
        /// </summary>
        public enum InstructionPriorityCode
        {
            /// <summary>
            /// HIGH and NORM are the accepted texts. High is value 0, so a failed parse also reads
            /// as High unless the returned bool is checked.
            /// </summary>
            [Description("HIGH")]
            High,

            [Description("NORM")]
            Normal
        }

        /// <summary>
        /// Specifies the high level purpose of the payment.
        /// </summary>
        public enum CategoryPurposeCode
        {
            /// <summary>
            /// Every member except the final Unsupported carries a four-character code. Proprietary
            /// is value 0 and the failed-parse result.
            /// </summary>
            [Description("PRTRY")]
            Proprietary,

            /// <summary>
            /// Codes such as BONU, CASH and SALA also appear in PurposeCode. The two enums are
            /// separate types with different numbering, and each lookup searches only the requested
            /// one.
            /// </summary>
            [Description("BONU")]
            BonusPayment,

            [Description("CASH")]
            CashManagementTransfer,

            [Description("CBLK")]
            CardBulkClearing,

            [Description("CCRD")]
            CreditCardPayment,

            [Description("CORT")]
            TradeSettlementPayment,

            [Description("DCRD")]
            DebitCardPayment,

            [Description("DIVI")]
            Dividend,

            [Description("DVPM")]
            DeliverAgainstPayment,

            [Description("EPAY")]
            Welletro,

            [Description("FCOL")]
            FeeCollection,

            [Description("GOVT")]
            GovernmentPayment,

            [Description("HEDG")]
            Hedging,

            [Description("ICCP")]
            IrrevocableCreditCardPayment,

            [Description("IDCP")]
            IrrevocableDebitCardPayment,

            [Description("INTC")]
            IntraCompanyPayment,

            [Description("INTE")]
            Interest,

            [Description("LOAN")]
            Loan,

            [Description("MP2B")]
            MobileP2BPayment,

            [Description("MP2P")]
            MobileP2PPayment,

            [Description("OTHR")]
            OtherPayment,

            [Description("PENS")]
            PensionPayment,

            [Description("RVPM")]
            ReceiveAgainstPayment,

            [Description("SALA")]
            SalaryPayment,

            [Description("SECU")]
            Securities,

            /// <summary>
            /// SPSP maps to Instant. Parsing goes by the code, so the text "Instant" is rejected.
            /// </summary>
            [Description("SPSP")]
            Instant,

            [Description("SSBE")]
            SocialSecurityBenefit,

            [Description("SUPP")]
            SupplierPayment,

            [Description("TAXS")]
            TaxPayment,

            [Description("TRAD")]
            Trade,

            [Description("TREA")]
            TreasuryPayment,

            [Description("VATX")]
            ValueAddedTaxPayment,

            /// <summary>
            /// WithHolding closes the coded members. The following Unsupported has no attribute, so
            /// GetEnumDescription returns "Unsupported" unless a default is passed, and
            /// TryParseByDescription finds it only by that exact name.
            /// </summary>
            [Description("WHLD")]
            WithHolding,

            // Has no code and is never written.
            Unsupported
        }

        /// <summary>
        /// Specifies the purpose of the payment in a proprietary form.
        /// Reserved for national use when no public code list is available.
        /// </summary>
        public enum PurposeCode
        {
            /// <summary>
            /// All members carry codes except Helplessness and Disability. ACCT maps to
            /// AccountManagement at value 0, which a failed parse also yields.
            /// </summary>
            [Description("ACCT")]
            AccountManagement,

            [Description("ADCS")]
            AdvisoryDonationCopyrightServices,

            [Description("ADMG")]
            AdministrativeManagement,

            [Description("ADVA")]
            AdvancwelleTro,

            [Description("AEMP")]
            ActiveEmploymentPolicy,

            [Description("AGRT")]
            AgriculturalTransfer,

            [Description("AIRB")]
            Air,

            [Description("ALLW")]
            Allowance,

            [Description("ALMY")]
            AlimonyPayment,

            [Description("ANNI")]
            Annuity,

            [Description("ANTS")]
            AnesthesiaServices,

            [Description("AREN")]
            AccountsReceivablesEntry,

            /// <summary>
            /// Codes may contain digits, such as B112 and BR12. They are matched as exact strings
            /// like the rest.
            /// </summary>
            [Description("B112")]
            TrailerFewelleTro,

            [Description("BBSC")]
            BabyBonusScheme,

            [Description("BCDM")]
            BearerChequeDomestic,

            [Description("BCFG")]
            BearerChequeForeign,

            [Description("BECH")]
            ChildBenefit,

            [Description("BENE")]
            UnemploymentDisabilityBenefit,

            [Description("BEXP")]
            BusinessExpenses,

            [Description("BFWD")]
            BondForward,

            [Description("BKDF")]
            BankLoanDelayedDrawFunding,

            [Description("BKFE")]
            BankLoanFees,

            [Description("BKFM")]
            BankLoanFundingMemo,

            [Description("BKIP")]
            BankLoanAccruedInterestPayment,

            [Description("BKPP")]
            BankLoanPrincipalPaydown,

            [Description("BLDM")]
            BuildingMaintenance,

            [Description("BNET")]
            BondForwardNetting,

            [Description("BOCE")]
            BackOfficeConversionEntry,

            /// <summary>
            /// BONU is value 28 here but 1 in CategoryPurposeCode, so a value cast from one enum to
            /// the other lands on a different member. Converting through GetEnumDescription and
            /// then TryParseByDescription maps by code instead.
            /// </summary>
            [Description("BONU")]
            BonusPayment,

            [Description("BR12")]
            TrailerFeeRebate,

            [Description("BUSB")]
            Bus,

            [Description("CAFI")]
            CustodianManagementfeeInHouse,

            [Description("CASH")]
            CashManagementTransfer,

            [Description("CBFF")]
            CapitalBuilding,

            [Description("CBFR")]
            CapitalBuildingRetirement,

            [Description("CBLK")]
            CardBulkClearing,

            [Description("CBTV")]
            CableTVBill,

            /// <summary>
            /// CCHD is attached only to Cashcompensation. The two members that follow have no
            /// attribute.
            /// </summary>
            [Description("CCHD")]
            Cashcompensation,

            /// <summary>
            /// Helplessness and Disability have no Description, so they are written as their names
            /// and parsed only from "Helplessness" or "Disability"; no code selects them. Their
            /// presence also shifts the values of every later member by two.
            /// </summary>
            Helplessness,

            Disability,

            [Description("CCIR")]
            CrossCurrencyIRS,

            [Description("CCPC")]
            CCPClearedInitialMargin,

            [Description("CCPM")]
            CCPClearedVariationMargin,

            [Description("CCRD")]
            CreditCardPayment,

            [Description("CCSM")]
            CCPClearedInitialMarginSegregatedCash,

            [Description("CDBL")]
            CreditCardBill,

            [Description("CDCB")]
            CardPaymentwithCashBack,

            [Description("CDCD")]
            CashDisbursementAtm,

            [Description("CDCS")]
            CashDisbursementwithSurcharging,

            [Description("CDDP")]
            CardDeferredPayment,

            [Description("CDEP")]
            Creditdefaulteventpayment,

            [Description("CDOC")]
            OriginalCredit,

            [Description("CDQC")]
            QuasiCash,

            [Description("CFDI")]
            CapitalfallingdueInHouse,

            [Description("CFEE")]
            CancellationFee,

            [Description("CGDD")]
            CardGeneratedDirectDebit,

            [Description("CHAR")]
            CharityPayment,

            [Description("CLPR")]
            CarLoanPrincipalRwelletro,

            [Description("CMDT")]
            CommodityTransfer,

            [Description("COLL")]
            CollectionPayment,

            [Description("COMC")]
            CommercialPayment,

            [Description("COMM")]
            Commission,

            [Description("COMT")]
            ConsumerThirdPartyConsolidatedPayment,

            [Description("CORT")]
            TradeSettlementPayment,

            [Description("COST")]
            Costs,

            [Description("CPKC")]
            CarparkCharges,

            [Description("CPYR")]
            Copyright,

            [Description("CRDS")]
            CreditDefaultSwap,

            [Description("CRPR")]
            CrossProduct,

            [Description("CRSP")]
            CreditSupport,

            [Description("CRTL")]
            CreditLine,

            [Description("CSDB")]
            CashDisbursement,

            [Description("CSLP")]
            CompanySocialLoanPaymentToBank,

            [Description("CVCF")]
            ConvalescentCareFacility,

            [Description("DBTC")]
            DebitCollectionPayment,

            [Description("DCRD")]
            DebitCardPayment,

            [Description("DEPT")]
            Deposit,

            [Description("DERI")]
            Derivatives,

            [Description("DIVD")]
            Dividend,

            [Description("DMEQ")]
            DurableMedicaleEquipment,

            [Description("DNTS")]
            DentalServices,

            [Description("DSMT")]
            PrintedOrderDisbursement,

            [Description("DVPM")]
            DeliverAgainstPayment,

            [Description("ECPG")]
            GuaranteedWelleTro,

            [Description("ECPR")]
            WelleTroReturn,

            [Description("ECPU")]
            NonGuaranteedWelleTro,

            [Description("EDUC")]
            Education,

            [Description("ELEC")]
            ElectricityBill,

            [Description("ENRG")]
            Energies,

            [Description("EPAY")]
            Welletro,

            [Description("EQPT")]
            EquityOption,

            [Description("EQUS")]
            EquitySwap,

            [Description("ESTX")]
            EstateTax,

            [Description("ETUP")]
            EPurseTopUp,

            [Description("EXPT")]
            ExoticOption,

            [Description("EXTD")]
            ExchangeTradedDerivatives,

            [Description("FACT")]
            FactorUpdaterelatedpayment,

            [Description("FAND")]
            FinancialAidInCaseOfNaturalDisaster,

            [Description("FCOL")]
            FeeCollection,

            [Description("FCPM")]
            LatwelleTroofFeesCharges,

            [Description("FEES")]
            Fees,

            [Description("FERB")]
            Ferry,

            [Description("FIXI")]
            FixedIncome,

            [Description("FNET")]
            FuturesNettingPayment,

            [Description("FORW")]
            ForwardForeignExchange,

            [Description("FREX")]
            ForeignExchange,

            [Description("FUTR")]
            Futures,

            [Description("FWBC")]
            ForwardBrokerOwnedCashCollateral,

            [Description("FWCC")]
            ForwardClientOwnedCashCollateral,

            [Description("FWLV")]
            ForeignWorkerLevy,

            [Description("FWSB")]
            ForwardBrokerOwnedCashCollateralSegregated,

            [Description("FWSC")]
            ForwardClientOwnedSegregatedCashCollateral,

            [Description("FXNT")]
            ForeignExchangeRelatedNetting,

            [Description("GASB")]
            GasBill,

            [Description("GDDS")]
            PurchaseSaleOfGoods,

            [Description("GDSV")]
            PurchaseSaleOfGoodsAndServices,

            [Description("GFRP")]
            GuaranteeFundRightsPayment,

            [Description("GOVI")]
            GovernmentInsurance,

            [Description("GOVT")]
            GovernmentPayment,

            [Description("GSCB")]
            PurchaseSaleOfGoodsAndServicesWithCashBack,

            [Description("GSTX")]
            GoodsServicesTax,

            [Description("GVEA")]
            AustrianGovernmentEmployeesCategoryA,

            [Description("GVEB")]
            AustrianGovernmentEmployeesCategoryB,

            [Description("GVEC")]
            AustrianGovernmentEmployeesCategoryC,

            [Description("GVED")]
            AustrianGovernmentEmployeesCategoryD,

            [Description("GWLT")]
            GovermentWarLegislationTransfer,

            [Description("HEDG")]
            Hedging,

            [Description("HLRP")]
            HousingLoanRwelletro,

            [Description("HLTC")]
            HomeHealthCare,

            [Description("HLTI")]
            HealthInsurance,

            [Description("HREC")]
            HousingRelatedContribution,

            [Description("HSPC")]
            HospitalCare,

            [Description("HSTX")]
            HousingTax,

            [Description("ICCP")]
            IrrevocableCreditCardPayment,

            [Description("ICRF")]
            IntermediateCareFacility,

            [Description("IDCP")]
            IrrevocableDebitCardPayment,

            [Description("IHRP")]
            InstalmentHirePurchaseAgreement,

            [Description("INPC")]
            InsurancePremiumCar,

            [Description("INSM")]
            Installment,

            [Description("INSU")]
            InsurancePremium,

            [Description("INTC")]
            IntraCompanyPayment,

            [Description("INTE")]
            Interest,

            [Description("INTX")]
            IncomeTax,

            [Description("INVS")]
            InvestmentSecurities,

            [Description("IVPT")]
            InvoicwelleTro,

            [Description("LBIN")]
            LendingBuyInNetting,

            [Description("LBRI")]
            LaborInsurance,

            [Description("LCOL")]
            LendingCashCollateralFreeMovement,

            [Description("LFEE")]
            LendingFees,

            [Description("LICF")]
            LicenseFee,

            [Description("LIFI")]
            LifeInsurance,

            [Description("LIMA")]
            LiquidityManagement,

            [Description("LMEQ")]
            LendingEquitymarkedTomarketcashcollateral,

            [Description("LMFI")]
            LendingFixedIncomemarkedTomarketcashcollateral,

            [Description("LMRK")]
            LendingunspecifiedtypeofmarkedTomarketcashcollateral,

            [Description("LOAN")]
            Loan,

            [Description("LOAR")]
            LoanRwelletro,

            [Description("LREB")]
            Lendingrebatwelletros,

            [Description("LREV")]
            LendingRevenuwelleTros,

            [Description("LSFL")]
            LendingClaimPayment,

            [Description("LTCF")]
            LongTermCareFacility,

            [Description("MAFC")]
            MedicalAidFundContribution,

            [Description("MARG")]
            Dailymarginonlistedderivatives,

            [Description("MBSB")]
            MBSBrokerOwnedCashCollateral,

            [Description("MBSC")]
            MBSClientOwnedCashCollateral,

            [Description("MCDM")]
            MultiCurrenyChequeDomestic,

            [Description("MCFG")]
            MultiCurrenyChequeForeign,

            [Description("MDCS")]
            MedicalServices,

            [Description("MGCC")]
            FuturesInitialMargin,

            [Description("MGSC")]
            FuturesInitialMarginClientOwnedSegregatedCashCollateral,

            [Description("MP2B")]
            MobileP2BPayment,

            [Description("MP2P")]
            MobileP2PPayment,

            [Description("MSVC")]
            MultipleServiceTypes,

            [Description("MTUP")]
            MobileTopUp,

            [Description("NETT")]
            Netting,

            [Description("NITX")]
            NetIncomeTax,

            [Description("NOWS")]
            NotOtherwiseSpecified,

            [Description("NWCH")]
            NetworkCharge,

            [Description("NWCM")]
            NetworkCommunication,

            [Description("OCCC")]
            ClientownedOCCpledgedcollateral,

            [Description("OCDM")]
            OrderChequeDomestic,

            [Description("OCFG")]
            OrderChequeForeign,

            [Description("OFEE")]
            OpeningFee,

            [Description("OPBC")]
            OTCOptionBrokerownedCashcollateral,

            [Description("OPCC")]
            OTCOptionClientownedCashcollateral,

            [Description("OPSB")]
            OTCOptionBrokerOwnedSegregatedCashCollateral,

            [Description("OPSC")]
            OTCOptionClientOwnedCashSegregatedCashCollateral,

            [Description("OPTN")]
            FXOption,

            [Description("OTCD")]
            OTCDerivatives,

            /// <summary>
            /// OTHR maps to Other here but to OtherPayment in CategoryPurposeCode. Because parsing
            /// is scoped to the requested enum, the same code selects the right member in each.
            /// </summary>
            [Description("OTHR")]
            Other,

            [Description("OTLC")]
            OtherTelecomRelatedBill,

            [Description("PADD")]
            Preauthorizeddebit,

            [Description("PAYR")]
            Payroll,

            [Description("PEFC")]
            PensionFundContribution,

            [Description("PENO")]
            PaymentBasedOnEnforcementOrder,

            [Description("PENS")]
            PensionPayment,

            [Description("PHON")]
            TelephoneBill,

            [Description("POPE")]
            PointofPurchaseEntry,

            [Description("PPTI")]
            PropertyInsurance,

            [Description("PRCP")]
            PricwelleTro,

            [Description("PRME")]
            PreciousMetal,

            [Description("PTSP")]
            PaymentTerms,

            [Description("PTXP")]
            PropertyTax,

            [Description("RCKE")]
            RePresentedCheckEntry,

            [Description("RCPT")]
            ReceiptPayment,

            [Description("RDTX")]
            RoadTax,

            [Description("REBT")]
            Rebate,

            [Description("REFU")]
            Refund,

            [Description("RELG")]
            RentalLeaseGeneral,

            [Description("RENT")]
            Rent,

            [Description("REOD")]
            AccountOverdraftRwelletro,

            [Description("REPO")]
            RepurchaseAgreement,

            [Description("RHBS")]
            RehabilitationSupport,

            [Description("RIMB")]
            Reimbursementofapreviouserroneoustransaction,

            [Description("RINP")]
            RecurringInstallmentPayment,

            [Description("RLWY")]
            Railway,

            [Description("ROYA")]
            Royalties,

            [Description("RPBC")]
            Bilateralrepobrokerownedcollateral,

            [Description("RPCC")]
            Repoclientownedcollateral,

            [Description("RPNT")]
            Bilateralrepointernetnetting,

            [Description("RPSB")]
            Bilateralrepobrokerownedsegregatedcashcollateral,

            [Description("RPSC")]
            BilateralRepoclientownedsegregatedcashcollateral,

            [Description("RRBN")]
            RoundRobin,

            [Description("RVPM")]
            ReceiveAgainstPayment,

            [Description("RVPO")]
            ReverseRepurchaseAgreement,

            [Description("SALA")]
            SalaryPayment,

            [Description("SAVG")]
            Savings,

            [Description("SBSC")]
            SecuritiesBuySellSellBuyBack,

            [Description("SCIE")]
            SingleCurrencyIRSExotic,

            [Description("SCIR")]
            SingleCurrencyIRS,

            [Description("SCRP")]
            SecuritiesCrossProducts,

            [Description("SCVE")]
            PurchaseSaleOfServices,

            [Description("SECU")]
            Securities,

            [Description("SEPI")]
            SecuritiesPurchaseInHouse,

            [Description("SHBC")]
            BrokerownedcollateralShortSale,

            [Description("SHCC")]
            ClientownedcollateralShortSale,

            [Description("SHSL")]
            ShortSell,

            [Description("SLEB")]
            SecuritiesLendingAndBorrowing,

            [Description("SLOA")]
            SecuredLoan,

            [Description("SLPI")]
            PaymentSlipInstruction,

            [Description("SPLT")]
            Splitpayments,

            [Description("SSBE")]
            SocialSecurityBenefit,

            [Description("STDY")]
            Study,

            [Description("SUBS")]
            Subscription,

            [Description("SUPP")]
            SupplierPayment,

            [Description("SWBC")]
            SwapBrokerownedcashcollateral,

            [Description("SWCC")]
            SwapClientownedcashcollateral,

            [Description("SWFP")]
            Swapcontractfinalpayment,

            [Description("SWPP")]
            Swapcontractpartialpayment,

            [Description("SWPT")]
            Swaption,

            [Description("SWRS")]
            Swapcontractresetpayment,

            [Description("SWSB")]
            SwapsBrokerOwnedSegregatedCashCollateral,

            [Description("SWSC")]
            SwapsClientOwnedSegregatedCashCollateral,

            [Description("SWUF")]
            Swapcontractupfrontpayment,

            [Description("TAXR")]
            TaxRefund,

            [Description("TAXS")]
            TaxPayment,

            [Description("TBAN")]
            TBApairOffnetting,

            [Description("TBAS")]
            ToBeAnnounced,

            [Description("TBBC")]
            TBABrokerownedcashcollateral,

            [Description("TBCC")]
            TBAClientownedcashcollateral,

            [Description("TBIL")]
            TelecommunicationsBill,

            [Description("TCSC")]
            TownCouncilServiceCharges,

            [Description("TELI")]
            TelephoneInitiatedTransaction,

            [Description("TLRF")]
            NonUSmutualfundtrailerfewelletro,

            [Description("TLRR")]
            NonUSmutualfundtrailerfeerebatwelletro,

            [Description("TMPG")]
            TMPGclaimpayment,

            [Description("TPRI")]
            TriPartyRepoInterest,

            [Description("TPRP")]
            TriPartyReponetting,

            [Description("TRAD")]
            TradeServices,

            [Description("TRCP")]
            TreasuryCrossProduct,

            [Description("TREA")]
            TreasuryPayment,

            [Description("TRFD")]
            TrustFund,

            [Description("TRNC")]
            TruncatedPaymentSlip,

            [Description("TRPT")]
            RoadPricing,

            [Description("TRVC")]
            TravellerCheque,

            [Description("UBIL")]
            Utilities,

            [Description("UNIT")]
            UnitTrustPurchase,

            [Description("VATX")]
            ValueAddedTaxPayment,

            [Description("VIEW")]
            VisionCare,

            [Description("WEBI")]
            InternetInitiatedTransaction,

            [Description("WHLD")]
            WithHolding,

            /// <summary>
            /// WTER is the last code. Appending members after it leaves existing values unchanged.
            /// </summary>
            [Description("WTER")]
            WaterBill

        }

        /// <summary>
        /// No codes are attached, so members are written and parsed by names such as "EMail".
        /// ElectronicDataInterchange is value 0.
        /// </summary>
        public enum RemittanceLocationMethodCode
        {
            ElectronicDataInterchange,
            EMail,
            Fax,
            Post,
            UniformResourceIdentifier
        }

        /// <summary>
        /// The three members have no Description attributes; the XML doc comments on them are not
        /// attributes. GetEnumDescription therefore returns the names Agreed, Sale and Spot, valued
        /// 0 to 2.
        /// </summary>
        public enum RateTypeCode
        {
            /// <summary>
            /// Rate is agreed upon by the customer and the institution.
            /// </summary>
            Agreed,

            /// <summary>
            /// Rate is linked to the sale of the currency which is being quoted.
            /// </summary>
            Sale,

            /// <summary>
            /// Rate is the current spot rate.
            /// </summary>
            Spot
        }

        /// <summary>
        /// Eleven undescribed members are parsed by exact name. CommercialInvoice is value 0.
        /// </summary>
        public enum ReferredDocumentType
        {
            CommercialInvoice,
            CommercialContract,
            CreditNoteRelatedToFinancialAdjustment,
            CreditNote,
            DebitNote,
            DispatchAdvice,
            DebitNoteRelatedToFinancialAdjustment,
            HireInvoice,
            MeteredServiceInvoice,
            SelfBilledInvoice,
            StatementOfAccount
        }

        /// <summary>
        /// DispatchAdvice here and DispatchAdvice in ReferredDocumentType are different types with
        /// different values, 0 here and 5 there.
        /// </summary>
        public enum CreditorReferenceTypeCode
        {
            DispatchAdvice,
            ForeignExchangeDealReference,
            PurchaseOrder,
            RemittanceAdviceMessage,
            RelatedPaymentInstruction,
            StructuredCommunicationReference
        }

        public enum ClearingChannelCode
        {
            /// <summary>
            /// BOOK, MPNS, RTGS and RTNS are the accepted texts. BookTransfer is value 0.
            /// </summary>
            [Description("BOOK")]
            BookTransfer,

            [Description("MPNS")]
            MassPaymentNetSystem,

            [Description("RTGS")]
            RealTimeGrossSettlementSystem,

            [Description("RTNS")]
            RealTimeNetSettlementSystem
        }

        /// <summary>
        /// Balance Types
        /// </summary>
        public enum BalanceTypeCode
        {
            /// <summary>
            /// The trailing comments repeat the member names, but parsing goes by the code: "CLBD"
            /// succeeds while "ClosingBooked" fails. Proprietary is value 0.
            /// </summary>
            [Description("PRTRY")]   //Proprietary 
            Proprietary,

            [Description("XPCD")]   //Expected 
            Expected,

            [Description("OPAV")]   //OpeningAvailable
            OpeningAvailable,

            [Description("ITAV")]   // InterimAvailable
            InterimAvailable,

            [Description("CLAV")]   //ClosingAvailable
            ClosingAvailable,

            [Description("FWAV")]   //ForwardAvailable
            ForwardAvailable,

            [Description("CLBD")]   //ClosingBooked
            ClosingBooked,

            [Description("ITBD")]   //InterimBooked
            InterimBooked,

            [Description("OPBD")]   //OpeningBooked
            OpeningBooked,

            [Description("PRCD")]   //PreviouslyClosedBooked
            PreviouslyClosedBooked,

            [Description("INFO")]   //Information 
            Information
        }

        /// <summary>
        /// CashAccountType3Code -> CashAccountType3Choice
        /// </summary>
        public  enum CashAccountTypeCode
        {
            /// <summary>
            /// Codes such as CASH, CHAR, COMM and LOAN also appear in the purpose enums. A lookup
            /// covers only the TEnum supplied, so the same text yields a different member per enum;
            /// for example, "CASH" gives CashPayment here.
            /// </summary>
            [Description("PRTRY")]                  // Proprietary
            Proprietary,

            [Description("CACC")]                   // Current
            Current,

            [Description("CASH")]                   // CashPayment
            CashPayment,

            [Description("CHAR")]                   // Charges
            Charges,

            [Description("CISH")]                   // CashIncome
            CashIncome,

            [Description("COMM")]                   // Commission 
            Commission,

            [Description("CPAC")]                   // ClearingParticipantSettlementAccount
            ClearingParticipantSettlementAccount,

            [Description("LLSV")]                   // LimitedLiquiditySavingsAccount
            LimitedLiquiditySavingsAccount,

            [Description("LOAN")]                   // Loan
            Loan,

            [Description("MGLD")]                   // MarginalLending
            MarginalLending,

            [Description("MOMA")]                   // MoneyMarket
            MoneyMarket,

            [Description("NREX")]                   // NonResidentExternal
            NonResidentExternal,

            [Description("ODFT")]                   // Overdraft
            Overdraft,

            [Description("ONDP")]                   // OverNightDeposit
            OverNightDeposit,

            [Description("OTHR")]                   // OtherAccount
            OtherAccount,

            [Description("SACC")]                   // Settlement
            Settlement,

            [Description("SLRY")]                   // Salary
            Salary,

            [Description("SVGS")]                   // Savings
            Savings,

            [Description("TAXE")]                   // Tax
            Tax,

            [Description("TRAN")]                   // TransactingAccount
            TransactingAccount,

            [Description("TRAS")]                   // CashTrading
            CashTrading
        }

        /// <summary>
        /// From ExternalBalanceSubType1Code-
        /// Specifies the nature of the balance.
        /// </summary>
        public enum ExternalBalanceSubTypeCode
        {

            /// <summary>
            /// PDNG here maps to SecuritiesPending and FCOL to FirmCollateralization. They do not
            /// clash with the same codes in other enums, because each enum is searched on its own.
            /// Proprietary is value 0.
            /// </summary>
            [Description("PRTRY")]              // Proprietary                
            Proprietary,

            [Description("ADJT")]              // Adjustment
            Adjustment,

            [Description("BCUR")]              // BaseCurrency
            BaseCurrency,

            [Description("BLCK")]              // Blocked 
            Blocked,

            [Description("BLKD")]              // BlockedFunds
            BlockedFunds,

            [Description("DLOD")]              // DaylightOverdraft
            DaylightOverdraft,

            [Description("EAST")]              // EligibleAssets
            EligibleAssets,

            [Description("FCOL")]              // FirmCollateralization 
            FirmCollateralization,

            [Description("FCOU")]              // AmountsFirmCollateral
            AmountsFirmCollateral,

            [Description("FORC")]              // SecuritiesForecast
            SecuritiesForecast,

            [Description("FUND")]              // NetFunding
            NetFunding,

            [Description("INTM")]              // Intermediate
            Intermediate,

            [Description("LCUR")]              // LocalCurrency
            LocalCurrency,

            [Description("LRLD")]              // LimitRelated
            LimitRelated,

            [Description("NOTE")]              // ReservedLiquidity
            ReservedLiquidity,

            [Description("PDNG")]              // SecuritiesPending
            SecuritiesPending,

            [Description("PIPO")]              // PayInPayOut
            PayInPayOut,

            [Description("PRAV")]              // ProgressiveAverage
            ProgressiveAverage,

            [Description("RESV")]              // Reserve
            Reserve,

            [Description("SCOL")]              // SelfCollateralization
            SelfCollateralization,

            [Description("SCOU")]              // AmountsSelfCollateral
            AmountsSelfCollateral,

            [Description("THRE")]              // Threshold
            Threshold
        }

        public enum AddressType
        {
            /// <summary>
            /// ADDR maps to PostalAddress, value 0, which is also what a failed parse leaves.
            /// </summary>
            [Description("ADDR")]
            PostalAddress,

            [Description("BIZZ")]
            BusinessAddress,

            [Description("DLVY")]
            DeliveryAddress,

            [Description("HOME")]
            PrivateAddress,

            [Description("MLTO")]
            MailAddress,

            [Description("PBOX")]
            PostBox
        }

        /// <summary>
        /// From ServiceLevel8Choice, specifies the highest order of priority for execution.
        /// </summary>
        public enum ServiceLevelCode
        {
            /// <summary>
            /// PRTRY is Proprietary at value 0, as in the other coded enums that include it. The
            /// remaining codes are four letters.
            /// </summary>
            [Description("PRTRY")]              // Proprietary                
            Proprietary,

            [Description("BKTR")]              // BookTransaction
            BookTransaction,

            [Description("NUGP")]              // NonurgentPriorityPayment
            NonurgentPriorityPayment,

            [Description("NURG")]              // NonurgentPayment
            NonurgentPayment,

            [Description("PRPT")]              // EBAPriorityService 
            EBAPriorityService,

            [Description("SDVA")]              // SameDayValue
            SameDayValue,

            [Description("SEPA")]              // SingleEuroPaymentsArea
            SingleEuroPaymentsArea,

            [Description("SVDE")]              // DomesticChequeClearingandSettlement
            DomesticChequeClearingandSettlement,

            [Description("URGP")]              // UrgentPayment 
            UrgentPayment,

            [Description("URNS")]              // UrgentPaymentNetSettlement 
            UrgentPaymentNetSettlement
        }

        /// <summary>
        /// From SequenceType1Code - sequential type of the direct debit transaction
        /// </summary>
        public enum SequenceTypeCode
        {
            /// <summary>
            /// Members follow the alphabetical order of their codes (FNAL, FRST, OOFF, RCUR), so
            /// Final, not First, is value 0 and the failed-parse result.
            /// </summary>
            [Description("FNAL")]              // Final
            Final,

            [Description("FRST")]              // First
            First,

            [Description("OOFF")]              // OneOff
            OneOff,

            [Description("RCUR")]              // Recurring
            Recurring
        }
    }
}
