/*
 * Describes one page as a serializable contract: a name, a title, a list of elements, a
 * validation-error flag and an auto-reload time. The attribute list registers the derived element
 * types with both the data contract serializer and the XML serializer, so Items, typed as the base
 * element, can carry them. The serialization hooks forward to the date-time elements and groups in
 * Items, and groups walk their own children. Clone builds a copy through CopyTo, cloning each
 * element. Accept routes the page to a typed visitor or throws.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Common.Constants;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    #region MetaDataPageDTO
    
    // Each KnownType and XmlInclude pair registers one derived element type with the two
    // serializers, because Items is declared only with the base element type.
    [DataContract]
    [KnownType(typeof(MetaDataActivityDTO))]
    [XmlInclude(typeof(MetaDataActivityDTO))]
    [KnownType(typeof(MetaDataBinaryDTO))]
    [XmlInclude(typeof(MetaDataBinaryDTO))]
    [KnownType(typeof(MetaDataBoolDTO))]
    [XmlInclude(typeof(MetaDataBoolDTO))]
    [KnownType(typeof(MetaDataButtonsDTO))]
    [XmlInclude(typeof(MetaDataButtonsDTO))]
    [KnownType(typeof(MetaDataChoiceRadioDTO))]
    [XmlInclude(typeof(MetaDataChoiceRadioDTO))]
    [KnownType(typeof(MetaDataChoiceComboDTO))]
    [XmlInclude(typeof(MetaDataChoiceComboDTO))]
    [KnownType(typeof(MetaDataChoiceAutoCompleteDTO))]
    [XmlInclude(typeof(MetaDataChoiceAutoCompleteDTO))]
    [KnownType(typeof(MetaDataChoiceToggleDTO))]
    [XmlInclude(typeof(MetaDataChoiceToggleDTO))]
    [KnownType(typeof(MetaDataChoiceCheckDTO))]
    [XmlInclude(typeof(MetaDataChoiceCheckDTO))]
    [KnownType(typeof(MetaDataFileDownloadDTO))]
    [XmlInclude(typeof(MetaDataFileDownloadDTO))]
    [KnownType(typeof(MetaDataFileUploadDTO))]
    [XmlInclude(typeof(MetaDataFileUploadDTO))]
    [KnownType(typeof(MetaDataShortDTO))]
    [XmlInclude(typeof(MetaDataShortDTO))]
    [KnownType(typeof(MetaDataUShortDTO))]
    [XmlInclude(typeof(MetaDataUShortDTO))]
    [KnownType(typeof(MetaDataIntDTO))]
    [XmlInclude(typeof(MetaDataIntDTO))]
    [KnownType(typeof(MetaDataUIntDTO))]
    [XmlInclude(typeof(MetaDataUIntDTO))]
    [KnownType(typeof(MetaDataDecimalDTO))]
    [XmlInclude(typeof(MetaDataDecimalDTO))]
    [KnownType(typeof(MetaDataDoubleDTO))]
    [XmlInclude(typeof(MetaDataDoubleDTO))]
    [KnownType(typeof(MetaDataStringDTO))]
    [XmlInclude(typeof(MetaDataStringDTO))]
    [KnownType(typeof(MetaDataDateTimeDTO))]
    [XmlInclude(typeof(MetaDataDateTimeDTO))]
    [KnownType(typeof(MetaDataGroupDTO))]
    [XmlInclude(typeof(MetaDataGroupDTO))]
    [KnownType(typeof(MetaDataImageDTO))]
    [XmlInclude(typeof(MetaDataImageDTO))]
    [KnownType(typeof(MetaDataPasswordDTO))]
    [XmlInclude(typeof(MetaDataPasswordDTO))]
    [KnownType(typeof(MetaDataUrlDTO))]
    [XmlInclude(typeof(MetaDataUrlDTO))]
    public class MetaDataPageDTO : DataContractBase
    {
        #region Properties

        private string pageName;
        private string title;
        // Null is kept apart from empty: the hooks skip a null list and CopyTo leaves it null.
        private List<MetaDataBaseDTO> items;
        private bool hasValidationErrors;
        // Stored exactly as given; this class sets no range or unit for it.
        private int autoReloadTime;

        [DataMember]
        public string PageName
        {
            get { return this.pageName; }
            set
            {
                if (this.pageName != value)
                {
                    this.pageName = value;
                    NotifyPropertyChanged("PageName");
                }
            }
        }

        [DataMember]
        public string Title
        {
            get { return this.title; }
            set
            {
                if (this.title != value)
                {
                    this.title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }

        [DataMember]
        public List<MetaDataBaseDTO> Items
        {
            get { return this.items; }
            set
            {
                // This is a reference comparison only, so changes inside the current list do not
                // notify.
                if (this.items != value)
                {
                    this.items = value;
                    NotifyPropertyChanged("Items");
                }
            }
        }

        // With IsRequired set, the data contract serializer rejects incoming data that lacks this
        // member instead of letting it default to false.
        [DataMember(IsRequired = true)]
        public bool HasValidationErrors
        {
            get { return this.hasValidationErrors; }
            set
            {
                if (this.hasValidationErrors != value)
                {
                    this.hasValidationErrors = value;
                    NotifyPropertyChanged("HasValidationErrors");
                }
            }
        }

        /// <summary>
        /// AutoReloadTime
        /// </summary>
        [DataMember]
        public int AutoReloadTime
        {
            get { return this.autoReloadTime; }
            set
            {
                if (this.autoReloadTime != value)
                {
                    this.autoReloadTime = value;
                    NotifyPropertyChanged("AutoReloadTime");
                }
            }
        }
        #endregion

        #region DataContract Serialization Methods

        // Only date-time elements and groups receive the call. Groups pass it on to their
        // children, so date-time elements nested at any depth are reached.
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            if (null != this.items)
            {
                foreach (MetaDataBaseDTO md in this.items)
                {
                    MetaDataDateTimeDTO item;
                    item = md as MetaDataDateTimeDTO;
                    if (null != item) item.OnSerializing(context);

                    MetaDataGroupDTO item2;
                    item2 = md as MetaDataGroupDTO;
                    if (null != item2) item2.OnSerializing(context);
                }
            }
        }
        // Bound to OnDeserialized, so it runs after the page and its Items have been read.
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (null != this.items)
            {
                foreach (MetaDataBaseDTO md in this.items)
                {
                    MetaDataDateTimeDTO item;
                    item = md as MetaDataDateTimeDTO;
                    if (null != item) item.OnDeserializing(context);

                    MetaDataGroupDTO item2;
                    item2 = md as MetaDataGroupDTO;
                    if (null != item2) item2.OnDeserializing(context);
                }
            }
        }
      

        #endregion
      
        #region Methods


        // Virtual, so a derived page can return its own type. It creates an empty page and fills
        // it through CopyTo.
        public virtual MetaDataPageDTO Clone()
        {
            MetaDataPageDTO tgt = new MetaDataPageDTO();
            CopyTo(tgt);
            return tgt;
        }

      
        // Items are deep-cloned one by one. The base members are not copied here, and a null
        // Items list stays null in the copy.
        public void CopyTo(MetaDataPageDTO tgt)
        {
            tgt.PageName = PageName;
            tgt.Title = Title;
            // The target always gets a new list, never the source's, so later edits to one page's
            // list leave the other untouched.
            tgt.Items = null == Items ? null : new List<MetaDataBaseDTO>();
            if (null != Items)
            {
                foreach (MetaDataBaseDTO item in Items)
                {
                    // A null entry in Items would throw NullReferenceException at this call.
                    tgt.Items.Add(item.Clone());
                }
            }
            tgt.HasValidationErrors = HasValidationErrors;
            tgt.AutoReloadTime = AutoReloadTime;
        }

        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            // The visitor must implement the generic interface for this page type. For any other
            // visitor the cast yields null.
            IValnerelDataContractVisitor<MetaDataPageDTO> tv = visitor as IValnerelDataContractVisitor<MetaDataPageDTO>;
            if (tv != null)
            {
                tv.Visit(this);
            }
            else
            {
                // A visitor that fails the cast lands here and gets an exception naming its own
                // type and the expected interface.
                throw new Exception(string.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<MetaDataPageDTO>).Name));
            }
        }


        #endregion
    }

    #endregion
}
