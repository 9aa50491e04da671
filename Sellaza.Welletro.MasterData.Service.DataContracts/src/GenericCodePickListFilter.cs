/*
 * Carries a sequence of string values on top of FilterBaseDTO's members for filtering a pick list.
 */
using Sellaza.Welletro.Common.DataContracts;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    public class GenericCodePickListFilter : FilterBaseDTO
    {
        [DataMember]
        public IEnumerable<string> Values { get; set; }
    }
}
