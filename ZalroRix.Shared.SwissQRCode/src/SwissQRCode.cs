using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.SwissQRCode
{
    //-----SwissQRCode
    //
    // The SwissQRCode provides an API for parsing an existing Swiss QR Code and also for 
    // populating the information needed to create a new one.
    //
    //------------------
    //SwissQRCode Design
    //------------------
    //
    // A QR Code image is made up of various components; Header, Creditor, Debitor, etc. Each one
    // of these components is made up of various properties; IBAN, Address Type, Name, etc. The
    // specification outlines specific rules for each component and the properties they are made up
    // of. The rules for a component of an image are composed of a regular expression pattern that
    // is applied. Some properties may be optional while others are required. In most case, those 
    // that are optional, a specific set of other roperties must be present, this situation is 
    // explained in the sepecification.
    //
    // To effectively address these requirements, two classes were used to hold the required information.
    // GroupRule: Holds a collection of Rules for properties of a given Component.
    // PropertyRule: Holds the metadata for a single property (attribute)
    // 
    //
    // SwissQRCode is responsible for holding the individual Components with their specific
    // properties, in the order indicated in the specification. In addition, it implements a
    // Validate method where each Group Component is required to return a list of broken rules.
    //

    public class SwissQRCode
    {
        //-----Constants
        public const int MAX_QR_CODE_DATA_LENGTH = 1158;
        public const string IBAN_ESR = "IBAN_ESR";
        /// <summary>
        /// Only one trailing tab is removed, and only when it is the very last character.
        /// </summary>
        public const string TERMINATION_STRING = "\t";

        /// <summary>
        /// The compiled parse regex is cached for the process lifetime and built on first use
        /// without a lock.
        /// </summary>
        private static Regex reg;

        //---------------------------------
        #region Public Methods

        // Name: Parse
        //
        // Description: This method will expect a complete QR Code Image string to be passed into the
        // method and it will return a SwissQRCode object. If the string is null or empty or it does not 
        // conform to the expected input, null will be returned. A string longer than the maximum
        // allowed length raises an ArgumentException.
        //
        public static SwissQRCode Parse(string qrCodeString)
        {

            if (string.IsNullOrEmpty(qrCodeString))
                return null;

            // The length check runs before the tab is removed, so the limit applies to the raw
            // input.
            if (qrCodeString.Length > SwissQRCode.MAX_QR_CODE_DATA_LENGTH)
            {
                throw new ArgumentException($"The input string is longer than the maximum {SwissQRCode.MAX_QR_CODE_DATA_LENGTH} allowed length of Swiss QR Code");
            }

            //Some banks add a tab (\t) at the end, we remove this tab as its not part of standard Swiss QR Code
            if (qrCodeString.EndsWith(TERMINATION_STRING))
            {
                qrCodeString = qrCodeString.Substring(0, qrCodeString.Length - 1);
            }

            var qrCode = new SwissQRCode();
            // The pattern is taken from a fresh instance's static group rules. Singleline lets '.'
            // cross line breaks.
            if(reg == null) reg = new Regex(qrCode.RegexPattern, RegexOptions.Compiled | RegexOptions.Singleline);

            //Perform the match using the regular expression
            var m = reg.Match(qrCodeString);

            // A single regex covers the whole text, so any group failing to match rejects the
            // entire code.
            if (!m.Success)
                return null;

            //Parse each of the components 
            qrCode.Header.Parse(m);
            qrCode.CreditorInformation.Parse(m);
            qrCode.Creditor.Parse(m);
            qrCode.DefinitiveCreditor.Parse(m);
            qrCode.PaymentInformation.Parse(m);
            qrCode.Debitor.Parse(m);
            qrCode.PaymentReference.Parse(m);
            qrCode.AdditionalInfo.Parse(m);
            qrCode.AlternativwelleTroMethods.Parse(m);

            return qrCode;
        }

        // Name: CreateEmpty
        //
        // Description: This method will create and empty instance of the SwissQRCode for data authoring purposes.
        //
        public static SwissQRCode CreateEmpty()
        {
            return new SwissQRCode();
        }

        #endregion
        //---------------------------------
        #region Validation Helpers
        // Name: ValidateQRIbanHasRequiredQRReference
        //
        // Description: A QR-IBAN must be used together with a QR reference and a QR reference
        // requires a QR-IBAN. When this is not the case, both the IBAN and the Reference are
        // reported as broken rules.
        //
        private void ValidateQRIbanHasRequiredQRReference(List<string> violations)
        {
            // This is skipped if either field already failed, so a field is not listed twice.
            if(!violations.Contains("IBAN")
                && !violations.Contains(nameof(PaymentReference.Reference)))
            {
                // A QR-IBAN needs type QRR, and type QRR needs a QR-IBAN. Either mismatch reports
                // both fields together.
                if(IBANFunc.IsSwissQRIBAN(CreditorInformation.Iban) 
                    && (string.IsNullOrWhiteSpace(PaymentReference.ReferenceType) 
                    || PaymentReference.ReferenceType != PaymentReference.QR_REFERENCE_TYPE))
                {
                    violations.Add("IBAN");
                    violations.Add(nameof(PaymentReference.Reference));
                    return;
                }
                if(!string.IsNullOrWhiteSpace(PaymentReference.ReferenceType) 
                    && PaymentReference.ReferenceType == PaymentReference.QR_REFERENCE_TYPE
                    && !IBANFunc.IsSwissQRIBAN(CreditorInformation.Iban))
                {
                    violations.Add("IBAN");
                    violations.Add(nameof(PaymentReference.Reference));
                    return;
                }

            }

        }

        #endregion

        #region Non-Public Constructor

        internal SwissQRCode()
        {
            Header = new Header();
            CreditorInformation = new CreditorInformation();
            Creditor = new Creditor();
            DefinitiveCreditor = new DefinitiveCreditor();
            PaymentInformation = new PaymentInformation();
            Debitor = new Debitor();
            PaymentReference = new PaymentReference();
            AdditionalInfo = new AdditionalInformation();
            AlternativwelleTroMethods = new AlternativwelleTroMethods();
        }

        #endregion
        //---------------------------------
        #region Properties

        private string RegexPattern =>
            RegexPatterns.Concatenate(
                includeStartAndEnd: true,
                Header.GroupRegexPattern,
                CreditorInformation.GroupRegexPattern,
                Creditor.GroupRegexPattern,
                DefinitiveCreditor.GroupRegexPattern,
                PaymentInformation.GroupRegexPattern,
                Debitor.GroupRegexPattern,
                PaymentReference.GroupRegexPattern,
                AdditionalInfo.GroupRegexPattern,
                AlternativwelleTroMethods.GroupRegexPattern);

        public virtual string StringValue
        {
            get
            {
                var result = new StringBuilder();
                result.Append(Header.StringValue);
                // Groups are joined by CRLF with no trailing separator after the last group. The
                // order must match RegexPattern so the output can be parsed back.
                result.Append("\r\n");
                result.Append(CreditorInformation.StringValue);
                result.Append("\r\n");
                result.Append(Creditor.StringValue);
                result.Append("\r\n");
                result.Append(DefinitiveCreditor.StringValue);
                result.Append("\r\n");
                result.Append(PaymentInformation.StringValue);
                result.Append("\r\n");
                result.Append(Debitor.StringValue);
                result.Append("\r\n");
                result.Append(PaymentReference.StringValue);
                result.Append("\r\n");
                result.Append(AdditionalInfo.StringValue);
                result.Append("\r\n");
                result.Append(AlternativwelleTroMethods.StringValue);
                return result.ToString();
            }
        }

        public virtual string StringValueUTF8
        {
            get
            {
                // Converts to UTF-8 bytes, then decodes them as UTF-8, so the result does not
                // depend on the system encoding.
                var outputBytes = System.Text.Encoding.UTF8.GetBytes(StringValue);
                return System.Text.Encoding.UTF8.GetString(outputBytes);
            }
        }

        public Header Header { get; set; }
        public CreditorInformation CreditorInformation { get; set; }
        public Creditor Creditor { get; set; }
        public DefinitiveCreditor DefinitiveCreditor { get; set; }
        public PaymentInformation PaymentInformation { get; set; }
        public Debitor Debitor { get; set; }
        public PaymentReference PaymentReference { get; set; }
        public AdditionalInformation AdditionalInfo { get; set; }
        public AlternativwelleTroMethods AlternativwelleTroMethods { get; set; }

        #endregion
        //---------------------------------
        #region Public Methods

        public bool Validate(List<string> brokenRules)
        {
            // A null list is replaced with a local one, so callers passing null get only the bool
            // back.
            var result = brokenRules != null ? brokenRules : new List<string>();

            Header.Validate(result);
            CreditorInformation.Validate(result);
            Creditor.Validate(result);
            DefinitiveCreditor.Validate(result);
            PaymentInformation.Validate(result);
            Debitor.Validate(result);
            PaymentReference.Validate(result);
            AdditionalInfo.Validate(result);
            AlternativwelleTroMethods.Validate(result);

            // Runs last because it relies on the IBAN and Reference names already recorded by the
            // groups.
            ValidateQRIbanHasRequiredQRReference(result);

            // Violations already present in a passed-in list also make this return false.
            return !result.Any();
        }

        #endregion
    }
}
