/*
 * Padding choices for IAES, one name for each member of System.Security.Cryptography.PaddingMode.
 */
namespace XHelper.ServiceContracts.Data
{
    public enum XPaddingMode
    {
        ANSIX923,

        ISO10126,

        None,

        PKCS7,

        Zeros
    }
}
