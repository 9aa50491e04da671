/*
 * Holds one contract as a WCF data contract. Each property keeps a private field and reports a
 * change by name only when the new value differs from the stored one. Serialization callbacks
 * rewrite LastConnection at the DateTime extremes before it is written, and undo that after it is
 * read. Clone and CopyTo build a separate copy: they clone the authentication method and hardware
 * token and take the other values as they are. Accept hands the object only to a visitor typed for
 * ContractDTO.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
#region Web Services DataContracts

    /// <summary>
    /// KnownType lets DataContractSerializer accept a ContractDetailDTO wherever a ContractDTO is
    /// declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ContractDetailDTO))]
    public class ContractDTO: DataContractBase
    {
        #region private fields

        /// <summary>
        /// Outside the property setters, only the serialization callbacks write these fields, and
        /// that path raises no change notification.
        /// </summary>
        private Guid id;
        private string number;
        private string description;
        private ContractTypeDTO type;
        private AuthenticationMethodDTO authMethod;
        private HardwareTokenDTO hardwareToken;
        private InitStateDTO initState;
        private string bankId;
        private string bankName;
        private string bankOrt;
        private DateTime lastConnection;
        private string lastMessage;
        private bool lastMessageRead;
        private bool needsTrustedClient;
        private bool needsLocalValnerel;

        #endregion

        #region Public properties

        /// <summary>
        /// IsRequired = true makes DataContractSerializer reject an incoming message that lacks
        /// this element. Members marked false may be absent and then keep their default, for
        /// example Guid.Empty or null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id
        {
            get { return id; }
            set
            {
                // Guid compares by value, so assigning the same Id again raises no notification.
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }


        [DataMember(IsRequired = true)]
        public string Number
        {
            get { return number; }
            set
            {
                // String != compares contents, so setting an equal string from another instance
                // leaves the field untouched and notifies no one.
                if (number != value)
                {
                    number = value;
                    NotifyPropertyChanged("Number");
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
        public ContractTypeDTO Type
        {
            get { return type; }
            set
            {
                if (type != value)
                {
                    type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }


        [DataMember(IsRequired = true)]
        public AuthenticationMethodDTO AuthMethod
        {
            get { return authMethod; }
            set
            {
                if (authMethod != value)
                {
                    authMethod = value;
                    NotifyPropertyChanged("AuthMethod");
                }
            }
        }

       
        [DataMember(IsRequired = false)]
        public HardwareTokenDTO HardwareToken
        {
            get { return hardwareToken; }
            set
            {
                if (hardwareToken != value)
                {
                    hardwareToken = value;
                    NotifyPropertyChanged("HardwareToken");
                }
            }
        }


        [DataMember(IsRequired = true)]
        public InitStateDTO InitState
        {
            get { return initState; }
            set
            {
                if (initState != value)
                {
                    initState = value;
                    NotifyPropertyChanged("InitState");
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

       
        /// <summary>
        /// Optional, so when the element is missing LastConnection stays DateTime.MinValue, which
        /// the callbacks below treat as a special value.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime LastConnection
        {
            get { return lastConnection; }
            set
            {
                if (lastConnection != value)
                {
                    lastConnection = value;
                    NotifyPropertyChanged("LastConnection");
                }
            }
        }

       
        [DataMember(IsRequired = false)]
        public string LastMessage
        {
            get { return lastMessage; }
            set
            {
                if (lastMessage != value)
                {
                    lastMessage = value;
                    NotifyPropertyChanged("LastMessage");
                }
            }
        }

      
        [DataMember(IsRequired = false)]
        public bool LastMessageRead
        {
            get { return lastMessageRead; }
            set
            {
                if (lastMessageRead != value)
                {
                    lastMessageRead = value;
                    NotifyPropertyChanged("LastMessageRead");
                }
            }
        }

      
        [DataMember(IsRequired = false)]
        public bool NeedsTrustedClient
        {
            get { return needsTrustedClient; }
            set
            {
                if (needsTrustedClient != value)
                {
                    needsTrustedClient = value;
                    NotifyPropertyChanged("NeedsTrustedClient");
                }
            }
        }

      
        [DataMember(IsRequired = false)]
        public bool NeedsLocalValnerel
        {
            get { return needsLocalValnerel; }
            set
            {
                if (needsLocalValnerel != value)
                {
                    needsLocalValnerel = value;
                    NotifyPropertyChanged("NeedsLocalValnerel");
                }
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Runs just before this object is written. DateTime equality ignores Kind, so any MinValue
        /// or MaxValue matches and is re-created with Kind Utc, which means no time-zone conversion
        /// is needed when the extremes are written. The field is changed on the live object and is
        /// not put back after writing, and no change notification is raised.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            if (lastConnection == DateTime.MinValue)
            {
                //Avoid exception in XmlSerializer with minimum timestamp.
                lastConnection = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if(lastConnection == DateTime.MaxValue)
            {
                //Avoid exception in XmlSerializer with maximum timestamp.
                lastConnection = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }
        /// <summary>
        /// Runs after the object has been read, despite its name. Because equality ignores Kind, a
        /// deserialized MinValue or MaxValue of any Kind is reset to the plain value with Kind
        /// Unspecified. Callers comparing against DateTime.MinValue therefore see the value they
        /// set before sending.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (lastConnection == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                //retore simple MinValue after correcting timestamp used for XmlSerializer.
                lastConnection = DateTime.MinValue;
            }
            else if (lastConnection == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                //restore simple MaxValue after correcting timestamp used for XmlSerializer.
                lastConnection = DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Virtual, so a ContractDTO reference to a derived object still yields a copy of the
        /// derived type; the copy is built by CopyTo onto a fresh instance.
        /// </summary>
        public virtual ContractDTO Clone()
        {
            var other = new ContractDTO();
            CopyTo(other);
            return other;
        }

        /// <summary>
        /// Copies every data member onto tgt through its setters, so tgt raises a notification for
        /// each value that differs. tgt must not be null.
        /// </summary>
        public void CopyTo(ContractDTO tgt)
        {
            tgt.Id = Id;
            // AuthMethod and HardwareToken are cloned, not shared, so editing the copy's objects
            // leaves this instance unchanged; a null stays null.
            if (AuthMethod == null)
            {
                tgt.AuthMethod = null;
            }
            else
            {
                tgt.AuthMethod = AuthMethod.Clone();
            }
            // InitState and Type are assigned as they are, without Clone.
            tgt.InitState = InitState;
            tgt.BankId = BankId;
            tgt.BankName = BankName;
            tgt.BankOrt = BankOrt;
            tgt.Description = Description;
            if (HardwareToken == null)
            {
                tgt.HardwareToken = null;
            }
            else
            {
                tgt.HardwareToken = HardwareToken.Clone();
            }
            tgt.LastConnection = LastConnection;
            tgt.LastMessage = LastMessage;
            tgt.LastMessageRead = LastMessageRead;
            tgt.Number = Number;
            tgt.Type = Type;
            tgt.NeedsTrustedClient = NeedsTrustedClient;
            tgt.NeedsLocalValnerel = NeedsLocalValnerel;
        }

        #endregion

        /// <summary>
        /// Dispatches only to a visitor that implements IValnerelDataContractVisitor&lt;ContractDTO&gt;.
        /// Other visitors cause an exception that names both the found and the expected type.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            // The as-cast yields null for any visitor lacking this exact generic interface, which
            // sends control to the exception branch.
            var v = visitor as IValnerelDataContractVisitor<ContractDTO>;
            if (v != null)
            {
                v.Visit(this);
            }
            else
            {

                // The message reports the visitor's runtime type name and the expected interface
                // name. A plain Exception is thrown, so callers cannot catch a narrower type.
                throw new Exception(string.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<ContractDTO>).Name));
            }
        }
    }

    #endregion
}
