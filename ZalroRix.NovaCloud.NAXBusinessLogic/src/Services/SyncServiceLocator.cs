/*
 * Creates synchronization services keyed by the interface type asked for. The constructor fills a
 * dictionary that maps each supported upload or download interface to a factory delegate. The
 * timestamp-based Resolve looks the type up there and calls the factory with this locator's own
 * service locator. The wizard-based Resolve instead builds one of two wizard managers by comparing
 * types directly. Both first pass T through GetType, which rejects non-interface types, and both
 * throw InvalidOperationException for an interface they do not know.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
	using System;
	using System.Collections.Generic;

	using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
	using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
	using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
	using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
	using ZalroRix.NovaCloud.NAXBusinessLogic.Services.DownloadService;
	using ZalroRix.NovaCloud.NAXBusinessLogic.Services.UploadService;
	using ZalroRix.Shared.Core;

	using Sellaza.Welletro.MakerConnector.Service.DataContracts;

	internal class SyncServiceLocator : ServiceBase, ISyncServiceLocator
	{
		/// <summary>
		/// Key is the service interface type. The value takes service locator, timestamp, force-all
		/// flag, history service and service type, and returns an untyped object that Resolve casts
		/// to T.
		/// </summary>
		private Dictionary<Type, Func<IServiceLocator, DateTime, bool, INovaCloudSyncHistoryService, ServiceType, object>> LookupTable
		{
			get;
			set;
		}

		public SyncServiceLocator(IServiceLocator serviceLocator)
			: base(serviceLocator)
		{
			// The dictionary must exist before Initialize runs, because Initialize only assigns
			// into it. Since Initialize is virtual, an override in a derived class runs here,
			// before that class's own constructor body.
			this.LookupTable = new Dictionary<Type,Func<IServiceLocator, DateTime, bool, INovaCloudSyncHistoryService, ServiceType, object>>();
			this.Initialize();
		}

		/// <summary>
		/// Registers 16 interfaces as upload and download pairs for users, user permissions,
		/// payment-service and address-service modified objects, accounts, account transactions,
		/// payments and customers. Indexer assignment replaces an existing key instead of throwing,
		/// so an override may re-register an interface.
		/// </summary>
		protected virtual void Initialize()
		{
			this.LookupTable[typeof(INovaUserUploadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new NovaUserUploadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(INovaUserPermissionUploadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new NovaUserPermissionUploadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(INovaUserDownloadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new NovaUserDownloadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(INovaUserPermissionDownloadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new NovaUserPermissionDownloadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IPaymentServiceModifiedObjectsUploadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new PaymentServiceModifiedObjectsUploadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IPaymentServiceModifiedObjectsDownloadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new PaymentServiceModifiedObjectsDownloadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IAddressServiceModifiedObjectsUploadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new AddressServiceModifiedObjectsUploadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IAddressServiceModifiedObjectsDownloadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new AddressServiceModifiedObjectsDownloadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IAccountUploadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new AccountUploadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IAccountDownloadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new AccountDownloadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IAccountTransactionUploadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new AccountTransactionUploadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IAccountTransactionDownloadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new AccountTransactionDownloadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IPaymentUploadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new PaymentUploadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(IPaymentDownloadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new PaymentDownloadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(ICustomerUploadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) 
					=> new CustomerUploadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);

			this.LookupTable[typeof(ICustomerDownloadService)] =
					(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType)
					=> new CustomerDownloadService(serviceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType);
		}

		/// <summary>
		/// Does not consult LookupTable. The managers receive the serviceLocator argument, not
		/// this.ServiceLocator, and only these two interfaces are accepted.
		/// </summary>
		public T Resolve<T>(IPaymentServiceSyncWizard wizard, IServiceLocator serviceLocator, DateTime timeStamp,
			SynchronizationOptions synchronizationOption) where T : class
		{
			var type = this.GetType<T>();

			if (type == typeof(IPaymentServiceSyncWizardManager))
			{
				return new PaymentServiceSyncWizardManager(wizard, serviceLocator, timeStamp, synchronizationOption) as T;
			}
			else if (type == typeof(IAddressServiceSyncWizardManager))
			{
				return new AddressServiceSyncWizardManager(wizard, serviceLocator, timeStamp, synchronizationOption) as T;
			}
			else
			{
				// Any other interface, including the ones registered in LookupTable, ends here.
				throw new InvalidOperationException(string.Format("SyncServiceLocator.Resolve() Error: {0} is not supported!", type.Name));
			}
		}

		/// <summary>
		/// Each call runs the factory again, so every Resolve returns a new instance; nothing is
		/// cached.
		/// </summary>
		public virtual T Resolve<T>(DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType) where T : class
		{
			var type = this.GetType<T>();
			Func<IServiceLocator, DateTime, bool, INovaCloudSyncHistoryService, ServiceType, object> getInstanceDelegate;
			if (this.LookupTable.TryGetValue(type, out getInstanceDelegate))
			{
				// `as T` gives null, not an exception, if the created object is not a T.
				return getInstanceDelegate(this.ServiceLocator, timeStamp, forceSyncAllObjects, historyService, serviceType) as T;
			}
			else
			{
				// E.g. Resolve<IProductInfoService>(...) throws here, with IProductInfoService
				// named in the message.
				throw new InvalidOperationException(string.Format("SyncServiceLocator.Resolve() Error: {0} is not supported!", type.Name));
			}
		}

		/// <summary>
		/// Passing a class as T, e.g. Resolve&lt;CustomerUploadService&gt;, fails here with
		/// ArgumentException before any lookup, so callers must always ask by interface.
		/// </summary>
		private Type GetType<T>() where T : class
		{
			var type = typeof(T);

			if (!type.IsInterface)
			{
				throw new ArgumentException(string.Format("{0} is not an interface", type.Name));
			}

			return type;
		}
	}
}
