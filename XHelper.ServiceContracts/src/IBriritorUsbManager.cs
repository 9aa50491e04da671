/*
 * Local helper contract: checks whether a file exists, finds or terminates windows by class name,
 * reads a port for a class name, and starts a redirector, waiting up to a timeout.
 */
namespace XHelper.ServiceContracts
{
    public interface IBriritorUsbManager
    {
        bool FileExists(string path);

        bool FindWindowExt(string className);

        void TerminateWindowExt(string className);

        int GetPort(string className);

        bool StartAndWaitForRedirector(string exePath, int timeout);
    }
}
