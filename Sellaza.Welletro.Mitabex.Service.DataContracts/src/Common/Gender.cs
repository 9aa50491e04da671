/*
 * Gender enum for the data contract; members travel by name, so renaming one changes the
 * serialized form.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Mitabex.Service.DataContracts.Common {
    [DataContract(Namespace = "Sellaza.Welletro.Mitabex")]
    public enum Gender {
        [EnumMember]
        Male,
        [EnumMember]
        Female,
        [EnumMember]
        Unknown,
    }
}
