/*
 * Creates typed WCF clients for remote registration, login and synchronization contracts, and
 * caches a login token for the ones that need it. Resolve<T> checks that T is an interface and
 * reads endpoint addresses from IUrlService. It then picks a client for the matching contract.
 * Most contracts are built with UserToken.Token, which can start a login. That login obtains its
 * own client through Resolve, using a contract built without a token. The token is held in a
 * static field, so every instance shares it. It is renewed once half its lifetime has passed, or
 * after ClearCachedUserToken.
 */
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using Sellaza.Welletro.Mitabex.Service.ServiceContracts;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using Sellaza.Welletro.SystemAccess.Service.ServiceContracts;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using System;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using System.ServiceModel.Description;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class NovaWCFServices : ServiceBase, INovaWCFServices
    {
        /// <summary>
        /// Static, so one cached token serves all instances; null means no login has happened yet
        /// or the cache was cleared.
        /// </summary>
        private static UserTokenDTO _userToken;

        internal NovaWCFServices(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {
        }

        /// <summary>
        /// Supported contracts are checked one by one. The cast with 'as' succeeds because each
        /// branch builds a client for the same type T that matched. Anything else throws
        /// InvalidOperationException. Every exception here, including the ArgumentException from
        /// GetType, is logged and rethrown unchanged.
        /// </summary>
        public ServiceClient<T> Resolve<T>() where T : class
        {
            try
            {
                Type contractType = GetType<T>();
                IUrlService urlService = ServiceLocator.Resolve<IUrlService>();


                if (contractType == typeof(IMakerConnectorCloudRegistrationService))
                {
                    return new ServiceClient<IMakerConnectorCloudRegistrationService>(urlService.MakerConnectorCloudRegistrationService, BindingType.CloudRegistration) as ServiceClient<T>;
                }

                // The login client carries no token, because UserToken builds it to obtain one. If
                // this branch used UserToken.Token, getting a token would call itself again.
                if (contractType == typeof(ISystemLoginService))
                {
                    return new ServiceClient<ISystemLoginService>(urlService.LoginService, BindingType.CloudRegistration) as ServiceClient<T>;
                }

                if (contractType == typeof(IMakerConnectorServiceRegistrationService))
                {
                    // Reading UserToken here may log in first, so resolving any token-based
                    // contract can fail with a login or registration error.
                    return new ServiceClient<IMakerConnectorServiceRegistrationService>(urlService.MakerConnectorServiceRegistrationService, this.UserToken.Token, BindingType.CloudRegistration) as ServiceClient<T>;
                }

                if (contractType == typeof(IMakerConnectorPermissionsSynchronizationService))
                {
                    return new ServiceClient<IMakerConnectorPermissionsSynchronizationService>(urlService.MakerConnectorPermissionsSynchronizationService, this.UserToken.Token, BindingType.CloudRegistration) as ServiceClient<T>;
                }

                if (contractType == typeof(IMakerConnectorUsersSynchronizationService))
                {
                    return new ServiceClient<IMakerConnectorUsersSynchronizationService>(urlService.MakerConnectorUsersSynchronizationService, this.UserToken.Token, BindingType.CloudRegistration) as ServiceClient<T>;
                }

                if (contractType == typeof(IMakerConnectorAccountsSynchronizationService))
                {
                    return new ServiceClient<IMakerConnectorAccountsSynchronizationService>(urlService.MakerConnectorAccountsSynchronizationService, this.UserToken.Token, BindingType.CloudRegistration) as ServiceClient<T>;
                }

                if (contractType == typeof(IMakerConnectorPaymentsSynchronizationService))
                {
                    return new ServiceClient<IMakerConnectorPaymentsSynchronizationService>(urlService.MakerConnectorPaymentsSynchronizationService, this.UserToken.Token, BindingType.CloudRegistration) as ServiceClient<T>;
                }

                if (contractType == typeof(IMakerConnectorAccountTransactionsSynchronizationService))
                {
                    return new ServiceClient<IMakerConnectorAccountTransactionsSynchronizationService>(urlService.MakerConnectorAccountTransactionsSynchronizationService, this.UserToken.Token, BindingType.CloudRegistration) as ServiceClient<T>;
                }

                if (contractType == typeof(INaxMemberSynchronizationService))
                {
                    return new ServiceClient<INaxMemberSynchronizationService>(urlService.NaxMemberSynchronizationService, this.UserToken.Token, BindingType.CloudRegistration) as ServiceClient<T>;
                }

                throw new InvalidOperationException(string.Format("{0} is not supported!", contractType.Name));
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "NovaWCFServices.Resolve<T>(...) failed", ex);
                throw;
            }
        }

        /// <summary>
        /// Authenticated a service via user token
        /// </summary>
        public UserTokenDTO UserToken
        {
            get
            {
                try
                {
                    DateTime now = DateTime.Now;
                    // With no token, the expiry is set 3601 seconds in the past, which always
                    // forces a login. Otherwise the token is refreshed at half its lifetime: with
                    // ExpirationWait 600 and TimeStamp 10:00:00, the expiry is 10:05:00, and any
                    // access after that logs in again.
                    DateTime expirationTime = _userToken == null ? now.AddSeconds(-3601D) : _userToken.TimeStamp.AddSeconds(_userToken.ExpirationWait * 0.5F);
                    if (expirationTime < now)
                    {
                        Registration cloudRegistration = CloudRegistration;

                        if (cloudRegistration == null)
                        {
                            // Login needs the stored technical user and encrypted password, so no
                            // registration means no token can be obtained.
                            throw new Exception("Missing web registration");
                        }

                        using (var client = Resolve<ISystemLoginService>())
                        {
                            ICryptoService crypto = ServiceLocator.Resolve<ICryptoService>();
                            string userId = cloudRegistration.TechnicalUserId;
                            string password = crypto.Decrypt(cloudRegistration.EncryptedPassword);

                            // Only the user id and the decrypted password vary; the first argument
                            // is always "System" and the remaining ones are always empty strings.
                            var loginTask = client.Methods.Login("System", userId, password, String.Empty, String.Empty, String.Empty, String.Empty);

                            if (loginTask.Exception != null)
                            {
                                throw new Exception(String.Format("Login to nova services failed. UserId {0}. Error: {1}", userId, loginTask.Exception));
                            }
                            // A result whose UserId is Guid.Empty is treated as a failed login,
                            // just like a missing result.
                            if (loginTask == null || loginTask.Result == null || loginTask.Result.UserId == Guid.Empty)
                            {
                                throw new Exception(String.Format("Login to nova services failed. UserId {0}.", userId));
                            }
                            // Stored only after the checks pass, so a failed attempt leaves the
                            // earlier cached value in place.
                            _userToken = loginTask.Result;
                        }
                    }

                    return _userToken;
                }
                catch (Exception ex)
                {
                    // Any failure, including a missing registration, is logged with its message
                    // and rethrown with its original stack.
                    string errorMsg = string.Format("Login to nova services failed due to an exception: {0}", ex.Message);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, errorMsg, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens read-only repositories just for this read and disposes them afterwards. The caller
        /// treats a null result as no registration.
        /// </summary>
        private Registration CloudRegistration
        {
            get
            {
                using (var repo = ReadOnlyRepos)
                {
                    return repo.Registrations.GetFirst();
                }
            }
        }

        public void ClearCachedUserToken()
        {
            // Because the field is static, this forces the next UserToken access on any instance
            // to log in again.
            _userToken = null;
        }

        #region -- Private / Protected Methods --

        private Type GetType<T>()
        {
            Type contractType = typeof(T);
            if (!contractType.IsInterface)
            {
                // Only interface types are accepted. Resolve catches this exception, logs it and
                // rethrows it.
                throw new ArgumentException(string.Format("{0} is not an interface", contractType.Name));
            }

            return contractType;
        }

        #endregion
    }
}
