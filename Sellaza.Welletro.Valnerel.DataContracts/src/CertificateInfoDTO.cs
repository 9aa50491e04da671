/*
 * Data contract holding identifying details of a certificate: thumbprint bytes, issuer, serial
 * number, the value named Ski, and the subject. Setters store the value and notify only on change.
 * CopyTo clones the thumbprint array so a copy never shares it with its source, and Accept
 * dispatches to the typed visitor for this type.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class CertificateInfoDTO : DataContractBase
    {
        private byte[] thumbPrint;
        /// <summary>
        /// None of these members is marked required, so any of them may be missing from a payload
        /// and stay null.
        /// </summary>
        [DataMember]
        public byte[] ThumbPrint
        {
            get { return thumbPrint; }
            set
            {
                // Array comparison is by reference: a new array with the same bytes still triggers
                // a notification, and changing bytes inside the current array triggers none.
                if (value == thumbPrint)
                    return;

                thumbPrint = value;
                NotifyPropertyChanged("ThumbPrint");
            }
        }

        private string issuer;
        [DataMember]
        public string Issuer
        {
            get { return issuer; }
            set
            {
                if (value == issuer)
                    return;

                issuer = value;
                NotifyPropertyChanged("Issuer");
            }
        }

        private string serialNumber;
        [DataMember]
        public string SerialNumber
        {
            get { return serialNumber; }
            set
            {
                if (value == serialNumber)
                    return;

                serialNumber = value;
                NotifyPropertyChanged("SerialNumber");
            }
        }

        private string ski;
        [DataMember]
        public string Ski
        {
            get { return ski; }
            set
            {
                if (value == ski)
                    return;

                ski = value;
                NotifyPropertyChanged("Ski");
            }
        }

        private string subject;
        [DataMember]
        public string Subject
        {
            get { return subject; }
            set
            {
                if (value == subject)
                    return;

                subject = value;
                NotifyPropertyChanged("Subject");
            }
        }

        public virtual CertificateInfoDTO Clone()
        {
            CertificateInfoDTO tgt = new CertificateInfoDTO();
            CopyTo(tgt);
            return tgt;
        }

        public void CopyTo(CertificateInfoDTO tgt)
        {
            tgt.Issuer = Issuer;
            tgt.SerialNumber = SerialNumber;
            tgt.Ski = Ski;
            tgt.Subject = Subject;
            // ToArray from System.Linq makes a fresh copy, so later edits to either array do not
            // reach the other; null stays null.
            tgt.ThumbPrint = ThumbPrint == null ? null : ThumbPrint.ToArray();
        }

        /// <summary>
        /// Calls Visit only on a visitor implementing the typed visitor interface for
        /// CertificateInfoDTO; otherwise it throws an Exception naming both types.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            IValnerelDataContractVisitor<CertificateInfoDTO> thisVisitor = visitor as IValnerelDataContractVisitor<CertificateInfoDTO>;
            if (thisVisitor != null)
                thisVisitor.Visit(this);
            else
                throw new Exception(String.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<CertificateInfoDTO>).Name));
        }
    }
}
