/*
 * Stores a user by name with two Guid ids and a creation date. Validate adds one rule to the base
 * validation: the user name must match the email pattern. GetExcludedProperties adds CreationDate
 * to the set the base class excludes.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    public class NovaUser : EntityBase<NovaUser>
    {
        /// <summary>
        /// Both ids start as Guid.Empty, and CreationDate starts as the local time of construction.
        /// </summary>
        public NovaUser()
        {
            PayMakerUserId = Guid.Empty;
            NovaUserId = Guid.Empty;
            CreationDate = DateTime.Now;
        }

        public Guid PayMakerUserId { get; set; }

        public Guid NovaUserId { get; set; }

        [MaxLength(100)]
        [Required]
        public string NovaUserName { get; set; }

        [Required]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Runs the base validation first. It then collects any broken rule in a StringBuilder, and
        /// ThrowIfHasBrokenRules raises once for all collected rules.
        /// </summary>
        public override void Validate()
        {
            base.Validate();
            StringBuilder stringBuilder = new StringBuilder();
            // If NovaUserName is null when this line is reached, Regex.IsMatch throws
            // ArgumentNullException instead of adding a broken rule.
            if (!Regex.IsMatch(NovaUserName, NAXDatabaseConstants.EmailAddressReg))
            {
                string message = $"{NovaUserName} is not a valid Email, but NovaUserName must be an email.";
                DatabaseFieldViolationException.CreateBrokenRule(stringBuilder, message);
            }

            DatabaseFieldViolationException.ThrowIfHasBrokenRules(stringBuilder);
        }

        /// <summary>
        /// Adds CreationDate to the set from the base class, so the base class handling that uses
        /// this set leaves CreationDate out.
        /// </summary>
        protected override System.Collections.Generic.HashSet<string> GetExcludedProperties(bool excludeProperties)
        {
            System.Collections.Generic.HashSet<string> hashSet = base.GetExcludedProperties(excludeProperties);
            hashSet.Add("CreationDate");
            return hashSet;
        }
    }
}
