/*
 * Turns service types and permission flags into German display labels. The Permissions overloads
 * read the language from UserContext.Instance, but every branch ends in the same German lookup.
 * GetTranslations first breaks a value into single flags with Split from PermissionsExtensions,
 * because the private lookup only matches exact single values. Public and private overloads share
 * names and are chosen by their parameter type.
 */
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXDatabase.Extensions
{
    public static class NAXTranslationExtensions
    {
        /// <summary>
        /// The display name for an unknown service includes the enum value so it stays
        /// distinguishable.
        /// </summary>
        public static string GetAppName(this ServiceType serviceType)
        {
            // Only Address and Payment have fixed names; for example, an undefined value 7 falls
            // to the default and gives "Unknown App (7)".
            switch (serviceType)
            {
                case ServiceType.Address:
                    return "NAX";
                case ServiceType.Payment:
                    return "X-Maker App";
                default:
                    return $"Unknown App ({serviceType})";
            }
        }

        public static string GetTranslation(this ServiceType serviceType)
        {
            // Unlike the Permissions overload, this one does not read UserContext, because only
            // German labels exist for service types.
            return GetGermanTranslation(serviceType);
        }

        private static string GetGermanTranslation(this ServiceType serviceType)
        {
            switch (serviceType)
            {
                case ServiceType.Address:
                    return "Adressservice";
                case ServiceType.Payment:
                    return "Zahlungservice";
                default:
                    // Any other service type is shown by its enum name instead of a German label.
                    return serviceType.ToString();
            }
        }

        /// <summary>
        /// Every language currently falls back to German, so the result never depends on
        /// UserContext.
        /// </summary>
        public static string GetTranslation(this Permissions permission)
        {
            UserLanguage userLanguage = UserContext.Instance.Language;
            switch (userLanguage)
            {
                case UserLanguage.German:
                    return GetGermanTranslation(permission);
            }
            // A language not handled in the switch reaches this same German lookup, so German and
            // non-German users get identical text.
            return GetGermanTranslation(permission);
        }

        /// <summary>
        /// Produces one label per flag from Split, so a NONE value alone yields just "Keine
        /// Berechtigung".
        /// </summary>
        public static List<string> GetTranslations(this Permissions permission)
        {
            List<string> returnValue = new List<string>();

            // Split yields each defined flag contained in the value, so a value holding
            // ReadOnlyAllAddresses and DeleteAllAddresses gives "Alle Adressen lesen" and
            // "Adressen löschen" in the order Split returns them.
            foreach (Permissions p in permission.Split())
            {
                // The language is read again on every pass, once per split flag.
                UserLanguage userLanguage = UserContext.Instance.Language;
                switch (userLanguage)
                {
                    case UserLanguage.German:
                        returnValue.Add(GetGermanTranslation(p));
                        break;
                    default:
                        returnValue.Add(GetGermanTranslation(p));
                        break;
                }
            }

            return returnValue;
        }


        /// <summary>
        /// Matches exact single values only; a combined flag value falls to the default label, so
        /// split combinations first. Both administration flags share the label "Administrator".
        /// </summary>
        private static string GetGermanTranslation(this Permissions permission)
        {
            switch (permission)
            {
                case Permissions.None:
                    return "Keine Berechtigung";
                case Permissions.AddressServiceAdmin:
                    return "Administrator";
                case Permissions.ReadOnlyAllAddresses:
                    return "Alle Adressen lesen";
                case Permissions.ModifyAllAddresses:
                    return "Alle Adressen lesen und schreiben";
                case Permissions.ModifyOwnAddress:
                    return "Eigene Adresse ändern";
                case Permissions.PaymentServiceAdmin:
                    return "Administrator";
                case Permissions.ReleaswelleTros:
                    return "Zahlungen freigeben";
                case Permissions.ViewAccountPaymentInfo:
                    return "Konten- und Zahlungsinformationen lesen";
                case Permissions.ViewAccountingReports:
                    return "Konteninformationen lesen";
                case Permissions.DeleteAllAddresses:
                    return "Adressen löschen";
                case Permissions.ModifyPayments:
                    return "Zahlung erfassen";
                // Labels are not unique: AddressServiceAdmin and PaymentServiceAdmin both give
                // "Administrator", so the text alone cannot tell the two services apart.
                default:
                    return "Unbekannte Berechtigung";
            }
        }
    }
}
