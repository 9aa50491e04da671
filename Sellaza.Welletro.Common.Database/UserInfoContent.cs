using System;

namespace Sellaza.Welletro.Common.Database
{
    /// <summary>
    /// The user a context works for; saved entities are stamped with this user's id.
    /// </summary>
    public class UserInfoContent
    {
        public Guid UserId { get; set; }
    }
}
