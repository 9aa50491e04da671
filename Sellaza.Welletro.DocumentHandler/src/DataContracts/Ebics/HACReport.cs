/*
 * HacReport is a PaymentReport extended with the fields of one feedback entry. These are the
 * action, the user, partner and order ids, and the format and service details, several of them
 * paired with a *Ref counterpart. It also holds a timestamp, a hash, a reason code and text, and
 * free-form additional lines. Clone first lets the inherited two-argument Clone fill the
 * PaymentReport part, then copies every property declared in this class.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using System.Collections.Generic;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics
{
    [System.Serializable]
    public class HacReport : PaymentReport
    {
        public string CustomerName { get; set; }

        public HacActionType Action { get; set; }

        public string UserId { get; set; }

        public string PartnerId { get; set; }

        public string PartnerIdRef { get; set; }

        public string SystemId { get; set; }

        public string OrderId { get; set; }

        public string OrderIdRef { get; set; }

        public string OrderType { get; set; }

        public string OrderTypeRef { get; set; }

        public string FileFormat { get; set; }

        public string AdminOrderTypeServiceName { get; set; }

        public string Scope { get; set; }

        public string ScopeRef { get; set; }

        public string ServiceOption { get; set; }

        public string ServiceOptionRef { get; set; }

        public string ContainerType { get; set; }

        public string ContainerTypeRef { get; set; }

        public string MsgName { get; set; }

        public string MsgNameRef { get; set; }

        public string AdminOrderTypeRef { get; set; }

        public string ServiceNameRef { get; set; }

        public System.DateTime? Timestamp { get; set; }

        public byte[] Hash { get; set; }

        public Iso20022.Enums.StatusReasonCode? ReasonCode { get; set; }

        public string ReasonText { get; set; }

        public List<string> AdditionalInfo { get; set; }

        /// <summary>
        /// A new report starts with an empty AdditionalInfo list. Clone relies on this when it
        /// appends into the copy with AddRange.
        /// </summary>
        public HacReport()
        {
            this.AdditionalInfo = new List<string>();
        }

        public HacReport Clone()
        {
            var t = new HacReport();
            // Calls the inherited two-argument Clone with this as source, so the PaymentReport
            // members are copied before the members declared here.
            this.Clone(this, t as PaymentReport);

            t.CustomerName = this.CustomerName;
            t.Action = this.Action;
            t.UserId = this.UserId;
            t.PartnerId = this.PartnerId;
            t.SystemId = this.SystemId;
            t.OrderId = this.OrderId;
            t.OrderType = this.OrderType;
            t.FileFormat = this.FileFormat;
            t.OrderIdRef = this.OrderIdRef;
            t.OrderTypeRef = this.OrderTypeRef;
            t.AdminOrderTypeServiceName = this.AdminOrderTypeServiceName;
            t.ServiceNameRef = this.ServiceNameRef;
            t.Scope = this.Scope;
            t.ScopeRef = this.ScopeRef;
            t.ServiceOption = this.ServiceOption;
            t.ContainerType = this.ContainerType;
            t.MsgName = this.MsgName;
            t.AdminOrderTypeRef = this.AdminOrderTypeRef;
            t.ServiceOptionRef = this.ServiceOptionRef;
            t.ContainerTypeRef = this.ContainerTypeRef;
            t.MsgNameRef = this.MsgNameRef;
            t.PartnerIdRef = this.PartnerIdRef;
            t.Timestamp = this.Timestamp;
            // Hash is shared, not duplicated: both reports reference one byte array.
            t.Hash = this.Hash;
            t.ReasonCode = this.ReasonCode;
            t.ReasonText = this.ReasonText;

            // Entries go into the copy's own list created by its constructor. The strings are
            // shared, but adding to one report's AdditionalInfo later leaves the other unchanged.
            if (this.AdditionalInfo.HasData())
            {
                t.AdditionalInfo.AddRange(this.AdditionalInfo);
            }

            return t;
        }
    }
}
