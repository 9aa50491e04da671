/*
 * Contract for listing the users and deleting several of them by Guid in one call.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using System;
using System.Collections.Generic;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface INovaUserListService
    {
        List<NovaUserListDto> GetUsers();
        void DeleteUsers(List<Guid> novaUserIds);
    }
}
