using System;
using System.IO;
using System.Xml.Serialization;

namespace ZalroRix.Shared.Core.Locking
{
    /// <summary>
    /// LlockOwner holds information about the owners locking applications, 
    /// locking applications create a lock owner that holds information about the process that created it 
    /// , the app that locked it and the user that started the app. This will let us know who's causing 
    /// a blocking so that the user/admin can handle the issue appropriately.
    /// </summary>
    [Serializable]
    public class LockOwner
    {
        #region Constants

        public const int CurrentVersion = 0;

        #endregion Constants
        #region Static Methods

        /// <summary>
        /// Fails on files written by a newer version, so old clients do not misread owner data.
        /// </summary>
        public static LockOwner Read(Stream stream)
        {
            LockOwner result = (LockOwner)lockOwnerSerializer.Deserialize(stream);

            //throws exception if a process does not run the newest version
            if (result.Version > CurrentVersion)
            {
                throw new VersionMismatchException("lockOwner", result, "The current lock owner was created by a newer version of this application. This application has to be updated.");
            }

            if (result.Key.Version > LockOwnerKey.CurrentVersion)
            {
                throw new VersionMismatchException("lockOwner.Key", result.Key, "The key of the lock owner was created by a newer version of this application. This application has to be updated.",
                    new Argument("lockOwner", result));
            }

            return result;
        }

        #endregion Static Methods
        #region Properties

        /// <summary>
        /// Gets or sets the LockOwnerVersion
        /// </summary>
        [XmlAttribute]
        public int Version { get; set; }


        /// <summary>
        /// The unique key for the owner
        /// </summary>
        public LockOwnerKey Key { get; set; }

        /// <summary>
        /// Gets or sets the process name of the owner
        /// </summary>
        public string ProcessName { get; set; }


        /// <summary>
        /// Gets or sets the windows user name of the owner
        /// </summary>
        public string WindowsUserName { get; set; }

        /// <summary>
        /// Gets or sets the application user name of the owner.
        /// Some applications have a user, that is more appropriate to 
        /// find out who is using a particular lock area.
        /// Use this optional field in these cases.
        /// </summary>
        public string ApplicationUserName { get; set; }

        #endregion Properties

        private static readonly XmlSerializer lockOwnerSerializer = new XmlSerializer(typeof(LockOwner));

        public LockOwner()
        {
            Version = CurrentVersion;
            ProcessName = "";
            WindowsUserName = "";
            ApplicationUserName = "";
        }

        public void Write(Stream stream)
        {
            lockOwnerSerializer.Serialize(stream, this);
        }

        public override string ToString()
        {
            return $"{Key} ({ProcessName}) started by user {WindowsUserName} (app user name '{ApplicationUserName}')";
        }

    }
}
