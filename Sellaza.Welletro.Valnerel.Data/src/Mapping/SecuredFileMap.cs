/*
 * Maps SecuredFile to Valnerel_SecuredFile with its key and server-typed timestamps, calling
 * ToTable directly and configuring no relationships.
 */
using System.Data.Entity.ModelConfiguration;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Valnerel.Data.Entities;

namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class SecuredFileMap : EntityTypeConfiguration<SecuredFile> {
        public SecuredFileMap() {
            this.ToTable("Valnerel_SecuredFile");
			this.HasKey(e => e.Id);
			this.Property(e => e.CreatedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
			this.Property(e => e.ModifiedAt).HasColumnType(CommonDbContextBase.DateTimeDataTypeOnServer);
        }
    }
}
