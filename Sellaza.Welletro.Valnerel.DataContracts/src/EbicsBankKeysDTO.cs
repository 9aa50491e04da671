/*
 * Holds the bank's authentication and encryption keys as a serializable data contract on top of
 * the shared EBICS contract fields. Each key setter raises PropertyChanged only when a different
 * object is assigned. Clone and CopyTo copy the base fields first, then attach clones of both keys
 * so that source and copy share no key objects. Accept dispatches only to a visitor typed for this
 * class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
#region DataContracts

    /// <summary>
    /// Bank side of an EBICS contract, holding the authentication key and the encryption key,
    /// without a signature key.
    /// </summary>
    [DataContract]
    public class EbicsBankKeysDTO : EbicsContractDTO
    {
        #region private fields

        private EbicsKeyDTO<AuthenticationVersionDTO> authKey;
        private EbicsKeyDTO<CryptoVersionDTO> cryptoKey;

        #endregion

        #region public properties
        /// <summary>
        /// Compared by reference. Assigning an equal but distinct key object still raises
        /// PropertyChanged.
        /// </summary>
        [DataMember(IsRequired = false)]
        public EbicsKeyDTO<AuthenticationVersionDTO> AuthKey
        {
            get { return authKey; }
            set 
            {
                if (value == authKey)
                {
                    return;
                }
                authKey = value;
                NotifyPropertyChanged("AuthKey");
            }
        }

        [DataMember(IsRequired = false)]
        public EbicsKeyDTO<CryptoVersionDTO> CryptoKey
        {
            get { return cryptoKey; }
            set 
            {
                if (value == cryptoKey)
                {
                    return;
                }
                cryptoKey = value;
                NotifyPropertyChanged("CryptoKey");
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Copies the base fields through base.CopyTo, then clones each key. Both AuthKey and
        /// CryptoKey must be non-null here, since Clone is called on them without a null check.
        /// </summary>
        public override EbicsContractDTO Clone()
        {
            var other = new EbicsBankKeysDTO();
            base.CopyTo(other);
            other.AuthKey = this.AuthKey.Clone();
            other.CryptoKey = this.CryptoKey.Clone();
            return other;
        }

        /// <summary>
        /// Copies onto an EbicsClientKeysDTO target: the base fields first, then clones of this
        /// object's two keys, so the target holds its own key instances.
        /// </summary>
        public void CopyTo(EbicsClientKeysDTO tgt)
        {
            base.CopyTo(tgt);
            tgt.AuthKey = this.AuthKey.Clone();
            tgt.CryptoKey = this.CryptoKey.Clone();
        }

        #endregion

        /// <summary>
        /// Dispatches only to a visitor that implements
        /// IValnerelDataContractVisitor&lt;EbicsBankKeysDTO&gt;. Any other visitor causes an exception.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            // The "as" cast yields null for any visitor lacking this exact generic interface,
            // which sends control to the exception branch.
            var v = visitor as IValnerelDataContractVisitor<EbicsBankKeysDTO>;
            if (v != null)
            {
                v.Visit(this);
            }
            else
            {

                throw new Exception(string.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<EbicsBankKeysDTO>).Name));
            }
        }
    }
    #endregion
}
