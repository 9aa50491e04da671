/*
 * Numbering starts at 1, so a default value of 0 matches no member.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.UI
{
    public enum UserInteractionType
    {
        TAN = 1,
        BELANZTYP = 2,
        INFO = 3,
        SECOND_STEP = 4,
        STRING_LIST = 5
    }
}
