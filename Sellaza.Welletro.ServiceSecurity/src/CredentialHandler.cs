/*
 * Pulls a username and password from an incoming message: from an HTTP Basic Authorization header
 * when one is present, and otherwise from username and password parameters in the query string of
 * the message's To address.
 */
using System;
using System.Linq;
using System.Net;
using System.ServiceModel.Channels;
using System.Text;

namespace Sellaza.Welletro.ServiceSecurity
{

    public class CredentialHandler
    {
        /// <summary>
        /// Returns false only when an exception escapes the lookup, e.g. no HTTP request property
        /// or a repeated query key; a missing key yields true with a null value, and a malformed
        /// header yields true with empty strings.
        /// </summary>
        public bool FindCredentials(Message message, out string username, out string password)
        {
            username = string.Empty;
            password = string.Empty;
            try
            {
                if (HasAuthorizationHeader(message))
                {
                    GetAuthorization(message, out username, out password);
                }
                else
                {
                    // Query values are taken as written, without URL decoding:
                    // "?username=ann&password=a%3D" gives "ann" and "a%3D".
                    var authParameters = message.Headers.To.Query.Replace("?", string.Empty).Split('&');
                    username = authParameters.Where(a => a.Split('=')[0].Equals("username")).SingleOrDefault();
                    password = authParameters.Where(a => a.Split('=')[0].Equals("password")).SingleOrDefault();
                    if (username != null)
                        username = username.Replace("username=", string.Empty);
                    if (password != null)
                        password = password.Replace("password=", string.Empty);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool HasAuthorizationHeader(Message message)
        {
            var requestProperties = message.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
            var webHeaderCollection = requestProperties.Headers;
            if (!webHeaderCollection.AllKeys.Contains(HttpRequestHeader.Authorization.ToString()))
            {
                return false;
            }
            return true;
        }

        private bool GetAuthorization(Message message, out string username, out string password)
        {
            try
            {
                var requestProperties = message.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
                var webHeaderCollection = requestProperties.Headers;
                var reciviedAutorization = webHeaderCollection[HttpRequestHeader.Authorization.ToString()];
                // The first six characters are dropped as the scheme without checking it. The rest
                // is decoded from base64 as UTF-8 text and split at the first colon only, so
                // "ann:a:b" gives "ann" and "a:b", and text with no colon becomes both username
                // and password.
                var astr = Convert.FromBase64String(reciviedAutorization.Substring("Basic ".Length).Trim());
                var astru = System.Text.Encoding.UTF8.GetString(astr);
                var cred = astru.Split(new[] { ':' }, 2);
                username = cred.FirstOrDefault();
                password = cred.LastOrDefault();
                return true;
            }
            catch (Exception)
            {
                username = string.Empty;
                password = string.Empty;
                return false;
            }
        }
    }
}
