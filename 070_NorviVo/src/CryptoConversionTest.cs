using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace NorviVo
{
    /// <summary>
    /// Plain data record for one certificate's details. Binary values travel as Base64 strings and
    /// the serial number as decimal text. It has no logic, so every field holds whatever the caller
    /// set.
    /// </summary>
    public class X509DataDto
    {
        public string IssuerName { get; set; }           // Issuer Name

        public string SerialNumberDec { get; set; }

        public string SKI { get; set; }

        public string Subject { get; set; }

        public string CertRawDataB64 { get; set; }

        public string CRL { get; set; }

        public String RsaModulusB64 { get; set; }        // Der Modulus auf Base-64 kodiert, zur Subject.PublicKey.Key.Modulus

        public String RsaExponentB64 { get; set; }       // Der Exponent des public Key

        public String RawHashB64 { get; set; }

        public String CertDerB64 { get; set; }

        public DateTime NotBefore { get; set; }

        public DateTime NotAfter { get; set; }
    }


    /// <summary>
    /// Data record for a self-signed certificate kept together with its PKCS#12 container.
    /// Pkcs12_Pwd is the password for the container in Pkcs12_B64.
    /// </summary>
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
