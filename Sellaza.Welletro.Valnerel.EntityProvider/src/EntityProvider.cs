/*
 * Acts as the single entry point to the data layer. The constructor builds one ValnerelDbContext
 * from a connection string, user info and logger. Each provider property hands out a fresh
 * provider object wrapped around that same context, so work done through any of them shares one
 * context. SaveChanges is the only method here that calls the context directly; it forwards to the
 * context's SaveChanges, so callers create or change entities through the providers and then call
 * it on this object.
 */
using System;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;
using Sellaza.Welletro.DotNetExtensions.Interfaces;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class EntityProvider : IEntityProvider, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Shared by every provider returned from the properties below. It is assigned only in the
        /// constructor.
        /// </summary>
        private IValnerelDbContext _valnerelDbContext;

        #endregion


        #region Constructors and Destructors

        /// <summary>
        /// The three arguments go straight into the ValnerelDbContext constructor. This class keeps
        /// no copy of them.
        /// </summary>
        public EntityProvider(string connectionString, UserInfoContent ui, ILogger logger)
        {
            _valnerelDbContext = new ValnerelDbContext(connectionString, ui, logger);
        }


        #endregion


        #region Properties

        /// <summary>
        /// Every read of this property, like each one below, creates a new provider. Caching the
        /// result is optional, since all instances wrap the same context.
        /// </summary>
        public IAttachedFileProvider AttachedFileProvider
        {
            get
            {
                return new AttachedFileProvider(_valnerelDbContext);
            }
        }


        public IBatchLogItemProvider BatchLogItemProvider
        {
            get
            {
                return new BatchLogItemProvider(_valnerelDbContext);
            }
        }


        public IBatchLogProvider BatchLogProvider
        {
            get
            {
                return new BatchLogProvider(_valnerelDbContext);
            }
        }


        public ICommProcessProvider CommProcessProvider
        {
            get
            {
                return new CommProcessProvider(_valnerelDbContext);
            }
        }


        public IContractProvider ContractProvider
        {
            get
            {
                return new ContractProvider(_valnerelDbContext);
            }
        }


        public IFileReferenceProvider FileReferenceProvider
        {
            get
            {
                return new FileReferenceProvider(_valnerelDbContext);
            }
        }


        public IMetaDataProvider MetaDataProvider
        {
            get
            {
                return new MetaDataProvider(_valnerelDbContext);
            }
        }


        public IMetaXchangeProvider MetaXchangeProvider
        {
            get
            {
                return new MetaXchangeProvider(_valnerelDbContext);
            }
        }


        public IProxyProvider ProxyProvider
        {
            get
            {
                return new ProxyProvider(_valnerelDbContext);
            }
        }


        public ISecuredFileProvider SecuredFileProvider
        {
            get
            {
                return new SecuredFileProvider(_valnerelDbContext);
            }
        }


        /// <summary>
        /// Same pattern as the other properties: a new SessionProvider around the shared context on
        /// each get.
        /// </summary>
        public ISessionProvider SessionProvider
        {
            get
            {
                return new SessionProvider(_valnerelDbContext);
            }
        }


        #endregion


        #region Methods

        /// <summary>
        /// A single SaveChanges call on the shared context, which is the same instance used by
        /// every provider obtained from this object.
        /// </summary>
        public void SaveChanges()
        {
            _valnerelDbContext.SaveChanges();
        }


        #endregion


        public void Dispose()
        {
        }
    }
}
