/*
 * Data contract wrapping a required list of SecurityRoleDTO entries; deserialization fails if that
 * member is missing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Core.Service.DataContracts;

namespace Sellaza.Welletro.SystemAccess.Service.DataContracts
{
	[DataContract]
    public class UserRolesDTO
    {
        [DataMember(IsRequired = true)]
        public List<SecurityRoleDTO> SecurityRoles { get; set; }
    }
}
