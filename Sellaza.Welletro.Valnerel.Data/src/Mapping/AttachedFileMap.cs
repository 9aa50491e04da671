/*
 * Maps AttachedFile to its own table for Entity Framework and ties each row to a required file
 * reference.
 */
using System.Data.Entity.ModelConfiguration;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Valnerel.Data.Entities;

namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class AttachedFileMap : EntityTypeConfiguration<AttachedFile> {
        public AttachedFileMap() {
            Map(m => { 
                m.ToTable(AttachedFile.TableName);
                m.MapInheritedProperties();
            });
            this.HasKey(e => e.Id);
            // Many attached files may share one reference, with no collection on the other side,
            // and the key column is named by AttachedFile.FkFileRef; with cascade off, deleting a
            // referenced row fails while attached files still point at it.
            this.HasRequired(m => m.FileRef)
                .WithMany()
                .Map(u => u.MapKey(AttachedFile.FkFileRef))
                .WillCascadeOnDelete(false);
        }
    }
}
