/*
 * Wraps the shared default Cryptographer for encrypting and decrypting strings. Null and empty
 * strings pass through unchanged in both directions.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using Sellaza.Welletro.Common.Service;
using System;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    // ReSharper disable once UnusedMember.Local
    internal class CryptoService : ICryptoService
    {
        public String Decrypt(String cipherText)
        {
            try
            {
                // Only non-empty input reaches the cryptographer; null or an empty string comes
                // back as given.
                if (!String.IsNullOrEmpty(cipherText))
                    return Cryptographer.Default.Decrypt(cipherText);
                return cipherText;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, never the text being processed, and the
                // exception is then rethrown.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File,
                    $"{nameof(CryptoService)}.{nameof(Decrypt)}({nameof(cipherText)}) failed", ex.Message);
                throw;
            }
        }

        public String Encrypt(String plainText)
        {
            try
            {
                if (!String.IsNullOrEmpty(plainText))
                    return Cryptographer.Default.Encrypt(plainText);
                return plainText;
            }
            catch (Exception ex)
            {
                // Same handling as Decrypt: the message is logged, then the exception is rethrown.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File,
                    $"{nameof(CryptoService)}.{nameof(Encrypt)}({nameof(plainText)}) failed", ex.Message);
                throw;
            }
        }
    }
}
