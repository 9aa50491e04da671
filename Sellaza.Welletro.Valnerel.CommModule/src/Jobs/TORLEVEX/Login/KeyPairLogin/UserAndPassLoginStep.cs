/*
 * Performs the user-name and password step of a chained login by posting the contract number and
 * password as JSON to a fixed path under the manager's base URL. When the server answers 200 and
 * names SELECTION_REQUIRED as the next step, it returns the device-token selection step. Otherwise
 * it returns null. A reply it cannot use, or an exception while sending, is passed to the
 * manager's processGeneralError.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login.KeyPairLogin
{
    using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
    using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
    using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
    using Newtonsoft.Json;
    using System;
    using System.Net;
    using System.Threading.Tasks;
    using XHelper.ServiceContracts.Data;

    public class UserAndPassLoginStep : KeyPairLoginStepBase
    {
        /// <summary>
        /// Copied from the contract number when the step is constructed, so later changes to the
        /// contract are not seen by this step.
        /// </summary>
        public string _username;

        /// <summary>
        /// Copied from the contract password at construction time, like _username.
        /// </summary>
        public string _password;

        public UserAndPassLoginStep(KeyPairLoginManager kpLoginManager) : base(kpLoginManager)
        {
            _actionUrl = "/login/thirdparty/authentication/password/check/";
            _username = kpLoginManager.TORLEVEXContract.Contract.Number;
            _password = kpLoginManager.TORLEVEXContract.Password;
        }

        public override ILoginStep GetNextStep() => new DeviceTokenSelectLoginStep(_manager);

        public override async Task<ILoginStep> ExecuteStep()
        {
            ILoginStep loginStep = null;
            var requestParams = new TORLEVEXParams();
            // _actionUrl is a path, so the manager's BaseUrl must supply scheme and host.
            var url = _manager.BaseUrl + _actionUrl;
            var reqBodyStr = JsonConvert.SerializeObject(new LoginRequest { username = _username, password = _password });
            XHttpWebRequestPar webRequest = TORLEVEXJob.CreateHttpRequest(HttpMethod.POST, url, null, reqBodyStr, requestParams);
            try
            {
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "UserAndPassLoginStep, url={0} ", url);
                var response = await _manager.HelperManager.HttpWebRequest.PostWithCustomHttpCodes(webRequest, true);
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "Response from the server, status = {0}, response ={1}", response.StatusCode.ToString(), response.XmlData);
                // Any status other than 200 is only written to the debug log above. No error is
                // reported and the step returns null.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // A reply without the expected data.attributes structure throws here, and the
                    // catch below reports it as a general error.
                    var nextAuth = JsonConvert.DeserializeObject<LoginResponse>(response.XmlData).data.attributes.nextAuthStep;
                    // Any other next step, or none at all, is reported as an error and leaves
                    // loginStep null.
                    if (!string.IsNullOrEmpty(nextAuth) && nextAuth == "SELECTION_REQUIRED")
                    {
                        loginStep = GetNextStep();
                    }
                    else
                    {
                        await _manager.processGeneralError("Error in deserialize / process response in UserAndPassLoginStep, response was :" + response.XmlData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; after reporting, the step returns null like the
                // other failure paths.
                await _manager.processGeneralError("UserAndPassLoginStep - Sending a request caused an exception ", ex);
            }
            return loginStep;
        }

        public override Response ExecuteWebMethod()
        {
            throw new NotImplementedException();
        }
    }
}
