/*
 * Data contract for the record of one batch run: identifiers, creation and modification times,
 * optional start and finish times, execution state, a callback URL and a related log id. Setters
 * skip equal values and otherwise store the value and call NotifyPropertyChanged. Two
 * serialization hooks bracket the wire format. Before serializing, DateTime.MinValue and MaxValue
 * in the four date fields are relabelled with Utc kind, and after deserializing, the same boundary
 * values are set back to plain MinValue or MaxValue. Clone and CopyTo give a field-by-field copy,
 * ToString gives a short log line, and Accept dispatches to a typed visitor.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class BatchLogDTO : DataContractBase
    {
        /// <summary>
        /// the Id of BatchLog
        /// </summary>
        private Guid id;
        /// <summary>
        /// Required on the wire, so a payload missing the Id element fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }
        /// <summary>
        /// the time that the bacthLog was created
        /// </summary>
        private DateTime createdAt;
        [DataMember(IsRequired = true)]
        public DateTime CreatedAt
        {
            get { return createdAt; }
            set
            {
                if (createdAt == value)
                    return;
                createdAt = value;
                NotifyPropertyChanged("CreatedAt");
            }
        }
        /// <summary>
        /// the time that the BatchLog was modified
        /// </summary>
        private DateTime modifiedAt;
        [DataMember(IsRequired = true)]
        public DateTime ModifiedAt
        {
            get { return modifiedAt; }
            set
            {
                if (modifiedAt == value)
                    return;
                modifiedAt = value;
                NotifyPropertyChanged("ModifiedAt");
            }
        }
        /// <summary>
        /// the Id of contractId
        /// </summary>
        private Guid contractId;
        [DataMember(IsRequired = true)]
        public Guid ContractId
        {
            get { return contractId; }
            set
            {
                if (contractId == value)
                    return;
                contractId = value;
                NotifyPropertyChanged("ContractId");
            }
        }
        /// <summary>
        /// the time that the batch runs 
        /// </summary>
        private DateTime? startedAt;
        /// <summary>
        /// Although it is nullable, the member is still required: the element must appear, but it
        /// may carry a null value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? StartedAt
        {
            get { return startedAt; }
            set
            {
                if (startedAt == value)
                    return;
                startedAt = value;
                NotifyPropertyChanged("StartedAt");
            }
        }
        /// <summary>
        /// the time that batch finsishes its job
        /// </summary>
        private DateTime? finishedAt;
        [DataMember(IsRequired = true)]
        public DateTime? FinishedAt
        {
            get { return finishedAt; }
            set
            {
                if (finishedAt == value)
                    return;
                finishedAt = value;
                NotifyPropertyChanged("FinishedAt");
            }
        }
        /// <summary>
        /// the execute state
        /// </summary>
        private ExecStateDTO state;
        [DataMember(IsRequired = true)]
        public ExecStateDTO State
        {
            get { return state; }
            set
            {
                if (state == value)
                    return;
                state = value;
                NotifyPropertyChanged("State");
            }
        }
        /// <summary>
        /// the url that server needs to callback to client when the batch finishes
        /// </summary>
        private String callbackUrl;
        [DataMember(IsRequired = true)]
        public String CallbackUrl
        {
            get { return callbackUrl; }
            set
            {
                if (callbackUrl == value)
                    return;
                callbackUrl = value;
                NotifyPropertyChanged("CallbackUrl");
            }
        }

        /// <summary>
        /// the id of Log recorded ftp client's details
        /// </summary>
        private Guid logId;
        /// <summary>
        /// Not required, so a payload without this element leaves the field at its default.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid LogId
        {
            get { return logId; }
            set
            {
                if (logId == value)
                    return;
                logId = value;
                NotifyPropertyChanged("LogId");
            }
        }

        /// <summary>
        /// Runs just before serialization and writes the fields directly, bypassing the setters. No
        /// notifications fire, and the instance keeps the Utc kind afterwards. DateTime equality
        /// compares ticks only, so a boundary value of any kind matches. For example, MinValue with
        /// Unspecified kind becomes ticks 0 with Utc kind, which the serializer writes without
        /// applying a local offset.
        /// </summary>
        [OnSerializing]
        protected void OnSerializing(StreamingContext context)
        {
            // convert the Min/Max Date to UTC
            // but not the local time.
            if (createdAt == DateTime.MinValue)
                this.createdAt = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            else if (createdAt == DateTime.MaxValue)
                this.createdAt = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);

            if (modifiedAt == DateTime.MinValue)
                this.modifiedAt = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            else if (modifiedAt == DateTime.MaxValue)
                this.modifiedAt = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);

            // For the nullable fields the comparison is lifted, so a null start or finish time
            // matches neither bound and stays null.
            if (startedAt == DateTime.MinValue)
                this.startedAt = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            else if (startedAt == DateTime.MaxValue)
                this.startedAt = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);

            if (finishedAt == DateTime.MinValue)
                this.finishedAt = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            else if (finishedAt == DateTime.MaxValue)
                this.finishedAt = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
        }

        /// <summary>
        /// Runs after deserialization, as the OnDeserialized attribute dictates, despite the
        /// method's name. Because equality ignores kind, a boundary value of whatever kind comes
        /// back as DateTime.MinValue or MaxValue with Unspecified kind. Every other date keeps the
        /// kind the serializer gave it.
        /// </summary>
        [OnDeserialized]
        protected void OnDeserializing(StreamingContext context)
        {
            // the utc Min/Max Date means MinValue/MaxValue in local time.
            if (createdAt == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
                this.createdAt = DateTime.MinValue;
            else if (createdAt == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                this.createdAt = DateTime.MaxValue;

            if (modifiedAt == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
                this.modifiedAt = DateTime.MinValue;
            else if (modifiedAt == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                this.modifiedAt = DateTime.MaxValue;

            if (startedAt == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
                this.startedAt = DateTime.MinValue;
            else if (startedAt == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                this.startedAt = DateTime.MaxValue;

            if (finishedAt == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
                this.finishedAt = DateTime.MinValue;
            else if (finishedAt == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                this.finishedAt = DateTime.MaxValue;

        }
        /// <summary>
        /// Creates a new BatchLogDTO and fills it through CopyTo; the Guid, DateTime and string
        /// members carry no shared mutable state between the copy and the source.
        /// </summary>
        public virtual BatchLogDTO Clone()
        {
            BatchLogDTO tgt = new BatchLogDTO();
            CopyTo(tgt);
            return tgt;
        }

        /// <summary>
        /// The setters run on tgt, so each differing property notifies; no assignment depends on
        /// another, so their order does not matter.
        /// </summary>
        public void CopyTo(BatchLogDTO tgt)
        {
            tgt.Id = this.Id;
            tgt.CreatedAt = this.CreatedAt;
            tgt.ModifiedAt = this.ModifiedAt;
            tgt.ContractId = this.ContractId;
            tgt.FinishedAt = this.FinishedAt;
            tgt.LogId = this.LogId;
            tgt.StartedAt = this.StartedAt;
            tgt.CallbackUrl = this.CallbackUrl;
            tgt.State = this.State;
        }
        /// <summary>
        /// Produces a one-line summary such as "Id: &lt;id&gt;, ContractId: &lt;id&gt;, State:
        /// &lt;state&gt;", appending StartedAt and FinishedAt only when they have values.
        /// CreatedAt, ModifiedAt, CallbackUrl and LogId are left out.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Id: {0}", this.Id);
            sb.AppendFormat(", ContractId: {0}", this.ContractId);
            sb.AppendFormat(", State: {0}", this.State);
            if (this.StartedAt.HasValue)
                sb.AppendFormat(", StartedAt: {0}", this.StartedAt);
            if (this.FinishedAt.HasValue)
                sb.AppendFormat(", FinishedAt: {0}", this.FinishedAt);

            return sb.ToString();
        }
        /// <summary>
        /// Double dispatch: the visitor is accepted only if it implements the typed visitor
        /// interface for BatchLogDTO, and then Visit receives this instance. Any other visitor
        /// leads to an Exception naming the found and expected types. A null visitor instead fails
        /// with a NullReferenceException when GetType is called.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            IValnerelDataContractVisitor<BatchLogDTO> thisVisitor = visitor as IValnerelDataContractVisitor<BatchLogDTO>;
            if (thisVisitor != null)
                thisVisitor.Visit(this);
            else
                throw new Exception(String.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<BatchLogDTO>).Name));
        }
    }
}
