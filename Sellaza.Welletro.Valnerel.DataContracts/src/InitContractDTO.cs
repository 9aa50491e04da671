/*
 * Carries the state of one contract initialization step: the contract, the metadata page to show,
 * an optional button choice, descriptions of the running process and of the last result, and a log
 * Guid. The serialization hooks forward only to the contract and the page. Clone makes a deep copy
 * through CopyTo, rebuilding the process descriptions and cloning the buttons when present.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Common.DataContracts;

#endregion

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    /// <summary>
    /// KnownType and XmlInclude register MetaDataButtonsDTO with DataContractSerializer and
    /// XmlSerializer, so an instance of it can be written and read where a member's declared type
    /// is a more general one.
    /// </summary>
    [DataContract]
    [KnownType(typeof(MetaDataButtonsDTO))]
    [System.Xml.Serialization.XmlInclude(typeof(MetaDataButtonsDTO))]
    public class InitContractDTO : DataContractBase
    {
        /// <summary>
        /// A plain title and description pair. Its auto-properties raise no change notifications,
        /// and both members are optional on read.
        /// </summary>
        [DataContract]
        public class ProcessDescription
        {
            [DataMember]
            public string Title { get; set; }
            [DataMember]
            public string Description { get; set; }
        }

		private ContractDetailDTO contract ;
		private MetaDataPageDTO metaPage ;
        private MetaDataSingleChoiceDTO buttons;
        private ProcessDescription currentProc ;
        private ProcessDescription lastResult ;
        private System.Guid logId ;

		[DataMember(IsRequired = true)]
		public ContractDetailDTO Contract
		{
			get { return contract ; }
			set
			{
				if (contract != value) {
					contract = value ;
					this.NotifyPropertyChanged("Contract") ;
				}
			}
		}

		[DataMember(IsRequired = true)]
		public MetaDataPageDTO MetaPage
		{
			get { return metaPage ; }
			set
			{
				if (metaPage != value) {
					metaPage = value ;
					this.NotifyPropertyChanged("MetaPage") ;
				}
			}
		}

        [DataMember(IsRequired = false)]
        public MetaDataSingleChoiceDTO Buttons
        {
            get { return buttons; }
            set
            {
                if (buttons != value)
                {
                    buttons = value;
                    this.NotifyPropertyChanged("Buttons");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public ProcessDescription CurrentProcess
        {
            get { return currentProc ; }
            set
            {
                if (currentProc != value) {
                    currentProc = value ;
                    this.NotifyPropertyChanged("CurrentProcess") ;
                }
            }
        }

        [DataMember(IsRequired = false)]
        public ProcessDescription LastResult
        {
            get { return lastResult ; }
            set
            {
                if (lastResult != value) {
                    lastResult = value ;
                    this.NotifyPropertyChanged("LastResult") ;
                }
            }
        }

        /// <summary>
        /// The Id that identifies any system log messages that were created
        /// while processing the request
        /// </summary>
        [DataMember(IsRequired = false)]
        public System.Guid LogId
        {
            get { return logId; }
            set
            {
                if (logId != value) {
                    logId = value;
                    this.NotifyPropertyChanged("LogId");
                }
            }
        }

        /// <summary>
        /// Only Contract and MetaPage are forwarded; no hook is called from here for Buttons or the
        /// process descriptions.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            if (this.Contract != null) {
                this.Contract.OnSerializing(context) ;
            }

            if (this.MetaPage != null) {
                this.MetaPage.OnSerializing(context) ;
            }
        }

        /// <summary>
        /// The attribute makes this run after the members have been read, so the checks see the
        /// received values.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (this.Contract != null) {
                this.Contract.OnDeserializing(context) ;
            }

            if (this.MetaPage != null) {
                this.MetaPage.OnDeserializing(context) ;
            }
        }

        public virtual InitContractDTO Clone()
		{
            InitContractDTO tgt = new InitContractDTO() ;

			this.CopyTo(tgt) ;

			return tgt ;
		}

		/// <summary>
		/// Precondition: Contract and MetaPage must be non-null, because both are used without a
		/// check. The three optional members below are null-checked.
		/// </summary>
		public void CopyTo(InitContractDTO tgt)
		{
            tgt.Contract = new ContractDetailDTO() ;
			this.Contract.CopyTo(tgt.Contract) ;
            tgt.MetaPage = this.MetaPage.Clone() ;
            // Each description is rebuilt as a new object with the same Title and Description, so
            // editing it on the copy leaves the source untouched.
            if (this.CurrentProcess == null) {
                tgt.CurrentProcess = null ;
            }
            else {
                tgt.CurrentProcess = new ProcessDescription() {
                    Title = this.CurrentProcess.Title,
                    Description = this.CurrentProcess.Description
                };
            }
            if (this.LastResult == null) {
                tgt.LastResult = null ;
            }
            else {
                tgt.LastResult = new ProcessDescription() {
                    Title = this.LastResult.Title,
                    Description = this.LastResult.Description
                };
            }
            // A Guid is a value type, so assigning it already makes an independent copy.
            tgt.LogId = this.LogId;
            // A missing button choice stays missing in the copy.
            if (this.Buttons == null)
            {
                tgt.Buttons = null;
            }
            else
            {
                // The copy has the same concrete type and data as the source's Buttons.
                tgt.Buttons = (MetaDataSingleChoiceDTO)this.Buttons.Clone();
            }
		}
	}
}
