/*
 * Names one hardware token by its HwTokenDTO type and a name. Its setters raise a property change
 * notification only on an actual change, and Clone builds a fresh instance that CopyTo fills with
 * both values.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.DataContracts;

#endregion

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class HardwareTokenDTO : DataContractBase
    {
        private HwTokenDTO type;
        private string name;

        [DataMember(IsRequired = true)]
        public HwTokenDTO Type
        {
            get { return type ; }
            set
            {
                if (type != value) {
                    type = value ;
                    this.NotifyPropertyChanged("Type") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string Name
        {
            get { return name ; }
            set
            {
                if (name != value) {
                    name = value ;
                    this.NotifyPropertyChanged("Name") ;
                }
            }
        }

        public virtual HardwareTokenDTO Clone()
        {
            HardwareTokenDTO tgt = new HardwareTokenDTO() ;

            this.CopyTo(tgt) ;

            return tgt ;
        }

        /// <summary>
        /// Both values are immutable (an enum and a string), so the copy shares nothing that either
        /// side can alter.
        /// </summary>
        public void CopyTo(HardwareTokenDTO tgt)
        {
            tgt.Type = this.Type ;
            tgt.Name = this.Name ;
        }
    }
}
