/*
 * Pairs one CodeDTO with its list of TranslationDTO entries in a single message. The KnownType
 * attributes let the serializer accept the listed types wherever they appear.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    [KnownType(typeof(CodeDTO))]
    [KnownType(typeof(TranslationDTO))]
    [KnownType(typeof(DomainDTO))]
    public class CodeWithTranslationsDTO : DataContractBase
    {
        [DataMember]
        public CodeDTO CodeDTO { get; set; }

        [DataMember]
        public List<TranslationDTO> TranslationListDTO { get; set; }

    }
}
