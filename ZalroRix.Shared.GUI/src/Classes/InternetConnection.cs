using System.Net.NetworkInformation;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// Whether the machine has a network connection to reach the online services with.
    /// </summary>
    public static class InternetConnection
    {
        public static bool CheckInternetConnection()
        {
            try
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
            catch (NetworkInformationException)
            {
                return false;
            }
        }
    }
}
