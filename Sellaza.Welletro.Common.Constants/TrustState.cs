namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Trust state of a device.
    /// </summary>
    public enum TrustState
    {
    }
}
