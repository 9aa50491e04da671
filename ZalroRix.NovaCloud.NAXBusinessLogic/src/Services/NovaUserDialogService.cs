/*
 * Builds and saves the dialog model for a nova user and that user's per-service permissions.
 * GetUser and GetNewUser both load a snapshot through GetUserHelper, which joins the user's
 * permissions to service registrations and mandators and lists the PayMaker users and services
 * that can be chosen. AddService, RemoveService and SetPayMakerUserName change only the in-memory
 * dto. Those edits reach the database only when the dto is passed to AddUser or UpdateUser, which
 * write through one unit of work and call Save once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{

	internal class NovaUserDialogService : ServiceBase, INovaUserDialogService
	{
		internal NovaUserDialogService(IServiceLocator serviceLocator)
			: base(serviceLocator)
		{
		}

		#region Methods

		/// <summary>
		/// Passing Guid.Empty here takes the same path as GetNewUser, because the helper branches
		/// only on that value.
		/// </summary>
		public NovaUserDialogDto GetUser(Guid novaUserId)
		{
			return GetUserHelper(novaUserId);
		}

		/// <summary>
		/// The helper gives the new user fresh Id and NovaUserId values and fills
		/// ForbiddenUserNames with every existing name, so the dialog can reject a duplicate name
		/// before saving.
		/// </summary>
		public NovaUserDialogDto GetNewUser()
		{
			return GetUserHelper(Guid.Empty);
		}

		/// <summary>
		/// Refuses both a duplicate Id and a duplicate user name, then inserts the user and its
		/// permissions. Save is reached only after every check, Validate and Add has succeeded.
		/// </summary>
		public void AddUser(NovaUserDialogDto novaUserDto)
		{
			if (novaUserDto == null) {
				throw new ArgumentNullException("novaUserDto");
			}

			using (INaxUnitOfWork unitOfWork = UnitOfWork) {
				// check that nova user Id and nova user name doesn't exist yet
				NovaUser existingNovaUser = unitOfWork.NovaUsers.Get(novaUserDto.Id);
				if (existingNovaUser != null) {
					throw new Exception(string.Format("A nova user with the same Id {0} already exists in the database", novaUserDto.Id));
				}

				existingNovaUser = unitOfWork.NovaUsers.FindByNovaUserName(novaUserDto.UserName);
				if (existingNovaUser != null) {
					throw new Exception(string.Format("A nova user with the same Name {0} already exists in the database", novaUserDto.UserName));
				}

				NovaUser newNovaUser = new NovaUser {
					Id = novaUserDto.Id,
					PayMakerUserId = novaUserDto.PayMakerUserId,
					NovaUserId = novaUserDto.NovaUserId,
					NovaUserName = novaUserDto.UserName,
					CreationDate = DateTime.Now,
				};
				// Validate runs before Add, so an invalid user throws before anything is added to
				// the unit of work.
				newNovaUser.Validate();

				unitOfWork.NovaUsers.Add(newNovaUser);

				// Each permission dto is copied field by field. MandatorName and ServiceType exist
				// only on the dto and are not stored.
				foreach (NovaUserPermissionDto permission in novaUserDto.Permissions) {
					NovaUserPermission newNovaUserPermission = new NovaUserPermission {
						Id = permission.Id,
						NovaUserId = permission.NovaUserId,
						ServiceRegistrationId = permission.ServiceRegistrationId,
						CreationDate = permission.CreationDate,
						Description = permission.Description,
						Permission = permission.Permission,
						PayMakerCustomerId = permission.PayMakerCustomerId
					};
					unitOfWork.NovaUserPermissions.Add(newNovaUserPermission);
				}

				unitOfWork.Save();
			}
		}

		/// <summary>
		/// Copies the PayMaker link and the name onto the stored user, then makes the stored
		/// permissions match the dto list.
		/// </summary>
		public void UpdateUser(NovaUserDialogDto novaUserDto)
		{
			if (novaUserDto == null) {
				throw new ArgumentNullException("novaUserDto");
			}

			using (INaxUnitOfWork unitOfWork = UnitOfWork) {
				// find nova user
				NovaUser existingNovaUser = unitOfWork.NovaUsers.Get(novaUserDto.Id);
				if (existingNovaUser == null) {
					throw new Exception(string.Format("Could not find NovaUser {0}, Id: {1}", novaUserDto.UserName, novaUserDto.Id));
				}

				// find permissions
				existingNovaUser.PayMakerUserId = novaUserDto.PayMakerUserId;
				existingNovaUser.NovaUserName = novaUserDto.UserName;
				// A stored permission missing from the dto is removed. A matching one gets only
				// its Permission value copied, and its dto entry is removed from
				// novaUserDto.Permissions, so afterwards that list holds only entries not yet
				// stored. Example: stored A,B and dto A,C gives B removed, A updated and C added,
				// and the caller's list is left as just C.
				foreach (var existingPermission in unitOfWork.NovaUserPermissions.FindByNovaUserId(existingNovaUser.Id)) {
					var existingPermissionDto = novaUserDto.Permissions.FirstOrDefault(p => p.Id == existingPermission.Id);
					if (existingPermissionDto == null) {
						//delete permission
						unitOfWork.NovaUserPermissions.Remove(existingPermission);
					} else {
						//update permission
						existingPermission.Permission = existingPermissionDto.Permission;
						unitOfWork.NovaUserPermissions.Update(existingPermission);
						novaUserDto.Permissions.Remove(existingPermissionDto);
					}
				}

				// Only dto entries whose Id matched no stored permission remain here, and each is
				// inserted as a new row.
				foreach (NovaUserPermissionDto permissionDto in novaUserDto.Permissions) {
					NovaUserPermission newPermission = new NovaUserPermission {
						Id = permissionDto.Id,
						NovaUserId = permissionDto.NovaUserId,
						ServiceRegistrationId = permissionDto.ServiceRegistrationId,
						CreationDate = permissionDto.CreationDate,
						Description = permissionDto.Description,
						Permission = permissionDto.Permission,
						PayMakerCustomerId = permissionDto.PayMakerCustomerId
					};
					unitOfWork.NovaUserPermissions.Add(newPermission);
				}
				unitOfWork.Save();
			}
		}

		/// <summary>
		/// Returns false and changes nothing unless the dto is present, the name is a key of
		/// AllServices and that service is not already subscribed. The new permission gets a fresh
		/// Id, an empty PayMakerCustomerId and the default permissions for its service type.
		/// </summary>
		public bool AddService(NovaUserDialogDto novaUserDto, string serviceName)
		{
			if (novaUserDto != null && !string.IsNullOrEmpty(serviceName) && novaUserDto.AllServices.ContainsKey(serviceName) && !novaUserDto.GetSubscribedServices().Contains(serviceName)) {
				AvailableServiceDto service = novaUserDto.AllServices[serviceName];
				NovaUserPermissionDto newPermission = new NovaUserPermissionDto {
					Id = Guid.NewGuid(),
					CreationDate = DateTime.Now,
					Description = string.Empty,
					PayMakerCustomerId = Guid.Empty,
					NovaUserId = novaUserDto.Id,
					ServiceRegistrationId = service.ServiceRegistrationId,
					MandatorName = service.MandatorName,
					ServiceType = service.ServiceType,
					Permission = service.ServiceType.GetDefaultPermissions()
				};
				novaUserDto.Permissions.Add(newPermission);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false when the service is not found, and also when its permission grants service
		/// admin rights. Admin permissions therefore cannot be removed through this method.
		/// </summary>
		public bool RemoveService(NovaUserDialogDto novaUserDto, string serviceName)
		{
			if (novaUserDto != null && !string.IsNullOrEmpty(serviceName)) {
				var permission = novaUserDto.FindPermssionByServiceName(serviceName);
				if (permission != null) {
					if (permission.Permission.IsServiceAdmin()) {
						return false;
					}
					novaUserDto.Permissions.Remove(permission);
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Reselecting the current name returns early. A null, empty or unknown name clears the
		/// link. Example: "x" not in PayMakerUserNames gives PayMakerUserName "" and PayMakerUserId
		/// Guid.Empty.
		/// </summary>
		public void SetPayMakerUserName(NovaUserDialogDto novaUserDto, string payMakerUserName)
		{
			if (novaUserDto != null) {
				if (payMakerUserName != null && novaUserDto.PayMakerUserName == payMakerUserName) {
					return;
				}

				if (!string.IsNullOrEmpty(payMakerUserName) && novaUserDto.PayMakerUserNames.ContainsKey(payMakerUserName)) {
					novaUserDto.PayMakerUserName = payMakerUserName;
					novaUserDto.PayMakerUserId = novaUserDto.PayMakerUserNames[novaUserDto.PayMakerUserName].Id;
				} else {
					novaUserDto.PayMakerUserName = string.Empty;
					novaUserDto.PayMakerUserId = Guid.Empty;
				}
			}
		}

		#endregion

		#region Helper Functions
		/// <summary>
		/// Reads through read-only repositories from the service locator, not through UnitOfWork.
		/// All service registrations, users and mandators are loaded into dictionaries keyed by Id.
		/// Any failure is logged at Debug level and rethrown with `throw;`, which keeps the
		/// original stack trace.
		/// </summary>
		protected NovaUserDialogDto GetUserHelper(Guid novaUserId)
		{
			try {
				// Starts empty, so only the new-user branch fills it, and the dto's
				// ForbiddenUserNames is set only for new users.
				IList<string> forbiddenUserNames = new List<string>();
				using (var unitOfWork = ServiceLocator.Resolve<IPersistenceService>().Resolve<INaxReadOnlyRepositories>()) {
					#region query data
					// query serviceRegistrationById
					var serviceRegistrationById =
						unitOfWork.ServiceRegistrations.GetAll().ToDictionary(r => r.Id, r => r);

					// find nova user 
					NovaUser novaUser = null;
					if (novaUserId != Guid.Empty) {
						novaUser = unitOfWork.NovaUsers.Get(novaUserId);
					} else {
						// Prepare the forbidden usernames
						forbiddenUserNames = unitOfWork.NovaUsers.GetAllNames();
						novaUser = new NovaUser {
							Id = Guid.NewGuid(),
							NovaUserId = Guid.NewGuid(),
							NovaUserName = string.Empty,
							PayMakerUserId = Guid.Empty,
						};
					}

					// find permissions
					var novaPermissions = unitOfWork.NovaUserPermissions.FindByNovaUserId(novaUser.Id);

					// find all paymaker users
					IDictionary<Guid, User> users = unitOfWork.Users.GetAll().ToDictionary(u => u.Id, u => u);

					// find mandators
					IDictionary<Guid, Mandator> mandatorById = unitOfWork.Mandators.GetAll().ToDictionary(m => m.Id, m => m);
					#endregion

					#region compose nova user
					// PayMakerUserName is looked up only when the linked Id is non-empty and found
					// among users; otherwise it stays empty.
					var novaUserDialog = new NovaUserDialogDto {
						Id = novaUser.Id,
						NovaUserId = novaUser.NovaUserId,
						UserName = novaUser.NovaUserName,
						IsAdmin = false,
						Services = string.Empty,
						Mandators = string.Empty,
						PayMakerUserId = novaUser.PayMakerUserId,
						PayMakerUserName = novaUser.PayMakerUserId != Guid.Empty && users.ContainsKey(novaUser.PayMakerUserId) ? users[novaUser.PayMakerUserId].Name : string.Empty,
					};
					if (forbiddenUserNames.Any()) {
						novaUserDialog.ForbiddenUserNames = new HashSet<string>(forbiddenUserNames);
					}

					// IsAdmin is true when any permission carries service admin rights.
					// Permissions whose registration is missing are skipped in the summaries and
					// the list. Example: two permissions of one service type at two mandators give
					// one service name and two mandator names.
					if (novaPermissions != null && novaPermissions.Any()) {
						// is an admin?
						novaUserDialog.IsAdmin = novaPermissions.FirstOrDefault(p => p.Permission.IsServiceAdmin()) != null;

						// create services string
						novaUserDialog.Services = string.Join(", ",
							novaPermissions.Where(r => serviceRegistrationById.ContainsKey(r.ServiceRegistrationId))
								.Select(r => serviceRegistrationById[r.ServiceRegistrationId].ServiceType)
								.Distinct()
								.Select(t => t.GetTranslation()));

						// create mandators string
						novaUserDialog.Mandators = string.Join(", ",
							novaPermissions.Where(r => serviceRegistrationById.ContainsKey(r.ServiceRegistrationId))
								.Select(r => serviceRegistrationById[r.ServiceRegistrationId].PayMakerMandatorId)
								.Distinct()
								.Select(m => mandatorById[m].Name));

						//set permission dto
						foreach (var permission in novaPermissions) {
							ServiceRegistration serviceRegistration;
							serviceRegistrationById.TryGetValue(permission.ServiceRegistrationId, out serviceRegistration);
							if (serviceRegistration != null) {
								var permissionDto = permission.ToModel();
								// The indexer throws when a registration points to a mandator that
								// is not loaded, and that exception is logged and rethrown below.
								permissionDto.MandatorName = mandatorById[serviceRegistration.PayMakerMandatorId].Name;
								permissionDto.ServiceType = serviceRegistration.ServiceType;
								novaUserDialog.Permissions.Add(permissionDto);
							}
						}
					}

					// set all PayMaker Users
					novaUserDialog.PayMakerUserNames = ServiceLocator.Resolve<IUserService>().GetNonCloudPayMakerUsers();
					// A non-empty name means the Id was found in users, so this indexer cannot
					// miss. The linked user is written into the choices by name, so it can be
					// selected even when GetNonCloudPayMakerUsers does not return it.
					if (!string.IsNullOrEmpty(novaUserDialog.PayMakerUserName)) {
						User user = users[novaUser.PayMakerUserId];
						PayMakerUserAsNovaUserDto payMakerUserDto = new PayMakerUserAsNovaUserDto() { Id = user.Id, OldId = user.UserId, Name = user.Name };
						novaUserDialog.PayMakerUserNames[payMakerUserDto.Name] = payMakerUserDto;
					}

					// set available services
					if (serviceRegistrationById.Any()) {
						foreach (var service in serviceRegistrationById.Values) {
							var serviceDto = new AvailableServiceDto {
								ServiceType = service.ServiceType,
								MandatorName = mandatorById[service.PayMakerMandatorId].Name,
								ServiceRegistrationId = service.Id
							};
							// Services are keyed by their combined name, and Add throws if two
							// registrations produce the same key.
							novaUserDialog.AllServices.Add(serviceDto.GetCombineName(), serviceDto);
						}
					}
					#endregion

					return novaUserDialog;
				}

			} catch (Exception exc) {
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.FileLog, string.Format("NovaUserDialogService.GetUserHelper(...) failed for NovaUserId:  {0}", novaUserId), exc);
				throw;
			}

		}
		#endregion

	}
}
