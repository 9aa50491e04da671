/*
 * Describes a bank partner and the protocols it supports. PartnerDTO holds identifying strings, a
 * clearing number and a list of PartnerProtocolDTO entries. Each entry adds a map from
 * authentication mode to a string on top of ProtocolDTO's contract type and name. Every setter
 * raises a change notification only when the value changes. Copying works top-down:
 * PartnerDTO.CopyTo builds a fresh protocol list and has each entry copy itself, and
 * PartnerProtocolDTO.CopyTo first runs ProtocolDTO.CopyTo for type and name, then duplicates its
 * dictionary.
 */
using Sellaza.Welletro.Common.DataContracts;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class PartnerDTO : DataContractBase
    {
        private string iid;
        private string id;
        private string bic;
        private string name;
		private string city;
        /// <summary>
        /// Defaults to 0. ClearingNumber is the only member of this class not marked required, so
        /// input without it leaves 0 in place.
        /// </summary>
        private int clearingNumber;
        private List<PartnerProtocolDTO> protocols;

        [DataMember(IsRequired = true)]
        public string Iid
        {
            get { return this.iid; }
            set
            {
                if (this.iid != value)
                {
                    this.iid = value;
                    this.NotifyPropertyChanged("Iid");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public string Id
        {
            get { return this.id; }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.NotifyPropertyChanged("Id");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public string Bic
        {
            get { return this.bic; }
            set
            {
                if (this.bic != value)
                {
                    this.bic = value;
                    this.NotifyPropertyChanged("Bic");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public string Name
        {
            get { return name; }
            set
			{
				if (name != value)
				{
					this.name = value;
					this.NotifyPropertyChanged("Name");
				}
			}
		}
        [DataMember(IsRequired = true)]
        public string City
        {
            get { return this.city; }
            set
            {
                if (this.city != value)
                {
                    this.city = value;
                    this.NotifyPropertyChanged("City");
                }
            }
        }
        [DataMember]
        public int ClearingNumber
        {
            get { return this.clearingNumber; }
            set
            {
                if (this.clearingNumber != value)
                {
                    this.clearingNumber = value;
                    this.NotifyPropertyChanged("ClearingNumber");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public List<PartnerProtocolDTO> Protocols
        {
            get { return this.protocols; }
            set
            {
                // The list is compared by reference. Assigning a different list with equal
                // contents still notifies, while adding to or removing from the current list in
                // place raises nothing here.
                if (protocols != value)
                {
                    this.protocols = value;
                    this.NotifyPropertyChanged("Protocols");
                }
            }
        }
        #region IDataContractBase Members
        public virtual PartnerDTO Clone()
        {
            PartnerDTO tgt = new PartnerDTO();
            this.CopyTo(tgt);
            return tgt;
        }
        public void CopyTo(PartnerDTO tgt)
        {
            // Each assignment goes through the target's setter, so the target raises one
            // notification per member whose value actually changes.
            tgt.Id = this.Id;
            tgt.Iid = this.Iid;
            tgt.Bic = this.Bic;
            tgt.Name = this.Name;
            tgt.City = this.City;
            tgt.ClearingNumber = this.ClearingNumber;
            tgt.Protocols = this.Protocols == null ? null : new List<PartnerProtocolDTO>();
            // A null Protocols list is copied as null.
            if (this.Protocols != null)
            foreach (PartnerProtocolDTO pp in this.Protocols)
            {
                // Every entry must be non-null, because CopyTo is called on it. Since pp is typed
                // PartnerProtocolDTO, the PartnerProtocolDTO overload runs and copies type, name
                // and auth modes.
                PartnerProtocolDTO tgtPP = new PartnerProtocolDTO();
                pp.CopyTo(tgtPP);
                tgt.Protocols.Add(tgtPP);
            }
        }
        #endregion


    }

    [DataContract]
    public class PartnerProtocolDTO : ProtocolDTO
    {
        /// <summary>
        /// Keys are AuthModeDTO values, and aliases share a value. For example, KeyFile and
        /// KeyFilePersistent are one and the same key, so a dictionary can hold only one entry for
        /// them.
        /// </summary>
        private Dictionary<AuthModeDTO, String> authModes;

        [DataMember(IsRequired = true)]
        public Dictionary<AuthModeDTO, String> AuthModes
        {
            get { return this.authModes; }
            set
            {
                if (this.authModes != value)
                {
                    this.authModes = value;
                    this.NotifyPropertyChanged("AuthModes");
                }
            }
        }

        #region IDataContractBase Members
        /// <summary>
        /// Because this overrides ProtocolDTO.Clone, calling Clone through a ProtocolDTO reference
        /// on a partner protocol still yields a PartnerProtocolDTO with its auth modes.
        /// </summary>
        public override ProtocolDTO Clone()
        {
            PartnerProtocolDTO tgt = new PartnerProtocolDTO();
            this.CopyTo(tgt);
            return tgt;
        }
        public void CopyTo(PartnerProtocolDTO tgt)
        {
            // Copies Type and Name through the target's setters before the dictionary is replaced.
            base.CopyTo(tgt);
            // Copies into a new dictionary so both objects can change their entries independently;
            // a null AuthModes is copied as null.
            tgt.AuthModes = this.AuthModes == null ? null : new Dictionary<AuthModeDTO, string>(this.AuthModes);
        }
        #endregion
    }

    [DataContract]
    public class ProtocolDTO : DataContractBase
    {
        /// <summary>
        /// Until set, Type holds ContractTypeDTO 0, which is InterSystem.
        /// </summary>
        private ContractTypeDTO type;
        private String name;

        [DataMember(IsRequired = true)]
        public ContractTypeDTO Type
        {
            get { return this.type; }
            set
            {
                if (this.type != value)
                {
                    this.type = value;
                    this.NotifyPropertyChanged("Type");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public String Name
        {
            get { return this.name; }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }

        #region IDataContractBase Members
        public virtual ProtocolDTO Clone()
        {
            ProtocolDTO tgt = new ProtocolDTO();
            this.CopyTo(tgt);
            return tgt;
        }
        /// <summary>
        /// This method is not virtual. Called with a PartnerProtocolDTO through a ProtocolDTO
        /// reference, it copies only Type and Name, so AuthModes is carried only by the
        /// PartnerProtocolDTO overload or by Clone.
        /// </summary>
        public void CopyTo(ProtocolDTO tgt)
        {
            tgt.Type = this.Type;
            tgt.Name = this.Name;
        }
        #endregion
    }
}
