/*
 * Returns arrLenght bytes from a cryptographic random number generator; a new
 * RNGCryptoServiceProvider is created and disposed on every call, so no state is kept between
 * calls.
 */
using System.Security.Cryptography;
using System.Text;
using XHelper.ServiceContracts;

namespace XHelper.Crypto
{
    public class XRandomNumberGenerator : IRandomNumberGenerator
    {
        public byte[] GetBytes(int arrLenght)
        {
            byte[] randomNumber = new byte[arrLenght];


            using (RandomNumberGenerator rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomNumber);
            }

            return randomNumber;
        }
    }
}
