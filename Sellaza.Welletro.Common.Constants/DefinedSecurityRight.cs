namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Security rights a user token carries and service methods require.
    /// </summary>
    public enum DefinedSecurityRight
    {
    }
}
