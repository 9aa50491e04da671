namespace Sellaza.Welletro.DocumentHandler.Statements
{
    /// <summary>
    /// Information the caller hands to the statement writers of the WriterFactory.
    /// </summary>
    public interface IStatementInfo
    {
    }
}
