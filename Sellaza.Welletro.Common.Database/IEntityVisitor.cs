namespace Sellaza.Welletro.Common.Database
{
    /// <summary>
    /// Base of the visitors that entities accept; each context defines its own visitor with one method per entity type.
    /// </summary>
    public interface IEntityVisitor
    {
    }
}
