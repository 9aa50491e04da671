/*
 * Turns configuration into WCF parts for clients: service urls, bindings, endpoint identity and
 * credentials. The https, http and stream binding builders read appSettings on every call, so a
 * ClientCredentialType setting overrides whatever credential type ServiceClient asks for. The
 * https and tcp timeouts come from the Client*Timeout keys through GetTimeSpan, with a one-minute
 * fallback; the http and stream timeouts are fixed. GetTimeSpan and GetInteger follow one rule: a
 * missing or unparsable value yields the fallback.
 */
using Sellaza.Welletro.Common.Constants;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Sellaza.Welletro.Common.Communication
{
    public static class ServiceHelper
    {
        /// <summary>
        /// Creates a complete Url from the configured or given service urls
        /// </summary>
        /// <param name="serviceUrls">the service urls keyed by service name</param>
        /// <param name="service">the service to address</param>
        /// <param name="extension">an optional extension appended to the url</param>
        /// <returns>the complete url</returns>
        public static string MakeUrlString(Dictionary<string, string> serviceUrls, DefinedService service, ServiceExtension extension)
        {
            string url = string.Empty;
            switch (service)
            {
                case DefinedService.Licensing:
                    // Licensing and Notification ignore serviceUrls and take their base url from
                    // appSettings; a missing setting is null, and null plus the suffix yields only
                    // the suffix, for example "/LicensingService.svc".
                    url = ConfigurationManager.AppSettings["LicensingServiceUrl"];
                    // With LicensingServiceUrl set to X the result is X/LicensingService.svc, so a
                    // trailing slash in the setting gives a double slash.
                    url += "/LicensingService.svc";
                    break;

                case DefinedService.LicensingPublic:
                    url = ConfigurationManager.AppSettings["LicensingServiceUrl"];
                    url += "/LicensingServicePublic.svc";
                    break;

                case DefinedService.Notification:
                    url = ConfigurationManager.AppSettings["NotificationServiceUrl"];
                    url += "/NotificationService.svc";
                    break;

                case DefinedService.NotificationExtended:
                    url = ConfigurationManager.AppSettings["NotificationServiceUrl"];
                    url += "/NotificationServiceExtended.svc";
                    break;

                default:
                    // Every other service is looked up by its enum name, so serviceUrls must hold
                    // that key; a missing key throws KeyNotFoundException, and a null dictionary
                    // throws as well.
                    url = serviceUrls[service.ToString()].ToString();
                    break;
            }

            if (extension != ServiceExtension.None)
            {
                // Appended after the full url, so X/LicensingService.svc with an extension named E
                // gives X/LicensingService.svc/E.
                url += "/" + extension.ToString();
            }

            return url;
        }

        public static Binding CreateHttpsBinding()
        {
            // Defaults to Basic, which the ClientCredentialType setting can still override.
            return CreateHttpsBinding(HttpClientCredentialType.Basic);
        }

        public static Binding CreateHttpsBinding(HttpClientCredentialType clientCredentialType)
        {
            string clientCredential = null;
            // When present, the setting replaces the argument for every caller; it is parsed
            // ignoring case, and an unknown name makes Enum.Parse throw.
            clientCredential = ConfigurationManager.AppSettings["ClientCredentialType"];
            if (clientCredential != null)
            {
                clientCredentialType = (HttpClientCredentialType)System.Enum.Parse(typeof(HttpClientCredentialType), clientCredential, true);
            }
            // Transport security means the address must use https. A ClientReceiveTimeout of
            // 00:05:00 gives five minutes, while a missing or bad value keeps one minute.
            return new WSHttpBinding
            {
                CloseTimeout = ServiceHelper.GetTimeSpan("ClientCloseTimeout", new TimeSpan(0, 1, 0)),
                OpenTimeout = ServiceHelper.GetTimeSpan("ClientOpenTimeout", new TimeSpan(0, 1, 0)),
                ReceiveTimeout = ServiceHelper.GetTimeSpan("ClientReceiveTimeout", new TimeSpan(0, 1, 0)),
                SendTimeout = ServiceHelper.GetTimeSpan("ClientSendTimeout", new TimeSpan(0, 1, 0)),
                Security = 
                {
                    Mode = SecurityMode.Transport, 
                    Transport =
                    {
                        ClientCredentialType = clientCredentialType
                    }
                },
                MaxBufferPoolSize = Int32.MaxValue,
                MaxReceivedMessageSize = Int32.MaxValue,
                ReaderQuotas =
                {
                    MaxArrayLength = Int32.MaxValue,
                    MaxBytesPerRead = Int32.MaxValue
                }
            };

        }

        public static Binding CreateHttpBinding(HttpClientCredentialType clientCredentialType)
        {
            string clientCredential = null;
            // The same ClientCredentialType override as the https binding.
            clientCredential = ConfigurationManager.AppSettings["ClientCredentialType"];
            if (clientCredential != null)
            {
                clientCredentialType = (HttpClientCredentialType)System.Enum.Parse(typeof(HttpClientCredentialType), clientCredential, true);
            }

            
            // Create WSHttpBinding
            WSHttpBinding binding = new WSHttpBinding();

            // Set timeout, SecurityMode, Reliablesession
            binding.CloseTimeout = new TimeSpan(0, 1, 0);
            // Timeouts here are fixed at one minute and ignore the Client*Timeout settings.
            binding.OpenTimeout = new TimeSpan(0, 1, 0);
            binding.ReceiveTimeout = new TimeSpan(0, 1, 0);
            binding.SendTimeout = new TimeSpan(0, 1, 0);
            // Mode None sends messages without message or transport security.
            binding.Security.Mode = SecurityMode.None;
            // Reliable sessions are switched on here only, not in the https, stream or tcp
            // bindings.
            binding.ReliableSession.Enabled = true;

            // Set TransportClientCredentialType for http binding
            // Set to HttpClientCredentialType.None for AnonymousForCertificate
            // Set  to HttpClientCredentialType.Windows to enable Windows authentication
            // Set to HttpClientCredentialType.Basic to enable Basic authentication
            // Set HttpClientCredentialType.Certificate to enable Client Certificate
            binding.Security.Transport.ClientCredentialType = clientCredentialType;
        
            // Set the sizes for BufferPool, Messages, ArrayLength, BytesPerRead
            binding.MaxBufferPoolSize = System.Int32.MaxValue;
            binding.MaxReceivedMessageSize = System.Int32.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;

            return binding;

        }

        public static Binding CreateHttpsStreamBinding(HttpClientCredentialType clientCredentialType)
        {
            string clientCredential = null;
            clientCredential = ConfigurationManager.AppSettings["ClientCredentialType"];
            if (clientCredential != null)
            {
                clientCredentialType = (HttpClientCredentialType)System.Enum.Parse(typeof(HttpClientCredentialType), clientCredential, true);
            }

#pragma warning disable 618
			// In streamed mode only the headers are buffered, so a MaxBufferSize of 65536 bytes
			// limits them while the MTOM-encoded body may reach Int32.MaxValue bytes. Timeouts are
			// fixed at one minute.
			return new BasicHttpBinding
			{
				CloseTimeout = new TimeSpan(0, 1, 0),
				OpenTimeout = new TimeSpan(0, 1, 0),
				ReceiveTimeout = new TimeSpan(0, 1, 0),
				SendTimeout = new TimeSpan(0, 1, 0),
				Security = 
				{
					Mode = BasicHttpSecurityMode.Transport,
					Transport =
					{
						ClientCredentialType = clientCredentialType
					}
				},
				MaxReceivedMessageSize = Int32.MaxValue,
				MaxBufferSize = 65536,
				TransferMode = TransferMode.Streamed,
				MessageEncoding = WSMessageEncoding.Mtom
			};
#pragma warning restore 618
        }

        public static Binding CreateTcpBinding(TcpClientCredentialType clientCredentialType)
        {
            // Timeouts come from the same settings as the https binding, but the
            // ClientCredentialType setting is not read, so the passed credential type is the only
            // one used; security is off.
            return new NetTcpBinding
            {
                CloseTimeout = ServiceHelper.GetTimeSpan("ClientCloseTimeout", new TimeSpan(0, 1, 0)),
                OpenTimeout = ServiceHelper.GetTimeSpan("ClientOpenTimeout", new TimeSpan(0, 1, 0)),
                ReceiveTimeout = ServiceHelper.GetTimeSpan("ClientReceiveTimeout", new TimeSpan(0, 1, 0)),
                SendTimeout = ServiceHelper.GetTimeSpan("ClientSendTimeout", new TimeSpan(0, 1, 0)),
                Security =
                {
                    Mode = SecurityMode.None,
                    Transport =
                    {
                        ClientCredentialType = clientCredentialType
                    }
                },

                MaxBufferPoolSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue,
                MaxReceivedMessageSize = Int32.MaxValue,
            };
        }

        public static EndpointAddress CreateEndpointAddress(EndpointAddress endpointAddress)
        {
            // When SpnIdentity is set, only the Uri of the given address is kept, and the SPN
            // becomes the expected service identity; otherwise the address is returned unchanged.
            string spnIdentity = ConfigurationManager.AppSettings["SpnIdentity"];
            if (spnIdentity != null)
            {
                return new EndpointAddress(endpointAddress.Uri, EndpointIdentity.CreateSpnIdentity(spnIdentity));
            }
            else
            {
                return endpointAddress;
            }
        }

        internal static ClientCredentials CreateCredentialsFromWindows()
        {
            // Uses the network credentials of the current security context, so no password is held
            // here.
            return new ClientCredentials()
            {
                Windows = {ClientCredential = CredentialCache.DefaultNetworkCredentials}
            };
        }

        internal static void SetCredentials(ServiceEndpoint serviceEndpoint, ClientCredentials clientCredentials)
        {
            // remove any other credential providers
            ClientCredentials credentials = serviceEndpoint.Behaviors.Find<ClientCredentials>();
            if (credentials != null)
            {
                serviceEndpoint.Behaviors.Remove(credentials);
            }

            if (clientCredentials != null)
            {
                serviceEndpoint.Behaviors.Add(clientCredentials);
            }
        }

        internal static TimeSpan GetTimeSpan(string key, TimeSpan fallback)
        {
            // For example, "00:02:30" gives two and a half minutes, while a missing key or text
            // such as "abc" gives the fallback.
            string value = ConfigurationManager.AppSettings[key];

            if (value == null)
            {
                return fallback;
            }

            TimeSpan time;
            return TimeSpan.TryParse(value, out time) ? time : fallback;
        }

        internal static int GetInteger(string key, int fallback)
        {
            // "250" gives 250; a missing key, empty text or a value outside the int range gives
            // the fallback.
            var value = ConfigurationManager.AppSettings[key];
            if (value == null)
            {
                return fallback;
            }

            int time;
            return int.TryParse(value, out time) ? time : fallback;
        }


    }
}
