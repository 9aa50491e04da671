namespace Sellaza.Welletro.DotNetExtensions.Interfaces
{
    /// <summary>
    /// An object that can return a copy of itself.
    /// </summary>
    public interface ICopyable
    {
        object Copy();
    }
}
