using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Directives

    #endregion Using Directives

    /// <summary>
    ///   Represents a custom modified data contract.
    /// </summary>
    [DataContract]
    public class CustomizedDTO : DataContractBase
    {
        /// <summary>
        ///   Gets or sets the dashboard.
        /// </summary>
        /// <value> The dashboard. </value>
        [DataMember]
        public string Dashboard { get; set; }

        /// <summary>
        ///   Gets or sets the logo.
        /// </summary>
        /// <value> The logo. </value>
        [DataMember]
        public string Logo { get; set; }
    }
}
