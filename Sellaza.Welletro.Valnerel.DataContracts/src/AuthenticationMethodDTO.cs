/*
 * Serializable data contract describing one authentication method: its mode, its name, and three
 * flags saying whether a hardware token, personal data or keys are involved. Each setter compares
 * the new value with the stored field and returns early when they are equal, so
 * NotifyPropertyChanged is called only on a real change. Clone builds a fresh instance and fills
 * it through CopyTo, which assigns through the setters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class AuthenticationMethodDTO : DataContractBase
    {
        private AuthModeDTO type;
        /// <summary>
        /// IsRequired makes the DataContractSerializer reject a payload that lacks this member, and
        /// the same holds for all five members here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public AuthModeDTO Type
        {
            get { return type; }
            set
            {
                if (type == value)
                    return;
                type = value;
                NotifyPropertyChanged("Type");
            }
        }

        private String name;
        [DataMember(IsRequired = true)]
        public String Name
        {
            get { return name; }
            set
            {
                // String equality here is by value, so assigning an equal but distinct string
                // object raises no notification.
                if (name == value)
                    return;
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private bool needsHardwareToken;
        [DataMember(IsRequired = true)]
        public bool NeedsHardwareToken
        {
            get { return needsHardwareToken; }
            set
            {
                if (needsHardwareToken == value)
                    return;
                needsHardwareToken = value;
                NotifyPropertyChanged("NeedsHardwareToken");
            }
        }
        private bool needsPersonalData;
        [DataMember(IsRequired = true)]
        public bool NeedsPersonalData
        {
            get { return needsPersonalData; }
            set
            {
                if (needsPersonalData == value)
                    return;
                needsPersonalData = value;
                NotifyPropertyChanged("NeedsPersonalData");
            }
        }


        private bool hasKeys;
        [DataMember(IsRequired = true)]
        public bool HasKeys
        {
            get { return hasKeys; }
            set
            {
                if (hasKeys == value)
                    return;
                hasKeys = value;
                NotifyPropertyChanged("HasKeys");
            }
        }

        /// <summary>
        /// Always creates a plain AuthenticationMethodDTO, so a derived type must override this to
        /// keep its own state in the copy.
        /// </summary>
        public virtual AuthenticationMethodDTO Clone()
        {
            AuthenticationMethodDTO tgt = new AuthenticationMethodDTO();
            this.CopyTo(tgt);
            return tgt;
        }

        /// <summary>
        /// Assigns through the target's setters, so the target fires one notification for each
        /// property that actually differs; tgt must not be null.
        /// </summary>
        public void CopyTo(AuthenticationMethodDTO tgt)
        {
            tgt.Type = this.Type;
            tgt.Name = this.Name;
            tgt.NeedsHardwareToken = this.NeedsHardwareToken;
            tgt.NeedsPersonalData = this.NeedsPersonalData;
            tgt.HasKeys = this.HasKeys;
        }

    }
}
