/*
 * Two-way mapping between a contract DTO and a single "Common" metadata page: the page is built
 * from the contract's description, number and encoded password, and user input read back from it
 * is written into the same DTO. ValidateMetaDataPage and ReadMetaDataPage both write into the
 * shared `data` object, so whichever runs last determines the stored values. Validation requires a
 * non-empty contract number that IsDuplicate does not report as taken. The optional password is
 * decoded back into the DTO whenever the Common page is read.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    internal class EvvizaNetHandler : HandlerBase
    {
        /// <summary>
        /// Contract DTO given at construction; every page built here reads from it and every
        /// validate or read call writes user input back into it.
        /// </summary>
        private readonly EvvizaNetContractDTO data;

        public EvvizaNetHandler(IHelperManager hlpMgr, IEntityProvider ctx, EvvizaNetContractDTO c) : base(hlpMgr, ctx) {
            this.data = c;
        }

        /// <summary>
        /// Only one page exists: a null current page yields the Common page, and any non-null page
        /// yields null, so no further page follows it.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew) {
            if (currentPage == null)
                return CreateMetaDataPageCommon(isNew);
            return null;
        }

        /// <summary>
        /// Only the Common page is checked; any other page name leaves HasValidationErrors
        /// untouched.
        /// </summary>
        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage) {
            if (currentPage.PageName == "Common") {
                currentPage.HasValidationErrors = false;

                var numberItem = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
                // The number is copied into the DTO before it is checked, so IsDuplicate compares
                // the value just entered rather than the previously stored one.
                data.Contract.Number = numberItem.Data;
                if (string.IsNullOrEmpty(numberItem.Data)) {
                    numberItem.ValidationError = StringResource.ErrorNoContract;
                    currentPage.HasValidationErrors = true;
                }
                else if (IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number, data.GetUniqueNumber())) {
                    numberItem.ValidationError = string.Format(StringResource.ErrorDuplicateContract, data.Contract.Number, data.Contract.BankId);
                    currentPage.HasValidationErrors = true;
                }
                else {
                    // Clearing the message matters because the same item object may carry an error
                    // from an earlier validation pass.
                    numberItem.ValidationError = string.Empty;
                }

                var descrItem = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
                data.Contract.Description = descrItem.Data;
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
            var result = new MetaDataPageDTO() {
                PageName = "Common",
                Items = new List<MetaDataBaseDTO>()
            };

            result.Items.Add(new MetaDataStringDTO() {
                PropertyName = "Name",
                IsSystem = true,
                IsOptional = true,
                Label = StringResource.LabelDescription,
                Data = data.Contract.Description
            });

            // The number can be edited only while creating a contract; with isNew false the item
            // is read-only.
            result.Items.Add(new MetaDataStringDTO() {
                PropertyName = "Number",
                IsSystem = true,
                IsReadOnly = !isNew,
                Label = StringResource.LabelContract,
                Data = data.Contract.Number
            });

            // The stored password is encoded before being placed on the page and is optional, so
            // leaving it empty does not fail validation.
            result.Items.Add(new MetaDataPasswordDTO() {
                PropertyName = "Pass",
                IsSystem = true,
                IsOptional = true,
                Data = MetaDataHandler.EncodePassword(data.Password),
                Label = StringResource.LabelPassword,
                SecondLabel = StringResource.LabelConfirmPassword,
                InfoText = StringResource.HintPasswordOptional,
                DependsOn = new List<string> {
                    "Number"
                }
            });

            return result;
        }

        private void ReadCommonPage(MetaDataPageDTO pg) {
            if (pg == null)
                return;

            var number = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
            data.Contract.Number = number.Data;

            var descr = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
            data.Contract.Description = descr.Data;

            // The password item sits directly on the Common page, so the group reader scans the
            // page's own item list.
            ReadOtherGroup(pg.Items);
        }

        private void ReadOtherPage(MetaDataPageDTO pg) {
            if (pg == null)
                return;

            ReadOtherGroup(pg.Items);
        }

        private void ReadOtherGroup(List<MetaDataBaseDTO> items) {
            if (items == null)
                return;

            var pass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(items, "Pass");
            // The decoded item value replaces data.Password; the currently stored password is also
            // passed to the decode call.
            data.Password = MetaDataHandler.DecodePassword(pass, data.Password);
        }
    }
}
