/*
 * Asks the user to pick one of several strings and returns the choice as an Int16. It also reports
 * the language code.
 */
using System;
using System.Threading.Tasks;

namespace XHelper.ServiceContracts
{
    public interface IUserInputHandler
    {
        Task<Int16> SelectUserChoiceTask(
            string[] inputStrings,
            Guid batchLogId,
            string propertyName,
            string label);


        string GetLanguageCode();
    }
}
