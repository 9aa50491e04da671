using System.Runtime.Serialization;

namespace Sellaza.Welletro.Common.DataContracts
{
    /// <summary>
    /// Base of the filter contracts passed to list queries.
    /// </summary>
    [DataContract]
    public abstract class FilterBaseDTO : DataContractBase
    {
    }
}
