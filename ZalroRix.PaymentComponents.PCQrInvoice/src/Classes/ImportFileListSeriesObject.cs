/*
 * Holds one payer row of an imported invoice list and turns it into a structured address. FromCsv
 * fills the properties from a text line by position and normalises the currency through
 * GetCurrency. It throws on an amount that does not parse as a decimal or on additional
 * information over 140 characters. GetAddress later joins the name parts with the street and place
 * fields through FillAddressBox, fixes the country code to CH, and returns the address only if it
 * validates.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Classes
{
    public class ImportFileListSeriesObject
    {
        #region Properties

        /// <summary>
        /// FirstName and LastName are joined with one space, so two empty or null names give a
        /// single space, not an empty string.
        /// </summary>
        public string FullName => FirstName + " " + LastName;
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Currency { get; set; }
        public string Amount { get; set; }
        public string AdditionalInfo { get; set; }
        public string Reference { get; set; }

        #endregion properties

        #region Public Methods

        /// <summary>
        /// Fields are read by fixed position: first name, last name, street, street number, postal
        /// code, city, currency, amount, additional information. A line with fewer than nine fields
        /// makes the indexing throw IndexOutOfRangeException, and extra fields are ignored.
        /// </summary>
        public static ImportFileListSeriesObject FromCsv(string csvLine)
        {
            ImportFileListSeriesObject importFileObject = new();
            // The line is split on whichever of comma or semicolon gives more fields; a tie keeps
            // the comma split.
            var values = csvLine.Split(',');
            var semicolonValues = csvLine.Split(';');

            if (values != null && semicolonValues.Length > values.Length)
            {
                values = semicolonValues;
            }

            importFileObject.FirstName = !string.IsNullOrEmpty(values[0]) ? values[0] : string.Empty;
            importFileObject.LastName = !string.IsNullOrEmpty(values[1]) ? values[1] : string.Empty;
            importFileObject.Street = !string.IsNullOrEmpty(values[2]) ? values[2] : string.Empty;
            importFileObject.StreetNumber = !string.IsNullOrEmpty(values[3]) ? values[3] : string.Empty;
            importFileObject.PostalCode = !string.IsNullOrEmpty(values[4]) ? values[4] : string.Empty;
            importFileObject.City = !string.IsNullOrEmpty(values[5]) ? values[5] : string.Empty;
            // An empty currency field becomes CHF through GetCurrency.
            importFileObject.Currency = GetCurrency(values[6]);
            // An empty amount stays empty and passes the check below. A non-empty one is first
            // converted by Utilities.ConvertAmountToString, and only that converted text is tested
            // with decimal.TryParse in the current culture.
            importFileObject.Amount = !string.IsNullOrEmpty(values[7]) ? Utilities.ConvertAmountToString(values[7]) : string.Empty;
            importFileObject.AdditionalInfo = !string.IsNullOrEmpty(values[8]) ? values[8] : string.Empty;

            if (!string.IsNullOrEmpty(importFileObject.Amount) && !decimal.TryParse(importFileObject.Amount, out decimal result))
            {
                throw new Exception("Amount is not valid number!");
            }

            // AdditionalInfo cannot be null here, since empty values were mapped to string.Empty
            // above, so Length is read directly.
            if (importFileObject.AdditionalInfo.Length > 140)
            {
                throw new Exception("Additional information too long! Maximum 140 characters is valid.");
            }

            return importFileObject;
        }

        public StructuredAddress GetAddress()
        {
            StructuredAddress address = new();

            address = FillAddressBox(FullName, Street, StreetNumber, PostalCode, City, "CH");
            // An address that fails IsValid(true) is replaced by an empty StructuredAddress, so
            // callers never get a partial address.
            if (address.IsValid(true))
            {
                return address;
            }

            return new StructuredAddress();
        }

        #endregion Public Methods

        #region Private Methods

        private static string GetCurrency(string cur)
        {
            // The result is only ever EUR or CHF. Any casing of eur gives EUR, while an empty
            // field, CHF or anything else such as USD gives CHF.
            string currency = !string.IsNullOrEmpty(cur) ? cur : "CHF";
            currency = currency.ToUpper();
            if (currency != "EUR" && cur != "CHF")
            {
                return "CHF";
            }

            return currency;
        }

        private StructuredAddress FillAddressBox(string name, string street, string houseNum, string postCode, string city, string countryCode)
        {
            // Null or empty parts all become string.Empty, so these address fields never hold
            // null.
            StructuredAddress addressBox = new()
            {
                Name = !string.IsNullOrEmpty(name) ? name : string.Empty,
                BuildingNumber = !string.IsNullOrEmpty(houseNum) ? houseNum : string.Empty,
                StreetName = !string.IsNullOrEmpty(street) ? street : string.Empty,
                PostCode = !string.IsNullOrEmpty(postCode) ? postCode : string.Empty,
                TownName = !string.IsNullOrEmpty(city) ? city : string.Empty,
                CountryCode = !string.IsNullOrEmpty(countryCode) ? countryCode : string.Empty
            };

            return addressBox;
        }

        #endregion Private Methods
    }
}
