using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.DotNetExtensions;
using SettingType = Sellaza.Welletro.Common.Constants.SettingType;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Statements

    #endregion Using Statements

    /// <summary>
    ///   Represents information about a class to determine other details about it.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SettingType.PreferredCurrency))]
    [KnownType(typeof(SettingType.TopCurrencies))]
    [KnownType(typeof(SettingType.IsrSplitDefinition))]
    [KnownType(typeof(List<SettingType.IsrSplitDefinition>))]
    public class BasicSettingDTO : DataContractBase
    {
        /// <summary>
        ///   Gets or sets the name.
        /// </summary>
        /// <value> The name. </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        ///   Gets or sets the description.
        /// </summary>
        /// <value> The description. </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        ///   Gets or sets the name of the image.
        /// </summary>
        /// <value> The name of the image. </value>
        [DataMember]
        public string ImageName { get; set; }

        /// <summary>
        ///   Gets or sets the category.
        /// </summary>
        /// <value> The category. </value>
        [DataMember]
        public string Category { get; set; }

        /// <summary>
        ///   Gets or sets the name of the assembly.
        /// </summary>
        /// <value> The name of the assembly. </value>
        [DataMember]
        public string AssemblyName { get; set; }

        /// <summary>
        ///   Gets or sets the name of the class.
        /// </summary>
        /// <value> The name of the class. </value>
        [DataMember]
        public string ClassName { get; set; }

        /// <summary>
        ///   Gets or sets the properties.
        /// </summary>
        /// <value> The properties. </value>
        [DataMember]
        public List<SettingPropertyDTO> Properties { get; set; }

        /// <summary>
        ///   Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns> A <see cref="string" /> that represents this instance. </returns>
        public override string ToString()
        {
            // A null Properties list shows as 0. Example: name "Fx" with three properties gives
            // "Fx / 3".
            return Strings.Join(" / ", Name, Properties?.Count ?? 0);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is saved.
        /// </summary>
        /// <value><c>true</c> if this instance is saved; otherwise, <c>false</c>.</value>
        public bool IsSaved { get; set; }
    }
}
