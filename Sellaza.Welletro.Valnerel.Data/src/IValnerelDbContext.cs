/*
 * Declares one Entity Framework DbSet per Valnerel entity type on top of the common context.
 * Entity helpers such as Get, Query, Create and Delete reach their tables only through these sets,
 * so a context implementation must supply every set listed.
 */
using Sellaza.Welletro.Common.Database.Interfaces;
using System.Data.Entity.Infrastructure;
using System.Data.Entity;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Common.Database;

namespace Sellaza.Welletro.Valnerel.Data
{
	public interface IValnerelDbContext : ICommonDbContext
	{
		DbSet<AttachedFile> AttachedFileSet { get; set; }
		DbSet<BatchLog> BatchLogSet { get; set; }
		DbSet<BatchLogItem> BatchLogItemSet { get; set; }
		DbSet<CommProcess> CommProcessSet { get; set; }
		DbSet<Contract> ContractSet { get; set; }
		DbSet<FileReference> FileReferenceSet { get; set; }
		DbSet<MetaData> MetaDataSet { get; set; }
		DbSet<MetaXchange> MetaXchangeSet { get; set; }
		DbSet<Entities.Proxy> ProxySet { get; set; }
		DbSet<SecuredFile> SecuredFileSet { get; set; }
		DbSet<Session> SessionSet { get; set; }
	}
}
