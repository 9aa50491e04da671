/*
 * Fetches the server challenge for the contract's device with a GET on
 * device-token/{deviceId}/challenge. When the 200 response carries a non-empty
 * data.attributes.challenge, the step builds a DeviceTokenCheck and hands it the device id and the
 * challenge. It then returns that step, so the manager's loop signs and sends the challenge next.
 * Any other outcome returns null.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using System;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login.KeyPairLogin
{
    public class KeyPairChallengeStep : KeyPairLoginStepBase
    {
        /// <summary>
        /// The constructor replaces this initial value, so the contract's DeviceId is what ends up
        /// in the URL.
        /// </summary>
        private string _deviceId = "8382";

        public KeyPairChallengeStep(KeyPairLoginManager keyPairLoginManager)
            : base(keyPairLoginManager)
        {
            _deviceId = _manager.TORLEVEXContract.DeviceId;
            // The path is fixed here, so the contract's DeviceId must be set before this step is
            // created. A null DeviceId concatenates as an empty segment and gives
            // .../device-token//challenge.
            _actionUrl = "/login/thirdparty/authentication/device-token/" + _deviceId + "/challenge";
        }

        public override async Task<ILoginStep> ExecuteStep()
        {
            ILoginStep loginStep_ = null;
            TORLEVEXParams params_ = new TORLEVEXParams();
            string url_ = _manager.BaseUrl + _actionUrl;
            XHttpWebRequestPar webRequest_ = TORLEVEXJob.CreateHttpRequest(HttpMethod.Get, url_, null, String.Empty, params_);
            try
            {
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "KeyPairChallengeStep, url={0}", url_);
                XHttpWebResponse response_ = await _manager.HelperManager.HttpWebRequest.Get(webRequest_);
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "Server response, status={0}, responseBody={1}", response_.StatusCode.ToString(), response_.XmlData);
                // A non-200 status is only logged, and loginStep_ stays null.
                if (response_.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string challenge_ = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(response_.XmlData).data.attributes.challenge;
                    if (!String.IsNullOrEmpty(challenge_))
                    {
                        // The cast holds because GetNextStep always returns a DeviceTokenCheck.
                        // That step gets the challenge only through these properties, so they must
                        // be set before the loop calls its ExecuteStep.
                        DeviceTokenCheck deviceTokenCheck = (DeviceTokenCheck)GetNextStep();
                        deviceTokenCheck.DeviceId = _deviceId;
                        deviceTokenCheck.Challenge = challenge_;
                        loginStep_ = deviceTokenCheck;
                    }
                    else
                    {
                        await _manager.processGeneralError("Error in deserialize / process response in KeyPairChalengeStep, response was :" + response_.XmlData);
                    }
                }
            }
            catch (Exception exc_)
            {
                await _manager.processGeneralError("KeyPairChalengeStep - Sending a request caused an exception ", exc_);
            }
            return loginStep_;
        }

        public override Response ExecuteWebMethod()
        {
            throw new NotImplementedException();
        }

        public override ILoginStep GetNextStep()
        {
            return new DeviceTokenCheck(_manager);
        }
    }
}
