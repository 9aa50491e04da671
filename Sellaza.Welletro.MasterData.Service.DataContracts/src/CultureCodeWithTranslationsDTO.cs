/*
 * Pairs one CultureCodeDTO with its translations in one message. The KnownType entries let the
 * serializer handle CodeDTO, TranslationDTO and CultureCodeDTO instances.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    [KnownType(typeof(CodeDTO))]
    [KnownType(typeof(TranslationDTO))]
    [KnownType(typeof(CultureCodeDTO))]
    public class CultureCodeWithTranslationsDTO : DataContractBase
    {
        [DataMember]
        public CultureCodeDTO CultureCodeDTO { get; set; }

        [DataMember]
        public List<TranslationDTO> TranslationListDTO { get; set; }

    }
}
