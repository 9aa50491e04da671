/*
 * Chooses the DEVICE_TOKEN option in the third-party login by posting an empty body to that
 * option's select endpoint. A 200 response whose data.attributes.nextAuthStep is
 * DEVICE_TOKEN_RESPONSE_REQUIRED hands on to KeyPairChallengeStep, which fetches the challenge to
 * sign. Any other outcome returns null, which ends KeyPairLoginManager's step loop with a login
 * error.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using System;
using System.Linq;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login.KeyPairLogin
{
    public class DeviceTokenSelectLoginStep : KeyPairLoginStepBase
    {
        public DeviceTokenSelectLoginStep(KeyPairLoginManager keyPairLoginManager)
            : base(keyPairLoginManager)
        {
            _actionUrl = "/login/thirdparty/authentication/selection/options/DEVICE_TOKEN/select";
        }

        public override async Task<ILoginStep> ExecuteStep()
        {
            ILoginStep loginStep_ = null;
            TORLEVEXParams params_ = new TORLEVEXParams();
            string url_ = _manager.BaseUrl + _actionUrl;
            XHttpWebRequestPar webRequest_ = TORLEVEXJob.CreateHttpRequest(HttpMethod.Post, url_, null, String.Empty, params_);
            try
            {
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "DeviceTokenSelectLoginStep, url={0}", url_);
                XHttpWebResponse response_ = await _manager.HelperManager.HttpWebRequest.Post(webRequest_);
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "Response from server, status={0}, responseBody={1}", response_.StatusCode.ToString(), response_.XmlData);
                // A non-200 status has no else branch: it is only logged above, and the step
                // returns null.
                if (response_.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // A body that does not parse, or that has no data or attributes, throws and is
                    // reported by the catch below.
                    string nextAuthStep_ = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(response_.XmlData).data.attributes.nextAuthStep;
                    // A 200 carrying any other next step, or none at all, is reported as a general
                    // error and returns null.
                    if (!String.IsNullOrEmpty(nextAuthStep_) && nextAuthStep_ == "DEVICE_TOKEN_RESPONSE_REQUIRED")
                    {
                        loginStep_ = GetNextStep();
                    }
                    else
                    {
                        await _manager.processGeneralError("Excpected another step as next step");
                    }
                }
            }
            catch (Exception exc_)
            {
                await _manager.processGeneralError("UserAndPassLoginStep - Sending a request caused an exception ", exc_);
            }
            return loginStep_;
        }

        public override Response ExecuteWebMethod()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each call returns a new KeyPairChallengeStep, whose constructor reads the device id from
        /// the contract at that moment.
        /// </summary>
        public override ILoginStep GetNextStep()
        {
            return new KeyPairChallengeStep(_manager);
        }
    }
}
