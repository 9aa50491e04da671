/*
 * Defines three EBICS data contracts. The first is a contract with bank, host, partner and user
 * identifiers plus an init state and a deleted flag. The second is a filter with an Iid and a BIC,
 * and the third records an init with a current process, a last result and a log id. All store
 * values in private fields and notify by name only when a value changes. The contract and init
 * classes offer Clone through CopyTo and accept only visitors typed for their own class.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    #region Web Services DataContracts

    /// <summary>
    /// Base of EbicsClientKeysDTO; its Clone is virtual so that subclass can return its own type.
    /// </summary>
    [DataContract]
    public class EbicsContractDTO : DataContractBase
    {
        #region Private Fields

        /// <summary>
        /// Each field backs one property. Only modifiedAt lies outside the data contract.
        /// </summary>
        private Guid id;
        private string description;
        private string bankId;
        private string bankName;
        private string bankOrt;
        private string hostId;
        private string url;
        private string partnerId;
        private string userId;
        private EbicsInitStateDTO ebicsInitState;
        private DateTime modifiedAt;
        private bool isDeleted;
        #endregion

        #region Public Properties

        /// <summary>
        /// The required members are Id, BankId, BankName, BankOrt, HostId, Url, PartnerId and
        /// UserId, and DataContractSerializer fails if any is missing from an incoming message.
        /// Description, EbicsInitState and IsDeleted may be absent.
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
                    NotifyPropertyChanged("Id");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string BankId
        {
            get { return bankId; }
            set
            {
                if (bankId != value)
                {
                    bankId = value;
                    NotifyPropertyChanged("BankId");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string BankName
        {
            get { return bankName; }
            set
            {
                if (bankName != value)
                {
                    bankName = value;
                    NotifyPropertyChanged("BankName");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string BankOrt
        {
            get { return bankOrt; }
            set
            {
                if (bankOrt != value)
                {
                    bankOrt = value;
                    NotifyPropertyChanged("BankOrt");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string HostId
        {
            get { return hostId; }
            set
            {
                if (hostId != value)
                {
                    hostId = value;
                    NotifyPropertyChanged("HostId");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string Url
        {
            get { return url; }
            set
            {
                if (url != value)
                {
                    url = value;
                    NotifyPropertyChanged("Url");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string PartnerId
        {
            get { return partnerId; }
            set
            {
                if (partnerId != value)
                {
                    partnerId = value;
                    NotifyPropertyChanged("PartnerId");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string UserId
        {
            get { return userId; }
            set
            {
                if (userId != value)
                {
                    userId = value;
                    NotifyPropertyChanged("UserId");
                }
            }
        }

        [DataMember]
        public EbicsInitStateDTO EbicsInitState
        {
            get
            {
                return ebicsInitState;
            }
            set
            {
                if (value != ebicsInitState)
                {
                    ebicsInitState = value;
                    NotifyPropertyChanged("EbicsInitState");
                }
            }
        }

        /// <summary>
        /// !WARNING! Don't make it a data member, until you don't know what are you doing!
        /// </summary>
        public DateTime ModifiedAt
        {
            // Not a data member, so a deserialized instance keeps default(DateTime) here and the
            // value never leaves the process through the contract. Only CopyTo and direct
            // assignment set it.
            get { return modifiedAt; }
            set
            {
                if (value != modifiedAt)
                {
                    modifiedAt = value;
                    NotifyPropertyChanged("ModifiedAt");
                }
            }
        }

        /// <summary>
        /// Optional on the wire; a message without it reads as false.
        /// </summary>
        [DataMember]
        public bool IsDeleted
        {
            get { return isDeleted; }
            set
            {
                if (value != isDeleted)
                {
                    isDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Virtual; EbicsClientKeysDTO overrides it, so cloning through an EbicsContractDTO
        /// reference keeps the derived type and its keys.
        /// </summary>
        public virtual EbicsContractDTO Clone()
        {
            var other = new EbicsContractDTO();
            CopyTo(other);
            return other;
        }

        /// <summary>
        /// Non-virtual, so which version runs depends on the argument's static type; the derived
        /// CopyTo calls it first for these members. All values are assigned directly through the
        /// setters, so tgt notifies for each one that differs.
        /// </summary>
        public void CopyTo(EbicsContractDTO tgt)
        {
            tgt.Id = Id;
            tgt.BankId = BankId;
            tgt.BankName = BankName;
            tgt.BankOrt = BankOrt;
            tgt.Description = Description;
            tgt.EbicsInitState = EbicsInitState;
            tgt.HostId = HostId;
            tgt.Url = Url;
            tgt.PartnerId = PartnerId;
            tgt.UserId = UserId;
            // ModifiedAt is copied here even though serialization drops it, so in-process clones
            // keep the timestamp.
            tgt.ModifiedAt = ModifiedAt;
            tgt.IsDeleted = IsDeleted;
        }

        #endregion


        /// <summary>
        /// Dispatches only to a visitor that implements
        /// IValnerelDataContractVisitor&lt;EbicsContractDTO&gt;. Any other visitor causes an exception.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {

            // The as-cast admits only a visitor for EbicsContractDTO; for an EbicsClientKeysDTO
            // the override there runs instead.
            var v = visitor as IValnerelDataContractVisitor<EbicsContractDTO>;
            if (v != null)
            {
                v.Visit(this);
            }
            else
            {

                throw new Exception(string.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<EbicsContractDTO>).Name));
            }
        }
    }

    /// <summary>
    /// Query criteria made of two optional strings; the class declares no Clone, CopyTo or Accept
    /// of its own.
    /// </summary>
    [DataContract]
    public class EbicsContractFilterDTO : DataContractBase
    {
        private string iid;
        private string bic;

        /// <summary>
        /// Institute id
        /// </summary>
        [DataMember]
        public string Iid
        {
            get { return iid; }
            set 
            {
                // Equal strings, including two nulls, skip the assignment and the notification.
                if (value != iid)
                {
                    iid = value;
                    NotifyPropertyChanged("Iid");
                }
            }
        }

        /// <summary>
        /// Business Identifier Code
        /// </summary>
        [DataMember]
        public string Bic
        {
            get { return bic; }
            set 
            {
                if (value != bic)
                {
                    bic = value;
                    NotifyPropertyChanged("Bic");
                }
            }
        }
    }

    /// <summary>
    /// Holds the EBICS init state together with a current process, a last result and a log id;
    /// every member except the state is explicitly optional in messages.
    /// </summary>
    [DataContract]
    public class EbicsInitContractDTO : DataContractBase
    {
        #region private fields

        private EbicsInitStateDTO ebicsInitState;
        /// <summary>
        /// Both process fields share the ProcessDescription type nested in InitContractDTO.
        /// </summary>
        private InitContractDTO.ProcessDescription currentProc;
        private InitContractDTO.ProcessDescription lastResult;
        private Guid logId;

        #endregion

        #region public properties

        [DataMember]
        public EbicsInitStateDTO EbicsInitState
        {
            get
            {
                return ebicsInitState;
            }
            set
            {
                if (value != ebicsInitState)
                {
                    // Setting the same state again raises nothing, so listeners see each state
                    // change once.
                    ebicsInitState = value;
                    NotifyPropertyChanged("EbicsInitState");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public InitContractDTO.ProcessDescription CurrentProcess
        {
            get { return currentProc; }
            set 
            {
                if (currentProc != value)
                {
                    currentProc = value;
                    NotifyPropertyChanged("CurrentProcess");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public InitContractDTO.ProcessDescription LastResult
        {
            get { return lastResult; }
            set 
            {
                if (lastResult != value)
                {
                    lastResult = value;
                    NotifyPropertyChanged("LastResult");
                }
            }
        }

        /// <summary>
        /// Optional; when it is absent after reading, LogId stays Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid LogId
        {
            get { return logId; }
            set
            {
                if (logId != value)
                {
                    logId = value;
                    NotifyPropertyChanged("LogId");
                }
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Not virtual, unlike the contract's Clone; it returns a new instance filled by CopyTo.
        /// </summary>
        public EbicsInitContractDTO Clone()
        {
            var other = new EbicsInitContractDTO();
            CopyTo(other);
            return other;
        }

        public void CopyTo(EbicsInitContractDTO tgt)
        {
            tgt.EbicsInitState = EbicsInitState;
        }

        #endregion

        /// <summary>
        /// Dispatches only to a visitor that implements
        /// IValnerelDataContractVisitor&lt;EbicsInitContractDTO&gt;. Any other visitor causes an
        /// exception.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            // Only a visitor typed for EbicsInitContractDTO passes; others reach the exception
            // with both type names.
            var v = visitor as IValnerelDataContractVisitor<EbicsInitContractDTO>;
            if (v != null)
            {
                v.Visit(this);
            }
            else
            {

                // A plain Exception is thrown, so callers must catch Exception to handle a
                // mismatched visitor.
                throw new Exception(string.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<EbicsInitContractDTO>).Name));
            }
        }
    }
    #endregion
}
