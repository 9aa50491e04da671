/*
 * Makes random nonces as uppercase hex from the injected generator, 16 bytes or 32 characters by
 * default; AESManager uses BytesToHexString too and then lower-cases the result.
 */
using System.Text;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Common.Crypto
{
    public  class CryptoManager
    {
        private const int _DEFAULT_NONCE_BYTE_ARRAY_LENGTH = 16;
        private readonly IRandomNumberGenerator _rng;

        public CryptoManager(IRandomNumberGenerator randomNumberGenerator)
        {
            _rng = randomNumberGenerator;
        }

        public string CreateNonce()
        {
            return BytesToHexString(_rng.GetBytes(_DEFAULT_NONCE_BYTE_ARRAY_LENGTH));
        }

        /// <summary>
        /// The argument counts bytes, so the string is twice as long: 8 gives 16 characters.
        /// </summary>
        public string CreateNonce(int lenght)
        {
            return BytesToHexString(_rng.GetBytes(lenght));
        }

        /// <summary>
        /// Two uppercase digits per byte: {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        public static string BytesToHexString(byte[] bytes)
        {
            var sb = new StringBuilder(64);

            for (var i = 0; i < bytes.Length; i++)
            {
                sb.Append($"{bytes[i]:X2}");
            }

            return sb.ToString();
        }
    }
}
