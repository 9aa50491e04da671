/*
 * Holds a user's id, status, name and permission list. Clone copies the scalars and gives the copy
 * its own list of cloned UserPermissionType entries.
 */
namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics
{
    [System.Serializable]
    public class UserInfoType
    {
        public string UserId { get; set; }

        public short UserIdStatus { get; set; }

        public string Name { get; set; }

        public System.Collections.Generic.List<UserPermissionType> Permission { get; set; }

        public UserInfoType Clone()
        {
            var t = new UserInfoType
            {
                UserId = UserId,
                UserIdStatus = UserIdStatus,
                Name = Name
            };

            // Only null is tested here, so an empty Permission list is copied as an empty list,
            // not turned into null.
            if (Permission != null)
            {
                t.Permission = new System.Collections.Generic.List<UserPermissionType>();
                Permission.ForEach(x => t.Permission.Add(x.Clone()));
            }

            return t;
        }
    }
}
