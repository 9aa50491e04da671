/*
 * Data contract for one step inside a batch run, linked to its parent through BatchLogId and
 * ordered by Sequence. It carries a session type, an item state, timestamps, a transfer id,
 * failure details, execution parameters and a list of result file ids. Setters notify only when
 * the value changes; for FileIds that test is by list reference, so changing the list in place
 * notifies nothing. The serialization hooks relabel MinValue and MaxValue dates as Utc before
 * writing and restore them after reading. CopyTo copies the FileIds list so a clone does not share
 * it, and Accept dispatches to the typed visitor for this type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class BatchLogItemDTO : DataContractBase
    {
        /// <summary>
        /// the Id of BatchLogItem
        /// </summary>
        private Guid id;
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
        /// the time that the BatchLogItem was created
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
        /// the time that BatchLogItem was modified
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
        /// the Id of BatchLog which relates with this Item
        /// </summary>
        private Guid batchLogId;
        /// <summary>
        /// Ties the item to its parent batch record; nothing here checks that the parent exists.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid BatchLogId
        {
            get { return batchLogId; }
            set
            {
                if (batchLogId == value)
                    return;
                batchLogId = value;
                NotifyPropertyChanged("BatchLogId");
            }
        }
        /// <summary>
        /// the time that the batch runs 
        /// </summary>
        private DateTime? startedAt;
        [DataMember(IsRequired = true)]
        public DateTime? StartedAt
        {
            get { return startedAt; }
            set
            {
                // A DateTime? comparison checks HasValue and then the value, so setting null over
                // null, or the same instant twice, raises no notification.
                if (startedAt == value)
                    return;
                startedAt = value;
                NotifyPropertyChanged("StartedAt");
            }
        }
        /// <summary>
        /// the time that the BatchLogItem finishes its job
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
        /// the sequence of this item in the batchlog
        /// </summary>
        private int sequence;
        /// <summary>
        /// Position of the item within its batch; nothing here checks uniqueness or range, so
        /// duplicates or negative numbers pass through unchanged.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Sequence
        {
            get { return sequence; }
            set
            {
                if (sequence == value)
                    return;
                sequence = value;
                NotifyPropertyChanged("Sequence");
            }
        }
        /// <summary>
        /// Type of PaymentItem
        /// Upload,
        /// Download,
        /// TestKey
        /// </summary>
        private SessionTypeDTO type;
        [DataMember(IsRequired = true)]
        public SessionTypeDTO Type
        {
            get { return type; }
            set
            {
                if (type == value)
                    return;
                type = value;
                NotifyPropertyChanged("Type");
            }
        }
        /// <summary>
        /// the execute state
        /// </summary>
        private ItemExecStateDTO state;
        [DataMember(IsRequired = true)]
        public ItemExecStateDTO State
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


        private string transferId;
        /// <summary>
        /// Optional on the wire; when the element is absent the field stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string TransferId
        {
            get { return transferId; }
            set
            {
                if (transferId == value)
                    return;
                transferId = value;
                NotifyPropertyChanged("TransferId");
            }
        }

        /// <summary>
        /// the detailInfo for fail job
        /// </summary>
        private String detailInfo;
        /// <summary>
        /// Optional free text; the setter stores it as given, with no length limit.
        /// </summary>
        [DataMember(IsRequired = false)]
        public String DetailInfo
        {
            get { return detailInfo; }
            set
            {
                if (detailInfo == value)
                    return;
                detailInfo = value;
                NotifyPropertyChanged("DetailInfo");
            }
        }

        /// <summary>
        /// the arguments description for executing the item
        /// </summary>
        private String parameter;
        [DataMember(IsRequired = false)]
        public String Parameter
        {
            get { return parameter; }
            set
            {
                if (parameter == value)
                    return;
                parameter = value;
                NotifyPropertyChanged("Parameter");
            }
        }
        private List<Guid> fileIds;
        /// <summary>
        /// related result file ids
        /// </summary>
        [DataMember]
        public List<Guid> FileIds
        {
            get { return fileIds; }
            set
            {
                // The check compares references, so assigning a different list with identical
                // contents still notifies, while Add or Remove on the current list never does.
                if (fileIds == value)
                    return;
                fileIds = value;
                NotifyPropertyChanged("FileIds");
            }
        }

        /// <summary>
        /// Same boundary handling as the batch record: fields are written directly, so no
        /// notifications fire, and the Utc kind remains on the instance after serialization. For
        /// example, a CreatedAt equal to DateTime.MaxValue is written as the maximum ticks with Utc
        /// kind, while an ordinary date is left unchanged.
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

            // A null StartedAt or FinishedAt matches neither bound through the lifted comparison
            // and is serialized as null.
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
        /// Called after the members are read, as set by OnDeserialized. Because DateTime equality
        /// ignores kind, a boundary value of any kind is reset to DateTime.MinValue or MaxValue
        /// with Unspecified kind. Other dates keep whatever kind the serializer produced.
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
        /// Returns a new BatchLogItemDTO filled by CopyTo; a subclass would need to override this
        /// to copy its own members.
        /// </summary>
        public virtual BatchLogItemDTO Clone()
        {
            BatchLogItemDTO tgt = new BatchLogItemDTO();
            CopyTo(tgt);
            return tgt;
        }
        /// <summary>
        /// Assigns through the target's setters, so the target notifies once for each property that
        /// differs; tgt must not be null.
        /// </summary>
        public void CopyTo(BatchLogItemDTO tgt)
        {
            tgt.Id = this.Id;
            tgt.CreatedAt = this.CreatedAt;
            tgt.ModifiedAt = this.ModifiedAt;
            tgt.StartedAt = this.StartedAt;
            tgt.FinishedAt = this.FinishedAt;
            tgt.BatchLogId = this.BatchLogId;
            tgt.DetailInfo = this.DetailInfo;
            // Copies the list so edits to the clone's FileIds do not reach the source; a null list
            // stays null rather than becoming empty.
            tgt.FileIds = this.FileIds == null ? null : new List<Guid>(this.FileIds);
            tgt.Parameter = this.Parameter;
            tgt.Sequence = this.Sequence;
            tgt.State = this.State;
            tgt.TransferId = this.TransferId;
            tgt.Type = this.Type;
        }

        /// <summary>
        /// Builds, for a null DetailInfo, a line like "Id: &lt;id&gt;, BatchLogId: &lt;id&gt;,
        /// Type: &lt;type&gt;, DetailInfo: , State: &lt;state&gt;", because AppendFormat renders a
        /// null argument as empty. The two optional times are added only when they are present.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Id: {0}", this.Id);
            sb.AppendFormat(", BatchLogId: {0}", this.BatchLogId);
            sb.AppendFormat(", Type: {0}", this.Type);
            sb.AppendFormat(", DetailInfo: {0}", this.DetailInfo);
            sb.AppendFormat(", State: {0}", this.State);
            if (this.StartedAt.HasValue)
                sb.AppendFormat(", StartedAt: {0}", this.StartedAt);
            if (this.FinishedAt.HasValue)
                sb.AppendFormat(", FinishedAt: {0}", this.FinishedAt);

            return sb.ToString();
        }

        /// <summary>
        /// Accepts only a visitor implementing the typed visitor interface for BatchLogItemDTO and
        /// calls its Visit with this item. Any other visitor raises an Exception naming both types,
        /// and a null visitor ends in a NullReferenceException from GetType.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            IValnerelDataContractVisitor<BatchLogItemDTO> thisVisitor = visitor as IValnerelDataContractVisitor<BatchLogItemDTO>;
            if (thisVisitor != null)
                thisVisitor.Visit(this);
            else
                throw new Exception(String.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<BatchLogItemDTO>).Name));
        }

    }
}
