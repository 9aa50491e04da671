/*
 * Adds three typed keys to an EBICS contract, for signature, authentication and crypto, and each
 * is optional on the wire. The setters return early on an equal value and otherwise store and
 * notify. Clone overrides the base so copies keep this type. CopyTo first copies the contract
 * fields and then gives the copy its own clone of each key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
#region Web Services DataContracts

    [DataContract]
    public class EbicsClientKeysDTO : EbicsContractDTO
    {
        #region private fields

        private EbicsKeyDTO<SignatureVersionDTO> signKey;
        private EbicsKeyDTO<AuthenticationVersionDTO> authKey;
        private EbicsKeyDTO<CryptoVersionDTO> cryptoKey;

        #endregion

        #region public properties

        /// <summary>
        /// IsRequired = false means a message may omit any key, leaving the property null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public EbicsKeyDTO<SignatureVersionDTO> SignKey
        {
            get { return signKey; }
            set 
            {
                // The early return keeps a repeated assignment of the same value from raising a
                // notification.
                if (value == signKey)
                {
                    return;
                }
                signKey = value;
                NotifyPropertyChanged("SignKey");
            }
        }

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
        /// Returns EbicsContractDTO to match the base signature, but the object is an
        /// EbicsClientKeysDTO. other is typed as the derived class, so the overload below is used.
        /// </summary>
        public override EbicsContractDTO Clone()
        {
            var other = new EbicsClientKeysDTO();
            CopyTo(other);
            return other;
        }

        public void CopyTo(EbicsClientKeysDTO tgt)
        {
            base.CopyTo(tgt);
            // Each key is replaced by its clone, so the copy and this object never share a key
            // instance.
            tgt.SignKey = this.SignKey.Clone();
            tgt.AuthKey = this.AuthKey.Clone();
            tgt.CryptoKey = this.CryptoKey.Clone();

        }

        #endregion

        /// <summary>
        /// Dispatches only to a visitor that implements
        /// IValnerelDataContractVisitor&lt;EbicsClientKeysDTO&gt;. Any other visitor causes an
        /// exception.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            var v = visitor as IValnerelDataContractVisitor<EbicsClientKeysDTO>;
            if (v != null)
            {
                v.Visit(this);
            }
            else
            {

                throw new Exception(string.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<EbicsClientKeysDTO>).Name));
            }
        }
    }
    #endregion
}
