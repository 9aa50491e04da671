/*
 * OrderDetail extends OrderState with an order's type, format, id, totals, currency and nested
 * party, signing and originator info. Clone builds a deep copy: value members are assigned, and
 * each nested object or list element is copied through its own Clone. The helper types below each
 * provide such a Clone, so a copy can be changed without touching the original.
 */
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics
{
    [System.Serializable]
    public class OrderDetail: OrderState
    {
        public string OrderType { get; set; }

        public string FileFormat { get; set; }

        public string OrderID { get; set; }

        public int? TotalOrders { get; set; }

        public decimal? TotalAmount { get; set; }

        public bool? IsCredit { get; set; }

        public string Currency { get; set; }

        public OrderInfoType FirstOrderInfo { get; set; }

        public SigningInfoType SigningInfo { get; set; }

        public OriginatorInfoType OriginatorInfo { get; set; }

        /// <summary>
        /// Inherited OrderState members are copied by hand here. Only DataDigest,
        /// OrderDataAvailable, OrderDataSize, OrderDetailsAvailable, SignerInfo and ErrorList are
        /// carried over, so any other inherited member keeps its default in the copy.
        /// </summary>
        public OrderDetail Clone()
        {
            var t = new OrderDetail();

            t.OrderType = this.OrderType;
            t.FileFormat = this.FileFormat;
            t.OrderID = this.OrderID;
            // A null DataDigest stays null in the copy; otherwise the copy gets the object
            // returned by its Clone.
            if (this.DataDigest != null)
                t.DataDigest = this.DataDigest.Clone();
            t.OrderDataAvailable = this.OrderDataAvailable;
            t.OrderDataSize = this.OrderDataSize;
            t.OrderDetailsAvailable = this.OrderDetailsAvailable;
            t.TotalOrders = this.TotalOrders;
            t.TotalAmount = this.TotalAmount;
            t.IsCredit = this.IsCredit;
            t.Currency = this.Currency;

            if (FirstOrderInfo != null)
                t.FirstOrderInfo = FirstOrderInfo.Clone();

            if (SigningInfo != null)
                t.SigningInfo = SigningInfo.Clone();

            // A non-null SignerInfo list is rebuilt element by element even when empty, so an
            // empty list stays empty. Each element must be non-null, because x.Clone() is called
            // on it.
            if (this.SignerInfo != null)
            {
                t.SignerInfo = new System.Collections.Generic.List<SignerInfoType>();
                this.SignerInfo.ForEach(x => t.SignerInfo.Add(x.Clone()));
            }

            if (OriginatorInfo != null)
                t.OriginatorInfo = OriginatorInfo.Clone();

            // ErrorList is copied only when HasData holds, so an empty source list is not carried
            // over. In that case the copy keeps whatever ErrorList its constructor set.
            if (this.ErrorList.HasData())
            {
                t.ErrorList = new System.Collections.Generic.List<Error>();
                this.ErrorList.ForEach(x => t.ErrorList.Add(x.Clone()));
            }
            return t;
        }
    }

    [System.Serializable]
    public class OrderInfoType
    {
        public System.Collections.Generic.List<string> OrderPartyInfo { get; set; }

        public AccountInfoType AccountInfo { get; set; }

        /// <summary>
        /// Null members stay null. OrderPartyInfo becomes a new list of the same strings, and
        /// AccountInfo a deep copy made through AccountInfoType.Clone.
        /// </summary>
        public OrderInfoType Clone()
        {
            var t = new OrderInfoType();

            if (this.OrderPartyInfo != null)
                t.OrderPartyInfo = new System.Collections.Generic.List<string>(this.OrderPartyInfo);

            if (this.AccountInfo != null)
                t.AccountInfo = this.AccountInfo.Clone();

            return t;
        }
    }

    [System.Serializable]
    public class OriginatorInfoType
    {
        public string PartnerID { get; set; }

        public string UserID { get; set; }

        public string Name { get; set; }

        public System.DateTime Timestamp { get; set; }

        /// <summary>
        /// All members are strings or a DateTime value, so this member-wise copy shares nothing
        /// mutable with the original; the same holds for SignerInfoType and SigningInfoType below.
        /// </summary>
        public OriginatorInfoType Clone()
        {
            var t = new OriginatorInfoType
            {
                PartnerID = this.PartnerID,
                UserID = this.UserID,
                Name = this.Name,
                Timestamp = this.Timestamp
            };
            return t;
        }
    }

    [System.Serializable]
    public class SignerInfoType
    {
        public string PartnerID { get; set; }

        public string UserID { get; set; }

        public string Name { get; set; }

        public System.DateTime Timestamp { get; set; }

        public string PermissionAuthorisationLevel { get; set; }

        public SignerInfoType Clone()
        {
            var t = new SignerInfoType
            {
                PartnerID = this.PartnerID,
                UserID = this.UserID,
                Name = this.Name,
                Timestamp = this.Timestamp,
                PermissionAuthorisationLevel = this.PermissionAuthorisationLevel
            };
            return t;
        }
    }

    [System.Serializable]
    public class SigningInfoType
    {
        public bool ReadyToBeSigned { get; set; }

        public int NumSigRequired { get; set; }

        public int NumSigDone { get; set; }

        public SigningInfoType Clone()
        {
            var t = new SigningInfoType
            {
                ReadyToBeSigned = this.ReadyToBeSigned,
                NumSigRequired = this.NumSigRequired,
                NumSigDone = this.NumSigDone
            };
            return t;
        }
    }
}
