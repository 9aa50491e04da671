namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Optional extension appended by name to a service url.
    /// </summary>
    public enum ServiceExtension
    {
        None = 0
    }
}
