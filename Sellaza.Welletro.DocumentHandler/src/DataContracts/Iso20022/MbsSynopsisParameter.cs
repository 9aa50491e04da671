/*
 * Holds the names of a bank computer, a system, a company and a person, with a list of signature
 * entries. Clone copies the strings and rebuilds the signature list from cloned entries.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class MbsSynopsisParameter
    {
        public string BankComputerName { get; set; }
        public string SystemName { get; set; }
        public string CompanyName { get; set; }
        public string Person { get; set; }
        public List<MbsSynopsisSignatureInfo> SignatureInfos { get; set; }

        public MbsSynopsisParameter Clone()
        {
            MbsSynopsisParameter result = new MbsSynopsisParameter()
            {
                BankComputerName = BankComputerName,
                SystemName = SystemName,
                CompanyName = CompanyName,
                Person = Person
            };

            // With no constructor, SignatureInfos starts null, and a null list stays null in the
            // copy. A list that is set becomes a new list, so adding or removing entries in the
            // copy leaves the original unchanged.
            if (SignatureInfos != null)
            {
                result.SignatureInfos = new List<MbsSynopsisSignatureInfo>();
                SignatureInfos
                    .ForEach(x =>
                    {
                        result.SignatureInfos.Add(x.Clone());
                    });
            }

            return result;
        }
    }
}
