/*
 * Carries a set of contract parameters as a data contract: the Iid and Bic identifiers, the bank
 * name and location, and a contract type and an authentication mode, each paired with a name
 * string. Every property stores into a private field and notifies by name only when the value
 * changes. Clone builds a new instance and fills it through CopyTo, which copies all eight values
 * by plain assignment.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    #region Web Services DataContracts

    [DataContract]
    public class ContractParamDTO: DataContractBase
    {
        #region Private fields

        private string iid;
        private string bic;
        private string bankName;
        private string bankOrt;
        private ContractTypeDTO type;
        private string typeName;
        private AuthModeDTO authMode;
        private string authModeName;

        #endregion

        #region Public properties

       /// <summary>
       /// A plain DataMember is optional, so Iid, Bic, BankName, BankOrt and Type may be missing in
       /// a message and keep their defaults. TypeName, AuthMode and AuthModeName are required, and
       /// deserialization fails when any of them is absent.
       /// </summary>
       [DataMember]
        public string Iid
        {
            get { return iid; }
            set
            {
                // An equal value, including equal string contents, returns without storing or
                // notifying.
                if (iid != value)
                {
                    iid = value;
                    NotifyPropertyChanged("Iid");
                }
            }
        }

        
        [DataMember]
        public string Bic
        {
            get { return bic; }
            set
            {
                if (bic != value)
                {
                    bic = value;
                    NotifyPropertyChanged("Bic");
                }
            }
        }

       
        [DataMember]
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

        
        [DataMember]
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

        
        [DataMember]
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

        
        /// <summary>
        /// Required although Type is not, so a message may carry the name without the type value,
        /// leaving Type at its default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string TypeName
        {
            get { return typeName; }
            set
            {
                if (typeName != value)
                {
                    typeName = value;
                    NotifyPropertyChanged("TypeName");
                }
            }
        }


        [DataMember(IsRequired = true)]
        public AuthModeDTO AuthMode
        {
            get { return authMode; }
            set
            {
                if (authMode != value)
                {
                    authMode = value;
                    NotifyPropertyChanged("AuthMode");
                }
            }
        }


        [DataMember(IsRequired = true)]
        public string AuthModeName
        {
            get { return authModeName; }
            set
            {
                if (authModeName != value)
                {
                    authModeName = value;
                    NotifyPropertyChanged("AuthModeName");
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Virtual, so a derived type can return its own kind; this version always returns a
        /// ContractParamDTO.
        /// </summary>
        public virtual ContractParamDTO Clone()
        {
            var other = new ContractParamDTO();
            CopyTo(other);
            return other;
        }

        /// <summary>
        /// Assigns each value directly and clones none of them. tgt must not be null.
        /// </summary>
        public void CopyTo(ContractParamDTO tgt)
        {
            tgt.Iid = Iid;
            tgt.Bic = Bic;
            tgt.BankName = BankName;
            tgt.BankOrt = BankOrt;
            tgt.Type = Type;
            tgt.TypeName = TypeName;
            tgt.AuthMode = AuthMode;
            tgt.AuthModeName = AuthModeName;
        }

        #endregion
    }
    #endregion
}
