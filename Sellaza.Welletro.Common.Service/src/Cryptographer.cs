/*
 * Encrypts and decrypts byte arrays and UTF-8 strings with AES, deriving both key and IV from a
 * password and salt through PBKDF2 (Rfc2898DeriveBytes). An instance derives key and IV once in
 * its constructor and keeps one AesManaged object, creating a fresh encryptor or decryptor for
 * each call. The string overloads wrap the byte overloads, converting through UTF-8 and Base64.
 * The static EncryptData and DecryptData repeat the derivation on every call, and Default lazily
 * builds one shared instance with the default parameters.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Common.Service
{
	public class Cryptographer : ICryptographer
	{
		private const string PassPhrase = "<pass-phrase>";
		private const string SaltValue = "<salt-value>";
		private const int IterationCountValue = 1000;
		private readonly Rfc2898DeriveBytes rfc2898;
		private readonly AesManaged aes;
		// No fancy threading requirements for this trivial case as we are only reading...
		private static volatile ICryptographer defInstance;
		private static object syncRoot = new Object();

		public Cryptographer(string password = PassPhrase, string salt = SaltValue, int iterationCount = IterationCountValue)
		{
			rfc2898 = new Rfc2898DeriveBytes(password, System.Text.Encoding.UTF8.GetBytes(salt), iterationCount);
			aes = new AesManaged();
			// The key is taken first and the IV second from the same PBKDF2 output, because
			// successive GetBytes calls continue that output. Swapping the two lines would change
			// both values and make existing ciphertext undecryptable. With the AesManaged defaults
			// (256-bit key, 128-bit block) this takes 32 bytes, then 16.
			aes.Key = rfc2898.GetBytes(aes.KeySize / 8);
			aes.IV = rfc2898.GetBytes(aes.BlockSize / 8);
		}

		/// <summary>
		/// Clears the AES object's key material when the instance is finalized.
		/// </summary>
		~Cryptographer()
		{
			if (aes != null)
			{
				aes.Clear();
			}
		}

		public byte[] Encrypt(byte[] dataToEncrypt)
		{
			if (dataToEncrypt == null) return null;
			if (dataToEncrypt.Length == 0) return null;
			// A new transform on each call means every message starts from the same fixed IV
			// rather than continuing a previous call's state.
			var encryptor = aes.CreateEncryptor();
			using (var msEnc = new MemoryStream())
			{
				using (var csEnc = new CryptoStream(msEnc, encryptor, CryptoStreamMode.Write))
				{
					csEnc.Write(dataToEncrypt, 0, dataToEncrypt.Length);
					// FlushFinalBlock writes the padded last block, so ToArray must come after it.
					// With the default PKCS7 padding, 5 input bytes become 16 output bytes.
					csEnc.FlushFinalBlock();
					return msEnc.ToArray();
				}
			}
		}

		public string Encrypt(string dataToEncrypt)
		{
			if (String.IsNullOrEmpty(dataToEncrypt)) return null;
			return Convert.ToBase64String(Encrypt(System.Text.Encoding.UTF8.GetBytes(dataToEncrypt)));
		}

		public byte[] Decrypt(byte[] dataToDecrypt)
		{
			if (dataToDecrypt == null) return null;
			if (dataToDecrypt.Length == 0) return null;
			// A wrong key or corrupt data makes FlushFinalBlock throw while it strips the padding.
			// TryDecrypt and IsDataEncrypted rely on that exception.
			var decryptor = aes.CreateDecryptor();
			using (var msDec = new MemoryStream())
			{
				using (var csDec = new CryptoStream(msDec, decryptor, CryptoStreamMode.Write))
				{
					csDec.Write(dataToDecrypt, 0, dataToDecrypt.Length);
					csDec.FlushFinalBlock();
					return msDec.ToArray();
				}
			}
		}

		public string Decrypt(string dataToDecrypt)
		{
			if (String.IsNullOrEmpty(dataToDecrypt)) return null;
			// Input that is not valid Base64 makes FromBase64String throw FormatException before
			// any decryption happens.
			var decryptedBytes = Decrypt(Convert.FromBase64String(dataToDecrypt));
			return System.Text.Encoding.UTF8.GetString(decryptedBytes, 0, decryptedBytes.Length);
		}

		/// <summary>
		/// When Base64 decoding or decryption throws, the input is returned unchanged, so values
		/// that may still be plaintext pass through. Null or empty input gives null.
		/// </summary>
		public string TryDecrypt(string dataToDecrypt)
		{
			try
			{
				return Decrypt(dataToDecrypt);
			}
			catch
			{
				return dataToDecrypt;
			}
		}

		[Obsolete("Use non-static methods for faster repeated encryption calls")]
		public static byte[] EncryptData(byte[] dataToEncrypt, string password = PassPhrase, string salt = SaltValue, int iterationCount = IterationCountValue)
		{
			if (dataToEncrypt == null) return null;
			if (dataToEncrypt.Length == 0) return null;
			AesManaged aes = null;
			MemoryStream ms = null;
			CryptoStream cs = null;
			try
			{
				// Uses the same key-then-IV order as the constructor, so the output matches an
				// instance built with the same parameters.
				var rfc2898 = new Rfc2898DeriveBytes(password, System.Text.Encoding.UTF8.GetBytes(salt), iterationCount);
				aes = new AesManaged();
				aes.Key = rfc2898.GetBytes(aes.KeySize / 8);
				aes.IV = rfc2898.GetBytes(aes.BlockSize / 8);
				ms = new MemoryStream();
				cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write);
				cs.Write(dataToEncrypt, 0, dataToEncrypt.Length);
				cs.FlushFinalBlock();
				return ms.ToArray();
			}
			finally
			{
				if (cs != null) cs.Close();
				if (ms != null) ms.Close();
				if (aes != null) aes.Clear();
			}
		}

		[Obsolete("Use non-static methods for faster repeated encryption calls")]
		public static string EncryptData(string dataToEncrypt, string password = PassPhrase, string salt = SaltValue, int iterationCount = IterationCountValue)
		{
			if (String.IsNullOrEmpty(dataToEncrypt)) return null;
			return Convert.ToBase64String(EncryptData(System.Text.Encoding.UTF8.GetBytes(dataToEncrypt), password, salt, iterationCount));
		}

		[Obsolete("Use non-static methods for faster repeated decryption calls")]
		public static byte[] DecryptData(byte[] dataToDecrypt, string password = PassPhrase, string salt = SaltValue, int iterationCount = IterationCountValue)
		{
			if (dataToDecrypt == null) return null;
			if (dataToDecrypt.Length == 0) return null;
			AesManaged aes = null;
			MemoryStream ms = null;
			try
			{
				var rfc2898 = new Rfc2898DeriveBytes(password, System.Text.Encoding.UTF8.GetBytes(salt), iterationCount);
				aes = new AesManaged();
				aes.Key = rfc2898.GetBytes(aes.KeySize / 8);
				aes.IV = rfc2898.GetBytes(aes.BlockSize / 8);
				ms = new MemoryStream();
				var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write);
				cs.Write(dataToDecrypt, 0, dataToDecrypt.Length);
				cs.FlushFinalBlock();
				// The result is copied before the crypto stream is disposed.
				var result = ms.ToArray();
				cs.Dispose();
				return result;
			}
			finally
			{
				if (ms != null) ms.Dispose();
				if (aes != null) aes.Clear();
			}
		}

		[Obsolete("Use non-static methods for faster repeated decryption calls")]
		public static string DecryptData(string dataToDecrypt, string password = PassPhrase, string salt = SaltValue, int iterationCount = IterationCountValue)
		{
			if (String.IsNullOrEmpty(dataToDecrypt)) return null;
			var decryptedBytes = DecryptData(Convert.FromBase64String(dataToDecrypt), password, salt, iterationCount);
			return System.Text.Encoding.UTF8.GetString(decryptedBytes, 0, decryptedBytes.Length);
		}

		/// <summary>
		/// Any string that decodes and decrypts without throwing counts as encrypted, and the
		/// decrypted value is discarded.
		/// </summary>
		public bool IsDataEncrypted(string dataToDecrypt)
		{
			if (String.IsNullOrEmpty(dataToDecrypt)) return false;
			try
			{
				Decrypt(dataToDecrypt);
			}
			catch
			{
				return false;
			}
			return true;
		}

		public bool IsDataEncrypted(byte[] dataToDecrypt)
		{
			if (dataToDecrypt == null || dataToDecrypt.Length == 0) return false;
			try
			{
				Decrypt(dataToDecrypt);
			}
			catch
			{
				return false;
			}
			return true;
		}

		public static ICryptographer Default
		{
			get
			{
				// Double-checked locking creates the instance once. The volatile field makes other
				// threads see the assigned reference.
				if (defInstance == null)
				{
					lock (syncRoot)
					{
						if (defInstance == null)
						{
							defInstance = new Cryptographer(PassPhrase, SaltValue, IterationCountValue);
						}
					}
				}
				return defInstance;
			}
		}
	}
}
