using System;
using System.Xml.Serialization;

namespace ZalroRix.Shared.Core.Locking
{
    [Serializable]
    public class LockArea
    {
        public const int CurrentVersion = 0;
        /// <summary>
        /// Shared by all instances without synchronization; it only tells objects in this process
        /// apart.
        /// </summary>
        private static int nextInstanceNumber = 0;

        public LockArea()
        {
            InstanceNumber = nextInstanceNumber++;
            Version = CurrentVersion;
            OwnerKey = LockOwnerKey.Current;
        }


        [XmlAttribute]
        public int Version { get; set; }

        public LockOwnerKey OwnerKey { get; set; }

        //not stored to XML
        [XmlIgnore]
        public int InstanceNumber { get; private set; }


        private int suspendSymmetry;

        //test if two areas are intersecting
        //definitions of intersecting areas are defined by extended classes
        public virtual bool Intersects(LockArea otherLockArea)
        {
            //false if other lockArea is null
            if (otherLockArea is null)
            {
                return false;
            }

            //true if instance types are equal
            if (GetType() == otherLockArea.GetType())
            {
                return true;
            }

            //symmetric test of intersection if the symmetric test is not already running
            if (suspendSymmetry == 0)
            {
                suspendSymmetry++;
                try
                {
                    if (otherLockArea.Intersects(this))
                    {
                        return true;
                    }
                }
                finally
                {
                    suspendSymmetry--;
                }
            }

            return false;
        }

        public override string ToString()
        {
            return "Lock area";
        }

        public override bool Equals(object obj)
        {
            //Check for null and compare run-time types.
            if ((obj == null) || obj.GetType() != this.GetType())
            {
                return false;
            }
            else if (obj == this) //no need for further testing if references are identical
            {
                return true;
            }
            else
            {
                var otherLockArea = (LockArea)obj;

                // Two areas are equal when their type, version and owner match. Subclasses must
                // override this to compare their own fields.
                return otherLockArea.Version == Version &&
                       otherLockArea.OwnerKey.Equals(OwnerKey);
            }
        }

        public override int GetHashCode()
        {
            return Version.GetHashCode() ^ OwnerKey.GetHashCode();
        }
    }
}
