using System.Collections.Generic;
using System.Drawing;
using System.IO;
using VelviNix;
using Xunit;
using ZalroRix.Shared.SwissQRCode;

namespace ZalroRix.Utilities.Tests
{
    public class SwissQRCodeTests
    {
        private static SwissQRCodeManager Invoice(string iban)
        {
            SwissQRCodeManager manager = new SwissQRCodeManager();
            // The keys are the field names the manager expects, as they stand.
            manager.SetValue("RechnungsIBANKonto", iban);
            manager.SetValue("RechnungsTotal", "1949.75");
            manager.SetValue("RechnungsWaehrung", "CHF");
            manager.SetValue("RechnungsReferenz", "210000000003139471430009017");
            manager.SetValue("AbsenderName", "Robert Schneider AG");
            manager.SetValue("AbsenderStrasse", "Rue du Lac 1268");
            manager.SetValue("AbsenderOrt", "2501 Biel");
            manager.SetValue("EmpfaengerVorname", "Pia");
            manager.SetValue("EmpfaengerName", "Rutschmann");
            manager.SetValue("EmpfaengerStrasse", "Marktgasse 28");
            manager.SetValue("EmpfaengerOrt", "9400 Rorschach");
            return manager;
        }

        [Fact]
        public void QrBillFileIsWrittenAndItsPayloadReadsBack()
        {
            string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(directory);
            string bmpName = Path.Combine(directory, "qrcode_1.bmp");

            // An IBAN whose institution id lies in 30000–31999 is a QR-IBAN, which a QR reference
            // requires.
            SwissQRCodeManager manager = Invoice("CH4431999123000889012");
            Assert.True(manager.CreateQRCodeFile(bmpName), manager.ErrorMsg());

            using (Bitmap bitmap = new Bitmap(bmpName))
            {
                Assert.Equal(543, bitmap.Width);
            }
            // The payload text file is written next to the bitmap, under a name derived from the
            // bitmap's name.
            SwissQRCode qrCode = SwissQRCode.Parse(File.ReadAllText(Path.Combine(directory, "qrcode_1_2.txt")));
            Assert.NotNull(qrCode);
            Assert.Equal("CH4431999123000889012", qrCode.CreditorInformation.Iban);
            Assert.Equal("1949.75", qrCode.PaymentInformation.Amount);
            Assert.Equal("210000000003139471430009017", qrCode.PaymentReference.Reference);
            // A QR reference is given the QR reference type.
            Assert.Equal(PaymentReference.QR_REFERENCE_TYPE, qrCode.PaymentReference.ReferenceType);
        }

        [Fact]
        public void QrReferenceNeedsQrIbanAndValidCheckDigit()
        {
            SwissQRCode qrCode = SwissQRCode.CreateEmpty();
            qrCode.Header.QRType = "SPC";
            qrCode.Header.Version = "0200";
            qrCode.Header.CodingType = "1";
            // A plain IBAN with a QR reference breaks two rules: the IBAN rule and the reference
            // rule.
            qrCode.CreditorInformation.Iban = "CH9300762011623852957";
            qrCode.Creditor.AddressTypeAsEnum = SwissQRCodeAddressType.Combined;
            qrCode.Creditor.Name = "Robert Schneider AG";
            qrCode.Creditor.HouseNumberOrAddressLine2 = "2501 Biel";
            qrCode.PaymentInformation.Amount = "10.00";
            qrCode.PaymentInformation.CurrencyCode = "CHF";
            qrCode.PaymentReference.ReferenceType = PaymentReference.QR_REFERENCE_TYPE;
            qrCode.PaymentReference.Reference = "210000000003139471430009017";

            List<string> brokenRules = new List<string>();
            Assert.False(qrCode.Validate(brokenRules));
            Assert.Contains("IBAN", brokenRules);
            Assert.Contains(nameof(PaymentReference.Reference), brokenRules);

            qrCode.CreditorInformation.Iban = "CH4431999123000889012";
            // With a QR-IBAN, the last digit changed still breaks the reference check digit.
            qrCode.PaymentReference.Reference = "210000000003139471430009018";
            brokenRules.Clear();
            Assert.False(qrCode.Validate(brokenRules));
            Assert.Contains(nameof(PaymentReference.Reference), brokenRules);
        }

        [Fact]
        public void ReferenceTypeMustBeOneOfTheThreeCodes()
        {
            SwissQRCode qrCode = SwissQRCode.CreateEmpty();
            qrCode.Header.QRType = "SPC";
            qrCode.Header.Version = "0200";
            qrCode.Header.CodingType = "1";
            qrCode.CreditorInformation.Iban = "CH9300762011623852957";
            qrCode.Creditor.AddressTypeAsEnum = SwissQRCodeAddressType.Combined;
            qrCode.Creditor.Name = "Robert Schneider AG";
            qrCode.Creditor.HouseNumberOrAddressLine2 = "2501 Biel";
            qrCode.PaymentInformation.CurrencyCode = "CHF";
            // The valid codes are QRR, SCOR and NON, so "SCORE" is rejected.
            qrCode.PaymentReference.ReferenceType = "SCORE";
            qrCode.PaymentReference.Reference = "RF18539007547034";

            List<string> brokenRules = new List<string>();
            Assert.False(qrCode.Validate(brokenRules));
            Assert.Contains(nameof(PaymentReference.ReferenceType), brokenRules);
        }
    }
}
