/*
 * Holds the settings of one proxy server for transfer as a data contract: identifier, name, host,
 * port, and an optional user id and password. Each setter compares the new value with the stored
 * one and, only on a change, raises a notification whose name comes from nameof. Clone creates a
 * new instance and CopyTo assigns all six members through the target's setters. Accept passes the
 * object to a visitor typed for ProxyDTO and throws for any other visitor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ProxyDTO: DataContractBase
    {
        private System.Guid idField;
        private System.String nameField;
        private System.String hostField;
        /// <summary>
        /// Any UInt32 from 0 to 4294967295 is stored, since no range check is made here. A value
        /// above 65535 therefore passes through unchanged.
        /// </summary>
        private UInt32 portField;
        private System.String useridField;
        private System.String passwordField;
        /// <summary>
        /// Id, Name, Host and Port are required by the data contract serializer. Userid and
        /// Password may be missing from the input and then remain null.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                if (idField != value)
                {
                    this.idField = value;
                    // Using nameof keeps the notified name in step with the property if it is
                    // renamed, unlike the string literals used by the other DTOs.
                    this.NotifyPropertyChanged(nameof(Id));
                }
            }
        }
        [DataMember(IsRequired=true)]
        public String Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if (nameField != value)
                {
                    this.nameField = value;
                    this.NotifyPropertyChanged(nameof(Name));
                }
            }
        }
        [DataMember(IsRequired = true)]
        public String Host
        {
            get
            {
                return this.hostField;
            }
            set
            {
                if (hostField != value)
                {
                    this.hostField = value;
                    this.NotifyPropertyChanged(nameof(Host));
                }
            }
        }
        [DataMember(IsRequired = true)]
        public UInt32 Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                if (portField != value)
                {
                    this.portField = value;
                    this.NotifyPropertyChanged(nameof(Port));
                }
            }
        }
        [DataMember(IsRequired = false)]
        public String Userid
        {
            get
            {
                return this.useridField;
            }
            set
            {
                if (useridField != value)
                {
                    this.useridField = value;
                    this.NotifyPropertyChanged(nameof(Userid));
                }
            }
        }
        [DataMember(IsRequired = false)]
        public String Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                if (passwordField != value)
                {
                    this.passwordField = value;
                    this.NotifyPropertyChanged(nameof(Password));
                }
            }
        }

        #region IDataContractBase Members
        public virtual ProxyDTO Clone()
        {
            ProxyDTO clone = new ProxyDTO();
            this.CopyTo(clone);
            return(clone);
        }
        public void CopyTo(ProxyDTO tgt)
        {
            // Strings are immutable, so sharing them between source and target is harmless. The
            // order of assignment does not matter, because no setter here reads another member.
            tgt.Id = this.Id;
            tgt.Host = this.Host;
            tgt.Name = this.Name;
            tgt.Password = this.Password;
            tgt.Port = this.Port;
            tgt.Userid = this.Userid;
        }

        public override void Accept(IDataContractBaseVisitor visitor, Object[] args = null)
        {
            // Only a visitor implementing IValnerelDataContractVisitor<ProxyDTO> is accepted. Its
            // Visit receives this instance, not a copy.
            if (visitor is IValnerelDataContractVisitor<ProxyDTO>)
            {
                ((IValnerelDataContractVisitor<ProxyDTO>)visitor).Visit(this);
                return;
            }
            // The message reports the actual visitor type and the expected interface name.
            throw new Exception(String.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<ProxyDTO>).Name));
        }
        #endregion
    }
}
