/*
 * Queries NovaUserPermission rows by customer id, user id or service registration id, on top of
 * the generic Repository base. Single-id lookups go through GetQueryable(). The multi-id lookup
 * reads _dbContext.Set directly and runs one query per partition of its input. Each method logs a
 * failure through LogManager at ERROR level and rethrows it with `throw;`, so callers still get
 * the original exception.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.Shared.Core.Log;
using SELLAZA.CoreLib;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    #region NovaUserPermissionRepository

    /// <summary>
    /// NovaUserPermission repository
    /// </summary>
    internal class ReadOnlyNovaUserPermissionRepository : Repository<NovaUserPermission>,
        IReadOnlyNovaUserPermissionRepository, IReadOnlyRepository<NovaUserPermission>
    {
        /// <summary>
        /// This constructor passes the context to Repository with ownsDBContext set to true. The
        /// other constructor passes only the baseRepositories object.
        /// </summary>
        internal ReadOnlyNovaUserPermissionRepository(IDatabaseContext dbContext) : base(dbContext, ownsDBContext: true)
        {
        }

        internal ReadOnlyNovaUserPermissionRepository(IBaseRepositories baseRepositories) : base(baseRepositories) { }

        /// <summary>
        /// Find NovaUserPermission by paymaker customer guid
        /// </summary>
        public NovaUserPermission FindByPayMakerCustomerId(Guid payMakerCustomerId)
        {
            try
            {
                // SingleOrDefault returns null when no row matches. It throws when two or more
                // rows share this customer id, and that exception is logged below and rethrown.
                return GetQueryable().SingleOrDefault(s => s.PayMakerCustomerId == payMakerCustomerId);
                
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"Could find NovaUserPermission by PayMakerCustomerId {payMakerCustomerId}", ex);
                throw;
            }
        }

        public IEnumerable<NovaUserPermission> FindByServiceRegistrationIds(IEnumerable<Guid> serviceRegistrationIds)
        {
            try
            {
                var permissions = new List<NovaUserPermission>();

                // Null or empty input returns an empty list without querying the database.
                if (serviceRegistrationIds != null && serviceRegistrationIds.Any())
                {
                    // Each group yielded by Partition(200) becomes a separate Contains query. For
                    // example, three groups mean three round trips, with their results appended in
                    // group order. An id that appears in two groups returns its rows twice.
                    foreach (var subIds in serviceRegistrationIds.Partition(200))
                    {
                        var packagePermissions = _dbContext.Set<NovaUserPermission>()
                            .Where(p => subIds.Contains(p.ServiceRegistrationId)).ToList();

                        if (packagePermissions != null && packagePermissions.Any())
                        {
                            permissions.AddRange(packagePermissions);
                        }
                    }
                }

                return permissions;
            }
            catch (Exception ex)
            {
                // Building the log message enumerates serviceRegistrationIds again. Any error from
                // that or from logging is swallowed, so `throw;` still rethrows the original
                // exception.
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"{nameof(ReadOnlyNovaUserPermissionRepository)}.{nameof(FindByServiceRegistrationIds)}({string.Join(",", serviceRegistrationIds.Select(r => r.ToString()))}) failed", ex);
                }
                catch
                {

                }
                throw;
            }
        }

        public List<NovaUserPermission> FindByServiceRegistrationId(Guid serviceRegistrationId)
        {
            try
            {
                // ToList runs the query here, so an empty list means no rows matched.
                return GetQueryable().Where(s => s.ServiceRegistrationId == serviceRegistrationId).ToList();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"Could find NovaUserPermissions by ServiceRegistrationId {serviceRegistrationId}", ex);
                throw;
            }
        }

        public List<NovaUserPermission> FindByNovaUserId(Guid novaUserId)
        {
            try
            {
                return GetQueryable().Where(s => s.NovaUserId == novaUserId).ToList();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"Could find NovaUserPermissions by novaUserId {novaUserId}", ex);
                throw;
            }
        }

        public NovaUserPermission FindByNovaUserIdAndServiceRegistrationId(Guid novaUserId, Guid serviceRegistrationId)
        {
            try
            {
                // FirstOrDefault has no ordering, so it does not throw on duplicate pairs, and
                // this code does not fix which match it returns. It returns null when nothing
                // matches.
                return GetQueryable()
                    .FirstOrDefault(s => s.NovaUserId == novaUserId &&
                                         s.ServiceRegistrationId == serviceRegistrationId);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"Could find FindByNovaUserIdAndServiceRegistrationIdAndUserType by novaUserId {novaUserId} and serviceRegistrationId {serviceRegistrationId}", ex);
                throw;
            }
        }
    }

    #endregion
}
