using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core.Log;

using System;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    /// <summary>
    /// Every add and update path first assigns a MEM when the customer has none or a negative one.
    /// </summary>
    class CustomerRepository : AccessDatabaseRepository<Customer>, ICustomerRepository
    {
        #region Constructor
        internal CustomerRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal CustomerRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }
        #endregion

        #region Protected/Private methods
        /// <summary>
        /// Overrides the add function.
        /// </summary>
        /// <param name="entity"></param>
        public override void Add(Customer entity)
        {
            // GAS note Starts.  The following code segment is appended to avoid subsequent add failiur in MEM assignment exercise in Update method.
            InsureValidMem(entity);
            // GAS note End.

            base.Add(entity);
        }

        /// <summary>
        /// Overrides the update function
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public override Customer Update(Customer entity)
        {
            // GAS note Starts.  The following code segment is appended to avoid MEM database value becomes null after running due to MEM is not assigned yet.
            InsureValidMem(entity);
            // GAS note End.

            return base.Update(entity);
        }

        public override Customer AddOrUpdate(Customer entity)
        {
            // GAS note Starts.
            InsureValidMem(entity);
            // GAS note End.

            return base.AddOrUpdate(entity);
        }

        /// <summary>
        /// A null entity is left for the base method to handle. A MEM of zero or more is kept as
        /// given.
        /// </summary>
        private void InsureValidMem(Customer entity)
        {
            // GAS note Starts.
            if (entity != null)
            {
                if (!entity.MEM.HasValue
                    || entity.MEM.Value < 0)
                {
                    entity.MEM = GetNextMem();
                }
            }
            // GAS note End.
        }

        /// <summary>
        /// Holds the next available MEM for a new entry.
        /// </summary>
        private int? NextMEM { get; set; }

        /// <summary>
        /// The first call reads the largest MEM, for example 41, and returns 42. Later calls return
        /// 43, 44 and so on from the cached counter. MEM values written elsewhere after that are
        /// not seen.
        /// </summary>
        private int GetNextMem()
        {
            try
            {
                int maxMem = 1;

                if (!NextMEM.HasValue)
                {
                    // Gives null when the table is empty or every MEM is null, which leaves maxMem
                    // at 1.
                    int? max = GetQueryable().Max(r => r.MEM);
                    if (max != null)
                    {
                        maxMem = max.Value + 1;
                    }
                }

                NextMEM = (NextMEM == null) ? maxMem : NextMEM + 1;

                // After the first call maxMem stays 1, so this only lifts the counter to 1 when
                // the stored maximum was below zero.
                if (NextMEM < maxMem)
                {
                    NextMEM = maxMem;
                }
                return NextMEM.Value;
            }
            catch (Exception err)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, "Failed to call CustomerRepository.GetNextMem()", err);
                }
                catch
                {
                    // Log error only
                }
                throw;
            }
        }
        #endregion
    }
}
