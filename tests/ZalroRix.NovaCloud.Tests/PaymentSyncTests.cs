using System;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Xunit;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Services;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.NovaCloud.Tests
{
    public class PaymentSyncTests : IDisposable
    {
        private readonly CloudEnvironment environment = new CloudEnvironment();

        public void Dispose() => environment.Dispose();

        /// <summary>
        /// The payment synchronisation wizard's steps: the payment the user entered is recorded for the cloud,
        /// uploaded, and when it is changed locally afterwards a download of all cloud data shows it as a conflict.
        /// </summary>
        [Fact]
        public async Task A_recorded_payment_is_uploaded_and_a_later_local_change_comes_back_as_conflict()
        {
            var locator = new NovaServiceLocator("tests");
            await CloudEnvironment.RegisterInstallation(locator.Resolve<ICloudRegistration>(), "test licence " + Guid.NewGuid().ToString("N").Substring(0, 8));
            environment.RegisterPaymentService(locator);
            Guid paymentId = environment.AddPayment().PaymentId.Value;

            var sync = locator.Resolve<ISyncServiceLocator>();
            var history = locator.Resolve<INovaCloudSyncHistoryService>();
            var task = new TaskInfo();
            var upload = sync.Resolve<IPaymentServiceModifiedObjectsUploadService>(DateTime.Now, false, history, ServiceType.Payment);
            Assert.Equal(SynchronizationServiceErrorCodes.Ok, upload.LoadModifiedObjects(task));
            Assert.Contains(upload.MergeDtosByObjectType[ObjectType.Payment], m => m.Id == paymentId);
            Assert.Equal(SynchronizationServiceErrorCodes.Ok, upload.UploadModifiedObjects(task));

            var payments = new PaymentCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
            payments.LoadAll();
            payments.First().Amount = 99.95m;
            payments.Save();

            var download = sync.Resolve<IPaymentServiceModifiedObjectsDownloadService>(DateTime.Now, true, history, ServiceType.Payment);
            Assert.Equal(SynchronizationServiceErrorCodes.Ok, download.DownloadModifiedObjects(task));
            var merge = Assert.Single(download.MergeDtosByObjectType[ObjectType.Payment]);
            Assert.Equal(ChangeTypes.Conflict, merge.ChangeType);
        }

        /// <summary>
        /// Loading the payment service's changes drops the changes recorded since the run began, but only its own:
        /// one the address service recorded meanwhile stays for the address service's run.
        /// </summary>
        [Fact]
        public void Loading_the_payment_changes_keeps_what_the_address_service_recorded_meanwhile()
        {
            var locator = new NovaServiceLocator("tests");
            var addressChange = new NovaCloudChangeTracking
            {
                Id = Guid.NewGuid(), ObjectId = Guid.NewGuid(), MandatorId = environment.MandatorId, UserId = UserContext.Instance.UserId,
                TableName = SyncTableNames.NovaUser.ToString(), ServiceType = ServiceType.Address, DatabaseOperation = DatabaseOperations.Added
            };
            using (var unitOfWork = locator.Resolve<IPersistenceService>().Resolve<INaxUnitOfWork>())
            {
                unitOfWork.NovaCloudSynMetas.Add(addressChange);
                unitOfWork.Save();
            }

            var upload = locator.Resolve<ISyncServiceLocator>().Resolve<IPaymentServiceModifiedObjectsUploadService>(DateTime.Now.AddMinutes(-1), false,
                locator.Resolve<INovaCloudSyncHistoryService>(), ServiceType.Payment);
            upload.LoadModifiedObjects(new TaskInfo());

            using (var unitOfWork = locator.Resolve<IPersistenceService>().Resolve<INaxUnitOfWork>())
                Assert.Contains(unitOfWork.NovaCloudSynMetas.FindByTableName(SyncTableNames.NovaUser, ServiceType.Address), m => m.Id == addressChange.Id);
        }

        private sealed class TaskInfo : ITaskInfo
        {
            public int ProgressValue { get; set; }

            public string InfoText { get; set; }

            public bool IsCancelled => false;

            public void Cancel()
            {
            }
        }
    }
}
