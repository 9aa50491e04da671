using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.MetaData
{
    /// <summary>
    /// Each kind of choice is handled as a choice.
    /// </summary>
    public partial class MetaDataMerge
    {
        public void HandleChoice(MetaDataChoiceRadioDTO element)
        {
            HandleChoice((MetaDataChoiceDTO)element);
        }

        public void HandleChoice(MetaDataChoiceComboDTO element)
        {
            HandleChoice((MetaDataChoiceDTO)element);
        }

        public void HandleChoice(MetaDataChoiceAutoCompleteDTO element)
        {
            HandleChoice((MetaDataChoiceDTO)element);
        }

        public void HandleChoice(MetaDataChoiceToggleDTO element)
        {
            HandleChoice((MetaDataChoiceDTO)element);
        }

        public void HandleChoice(MetaDataChoiceCheckDTO element)
        {
            HandleChoice((MetaDataChoiceDTO)element);
        }
    }
}
