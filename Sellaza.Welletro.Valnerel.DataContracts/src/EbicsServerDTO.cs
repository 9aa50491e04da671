/*
 * Describes one server by a Guid key, a HostId and a URL, as a data contract whose setters raise a
 * property change notification only when the stored value changes. Clone and CopyTo produce an
 * independent copy, and Accept routes the object to a visitor typed for EbicsServerDTO or throws.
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
    public class EbicsServerDTO : DataContractBase
    {
        private Guid id;
        private string hostId;
        private string url;

        [DataMember(IsRequired = true)]
        public Guid Id
        {
            get { return id ; }
            set
            {
                // Guid != compares the full 128-bit values, so assigning an equal Guid built
                // elsewhere raises no notification.
                if (id != value) {
                    id = value ;
                    this.NotifyPropertyChanged("Id") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string HostId
        {
            get { return hostId ; }
            set
            {
                if (hostId != value) {
                    hostId = value ;
                    this.NotifyPropertyChanged("HostId") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string Url
        {
            get { return url ; }
            set
            {
                if (url != value) {
                    url = value ;
                    this.NotifyPropertyChanged("Url") ;
                }
            }
        }

        public virtual EbicsServerDTO Clone()
        {
            EbicsServerDTO tgt = new EbicsServerDTO() ;
            this.CopyTo(tgt) ;
            return tgt ;
        }

        /// <summary>
        /// These three assignments make a complete copy. A Guid is a value and strings cannot be
        /// changed in place, so later changes to either object do not reach the other.
        /// </summary>
        public void CopyTo(EbicsServerDTO tgt)
        {
            tgt.Id = this.Id ;
            tgt.HostId = this.HostId ;
            tgt.Url = this.Url ;
        }

        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            // The as cast yields null rather than throwing when the visitor lacks the interface,
            // which sends control to the exception branch below.
            IValnerelDataContractVisitor<EbicsServerDTO> thisVisitor = visitor as IValnerelDataContractVisitor<EbicsServerDTO> ;

            if (thisVisitor != null) {
                thisVisitor.Visit(this);
            }
            else {
                throw new Exception(
                    string.Format("The visitor does not have the correct type. Found[{0}], " +
                        "Expected{1}]", visitor.GetType().Name,
                        typeof(IValnerelDataContractVisitor<EbicsServerDTO>).Name)) ;
            }
        }
    }

}
