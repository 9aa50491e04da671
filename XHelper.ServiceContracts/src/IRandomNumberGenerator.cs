/*
 * Returns random bytes, arrLenght of them.
 */
namespace XHelper.ServiceContracts
{
    public interface IRandomNumberGenerator
    {
        byte[] GetBytes(int arrLenght);
    }
}
