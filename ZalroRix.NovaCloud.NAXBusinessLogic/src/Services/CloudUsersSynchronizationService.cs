/*
 * Exchanges users with the cloud connector service for one mandator. Download pages through the
 * users changed in a time window, ConfirmDownload reports which downloaded items were processed,
 * and Upload sends local users and collects the server's confirmations. Each method opens its own
 * service client, blocks on the asynchronous calls, and sends large lists in chunks of 500.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.Common.Communication;
using SELLAZA.CoreLib;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    // ReSharper disable once UnusedMember.Local
    internal class CloudUsersSynchronizationService : ServiceBase, ICloudUsersSynchronizationService
	{
		#region Construction
		internal CloudUsersSynchronizationService(IServiceLocator serviceLocator)
			: base(serviceLocator)
		{
		}
		#endregion



		#region Methods
		public List<UserDTO> Download(ITaskInfo taskInfo, Guid mandatorId, SynchronizationOptionCode option, DateTime start, DateTime end)
		{
			List<UserDTO> result = new List<UserDTO>();
			try
			{
				// Skip starts at 0 and advances by Take (500) after each page.
				DownloadUsersRequestDTO downloadRequest = new DownloadUsersRequestDTO
				{
					MandatorId = mandatorId,
					Skip = 0,
					Take = 500,
					Option = option,
					ModifiedSinceUtc = start,
                    ModifiedUntilUtc  = end,
					ObjectType = ObjectType.User
				};
				using (ServiceClient<IMakerConnectorUsersSynchronizationService> client = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorUsersSynchronizationService>())
				{
					DownloadUsersResultDTO downloadResult = null;

					do
					{
						// Result blocks until the call completes, and a failed task surfaces here
						// as an exception.
						downloadResult = client.Methods.Download(downloadRequest).Result;
						// Any return code other than NoErrorDownloadLimitWarning is added to
						// ErrorCodes and thrown, so the catch logs it and rethrows it to the
						// caller.
						if (downloadResult != null 
                            && downloadResult.ReturnCode != ReturnCode.NoErrorDownloadLimitWarning)
						{
							ErrorCodes.Add(downloadResult.ReturnCode);
							throw new Exception(
								$"Download users failed because of return code: {downloadResult.ReturnCode}");
						}

						if (downloadResult != null && downloadResult.Users != null && downloadResult.Users.Count > 0)
						{
							result.AddRange(downloadResult.Users);
							if (taskInfo != null)
							{
								taskInfo.InfoText = string.Format(TextCodes.DownloadingModifiedNovaUsers, result.Count());
							}
						}

						// The loop continues while the result is not null, is not marked last, and
						// the page was full. For example, 1,200 users arrive as pages of 500, 500
						// and 200, and the short page ends the loop with Skip at 1,500.
						downloadRequest.Skip += downloadRequest.Take;
					} while (downloadResult != null && !downloadResult.IsLastResult 
                    && downloadResult.Users != null && downloadResult.Users.Count == downloadRequest.Take);
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and rethrown, so callers never receive a partial list.
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, $"CloudUsersSynchronizationService.Download({mandatorId}, ...) failed", ex);
				throw;
			}
			return result;
		}

        public bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds)
        {
			// Null or empty input returns false without opening a client.
			if (downloadedIds != null && downloadedIds.Any())
			{
				using (ServiceClient<IMakerConnectorUsersSynchronizationService> client = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorUsersSynchronizationService>())
				{
					int total = downloadedIds.Count;
					int updated = 0;
					foreach (List<SynchronizationConfirmationDTO> partitionedChunk in downloadedIds.Partition(500))
					{
						DownloadConfirmationDTO download = new DownloadConfirmationDTO(ObjectType.User)
						{
							ModifiedSinceUtc = start,
							ModifiedUntilUtc = end,
							MandatorId = mandatorId,
							ObjectType = ObjectType.User,
							Confirmations = new List<SynchronizationConfirmationDTO>(partitionedChunk)
						};
						// The counter is raised before each chunk is sent; for example, 1,200 ids
						// show 500, 1,000 and 1,200 of 1,200.
						updated += partitionedChunk.Count;
						if (taskInfo != null)
						{
							taskInfo.InfoText = string.Format(TextCodes.ConfirmingNovaUsers, updated, total);
						}

						// Wait blocks on each chunk, so chunks are confirmed one after another,
						// and a failure stops the remaining ones.
						client.Methods.ConfirmDownload(download).Wait();
					}
				}

				return true;
			}

			return false;
        }

        public List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, List<UserDTO> users)
        {
		    List<SynchronizationConfirmationDTO> result = new List<SynchronizationConfirmationDTO>();

		    // Null or empty input returns an empty list without contacting the service.
		    if (users != null && users.Any())
		    {
			    using (ServiceClient<IMakerConnectorUsersSynchronizationService> client = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorUsersSynchronizationService>())
			    {
				    int total = users.Count;
				    int uploaded = 0;
				    foreach (List<UserDTO> partitionedChunk in users.Partition(500))
				    {
					    uploaded += partitionedChunk.Count;
					    if (taskInfo != null)
					    {
						    taskInfo.InfoText = string.Format(TextCodes.UploadingNovaUsers, uploaded, total);
					    }

					    UploadUsersRequestDTO uploadUsersRequestDto = new UploadUsersRequestDTO(mandatorId)
					    {
						    Users = new List<UserDTO>(partitionedChunk)
					    };

					    UploadConfirmationDTO resultForChunk = client.Methods.Upload(uploadUsersRequestDto)
						    .Result;

					    // Chunks that return no confirmations add nothing, so the result can be
					    // shorter than the input.
					    if (resultForChunk != null && resultForChunk.Confirmations != null &&
					        resultForChunk.Confirmations.Any())
					    {
						    result.AddRange(resultForChunk.Confirmations);
					    }
				    }
			    }
		    }

		    return result;
	    }
		#endregion
	}
}
