/*
 * Describes a choice entry: a list of items, a chosen item and a radio-button display flag. The
 * nested Item type is a selectable entry with a key, a name, a selection flag and optional image
 * bytes, and it raises its own PropertyChanged events instead of using the base DTO's. CopyTo runs
 * the base copy and then rebuilds the target's Items as clones of the source items, producing an
 * empty list even when the source has none. That step handles only Items.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataChoiceDTO : MetaDataBaseDTO
    {
        #region   - DTO group
        #region    - MetaDataChoice.Item DTO group
        [DataContract]
        public class Item : System.ComponentModel.INotifyPropertyChanged
        {
            private Guid key;
            private string name;
            private bool isSelected;
            private byte[] image;

            [DataMember]
            public Guid Key
            {
                get
                {
                    return key;
                }
                set
                {
                    if (key != value)
                    {
                        key = value;
                        NotifyPropertyChanged();
                    }
                }
            }

            [DataMember]
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    if (name != value)
                    {
                        name = value;
                        NotifyPropertyChanged();
                    }
                }
            }

            [DataMember]
            public bool IsSelected
            {
                get
                {
                    return isSelected;
                }
                set
                {
                    if (isSelected != value)
                    {
                        isSelected = value;
                        NotifyPropertyChanged();
                    }
                }
            }

            [DataMember]
            public byte[] Image
            {
                get
                {
                    return image;
                }
                set
                {
                    if (image != value)
                    {
                        image = value;
                        NotifyPropertyChanged();
                    }
                }
            }

            #region   - Copy functionality
            /// <summary>
            /// New items have no subscribers yet, so the setter calls here raise nothing. The image
            /// bytes go into a new array, so later edits to either array stay separate.
            /// </summary>
            public virtual Item Clone()
            {
                var tgt = new Item();
                tgt.Key = Key;
                tgt.Name = Name;
                tgt.IsSelected = IsSelected;
                if (Image == null)
                {
                    tgt.Image = null;
                }
                else
                {
                    tgt.Image = new byte[Image.Length];
                    Image.CopyTo(tgt.Image, 0);
                }

                return tgt;
            }
            #endregion

            #region - Property change events
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// CallerMemberName fills in the calling property's name, so setters call this without
            /// arguments. The null check skips raising when nobody has subscribed.
            /// </summary>
            public void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion
        }
        #endregion
        #endregion

        private List<Item> items;
        private Item data;
        private bool useRadioButtons;

        #region - Properties

        #region   - Properties group
        #region    - Items property

        [DataMember]
        public List<Item> Items
        {
            get
            {
                return items;
            }
            set
            {
                // Compares list references, so adding or removing items inside the current list
                // raises no notification.
                if (items != value)
                {
                    items = value;
                    NotifyPropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// The chosen item of a plain choice; single choices keep it with its selection flag.
        /// </summary>
        [DataMember]
        public virtual Item Data
        {
            get
            {
                return data;
            }
            set
            {
                if (data != value)
                {
                    data = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Whether a plain choice shows its items as radio buttons instead of a list.
        /// </summary>
        [DataMember]
        public bool UseRadioButtons
        {
            get
            {
                return useRadioButtons;
            }
            set
            {
                if (useRadioButtons != value)
                {
                    useRadioButtons = value;
                    NotifyPropertyChanged();
                }
            }
        }
        #endregion

        #region  - Copy functionality
        public new void CopyTo(MetaDataChoiceDTO tgt)
        {
            base.CopyTo(tgt);

            // A new list is always assigned, so the target never shares the source's list, and a
            // null source list becomes an empty one. For example, a source with three items gives
            // the target three new Item objects with equal keys.
            tgt.Items = new List<MetaDataChoiceDTO.Item>();

            if (Items != null)
            {
                foreach (var item in Items)
                {
                    // Each clone is a separate object, so items in the target can be selected or
                    // renamed without changing the source.
                    tgt.Items.Add(item.Clone());
                }
            }
        }
        #endregion
    }
}
#endregion
