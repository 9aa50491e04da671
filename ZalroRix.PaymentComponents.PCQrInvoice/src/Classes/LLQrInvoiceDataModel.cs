/*
 * Gathers what an invoice with a Swiss QR payment slip needs, such as addresses, IBAN, reference,
 * amount, images, static labels and invoice details. The constructor that takes a
 * SwissQRCodeDlgMgr reads everything from its QRCode, turns creditor and debitor into
 * StructuredAddress values through FillAddressBox, and renders the QR bitmap from the same string
 * kept in QrCode. The longer constructor runs that one first and then overwrites the
 * invoice-specific fields. Clone copies every property into a new instance, so the bitmaps, item
 * list, series and texts are the same objects as in the source and not duplicated.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.PaymentComponents.PCPayments.Classes;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Classes
{
    public class LLQrInvoiceDataModel
    {
        #region  Properties

        public StructuredAddress PayableBy { get; set; }

        public StructuredAddress PayableTo { get; set; }

        public string CreditorIban { get; set; }

        public string ReferenceNumber { get; set; }

        public string AdditionalInfo { get; set; }

        /// <summary>
        /// Kept as text, and set to empty by the QR constructor when it parses to zero, so a zero
        /// amount shows as blank.
        /// </summary>
        public string Amount { get; set; }

        public string Currency { get; set; }

        public Bitmap QrCodeImage { get; set; }

        public Bitmap ScissorsImage { get; set; }

        public string InvoiceNumber { get; set; }

        public string Description { get; set; }

        public DateTime DateOfInvoice { get; set; }

        public int DueDatePeriod { get; set; }

        /// <summary>
        /// Stays null when only the QR constructor runs; the longer constructor replaces a null
        /// list with an empty one.
        /// </summary>
        public List<QrInvoiceItem> InvoiceItems { get; set; }

        public QrInvoiceSeries InvoiceSeries { get; set; }

        public LLStaticTexts Texts { get; set; }

        public string QrCode { get; set; }

        #endregion

        #region  Constructors

        /// <summary>
        /// A change made through a shared object, such as adding to InvoiceItems, is visible in
        /// both the clone and the original.
        /// </summary>
        public LLQrInvoiceDataModel Clone()
        {
            return new LLQrInvoiceDataModel
            {
                PayableBy = PayableBy,
                PayableTo = PayableTo,
                CreditorIban = CreditorIban,
                ReferenceNumber = ReferenceNumber,
                AdditionalInfo = AdditionalInfo,
                Amount = Amount,
                Currency = Currency,
                QrCodeImage = QrCodeImage,
                ScissorsImage = ScissorsImage,
                InvoiceNumber = InvoiceNumber,
                Description = Description,
                DateOfInvoice = DateOfInvoice,
                DueDatePeriod = DueDatePeriod,
                InvoiceItems = InvoiceItems,
                InvoiceSeries = InvoiceSeries,
                Texts = Texts,
                QrCode = QrCode
            };
        }


        /// <summary>
        /// Leaves every property at its default, so Texts, InvoiceItems and the images are null
        /// until they are set.
        /// </summary>
        public LLQrInvoiceDataModel() { }

        public LLQrInvoiceDataModel(SwissQRCodeDlgMgr mgr)
        {
            // No null checks are made, so mgr, its QRCode and the nested objects read below must
            // all be present or a NullReferenceException is thrown.
            QrCode = mgr.QRCode.StringValue;
            ScissorsImage = Shared.Core.Images.scissors;
            Texts = new LLStaticTexts();

            // The compiler picks the private overload from the argument type, so the creditor
            // becomes PayableTo and the debitor becomes PayableBy.
            PayableTo = ConvertAddress(mgr.QRCode.Creditor);
            PayableBy = ConvertAddress(mgr.QRCode.Debitor);
            CreditorIban = mgr.QRCode.CreditorInformation.Iban;
            ReferenceNumber = mgr.QRCode.PaymentReference.FormattedReference;
            AdditionalInfo = mgr.QRCode.AdditionalInfo.UnstructuredMsg;
            Amount = mgr.QRCode.PaymentInformation.Amount;

            decimal result;
            // decimal.TryParse uses the current culture; for example "0.00" parses to zero and is
            // cleared, "12.50" is kept, and text that fails to parse, such as "abc", is kept
            // unchanged.
            if ((!string.IsNullOrEmpty(Amount) && decimal.TryParse(Amount, out result) && result == decimal.Zero))
            {
                Amount = string.Empty;
            }
            Currency = mgr.QRCode.PaymentInformation.CurrencyCode;
            // Rendered at 500 by 500 from the same string stored in QrCode, so the image and the
            // text always match at construction.
            var qrCodeBitmap = Shared.QRCoder.QRCodeGenerator.GetSwissQRCodeBitmap(mgr.QRCode.StringValue, 500, 500);
            QrCodeImage = qrCodeBitmap;

            // Defaults for the QR-only path; the longer constructor overwrites both after this
            // body has run.
            DateOfInvoice = DateTime.Today;
            DueDatePeriod = 1; 
        }

        public LLQrInvoiceDataModel(SwissQRCodeDlgMgr mgr, string invNumber, string desc, DateTime invDate, int dueDatePeriod, List<QrInvoiceItem> invItems, QrInvoiceSeries serie) : this(mgr)
        {
            // The this(mgr) call has already run, so these assignments replace its defaults for
            // the date and due period.
            InvoiceNumber = invNumber;
            Description = desc;
            DateOfInvoice = invDate;
            DueDatePeriod = dueDatePeriod;
            InvoiceItems = invItems ?? new List<QrInvoiceItem>();
            // Stored as given and may be null.
            InvoiceSeries = serie;
        }

        #endregion

        #region  Address manipulators

        private StructuredAddress ConvertAddress(Shared.SwissQRCode.Creditor creditor)
        {
            StructuredAddress result = new StructuredAddress();
            return FillAddressBox(creditor.Name, creditor.StreetOrAddressLine1, creditor.HouseNumberOrAddressLine2,
                                      creditor.PostalCode, creditor.Town, creditor.CountryCode, creditor.AddressTypeAsEnum);
        }

        private StructuredAddress ConvertAddress(Shared.SwissQRCode.Debitor debitor)
        {
            StructuredAddress result = new StructuredAddress();
            return FillAddressBox(debitor.Name, debitor.StreetOrAddressLine1, debitor.HouseNumberOrAddressLine2,
                                      debitor.PostalCode, debitor.Town, debitor.CountryCode, debitor.AddressTypeAsEnum);
        }

        /// <summary>
        /// Goes the other way, from StructuredAddress back to a Debitor; it always marks the result
        /// Structured and turns null or empty fields into empty strings, and adr itself must not be
        /// null.
        /// </summary>
        public Shared.SwissQRCode.Debitor ConvertAddress(StructuredAddress adr)
        {
            var result = new Shared.SwissQRCode.Debitor();

            result.Name = (!string.IsNullOrEmpty(adr.Name) ? adr.Name : string.Empty);
            result.HouseNumberOrAddressLine2 = (!string.IsNullOrEmpty(adr.BuildingNumber) ? adr.BuildingNumber : string.Empty);
            result.StreetOrAddressLine1 = (!string.IsNullOrEmpty(adr.StreetName) ? adr.StreetName : string.Empty);
            result.PostalCode = (!string.IsNullOrEmpty(adr.PostCode) ? adr.PostCode : string.Empty);
            result.Town = (!string.IsNullOrEmpty(adr.TownName) ? adr.TownName : string.Empty);
            result.CountryCode = (!string.IsNullOrEmpty(adr.CountryCode) ? adr.CountryCode : string.Empty);
            result.AddressTypeAsEnum = Shared.SwissQRCode.SwissQRCodeAddressType.Structured;

            return result;
        }

        /// <summary>
        /// A K-type address has only free-form lines, so name, street and houseNum become lines 1
        /// to 3 and are parsed into parts. postCode and city are not used in this case. Any other
        /// type except S returns an empty address.
        /// </summary>
        private StructuredAddress FillAddressBox(string name, string street, string houseNum, string postCode, string city, string countryCode, Shared.SwissQRCode.SwissQRCodeAddressType aType)
        {
            var adrBox = new StructuredAddress();

            if (aType.Equals(Shared.SwissQRCode.SwissQRCodeAddressType.Combined))
            {
                // Null or empty parts become empty strings before the lines are handed to the
                // parser.
                var tempBox = new UnstructuredAddress()
                {
                    AddressLine1 = (!string.IsNullOrEmpty(name) ? name : string.Empty),
                    AddressLine2 = (!string.IsNullOrEmpty(street) ? street : string.Empty),
                    AddressLine3 = (!string.IsNullOrEmpty(houseNum) ? houseNum : string.Empty),
                    CountryCode = (!string.IsNullOrEmpty(countryCode) ? countryCode : string.Empty)
                };
                adrBox = StructuredAddressParser.Parse(tempBox, false);
            }
            else if (aType.Equals(Shared.SwissQRCode.SwissQRCodeAddressType.Structured))
            {
                // Each field is copied straight across, with null turned into an empty string.
                adrBox.Name = (!string.IsNullOrEmpty(name) ? name : string.Empty);
                adrBox.BuildingNumber = (!string.IsNullOrEmpty(houseNum) ? houseNum : string.Empty);
                adrBox.StreetName = (!string.IsNullOrEmpty(street) ? street : string.Empty);
                adrBox.PostCode = (!string.IsNullOrEmpty(postCode) ? postCode : string.Empty);
                adrBox.TownName = (!string.IsNullOrEmpty(city) ? city : string.Empty);
                adrBox.CountryCode = (!string.IsNullOrEmpty(countryCode) ? countryCode : string.Empty);
            }

            return adrBox;
        }

        #endregion
    }
}
