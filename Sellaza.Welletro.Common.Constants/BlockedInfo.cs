namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Tells whether an account or arrangement is blocked for editing.
    /// </summary>
    public enum BlockedInfo
    {
        None = 0
    }
}
