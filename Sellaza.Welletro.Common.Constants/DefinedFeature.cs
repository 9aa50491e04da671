namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Features a login domain can have; compared by name with the token's feature list.
    /// </summary>
    public enum DefinedFeature
    {
    }
}
