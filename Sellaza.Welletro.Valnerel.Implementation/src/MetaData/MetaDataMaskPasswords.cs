/*
 * Replaces password values in target metadata pages with a fixed mask whenever they still equal
 * the matching source value. A static Mask call pairs each target page with the first source page
 * of the same PageName, then visits the target items. The visitor carries the items of the
 * matching source level in currentContext. Groups descend into the source group with the same
 * PropertyName, and only password items are changed.
 */
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;
using System.Linq;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;

namespace Sellaza.Welletro.Valnerel.Implementation.MetaData
{
    public partial class MetaDataMaskPasswords : IMetaDataVisitor
    {
        /// <summary>
        /// Items of the source level that matches the target level being visited; each PropertyName
        /// lookup searches only this list.
        /// </summary>
        private List<MetaDataBaseDTO> currentContext;

        /// <summary>
        /// Instances are made only by the static Mask methods, so each call starts with fresh
        /// context.
        /// </summary>
        private MetaDataMaskPasswords()
        {
        }

        /// <summary>
        /// A target page with no same-named source page gets null from FirstOrDefault, and Work
        /// skips it; with duplicate names, the first source page wins.
        /// </summary>
        public static void Mask(ICollection<MetaDataPageDTO> src, ICollection<MetaDataPageDTO> tgt)
        {
            if (src == null)
            {
                return;
            }

            if (tgt == null)
            {
                return;
            }
            MetaDataMaskPasswords mm = new MetaDataMaskPasswords();
            foreach (var pg in tgt)
            {
                var i = src.FirstOrDefault((it) => it.PageName == pg.PageName);
                mm.Work(i, pg);
            }
        }
        public static void Mask(MetaDataPageDTO src, MetaDataPageDTO tgt)
        {
            if (src == null)
            {
                return;
            }

            if (tgt == null)
            {
                return;
            }
            MetaDataMaskPasswords mm = new MetaDataMaskPasswords();
            mm.Work(src, tgt);
        }

        /// <summary>
        /// The context must be set to the source page's items before any Accept call, since the
        /// handlers read it at once.
        /// </summary>
        void Work(MetaDataPageDTO src, MetaDataPageDTO data)
        {
            if (src == null)
            {
                return;
            }
            currentContext = src.Items;
            foreach (var element in data.Items)
            {
                element.Accept(this);
            }
        }
        /// <summary>
        /// Non-password leaf types leave the target element as it is.
        /// </summary>
        public void HandleBase(MetaDataBaseDTO element)
        {
        }

        public void HandleActivity(MetaDataActivityDTO element)
        {
        }

        public void HandleBinary(MetaDataBinaryDTO element)
        {
        }

        public void HandleBool(MetaDataBoolDTO element)
        {
        }

        public void HandleButtons(MetaDataButtonsDTO element)
        {
        }

        public void HandleChoice(MetaDataChoiceDTO element)
        {
        }

        public void HandleDateTime(MetaDataDateTimeDTO element)
        {
        }

        public void HandleDecimal(MetaDataDecimalDTO element)
        {
        }

        public void HandleDouble(MetaDataDoubleDTO element)
        {
        }

        public void HandleFile(MetaDataFileDownloadDTO element)
        {
        }

        public void HandleFile(MetaDataFileUploadDTO element)
        {
        }

        /// <summary>
        /// On a match, the context swaps to the source group's items for the children and is
        /// restored afterwards, so later siblings search the parent level again. With no match or a
        /// non-group match, the whole subtree is skipped, and passwords inside it stay unmasked.
        /// </summary>
        public void HandleGroup(MetaDataGroupDTO element)
        {
            var ex = currentContext.FirstOrDefault((it) => it.PropertyName == element.PropertyName);
            if (ex == null)
            {
                return;
            }
            MetaDataGroupDTO grp = ex as MetaDataGroupDTO;
            if (grp == null)
            {
                return;
            }
            var s = currentContext;
            currentContext = grp.Items;
            foreach (var item in element.Items)
            {
                item.Accept(this);
            }
            currentContext = s;
        }

        public void HandleImage(MetaDataImageDTO element)
        {
        }

        public void HandleInt(MetaDataIntDTO element)
        {
        }

        /// <summary>
        /// Masks only values that are unchanged. For example, source "abc" with target "abc" is
        /// masked, but target "xyz" is kept as a new value; null or whitespace data is never
        /// replaced.
        /// </summary>
        public void HandlePassword(MetaDataPasswordDTO element)
        {
            var ex = currentContext.FirstOrDefault((it) => it.PropertyName == element.PropertyName);
            if (ex == null)
            {
                return;
            }
            MetaDataPasswordDTO el = ex as MetaDataPasswordDTO;
            if (el == null)
            {
                return;
            }
            if (el.Data != element.Data)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(element.Data))
            {
                element.Data = "*******";
            }
        }

        public void HandleShort(MetaDataShortDTO element)
        {
        }

        public void HandleString(MetaDataStringDTO element)
        {
        }

        public void HandleUInt(MetaDataUIntDTO element)
        {
        }

        public void HandleUShort(MetaDataUShortDTO element)
        {
        }

        public void HandleUrl(MetaDataUrlDTO element)
        {
        }
    }
}
