/*
 * Answers license and feature queries from license infos fetched from the system access service
 * and cached in memory. Each public lookup first calls AssertLicenseInfosAreHere. Under a lock,
 * that method reloads the cache when it is empty or its 20-minute expiry has passed. The lookup
 * then searches the cached Licenses by key or Features by name. InvalidateCache forces the next
 * lookup to reload.
 */
using Sellaza.Welletro.Administration.Service.DataContracts;
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.SystemAccess.Service.ServiceContracts;
using System;
using System.Configuration;
using System.Linq;

namespace Sellaza.Welletro.ServiceSecurity
{
    public static class LoginDomain
    {
        /// <summary>
        /// Shared cache filled by AssertLicenseInfosAreHere; null until the first lookup.
        /// </summary>
        private static LicenseInfosDTO licenseInfos;
        private static object licenseInfoRefreshLock = new object();
        /// <summary>
        /// MinValue makes the first lookup load; a load at 10:00 sets this to 10:20.
        /// </summary>
        private static DateTime nextLicenseInfoRefresh = DateTime.MinValue;

        public static LicenseDTO FindLicense(string key)
        {
            AssertLicenseInfosAreHere();
            // SingleOrDefault returns null when no license has the key and throws if more than one
            // does.
            var license = licenseInfos.Licenses.Where(l => l.Key == key).SingleOrDefault();
            return license;
        }

        public static bool HasLicense(string key, bool throwExceptionIfNot = false)
        {
            AssertLicenseInfosAreHere();
            var hasit = licenseInfos.Licenses.Any(l => l.Key == key);
            // Throws only when the license is missing and the caller asked for it; otherwise false
            // is returned.
            if (!hasit & throwExceptionIfNot)
            {
                throw new LicenseException(key);
            }
            return hasit;
        }

        public static FeatureDTO FindFeature(string name)
        {
            AssertLicenseInfosAreHere();
            var feature = licenseInfos.Features.Where(f => f.Name == name).SingleOrDefault();
            return feature;
        }

        public static bool HasFeature(string name, bool throwExceptionIfNot = false)
        {
            AssertLicenseInfosAreHere();
            var hasit = licenseInfos.Features.Any(f => f.Name == name);
            if (!hasit & throwExceptionIfNot)
            {
                throw new FeatureException(name);
            }
            return hasit;
        }

        public static bool HasFeature(DefinedFeature definedFeature, bool throwExceptionIfNot = false)
        {
            // Matches features by the enum member's name.
            return HasFeature(definedFeature.ToString(), throwExceptionIfNot);
        }

        private static void AssertLicenseInfosAreHere()
        {
            lock (licenseInfoRefreshLock)
            {
                // Clearing an expired cache sends it into the reload below.
                if (DateTime.Now >= nextLicenseInfoRefresh)
                {
                    licenseInfos = null;
                }
                if (licenseInfos == null)
                {
                    using (var svc = new ServiceClient<ISystemAccessService>(ConfigurationManager.AppSettings["SystemAccessServiceUrl"] + "/SystemAccessService.svc"))
                    {
                        var task = svc.Methods.GetLicenseInfos();
                        // Blocks while holding the lock, so concurrent lookups wait for this same
                        // load.
                        task.Wait();
                        licenseInfos = task.Result;
                        nextLicenseInfoRefresh = DateTime.Now.AddMinutes(20);
                    }
                }
            }
        }

        /// <summary>
        /// The next lookup sees an expired cache and reloads it.
        /// </summary>
        public static void InvalidateCache()
        {
            nextLicenseInfoRefresh = DateTime.MinValue;
        }
    }
}
