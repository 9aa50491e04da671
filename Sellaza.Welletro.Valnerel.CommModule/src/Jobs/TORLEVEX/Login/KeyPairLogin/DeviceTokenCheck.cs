/*
 * Final step of the key-pair login. It signs the server challenge as an ES512 JWT with the
 * contract's SecretKey, posts it to the device-token check endpoint and, when the server accepts
 * it, keeps the response cookies as the session. KeyPairChallengeStep creates this step and sets
 * Challenge before ExecuteStep runs. On success the step returns itself with IsLoginComplete set,
 * which ends KeyPairLoginManager's loop; the manager then reads AuthenticationCookies. On failure
 * it returns null after calling one of the manager's error handlers.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login.KeyPairLogin
{
    public class DeviceTokenCheck : KeyPairLoginStepBase
    {
        /// <summary>
        /// Filled only by a successful check and null until then; AuthenticationCookies returns it
        /// as it is.
        /// </summary>
        protected CookieCollection _cookies;
        private string _signingKey = String.Empty;

        /// <summary>
        /// Set by KeyPairChallengeStep together with Challenge; this class does not read it.
        /// </summary>
        public String DeviceId { get; set; }
        public String Challenge { get; set; }

        public DeviceTokenCheck(KeyPairLoginManager keyPairLoginManager)
            : base(keyPairLoginManager)
        {
            _actionUrl = "/login/thirdparty/authentication/device-token/check";
        }

        public override async Task<ILoginStep> ExecuteStep()
        {
            ILoginStep loginStep_ = null;
            TORLEVEXParams params_ = new TORLEVEXParams();
            string url_ = _manager.BaseUrl + _actionUrl;
            LoginResponse loginResponse_ = null;

            // Signing and serializing happen before the try block, so an exception from the crypto
            // service or from JsonConvert leaves ExecuteStep without passing through the error
            // handlers below.
            _signingKey = _manager.TORLEVEXContract.SecretKey;
            string encodedChallenge_ = await _manager.HelperManager.CryptoManager.GetCryptoService().SignChallengeJwt(Challenge, "ES512", _signingKey);
            string checkPayload_ = JsonConvert.SerializeObject(new KeyPairCheckRequest
            {
                jwt = encodedChallenge_
            });
            XHttpWebRequestPar webRequest_ = TORLEVEXJob.CreateHttpRequest(HttpMethod.Post, url_, null, checkPayload_, params_);
            try
            {
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "DeviceTokenCheck, url={0}", url_);
                XHttpWebResponse response_ = await _manager.HelperManager.HttpWebRequest.Post(webRequest_);
                await _manager.LogManager.DebugTask(_manager.ManagerLogType, "Server response, status={0}, responseBody={1}", response_.StatusCode.ToString(), response_.XmlData);
                if (response_.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    loginResponse_ = JsonConvert.DeserializeObject<LoginResponse>(response_.XmlData);
                    // Success needs either a non-empty challenge or a non-empty id in the
                    // response. A response without data or attributes throws and ends in the catch
                    // below.
                    if (!String.IsNullOrEmpty(loginResponse_.data.attributes.challenge) || !String.IsNullOrEmpty(loginResponse_.data.id))
                    {
                        _cookies = response_.Cookies;
                        _isLoginComplete = true; // should be true on success
                        // Returning this same step, now marked complete, is how the step tells the
                        // manager's loop that the login is done.
                        loginStep_ = this;
                    }
                    else
                    {
                        await _manager.processGeneralError("Error in deserialize / process response in DeviceTokenCheck, response was :" + response_.XmlData);
                    }
                }
                else
                {
                    // The HTTP status becomes the numeric code (for example 403 is passed as 403),
                    // and the raw body is kept as the message.
                    await _manager.processNetworkCommError("Error in sending challenge ", response_.XmlData, (int)response_.StatusCode, -99);
                }
            }
            catch (Exception exc_)
            {
                await _manager.processGeneralError("DeviceTokenCheck - Sending a request caused an exception ", exc_);
            }
            return loginStep_;
        }

        public override Response ExecuteWebMethod()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Overrides the base property, which throws. The manager reads this after its loop to fill
        /// SessionCookies.
        /// </summary>
        public override CookieCollection AuthenticationCookies
        {
            get { return _cookies; }
        }
    }
}
