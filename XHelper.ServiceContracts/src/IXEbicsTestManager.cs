/*
 * Checks one EBICS message, supplied through IHelperManager.GetXEbicsTestManager. AnalyseMessage
 * checks it against a namespace. GetDetailedState then reports validity and the error and warning
 * counts, and GetXmlValidationMessage reads single messages by index.
 */
namespace XHelper.ServiceContracts
{
    public interface IXEbicsTestManager
    {
        bool IsClassTestEbicsMessage1Active();

        /// <summary>
        ///  !!! This can throw an exception !!!
        /// </summary>
        string GetRootElementName(bool throwExceptionIfError);

        void GetDetailedState(
            out bool boolAnalyseValid,
            out bool withError,
            out bool withWarning,
            out System.Exception lastException,
            out uint validationListErrorsCount,
            out uint validationListWarningsCount);

        /// <summary>
        /// getError selects the error list or the warning list. The counts from GetDetailedState
        /// bound index.
        /// </summary>
        string GetXmlValidationMessage(bool getError, System.Int32 index);

        bool AnalyseMessage(string ebicsNamespace);

        void DisplayDebugResult(string msgBoxTitle);
    }
}
