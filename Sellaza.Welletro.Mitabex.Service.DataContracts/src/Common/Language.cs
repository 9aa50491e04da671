/*
 * Language choice for the data contract, with None as value 0, the default an unset Language
 * property holds.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Common {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum Language {
        [EnumMember]
        None,
        [EnumMember]
        German,
        [EnumMember]
        French,
        [EnumMember]
        Italian,
        [EnumMember]
        English,
    }
}
