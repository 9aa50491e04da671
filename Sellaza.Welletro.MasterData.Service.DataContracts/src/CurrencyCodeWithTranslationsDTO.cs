/*
 * Pairs one CurrencyCodeDTO with its list of translations in one message. The KnownType entries
 * let the serializer handle CodeDTO, TranslationDTO and CurrencyCodeDTO instances.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    [KnownType(typeof(CodeDTO))]
    [KnownType(typeof(TranslationDTO))]
    [KnownType(typeof(CurrencyCodeDTO))]
    public class CurrencyCodeWithTranslationsDTO : DataContractBase
    {
        [DataMember]
        public CurrencyCodeDTO CurrencyCodeDTO { get; set; }

        [DataMember]
        public List<TranslationDTO> TranslationListDTO { get; set; }

    }
}
