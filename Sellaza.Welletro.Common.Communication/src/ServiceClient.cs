/*
 * Builds a typed WCF channel to one service address. Every constructor leads into the
 * EndpointAddress overload, which picks a binding from the BindingType, applies credentials, an
 * optional token header behavior and per-type changes, and then creates the proxy exposed as
 * Methods. The static constructor first sets process-wide proxy and connection-limit settings from
 * appSettings, and every instance replaces the process-wide server certificate callback. The proxy
 * is created once per instance, so every setting must be in place before CreateChannel runs.
 * Dispose closes the factory and falls back to Abort when the factory is faulted or Close fails.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Security.Principal;
using Sellaza.Welletro.Common.Constants;
using System.Net;

namespace Sellaza.Welletro.Common.Communication
{

    /// <summary>
    /// Provides a client for sending requests to a WCF service. 
    /// </summary>
    /// <typeparam name="T">The service contract type.</typeparam>
    public class ServiceClient<T> : ChannelFactory<T>, IDisposable
    {
        /// <summary>
        /// Runs once for each closed type (ServiceClient&lt;A&gt; and ServiceClient&lt;B&gt; each
        /// run it), before that type's first instance. Each run overwrites the same process-wide
        /// WebRequest and ServicePointManager settings from appSettings.
        /// </summary>
        static ServiceClient()
        {
            string clientProxyAddress = ConfigurationManager.AppSettings["ClientProxyAddress"];
            string clientProxyUsername = ConfigurationManager.AppSettings["ClientProxyUsername"];
            string clientProxyPassword = ConfigurationManager.AppSettings["ClientProxyPassword"];

            // A missing or empty ClientProxyAddress leaves WebRequest with no default proxy at
            // all.
            if (clientProxyAddress != null && clientProxyAddress != string.Empty)
            {
                WebProxy webProxy = new WebProxy(clientProxyAddress)
                {
                    UseDefaultCredentials = true
                };

                // With a username, the proxy gets those credentials, and a missing
                // ClientProxyPassword becomes a null password; without a username it uses the
                // process's default credentials.
                if (clientProxyUsername != null && clientProxyUsername != string.Empty)
                {
                    webProxy.Credentials = new NetworkCredential(clientProxyUsername, clientProxyPassword);
                }
                else
                {
                    webProxy.Credentials = CredentialCache.DefaultCredentials;
                }

                WebRequest.DefaultWebProxy = webProxy;
            }
            else
            {
                WebRequest.DefaultWebProxy = null;
            }       

            // A missing or non-numeric DefaultConnectionLimit gives 1000 connections per service
            // point.
            ServicePointManager.DefaultConnectionLimit = ServiceHelper.GetInteger("DefaultConnectionLimit", 1000);
        }
        /// <summary>
        /// Set once by CreateChannel in the main constructor and never replaced, so every call goes
        /// through one channel.
        /// </summary>
        private T methods;

        /// <summary>
        /// Gets a reference to the WCF service proxy this class creates
        /// </summary>
        public T Methods
        {
            get
            {
                return this.methods;
            }
       }

        /// <summary>
        /// A protected variable telling whether this class has been 
        /// disposed or not.
        /// </summary>
        protected bool isDisposed;

        /// <summary>
        /// Initializes a new instance of ServiceClient.
        /// Use this constructor if you want a default service client that uses
        /// https binding without a tokenId.
        /// </summary>
        /// <param name="endpoint">the endpoint to access the service</param>
        public ServiceClient(string endpoint)
            : this(new EndpointAddress(endpoint), null, BindingType.Https, HttpClientCredentialType.None, null)
        {
        }

        /// <summary>
        /// Resolves the address through MakeUrlString, so the configured Licensing and Notification
        /// urls take priority over serviceUrls for those services.
        /// </summary>
        public ServiceClient(string tokenId, Dictionary<string, string> serviceUrls, DefinedService service, ServiceExtension extension = ServiceExtension.None, BindingType bindingType = BindingType.Https, HttpClientCredentialType clientCredentialType = HttpClientCredentialType.None, ClientCredentials clientCredentials = null)
            : this(new EndpointAddress(ServiceHelper.MakeUrlString(serviceUrls, service, extension)), tokenId, bindingType, clientCredentialType, clientCredentials)
        {
        }

        /// <summary>
        /// Initializes a new instance of ServiceClient.
        /// Use this constructor if you want a service client that uses https binding
        /// with sending tokenId as WSSecurity.
        /// </summary>
        /// <param name="endpoint">the endpoint to access the service</param>
        public ServiceClient(string endpoint, string tokenId, BindingType bindingType = BindingType.Https, HttpClientCredentialType clientCredentialType = HttpClientCredentialType.None, ClientCredentials clientCredentials = null)
            : this(new EndpointAddress(endpoint), tokenId, bindingType, clientCredentialType, clientCredentials)
        {
        }

        /// <summary>
        /// Initializes a new instance of ServiceClient.
        /// Use this constructor if you want a service client with the given
        /// binding that sends no tokenId. 
        /// </summary>
        /// <param name="endpoint">the endpoint to access the service</param>
        public ServiceClient(string endpoint, BindingType bindingType = BindingType.Https, HttpClientCredentialType clientCredentialType = HttpClientCredentialType.None, ClientCredentials clientCredentials = null)
            : this(new EndpointAddress(endpoint), null, bindingType, clientCredentialType, clientCredentials)
        {
        }

        /// <summary>
        /// Initializes a new instance of ServiceClient.
        /// Use this constructor if you want a service client that uses https binding
        /// with sending tokenId as WSSecurity.
        /// </summary>
        /// <param name="endpointAddress">the endpoint to access the service</param>
        public ServiceClient(EndpointAddress endpointAddress, string tokenId, BindingType bindingType = BindingType.Https, HttpClientCredentialType clientCredentialType = HttpClientCredentialType.None, ClientCredentials clientCredentials = null)
            : base(CreateBinding(bindingType, clientCredentialType), ServiceHelper.CreateEndpointAddress(endpointAddress))
        {
            // set credentials for user access
            switch (clientCredentialType)
            {
                case HttpClientCredentialType.None:
                    break;

                // Basic replaces the endpoint's credential behavior with the one given; passing
                // null only removes the existing one.
                case HttpClientCredentialType.Basic:
                    ServiceHelper.SetCredentials(this.Endpoint, clientCredentials);
                    break;

                // Windows uses the process's default network credentials when none are given.
                case HttpClientCredentialType.Windows:
                    ServiceHelper.SetCredentials(this.Endpoint, clientCredentials ?? ServiceHelper.CreateCredentialsFromWindows());
                    break;
            }
            this.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.None;

            // set tokenId
            if (tokenId != null)
            {
                // The behavior puts the token into a TokenId header on every request; a null
                // tokenId means no header is sent.
                this.Endpoint.EndpointBehaviors.Add(new CustomBehavior(tokenId));
            }

            if (bindingType == BindingType.HttpsStream)
            {
                AddStreamBehavior(this.Endpoint);
            }

            // CloudRegistration always gets the WSHttpBinding from CreateHttpsBinding, so the cast
            // holds. For an address whose scheme is http, transport security is switched off,
            // while an https address keeps it.
            if (bindingType == BindingType.CloudRegistration && endpointAddress.Uri.Scheme == Uri.UriSchemeHttp)
            {
                ((WSHttpBinding)this.Endpoint.Binding).Security.Mode = SecurityMode.None;
            }

            // Mono's WCF client does not run task-based operations (it reads the Task as the reply's data type), and its
            // first channel leaves an ambient transaction (Transaction.Current) that later database connections enlist in.
            bool mono = Type.GetType("Mono.Runtime") != null;
            if (mono)
            {
                TaskOperations.Apply(this.Endpoint.Contract);
            }

            // Captured before CreateChannel so it can be restored afterwards; off Mono it stays
            // null and is not used.
            var ambientTransaction = mono ? System.Transactions.Transaction.Current : null;

            // create the proxy class holding the methods
            this.methods = this.CreateChannel();
            if (mono)
            {
                System.Transactions.Transaction.Current = ambientTransaction;
            }

            // Replaces the process-wide callback on every construction, so it applies to all HTTPS
            // requests checked through ServicePointManager, not just this client's, and the last
            // instance built wins.
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, cert, chain, sslPolicyErrors) =>
                {
                    // A certificate that passes the normal chain and name checks is accepted at
                    // once.
                    if (sslPolicyErrors == SslPolicyErrors.None)
                        return true;
                    if (cert == null)
                        return false;
                    // Otherwise the certificate is accepted only if the local machine's
                    // TrustedPublisher store holds a certificate with the same thumbprint that
                    // passes validation. OpenExistingOnly makes Open throw instead of creating the
                    // store when it is absent.
                    X509Store store = new X509Store(StoreName.TrustedPublisher, StoreLocation.LocalMachine);
                    store.Open(OpenFlags.OpenExistingOnly);
                    try
                    {
                        byte[] presented = cert.GetRawCertData();
                        foreach (X509Certificate2 known in store.Certificates.Find(X509FindType.FindByThumbprint,
                            cert.GetCertHashString(), /*validOnly*/true))
                        {
                            // A matching thumbprint is not enough on its own; the raw encoded
                            // bytes must match as well.
                            if (known.RawData.SequenceEqual(presented))
                                return true;
                        }
                        return false;
                    }
                    finally
                    {
                        // Runs on every path, including the early return from inside the loop.
                        store.Close();
                    }
                };
        }

        /// <summary>
        /// Kept apart from the constructor: Mono's System.ServiceModel has no DispatcherSynchronizationBehavior, and a
        /// method that names it cannot run there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AddStreamBehavior(ServiceEndpoint endpoint)
        {
            endpoint.EndpointBehaviors.Add(new DispatcherSynchronizationBehavior
            {
                AsynchronousSendEnabled = true,
                MaxPendingReceives = 100
            });
        }

        /// <summary>
        /// Http, HttpsStream and Tcp ignore the requested credential type and pass None, though the
        /// Http and HttpsStream builders still let the ClientCredentialType setting override it.
        /// Https, CloudRegistration and any other value fall through to the https binding with the
        /// caller's type.
        /// </summary>
        private static Binding CreateBinding(BindingType t, HttpClientCredentialType clientCredentialType)
        {
            switch (t)
            {
                case BindingType.Http:
                    return ServiceHelper.CreateHttpBinding(HttpClientCredentialType.None);
                case BindingType.HttpsStream:
                    return ServiceHelper.CreateHttpsStreamBinding(HttpClientCredentialType.None);
                case BindingType.Tcp:
                    return ServiceHelper.CreateTcpBinding(TcpClientCredentialType.None);
            }
            return ServiceHelper.CreateHttpsBinding(clientCredentialType);
        }

        /// <summary>
        /// Finaliser of the class
        /// </summary>
        ~ServiceClient()
        {
            // Passes false, so the finalizer only marks the instance as disposed and never calls
            // Close or Abort.
            this.Dispose(false);
        }

        /// <summary>
        /// The dispose method from the IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The Dispose method as implemented in the design pattern
        /// from http://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx
        /// </summary>
        /// <param name="disposing">if true dispose all managed resources</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.isDisposed)
            {
                // Set before closing, so a second call, or a call after Close has thrown, does
                // nothing.
                this.isDisposed = true;

                if (disposing)
                {
                    // dispose managed ressources
                    bool success = false;
                    try
                    {
                        // A faulted factory is not closed gracefully; skipping Close leaves
                        // success false, so the finally block aborts it.
                        if (this.State != CommunicationState.Faulted)
                        {
                            Close();
                            success = true;
                        }
                    }
                    finally
                    {
                        if (!success)
                        {
                            // Also reached when Close throws: the factory is aborted and the
                            // exception still propagates.
                            Abort();
                        }
                    }
                }
            }
        }
    }
}
