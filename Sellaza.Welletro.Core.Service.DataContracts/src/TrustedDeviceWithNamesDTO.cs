/*
 * Extends TrustedDeviceDTO with a user name, a trusting user's name and a modification time. Each
 * of these raises NotifyPropertyChanged from the base chain only when its value changes. Unlike
 * the other classes here, this one carries no DataContract or DataMember attributes.
 */
using System;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
#pragma warning disable 1591,1572,1573,1587

    // ----------------------------------------------------------------------
    // TrustedDeviceWithNamesDTO  base class
    // ----------------------------------------------------------------------
    public class TrustedDeviceWithNamesDTO : TrustedDeviceDTO
    {
        private string userName;
        public string UserName
        {
            get { return userName; }
            set
            {
                if (value != userName)
                {
                    userName = value;
                    NotifyPropertyChanged("UserName");
                }
            }
        }

        private string trustingUserName;
        public string TrustingUserName
        {
            get { return trustingUserName; }
            set
            {
                if (value != trustingUserName)
                {
                    trustingUserName = value;
                    NotifyPropertyChanged("TrustingUserName");
                }
            }
        }

        private DateTime modifiedAt;
        public DateTime ModifiedAt
        {
            get { return modifiedAt; }
            set
            {
                // DateTime inequality ignores Kind, so assigning a value with the same ticks but a
                // different kind keeps the old value and raises nothing.
                if (value != modifiedAt)
                {
                    modifiedAt = value;
                    NotifyPropertyChanged("ModifiedAt");
                }
            }
        }
    }
}
