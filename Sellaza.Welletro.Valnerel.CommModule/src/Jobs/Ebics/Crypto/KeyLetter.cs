/*
 * Produces the INI letter for three RSA keys: the signature, authentication and encryption
 * KeyHandling instances. For each key it takes the public exponent and modulus as hex and hashes
 * them. It then fills the EbicsKeysLetter resource template with those values, fixed German
 * labels, the user and partner IDs and the local time. Display strings and hashes are wrapped into
 * 48-character lines, and the result is appended to the target file through a FileManager built
 * from the constructor's platform, service and logger arguments.
 */
using System.Threading.Tasks;
using System;
using System.Security.Cryptography;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Crypto
{
	internal class KeyLetter
    {
        KeyHandling euKey;
        KeyHandling authKey;
        KeyHandling cryptKey;
		FileManager _fileMng ;
        IHelperManager _specificPlatform;

        public KeyLetter(IHelperManager specificPlatform, Sellaza.Welletro.Valnerel.InternalContracts.IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, LogType logType, KeyHandling euKey, KeyHandling authKey, KeyHandling cryptKey)
        {
            this.euKey = euKey;
            this.authKey = authKey;
            this.cryptKey = cryptKey;
            _specificPlatform = specificPlatform;
			// All file output of the letter goes through this FileManager.
			_fileMng = new FileManager (specificPlatform, valnerelIntra, valnerelLogger, logType);
        }

        public async Task CreateHtmlLetter(string partnerId, string userId, string filename)
        {
            string modulusStrEuKeyForLetter = euKey.GetModulusString(true);
            string modulusStrAuthKeyForLetter = authKey.GetModulusString(true);
            string modulusStrCryptKeyForLetter = cryptKey.GetModulusString(true);

            // With blanks every byte takes three characters, so 48 characters hold 16 bytes per
            // line.
            InsertCrLf(ref modulusStrEuKeyForLetter, 48);
            InsertCrLf(ref modulusStrAuthKeyForLetter, 48);
            InsertCrLf(ref modulusStrCryptKeyForLetter, 48);

            // The blank-free forms feed the hash, so the display formatting never enters the
            // hashed text.
            string modulusStrEuKey = euKey.GetModulusString(false);
            string exponentStrEuKey = euKey.GetExponentString(false);

            string hashStrPublicSignKey = CreateHash(exponentStrEuKey, modulusStrEuKey);

            // The hash values of the authentication key (X002) in hex code are:
            string modulusStrAuthKey = authKey.GetModulusString(false);
            string exponentStrAuthKey = authKey.GetExponentString(false);

            string hashStrPublicAuthKey = CreateHash(exponentStrAuthKey, modulusStrAuthKey);

            // The hash values of the encryption key (E002) in hex code are:
            string modulusStrCryptKey = cryptKey.GetModulusString(false);
            string exponentStrCryptKey = cryptKey.GetExponentString(false);

            string hashStrPublicCryptKey = CreateHash(exponentStrCryptKey, modulusStrCryptKey);

            // The arguments are positional, so their order has to match the numbered placeholders
            // in the EbicsKeysLetter resource. The authentication and encryption rows pass fewer
            // labels than the signature row. The date uses local time as day.month.year
            // hours:minutes:seconds.
            string serializedLetter = string.Format(Properties.Resources.EbicsKeysLetter,  
                "Ini-Brief EBICS", 
                "Datum", "Uhrzeit", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"),
                "Teilnehmer (User-ID)", userId,
                "Kunde (Partner-ID)", partnerId, 
                "Öffentlicher Schlüssel für die elektronische Unterschrift", euKey.GetEuKeyType(), "Exponent", euKey.GetExponentString(true), "Modulus", modulusStrEuKeyForLetter, "Hashwert", hashStrPublicSignKey,
                "Öffentlicher Authentifikationsschlüssel", authKey.GetAuthKeyType(), authKey.GetExponentString(true), modulusStrAuthKeyForLetter, hashStrPublicAuthKey,
                "Öffentlicher Verschlüsselungsschlüssel", cryptKey.GetCryptKeyType(), cryptKey.GetExponentString(true), modulusStrCryptKeyForLetter, hashStrPublicCryptKey,
                "Ich bestätige hiermit den obigen öffentlichen Schlüssel für meine elektronische Unterschrift.", 
                "______________________________", "________________________________________", "Ort / Datum", "Unterschrift");

            await _fileMng.AppendText(filename, serializedLetter);
        }

        /// <summary>
        /// Strips leading '0' hex characters, not whole bytes, from both values and joins them with
        /// one blank. It hashes that text with the platform SHA-256 and returns the digest as
        /// blank-separated hex wrapped at 48 characters. Exponent "010001" becomes "10001", so the
        /// hashed text starts with "10001 " followed by the trimmed modulus.
        /// </summary>
        private string CreateHash(string exponent, string modulus)
        {
            while (exponent[0] == '0')
            {
                exponent = exponent.Substring(1);
            }

            while (modulus[0] == '0')
            {
                modulus = modulus.Substring(1);
            }
            string hashPreformat = string.Format("{0} {1}", exponent, modulus);
            // A 32-byte digest gives 96 characters with blanks, which InsertCrLf splits into two
            // lines of 48.
            string hashValue = ToHexString(_specificPlatform.CryptoManager.Sha256().ComputeHash(hashPreformat), true);
            InsertCrLf(ref hashValue, 48);
            return hashValue;
        }

        /// <summary>
        /// Inserts CRLF after every zeilenLanege characters of the original text, stepping past
        /// each inserted pair, and adds no break at the very end. For length 100 and 48, breaks go
        /// in at 48 and 98, leaving lines of 48, 48 and 4 characters.
        /// </summary>
        private void InsertCrLf(ref string targetString, int zeilenLanege)
        {
            int i = 0;
            while (i + zeilenLanege < targetString.Length)
            {
                i += zeilenLanege;
                targetString = targetString.Insert(i, "\r\n");
                i += 2;
            }
        }

        /// <summary>
        /// Same lowercase hex layout as KeyHandling.ToHexString, used here for the hash digest.
        /// </summary>
        private static string ToHexString(byte[] bytes, bool withBlanks)
        {
            int blanks = withBlanks ? 3 : 2;
            char[] hexDigits =
                {
                    '0', '1', '2', '3', '4', '5', '6', '7',
                    '8', '9', 'a', 'b', 'c', 'd', 'e', 'f'
                };

            var chars = new char[bytes.Length * blanks];
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];
                chars[i * blanks] = hexDigits[b >> 4];
                chars[i * blanks + 1] = hexDigits[b & 0x0F];
                if (withBlanks)
                    chars[i * blanks + 2] = ' ';
            }

            return new string(chars);
        }
    }
}
