/*
 * Carries one public key, tagged with a version of type T, as modulus and exponent bytes plus a
 * hash and certificate details, for a data contract serializer. Each setter stores a new value and
 * raises a property change notification only when the new value differs from the stored one. Clone
 * builds an empty instance and fills it through CopyTo, which shares the byte arrays but gives the
 * copy its own certificate object. Accept hands the object only to a visitor typed for the same
 * closed generic type, so a visitor built for one T does not match another.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.DataContracts;

#endregion

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class EbicsKeyDTO<T> : DataContractBase
    {
        private T version;
        private byte[] modulus;
        private byte[] exponent;
        private byte[] hash;
        private CertificateInfoDTO certInfo;

        [DataMember(IsRequired = true)]
        public T Version
        {
            get { return version ; }
            set
            {
                if (!version.Equals(value)) {
                    version = value ;
                    this.NotifyPropertyChanged("Version") ;
                }
            }
        }

        /// <summary>
        /// Arrays are compared by reference. Assigning a new array with equal bytes still raises a
        /// notification, while changing bytes inside the stored array raises none.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] Modulus
        {
            get { return modulus ; }
            set
            {
                if (modulus != value) {
                    modulus = value ;
                    this.NotifyPropertyChanged("Modulus") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public byte[] Exponent
        {
            get { return exponent ; }
            set
            {
                if (exponent != value) {
                    exponent = value ;
                    this.NotifyPropertyChanged("Exponent") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public byte[] Hash
        {
            get { return hash ; }
            set
            {
                if (hash != value) {
                    hash = value ;
                    this.NotifyPropertyChanged("Hash") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public CertificateInfoDTO CertInfo
        {
            get { return certInfo ; }
            set
            {
                if (certInfo != value) {
                    certInfo = value ;
                    this.NotifyPropertyChanged("CertInfo") ;
                }
            }
        }

        public virtual EbicsKeyDTO<T> Clone()
        {
            EbicsKeyDTO<T> tgt = new EbicsKeyDTO<T>() ;
            this.CopyTo(tgt) ;
            return tgt ;
        }

        public void CopyTo(EbicsKeyDTO<T> tgt)
        {
            tgt.Version = this.Version ;
            // The three byte arrays are assigned, not copied, so source and copy share them and a
            // change to an element shows in both.
            tgt.Modulus = this.Modulus ;
            tgt.Exponent = this.Exponent ;
            tgt.Hash = this.Hash ;
            // A null certificate stays null; otherwise the copy gets a separate instance from
            // CertInfo.Clone.
            if (this.CertInfo == null) {
                tgt.CertInfo = null ;
            }
            else {
                tgt.CertInfo = this.CertInfo.Clone() ;
            }
        }

        /// <summary>
        /// Double dispatch: only visitors that implement IValnerelDataContractVisitor for this exact
        /// closed generic type are accepted.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            IValnerelDataContractVisitor<EbicsKeyDTO<T>> thisVisitor = visitor as IValnerelDataContractVisitor<EbicsKeyDTO<T>> ;

            if (thisVisitor != null) {
                thisVisitor.Visit(this);
            }
            else {
                // A visitor of any other type ends up here, and the message names both the
                // visitor's class and the expected interface. The args parameter is not used.
                throw new Exception(
                    string.Format("The visitor does not have the correct type. Found[{0}], " +
                        "Expected{1}]", visitor.GetType().Name,
                        typeof(IValnerelDataContractVisitor<EbicsKeyDTO<T>>).Name)) ;
            }
        }
    }

}
