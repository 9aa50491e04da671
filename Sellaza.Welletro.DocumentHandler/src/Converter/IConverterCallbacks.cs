/*
 * Lookups a converter asks its host for: a customer number for an id, and a prefix.
 */
namespace Sellaza.Welletro.DocumentHandler.Converter
{
    public interface IConverterCallbacks
    {
        string GetCustomerNumberByRsPid(string rsPid);
        string GetPrefixPmntInf();
    }
}
