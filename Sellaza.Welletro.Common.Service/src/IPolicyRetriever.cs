/*
 * Declares a WCF contract whose two operations answer HTTP GET on the fixed paths
 * /clientaccesspolicy.xml and /crossdomain.xml. Each operation hands the policy document back as a
 * raw stream rather than a serialized object.
 */
using System;
using System.IO;
using System.ServiceModel.Web;
using System.ServiceModel;

using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using Sellaza.Welletro.DotNetExtensions;
using System.ServiceModel.Channels;

namespace Sellaza.Welletro.Common.Service
{
    [ServiceContract(Name = "IPolicyRetriever")]
    public interface IPolicyRetriever
    {
        [OperationContract]
        [WebGet(UriTemplate = "/clientaccesspolicy.xml")]
        Stream GetSilverlightPolicy();

        [OperationContract]
        [WebGet(UriTemplate = "/crossdomain.xml")]
        Stream GetSilverlightPolicyCrossdomain();
    }
}
