/*
 * Single helper that turns XML content into an escaped CDATA section string.
 */
namespace XHelper.ServiceContracts
{
    public interface IDirectNetWebExtensions
    {
        string GetEscapedCDataSection(string xmlContent);
    }
}
