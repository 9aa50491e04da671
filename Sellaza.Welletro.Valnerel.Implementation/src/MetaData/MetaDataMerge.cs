/*
 * Copies edited metadata pages from a source into a target, matching pages by PageName and fields
 * by PropertyName, and reshapes the target to follow the source. Each page or group first drops
 * its non-system items. Every source item is then sent through Accept to the Handle method for its
 * type, which finds or creates the same-named target item with GetElement and copies the values
 * across. currentContext holds the list being filled, and HandleGroup swaps it for the group's own
 * list and puts it back afterwards. A stored item whose type no longer fits raises an exception,
 * and a password that comes back as all asterisks leaves the target's value as it is.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;
using System.Linq;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.Implementation.MetaData
{
    public partial class MetaDataMerge : IMetaDataVisitor
    {
        /// <summary>
        /// The target item list that GetElement searches and appends to. It must be set before any
        /// Handle method runs, and both public Merge overloads set it.
        /// </summary>
        List<MetaDataBaseDTO> currentContext;

        private MetaDataMerge()
        {
        }

        /// <summary>
        /// Target pages that are not in the source are left untouched, and source pages missing
        /// from the target are appended. One visitor serves every page because currentContext is
        /// reset for each page.
        /// </summary>
        public static void Merge(ICollection<MetaDataPageDTO> source, List<MetaDataPageDTO> target)
        {
            if (source == null || target == null)
            {
                return;
            }
            MetaDataMerge mm = new MetaDataMerge();
            foreach (var pg in source)
            {
                var s = target.FirstOrDefault((it) => it.PageName == pg.PageName);

                if (s == null)
                {
                    // Only a newly created page takes the title and validation flag from the
                    // source. An existing target page keeps its own Title and HasValidationErrors,
                    // and only its items are merged.
                    s = new MetaDataPageDTO()
                    {
                        PageName = pg.PageName,
                        Title = pg.Title,
                        HasValidationErrors = pg.HasValidationErrors,
                        Items = new List<MetaDataBaseDTO>()
                    };
                    target.Add(s);
                }
                mm.currentContext = s.Items;
                mm.Merge(pg);
            }
        }
        public static void Merge(MetaDataPageDTO source, MetaDataPageDTO target)
        {
            if (source == null || target == null)
            {
                return;
            }
            MetaDataMerge mm = new MetaDataMerge() { currentContext = target.Items }; ;
            mm.Merge(source);
        }
        private void Merge(MetaDataPageDTO source)
        {
            // Non-system items are dropped and rebuilt from the source, so fields no longer in the
            // source disappear and the rest follow the source order after the surviving system
            // items. System items stay in place and are updated when the source still carries
            // them. Only items that survive this step can keep stored data, such as a password
            // sent back as asterisks.
            currentContext.RemoveAll((md) => md.IsSystem == false);
            foreach (var item in source.Items)
            {
                item.Accept(this);
            }
        }

        /// <summary>
        /// Looks up by PropertyName with FirstOrDefault, so when the source has duplicate names the
        /// second one overwrites the first one's fields instead of adding an item. A match that
        /// can't be cast to T throws. A match that is a subclass of T is accepted, so a stored
        /// MetaDataButtonsDTO passes a lookup for MetaDataChoiceDTO.
        /// </summary>
        T GetElement<T>(MetaDataBaseDTO element) where T : MetaDataBaseDTO, new()
        {
            //Find existing element in target
            var e = currentContext.FirstOrDefault((it) => it.PropertyName == element.PropertyName);
            T el = e as T;

            //Create new element if it does not exists
            if (el == null)
            {
                //check if type has changed
                if (e != null)
                {
                    throw new Exception(string.Format(StringResource.ErrorMetaDataTypeChanged, element.PropertyName, typeof(T).FullName, e.GetType().FullName));
                }
                // New items are appended to the end of the current list.
                el = new T();
                el.PropertyName = element.PropertyName;
                currentContext.Add(el);
            }
            el.Label = element.Label;
            el.IsSystem = element.IsSystem;
            el.IsReadOnly = element.IsReadOnly;
            el.IsOptional = element.IsOptional;
            // DependsOn goes into a new list, so the target does not share the source's list.
            el.DependsOn = (element.DependsOn == null) ? null : element.DependsOn.ToList();
            el.ValidationError = element.ValidationError;
            return el;
        }

        public void HandleBase(MetaDataBaseDTO element)
        {
            var ex = GetElement<MetaDataBaseDTO>(element);
            // GetElement's cast to MetaDataBaseDTO accepts any stored item, so the exact runtime
            // types are compared here. A derived element with no stored match also ends up here: a
            // plain MetaDataBaseDTO has already been created and added, its type differs, and this
            // throws.
            if (element.GetType() != ex.GetType())
            {
                throw new Exception(string.Format(StringResource.ErrorMetaDataTypeChanged, element.PropertyName, ex.GetType().FullName, element.GetType().FullName));
            }
        }

        public void HandleActivity(MetaDataActivityDTO element)
        {
            var ex = GetElement<MetaDataActivityDTO>(element);
            ex.State = element.State;
        }

        public void HandleBool(MetaDataBoolDTO element)
        {
            var ex = GetElement<MetaDataBoolDTO>(element);
            ex.Data = element.Data;
        }

        public void HandleBinary(MetaDataBinaryDTO element)
        {
            var ex = GetElement<MetaDataBinaryDTO>(element);
            if (element.Data == null)
            {
                ex.Data = null;
            }
            else
            {
                // Copies the bytes so later changes to the source array don't reach the target.
                ex.Data = new byte[element.Data.Length];
                element.Data.CopyTo(ex.Data, 0);
            }
        }

        public void HandleButtons(MetaDataButtonsDTO element)
        {
            var ex = GetElement<MetaDataButtonsDTO>(element);

            HandleChoice(element, ex);

            ex.Cancel = element.Cancel;
            ex.Default = element.Default;
        }

        private void HandleChoice(MetaDataChoiceDTO src, MetaDataChoiceDTO tgt)
        {
            tgt.UseRadioButtons = src.UseRadioButtons;
            tgt.Data = src.Data;
            // Items goes into a new list, while Data is assigned directly.
            tgt.Items = src.Items.ToList();
        }

        public void HandleChoice(MetaDataChoiceDTO element)
        {
            var ex = GetElement<MetaDataChoiceDTO>(element);
            HandleChoice(element, ex);
        }

        public void HandleDateTime(MetaDataDateTimeDTO element)
        {
            var ex = GetElement<MetaDataDateTimeDTO>(element);
            ex.Data = element.Data;
            ex.Minimum = element.Minimum;
            ex.Maximum = element.Maximum;
            ex.SecondLabel = element.SecondLabel;
        }

        public void HandleDecimal(MetaDataDecimalDTO element)
        {
            var ex = GetElement<MetaDataDecimalDTO>(element);
            ex.Data = element.Data;
            ex.Minimum = element.Minimum;
            ex.Maximum = element.Maximum;
            ex.SecondLabel = element.SecondLabel;
        }

        public void HandleDouble(MetaDataDoubleDTO element)
        {
            var ex = GetElement<MetaDataDoubleDTO>(element);
            ex.Data = element.Data;
            ex.Minimum = element.Minimum;
            ex.Maximum = element.Maximum;
            ex.SecondLabel = element.SecondLabel;
        }

        private void HandleFile(MetaDataFileDTO src, MetaDataFileDTO tgt)
        {
            // Extensions are copied into a new dictionary, and null stays null.
            tgt.Extensions = (src.Extensions == null) ? null : src.Extensions.ToDictionary((it) => it.Key, (it) => it.Value);
            tgt.FileStoreId = src.FileStoreId;
        }
        public void HandleFile(MetaDataFileDownloadDTO element)
        {
            var ex = GetElement<MetaDataFileDownloadDTO>(element);
            HandleFile(element, ex);
        }

        public void HandleFile(MetaDataFileUploadDTO element)
        {
            var ex = GetElement<MetaDataFileUploadDTO>(element);
            HandleFile(element, ex);
        }

        public void HandleGroup(MetaDataGroupDTO element)
        {
            var ex = GetElement<MetaDataGroupDTO>(element);
            // A freshly created group may have no list, and it needs one before it becomes the
            // context.
            if (ex.Items == null) ex.Items = new List<MetaDataBaseDTO>();
            var s = currentContext;
            currentContext = ex.Items;
            // Clears the stored group's non-system children, the same rule Merge applies to a
            // page. Restoring s afterwards sends later siblings back to the outer list.
            currentContext.RemoveAll((it) => it.IsSystem == false);
            foreach (var item in element.Items)
            {
                item.Accept(this);
            }
            currentContext = s;
        }

        public void HandleImage(MetaDataImageDTO element)
        {
            var ex = GetElement<MetaDataImageDTO>(element);
            ex.ImageFile = element.ImageFile;
        }

        public void HandleInt(MetaDataIntDTO element)
        {
            var ex = GetElement<MetaDataIntDTO>(element);
            ex.Data = element.Data;
            ex.Minimum = element.Minimum;
            ex.Maximum = element.Maximum;
            ex.SecondLabel = element.SecondLabel;
        }

        public void HandlePassword(MetaDataPasswordDTO element)
        {
            var ex = GetElement<MetaDataPasswordDTO>(element);
            // Null, empty or whitespace clears the stored value. Otherwise the value is written
            // only if some character is not an asterisk. "ab*" replaces the stored password, while
            // "*******", the mask MetaDataMaskPasswords puts on outgoing pages, leaves it
            // untouched. The length, RegEx and label settings below are copied either way.
            if (string.IsNullOrWhiteSpace(element.Data))
            {
                ex.Data = element.Data;
            }
            else
            {
                bool changed = false;
                var d = element.Data;
                for (int i = 0; i < d.Length; i++)
                {
                    if (d[i] != '*')
                    {
                        changed = true;
                        break;
                    }
                }
                if (changed)
                {
                    ex.Data = element.Data;
                }
            }
            ex.MinimumLength = element.MinimumLength;
            ex.MaximumLength = element.MaximumLength;
            ex.RegEx = element.RegEx;
            ex.SecondLabel = element.SecondLabel;
        }

        public void HandleShort(MetaDataShortDTO element)
        {
            var ex = GetElement<MetaDataShortDTO>(element);
            ex.Data = element.Data;
            ex.Minimum = element.Minimum;
            ex.Maximum = element.Maximum;
            ex.SecondLabel = element.SecondLabel;
        }

        public void HandleString(MetaDataStringDTO element)
        {
            var ex = GetElement<MetaDataStringDTO>(element);
            ex.Data = element.Data;
            ex.MinimumLength = element.MinimumLength;
            ex.MaximumLength = element.MaximumLength;
            ex.SecondLabel = element.SecondLabel;
        }

        public void HandleUInt(MetaDataUIntDTO element)
        {
            var ex = GetElement<MetaDataUIntDTO>(element);
            ex.Data = element.Data;
            ex.Minimum = element.Minimum;
            ex.Maximum = element.Maximum;
            ex.SecondLabel = element.SecondLabel;
        }

        public void HandleUShort(MetaDataUShortDTO element)
        {
            var ex = GetElement<MetaDataUShortDTO>(element);
            ex.Data = element.Data;
            ex.Minimum = element.Minimum;
            ex.Maximum = element.Maximum;
            ex.SecondLabel = element.SecondLabel;
        }

        public void HandleUrl(MetaDataUrlDTO element)
        {
            var ex = GetElement<MetaDataUrlDTO>(element);
            // Both lists are copied into new lists rather than shared.
            ex.EditFieldList = element.EditFieldList.ToList();
            ex.SchemeList = element.SchemeList.ToList();
            ex.Url = element.Url;
        }
    }
}
