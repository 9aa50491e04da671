/*
 * Bundles a contract, its list of metadata pages and the page currently shown into one
 * serializable object. The serialization hooks forward to the same hooks on each non-null child,
 * so each child's own preparation runs whenever this wrapper is written or read. Clone copies the
 * whole graph deeply through CopyTo.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.DataContracts;

#endregion

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
	public class EditMetaDataPageDTO : DataContractBase
	{
		private ContractDetailDTO contract ;
		private List<MetaDataPageDTO> metaData ;
		private MetaDataPageDTO currentPage ;

		[DataMember(IsRequired = true)]
		public ContractDetailDTO Contract
		{
			get { return contract ; }
			set
			{
				if (contract != value) {
					contract = value ;
					this.NotifyPropertyChanged("Contract") ;
				}
			}
		}

		[DataMember(IsRequired = true)]
		public List<MetaDataPageDTO> MetaData
		{
			get { return metaData ; }
			set
			{
				if (metaData != value) {
					metaData = value ;
					this.NotifyPropertyChanged("MetaData") ;
				}
			}
		}

		[DataMember(IsRequired = true)]
		public MetaDataPageDTO CurrentPage
		{
			get { return currentPage ; }
			set
			{
				if (currentPage != value) {
					currentPage = value ;
					this.NotifyPropertyChanged("CurrentPage") ;
				}
			}
		}

        /// <summary>
        /// Runs before this object's members are written, giving the contract, the current page and
        /// every page in the list their OnSerializing call first.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            if (this.Contract != null) {
                this.Contract.OnSerializing(context) ;
            }

            if (this.CurrentPage != null) {
                this.CurrentPage.OnSerializing(context) ;
            }

            if (this.MetaData != null) {
                foreach (MetaDataPageDTO mdp in this.MetaData) {
                    mdp.OnSerializing(context) ;
                }
            }
        }

        /// <summary>
        /// Despite its name, the attribute makes this method run after all members have been read,
        /// so the properties it checks are already filled.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (this.Contract != null) {
                this.Contract.OnDeserializing(context) ;
            }

            if (this.CurrentPage != null) {
                this.CurrentPage.OnDeserializing(context) ;
            }

            if (this.MetaData != null) {
                foreach (MetaDataPageDTO mdp in this.MetaData) {
                    mdp.OnDeserializing(context) ;
                }
            }
        }

        public virtual EditMetaDataPageDTO Clone()
		{
			EditMetaDataPageDTO tgt = new EditMetaDataPageDTO() ;

			this.CopyTo(tgt) ;

			return tgt ;
		}

		/// <summary>
		/// Precondition: Contract, MetaData and CurrentPage must be non-null here, because each is
		/// dereferenced without a check.
		/// </summary>
		public void CopyTo(EditMetaDataPageDTO tgt)
		{
            tgt.Contract = new ContractDetailDTO() ;
			this.Contract.CopyTo(tgt.Contract) ;

            tgt.MetaData = new List<MetaDataPageDTO>() ;

            foreach(MetaDataPageDTO mdp in this.MetaData) {
                tgt.MetaData.Add(mdp.Clone()) ;
            }

            // CurrentPage is cloned on its own. In the copy it is a separate object even when the
            // source's current page is also an element of MetaData.
            tgt.CurrentPage = this.CurrentPage.Clone() ;
		}
	}
}
