/*
 * Three input kinds plus two aliases: String has the value of Text (0), and Password has the value
 * of PasswordWithoutConfirm (2).
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.UI
{
    public enum MetaDataItemType
    {
        Text,
        PasswordWithConfirm,
        PasswordWithoutConfirm,

        String = Text,
        Password = PasswordWithoutConfirm
    }
}
