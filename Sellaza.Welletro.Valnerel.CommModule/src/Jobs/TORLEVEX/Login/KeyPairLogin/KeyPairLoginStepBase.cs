/*
 * Common base of the key-pair login steps. It holds the KeyPairLoginManager that every step uses
 * for the base URL, HTTP helper, logger, contract and error handlers, and it holds the relative
 * action URL that each derived constructor sets. IsLoginComplete stays false until a derived step
 * sets _isLoginComplete, and the manager's loop runs until a returned step reports true.
 */
using System;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX.Login.KeyPairLogin
{
    public abstract class KeyPairLoginStepBase : ILoginStep
    {
        protected bool _isLoginComplete = false;
        protected KeyPairLoginManager _manager;
        protected Contracts.BankProtocols.TORLEVEX.TORLEVEXParams _parameters_ = null;

        public KeyPairLoginStepBase(KeyPairLoginManager keyPairLoginManager)
        {
            _manager = keyPairLoginManager;
        }

        protected string _actionUrl = string.Empty;

        public string GetActionUrl()
        {
            return _actionUrl;
        }

        public bool IsLoginComplete
        {
            get { return _isLoginComplete; }
        }

        /// <summary>
        /// Throws unless a step overrides it. DeviceTokenCheck overrides it, so the manager reads
        /// cookies only from that step.
        /// </summary>
        public virtual System.Net.CookieCollection AuthenticationCookies
        {
            get { throw new NotImplementedException(); }
        }

        public void SetParams(Contracts.BankProtocols.TORLEVEX.TORLEVEXParams webParams)
        {
            _parameters_ = webParams;
        }

        public abstract Task<ILoginStep> ExecuteStep();

        public abstract Contracts.BankProtocols.TORLEVEX.Response ExecuteWebMethod();

        /// <summary>
        /// Throws unless overridden. InitiateKeyPairStep, DeviceTokenSelectLoginStep and
        /// KeyPairChallengeStep override it; DeviceTokenCheck does not.
        /// </summary>
        public virtual ILoginStep GetNextStep()
        {
            throw new NotImplementedException();
        }
    }
}
