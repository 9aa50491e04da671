/*
 * Maps CommProcess to Valnerel_CommProcess with server-typed timestamps and a required one-to-one
 * link to a batch.
 */
using System.Data.Entity.ModelConfiguration;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Valnerel.Data.Entities;

namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class CommProcessMap : EntityTypeConfiguration<CommProcess> {
        public CommProcessMap() {
            // Inherited properties become columns of Valnerel_CommProcess.
            Map(m => { 
                    m.ToTable("Valnerel_CommProcess");
                    m.MapInheritedProperties();
                    });
			this.HasKey(e => e.Id);
			this.Property(e => e.CreatedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
			this.Property(e => e.ModifiedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
            // With no Map call, the Id of each CommProcess doubles as the foreign key, so a
            // process can only be saved with the Id of an existing batch row, while that row may
            // have no process.
            this.HasRequired(m => m.Batch)
                .WithOptional()
                .WillCascadeOnDelete(false);
        }
    }
}
