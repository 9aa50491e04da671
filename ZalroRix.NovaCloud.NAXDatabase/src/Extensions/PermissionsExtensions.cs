/*
 * Helpers for the Permissions flag enum and for service types. They break a combined value into
 * its single members, give each service type its default, full and admin permission sets, and test
 * for admin bits. They also build a readable line for a user permission record. ToDisplayText
 * relies on Split to list the granted members before translating each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXDatabase.Extensions
{
    public static class PermissionsExtensions
    {
        /// <summary>
        /// Returns every declared enum member whose bits are all contained in the given value, so a
        /// member made of several bits is listed too when all its bits are present.
        /// </summary>
        public static List<Permissions> Split(this Permissions permission)
        {
            List<Permissions> returnValue = new List<Permissions>();
            foreach (Permissions p in Enum.GetValues(typeof(Permissions)))
            {
                // A member with no bits set always passes this test, because ANDing it with
                // anything gives back that member.
                if ((p & permission) == p)
                {
                    returnValue.Add(p);
                }
            }
            // None is dropped only when something else matched, so an input that matches nothing
            // else still returns a list holding just None.
            if (returnValue.Count > 1)
            {
                returnValue.Remove(Permissions.None);
            }
            return returnValue;
        }

        /// <summary>
        /// Only Payment and Address have a default; every other service type gets None.
        /// </summary>
        public static Permissions GetDefaultPermissions(this ServiceType serviceType)
        {
            if (serviceType == ServiceType.Payment)
            {
                return Permissions.ViewAccountPaymentInfo;
            }
            if (serviceType == ServiceType.Address)
            {
                return Permissions.ModifyAllAddresses;
            }

            return Permissions.None;
        }

        /// <summary>
        /// The full set each service may grant, which includes its admin flag and, for Payment, the
        /// default from GetDefaultPermissions.
        /// </summary>
        public static Permissions GetServicePermissions(this ServiceType serviceType)
        {
            if (serviceType == ServiceType.Payment)
            {
                return Permissions.ModifyPayments | Permissions.ReleaswelleTros | Permissions.ViewAccountPaymentInfo | Permissions.PaymentServiceAdmin;
            }
            if (serviceType == ServiceType.Address)
            {
                return Permissions.ViewAccountingReports | Permissions.ReadOnlyAllAddresses | Permissions.ModifyAllAddresses | Permissions.ModifyOwnAddress | Permissions.DeleteAllAddresses | Permissions.AddressServiceAdmin;
            }

            return Permissions.None;
        }

        /// <summary>
        /// Unlike the two methods above, an unlisted service type does not fall back to None here;
        /// it throws.
        /// </summary>
        public static Permissions GetServiceAdminPermission(this ServiceType serviceType)
        {
            if (serviceType == ServiceType.Payment)
                return Permissions.PaymentServiceAdmin;
            if (serviceType == ServiceType.Address)
                return Permissions.AddressServiceAdmin;

            throw new Exception("Invalid operation exception");
        }

        public static bool IsServiceAdmin(this Permissions permission)
        {
            return permission.IsAddressServiceAdmin() || permission.IsPaymentServiceAdmin();
        }

        /// <summary>
        /// Requires every bit of the admin flag to be set, not just any overlapping bit.
        /// </summary>
        public static bool IsAddressServiceAdmin(this Permissions permission)
        {
            return (permission & Permissions.AddressServiceAdmin) == Permissions.AddressServiceAdmin;
        }

        public static bool IsPaymentServiceAdmin(this Permissions permission)
        {
            return (permission & Permissions.PaymentServiceAdmin) == Permissions.PaymentServiceAdmin;
        }

        /// <summary>
        /// A null record gives an empty string, but a null or empty user name still produces the ":
        /// " prefix followed by the permissions.
        /// </summary>
        public static string ToDisplayText(this NovaUserPermission permission, string novaUserName)
        {
            if (permission == null)
            {
                return string.Empty;
            }

            // Each granted flag from Split is translated and joined with bare commas, for example
            // "name: A,B".
            return $"{(!string.IsNullOrEmpty(novaUserName) ? novaUserName : string.Empty)}: {string.Join(",", permission.Permission.Split().Select(p => p.GetTranslation()).ToList())}";
        }
    }
}
