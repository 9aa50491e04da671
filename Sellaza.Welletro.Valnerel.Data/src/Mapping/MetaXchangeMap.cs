/*
 * Maps MetaXchange to Valnerel_MetaXchange with server-typed timestamps and a required one-to-one
 * link to a batch.
 */
using System.Data.Entity.ModelConfiguration;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Valnerel.Data.Entities;

namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class MetaXchangeMap : EntityTypeConfiguration<MetaXchange> {
        public MetaXchangeMap() {
            // Inherited properties become columns of Valnerel_MetaXchange.
            Map(m => { 
                m.ToTable("Valnerel_MetaXchange");
                m.MapInheritedProperties();
                });
			this.HasKey(e => e.Id);
			this.Property(e => e.CreatedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
			this.Property(e => e.ModifiedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
            // As in the CommProcess map, there is no Map call, so the MetaXchange Id is itself the
            // foreign key shared with its batch, and the batch side is optional.
            this.HasRequired(e => e.Batch)
                .WithOptional()
                .WillCascadeOnDelete(false);
        }
    }
}
