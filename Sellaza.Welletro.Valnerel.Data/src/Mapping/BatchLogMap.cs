/*
 * Maps BatchLog with server-typed timestamps and three links: a required contract, a required
 * one-to-one log and an optional one-to-one process.
 */
using System.Data.Entity.ModelConfiguration;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Valnerel.Data.Entities;

namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class BatchLogMap : EntityTypeConfiguration<BatchLog> {
        public BatchLogMap() {
            // Inherited properties become columns of Valnerel_BatchLog itself.
            Map(m => { 
                    m.ToTable("Valnerel_BatchLog");
                    m.MapInheritedProperties();
                    });
			this.HasKey(e => e.Id);
			this.Property(e => e.CreatedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
			this.Property(e => e.ModifiedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
			this.Property(e => e.StartedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
			this.Property(e => e.FinishedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
            // Many batches can share one contract, keyed by the ContractId column.
            this.HasRequired(m => m.Contract)
                .WithMany()
                .Map(u => u.MapKey("ContractId"))
                .WillCascadeOnDelete(false);
            // In this one-to-one link BatchLog is the dependent side, so Valnerel_BatchLog holds
            // the LogId foreign key, and a log need not have a batch.
            this.HasRequired(m => m.Log)
                .WithOptional()
                .Map(u => u.MapKey("LogId"))
                .WillCascadeOnDelete(false);
            // In this link BatchLog is the principal; with no Map call, Entity Framework uses the
            // process's primary key as its foreign key, so a process shares its batch's Id.
            this.HasOptional(m => m.Process)
                .WithRequired()
                .WillCascadeOnDelete(false);
        }
    }
}
