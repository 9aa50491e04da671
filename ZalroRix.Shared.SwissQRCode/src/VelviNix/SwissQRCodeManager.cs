/*
 * Collects payment values by name, turns them into a Swiss QR payment payload and writes it as a
 * bitmap plus two text files into an existing directory. Callers fill the lookup table with
 * SetValue and then call CreateQRCodeFile. The payload is built on the calling thread. Two
 * parallel tasks then write the files and delete QRCode_* files older than two hours in the same
 * directory. Failures are not thrown: they store a stack trace read through ErrorMsg and make the
 * call return false.
 */
using ZalroRix.Shared.SwissQRCode;
using ZalroRix.Shared.QRCoder;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Drawing.Imaging;

namespace VelviNix
{
    public class SwissQRCodeManager
    {
        /// <summary>
        /// Keyed by the names CreateSwissQrCodeString reads, such as RechnungsIBANKonto. Keys it
        /// does not read appear only in the _1.txt dump.
        /// </summary>
        private Dictionary<string, string> LookupTable { get; set; }
        /// <summary>
        /// Holds the stack trace of the last caught exception, not its message; successful calls do
        /// not clear it.
        /// </summary>
        private string ErrorMessage { get; set; }

        public SwissQRCodeManager()
        {
            this.LookupTable = new Dictionary<string, string>();
            this.ErrorMessage = String.Empty;
        }

        public string ErrorMsg()
        {
            return (this.ErrorMessage ?? String.Empty);
        }

        public void SetValue(String propertyName, String properyValue)
        {
            if (!string.IsNullOrEmpty(propertyName))
            {
                // Null values are stored as empty, and a repeated name overwrites the earlier
                // value. An empty name is ignored.
                this.LookupTable[propertyName] = properyValue ?? String.Empty;
            }
        }

        public bool CreateQRCodeFile(String qrCodeFileName) 
        {
            try
            {
                if (!string.IsNullOrEmpty(qrCodeFileName))
                {
                    string directory = Path.GetDirectoryName(qrCodeFileName);
                    if (Directory.Exists(directory))
                    {
                        // Lowercased so the names match the lowercased paths that CleanupTask
                        // compares. Example: QRCode_7.BMP gives qrcode_7.bmp, qrcode_7_1.txt and
                        // qrcode_7_2.txt in that directory.
                        string bmpName = qrCodeFileName.ToLower();
                        string txt1Name = bmpName.Replace(".bmp", "_1.txt");
                        string txt2Name = bmpName.Replace(".bmp", "_2.txt");
                        string txt = this.QRCode;

                        // Cleanup and file creation start in parallel, and cleanup receives the
                        // three current names as exclusions.
                        var cleanupTask = Task.Factory.StartNew(CleanupTask, System.Tuple.Create(directory ,txt1Name, txt2Name, bmpName));
                        var createQrCodeTask = Task.Factory.StartNew(CreateQrCodeTask, System.Tuple.Create(directory, txt, txt1Name, txt2Name, bmpName));
                        // The return value comes from the creation task alone. Cleanup gets at
                        // most two more seconds, and its outcome and errors are ignored.
                        bool retVal = createQrCodeTask.Result;
                        try {
                            cleanupTask.Wait(2000);
                        } catch {
                            // ignore
                        }

                        return retVal;
                    }
                }
            }
            catch (Exception ex) 
            {
                this.ErrorMessage = ex.StackTrace;
            }
            return false;
        }

        private bool CreateQrCodeTask(Object params2) {
            try
            {
                Tuple<string, string, string, string, string> param = (Tuple<string, string, string, string, string>)params2;
                string directory = param.Item1;
                string txt = param.Item2;
                string txt1Name = param.Item3;
                string txt2Name = param.Item4;
                string bmpName = param.Item5;

                // An empty payload, which CreateSwissQrCodeString returns after an exception,
                // writes nothing and returns false.
                if (!string.IsNullOrEmpty(txt))
                {
                    // The _1 file gets the lookup table dump and the _2 file the payload text.
                    // Then a 543 by 543 bitmap is rendered from the same payload and saved as BMP.
                    File.WriteAllText(txt1Name, this.DictionaryValue);
                    File.WriteAllText(txt2Name, txt);
                    using (Bitmap bmp = QRCodeGenerator.GetSwissQRCodeBitmap(txt, 543, 543))
                    {
                        bmp.Save(bmpName, ImageFormat.Bmp);
                        return true;
                    }
                }
            }
            catch (Exception ex) 
            {
                this.ErrorMessage = ex.StackTrace;
            }
            return false;
        }

        private bool CleanupTask(Object param2) 
        {
            bool retVal = false;
            try
            {
                Tuple<string, string, string, string> param = (Tuple<string, string, string, string>)param2;
                string directory = param.Item1;
                string fileNameException1 = param.Item2;
                string fileNameException2 = param.Item3;
                string fileNameException3 = param.Item4;
                // Starts true and turns false if listing the directory fails or any single
                // deletion throws; the remaining files are still tried.
                retVal = true;
                foreach (string qrcode in Directory.GetFiles(directory, "QRCode_*.*")
                                                   .Select(f => f.ToLower())
                                                   .Where(f => f != fileNameException1 && f != fileNameException2 && f != fileNameException3)
                                                   .ToList())
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(qrcode);
                        // Deletes only files last written more than two hours ago, so codes
                        // written recently by other calls remain.
                        if (DateTime.Now.Subtract(fileInfo.LastWriteTime).TotalHours > 2d)
                        {
                            File.Delete(Path.Combine(directory, qrcode));
                        }
                    }
                    catch {
                        retVal = false;
                        // Not successfull
                    }
                }
            }
            catch(Exception ex) 
            {
                retVal = false;
                this.ErrorMessage = ex.StackTrace;
            }
            return retVal;
        }

        private string QRCode { 
            get
            {
                return this.CreateSwissQrCodeString();
            }
        }

        private String CreateSwissQrCodeString()
        {
            try
            {
                // The header fields are fixed, and the other fields come from the lookup table,
                // with missing keys read as empty.
                ZalroRix.Shared.SwissQRCode.SwissQRCode swissQRCode = new ZalroRix.Shared.SwissQRCode.SwissQRCode();
                //Header 
                swissQRCode.Header.QRType = "SPC";
                swissQRCode.Header.Version = "0100";
                swissQRCode.Header.CodingType = "1";

                //CreditorInformation
                swissQRCode.CreditorInformation.Iban = this.GetPropertyValue("RechnungsIBANKonto");

                //Creditor
                swissQRCode.Creditor.AddressTypeAsEnum = SwissQRCodeAddressType.Combined;
                // Both addresses use the combined type, so street and town are passed as the two
                // address lines and no postal code or town field is set.
                swissQRCode.Creditor.Name = this.GetPropertyValue("AbsenderName");
                swissQRCode.Creditor.StreetOrAddressLine1 = this.GetPropertyValue("AbsenderStrasse");
                swissQRCode.Creditor.HouseNumberOrAddressLine2 = this.GetPropertyValue("AbsenderOrt");

                //PaymentInformation
                swissQRCode.PaymentInformation.Amount = this.GetPropertyValue("RechnungsTotal");
                swissQRCode.PaymentInformation.CurrencyCode = this.GetPropertyValue("RechnungsWaehrung");

                //Debitor
                swissQRCode.Debitor.AddressTypeAsEnum = SwissQRCodeAddressType.Combined;
                // First and last name are joined with a space, so if both keys are missing the
                // name is a single space.
                swissQRCode.Debitor.Name = this.GetPropertyValue("EmpfaengerVorname") + " " + this.GetPropertyValue("EmpfaengerName");
                swissQRCode.Debitor.StreetOrAddressLine1 = this.GetPropertyValue("EmpfaengerStrasse");
                swissQRCode.Debitor.HouseNumberOrAddressLine2 = this.GetPropertyValue("EmpfaengerOrt");

                //PaymentReference
                swissQRCode.PaymentReference.ReferenceType = "QRR";
                swissQRCode.PaymentReference.Reference = this.GetPropertyValue("RechnungsReferenz");

                // The payload is taken from StringValue directly; Validate is not called here.
                return swissQRCode.StringValue;
            }
            catch (Exception ex) 
            {
                this.ErrorMessage = ex.StackTrace;
            }
            return String.Empty;
        }

        private String GetPropertyValue(string propertyName) 
        {
            string retval = string.Empty;
            if (this.LookupTable.TryGetValue(propertyName, out retval))
            {
                return retval;
            }
            return String.Empty;
        }

        private string DictionaryValue {
            get 
            {
                StringBuilder retVal = new StringBuilder();
                // Writes one line per entry as key, colon, tab and value, in the dictionary's
                // enumeration order.
                foreach (KeyValuePair<string, string> entry in this.LookupTable)
                {
                    retVal.AppendFormat("{0}:\t{1}", entry.Key, entry.Value ?? String.Empty);
                    retVal.AppendLine();
                }
                return retVal.ToString();
            }  
        }

    }
}
