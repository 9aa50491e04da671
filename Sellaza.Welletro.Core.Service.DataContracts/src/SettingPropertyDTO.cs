/*
 * Holds a serializable setting entry: a key, a display name, a description, a type name, a value
 * of any type, a category, a visibility flag and a level. Value is typed object, so the KnownType
 * attributes on the class let the data contract serializer carry PreferredCurrency, TopCurrencies
 * and List<IsrSplitDefinition> values in it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Common.Constants.SettingType;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
#pragma warning disable 1591,1572,1573,1587

    // ----------------------------------------------------------------------
    // SettingPropertyDTO base class
    // ----------------------------------------------------------------------
	[DataContract]
	[KnownType(typeof(PreferredCurrency))]
	[KnownType(typeof(TopCurrencies))]
	[KnownType(typeof(List<IsrSplitDefinition>))]
	public class SettingPropertyDTO : DataContractBase
	{
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ValueType { get; set; }

        [DataMember]
        public Object Value { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public bool IsVisible { get; set; }

        [DataMember]
        public Level Level { get; set; }

        public override string ToString()
        {
            // A null Value is passed to Strings.Join as the text "null". The key, value type and
            // category are passed as they are, with " / " as the separator.
            return Strings.Join(" / ", new object[] { this.Key, (this.Value != null ? this.Value.ToString() : "null"), this.ValueType, this.Category });
        }
		
		public SettingPropertyDTO ()
		{
		}
	}
}
