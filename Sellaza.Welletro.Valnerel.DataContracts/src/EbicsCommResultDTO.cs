/*
 * Extends a communication result with EBICS order and subscriber fields plus an error code and
 * text. Each property stores into a field and notifies by name only when the value changes, and
 * length limits are declared with StringLength attributes. Clone overrides the base to create this
 * type. CopyTo runs the base copy before assigning the eight fields declared here, and it is
 * virtual so a subclass can chain onto it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    #region DataContracts

    [DataContract]
    public class EbicsCommResultDTO : CommResultDTO
    {
        #region Private Fields

        private string orderType;
        private string orderId;
        private string bic;
        private string hostId;
        private string partnerId;
        private string userId;
        private string errorCode;
        private string errorText;
        #endregion

        #region Public Properties

        /// <summary>
        /// StringLength is checked only by DataAnnotations validation. Neither the setter nor
        /// DataContractSerializer enforces it, so a longer value is stored and sent as is.
        /// </summary>
        [DataMember]
        [StringLength(3)]
        public string OrderType
        {
            get { return orderType; }
            set
            {
                // The comparison is written value-first but works as in the other DTOs: an equal
                // string causes no notification.
                if (value != orderType)
                {
                    orderType = value;
                    NotifyPropertyChanged("OrderType");
                }
            }
        }

        [DataMember]
        [StringLength(4)]
        public string OrderId
        {
            get { return orderId; }
            set
            {
                if (value != orderId)
                {
                    orderId = value;
                    NotifyPropertyChanged("OrderId");
                }
            }
        }

        [DataMember]
        [StringLength(16)]
        public string BIC
        {
            get { return bic; }
            set
            {
                if (value != bic)
                {
                    bic = value;
                    NotifyPropertyChanged("BIC");
                }
            }
        }

        [DataMember]
        [StringLength(35)]
        public string HostId
        {
            get { return hostId; }
            set
            {
                if (value != hostId)
                {
                    hostId = value;
                    NotifyPropertyChanged("HostId");
                }
            }
        }

        [DataMember]
        [StringLength(35)]
        public string PartnerId
        {
            get { return partnerId; }
            set
            {
                if (value != partnerId)
                {
                    partnerId = value;
                    NotifyPropertyChanged("PartnerId");
                }
            }
        }

        [DataMember]
        [StringLength(35)]
        public string UserId
        {
            get { return userId; }
            set
            {
                if (value != userId)
                {
                    userId = value;
                    NotifyPropertyChanged("UserId");
                }
            }
        }

        /// <summary>
        /// ErrorCode and ErrorText declare no length limit, unlike the identifiers above.
        /// </summary>
        [DataMember]
        public string ErrorCode
        {
            get { return errorCode; }
            set
            {
                if (value != errorCode)
                {
                    errorCode = value;
                    NotifyPropertyChanged("ErrorCode");
                }
            }
        }

        [DataMember]
        public string ErrorText
        {
            get { return errorText; }
            set
            {
                if (value != errorText)
                {
                    errorText = value;
                    NotifyPropertyChanged("ErrorText");
                }
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// The return type stays CommResultDTO to override the base, but the object is an
        /// EbicsCommResultDTO. Typing other as that class selects the CopyTo below.
        /// </summary>
        public override CommResultDTO Clone()
        {
            var other = new EbicsCommResultDTO();
            CopyTo(other);
            return other;
        }

        /// <summary>
        /// Virtual, unlike CopyTo in the contract DTOs, so a subclass can override it, and an
        /// override that calls this version keeps these fields copied. base.CopyTo is called first,
        /// so inherited values are set before the EBICS ones.
        /// </summary>
        public virtual void CopyTo(EbicsCommResultDTO tgt)
        {
            base.CopyTo(tgt);

            // Strings are immutable, so assigning them shares no changeable state between the
            // copies.
            tgt.OrderType = OrderType;
            tgt.OrderId = OrderId;
            tgt.BIC = BIC;
            tgt.HostId = HostId;
            tgt.PartnerId = PartnerId;
            tgt.UserId = UserId;
            tgt.ErrorCode = ErrorCode;
            tgt.ErrorText = ErrorText;
        }
        #endregion

        /// <summary>
        /// Dispatches only to a visitor that implements
        /// IValnerelDataContractVisitor&lt;EbicsCommResultDTO&gt;. Any other visitor causes an
        /// exception.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            // Only a visitor typed for EbicsCommResultDTO passes the as-cast; any other goes to
            // the exception branch.
            var v = visitor as IValnerelDataContractVisitor<EbicsCommResultDTO>;
            if (v != null)
            {
                v.Visit(this);
            }
            else
            {

                throw new Exception(string.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<EbicsCommResultDTO>).Name));
            }
        }
    }
    #endregion
}
