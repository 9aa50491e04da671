using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Services;
using ZalroRix.Shared.Core;
using System;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// Service to handle the settings of <see cref="Model.NovaCloudDataUpdateStateDto"/>.
    /// </summary>
    internal class NovaCloudCurrentMandatorSettingService : ServiceBase, INovaCloudCurrentMandatorSettingService
    {
        /// <summary>
        /// Writes the per-client sync flags for a user.
        /// </summary>
        internal NovaCloudCurrentMandatorSettingService(IServiceLocator serviceLocator) : base(serviceLocator) { }

        /// <summary>
        /// Updates the <see cref="Model.NovaCloudDataUpdateStateDto"/> for the given mandator meta data
        /// </summary>
        /// <param name="payMakerOldMandatorId">the paymaker old mandator id to be updated.</param>
        /// <param name="userId">the user id to be used for the update.</param>
        public void UpdateRequiresNovaCloudSyncMeta(int payMakerOldMandatorId, int userId)
        {
            try
            {
                // The unit of work is disposed after Save, so each call uses its own transaction
                // scope.
                using (var unitOfWork = UnitOfWork)
                {
                    // ohne sync keine updates
                    var updateMetaData = unitOfWork.ServiceRegistrations.RequiresNovaCloudSyncMeta(payMakerOldMandatorId, ServiceType.NaxMeta);

                    // Only the meta sync flag is computed; the four other flags are always reset
                    // to false by this call.
                    unitOfWork.NovaCloudCurrentMandatorSettings.UpdateSetting(payMakerOldMandatorId, userId,
                        updateMetaData,
                        false, false, false, false);

                    unitOfWork.Save();
                }
            }
            catch (Exception ex)
            {
                // Logs with the client id before rethrowing, so callers still see the original
                // exception.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DB, $"NovaCloudCurrentMandatorSettingService.UpdateRequiresNovaCloudSyncMeta({payMakerOldMandatorId}) failed", ex);
                throw;
            }
        }
    }
}
