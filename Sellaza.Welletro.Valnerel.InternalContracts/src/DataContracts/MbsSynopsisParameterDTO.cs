/*
 * Holds the parameters for writing an MBS synopsis: identifying names plus a sequence of signature
 * entries, each with an id, disposer name and disposer number. Clone builds a new instance and
 * fills it through CopyTo. CopyTo shares the strings and copies the signature entries one by one
 * through their own Clone, so the copy owns a separate list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Valnerel.InternalContracts.DataContracts
{
    [DataContract]
    public class MbsSynopsisParameterDTO
    {
        [DataMember]
        public string BankComputerName { get; set; }
        [DataMember]
        public string SystemName { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Person { get; set; }
        [DataMember]
        public IEnumerable<MbsSynopsisSignatureInfoDTO> SignatureInfos { get; set; }

        public MbsSynopsisParameterDTO Clone()
        {
            MbsSynopsisParameterDTO tgt = new MbsSynopsisParameterDTO(); CopyTo(tgt); return tgt;
        }

        public void CopyTo(MbsSynopsisParameterDTO tgt)
        {
            // A null target is ignored rather than causing an exception.
            if (tgt == null) return;
            tgt.BankComputerName = BankComputerName;
            tgt.SystemName = SystemName;
            tgt.CompanyName = CompanyName;
            tgt.Person = Person;
            // When the source sequence is null, the target keeps whatever SignatureInfos it
            // already had; a fresh Clone therefore ends with null.
            if (SignatureInfos != null)
            {
                List<MbsSynopsisSignatureInfoDTO> ll = new List<MbsSynopsisSignatureInfoDTO>();
                // A null element in the sequence makes e.Clone() throw NullReferenceException. The
                // result is always a List, whatever the source's concrete type.
                foreach (var e in SignatureInfos) ll.Add(e.Clone());
                tgt.SignatureInfos = ll;
            }
        }
    }

    [DataContract]
    public class MbsSynopsisSignatureInfoDTO
    {
        [DataMember]
        public string Id { set; get; }

        [DataMember]
        public string DisposerName { set; get; }

        [DataMember]
        public string DisposerNumber { set; get; }


        public MbsSynopsisSignatureInfoDTO Clone()
        {
            MbsSynopsisSignatureInfoDTO tgt = new MbsSynopsisSignatureInfoDTO(); CopyTo(tgt); return tgt;
        }

        public void CopyTo(MbsSynopsisSignatureInfoDTO tgt)
        {
            if (tgt == null) return;
            tgt.Id = Id;
            tgt.DisposerName = DisposerName;
            tgt.DisposerNumber = DisposerNumber;
        }
    }
}
