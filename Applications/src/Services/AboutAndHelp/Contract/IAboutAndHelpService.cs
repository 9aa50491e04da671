/*
 * Declares the two string lookups that AboutAndHelpService forwards to its repository.
 */
namespace Applications.Services.AboutAndHelp.Contract
{
    public interface IAboutAndHelpService
    {
        string GetLastAccessedData();
        string GetClientID();
    }
}
