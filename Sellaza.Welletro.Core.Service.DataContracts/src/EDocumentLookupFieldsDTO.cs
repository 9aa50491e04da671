using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Statements

    #endregion Using Statements

    /// <summary>
    ///   EDocumentLookupFieldsDTO
    /// </summary>
    [DataContract]
    public class EDocumentLookupFieldsDTO : FilterBaseDTO
    {
        /// <summary>
        /// The is assigned flag
        /// </summary>
        private bool isAssigned;

        /// <summary>
        /// The financial institution identifier
        /// </summary>
        private Guid? financialInstitutionId;

        /// <summary>
        /// The account arrangement identifier
        /// </summary>
        private Guid? accountArrangementId;

        /// <summary>
        /// The imported at from
        /// </summary>
        private DateTime? importedAtFrom;

        /// <summary>
        /// The imported at to
        /// </summary>
        private DateTime? importedAtTo;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is assigned.
        /// </summary>
        /// <value>
        ///   <c>true</c>if this instance is assigned; otherwise, <c>false</c>.
        /// </value>
        [DataMember(IsRequired = false)]
        public bool IsAssigned
        {
            get => isAssigned;
            set
            {
                // The flag defaults to false, which cannot be told apart from explicitly asking
                // for unassigned documents.
                if (isAssigned != value)
                {
                    isAssigned = value;

                    this.NotifyPropertyChanged(nameof(IsAssigned));
                }
            }
        }

        /// <summary>
        /// Gets or sets the financial institution identifier.
        /// </summary>
        /// <value>The financial institution identifier.</value>
        [DataMember(IsRequired = false)]
        public Guid? FinancialInstitutionId
        {
            get => financialInstitutionId;
            set
            {
                // Nullable comparison treats null and a value as different. Clearing the filter to
                // null therefore notifies.
                if (financialInstitutionId != value)
                {
                    financialInstitutionId = value;

                    this.NotifyPropertyChanged("FinancialInstitutionId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the account arrangement identifier.
        /// </summary>
        /// <value>The account arrangement identifier.</value>
        [DataMember(IsRequired = false)]
        public Guid? AccountArrangementId
        {
            get => accountArrangementId;
            set
            {
                // Notification fires only on a real change, including changes between null and a
                // value.
                if (accountArrangementId != value)
                {
                    accountArrangementId = value;

                    this.NotifyPropertyChanged(nameof(AccountArrangementId));
                }
            }
        }

        /// <summary>
        /// Gets or sets the imported at from.
        /// </summary>
        /// <value>The imported at from.</value>
        [DataMember(IsRequired = false)]
        public DateTime? ImportedAtFrom
        {
            get => importedAtFrom;
            set
            {
                // No ordering between the From and To bounds is enforced. From may be set later
                // than To.
                if (importedAtFrom != value)
                {
                    importedAtFrom = value;

                    this.NotifyPropertyChanged(nameof(ImportedAtFrom));
                }
            }
        }

        /// <summary>
        /// Gets or sets the imported at to.
        /// </summary>
        /// <value>The imported at to.</value>
        [DataMember(IsRequired = false)]
        public DateTime? ImportedAtTo
        {
            get => importedAtTo;
            set
            {
                // Null means no upper bound is set. The value keeps whatever DateTimeKind the
                // caller supplied.
                if (importedAtTo != value)
                {
                    importedAtTo = value;

                    this.NotifyPropertyChanged(nameof(ImportedAtTo));
                }
            }
        }
    }
}
