/*
 * Maps BatchLogItem to its own table, stores its four timestamps in the server date-time column
 * type, and links each item to one required BatchLog.
 */
using System.Data.Entity.ModelConfiguration;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Valnerel.Data.Entities;

namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class BatchLogItemMap : EntityTypeConfiguration<BatchLogItem> {
        public BatchLogItemMap() {
            Map(m => { 
                m.ToTable(BatchLogItem.TableName);
                m.MapInheritedProperties();
            });
            HasKey(e => e.Id);
            // All four date columns use CommonDbContextBase.DateTimeDataTypeOnServer, the same
            // column type the other maps give their timestamps.
            Property(e => e.CreatedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
            Property(e => e.ModifiedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
            Property(e => e.StartedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
            Property(e => e.FinishedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
            // Many items belong to one log, with no collection on the log side; the key column is
            // named by BatchLogItem.FkBatchLog, and deleting a log does not cascade to its items.
            HasRequired(t => t.BatchLog)
                .WithMany()
                .Map(u => u.MapKey(BatchLogItem.FkBatchLog))
                .WillCascadeOnDelete(false);
       }
    }
}
