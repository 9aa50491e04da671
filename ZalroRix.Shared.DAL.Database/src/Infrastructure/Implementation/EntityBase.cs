/*
 * Gives each entity a Guid primary key, marked [Key], which the constructor fills with a new
 * value. An entity therefore already has an Id before it is added.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class EntityBase<T> : DatabaseObjectBase<T>, IEntity
    {
        #region Constructors

        protected EntityBase()
        {
            Id = Guid.NewGuid();
        }

        #endregion

        #region Properties

        [Key]
        public Guid Id { get; set; }

        #endregion
    }
}
