/*
 * Carries two lookup lists, financial institutions and account arrangements; each setter stores a
 * new list and raises a property-changed notification only when the value differs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Data Contract for EDocumentLookupDataDTO 
    /// </summary>
    [DataContract]
    public class EDocumentLookupDataDTO : DataContractBase
    {
        /// <summary>
        /// The financial institution list
        /// </summary>
        private List<FinancialInstitutionDTO> financialInstitutionList;

        /// <summary>
        /// The account arrangement list
        /// </summary>
        private List<AccountArrangementDTO> accountArrangementList;

        /// <summary>
        /// Gets or sets the financial institution's list
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<FinancialInstitutionDTO> FinancialInstitutionList
        {
            // The field has no initializer, so this returns null until a list is assigned.
            get => financialInstitutionList;
            set
            {
                // The comparison is by reference, so assigning the same list instance again raises
                // no notification, and adding or removing items never reaches this setter.
                if (financialInstitutionList != value)
                {
                    financialInstitutionList = value;

                    NotifyPropertyChanged("FinancialInstitutionList");
                }
            }
        }

        /// <summary>
        /// Like the list above, this member may be absent when read and then stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<AccountArrangementDTO> AccountArrangementList
        {
            get => accountArrangementList;
            set
            {
                if (accountArrangementList != value)
                {
                    accountArrangementList = value;

                    // Listeners receive this literal string, so renaming the property needs the
                    // string renamed too.
                    NotifyPropertyChanged("AccountArrangementList");
                }
            }
        }
    }
}
