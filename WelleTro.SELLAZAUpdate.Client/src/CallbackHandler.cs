namespace WelleTro.SELLAZAUpdate.Client
{
    /// <summary>
    /// Wird vom Aufrufer geliefert, um bei einem Proxy mit Anmeldung Benutzer und Passwort abzufragen.
    /// </summary>
    public interface CallbackHandler
    {
        void GetProxyAuthentification(string hostname, out string password, out string username, int retryCount, string requestUrl);
    }
}
