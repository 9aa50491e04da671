/*
 * Holds a mandator name, a service type and a registration id, and builds a display label by
 * joining the mandator name with the text of the service type.
 */
using System;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class AvailableServiceDto
    {
        public string MandatorName { get; set; }

        public ServiceType ServiceType { get; set; }

        public Guid ServiceRegistrationId { get; set; }

        public string GetCombineName()
        {
            return GetCombineName(MandatorName, ServiceType.GetTranslation());
        }

        /// <summary>
        /// Joins the two parts with " - ", so "North" and "Payroll" give "North - Payroll"; a null
        /// part prints as empty, giving " - Payroll".
        /// </summary>
        public static string GetCombineName(string mandatorName, string serviceName)
        {
            return $"{mandatorName} - {serviceName}";
        }
    }
}
