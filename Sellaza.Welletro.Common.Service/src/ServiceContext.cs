/*
 * Wraps a ServiceToken for one service call. Assigning the token also stores an XML copy of it in
 * SvcTokenString, produced by one static serializer that all instances share under a lock. The
 * wrapper exposes the inner token, its culture, connection strings, client credentials and a
 * logger built from the inner token. GetAllowedMethods uses reflection to list the public methods
 * of any object whose SecurityRightsAttribute accepts the given rights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel.Description;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.Common.Constants;
using System.Reflection;

namespace Sellaza.Welletro.Common.Service
{
	public class ServiceContext<T>  where T: ILoggerContext
	{
		ServiceToken<T> svcToken;
		public   ServiceToken<T>  ServiceToken
		{
		    get { return svcToken; } 
		    // Each assignment re-serializes the new token, so SvcTokenString always matches the
		    // last value set through this property. Assigning the field directly would leave the
		    // string stale.
		    set
		    {
		        var _serializer = ser;
		        svcToken = value;
		        var builder = new StringBuilder();
		        var settings = new System.Xml.XmlWriterSettings();
		        settings.OmitXmlDeclaration = true;
                using (var writer = System.Xml.XmlWriter.Create(builder, settings))
                {
		            // The serializer is static, so every instance of the same closed type shares
		            // it, and concurrent setters must not write through it at once.
		            lock (_serializer)
		            {
		                _serializer.WriteObject(writer, svcToken);
		            }
                    writer.Flush();
                    SvcTokenString = builder.ToString();
                }
		    }
		}

        public string SvcTokenString { get; set; }

	    /// <summary>
	    /// The cast goes through ServiceToken's implicit operator, so a null svcToken yields
	    /// default(T) rather than throwing.
	    /// </summary>
	    public T InnerToken { get { return (T)svcToken; } }
        /// <summary>
        /// Falls back to "de-CH" when the token, its inner token or its culture is null.
        /// </summary>
        public string Culture { get { return svcToken?.InnerToken?.Culture ?? "de-CH"; } }

	    public System.Globalization.CultureInfo CultureInfo
	    {
	        get
            {
                // A new CultureInfo is built on every read, and an unknown culture name makes the
                // constructor throw.
                return new System.Globalization.CultureInfo(this.Culture);
            }
	    }

		public static implicit operator T (ServiceContext<T> deco)
		{
			if ( deco == null )  return default(T); else return deco.InnerToken;
		}

		ILogger logger = null;
		public  ILogger Logger 
		{
		    get { return logger; }
		    set { logger = value; }
		}

        public string ThisUrl { get; set; }
        public string LoginDomain {
            get
            {
                // Without a token, this property and the three that follow return an empty string,
                // not null.
                if (this.ServiceToken == null) return string.Empty;
                return this.ServiceToken.LoginDomainConnStr;
            }
        }
        public string MasterData
        {
            get
            {
                if (this.ServiceToken == null) return string.Empty;
                return this.ServiceToken.MasterDataConnStr;
            }
        }

        public string Administration
        {
            get
            {
                if (this.ServiceToken == null) return string.Empty;
                return this.ServiceToken.AdmninistrationConnStr;
            }
        }

        public string Reporting
        {
            get
            {
                if (this.ServiceToken == null) return string.Empty;
                return this.ServiceToken.ReportingConnStr;
            }
        }

        public ClientCredentials CurrentCredentials 
		{
			get
			{
				// Only the inner token's Token becomes the user name. No password is set on the
				// returned credentials.
				if (this.ServiceToken.InnerToken?.Token == null) throw new Exception("UserToken not set");
				ClientCredentials credentials = new ClientCredentials();
				credentials.UserName.UserName = this.ServiceToken.InnerToken?.Token;
				return credentials;
			}
		}

        /// <summary>
        /// Static inside a generic class, so there is one serializer per T, created once and reused
        /// by every setter call.
        /// </summary>
        static System.Runtime.Serialization.DataContractSerializer ser = new System.Runtime.Serialization.DataContractSerializer( typeof(ServiceToken<T>));


        public ServiceContext(ServiceToken<T> token, Guid corId)
		{
			// With a null token, svcToken and SvcTokenString stay null, and the logger below
			// receives default(T).
			if ( token != null )
				this.ServiceToken = token;

			logger = new Logger(InnerToken,corId);
		}

        /// <summary>
        /// The logger parameter hides the instance's logger field, so only a caller-supplied logger
        /// is used, and null skips logging.
        /// </summary>
        public List<string> GetAllowedMethods(object source, IEnumerable<DefinedSecurityRight> rights, Guid userId, ILogger logger)
        {
            var result = new List<string>();
            // GetMethods returns public methods, including inherited ones, so overloads can add
            // the same name more than once.
            foreach (var m in source.GetType().GetMethods().ToList())
            {
                var attributes = Attribute.GetCustomAttributes(m, typeof(SecurityRightsAttribute), true);
                if (attributes.Count() > 0)
                {
                    foreach (var a in attributes.ToList())
                    {
                        var securityAttribut = (SecurityRightsAttribute)a;
                        if (securityAttribut.IsAllowed(rights))
                        {
                            result.Add(m.Name);
                            // Stop after the first attribute that allows the method, so one method
                            // adds its name only once even with several attributes.
                            break;
                        }
                    }
                }
            }

            if (logger != null)
            {
                // Each method name is logged on its own line after the user id.
                logger.Info("Got allowed methods for user {0}:{1}", userId, result.Select(m => Environment.NewLine + m).ToText("{0}"));
            }

            return result;
        }
	}
}
