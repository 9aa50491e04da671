namespace Sellaza.Welletro.DocumentHandler.Interfaces
{
    /// <summary>
    /// Marks the identifier classes whose public properties are stored as text in the
    /// Identifier fields of documents and transactions (see ExtensionMethods.Serialize/Deserialize).
    /// </summary>
    public interface IIdentifier
    {
    }
}
