/*
 * Byte-array holder for RSA key parts, passed through IRSACryptoServiceProvider.ImportParameters
 * and ExportParameters.
 */
namespace XHelper.ServiceContracts.Data
{
    public class RSAParams
    {
        /// <summary>
        /// D, DP, DQ, InverseQ, P and Q are private parts; Modulus and Exponent alone make up the
        /// public key.
        /// </summary>
        public byte[] D { get; set; }

        public byte[] DP { get; set; }

        public byte[] DQ { get; set; }

        public byte[] Exponent { get; set; }

        public byte[] InverseQ { get; set; }

        public byte[] Modulus { get; set; }

        public byte[] P { get; set; }

        public byte[] Q { get; set; }
    }
}
