/*
 * Holds one partner record as a data contract: a Guid key, an Iid, a Bic, a name and a postal
 * address. Each setter stores the value and raises a property change notification only when the
 * value differs. For strings that means different text, because C# string != compares contents.
 * Clone creates an empty instance and fills it through CopyTo. Accept passes the object to a
 * visitor only if that visitor implements the Valnerel visitor interface for this type, and throws
 * otherwise.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.DataContracts;

#endregion

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class EbicsPartnerDTO : DataContractBase
    {
        private Guid id;
        private string iid;
        private string bic;
        private string name;
        private string address1;
        private string address2;
        private string zip;
        private string city;

        /// <summary>
        /// IsRequired = true makes DataContractSerializer fail with a SerializationException when
        /// this member is missing from the incoming data.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id
        {
            get { return id ; }
            set
            {
                if (!id.Equals(value)) {
                    id = value ;
                    this.NotifyPropertyChanged("Id") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string Iid
        {
            get { return iid ; }
            set
            {
                if (iid != value) {
                    iid = value ;
                    this.NotifyPropertyChanged("Iid") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string Bic
        {
            get { return bic ; }
            set
            {
                if (bic != value) {
                    bic = value ;
                    this.NotifyPropertyChanged("Bic") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string Name
        {
            get { return name ; }
            set
            {
                if (name != value) {
                    name = value ;
                    this.NotifyPropertyChanged("Name") ;
                }
            }
        }

        /// <summary>
        /// Address1 and Address2 are the only members here that are optional on read; if either is
        /// absent it remains null.
        /// </summary>
        [DataMember]
        public string Address1
        {
            get { return address1 ; }
            set
            {
                if (address1 != value) {
                    address1 = value ;
                    this.NotifyPropertyChanged("Address1") ;
                }
            }
        }

        [DataMember]
        public string Address2
        {
            get { return address2 ; }
            set
            {
                if (address2 != value) {
                    address2 = value ;
                    this.NotifyPropertyChanged("Address2") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string Zip
        {
            get { return zip ; }
            set
            {
                if (zip != value) {
                    zip = value ;
                    this.NotifyPropertyChanged("Zip") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string City
        {
            get { return city ; }
            set
            {
                if (city != value) {
                    city = value ;
                    this.NotifyPropertyChanged("City") ;
                }
            }
        }

        public virtual EbicsPartnerDTO Clone()
        {
            EbicsPartnerDTO tgt = new EbicsPartnerDTO() ;
            this.CopyTo(tgt) ;
            return tgt ;
        }

        /// <summary>
        /// All eight values go through the target's setters, so the target raises a notification
        /// for each one that differs from what it held. Strings are shared by reference, which
        /// leaves both objects independent because a string cannot be changed in place.
        /// </summary>
        public void CopyTo(EbicsPartnerDTO tgt)
        {
            tgt.Id = this.Id ;
            tgt.Iid = this.Iid ;
            tgt.Bic = this.Bic ;
            tgt.Name = this.Name ;
            tgt.Address1 = this.Address1 ;
            tgt.Address2 = this.Address2 ;
            tgt.Zip = this.Zip ;
            tgt.City = this.City ;
        }

        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            IValnerelDataContractVisitor<EbicsPartnerDTO> thisVisitor =
                visitor as IValnerelDataContractVisitor<EbicsPartnerDTO> ;

            if (thisVisitor != null) {
                thisVisitor.Visit(this);
            }
            else {
                // A visitor of any other type reaches this branch, and the message names the
                // visitor's class and the expected interface. The args parameter is not used.
                throw new Exception(
                    string.Format("The visitor does not have the correct type. Found[{0}], " +
                        "Expected{1}]", visitor.GetType().Name,
                        typeof(IValnerelDataContractVisitor<EbicsPartnerDTO>).Name)) ;
            }
        }
    }

}
