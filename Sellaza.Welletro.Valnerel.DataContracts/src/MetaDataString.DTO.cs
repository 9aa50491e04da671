/*
 * Holds a string value together with length limits, a second label and a pattern text, as a
 * serializable element. Each setter notifies only when the value differs. C# string comparison is
 * by value and ordinal, so an equal string held in another object raises nothing. Clone builds a
 * new instance and fills it through CopyTo after the base members, and Accept hands it to
 * HandleString. Nothing in this class checks Data against the limits or the pattern.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    #region MetaDataStringDTO

    [DataContract]
    public class MetaDataStringDTO : MetaDataBaseDTO
    {
        #region Properties

        private string data;
        /// <summary>
        /// Both limits default to zero and are stored as given. Nothing here keeps the minimum at
        /// or below the maximum.
        /// </summary>
        private int minimumLength;
        private int maximumLength;
        private string secondLabel;
        /// <summary>
        /// Kept as plain text; nothing in this class compiles or applies it.
        /// </summary>
        private string regEx;



        /// <summary>
        /// Data
        /// </summary>
        [DataMember]
        public string Data
        {
            get { return this.data; }
            set
            {
                // Null and empty are different values here, so changing null to an empty string
                // notifies.
                if (this.data != value)
                {
                    this.data = value;
                    NotifyPropertyChanged("Data");
                }
            }
        }

        [DataMember]
        public int MinimumLength
        {
            get { return this.minimumLength; }
            set
            {
                if (this.minimumLength != value)
                {
                    this.minimumLength = value;
                    NotifyPropertyChanged("MinimumLength");
                }
            }
        }

        [DataMember]
        public int MaximumLength
        {
            get { return this.maximumLength; }
            set
            {
                if (this.maximumLength != value)
                {
                    this.maximumLength = value;
                    NotifyPropertyChanged("MaximumLength");
                }
            }
        }

        [DataMember]
        public string SecondLabel
        {
            get { return this.secondLabel; }
            set
            {
                if (this.secondLabel != value)
                {
                    this.secondLabel = value;
                    NotifyPropertyChanged("SecondLabel");
                }
            }
        }

        [DataMember]
        public string RegEx
        {
            get { return this.regEx; }
            set
            {
                if (this.regEx != value)
                {
                    this.regEx = value;
                    NotifyPropertyChanged("RegEx");
                }
            }
        }
        #endregion

        #region Methods

        public override MetaDataBaseDTO Clone()
        {
            MetaDataStringDTO tgt = new MetaDataStringDTO();
            CopyTo(tgt);
            return tgt;
        }

        public void CopyTo(MetaDataStringDTO tgt)
        {
            // The base members are copied first, then the five own fields. Strings are immutable,
            // so sharing the references still leaves the two objects independent.
            base.CopyTo(tgt);
            tgt.Data = Data;
            tgt.MinimumLength = MinimumLength;
            tgt.MaximumLength = MaximumLength;
            tgt.SecondLabel = SecondLabel;
            tgt.RegEx = RegEx;
        }

        /// <summary>
        /// Accepts the visitor for multiple dispatch.
        /// </summary>
        public override void Accept(IMetaDataVisitor v)
        {
            // Check if the inbound visitor is not null
            if (v != null)
            {
                // Derived types override this method, so a password element reaches HandlePassword
                // instead of this call.
                v.HandleString(this);
            }
        }

        #endregion
    }

    #endregion
}
