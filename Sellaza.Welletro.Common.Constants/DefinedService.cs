namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Services a client addresses; services not listed in the switch of the url builder are
    /// looked up by name in the configured service urls.
    /// </summary>
    public enum DefinedService
    {
        Licensing,
        LicensingPublic,
        Notification,
        NotificationExtended
    }
}
