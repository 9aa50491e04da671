/*
 * Maps a contract DTO to and from a "Common" metadata page that holds description, contract number
 * and a nested "Other" group containing a password and a CSV cross-off list upload. Validation
 * writes the number and description into the shared `data` object. It also requires a unique
 * non-empty number, a password that decodes to a non-empty value, and a cross-off file that the
 * secured file provider can find by its store id. Reading accepts either the Common page, whose
 * nested group is optional, or a page named "Other", and copies the password and file store id
 * into the DTO.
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
    internal class MiroTroBankingEMatrixHandler : HandlerBase
    {
        /// <summary>
        /// Contract DTO shared by page creation, validation and reading; input is written straight
        /// into it.
        /// </summary>
        private readonly MiroTroBankingEMatrixContractDTO data;

        public MiroTroBankingEMatrixHandler(IHelperManager hlpMgr, IEntityProvider ctx, MiroTroBankingEMatrixContractDTO c) : base(hlpMgr, ctx) {
            this.data = c;
        }

        /// <summary>
        /// A null current page yields the Common page and any other page yields null, so this
        /// handler produces a single page.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew) {
            if (currentPage == null)
                return CreateMetaDataPageCommon(isNew);
            return null;
        }

        /// <summary>
        /// Each check sets or clears its own item's message, and any failure sets
        /// HasValidationErrors, which is reset to false at the start.
        /// </summary>
        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage) {
            if (currentPage.PageName == "Common") {
                currentPage.HasValidationErrors = false;

                // The variable `common` is reused below for the Name item once the number checks
                // are done.
                var common = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
                data.Contract.Number = common.Data;
                if (string.IsNullOrEmpty(common.Data)) {
                    common.ValidationError = StringResource.ErrorNoContract;
                    currentPage.HasValidationErrors = true;
                }
                else if (IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number, data.GetUniqueNumber())) {
                    common.ValidationError = string.Format(StringResource.ErrorDuplicateContract, data.Contract.Number, data.Contract.BankId);
                    currentPage.HasValidationErrors = true;
                }
                else {
                    common.ValidationError = string.Empty;
                }

                common = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
                data.Contract.Description = common.Data;

                // Password and cross-off list live inside the nested Other group, so both are
                // looked up through that group rather than the page.
                var other = MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Other");
                var pass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(other, "Pass");
                // The password is only checked here, not stored: if decoding the item, with the
                // current password also passed in, yields null or "", the item gets
                // ErrorNoPassword.
                if (string.IsNullOrEmpty(MetaDataHandler.DecodePassword(pass, data.Password))) {
                    pass.ValidationError = StringResource.ErrorNoPassword;
                    currentPage.HasValidationErrors = true;
                }
                else {
                    pass.ValidationError = string.Empty;
                }

                var crossOffList = MetaDataHandler.GetItem<MetaDataFileDTO>(other, "CrossOffList");
                // The file is required to exist in the secured store: the item's FileStoreId is
                // looked up and a null result means no list is available.
                var crossOffFile = _ctx.SecuredFileProvider.Find(crossOffList.FileStoreId);
                if (crossOffFile == null) {
                    crossOffList.ValidationError = StringResource.ErrorNoCrossOffList;
                    currentPage.HasValidationErrors = true;
                }
                else {
                    crossOffList.ValidationError = string.Empty;
                }
            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg) {
            if (pg == null)
                return;

            switch (pg.PageName) {
                case "Common":
                    ReadCommonPage(pg);
                    break;
                case "Other":
                    ReadOtherPage(pg);
                    break;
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

            common.Items.Add(new MetaDataStringDTO() {
                PropertyName = "Number",
                IsSystem = true,
                IsReadOnly = !isNew,
                Label = StringResource.LabelContract,
                Data = data.Contract.Number
            });

            // The group is attached to the page before its items are added; both share the same
            // list instances, so adding later still shows up on the page.
            var other = new MetaDataGroupDTO() {
                PropertyName = "Other",
                Items = new List<MetaDataBaseDTO>()
            };
            common.Items.Add(other);

            other.Items.Add(new MetaDataPasswordDTO() {
                PropertyName = "Pass",
                IsSystem = true,
                Data = MetaDataHandler.EncodePassword(data.Password),
                Label = StringResource.LabelPassword,
                SecondLabel = StringResource.LabelConfirmPassword
            });

            // Locked upload restricted to CSV; the extension map pairs a resource label with the
            // "*.csv" pattern, and the current list id is preloaded.
            other.Items.Add(new MetaDataFileUploadDTO() {
                PropertyName = "CrossOffList",
                IsSystem = true,
                IsLocked = true,
                Label = StringResource.LabelCrossOffList,
                Extensions = new Dictionary<string, string>{
                    {
                        StringResource.ExtCrossOffLists, "*.csv"
                    }
                },
                FileStoreId = data.CrossOffListId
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

            // FindItem is used and the result is null-checked, so a Common page without the Other
            // group leaves the password and list id unchanged.
            var other = MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Other");
            if (other != null)
                ReadOtherGroup(other.Items);
        }

        private void ReadOtherPage(MetaDataPageDTO pg) {
            if (pg == null)
                return;

            // On a page named "Other" the password and file items are expected directly in the
            // page's item list.
            ReadOtherGroup(pg.Items);
        }

        private void ReadOtherGroup(List<MetaDataBaseDTO> items) {
            if (items == null)
                return;

            var pass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(items, "Pass");
            data.Password = MetaDataHandler.DecodePassword(pass, data.Password);

            var crossOff = MetaDataHandler.GetItem<MetaDataFileUploadDTO>(items, "CrossOffList");
            // Only the store id is kept; the file contents are not read here.
            data.CrossOffListId = crossOff.FileStoreId;
        }
    }
}
