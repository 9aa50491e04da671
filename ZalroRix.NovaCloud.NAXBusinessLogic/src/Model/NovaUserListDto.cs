/*
 * Flat row of user data for a user list, with Mandators and Services each held as one string;
 * NovaUserDialogDto builds on it.
 */
#region Usings

using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class NovaUserListDto
    {
        #region Properties 

        public Guid Id { get; set; }
        public string UserName { get; set; }
        public string Mandators { get; set; }
        public string Services { get; set; }
        public bool IsAdmin { get; set; }
        public string PayMakerUserName { get; set; }
        public Guid NovaUserId { get; set; }

        #endregion

    }
}
