/*
 * Describes a stored file as a data contract: a Guid key, the original name and paths, format,
 * timestamp, size, checksum, a lock flag and a purpose, with change notification on each setter.
 * ValnerelFilename derives a storage name from the key and the original name. The serialization
 * hooks mark DateTime.MinValue and DateTime.MaxValue as UTC before writing, and turn them back
 * into plain minimum or maximum values after reading. Clone and CopyTo copy the values into a
 * fresh instance.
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
    public class FileInfoDTO : DataContractBase
    {
        private Guid id;
        private string originalName;
        private string originalPath;
        private string originalShortName;
        private string originalShortPath;
        private string format;
        private DateTime originalLastModified;
        /// <summary>
        /// An int holds sizes up to int.MaxValue, which is 2,147,483,647 bytes.
        /// </summary>
        private int originalFileSize;
        private string checkSum;
        private bool isLocked;
        private FilePurposeDTO purpose;

        [DataMember(IsRequired = true)]
        public Guid Id
        {
            get { return id ; }
            set
            {
                if (id != value) {
                    id = value ;
                    this.NotifyPropertyChanged("Id") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string OriginalName
        {
            get { return originalName ; }
            set
            {
                if (originalName != value) {
                    originalName = value ;
                    this.NotifyPropertyChanged("OriginalName") ;
                }
            }
        }

        /// <summary>
        /// OriginalPath, OriginalShortName, OriginalShortPath and Purpose are optional on read;
        /// when missing they keep null or the enum's default value.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string OriginalPath
        {
            get { return originalPath ; }
            set
            {
                if (originalPath != value) {
                    originalPath = value ;
                    this.NotifyPropertyChanged("OriginalPath") ;
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string OriginalShortName
        {
            get { return originalShortName ; }
            set
            {
                if (originalShortName != value) {
                    originalShortName = value ;
                    this.NotifyPropertyChanged("OriginalShortName") ;
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string OriginalShortPath
        {
            get { return originalShortPath ; }
            set
            {
                if (originalShortPath != value) {
                    originalShortPath = value ;
                    this.NotifyPropertyChanged("OriginalShortPath") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string Format
        {
            get { return format ; }
            set
            {
                if (format != value) {
                    format = value ;
                    this.NotifyPropertyChanged("Format") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public DateTime OriginalLastModified
        {
            get { return originalLastModified ; }
            set
            {
                if (originalLastModified != value) {
                    originalLastModified = value ;
                    this.NotifyPropertyChanged("OriginalLastModified") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public int OriginalFileSize
        {
            get { return originalFileSize ; }
            set
            {
                if (originalFileSize != value) {
                    originalFileSize = value ;
                    this.NotifyPropertyChanged("OriginalFileSize") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string CheckSum
        {
            get { return checkSum ; }
            set
            {
                if (checkSum != value) {
                    checkSum = value ;
                    this.NotifyPropertyChanged("CheckSum") ;
                }
            }
        }

        [DataMember(IsRequired = true)]
        public bool IsLocked
        {
            get { return isLocked ; }
            set
            {
                if (isLocked != value) {
                    isLocked = value ;
                    this.NotifyPropertyChanged("IsLocked") ;
                }
            }
        }

        [DataMember(IsRequired = false)]
        public FilePurposeDTO Purpose
        {
            get { return purpose ; }
            set
            {
                if (purpose != value) {
                    purpose = value ;
                    this.NotifyPropertyChanged("Purpose") ;
                }
            }
        }

		/// <summary>
		/// Joins the Guid in N format (32 hex digits with no hyphens or braces) with the original
		/// name. For example, Id 3f2504e0-4f89-11d3-9a0c-0305e82c3301 and OriginalName report.xml
		/// give 3f2504e04f8911d39a0c0305e82c3301.report.xml. A null OriginalName leaves just the
		/// digits and a trailing dot.
		/// </summary>
		public string ValnerelFilename
		{
			get { return String.Format("{0}.{1}", this.Id.ToString("N"), this.OriginalName) ; }
		}

        /// <summary>
        /// Runs before writing and touches only the two sentinel values. Each keeps its ticks but
        /// gets DateTimeKind.Utc, so it is written as a UTC time; every other value is written as
        /// it is.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // DateTime == compares ticks only and ignores Kind, so this matches the minimum
            // whatever its Kind. The field is set directly, so no notification is raised.
            if (this.originalLastModified == DateTime.MinValue) {
                this.originalLastModified = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc) ;
            }
            else if (this.originalLastModified == DateTime.MaxValue) {
                this.originalLastModified = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc) ;
            }
        }

        /// <summary>
        /// Runs after reading, as the attribute specifies, and reverses the serializing step so
        /// callers see the sentinels with Kind Unspecified again.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // Because == ignores Kind, this test is true for any value with the minimum's ticks,
            // Local and Unspecified included, and it resets that value to DateTime.MinValue.
            if (this.originalLastModified == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc)) {
                this.originalLastModified = DateTime.MinValue ;
            }
            else if (this.originalLastModified == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc)) {
                this.originalLastModified = DateTime.MaxValue ;
            }
        }

        public virtual FileInfoDTO Clone()
        {
            FileInfoDTO tgt = new FileInfoDTO() ;
            this.CopyTo(tgt) ;
            return tgt ;
        }

        /// <summary>
        /// Values go through the target's setters, so the target raises a notification for each one
        /// that changes. The order of the assignments has no effect on the result.
        /// </summary>
        public void CopyTo(FileInfoDTO tgt)
        {
            tgt.Id = this.Id ;
            tgt.CheckSum = this.CheckSum ;
            tgt.Format = this.Format ;
            tgt.OriginalFileSize = this.OriginalFileSize ;
            tgt.OriginalLastModified = this.OriginalLastModified ;
            tgt.OriginalName = this.OriginalName ;
            tgt.OriginalPath = this.OriginalPath ;
            tgt.OriginalShortName = this.OriginalShortName ;
            tgt.OriginalShortPath = this.OriginalShortPath ;
            tgt.Purpose = this.Purpose ;
        }
    }
}
