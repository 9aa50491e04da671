/*
 * Holds the fields shared by the metadata entry types: a property name, a label, read-only,
 * optional and system flags, a validation error, the names the entry depends on, and an info text.
 * Every setter compares with the stored value and calls the inherited NotifyPropertyChanged only
 * on a change, so assigning the same value again raises nothing. Derived types follow one pattern:
 * Clone creates the concrete type and CopyTo fills it, with each derived CopyTo calling the base
 * one first. Accept is the visitor entry point that derived types override to reach their own
 * handler.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataBaseDTO : DataContractBase
    {
        private   string      propertyName;
        private   string      label;
        private   bool        isReadOnly;
        private   bool        isOptional;
        private   bool        isSystem;
        private   string      validationError;
        private   List<string> dependsOn;
        private   string      infoText;

        [DataMember]
        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
                if (propertyName != value)
                {
                    propertyName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                if (label != value)
                {
                    label = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public bool IsOptional
        {
            get
            {
                return isOptional;
            }
            set
            {
                if (isOptional != value)
                {
                    isOptional = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public bool IsSystem
        {
            get
            {
                return isSystem;
            }
            set
            {
                if (isSystem != value)
                {
                    isSystem = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public string ValidationError
        {
            get
            {
                return validationError;
            }
            set
            {
                if (validationError != value)
                {
                    validationError = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public List<string> DependsOn
        {
            get
            {
                return dependsOn;
            }
            set
            {
                // The comparison is by reference, so adding or removing names inside the current
                // list raises no notification; only assigning another list does.
                if (dependsOn != value)
                {
                    dependsOn = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DataMember]
        public string InfoText
        {
            get
            {
                return infoText;
            }
            set
            {
                if (infoText != value)
                {
                    infoText = value;
                    NotifyPropertyChanged();
                }
            }
        }

        #region - Copy functionality
        /// <summary>
        /// Creates a plain base instance. Derived types override this so a clone keeps its concrete
        /// type, which matters because Accept dispatches on that type.
        /// </summary>
        public virtual MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataBaseDTO();

            CopyTo(tgt);

            return tgt;
        }

        /// <summary>
        /// DependsOn is copied into a new list so the clone can change it without touching the
        /// source; null stays null.
        /// </summary>
        public void CopyTo(MetaDataBaseDTO tgt)
        {
            if (DependsOn == null)
            {
                tgt.DependsOn = null;
            }
            else
            {
                tgt.DependsOn = new List<string>(DependsOn);
            }
            // Strings are immutable, so sharing them with the target is harmless. Each setter call
            // on the target raises one notification per changed field.
            tgt.IsSystem = IsSystem;
            tgt.IsOptional = IsOptional;
            tgt.IsReadOnly = IsReadOnly;
            tgt.Label = Label;
            tgt.PropertyName = PropertyName;
            tgt.ValidationError = ValidationError;
            tgt.InfoText = InfoText;
        }
        #endregion

        #region - IVisitor pattern
        public virtual void Accept(IMetaDataVisitor v)
        {
            // Reached for a plain MetaDataBaseDTO. A null visitor is ignored.
            v?.HandleBase(this);
        }
        #endregion
    }
}
