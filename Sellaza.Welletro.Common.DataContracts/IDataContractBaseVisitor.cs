namespace Sellaza.Welletro.Common.DataContracts
{
    /// <summary>
    /// Marker of the visitors a data contract accepts.
    /// </summary>
    public interface IDataContractBaseVisitor
    {
    }
}
