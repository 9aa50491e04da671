/*
 * Declares compression of either a string or a byte buffer into a byte array.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO
{
    public interface ICompression
    {
        byte[] CompressString(string s);

        byte[] CompressBuffer(byte[] b);
    }
}
