using System;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityContracts
{
    /// <summary>
    /// One unit of work over the VALNEREL tables: every provider works on the same context, and
    /// nothing is written before SaveChanges.
    /// </summary>
    public interface IEntityProvider : IDisposable
    {
        IAttachedFileProvider AttachedFileProvider { get; }
        IBatchLogItemProvider BatchLogItemProvider { get; }
        IBatchLogProvider BatchLogProvider { get; }
        ICommProcessProvider CommProcessProvider { get; }
        IContractProvider ContractProvider { get; }
        IFileReferenceProvider FileReferenceProvider { get; }
        IMetaDataProvider MetaDataProvider { get; }
        IMetaXchangeProvider MetaXchangeProvider { get; }
        IProxyProvider ProxyProvider { get; }
        ISecuredFileProvider SecuredFileProvider { get; }
        ISessionProvider SessionProvider { get; }

        void SaveChanges();
    }
}
