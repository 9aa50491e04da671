/*
 * Maps Contract to Valnerel_Contract, storing its creation, modification and last-connection times
 * in the server date-time column type, and links an optional proxy.
 */
using System.Data.Entity.ModelConfiguration;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Valnerel.Data.Entities;

namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class ContractMap : EntityTypeConfiguration<Contract> {
        public ContractMap() {
            // Inherited properties become columns of Valnerel_Contract.
            Map(m => { 
                    m.ToTable("Valnerel_Contract");
                    m.MapInheritedProperties();
                    });
			this.HasKey(e => e.Id);
			this.Property(e => e.CreatedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
			this.Property(e => e.ModifiedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
			this.Property(p => p.LastConnection).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
            // Because the link is optional, ProxyId is a nullable column; many contracts can share
            // one proxy, and no cascade delete is set in either direction.
            this.HasOptional(o => o.Proxy)
                .WithMany()
                .Map(u => u.MapKey("ProxyId"))
                .WillCascadeOnDelete(false);
        }
    }
}
