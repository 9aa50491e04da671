using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Interfaces;

namespace Sellaza.Welletro.Common.Database
{
    /// <summary>
    /// Base of the Welletro contexts: tells the entities when they were loaded and are about to be saved,
    /// gives new entities a key and stamps editable ones with time and user. Every tracked entity is told
    /// before the changes are looked for, so a value it keeps in an unmapped property (an enum written to
    /// its string column in Saving) is saved even where no mapped property changed.
    /// </summary>
    public abstract class CommonDbContextBase : DbContext, ICommonDbContext
    {
        /// <summary>
        /// Column type of every date-time column on the server.
        /// </summary>
        public const string DateTimeDataTypeOnServer = "datetime2";

        protected CommonDbContextBase(string nameOrConnectionString, UserInfoContent userInfo, ILogger logger)
            : base(nameOrConnectionString)
        {
            UserInfo = userInfo;
            Logger = logger;
            ((IObjectContextAdapter)this).ObjectContext.ObjectMaterialized += OnObjectMaterialized;
        }

        public UserInfoContent UserInfo { get; }

        public ILogger Logger { get; }

        public override int SaveChanges()
        {
            var now = DateTime.Now;
            var userId = UserInfo?.UserId ?? Guid.Empty;
            foreach (var entry in ChangeTracker.Entries<Entity>().Where(e => e.State != EntityState.Deleted).ToList())
            {
                entry.Entity.Saving();
            }
            foreach (var entry in ChangeTracker.Entries<Entity>().Where(e => e.State == EntityState.Added || e.State == EntityState.Modified).ToList())
            {
                var entity = entry.Entity;
                if (entry.State == EntityState.Added && entity.Id == Guid.Empty)
                {
                    entity.Id = Guid.NewGuid();
                }
                var editable = entity as EditableEntity;
                if (editable != null)
                {
                    if (entry.State == EntityState.Added)
                    {
                        editable.CreatedAt = now;
                        editable.CreatedByUserId = userId;
                    }
                    editable.ModifiedAt = now;
                    editable.ModifiedByUserId = userId;
                }
            }
            try
            {
                return base.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger?.Error("SaveChanges failed", ex, GetType());
                throw;
            }
        }

        public int ExecuteSqlCommand(string sql, params object[] parameters)
        {
            return Database.ExecuteSqlCommand(sql, parameters);
        }

        private static void OnObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            (e.Entity as Entity)?.Materialized();
        }
    }

    /// <summary>
    /// The base for a concrete context T.
    /// </summary>
    public abstract class CommonDbContext<T> : CommonDbContextBase where T : DbContext
    {
        protected CommonDbContext(string nameOrConnectionString, UserInfoContent userInfo, ILogger logger)
            : base(nameOrConnectionString, userInfo, logger)
        {
        }
    }
}
