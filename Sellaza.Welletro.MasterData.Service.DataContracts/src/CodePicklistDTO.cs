/*
 * Concrete, serializable form of CodeShortDTO that adds no members.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class CodePicklistDTO :  CodeShortDTO
    {
    }
}
