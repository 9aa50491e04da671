/*
 * TransactionResult reports a DirectNet outcome as a code, a description and an IsOk flag.
 * TransactionResultType is the XML-mapped form of the code and description.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet
{
    public class TransactionResult
    {
        public int ResultCode { get; set; }

        public string ResultDescription { get; set; }

        /// <summary>
        /// IsOk is set on its own; nothing here derives it from ResultCode.
        /// </summary>
        public bool IsOk { get; set; }

        public override string ToString()
        {
            return string.Format("ResultCode = {0}, ResultDescription = {1}, IsOk = {2}", ResultCode, ResultDescription, IsOk);
        }
    }

    public class TransactionResultType
    {
        [XmlElement(ElementName = "ResultCode")]
        public int ResultCode { get; set; }

        [XmlElement(ElementName = "ResultDescription")]
        public string ResultDescription { get; set; }
    }
}
