/*
 * Maps a contract DTO to and from a single "Common" page with description and contract number,
 * where the number is optional. Validation and reading both copy the entered number and
 * description into the shared `data` object. Validation requires at least one of the two values to
 * be non-blank. A duplicate check runs only when a number is given. No password or other items
 * exist, and pages with any other name are ignored when read.
 */
using System.Collections.Generic;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    internal class MiroTroBankingHwTokenHandler : HandlerBase
    {
        /// <summary>
        /// Contract DTO into which validation and reading write the number and description.
        /// </summary>
        private readonly MiroTroBankingHwTokenContractDTO data;

        public MiroTroBankingHwTokenHandler(IHelperManager hlpMgr, IEntityProvider ctx, MiroTroBankingHwTokenContractDTO c) : base(hlpMgr, ctx) {
            this.data = c;
        }

        /// <summary>
        /// A null current page yields the Common page, and any non-null page yields null, so there
        /// is only one page.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew) {
            if (currentPage == null)
                return CreateMetaDataPageCommon(isNew);
            return null;
        }

        /// <summary>
        /// Both values are stored before any check, so the DTO reflects the input even when
        /// validation fails.
        /// </summary>
        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage) {
            if (currentPage.PageName == "Common") {
                currentPage.HasValidationErrors = false;

                var numberItem = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
                var nameItem = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
                data.Contract.Number = numberItem.Data;
                data.Contract.Description = nameItem.Data;

                // IsNullOrWhiteSpace treats a number of only spaces as missing, so "  " takes this
                // branch.
                if (string.IsNullOrWhiteSpace(numberItem.Data)) {
                    if (string.IsNullOrWhiteSpace(nameItem.Data)) {
                        numberItem.ValidationError = StringResource.ErrorNoContractOrName;
                        nameItem.ValidationError = StringResource.ErrorNoContractOrName;
                        currentPage.HasValidationErrors = true;
                        // With both fields blank, both items get the same message and the method
                        // returns without a duplicate check.
                        return;
                    }
                    else {
                        // A blank number is accepted when a name is present, and no duplicate
                        // check runs for it.
                        numberItem.ValidationError = string.Empty;
                        nameItem.ValidationError = string.Empty;
                    }
                }
                else {
                    nameItem.ValidationError = string.Empty;

                    // Only a non-blank number is checked against existing contracts via
                    // IsDuplicate with id, bank id, number and unique number.
                    if (IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number, data.GetUniqueNumber())) {
                        numberItem.ValidationError = string.Format(StringResource.ErrorDuplicateContract, data.Contract.Number, data.Contract.BankId);
                        currentPage.HasValidationErrors = true;
                    }
                    else {
                        numberItem.ValidationError = string.Empty;
                    }
                }
            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg) {
            if (pg == null)
                return;

            // Only the Common page is read; a page with any other name changes nothing.
            if (pg.PageName == "Common") {
                ReadCommonPage(pg);
            }
        }

        private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew) {
            var common = new MetaDataPageDTO() {
                PageName = "Common",
                Items = new List<MetaDataBaseDTO>()
            };

            common.Items.Add(new MetaDataStringDTO() {
                PropertyName = "Name",
                IsSystem = true,
                IsOptional = true,
                Label = StringResource.LabelDescription,
                Data = data.Contract.Description
            });

            // The number is optional and can be edited only while isNew is true; InfoText shows
            // the optional-contract hint.
            common.Items.Add(new MetaDataStringDTO() {
                PropertyName = "Number",
                IsSystem = true,
                IsOptional = true,
                IsReadOnly = !isNew,
                Label = StringResource.LabelContract,
                InfoText = StringResource.HintContractOptional,
                Data = data.Contract.Number
            });

            return common;
        }

        private void ReadCommonPage(MetaDataPageDTO pg) {
            if (pg == null)
                return;

            var number = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
            data.Contract.Number = number.Data;

            var descr = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
            data.Contract.Description = descr.Data;
        }
    }
}
