/*
 * Pairs one CountryCodeDTO with its translations in one message. The KnownType entries let the
 * serializer handle CodeDTO, TranslationDTO and CountryCodeDTO instances.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    [KnownType(typeof(CodeDTO))]
    [KnownType(typeof(TranslationDTO))]
    [KnownType(typeof(CountryCodeDTO))]
    public class CountryCodeWithTranslationsDTO : DataContractBase
    {
        [DataMember]
        public CountryCodeDTO CountryCodeDTO { get; set; }

        [DataMember]
        public List<TranslationDTO> TranslationListDTO { get; set; }

    }
}
