using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace NorviVo
{
	/// <summary>
	/// Builds an X.509 v3 certificate (SHA-256 with RSA) for a given RSA key, signed by that key
	/// (self-signed: subject and issuer are the same). The result carries the private key.
	/// </summary>
	internal class X509Certificate2Builder
	{
		internal string SubjectName { get; set; }
		internal string IssuerName { get; set; }
		internal AsymmetricAlgorithm SubjectPrivateKey { get; set; }
		internal DateTime NotBefore { get; set; }
		internal DateTime NotAfter { get; set; }
		internal int KeyStrength { get; set; } = 2048;
		internal bool Intermediate { get; set; }
		internal bool UseBaseContraints { get; set; }
		internal bool SetKeyUsage { get; set; }

		internal X509Certificate2 Build()
		{
			var rsa = (RSA)SubjectPrivateKey ?? new RSACryptoServiceProvider(KeyStrength);
			AsymmetricCipherKeyPair keyPair = DotNetUtilities.GetRsaKeyPair(rsa);
			var random = new SecureRandom();

			var generator = new X509V3CertificateGenerator();
			generator.SetSerialNumber(BigInteger.ProbablePrime(120, random));
			// Names are written "CN=..;C=..", the separator BouncyCastle reads is ','.
			generator.SetSubjectDN(new X509Name(SubjectName.Replace(';', ',')));
			generator.SetIssuerDN(new X509Name(IssuerName.Replace(';', ',')));
			generator.SetNotBefore(NotBefore);
			generator.SetNotAfter(NotAfter);
			generator.SetPublicKey(keyPair.Public);
			if (UseBaseContraints)
				generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(Intermediate));
			if (SetKeyUsage)
				generator.AddExtension(X509Extensions.KeyUsage, true,
					new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.KeyEncipherment | KeyUsage.NonRepudiation));
			Org.BouncyCastle.X509.X509Certificate certificate =
				generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keyPair.Private, random));

			// Through PKCS#12 the certificate gets its private key in an exportable form.
			var store = new Pkcs12StoreBuilder().Build();
			var entry = new X509CertificateEntry(certificate);
			store.SetKeyEntry("key", new AsymmetricKeyEntry(keyPair.Private), new[] { entry });
			using (var pfx = new System.IO.MemoryStream())
			{
				char[] password = Guid.NewGuid().ToString("N").ToCharArray();
				store.Save(pfx, password, random);
				return new X509Certificate2(pfx.ToArray(), new string(password),
					X509KeyStorageFlags.Exportable | X509KeyStorageFlags.MachineKeySet);
			}
		}

		/// <summary>
		/// SHA-256 of the given bytes (a certificate's DER form), Base64 encoded.
		/// </summary>
		internal static string ComputeSHA256Hash(byte[] data)
		{
			using (var sha = SHA256.Create())
			{
				return Convert.ToBase64String(sha.ComputeHash(data));
			}
		}
	}
}
