/*
 * Attaches a HostId to a bank record and to a payment report document, and copies each into a new
 * instance.
 */
using System;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics {


    #region BankInfoType

    [Serializable]
    public class BankInfoType
    {
        public string HostId { get; set; }

        public BankInfoType Clone()
        {
            return new BankInfoType {HostId = HostId};
        }
    }

    #endregion

    #region HacDocument

    [Serializable]
    public class HacDocument: Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.PaymentReportDocument
    {
        public string HostId { get; set; }

        /// <summary>
        /// Builds a new HacDocument, lets the base class's two-argument Clone fill the inherited
        /// members, then adds HostId.
        /// </summary>
        public new HacDocument Clone()
        {
            var result = new HacDocument();
            base.Clone(this, result);
            result.HostId = HostId;
            return result;
        }

    }

    #endregion 
}
