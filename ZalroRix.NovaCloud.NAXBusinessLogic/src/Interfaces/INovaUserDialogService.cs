/*
 * Contract behind the user dialog: it loads an existing or a new user DTO and sets its user name.
 * It adds or removes a service by name, each returning a bool, and adds or updates the user.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using System;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface INovaUserDialogService
    {
        NovaUserDialogDto GetUser(Guid novaUserId);
        NovaUserDialogDto GetNewUser();
        void SetPayMakerUserName(NovaUserDialogDto novaUserDto, string payMakerUserName);
        bool AddService(NovaUserDialogDto novaUserDto, string serviceName);
        bool RemoveService(NovaUserDialogDto novaUserDto, string serviceName);
        void AddUser(NovaUserDialogDto novaUserDto);
        void UpdateUser(NovaUserDialogDto novaUserDto);
    }
}
