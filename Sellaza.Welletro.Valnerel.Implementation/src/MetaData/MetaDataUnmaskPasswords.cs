/*
 * Restores real password values into target metadata pages when the target holds only asterisk
 * masks, taking the values from matching source pages. The static Unmask methods create a private
 * visitor, pair pages by PageName, and send each target item through Accept. The visitor keeps
 * currentContext, the source item list for the level being visited. HandleGroup descends into the
 * matching source group and restores the outer list afterwards, and HandlePassword copies the
 * source password over a mask. Every other element handler does nothing.
 */
using System.Collections.Generic;
using System.Linq;

using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.Implementation.MetaData
{
    public partial class MetaDataUnmaskPasswords : IMetaDataVisitor
    {
        private MetaDataUnmaskPasswords()
        {
        }

        public static void Unmask(ICollection<MetaDataPageDTO> src, ICollection<MetaDataPageDTO> tgt)
        {
            if (src == null) return;
            if (tgt == null) return;

            var validator = new MetaDataUnmaskPasswords();
            foreach (var pg in tgt)
            {
                // A target page with no source page of the same name gets null here, so Work
                // clears the context and nothing on that page is changed. If two source pages
                // share a name, the first one wins.
                var soucePage = src.FirstOrDefault(it => it.PageName == pg.PageName);
                validator.Work(soucePage, pg);
            }

        }


        public static void Unmask(MetaDataPageDTO src, MetaDataPageDTO tgt)
        {
            if (src == null) return;
            if (tgt == null) return;

            var validator = new MetaDataUnmaskPasswords();
            validator.Work(src, tgt);
        }


        private void Work(MetaDataPageDTO src, MetaDataPageDTO tgt)
        {
            if (src == null)
            {
                // Target items are still visited, but HandleGroup and HandlePassword return early
                // while the context is null.
                currentContext = null;
            }
            else
            {
                this.currentContext = src.Items;
            }

            foreach (var item in tgt.Items)
            {
                item.Accept(this);
            }
        }

        /// <summary>
        /// Holds the source items at the current nesting level; null means there is nothing to
        /// match against.
        /// </summary>
        private List<MetaDataBaseDTO> currentContext;

        #region IMetaDataVisitor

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

        public void HandleGroup(MetaDataGroupDTO element)
        {
            if (currentContext == null) return;

            // Matches by PropertyName within the current level only. A source item with the same
            // name that is not a group stops the descent, so passwords inside that group stay
            // masked.
            var item = currentContext.FirstOrDefault(it => it.PropertyName == element.PropertyName);
            if (item == null) return;

            var subGroup = item as MetaDataGroupDTO;
            if (subGroup == null) return;

            // Saving and restoring the context makes siblings after this group match against the
            // outer source level again.
            var backup = currentContext;
            this.currentContext = subGroup.Items;

            foreach (var sub in element.Items)
            {
                sub.Accept(this);
            }

            currentContext = backup;
        }

        public void HandleImage(MetaDataImageDTO element)
        {
        }

        public void HandleInt(MetaDataIntDTO element)
        {
        }

        public void HandlePassword(MetaDataPasswordDTO element)
        {
            if (string.IsNullOrEmpty(element.Data))
            {
                return;
            }

            if (currentContext == null) return;
            
            var item = currentContext.FirstOrDefault(it => it.PropertyName == element.PropertyName);
            if (item == null) return;

            var pw = item as MetaDataPasswordDTO;
            if (pw == null) return;
            // Copies only when the source holds non-blank data and every target char is '*'. For
            // example, a target of "****" with a source of "secret" becomes "secret", while a
            // target of "ab**" is kept as entered.
            if (!string.IsNullOrWhiteSpace(pw.Data))
            {
                bool notMasked = false;
                foreach (char c in element.Data)
                {
                    if (c != '*')
                    {
                        notMasked = true;
                        break;
                    }
                }

                if (notMasked == false)
                {
                    element.Data = pw.Data;
                }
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

        #endregion
    }
}
