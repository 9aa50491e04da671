/*
 * Declares two property-only data holders with no logic of their own. X509DataDto gathers a
 * certificate's issuer, serial, subject, key and validity fields as strings and dates.
 * SelfSignedCertDataDto gathers an id, hash, certificate, validity window and a PKCS#12 blob with
 * its password.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace NorviVo
{
    public class X509DataDto
    {
        public string IssuerName { get; set; }           // Issuer Name

        /// <summary>
        /// The serial number is kept as a string, so values longer than any integer type are held
        /// without overflow.
        /// </summary>
        public string SerialNumberDec { get; set; }

        public string SKI { get; set; }

        public string Subject { get; set; }

        public string CertRawDataB64 { get; set; }

        public string CRL { get; set; }

        public String RsaModulusB64 { get; set; }        // Der Modulus auf Base-64 kodiert, zur Subject.PublicKey.Key.Modulus

        public String RsaExponentB64 { get; set; }       // Der Exponent des public Key

        public String RawHashB64 { get; set; }

        public String CertDerB64 { get; set; }

        /// <summary>
        /// NotBefore and NotAfter are DateTime structs, so they read as DateTime.MinValue when
        /// never set.
        /// </summary>
        public DateTime NotBefore { get; set; }

        public DateTime NotAfter { get; set; }
    }


    public class SelfSignedCertDataDto
    {
        public string Id { get; set; }

        public string Hash_B64 { get; set; }

        public string CertDER_B64 { get; set; }

        public DateTime NotBefore { get; set; }

        public DateTime NotAfter { get; set; }

        public string Pkcs12_B64 { get; set; }

        public string Pkcs12_Pwd { get; set; }
    }
}
