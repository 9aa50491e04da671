/*
 * Carries one exchange of interactive metadata: an identifier, a contract identifier, a semaphore
 * string, an optional metadata page and an optional button set. Each setter stores the value and
 * raises a change notification only when the new value differs from the stored one. Clone and
 * CopyTo produce a copy whose page and buttons are new objects rather than the source's instances.
 * The serialization callbacks forward to the page, and Accept hands the object to a visitor typed
 * for MetaXchangeDTO.
 */
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    

    [DataContract]
    public class MetaXchangeDTO : DataContractBase
    {
        private Guid id;
        private Guid contractId;
        private string semaphore;
        private MetaDataPageDTO metaPage;
        private MetaDataButtonsDTO buttons;

        /// <summary>
        /// Id, ContractId and Semaphore are marked required, so the data contract serializer
        /// rejects input that lacks them. MetaPage and Buttons may be absent and then stay null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    this.NotifyPropertyChanged("Id");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public Guid ContractId
        {
            get { return this.contractId; }
            set
            {
                if (this.contractId != value)
                {
                    this.contractId = value;
                    this.NotifyPropertyChanged("ContractId");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public string Semaphore
        {
            get { return this.semaphore; }
            set
			{
				if (this.semaphore != value)
				{
					this.semaphore = value;
					this.NotifyPropertyChanged("Semaphore");
				}
			}
		}
        [DataMember(IsRequired = false)]
        public MetaDataPageDTO MetaPage
        {
            get { return this.metaPage; }
            set
            {
                // For the page and the buttons the inequality test compares references unless
                // those types define their own operator. Assigning the instance already held
                // therefore raises no notification.
                if (metaPage != value)
                {
                    this.metaPage = value;
                    this.NotifyPropertyChanged("MetaPage");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public MetaDataButtonsDTO Buttons
        {
            get { return this.buttons; }
            set
			{
				if (this.buttons != value)
				{
					this.buttons = value;
					this.NotifyPropertyChanged("Buttons");
				}
			}
		}

        /// <summary>
        /// The serializer calls this before writing the object. It lets the page run its own
        /// serializing step first, and does nothing when there is no page.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            if (MetaPage != null)
                MetaPage.OnSerializing(context);
        }

        /// <summary>
        /// The serializer calls this after reading the object, so the page sees its deserialized
        /// members and can finish its own restoring step.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (MetaPage != null)
                MetaPage.OnDeserializing(context);
        }

        #region IDataContractBase Members
        public virtual MetaXchangeDTO Clone()
        {
            MetaXchangeDTO tgt = new MetaXchangeDTO();
            this.CopyTo(tgt);
            return tgt;
        }
        public void CopyTo(MetaXchangeDTO tgt)
        {
            tgt.Id = this.Id;
            tgt.ContractId = this.ContractId;
            tgt.Semaphore = this.Semaphore;
            
            // The page is copied through MetaPage.Clone(), while the buttons are copied into a
            // freshly created MetaDataButtonsDTO through CopyTo. A null on the source side is
            // carried over as null.
            if (MetaPage == null)
                tgt.MetaPage = null;
            else
                tgt.MetaPage = this.MetaPage.Clone();
            
            if (Buttons == null)
                tgt.Buttons = null;
            else
            {
                tgt.Buttons = new MetaDataButtonsDTO();
                Buttons.CopyTo( tgt.Buttons );
            }
        }

        public override void Accept(IDataContractBaseVisitor visitor, Object[] args = null)
        {
            // Dispatch succeeds only for a visitor that implements
            // IValnerelDataContractVisitor<MetaXchangeDTO>. Any other visitor falls through to the
            // exception below.
            if (visitor is IValnerelDataContractVisitor<MetaXchangeDTO>)
            {
                ((IValnerelDataContractVisitor<MetaXchangeDTO>)visitor).Visit(this);
                return;
            }
            // The message names the visitor's runtime type and the expected interface type, which
            // helps find which visitor was passed by mistake.
            throw new Exception(String.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<MetaXchangeDTO>).Name));
        }
        #endregion
    }
}
