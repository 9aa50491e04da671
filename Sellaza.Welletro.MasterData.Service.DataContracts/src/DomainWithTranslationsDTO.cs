/*
 * Pairs one DomainDTO with its list of translations in one message. The KnownType entries let the
 * serializer handle CodeDTO, TranslationDTO and DomainDTO instances.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.MasterData.Service.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    [KnownType(typeof(CodeDTO))]
    [KnownType(typeof(TranslationDTO))]
    [KnownType(typeof(DomainDTO))]
    public class DomainWithTranslationsDTO : DataContractBase
    {
        [DataMember]
        public DomainDTO DomainDTO { get; set; }

        [DataMember]
        public List<TranslationDTO> TranslationListDTO { get; set; }

    }
}
