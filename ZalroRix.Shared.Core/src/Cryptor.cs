using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Policy;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Encrypts and decrypts data
    /// </summary>
    public class Cryptor
    {
        /// <summary>
        /// Verschlüsseln, für langlebige Daten benutzen (Datenbank)
        /// </summary>
        /// <param name="clearString">Zu verschlüsselnde Daten</param>
        /// <returns>Verschlüsselter Text</returns>
        public static string EncryptString(string clearString)
        {
            // NICHT ÄNDERN wegen Verschlüsselung in der Datenbank
            String key = GetKString();
            return Encrypt(clearString, key.Substring(12, 44), key.Substring(87, 25), "SHA1", 13, key.Substring(167, 16), 256);
        }

        /// <summary>
        /// Entschlüsseln, für langlebige Daten benutzen (Datenbank)
        /// </summary>
        /// <param name="cryptString">Zu entschlüsselnde Daten</param>
        /// <returns>Entschlüsselter Text</returns>
        public static string DecryptString(string cryptString)
        {
            // NICHT ÄNDERN wegen Verschlüsselung in der Datenbank
            String key = GetKString();
            return Decrypt(cryptString, key.Substring(12, 44), key.Substring(87, 25), "SHA1", 13, key.Substring(167, 16), 256);
        }

        /// <summary>
        /// Verschlüsseln von Bytes
        /// </summary>
        /// <param name="data">Zu verschlüsselnde Daten</param>
        /// <returns>Verschlüsselsten Bytes</returns>
        public static byte[] EncryptBytes(byte[] data)
        {
            // NICHT ÄNDERN wegen Verschlüsselung in der Datenbank
            String key = GetKString();
            return Encrypt(data, key.Substring(12, 44), key.Substring(87, 25), "SHA1", 13, key.Substring(167, 16), 256);
        }

        /// <summary>
        /// Entschlüsseln von Bytes
        /// </summary>
        /// <param name="cipherData">Zu entschlüsselnde Daten</param>
        /// <returns>Entschlüsselten Bytes></returns>
        public static byte[] DecryptBytes(byte[] cipherData)
        {
            // NICHT ÄNDERN wegen Verschlüsselung in der Datenbank
            String key = GetKString();
            return Decrypt(cipherData, key.Substring(12, 44), key.Substring(87, 25), "SHA1", 13, key.Substring(167, 16), 256);
        }

        /// <summary>
        /// Den Verschlüsselungsschlüsel holen (großer String)
        /// </summary>
        /// <returns>Verschlüsselungsschlüssel</returns>
        private static string GetKString()
        {
            return "KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_";
        }

        /// <summary>
        /// Das Datenbankpasswort für VistaDB holen
        /// </summary>
        /// <returns>Datenbankpasswort</returns>
        public static string GetVistaDBPassword()
        {
            string fDescriptedPassword;

            using (StreamReader file = new StreamReader(String.Format("{0}\\{1}", AppDomain.CurrentDomain.BaseDirectory, "ZalroRix.Shared.Core.Vista.bin")))
            {
                fDescriptedPassword = file.ReadToEnd();
            }

            return DecryptString(fDescriptedPassword);
        }


        /// <summary>
        /// Das Datenbankpasswort für SQLite holen
        /// </summary>
        /// <returns>Datenbankpasswort</returns>
        public static string GetSQLitePassword()
        {
            string fDescriptedPassword;

            using (StreamReader file = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalroRix.Shared.Core.SQLite.bin")))
            {
                fDescriptedPassword = file.ReadToEnd();
            }

            return DecryptString(fDescriptedPassword);
        }

        #region Strong name-Functions
        private static StrongName _currentStrongName = null;
        private static Dictionary<Assembly, StrongName> _strongNameByAssembly = new Dictionary<Assembly, StrongName>();

        /// <summary>
        /// Get the strongname of s assembly
        /// </summary>
        /// <returns></returns>
        public static StrongName GetMyStrongName()
        {
            if (_currentStrongName == null)
            {
                IEnumerator childDomEnum = AppDomain.CurrentDomain.Evidence.GetHostEnumerator();
                childDomEnum.Reset();
                while (childDomEnum.MoveNext())
                {
                    if (childDomEnum.Current.GetType().Equals(typeof(StrongName)))
                    {
                        _currentStrongName = (StrongName)childDomEnum.Current;
                        return _currentStrongName;
                    }
                }
                return null;
            }
            else
            {
                return _currentStrongName;
            }
        }

        /// <summary>
        /// Gets the strong name of the specifies assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static StrongName GetStrongName(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            StrongName strongName;
            if (_strongNameByAssembly.TryGetValue(assembly, out strongName))
            {
                return strongName;
            }

            AssemblyName assemblyName = assembly.GetName();
            byte[] publicKey = assemblyName.GetPublicKey();
            if (publicKey == null || publicKey.Length == 0)
            {
                throw new InvalidOperationException(string.Format("{0} is not strongly named", assembly));
            }

            StrongNamePublicKeyBlob keyBlob = new StrongNamePublicKeyBlob(publicKey);
            strongName = new StrongName(keyBlob, assemblyName.Name, assemblyName.Version);
            _strongNameByAssembly[assembly] = strongName;
            return strongName;
        }

        #endregion

        /// <summary>
        /// Verschlüsselung (benutzt für authorisierung in der DB)
        /// </summary>
        /// <param name="data">Klare Ausgansdaten</param>
        /// <param name="passPhrase">Pass phrase used to generate password</param>
        /// <param name="saltValue">Salt value used to generate password</param>
        /// <param name="hashAlgorithm">Hash algorithm used to generate password.allowed values: MD5 and SHA1</param>
        /// <param name="passwordIterations">Number of iterations of the hash algorithm</param>
        /// <param name="initVector">Initialization vector needed for this type of CBC mode</param>
        /// <param name="keySize">Size of encryption key (bits)</param>
        /// <returns>verschlüsselte Daten (Mittels Rijndael)</returns>
        public static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            return Convert.ToBase64String(Cryptor.Encrypt(Encoding.UTF8.GetBytes(plainText), passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize));
        }

        /// <summary>
        /// Verschlüsselung (benutzt für authorisierung in der DB) (Binärdaten)
        /// </summary>
        /// <param name="data">Klare Ausgagsdaten</param>
        /// <param name="passPhrase">Pass phrase used to generate password</param>
        /// <param name="saltValue">Salt value used to generate password</param>
        /// <param name="hashAlgorithm">Hash algorithm used to generate password.allowed values: MD5 and SHA1</param>
        /// <param name="passwordIterations">Number of iterations of the hash algorithm</param>
        /// <param name="initVector">Initialization vector needed for this type of CBC mode</param>
        /// <param name="keySize">Size of encryption key (bits)</param>
        /// <returns>verschlüsselte Daten (Mittels Rijndael)</returns>
        public static byte[] Encrypt(byte[] data, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

            using (PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations))
            {
                byte[] keyBytes = password.GetBytes(keySize / 8);

                using (RijndaelManaged symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.Mode = CipherMode.CBC;
                    using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes))
                    {
                        MemoryStream memoryStream = new MemoryStream();

                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            cryptoStream.Write(data, 0, data.Length);

                            cryptoStream.FlushFinalBlock();

                            byte[] cipherBytes = memoryStream.ToArray();

                            memoryStream.Close();
                            cryptoStream.Close();
                            return cipherBytes;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entschlüsselung (benutzt für authorisierung in der DB)
        /// </summary>
        /// <param name="cipherText">verschlüsselte Eingangsdaten Base64-kodiert</param>
        /// <param name="passPhrase">Pass phrase used to generate password</param>
        /// <param name="saltValue">Salt value used to generate password</param>
        /// <param name="hashAlgorithm">Hash algorithm used to generate password. Allowed values: "MD5" and "SHA1"</param>
        /// <param name="passwordIterations">Number of iterations of the hash algorithm</param>
        /// <param name="initVector">Initialization vector needed for this type of CBC mode</param>
        /// <param name="keySize">Size of encryption key (bits)</param>
        /// <returns>entschlüsselte Daten (Mittels Rijndael)</returns>
        public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            byte[] cipherBytes = Cryptor.Decrypt(Convert.FromBase64String(cipherText), passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            return System.Text.Encoding.UTF8.GetString(cipherBytes);
        }

        /// <summary>
        /// Entschlüsselung (benutzt für authorisierung in der DB) (Binärdaten)
        /// </summary>
        /// <param name="cipherData">verschlüsselte Eingangsdaten</param>
        /// <param name="passPhrase">Pass phrase used to generate password</param>
        /// <param name="saltValue">Salt value used to generate password</param>
        /// <param name="hashAlgorithm">Hash algorithm used to generate password. Allowed values: "MD5" and "SHA1"</param>
        /// <param name="passwordIterations">Number of iterations of the hash algorithm</param>
        /// <param name="initVector">Initialization vector needed for this type of CBC mode</param>
        /// <param name="keySize">Size of encryption key (bits)</param>
        /// <returns>entschlüsselte Daten (Mittels Rijndael)</returns>
        public static byte[] Decrypt(byte[] cipherData, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

            using (PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations))
            {
                byte[] keyBytes = password.GetBytes(keySize / 8);

                using (RijndaelManaged symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.Mode = CipherMode.CBC;
                    using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes))
                    {
                        MemoryStream memoryStream = new MemoryStream(cipherData);
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            byte[] cipherBytes = new byte[cipherData.Length];

                            int decryptedByteCount = cryptoStream.Read(cipherBytes, 0, cipherBytes.Length);

                            memoryStream.Close();
                            cryptoStream.Close();
                            byte[] buffer = new byte[decryptedByteCount];
                            Array.Copy(cipherBytes, buffer, decryptedByteCount);
                            return buffer;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Funktion um PayMaker32-Passwörter zu entschlüsseln
        /// </summary>
        /// <param name="Hex">Geölter Hex-String Passwort</param>
        /// <returns>Byte-sequenz</returns>
        public static byte[] HexStringToByteArray(String Hex)
        {
            byte[] Bytes = new byte[Hex.Length / 2];
            int[] HexValue = new int[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F };

            int x, i;

            i = 0;

            for (x = 0; x < Hex.Length; x += 2)
            {
                Bytes[i] = (byte)((HexValue[Char.ToUpper(Hex[x + 0]) - '0'] << 4) | (HexValue[Char.ToUpper(Hex[x + 1]) - '0']));
                i++;
            }

            return Bytes;
        }

        /// <summary>
        /// Entschlüssel ein Paymaker-32 Passwort
        /// </summary>
        /// <param name="cipheredText">Geöltes Passwort</param>
        /// <param name="UserNr">Usernummer</param>
        /// <returns>Entschlüsseltes Passwort</returns>
        public static string DecipherText(String cipheredText, int UserNr)
        {
            try
            {
                char[] temp = new char[400];
                char[] text = new char[400];
                for (int n = 0; n < text.Length; n++)
                {
                    text[n] = (char)0x00;
                }

                StringBuilder holder = new StringBuilder(cipheredText);
                for (int i = 0; i < holder.Length / 2; i++)
                {
                    text[holder.Length - (i + 1)] = holder[i * 2];
                    text[i] = holder[i * 2 + 1];
                }
                /// Delete the empty entries at the end of the Hex-String.
                byte[] hPWToDecod = HexStringToByteArray(new String(text).TrimEnd(new char[] { (char)0x00, }));
                for (int n = 0; n < text.Length; n++)
                {
                    text[n] = (char)0x00;
                }

                int maxLengthPassword = holder.Length / 2;
                int counter2 = 0;

                StringBuilder numeroEverywhere = new StringBuilder("PLACEHOLDER1");
                StringBuilder numeroGlutEverywhere = new StringBuilder("PLACEHOLDER2");
                StringBuilder quisSagtColeite = new StringBuilder("PLACEHOLDER3");
                numeroEverywhere.Append((char)0x00);
                numeroGlutEverywhere.Append((char)0x00);
                quisSagtColeite.Append((char)0x00);

                int counterNumero = 0;
                int counterGlut = 0;
                int counterColeite = 0;

                for (int x = 0; x < maxLengthPassword; x++)
                {
                    temp[x] = (char)(((((sbyte)hPWToDecod[counter2] ^ (sbyte)numeroEverywhere[counterNumero]) + (sbyte)numeroGlutEverywhere[counterGlut]) ^ (sbyte)quisSagtColeite[counterColeite]) - UserNr);

                    if (quisSagtColeite[counterColeite] != '\0')
                        counterColeite++;
                    if (numeroGlutEverywhere[counterGlut] != '\0')
                        counterGlut++;
                    if (numeroEverywhere[counterNumero] != '\0')
                        counterNumero++;
                    counter2++;
                }
                temp[maxLengthPassword] = (char)'\0';


                var result = new String(temp).TrimEnd(new char[] { (char)0x00, });
                return result.Substring(4, result.Length - 4);
            }
            catch (Exception ex)
            {
                Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Technical, "Faild to decrypt PayMaker32 password", ex);
                return string.Empty;
            }
        }
    }
}
