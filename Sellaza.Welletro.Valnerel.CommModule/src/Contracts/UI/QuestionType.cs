/*
 * No member has an explicit value, so they number from 0 in declared order, e.g. StringList is 10
 * and PhotoTan 11; inserting a member shifts every later value.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.UI
{
    public enum QuestionType
    {
        MatrixTan,
        SmsTan,
        Password,
        ContractAndPassword,
        PasswordAndUserId,
        ContractAndPasswordAndUserId,
        SmsTanAndNewPassword,
        MatrixAndNewPassword,
        ContractAndPasswordAndNextPos,
        PasswordAndNextPos,
        StringList,
        PhotoTan
    }
}
