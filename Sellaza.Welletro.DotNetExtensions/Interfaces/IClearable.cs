namespace Sellaza.Welletro.DotNetExtensions.Interfaces
{
    /// <summary>
    /// An object that can be reset to its empty state.
    /// </summary>
    public interface IClearable
    {
        void Clear();
    }
}
