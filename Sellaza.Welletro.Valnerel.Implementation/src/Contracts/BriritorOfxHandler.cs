/*
 * Maps one BRIRITOR OFX contract onto a single editable "Common" metadata page and back.
 * CreateNextMetaDataPage builds the page from the contract's description and number.
 * ValidateMetaDataPage copies the edited values into the contract and checks that the number is
 * present and not a duplicate. ReadMetaDataPage copies the same values without checks. All three
 * work on the contract DTO held in the data field.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    /// <summary>
    /// Implements the IContractHandler interface for one BRIRITOR OFX contract
    /// </summary>
    internal class BriritorOfxHandler : HandlerBase
    {
        /// <summary>
        /// Contract being edited: the page builder reads from it, and the validate and read methods
        /// write into it.
        /// </summary>
        private readonly InternalContracts.BriritorOfxContractDTO data;

        public BriritorOfxHandler(XHelper.ServiceContracts.IHelperManager hlpMgr, IEntityProvider ctx,
            InternalContracts.BriritorOfxContractDTO c)
            : base(hlpMgr, ctx)
        {
            this.data = c;
        }

        /// <summary>
        /// A null current page means the sequence is starting, so the Common page is returned. Any
        /// other page yields null, so Common is the only page this handler produces.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
        {
            if (currentPage == null)
                return CreateMetaDataPageCommon(isNew);

            return null;
        }

        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
        {
            if ("Common".Equals(currentPage.PageName))
            {
                // Reset first so that an error flag from an earlier pass does not survive once the
                // number has been corrected.
                currentPage.HasValidationErrors = false;

                var item = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
                // The number is stored before it is checked. The contract therefore holds the
                // entered value even when validation fails, and the duplicate check below sees the
                // new number.
                this.data.Contract.Number = item.Data;
                if (string.IsNullOrEmpty(item.Data))
                {
                    item.ValidationError = StringResource.ErrorNoContract;
                    currentPage.HasValidationErrors = true;
                }
                else
                {
                    bool isDuplicate = this.IsDuplicate(this.data.Contract.Id, this.data.Contract.BankId, this.data.Contract.Number, this.data.GetUniqueNumber());
                    if (isDuplicate)
                    {
                        // The number fills format argument 0 and the bank id argument 1.
                        item.ValidationError = string.Format(StringResource.ErrorDuplicateContract, this.data.Contract.Number, this.data.Contract.BankId);
                        currentPage.HasValidationErrors = true;
                    }
                    else
                    {
                        // Clearing the message removes an error shown on an earlier pass.
                        item.ValidationError = string.Empty;
                    }

                }
                // The optional description is copied without checks, whatever the outcome above.
                item = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
                this.data.Contract.Description = item.Data;
            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            if(pg.PageName == "Common")
            {
                ReadCommonPage(pg);
            }

        }

        #region Private methods

        private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
        {
            var pg = new MetaDataPageDTO
            {
                PageName = "Common",
                Title = Resources.StringResource.TitleCommon,
                Items = new List<MetaDataBaseDTO>()
            };

            pg.Items.Add(new MetaDataStringDTO
            {
                PropertyName = "Name",
                IsSystem = true,
                IsOptional = true,
                Label = Resources.StringResource.LabelDescription,
                Data = this.data.Contract.Description
            });

            // The number can be typed only while creating a contract (isNew true); an existing
            // contract shows it read-only.
            pg.Items.Add(new MetaDataStringDTO
            {
                PropertyName = "Number",
                IsSystem = true,
                IsReadOnly = !isNew,
                Label = Resources.StringResource.LabelContract,
                Data = this.data.Contract.Number
            });

            return pg;
        }

        private void ReadCommonPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            // Values go straight into the contract with no emptiness or duplicate check; those
            // happen only in ValidateMetaDataPage.
            MetaDataStringDTO item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
            this.data.Contract.Description = item.Data;

			item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
            this.data.Contract.Number = item.Data;
        }
        #endregion

    }
}
