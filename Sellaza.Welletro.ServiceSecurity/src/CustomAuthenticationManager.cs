/*
 * Authenticates each incoming WCF message by finding a token id, confirming it with a remote
 * system token service, and attaching the result to the call. Authenticate first looks for a
 * serialized service token in the HTTP or SOAP SvcToken header and keeps only the token id inside
 * it. If there is none, it falls back to a TokenId header. The id is sent to the token service
 * over HTTP with Windows credentials, and the returned user token becomes a GenericIdentity in a
 * CustomPrincipal on the message and is stored as the "token" incoming property. Any failure is
 * logged and rethrown, so the request is rejected.
 */
using System;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Principal;
using Sellaza.Welletro.ServiceSecurity;
using gfs = Sellaza.Welletro.Common.Service;
using sad = Sellaza.Welletro.SystemAccess.Service.DataContracts;
using sas = Sellaza.Welletro.SystemAccess.Service.ServiceContracts;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.Communication;
using System.Security.Claims;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;

namespace Sellaza.Welletro.ServiceSecurity
{
    /// <summary>
    /// The authorization policies passed in are returned unchanged, so only the principal and token
    /// message properties carry the outcome of authentication.
    /// </summary>
    public class CustomAuthenticationManager : ServiceAuthenticationManager
    {
        public override ReadOnlyCollection<IAuthorizationPolicy> Authenticate(ReadOnlyCollection<IAuthorizationPolicy> authPolicy, Uri listenUri, ref Message message)
        {
            try
            {
                //the service token's token id is checked first, otherwise the token id; both by the system token service
                string tokenId = string.Empty;
                string svcToken = string.Empty;
                gfs.ServiceToken<sad.UserTokenDTO> userToken = null;
                // If the property is not an HttpRequestMessageProperty, httpRequest is null and
                // the header reads below throw into the outer catch.
                var httpRequest = OperationContext.Current.RequestContext.RequestMessage.Properties["httpRequest"] as HttpRequestMessageProperty;

                // The HTTP header takes precedence, and the SOAP header in the given namespace is
                // read only when no HTTP SvcToken header is found.
                if (!gfs.NameValueCollections.TryGetValue(httpRequest.Headers, "SvcToken", ref svcToken))
                {
                    var incomingMessageHeaders = OperationContext.Current.IncomingMessageHeaders;
                    var serviceToken = incomingMessageHeaders.FindHeader("SvcToken", "http://www.ralderia.ch");
                    // FindHeader returns -1 when the header is absent, leaving svcToken empty.
                    if (serviceToken != -1)
                    {
                        svcToken = incomingMessageHeaders.GetHeader<string>(serviceToken);
                    }
                }

                if (!string.IsNullOrWhiteSpace(svcToken))
                {
                    try
                    {
                        using (var stringReader = new System.IO.StringReader(svcToken))
                        {
				            using (var reader = XmlReader.Create(stringReader))
				            {
                                // authSer is one static serializer shared by all requests, so
                                // concurrent requests read with it one at a time under its lock.
                                lock (authSer)
                                {
                                    // unsigned: only its token id is taken, and confirmed below like the TokenId header
                                    tokenId = ((gfs.ServiceToken<sad.UserTokenDTO>)authSer.ReadObject(reader)).InnerToken?.Token;
                                }
				            }
                        }
                    }
                    catch
                    {
                        // A service token that does not deserialize is ignored, tokenId stays
                        // empty, and the TokenId header is used instead.
                        userToken = null;
                    }
                }

                if (userToken == null)
                {
                    // An empty id from the service token, for example when InnerToken is null,
                    // also falls through to the TokenId header.
                    if (string.IsNullOrEmpty(tokenId))
                        tokenId = httpRequest.Headers["TokenId"];
                    if (tokenId == null)
                    {
                        var incomingMessageHeaders = OperationContext.Current.IncomingMessageHeaders;
                        // GetHeader throws when the header is missing, so a request with neither
                        // header fails here and is logged by the outer catch.
                        tokenId = incomingMessageHeaders.GetHeader<string>("TokenId", "http://www.ralderia.ch");
                    }

                    string url = System.Configuration.ConfigurationManager.AppSettings["SystemAccessServiceUrl"];
                    using (var connection = new ServiceClient<sas.ISystemTokenService>(url + "/SystemTokenService.svc",
                        BindingType.Http, System.ServiceModel.HttpClientCredentialType.Windows, null))
                    {
                        int startTicks = Environment.TickCount;
                        Task<sad.AuthenticationTokenDTO> checkAccessTask = connection.Methods.Authenticate(tokenId);
                        // Wait blocks the request thread until the service answers, and a faulted
                        // task surfaces as an exception that the outer catch logs.
                        checkAccessTask.Wait();
                        if (checkAccessTask.Exception != null) throw checkAccessTask.Exception;
                        // A null result means the service did not accept the token id.
                        if (checkAccessTask.Result == null)
                        {
                            throw new Exception("The provided credentials are invalid.");
                        }

                        // The service's token, connection strings and login domain become the
                        // ServiceToken kept for the operation.
                        userToken = new gfs.ServiceToken<sad.UserTokenDTO>(checkAccessTask.Result.Token);
                        userToken.AdmninistrationConnStr = checkAccessTask.Result.AdmninistrationConnStr;
                        userToken.LoginDomainConnStr = checkAccessTask.Result.LoginDomainConnStr;
                        userToken.LoginDomainName = checkAccessTask.Result.LoginDomainName;
                        userToken.MasterDataConnStr = checkAccessTask.Result.MasterDataConnStr;
                        userToken.ReportingConnStr = checkAccessTask.Result.ReportingConnStr;

                        // Subtracting TickCount values still gives the right span across int
                        // wraparound. Example: start 5000 and end 6200 give 1200 ms, which is over
                        // the 1000 ms limit, so a duration entry tagged AuthCheck naming the HTTP
                        // method is logged.
                        int milliseconds = Environment.TickCount - startTicks;
                        if (milliseconds > 1000)
                        {
                            var slowLogger = new gfs.Logger(checkAccessTask.Result.Token, Guid.Empty);
                            slowLogger.Duration(string.Format("Authentication was slow for '{0}'", httpRequest.Method), milliseconds, null, "AuthCheck");
                        }
                    }
                }

                // The identity name comes from the confirmed token, and only system admins get the
                // Admin role claim.
                var identity = new GenericIdentity(userToken.InnerToken.IdentityName, "Custom");
                if (userToken.InnerToken.IsSystemAdmin)
                    identity.AddClaim(new Claim(ClaimTypes.Role, "Admin"));
                var incomingMessage = new CustomPrincipal(identity);
                message.Properties["Principal"] = incomingMessage;
                // Operation code can read the ServiceToken, with its connection strings, from the
                // "token" property.
                OperationContext.Current.IncomingMessageProperties.Add("token", userToken);

                return authPolicy;
            }
            catch (Exception ex)
            {
                // No user is known here, so an empty UserTokenDTO is used for the log entry, and
                // the bare throw keeps the original stack.
                var logger = new gfs.Logger(new sad.UserTokenDTO(), Guid.Empty);
                logger.Exception("Authentication failed", ex);
                throw;
            }
        }
        /// <summary>
        /// Created once for the ServiceToken&lt;UserTokenDTO&gt; shape and guarded by the lock in
        /// Authenticate.
        /// </summary>
        private static DataContractSerializer authSer = new DataContractSerializer(typeof(gfs.ServiceToken<sad.UserTokenDTO>));
    }
}
