/*
 * Opens the key-pair login by posting an empty body to the third-party access endpoint, and a 401
 * Unauthorized is the answer this step wants. The meta.nextAuthStep in the 401 body decides the
 * outcome. Only PASSWORD_REQUIRED yields a next step, a UserAndPassLoginStep. Every other path
 * returns null, which makes KeyPairLoginManager.ExecuteLogin stop its step loop and report a login
 * error.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login.KeyPairLogin;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login
{
    internal class InitiateKeyPairStep : KeyPairLoginStepBase
    {
        public InitiateKeyPairStep(KeyPairLoginManager kpLoginManager)
            : base(kpLoginManager)
        {
            _actionUrl = "/login/thirdparty/authentication/applications/torlevex_app/access/";
        }

        public override async Task<ILoginStep> ExecuteStep()
        {
            ILoginStep nextStep_ = null;
            TORLEVEXParams params_ = new TORLEVEXParams();
            string url_ = _manager.BaseUrl + _actionUrl;

            // The request is built before the try block, so an exception from CreateHttpRequest is
            // not caught by this method.
            XHttpWebRequestPar webRequest_ = TORLEVEXJob.CreateHttpRequest(HttpMethod.Post, url_, null, String.Empty, params_);
            try
            {
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "InitiateKeyPairStep : url = {0}", url_);
                // For this step the 401 checked below is the success case; the later steps send
                // their POSTs through Post instead of PostWithCustomHttpCodes.
                XHttpWebResponse response_ = await _manager.HelperManager.HttpWebRequest.PostWithCustomHttpCodes(webRequest_, true);
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "Server response : Status = {0}, response={1}", response_.StatusCode.ToString(), response_.XmlData);
                if (response_.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // A 401 whose nextAuthStep is anything other than PASSWORD_REQUIRED leaves
                    // nextStep_ null, and no error handler is called. A body that is not JSON, or
                    // that has no meta, throws and ends in the catch below.
                    if (Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(response_.XmlData).meta.nextAuthStep == "PASSWORD_REQUIRED")
                    {
                        nextStep_ = GetNextStep();
                    }
                }
                else
                {
                    await _manager.processGeneralError("Expected 'Unauthorized' in this step, got " + response_.StatusCode.ToString() + " " + response_.XmlData);
                }
            }
            catch (Exception exc)
            {
                // Exceptions from logging, the POST or the JSON parsing all land here and are
                // reported with -99 as both numeric codes; the method then returns null.
                await _manager.processNetworkCommError(String.Format("Error in communication while sending the request ({0})", exc.Message), exc.Message, -99, -99);
            }
            return nextStep_;
        }

        public override Response ExecuteWebMethod()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Called only on the PASSWORD_REQUIRED path; each call returns a new step bound to the
        /// same manager.
        /// </summary>
        public override ILoginStep GetNextStep()
        {
            return new UserAndPassLoginStep(_manager);
        }
    }
}
