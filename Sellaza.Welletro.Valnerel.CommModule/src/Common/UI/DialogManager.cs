/*
 * Collects credentials, TAN codes, confirmations and list choices from a user by posting dialog
 * descriptions to the IValnerelIntraService and polling it for the answer. Most credential and
 * code methods go through GetUserInputTask. It builds a DialogView with GetDialogData, turns it
 * into a MetaXchangeDTO, hands it to GetUserInputByValnerelIntraTask and maps the returned page
 * items back into up to three responses with GetDialogResponse. The selection and confirmation
 * methods build their MetaXchangeDTO through MetaXchangeConverter instead, and turn the chosen key
 * back into a list index with GetIndex. The photo TAN path first writes the decoded challenge
 * image into a registered file and then shows a dialog that displays it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Common.UI
{
    /// <summary>
    /// Apart from _backgroundCloseDialog, an instance keeps only the injected service and logger.
    /// Each dialog request creates its own semaphore name and log GUID as locals inside the call.
    /// </summary>
    public class DialogManager
    {
        #region Constants
            /// <summary>
            /// Property name under which the contract and token selection methods look up the
            /// chosen item in the returned page; SelectTask looks up "TokenList" instead.
            /// </summary>
            private const String _CHOICE_PROPERTY_NAME = "ContractList";
            /// <summary>
            /// Used both as the property name of the challenge input field built in
            /// GetPageItems4ChallangeDialog and as the key read back in
            /// GetDialogResponse4Challenge. Because both sides use this one constant, changing it
            /// changes the written field and the read-back together.
            /// </summary>
            private const String _CHALLENGE_RESPONSE_PROP_TYPE = "challengeResponse";
        #endregion

        #region Private member
            /// <summary>
            /// Service that stores dialog requests, returns user answers, and registers and locates
            /// temporary files; all dialog traffic in this class goes through it.
            /// </summary>
            private readonly IValnerelIntraService _valnerelIntra;
            /// <summary>
            /// Receives debug traces and fatal entries; failures are written here before they are
            /// rethrown or turned into a null result.
            /// </summary>
            private readonly IValnerelLogManager _valnerelLogger;
        #endregion
        
        
        #region Private properties
            /// <summary>
            /// Checked in GetChallengeUserInput: while it is true the dialog response is not
            /// evaluated, and the caller gets a ChallengeUserInput whose ExeResult is only freshly
            /// constructed.
            /// </summary>
            private bool _backgroundCloseDialog = false;
        #endregion

        #region Properties
            /// <summary>
            /// Exposes the same service instance the constructor received; the challenge page and
            /// the photo TAN dialog data read file paths through it.
            /// </summary>
            public IValnerelIntraService ValnerelIntraService { get { return this._valnerelIntra; } }
        #endregion

        #region Constructor(s)
            /// <summary>
            /// Stores both dependencies as given, with no null check, so a null service or logger
            /// only shows up when a method first uses it.
            /// </summary>
            public DialogManager(IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger)
            {
                this._valnerelIntra = valnerelIntra;
                this._valnerelLogger = valnerelLogger;
            }
        #endregion
        
        // Convenience method
        public async Task<UserCredentialResponse> GetUserAccountPasswordAndStringlistCodeTask( LogType logType,
                                                                                               int loginAttempt, 
                                                                                               string password , 
                                                                                               string text4User,
                                                                                               ContractDetailDTO contractDetail, 
                                                                                               BatchLogDTO batchLog)
        {
            // Asks the user for whatever login data is still missing plus the next StringList
            // code, and packs the answer into a UserCredentialResponse. Any exception is logged
            // and swallowed, so callers get null instead of an exception and must check for it. A
            // canceled dialog gives a non-null response with IsCanceled set.
            UserCredentialResponse ret = null;

            ExceptionDispatchInfo capturedException = null;

            try
            {
                // "Empty" is treated as a marker for no contract number. The DTO is changed in
                // place, so the caller's contractDetail also ends up with an empty Number.
                if (contractDetail.Number == "Empty") 
                {
                    contractDetail.Number = String.Empty;
                }

                // Starts from the layout that asks only for the code; the two checks below widen
                // it. The contract check runs last, so a missing contract number wins over a
                // missing password. Example: password "abc" with Number "" gives
                // ContractAndPasswordAndNextPos; password "" with Number "123" gives
                // PasswordAndNextPos.
                QuestionType authenticationType = QuestionType.StringList; 

                if (String.IsNullOrWhiteSpace(password))
                {
                    authenticationType = QuestionType.PasswordAndNextPos;
                }

                if (String.IsNullOrWhiteSpace(contractDetail.Number))
                {
                    authenticationType = QuestionType.ContractAndPasswordAndNextPos;
                }
                
                // Guid.Empty is passed because these login layouts show no image. The contract
                // must carry a non-null AuthMethod, which GetUserInputTask checks.
                DialogResponse dialogResponse= await GetUserInputTask( authenticationType, 
                                                                       contractDetail,
                                                                       batchLog,  
                                                                       text4User,
                                                                       Guid.Empty);   
                // Created only after the dialog returns, so ret stays null when GetUserInputTask
                // throws.
                ret = new UserCredentialResponse();

                // Each layout fills the response slots in the order its properties are defined in
                // GetDialogData, so this mapping has to change together with that method.
                switch(authenticationType)
                {
                    // In the StringList layout, property 1 is not used, so the code is taken from
                    // Response2 here.
                    case  QuestionType.StringList                  : { ret.ContractNumber = contractDetail.Number; ret.Password = password; ret.Code = dialogResponse.Response2; ret.IsCanceled = dialogResponse.IsCanceled; break; }
                    // PasswordAndNextPos puts the password in property 1 and the code in property
                    // 2, so the contract number still comes from the DTO.
                    case  QuestionType.PasswordAndNextPos          : { ret.ContractNumber = contractDetail.Number; ret.Password = dialogResponse.Response1; ret.Code = dialogResponse.Response2; ret.IsCanceled = dialogResponse.IsCanceled; break; }
                    // With all three fields asked, the slots map one to one: contract, password,
                    // code.
                    case  QuestionType.ContractAndPasswordAndNextPos: { ret.ContractNumber = dialogResponse.Response1; ret.Password = dialogResponse.Response2; ret.Code = dialogResponse.Response3; ret.IsCanceled = dialogResponse.IsCanceled; break; }
                }
            }
            catch(Exception ex)
            {
                // Captured rather than handled inside the catch, so the logger call below can be
                // awaited outside the catch block.
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null)
            {
                if(capturedException.SourceException != null)
                {
                    await this._valnerelLogger.FatalExceptionTask(logType, capturedException.SourceException, "Exception in DialogManager.GetUserIdAndPasswordTask: ", batchLog);
                }

                // A partly built response is discarded, so a failure is never mistaken for user
                // input.
                ret = null;

            }


            return ret;

        }

        // Convenience method
        public async Task<UserCredentialResponse> GetUserIdAccountAndPasswordTask( LogType logType, 
                                                                                int loginAttempt, 
                                                                                string lastLoginErrMsg,
                                                                                ContractDetailDTO contractDetail, 
                                                                                BatchLogDTO batchLog)
        {
            // Asks for the password and user id, plus the contract number when it is empty, and
            // returns them as a UserCredentialResponse. As in the method above, "Empty" is cleared
            // on the caller's DTO, and errors are logged and turned into null.
            UserCredentialResponse ret = null;

            ExceptionDispatchInfo capturedException = null;

            try
            {
                if (contractDetail.Number == "Empty") 
                {
                    contractDetail.Number = String.Empty;
                }

                // Only IsNullOrEmpty is used here. A Number made of blanks therefore counts as
                // present and gives PasswordAndUserId, whereas the method above uses
                // IsNullOrWhiteSpace.
                QuestionType authenticationType = (String.IsNullOrEmpty(contractDetail.Number)) ? QuestionType.ContractAndPasswordAndUserId : QuestionType.PasswordAndUserId;  

                // After a failed login, the attempt count and the last error message are passed as
                // format arguments to EVVIZA_AskForPasswordAfter1stLogin. Example: loginAttempt 2
                // selects the formatted text, while loginAttempt 0 shows the plain
                // ContractDataInputText.
                string dialogText = loginAttempt > 0 
                                    ? String.Format(StringResource.EVVIZA_AskForPasswordAfter1stLogin, loginAttempt, lastLoginErrMsg) 
                                    : StringResource.ContractDataInputText;
                
                DialogResponse dialogResponse= await GetUserInputTask( authenticationType, 
                                                                    contractDetail,
                                                                    batchLog,  
                                                                    dialogText,
                                                                    Guid.Empty);   
                ret = new UserCredentialResponse();

                switch(authenticationType)
                {
                    // PasswordAndUserId puts the password in property 1 and the user id in
                    // property 2, so the contract number comes from the DTO.
                    case QuestionType.PasswordAndUserId             : { ret.ContractNumber = contractDetail.Number; ret.Password = dialogResponse.Response1; ret.UserId = dialogResponse.Response2; ret.IsCanceled = dialogResponse.IsCanceled; break; }
                    // Contract, password and user id sit in slots 1, 2 and 3. Property 3 is not
                    // required in that layout, so the user may leave UserId empty.
                    case QuestionType.ContractAndPasswordAndUserId  : { ret.ContractNumber = dialogResponse.Response1; ret.Password = dialogResponse.Response2; ret.UserId = dialogResponse.Response3; ret.IsCanceled = dialogResponse.IsCanceled; break; }
                }
            }
            catch(Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null)
            {
                if(capturedException.SourceException != null)
                {
                    await this._valnerelLogger.FatalExceptionTask(logType, capturedException.SourceException, "Exception in DialogManager.GetUserIdAndPasswordTask: ", batchLog);
                }

                ret = null;

            }


            // return requested data
            return ret;

        }

        // Convenience method
        public async Task<UserCredentialResponse> GetUserIdAndPasswordTask( LogType logType, 
                                                                                int loginAttempt, 
                                                                                string lastLoginErrMsg,
                                                                                ContractDetailDTO contractDetail, 
                                                                                BatchLogDTO batchLog)
        {
            // Asks for a password, plus the contract number when it is empty. The result carries
            // the contract number in UserId rather than in ContractNumber. Errors are logged and
            // give null.
            UserCredentialResponse ret = null;

            ExceptionDispatchInfo capturedException = null;
            
            try
            {
                if (contractDetail.Number == "Empty") 
                { 
                    contractDetail.Number = String.Empty;
                }

               // The Password layout leaves property 1 unused and takes the password in property
               // 2.
               QuestionType authenticationType = (String.IsNullOrEmpty(contractDetail.Number)) ? QuestionType.ContractAndPassword : QuestionType.Password;  

               string dialogText = loginAttempt > 0 
                                    ? String.Format(StringResource.EVVIZA_AskForPasswordAfter1stLogin, loginAttempt, lastLoginErrMsg) 
                                    : StringResource.ContractDataInputText;
                
                DialogResponse dialogResponse= await GetUserInputTask( authenticationType, 
                                                                    contractDetail,
                                                                    batchLog,  
                                                                    dialogText,
                                                                    Guid.Empty);   
                ret = new UserCredentialResponse();

                switch(authenticationType)
                {
                    // Property 1 is unused in this layout, so UserId is taken from the DTO's
                    // contract number and the password from Response2.
                    case QuestionType.Password                  : { ret.UserId = contractDetail.Number; ret.Password = dialogResponse.Response2; ret.IsCanceled = dialogResponse.IsCanceled; break; }
                    // Both values come from the dialog: the typed contract number from property 1
                    // and the password from property 2.
                    case QuestionType.ContractAndPassword       : { ret.UserId = dialogResponse.Response1; ret.Password = dialogResponse.Response2; ret.IsCanceled = dialogResponse.IsCanceled; break; }
                }
            }
            catch(Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null)
            {
                if(capturedException.SourceException != null)
                {
                    await this._valnerelLogger.FatalExceptionTask(logType, capturedException.SourceException, "Exception in DialogManager.GetUserIdAndPasswordTask: ", batchLog);
                }

                ret = null;

            }


            // return requested data
            return ret;

        }

        // Convenience method
        public async Task<UserCredentialResponse> GetUserIdAndPasswordTask(string userId, 
                                                                                int loginAttempt, 
                                                                                string lastLoginErrMsg,
                                                                                ContractDetailDTO contractDetail, 
                                                                                BatchLogDTO batchLog)
        {
            // Variant that decides by the userId argument instead of the contract number. It has
            // no try/catch, so an exception from GetUserInputTask, which that method has already
            // logged, reaches the caller instead of becoming null.
            UserCredentialResponse ret = null;

            // Same "Empty" marker as above, applied only to the local argument, so no caller
            // object is changed.
            if (userId == "Empty") { userId = String.Empty; }

            QuestionType authenticationType = (String.IsNullOrEmpty(userId)) ? QuestionType.ContractAndPassword : QuestionType.Password;  

            string dialogText = loginAttempt > 0 
                ? String.Format(StringResource.EVVIZA_AskForPasswordAfter1stLogin, loginAttempt, lastLoginErrMsg) 
                : StringResource.ContractDataInputText;

            DialogResponse dialogResponse= await GetUserInputTask( authenticationType, 
                contractDetail,
                batchLog,  
                dialogText,
                Guid.Empty);   
            ret = new UserCredentialResponse();

            switch(authenticationType)
            {
                case QuestionType.Password                  : { ret.UserId = userId; ret.Password = dialogResponse.Response2; ret.IsCanceled = dialogResponse.IsCanceled; break; }
                case QuestionType.ContractAndPassword       : { ret.UserId = dialogResponse.Response1; ret.Password = dialogResponse.Response2; ret.IsCanceled = dialogResponse.IsCanceled; break; }
            }

            return ret;

        }

        /// <summary>
        /// Returns the raw DialogResponse of the single-field TAN layout. The typed code is in
        /// Response2 and IsCanceled marks a cancel.
        /// </summary>
        public async Task<DialogResponse> GetSmsTanTask(ContractDetailDTO contract, BatchLogDTO batchLog, string dialogText)
        {
            return await GetUserInputTask(QuestionType.SmsTan, contract, batchLog, dialogText, Guid.Empty);
        }    

        // Convenience method
        public async Task<CodeResponse> GetTanTask(ContractDetailDTO contract, BatchLogDTO batchLog, string dialogText)
        {
            // MatrixTan shares its single-input layout with SmsTan, StringList and PhotoTan, which
            // asks only property 2, so Code is read from Response2. The field label depends on
            // contract.AuthMethod.Type.
            DialogResponse dr = await GetUserInputTask( QuestionType.MatrixTan, 
                                                        contract, 
                                                        batchLog,  
                                                        dialogText,
                                                        Guid.Empty);   
            if(dr != null)
            {
                return new CodeResponse()  { IsCanceled = dr.IsCanceled, 
                                             Code = dr.Response2};
            }
            else
            {
                return null;
            }
        }

        // Convenience method
        public async Task<CodeResponse> GetTanTask(QuestionType questionType, ContractDetailDTO contract, BatchLogDTO batchLog, string dialogText)
        {
            // Same as the overload above, but the caller picks the layout. Code is still read from
            // Response2, which suits the layouts in GetDialogData that put their input in property
            // 2.
            DialogResponse dr = await GetUserInputTask( questionType, 
                                                        contract, 
                                                        batchLog,  
                                                        dialogText,
                                                        Guid.Empty);   
            if(dr != null)
            {
                return new CodeResponse()  { IsCanceled = dr.IsCanceled, 
                                             Code = dr.Response2};
            }
            else
            {
                return null;
            }
        }

        // Convenience method
        public async Task<DialogResponse> GetChallengeResponse(QuestionType questionType, ContractDetailDTO contract, BatchLogDTO batchLog, string dialogText)
        {
            // Passes the DialogResponse through unchanged, so the caller can read any of the three
            // response slots.
            DialogResponse dr = await GetUserInputTask( questionType, 
                                                        contract, 
                                                        batchLog,  
                                                        dialogText,
                                                        Guid.Empty);   

            return dr;
        }

        // Convenience method
        public async Task<CodeResponse> GetCodeTask(QuestionType questionType, ContractDetailDTO contract, BatchLogDTO batchLog, string dialogText, Guid imageFileId)
        {
            // The only convenience method that forwards an image file id. GetUserInputTask uses
            // the id only when questionType is PhotoTan and ignores it for every other layout.
            DialogResponse dr = await GetUserInputTask( questionType, 
                                                        contract, 
                                                        batchLog,  
                                                        dialogText,
                                                        imageFileId);   
            if(dr != null)
            {
                return new CodeResponse()  { IsCanceled = dr.IsCanceled, 
                                             Code = dr.Response2};
            }
            else
            {
                return null;
            }
        }

        // Convenience method
        public async Task<CodeResponse> GetTanResponseTask(ContractDetailDTO contract, BatchLogDTO batchLog, string dialogText)
        {
            // Same request and result as the MatrixTan overload of GetTanTask.
            DialogResponse dr = await GetUserInputTask( QuestionType.MatrixTan, 
                                             contract, 
                                             batchLog,  
                                             dialogText,
                                             Guid.Empty);   

            if(dr != null)
            {
                return new CodeResponse()  { IsCanceled = dr.IsCanceled, 
                                             Code = dr.Response2};
            }
            else
            {
                return null;
            }
        }

        // Convenience method
        public async Task<NewPasswordResponse> GetNewPasswordTask(QuestionType questionType, ContractDetailDTO contract, BatchLogDTO batchLog, string dialogText)
        {
            // Returns Response2 as the new password. With MatrixAndNewPassword or
            // SmsTanAndNewPassword, the confirmed password is property 2, and the code in
            // Response1 is not returned.
            DialogResponse dr = await GetUserInputTask( questionType, 
                                                        contract, 
                                                        batchLog,  
                                                        dialogText,
                                                        Guid.Empty);   

            if(dr != null)
            {
                return new NewPasswordResponse() { IsCanceled = dr.IsCanceled, 
                                                   NewPassword = dr.Response2};
            }
            else
            {
                return null;
            }
        }

        // Convenience method
        public async Task<string> GetNewPasswordTask(ContractDetailDTO contract, BatchLogDTO batchLog, string dialogText)
        {
            // Uses the Password layout, whose property 2 is the password field. A cancel is not
            // reported separately; the caller only gets the text from Response2.
            DialogResponse dr = await GetUserInputTask( QuestionType.Password, 
                                             contract, 
                                             batchLog,  
                                             dialogText,
                                             Guid.Empty);   
            return (dr != null) ? dr.Response2 : string.Empty;
        }

        // Convenience method
        public async Task<ContractCollection> SelectContractCollectionTask(ContractDetailDTO contract, BatchLogDTO batchLog, List<ContractCollection> contracts)
        {
            // Arguments are checked in this order: list, contract, batch log. Each failure is
            // logged as fatal before the ArgumentNullException is thrown, and an empty list is
            // treated the same as a null one.
            if(contracts == null || contracts.Count == 0) 
            { 
                await this._valnerelLogger.FatalTask(LogType.LogByBatchLogId, "Exception in SelectContractCollectionTask: Parameter of type List<ContractCollection> is mandatory!");
                throw new ArgumentNullException("contracts"); 
            }

            if(contract == null) 
            { 
                await this._valnerelLogger.FatalTask(LogType.LogByBatchLogId, "Exception in SelectContractCollectionTask: Parameter of type ContractDetailDTO is mandatory!");
                throw new ArgumentNullException("contract"); 
            }

            if(batchLog == null) 
            { 
                await this._valnerelLogger.FatalTask(LogType.LogByBatchLogId, "Exception in SelectContractCollectionTask: Parameter of type BatchLogDTO is mandatory!");
                throw new ArgumentNullException("batchLog"); 
            }

            string logGuid = Guid.NewGuid().ToString();

            ContractCollection selectedContractCollection = null;            
            
            ExceptionDispatchInfo capturedException = null;
            
            try
            {
                // Relies on the key of each choice item decoding through GetIndex to that item's
                // position in contracts.
                MetaXchangeDTO mx = MetaXchangeConverter.GetMetaXchange(contracts);
                
                MetaXchangeDTO response = await GetUserInputByValnerelIntraTask(mx, batchLog);

                // Only a pressed button other than this request's cancel button counts as a
                // selection. Missing button data or cancel leaves the result null.
                if((response.Buttons.Data != null) && (response.Buttons.Data.Key != mx.Buttons.Cancel.Key))
                {
                    // The choice item is found by _CHOICE_PROPERTY_NAME; a null choice, or one
                    // without data, is treated as no selection.
                    MetaDataSingleChoiceDTO choice = MetaXchangeConverter.GetMetaDataChoiceDto(response.MetaPage.Items, _CHOICE_PROPERTY_NAME);

                    if((choice != null) && (choice.Data != null))
                    {
                        // A negative index means no valid choice and leaves the result null. An
                        // index at or past the end of the list throws inside the try, and that
                        // exception is logged and rethrown.
                        short index = GetIndex(choice.Data.Key);

                        if(index >= 0)
                        {
                            selectedContractCollection = contracts[index];
                        }                 
                    }
                }
            }
            catch(Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            // Unlike the login helpers, this method logs failures and then rethrows them with
            // their original stack trace through ExceptionDispatchInfo.Throw.
            if (capturedException != null)
            {
                await this._valnerelLogger.FatalExceptionTask(LogType.LogByBatchLogId, capturedException.SourceException, "Exception in SelectContractCollection: ");
                capturedException.Throw();
            }

            // The exit trace writes empty strings when nothing was chosen.
            await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId, "Exit SelectContractCollection ContractCollection.Index = \"{0}\" ContractCollection.Value = \"{1}\"",
                                            (selectedContractCollection != null) ? selectedContractCollection.Index.ToString() : string.Empty,
                                            (selectedContractCollection != null) ? selectedContractCollection.Value : string.Empty);

            return selectedContractCollection;
        }

        // Convenience method
        public async Task<Token> SelectTokenTask(ContractDetailDTO contract, BatchLogDTO batchLog, List<Token> tokenList)
        {
            // Shows the tokens as a choice page and returns the chosen Token, or null on cancel or
            // no choice. Errors are logged and rethrown. There are no argument checks, so a null
            // batchLog or contract fails at the entry trace, before the try.
            ExceptionDispatchInfo capturedException = null;

            Token selectedToken = null;

            string logGuid = Guid.NewGuid().ToString();

            await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId,"LogGuid = \"{0}\" Entered SelectToken: BatchLogDTO.Id = \"{1}\" ContractDetailDTO.Id = \"{2}\"", logGuid, batchLog.Id, contract.Id);

            try
            {
                // Fixed page name and title with an empty label. The chosen item is then looked up
                // under _CHOICE_PROPERTY_NAME, as for contracts.
                MetaXchangeDTO mx = MetaXchangeConverter.GetMetaXchange(tokenList, "DirectNetTokenChoice", "Kommunikation - Wahl 'Token'", "");
                
                // Waits until the dialog is answered, canceled or polling ends. A missing response
                // throws, and this method logs and rethrows it.
                MetaXchangeDTO response = await GetUserInputByValnerelIntraTask(mx, batchLog);

                if((response.Buttons.Data != null) && (response.Buttons.Data.Key != mx.Buttons.Cancel.Key))
                {
                    MetaDataSingleChoiceDTO choice = MetaXchangeConverter.GetMetaDataChoiceDto(response.MetaPage.Items, _CHOICE_PROPERTY_NAME);

                    if((choice != null) && (choice.Data != null))
                    {
                        // Same decoding as for contracts: a key that decodes to 0 picks
                        // tokenList[0], and a negative result selects nothing.
                        int index = GetIndex(choice.Data.Key);

                        if(index >= 0)
                        {
                            selectedToken = tokenList[index];
                        }                 
                    }
                }
            }
            catch(Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null)
            {
                await this._valnerelLogger.FatalExceptionTask(LogType.LogByBatchLogId, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SelectToken: ",logGuid);
                capturedException.Throw();
            }

            await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId,"LogGuid = \"{0}\" Exit SelectToken:  Token.Index = \"{1}\" Token.Type = \"{2}\" Token.Value = \"{3}\"",
                                            logGuid,
                                            (selectedToken != null) ? selectedToken.Index.ToString() : string.Empty,
                                            (selectedToken != null) ? selectedToken.TokenType : string.Empty,
                                            (selectedToken != null) ? selectedToken.Value : string.Empty);

            return selectedToken;
        }

        // Convenience method
        public async Task<Token> SelectNumberTask(ContractDetailDTO contract, BatchLogDTO batchLog, List<Token> tokenList)
        {
            // Delegates to SelectTask with the phone number prompt as page name, an empty title
            // and the number label for the drop-down.
            return await SelectTask(contract, batchLog, tokenList, StringResource.PleaseSelectPhoneNumber, "", StringResource.Number);
        }

        // Convenience method
        public async Task<Token> SelectDeviceTask(ContractDetailDTO contract, BatchLogDTO batchLog, List<Token> tokenList)
        {
            // Same as SelectNumberTask, but with the device prompt and label.
            return await SelectTask(contract, batchLog, tokenList,  StringResource.PleaseSelectDevice,"", StringResource.Device);
        }

        public async Task<Token> SelectLoginTypeTask(ContractDetailDTO contract, BatchLogDTO batchLog, List<Token> tokenList)
        {
            // Same pattern, with the login type prompt and label.
            return await SelectTask(contract, batchLog, tokenList, StringResource.PleaseSelectLoginType, "", StringResource.LoginType);
        }

        /// <summary>
        /// Shared body of the three selection helpers above. It differs from SelectTokenTask in
        /// taking the page texts from the caller and in reading the choice under "TokenList"
        /// instead of _CHOICE_PROPERTY_NAME. It returns null on cancel or no choice, and logs and
        /// rethrows errors.
        /// </summary>
        private async Task<Token> SelectTask(ContractDetailDTO contract, BatchLogDTO batchLog, List<Token> tokenList, string pageName, string title, string dropDownLabel)
        {
            ExceptionDispatchInfo capturedException = null;

            Token selectedToken = null;

            string logGuid = Guid.NewGuid().ToString();

            // The log GUID ties the entry, exception and exit traces of one call together.
            await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId,"LogGuid = \"{0}\" Entered SelectTask: BatchLogDTO.Id = \"{1}\" ContractDetailDTO.Id = \"{2}\"", logGuid, batchLog.Id, contract.Id);

            try
            {
                MetaXchangeDTO mx = MetaXchangeConverter.GetMetaXchange(tokenList, pageName, title, dropDownLabel);
                
                MetaXchangeDTO response = await GetUserInputByValnerelIntraTask(mx, batchLog);

                if((response.Buttons.Data != null) && (response.Buttons.Data.Key != mx.Buttons.Cancel.Key))
                {
                    MetaDataSingleChoiceDTO choice = MetaXchangeConverter.GetMetaDataChoiceDto(response.MetaPage.Items, "TokenList");

                    if((choice != null) && (choice.Data != null))
                    {
                        int index = GetIndex(choice.Data.Key);

                        if(index >= 0)
                        {
                            selectedToken = tokenList[index];
                        }                 
                    }
                }
            }
            catch(Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null)
            {
                await this._valnerelLogger.FatalExceptionTask(LogType.LogByBatchLogId, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SelectToken: ",logGuid);
                capturedException.Throw();
            }

            await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId,"LogGuid = \"{0}\" Exit SelectTask:  Token.Index = \"{1}\" Token.Type = \"{2}\" Token.Value = \"{3}\"",
                                            logGuid,
                                            (selectedToken != null) ? selectedToken.Index.ToString() : string.Empty,
                                            (selectedToken != null) ? selectedToken.TokenType : string.Empty,
                                            (selectedToken != null) ? selectedToken.Value : string.Empty);

            return selectedToken;
        }

        /// <summary>
        /// Shows a confirmation page and returns true when any button other than the cancel key was
        /// pressed. hideCancelButton is only forwarded to GetConfirmationMetaXchange. A null
        /// batchLog is logged and rejected before any dialog is sent.
        /// </summary>
        public async Task<bool> GetConfirmationTask(BatchLogDTO batchLog, string title, string text, bool hideCancelButton=false)
        {
            if(batchLog == null) 
            { 
                await this._valnerelLogger.FatalTask(LogType.LogByBatchLogId, "Exception in GetConfirmationTask: Parameter of type BatchLogDTO is mandatory!");
                throw new ArgumentNullException("batchLog"); 
            }

            string logGuid = System.Guid.NewGuid().ToString();

            await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId, "LogGuid = \"{0}\" Entered GetConfirmationTask: BatchLogDTO.Id = \"{1}\"", logGuid, batchLog.Id);

            bool isConfirmed = false;

            ExceptionDispatchInfo capturedException = null;

            try
            {
                MetaXchangeDTO mx = MetaXchangeConverter.GetConfirmationMetaXchange(title, text, hideCancelButton);
                
                MetaXchangeDTO response = await GetUserInputByValnerelIntraTask(mx, batchLog);

                // Compared with the shared BUTTON_CANCEL_KEY rather than with the request's own
                // cancel item. A dialog that ends without button data also gives false.
                isConfirmed = (response.Buttons.Data != null) && (response.Buttons.Data.Key != MetaXchangeConverter.BUTTON_CANCEL_KEY);

        }
            catch(Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null)
            {
                await this._valnerelLogger.FatalExceptionTask(LogType.LogByBatchLogId, capturedException.SourceException, "LogGuid = \"{0}\" Exception in GetConfirmationTask: ",logGuid);
                capturedException.Throw();
            }

            await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId,"LogGuid = \"{0}\" Exit GetConfirmationTask",logGuid);

            return isConfirmed;
        }

        // convenience method 
        public async Task<ChallengeUserInput> GetPhotoTanChallenge(LogType logType,
                                        IHelperManager specificPlatform,
                                        string challenge, 
                                        string fileName,
                                        ContractDetailDTO contract,
                                        BatchLogItemDTO batchLogItem,
                                        BatchLogDTO batchLogDto)
        {
            // Writes the challenge image and then asks the user for the response, returned as a
            // ChallengeUserInput. Returns null when CreateSecureSignFileTask yields Guid.Empty.
            ChallengeUserInput eCodeRes = null;
            
            Guid imageFileId = await CreateSecureSignFileTask(logType, specificPlatform, challenge, contract, batchLogItem);

            // CompareTo returns 0 only for an equal Guid, so this tests for a non-empty file id.
            if(imageFileId.CompareTo(Guid.Empty)!= 0)
            {
                eCodeRes = await GetChallengeUserInput(batchLogDto, imageFileId, contract.Number, false);
            }

            return eCodeRes;

        }

        /// <summary>
        /// Registers an empty temporary file with the service, decodes the Base64 challenge into
        /// it, tells the service it was updated, and returns the file id. The order matters: the id
        /// is needed to ask for the path, and UpdateFile follows the write. The write result is
        /// only logged, so UpdateFile runs and the id is returned even when the write failed.
        /// </summary>
        protected async Task<Guid> CreateSecureSignFileTask(LogType logType,
                                        IHelperManager specificPlatform,
                                        string challenge, 
                                        ContractDetailDTO contract,
                                        BatchLogItemDTO batchLogItem)
        {
            // imageFileName
            string imageFileName = "SecureSign.000.png";

            await this._valnerelLogger.DebugTask(logType, "Call ValnerelIntraService.CreateEmptyFile: Contract.Id = \"{0}\" batchLogItem.Id = \"{1}\" FileName = \"{2}\"", contract.Id, batchLogItem.Id, imageFileName);
            
            // The same name and directory are passed for both pairs of file arguments, together
            // with the "PTAN" marker and the TmpFile purpose.
            Guid imageFileId = await this._valnerelIntra.CreateEmptyFile(contract.Id,
                                                                    batchLogItem.Id,
                                                                    imageFileName,
                                                                    @"c:\tmpData\",
                                                                    imageFileName,
                                                                    @"c:\tmpData\",
                                                                    "PTAN",
                                                                    FilePurposeDTO.TmpFile);

            await this._valnerelLogger.DebugTask(logType, "ValnerelIntraService.CreateEmptyFile returned: ImageFileId = \"{0}\"", imageFileId);
           
            await this._valnerelLogger.DebugTask(logType, "Call ValnerelIntraService.GetFilePath");
            
            string imageFullPath = await this._valnerelIntra.GetFilePath(imageFileId);

            await this._valnerelLogger.DebugTask(logType, "ValnerelIntraService.GetFilePath returned: ImageFullPath = \"{0}\"", imageFullPath);

            // Convert.FromBase64String throws FormatException for text that is not valid Base64.
            // Nothing here catches it, so it reaches the caller after the empty file has already
            // been registered.
            byte[] data = Convert.FromBase64String(challenge);
           
            // A new FileManager is built for each call from the platform helper, service, logger
            // and log type.
            FileManager fileManager = new FileManager(specificPlatform, this._valnerelIntra, this._valnerelLogger, logType);
            
            bool isWritten = await fileManager.Write2File(imageFullPath, data);

            await this._valnerelLogger.DebugTask(logType, "Write piktogramm into file: IsWritten = \"{0}\"", isWritten);

            await this._valnerelLogger.DebugTask(logType, "Call ValnerelIntraService.UpdateFile");

            await this._valnerelIntra.UpdateFile(imageFileId);   
            
            return imageFileId;
        }


        /// <summary>
        /// Runs the image dialog and turns its outcome into an ExeResult: fatal error when there is
        /// no response, terminate on cancel, and continue with the typed code otherwise.
        /// </summary>
        protected async Task<ChallengeUserInput> GetChallengeUserInput(BatchLogDTO _batchLogDto, Guid imageFileId, string number, bool isSignature)
        {
            ChallengeUserInput ret = new ChallengeUserInput(); 

            // Each return path below fills Status, ResultCode and ResultDescription on this
            // object.
            ret.ExeResult = new Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.ExeResult();

            // Convert the information in the function arguments to the DTOs requested by the DialogService methods
            MetaXchangeDTO mxRequest = await GetMetaXchange4ChallengeDialog(string.Empty, isSignature, imageFileId);

            // This call throws when no response is stored at the end of its polling, so that
            // failure propagates to the caller instead of producing a result.
            MetaXchangeDTO mxResponse = await GetUserInputByValnerelIntraTask(mxRequest, _batchLogDto);

            // Check for backgroundworker event first.
            if(!_backgroundCloseDialog)
            {
                // User closed the dialog without input.
                if(mxResponse == null)
                {
                    // Result code 99 is shared with the cancel case below, so only Status tells
                    // the two apart.
                    ret.ExeResult.Status = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.ExeStatus.IspFatalError;
                    ret.ExeResult.Result.ResultCode = 99;
                    ret.ExeResult.Result.ResultDescription = "Dialog returned NULL";

                    return ret;
                }

                // The cancel button was pressed or the user closed the dialog.
                if(mxResponse.Buttons.Data == null || mxResponse.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY)
                {
                    ret.ExeResult.Status = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.ExeStatus.IspTerminate;
                    ret.ExeResult.Result.ResultCode = 99;
                    ret.ExeResult.Result.ResultDescription = "172*Session cancelled by the user.";

                    return ret;
                }

                string challengeResponse = String.Empty;

                // The out value stays empty when the page has no challenge field.
                GetDialogResponse4Challenge(mxResponse, out challengeResponse);

                // Continue with code 0 and the entered text in ResponseCode; an empty field still
                // gives Continue, with an empty code.
                ret.ExeResult.Status = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.ExeStatus.IspContinue;
                ret.ExeResult.Result.ResultCode = 0;
                ret.ExeResult.Result.ResultDescription = "Challange received from dialog.";
                ret.ResponseCode = challengeResponse;

                return ret;
                
            }

            return ret;
                     
        }   


        /// <summary>
        /// Reads the challenge input field back by the property name that
        /// GetPageItems4ChallangeDialog gave it.
        /// </summary>
        private void GetDialogResponse4Challenge(MetaXchangeDTO mxResponse, out String challengeResponse)
        {
            challengeResponse = String.Empty;

            MetaDataStringDTO metaData = MetaXchangeConverter.GetMetaDataStringDTO(mxResponse.MetaPage.Items, _CHALLENGE_RESPONSE_PROP_TYPE);

            if(metaData != null)
            {
                challengeResponse = metaData.Data;
            }
            
        }

        /// <summary>
        /// Builds the Cronto page. Cancel is added first and set as the cancel item; OK is added
        /// second and set as the default. The cancel item carries BUTTON_CANCEL_KEY, which is the
        /// key GetChallengeUserInput compares against.
        /// </summary>
        async Task<MetaXchangeDTO> GetMetaXchange4ChallengeDialog(string contractNumber, bool isSignature, Guid imageId)
        {
            MetaXchangeDTO mx = new MetaXchangeDTO();

            mx.MetaPage = new MetaDataPageDTO();
            mx.MetaPage.PageName = "Cronto";
            mx.MetaPage.Title = "Cronto";

            mx.Buttons = new MetaDataButtonsDTO();
            mx.Buttons.Items = new List<MetaDataChoiceDTO.Item>();

            MetaDataChoiceDTO.Item item = new MetaDataChoiceDTO.Item();
                item.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
                item.Name = StringResource.CancelDialogText;
                mx.Buttons.Items.Add(item);
                mx.Buttons.Cancel = item;
            
            item = new MetaDataChoiceDTO.Item();
                item.Key = MetaXchangeConverter.BUTTON_OK_KEY;
                item.Name = "OK";
                mx.Buttons.Items.Add(item);
                mx.Buttons.Default = item;

            // Awaited because the image item needs its file path from the service.
            mx.MetaPage.Items = await GetPageItems4ChallangeDialog(imageId, contractNumber, isSignature);

            return mx;
        }

        /// <summary>
        /// Three page items in display order: the read-only image, the required code input field,
        /// and a plain label with the scanning instruction.
        /// </summary>
        async Task<List<MetaDataBaseDTO>> GetPageItems4ChallangeDialog(Guid imageFileId, string contractNumber, bool isSignature)
        {
            List<MetaDataBaseDTO> pageItems = new List<MetaDataBaseDTO>();

            // Define image element
            MetaDataImageDTO crontoPng = new MetaDataImageDTO();
            crontoPng.IsReadOnly = true;
            // The label holds the full file path from the service, and ImageFile carries the id
            // alongside it.
            crontoPng.Label = await ValnerelIntraService.GetFilePath(imageFileId);
            crontoPng.PropertyName = "PhotoTanMosaic";
            crontoPng.ImageFile = imageFileId;

            pageItems.Add(crontoPng);
            
            // Challenge-Response input field
            pageItems.Add(   new  MetaDataStringDTO { PropertyName = _CHALLENGE_RESPONSE_PROP_TYPE,
                                            Label = StringResource.TORLEVEX_EnterCode,
                                            IsReadOnly = false,
                                            IsOptional = false});

            // Label, to display the Gif
            pageItems.Add(   new  MetaDataBaseDTO() { Label = StringResource.TORLEVEX_ScanCronto});

            return pageItems;
        }

        /// <summary>
        /// Shared core for the credential and code methods. It validates the inputs, builds the
        /// layout, runs the dialog and converts the answer. A cancel or closed dialog gives a
        /// DialogResponse with only IsCanceled set; exceptions are logged and rethrown.
        /// </summary>
        private async Task<DialogResponse> GetUserInputTask(QuestionType questionType, 
                                                       ContractDetailDTO contract, 
                                                       BatchLogDTO batchLog,  
                                                       string partnerMessage,
                                                       Guid imageFileId)
        {
            // Each check logs a fatal entry before throwing. The AuthMethod check is needed
            // because GetDialogData reads contract.AuthMethod.Type.
            if(contract == null) 
            { 
                await this._valnerelLogger.FatalTask(LogType.LogByBatchLogId, "Exception in GetUserInputTask: Parameter of type ContractDetailDTO is mandatory!");
                throw new ArgumentNullException("contract"); 
            }

            if(batchLog == null) 
            { 
                await this._valnerelLogger.FatalTask(LogType.LogByBatchLogId, "Exception in GetUserInputTask: Parameter of type BatchLogDTO is mandatory!");
                throw new ArgumentNullException("batchLog"); 
            }

            if(contract.AuthMethod == null)
            {
                await this._valnerelLogger.FatalTask(LogType.LogByBatchLogId, "Exception in GetUserInputTask: Parameter of type AuthenticationMethodDTO is mandatory!");
                throw new ArgumentNullException();
            }

            await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId,"Entered GetUserInputTask: BatchLogDTO.Id = \"{0}\" ContractDetailDTO.Id = \"{1}\" AuthModeDTO = \"{2}\" AuthenticationType = \"{3}\"", 
                                            batchLog.Id, 
                                            contract.Id,
                                            (contract.AuthMethod != null) ? contract.AuthMethod.Type.ToString() : String.Empty,
                                            questionType);

            DialogResponse dialogResponse = null;

            ExceptionDispatchInfo capturedException = null;
            
            try
            {
                // Only PhotoTan gets the image-aware overload, which also sets ImageFileId and the
                // image path. For every other layout, imageFileId is ignored.
                DialogView dialogData = (questionType == QuestionType.PhotoTan) 
                    ? GetDialogData(questionType, contract.AuthMethod.Type, imageFileId) 
                    : GetDialogData(questionType, contract.AuthMethod.Type);

                MetaXchangeDTO mx = MetaXchangeConverter.GetMetaXchange(questionType, dialogData, partnerMessage);

                // Goes through the batch log overload, which uses batchLog.Id for the stored
                // request.
                MetaXchangeDTO response = await GetUserInputByValnerelIntraTask(mx, batchLog);

                // Missing button data counts as cancel, matching the check inside
                // GetUserInputByValnerelIntraTask.
                if((response.Buttons.Data == null) || (response.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY))
                {
                    dialogResponse = new DialogResponse();
                    dialogResponse.IsCanceled = true;
                }
                else
                {
                    // Values are read back by the property names recorded in dialogData, so the
                    // same DialogView must be used to build the page and to read it.
                    dialogResponse = GetDialogResponse(dialogData, response);
                }
            }
            catch(Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null)
            {
                await this._valnerelLogger.FatalExceptionTask(LogType.LogByBatchLogId, capturedException.SourceException, "Exception in GetUserInputTask: ");
                capturedException.Throw();
            }

            await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId,"Exit GetUserInputTask");

            return dialogResponse;
        }

        /// <summary>
        /// Convenience overload that passes batchLog.Id on, so batchLog must not be null.
        /// </summary>
        public async Task<MetaXchangeDTO> GetUserInputByValnerelIntraTask(MetaXchangeDTO metaXchangeRequest, 
                                                                     BatchLogDTO batchLog,
                                                                     EvvizaNetDialogManager safeLogging = null)
        {
            MetaXchangeDTO response = await GetUserInputByValnerelIntraTask(metaXchangeRequest, batchLog.Id, safeLogging);

            return response;
        }

        /// <summary>
        /// Stores the request with NeedUserInput, then polls GetUserInput for the answer. It
        /// returns the last stored response, which may be a cancel. It throws when nothing is
        /// stored at all, and logs and rethrows any service exception.
        /// </summary>
        public async Task<MetaXchangeDTO> GetUserInputByValnerelIntraTask(MetaXchangeDTO metaXchangeRequest, 
                                                                     Guid batchLogId,                                        
                                                                     EvvizaNetDialogManager safeLogging = null)
        {
            MetaXchangeDTO metaXchangeResponse = null;

            ExceptionDispatchInfo capturedException = null;

            string logGuid = Guid.NewGuid().ToString();
            String logGeneralDir = "Global\\";
            // The name combines the batch log id with a fresh GUID, so two waits on the same batch
            // log never share a semaphore. The "Global\" prefix places the name in the Windows
            // global namespace.
            String logOperationDir = batchLogId.ToString() + Guid.NewGuid().ToString();
            String logPath = logGeneralDir + logOperationDir;

            // Created with count 0 and maximum 1, so WaitOne blocks until something releases it or
            // the timeout expires.
            System.Threading.Semaphore sem = new System.Threading.Semaphore(0,1,logPath,out bool logResult);
           
            try
            {
                metaXchangeResponse = null;

                // Put dialog request into database ...
                await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId, "BatchLogDTO.Id = \"{0}\" Call ValnerelIntraService.NeedUserInput", batchLogId);

                // The semaphore name travels with the request, so whoever receives it can open the
                // same named semaphore and release it to end the wait below early.
                await this._valnerelIntra.NeedUserInput(batchLogId, metaXchangeRequest.MetaPage, metaXchangeRequest.Buttons, logPath);

                // Local DateTime.Now is the clock for the four-minute limit.
                DateTime startTime = DateTime.Now;

                // wait for user input. Response is in the database as well...
                //
                // Hanling of cancelling dialogs: The dialog in InSite has an explicit number of
                // seconds to answer. After the time duration has expired the dialog will close.
                //
                // The client will poll the database for a response instead of waiting. The additional timeout
                // in the database has to be persistant as well, i.e. it must be stored in the databse. Otherwise
                // a client crash would mean, that the dialog remains active after the timeout was expired.
                //
                // The setup of 4 takes the setup of inSite into account, i.e. the dialog will be closed by inSite,
                // and within 4 minutes from now (count of the response timeout from the user request), this code 
                // is polling for a response from the dialog.
                while(startTime.AddMinutes(4) > DateTime.Now && !sem.WaitOne(2500))
                {
                    metaXchangeResponse = await this._valnerelIntra.GetUserInput(batchLogId);
                    
                    // Null-conditional access tolerates a null response or null Buttons. Only a
                    // pressed button counts as an answer, so a stored page without a button keeps
                    // the loop going.
                    if(metaXchangeResponse?.Buttons?.Data != null)
                    {
                        break;
                    }

                    // keep on waiting for the response...
                }

                await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId, "BatchLogDTO.Id = \"{0}\" Call ValnerelIntraService.GetUserInput", batchLogId);
                // Read once more after the loop, whatever ended it, so the returned value is the
                // latest stored state even after a semaphore release or a timeout.
                metaXchangeResponse = await this._valnerelIntra.GetUserInput(batchLogId);
            }
            catch(Exception ex)
            {
                capturedException = ExceptionDispatchInfo.Capture(ex);
            }

            if (capturedException != null)
            {
                await this._valnerelLogger.FatalExceptionTask(LogType.LogByBatchLogId, capturedException.SourceException, "Exception in GetUserInputByValnerelIntraTask: ");
                capturedException.Throw();
            }
            
            // No stored response at all is an error. A stored response without button data is
            // returned, and callers treat it as a cancel.
            if(metaXchangeResponse == null)
            {
                await this._valnerelLogger.FatalTask(LogType.LogByBatchLogId, "Exception in GetUserInputByValnerelIntraTask: No user input received!");
                throw new Exception("No user input received!");
            }
            else if(metaXchangeResponse.Buttons.Data == null || metaXchangeResponse.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY)
            {
                await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId, "The dialog was either canceled or forcebly closed by a background thread");
            }
            else
            {
                await this._valnerelLogger.DebugTask(LogType.LogByBatchLogId, "User input received!");
            }

            return metaXchangeResponse;
        }
        

        /// <summary>
        /// Recovers a list position from a choice key. Bytes 6 and 7 of ToByteArray form a 16-bit
        /// value in the machine byte order used by BitConverter, and 200 is subtracted. Example on
        /// a little-endian machine: bytes 0xCB and 0x00 give 203, so the index is 3. Any value
        /// below 200 gives a negative index, which callers treat as no choice.
        /// </summary>
        public static short GetIndex(Guid key)
        {
            byte[] xx = key.ToByteArray();

            return (short)(System.BitConverter.ToInt16(new byte[] { xx[6], xx[7] }, 0) - 200);
        }
        

        /// <summary>
        /// Starts from a default layout with one field and three text properties defined, then lets
        /// each case override count, names, types and labels. Question types without a case keep
        /// the defaults. Property 3 stays Text in every case, so its answer is always read as a
        /// string.
        /// </summary>
        private DialogView GetDialogData(QuestionType questionType, AuthModeDTO contractAuthMode)
        {
            DialogView dialogView = new DialogView();

            dialogView.ParametersCount = 1;
            dialogView.PageName = "Login";
            dialogView.PageTitle = StringResource.CommunicationLoginPageTitle;

            // Property 1
            dialogView.Param1Semantic = "Contractnumber";
            dialogView.Property1Name = "txtP1";
            dialogView.Property1Type = MetaDataItemType.Text;
            dialogView.Property1Label = StringResource.ContractDialogText;
            dialogView.Property1SndLabel = StringResource.ConfirmationPasswordDialogView;
            
            // Property 2
            dialogView.Param2Semantic = "Password";
            dialogView.Property2Name = "txtP2";
            dialogView.Property2Type = MetaDataItemType.Text;
            dialogView.Property2Label = StringResource.PasswordDialogView;
            dialogView.Property2SndLabel = StringResource.ConfirmationPasswordDialogView;
            
            // Property 3
            dialogView.Param3Semantic = "BenutzerId(E-Finance)";
            dialogView.Property3Name = "txtP3";
            dialogView.Property3Type = MetaDataItemType.Text;
            dialogView.Property3Label = StringResource.UserIdentificationDialogView;
            dialogView.Property3SndLabel = "-";
            dialogView.IsProperty3Required = false;

            switch(questionType)
            {
                #region ContractAndPasswordAndNextPos

                // Three fields: the contract number as text under "txtP1", the password without
                // confirmation under "pwdP2", and the required code as text under "txtB3". Callers
                // map slots 1 to 3 to contract, password and code.
                case QuestionType.ContractAndPasswordAndNextPos:
                {
                    dialogView.ParametersCount = 3;
                    dialogView.PageName = "Login";
                    dialogView.PageTitle = StringResource.CommunicationLoginPageTitle;

                    // Property 1
                    dialogView.Param1Semantic = "Contractnumber";
                    dialogView.Property1Label = StringResource.ContractDialogText;
                    
                    // Property 2
                    dialogView.Param2Semantic = "Password";
                    dialogView.Property2Label = StringResource.PasswordDialogView;
                    dialogView.Property2Type = MetaDataItemType.PasswordWithoutConfirm;
                    dialogView.Property2Name = "pwdP2";
                    
                    // Property 3
                    dialogView.Param3Semantic = "Next Streichlisten-Code";
                    dialogView.Property3Name = "txtB3";
                    dialogView.IsProperty3Required = true;
                    dialogView.Property3Label = StringResource.NextCodeDialogView;

                    break;
                }
                #endregion

                #region PasswordAndNextPos

                // Two fields: the password under "pwd" in property 1, and the code as text under
                // "txtB2" in property 2. Property 3 keeps its defaults.
                case QuestionType.PasswordAndNextPos:
                {
                    dialogView.ParametersCount = 2;
                    dialogView.PageName = "Login";
                    dialogView.PageTitle = StringResource.CommunicationLoginPageTitle;

                    // Property 1
                    dialogView.Param1Semantic = "Password";
                    dialogView.Property1Name = "pwd";   // tag_p1
                    dialogView.Property1Label = StringResource.PasswordDialogView;
                    dialogView.Property1Type = MetaDataItemType.PasswordWithoutConfirm;
                    
                    // Property 2
                    dialogView.Param2Semantic = "Next Streichlisten-Code";
                    dialogView.Property2Label = StringResource.NextCodeDialogView;
                    dialogView.Property2Name = "txtB2";

                    break;
                }
                #endregion

                #region ContractAndPasswordAndUserId

                // Like the contract, password and code layout, but the third field is an optional
                // user id.
                case QuestionType.ContractAndPasswordAndUserId:
                {
                    dialogView.ParametersCount = 3;
                    dialogView.PageName = "Login";
                    dialogView.PageTitle = StringResource.CommunicationLoginPageTitle;

                    // Property 1
                    dialogView.Param1Semantic = "Contractnumber";
                    dialogView.Property1Label = StringResource.ContractDialogText;

                    // Property 2
                    dialogView.Param2Semantic = "Password";
                    dialogView.Property2Label = StringResource.PasswordDialogView;
                    dialogView.Property2Type = MetaDataItemType.PasswordWithoutConfirm;
                    dialogView.Property2Name = "pwdP2";

                    // Property 3
                    dialogView.Param3Semantic = "BenutzerId";
                    dialogView.Property3Name = "txtB3";
                    dialogView.IsProperty3Required = false;
                    dialogView.Property3Label = StringResource.UserIdentificationDialogView;

                    break;
                }
                #endregion

                #region PasswordAndUserId

                // Password in property 1, user id as text in property 2; the callers read them in
                // that order.
                case QuestionType.PasswordAndUserId:
                {
                    dialogView.ParametersCount = 2;
                    dialogView.PageName = "Login";
                    dialogView.PageTitle = StringResource.CommunicationLoginPageTitle;

                    // Property 1
                    dialogView.Param1Semantic = "Password";
                    dialogView.Property1Name = "pwd";   // tag_p1
                    dialogView.Property1Label = StringResource.PasswordDialogView;
                    dialogView.Property1Type = MetaDataItemType.PasswordWithoutConfirm;
                    
                    // Property 2
                    dialogView.Param2Semantic = "Benutzer-Id";
                    dialogView.Property2Label = StringResource.UserIdentificationDialogView;
                    dialogView.Property2Name = "txtB2";

                    break;
                }
                #endregion

                #region ContractAndPassword

                // Contract number as text in property 1 and password under "pwdP2" in property 2.
                case QuestionType.ContractAndPassword:
                {
                    dialogView.ParametersCount = 2;
                    dialogView.PageName = "Login";
                    dialogView.PageTitle = StringResource.CommunicationLoginPageTitle;

                    // Property 1
                    dialogView.Param1Semantic = "Contractnumber";
                    dialogView.Property1Label = StringResource.ContractDialogText;

                    // Property 2
                    dialogView.Param2Semantic = "Password";
                    dialogView.Property2Label = StringResource.PasswordDialogView;
                    dialogView.Property2Type = MetaDataItemType.PasswordWithoutConfirm;
                    dialogView.Property2Name = "pwdP2";

                    break;
                }
                #endregion

                #region MatrixAndPasswordAndPassword

                // Both new-password layouts ask for a code in property 1 and a new password with
                // confirmation in property 2. Only the label of property 1 depends on the question
                // type.
                case QuestionType.SmsTanAndNewPassword:
                case QuestionType.MatrixAndNewPassword:
                {
                    dialogView.ParametersCount = 2;
                    dialogView.PageName = "Login";
                    dialogView.PageTitle = StringResource.CommunicationLoginPageTitle;

                    // Property 1
                    dialogView.Param1Semantic = "Matrix-Code/mTan";
                    dialogView.Property1Label = questionType == QuestionType.SmsTanAndNewPassword ? "mTAN / SMS TAN" : StringResource.MatrixCodeDialogView;

                    // Property 2
                    dialogView.Param2Semantic = "New Password";
                    dialogView.Property2Label = StringResource.NewPasswordDialogView;
                    dialogView.Property2Type = MetaDataItemType.PasswordWithConfirm;
                    dialogView.Property2Name = "pwdP2";                    

                    break;
                }
                #endregion

                #region MatrixAndPasswordAndPassword

                // Single-input layouts: property 1 is marked unused, and the code is read from
                // property 2, which keeps the default text type and the name "txtP2". The label
                // depends on the contract's auth mode. Example: SmsTan with a mode other than
                // ChipTanPhotoTan or CrontoTan gets "mTAN / SMS TAN", while StringList gets the
                // code label.
                case QuestionType.MatrixTan:
                case QuestionType.SmsTan:
                case QuestionType.StringList:
                case QuestionType.PhotoTan:
                {
                    // tag_anzfelder=1
                    // tag_p1=not used
                    // tag_t1=-
                    // tag_p2=Response/Code
                    // tag_t2=Code
                    dialogView.ParametersCount = 1;
                    dialogView.PageName = "Login";
                    dialogView.PageTitle = StringResource.CommunicationLoginPageTitle;

                    // Property 1
                    dialogView.Param1Semantic = "[not used]";
                    dialogView.Property1Label = "-";

                    // Property 2
                    if(contractAuthMode == AuthModeDTO.ChipTanPhotoTan)
                    {
                        dialogView.Param2Semantic = "Code/Response";
                        dialogView.Property2Label = StringResource.CodeDialogText;
                    }
                    else if (contractAuthMode == AuthModeDTO.CrontoTan)
                    {
                        // CrontoTan sets the field count to 0 while still defining the label of
                        // property 2.
                        dialogView.ParametersCount = 0;
                        dialogView.Param2Semantic = "Code/Cronto App Response";
                        dialogView.Property2Label = StringResource.CodeDialogText;
                    }
                    else
                    {
                        dialogView.Param2Semantic = "Matrix-Code/mTan";
                        
                        if(questionType == QuestionType.StringList)
                        {
                            dialogView.Property2Label = StringResource.CodeDialogText;
                        }
                        else
                        {
                            dialogView.Property2Label = (questionType == QuestionType.SmsTan) ? "mTAN / SMS TAN" : StringResource.MatrixCodeDialogView;    
                        }                        
                    }                                        

                    break;
                }
                #endregion

                #region Password

                // Password only, in property 2 under "pwdP2". Property 1 is marked unused, which
                // is why callers read the password from Response2.
                case QuestionType.Password:
                {
                    dialogView.ParametersCount = 1;
                    dialogView.PageName = "Login";
                    dialogView.PageTitle = StringResource.CommunicationLoginPageTitle;

                    // Property 1
                    dialogView.Param1Semantic = "[not used]";
                    dialogView.Property1Label = "-";                      // not used

                    // Property 2
                    dialogView.Param2Semantic = "Password";
                    dialogView.Property2Label = StringResource.PasswordDialogView;
                    dialogView.Property2Type = MetaDataItemType.PasswordWithoutConfirm;
                    dialogView.Property2Name = "pwdP2";

                    break;
                }
                #endregion
            }

            return dialogView;
        }
      
        /// <summary>
        /// Adds the image to the layout, for PhotoTan only. Task.Run(...).Wait() blocks the current
        /// thread until the path arrives. A failure comes out wrapped in an AggregateException,
        /// which GetUserInputTask logs and rethrows.
        /// </summary>
        private DialogView GetDialogData(QuestionType questionType, AuthModeDTO contractAuthMode, Guid imageFileId)
        {
            DialogView dialogView = GetDialogData(questionType, contractAuthMode);

            if (questionType == QuestionType.PhotoTan)
            {
                dialogView.ImageFileId = imageFileId;
                // The file path is placed in the label of the third property.
                Task.Run(async () => dialogView.Property3Label = await ValnerelIntraService.GetFilePath(imageFileId)).Wait();
            }
                
            return dialogView;
        }
        
        /// <summary>
        /// For each of the three properties, reads a password item when the layout typed it as a
        /// password, and a string item otherwise, using the property name from dialogData. Password
        /// items are read without a null check, so the page must contain them. A missing string
        /// item leaves that slot unset.
        /// </summary>
        private DialogResponse GetDialogResponse(DialogView dialogData, MetaXchangeDTO mx)
        {
            DialogResponse dialogResponse = new DialogResponse();

            // Property 1
            if((dialogData.Property1Type == MetaDataItemType.PasswordWithConfirm) || 
                (dialogData.Property1Type == MetaDataItemType.PasswordWithoutConfirm))
            {
                MetaDataPasswordDTO dataPwd1 = 
                    MetaXchangeConverter.GetMetaDataPasswordDTO(mx.MetaPage.Items, dialogData.Property1Name);

               dialogResponse.Response1 = dataPwd1.Data;
            }
            else
            {
                MetaDataStringDTO data1 = 
                    MetaXchangeConverter.GetMetaDataStringDTO(mx.MetaPage.Items, dialogData.Property1Name);

                if(data1 != null)
                {
                    dialogResponse.Response1 = data1.Data;
                }
            }

            // Property 2
            if((dialogData.Property2Type == MetaDataItemType.PasswordWithConfirm) || 
                (dialogData.Property2Type == MetaDataItemType.PasswordWithoutConfirm))
            {
                MetaDataPasswordDTO dataPwd2 = 
                    MetaXchangeConverter.GetMetaDataPasswordDTO(mx.MetaPage.Items, dialogData.Property2Name);

                dialogResponse.Response2 = dataPwd2.Data;
            }
            else
            {
                MetaDataStringDTO data2 = MetaXchangeConverter.GetMetaDataStringDTO(mx.MetaPage.Items, dialogData.Property2Name);

                if(data2 != null)
                {
                    dialogResponse.Response2 = data2.Data;
                }                
            }

            // Property 3
            if((dialogData.Property3Type == MetaDataItemType.PasswordWithConfirm) || 
                (dialogData.Property3Type == MetaDataItemType.PasswordWithoutConfirm))
            {
                MetaDataPasswordDTO dataPwd3 = 
                    MetaXchangeConverter.GetMetaDataPasswordDTO(mx.MetaPage.Items, dialogData.Property3Name);

                dialogResponse.Response3 = dataPwd3.Data;
            }
            else
            {
                MetaDataStringDTO data3 = MetaXchangeConverter.GetMetaDataStringDTO(mx.MetaPage.Items, dialogData.Property3Name);
                
                if(data3 != null)
                {
                    dialogResponse.Response3 = data3.Data;
                }
            }

            return dialogResponse;   
        }
        
        /// <summary>
        /// Log messages go to the given EvvizaNetDialogManager when one is supplied. Otherwise they go
        /// to the regular logger at debug level.
        /// </summary>
        private async Task _threadSafeLog(EvvizaNetDialogManager safeLogger, LogType logType, String message, params object[] args)
        {
            // The message and its arguments are forwarded unchanged to whichever target is chosen.
            if(safeLogger == null)
            {
                await this._valnerelLogger.DebugTask(logType, message, args);
            }
            else
            {
                await safeLogger.ThreadSafeLog(logType, message, args);
            }
        }




    }

}
