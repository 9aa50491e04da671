/*
 * Maps one SOBACO contract, with its user id and password, onto a single "Common" metadata page
 * and back. CreateNextMetaDataPage builds the page from the contract DTO, passing the stored
 * password through MetaDataHandler.EncodePassword. ValidateMetaDataPage checks only the number and
 * description. ReadMetaDataPage copies all four values back, and the password goes through
 * MetaDataHandler.DecodePassword. Every method reads or writes the same DTO in the data field.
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
    /// Implements the IContractHandler interface for one SOBACO contract
    /// </summary>
    internal class SobacoHandler : HandlerBase
    {
        /// <summary>
        /// Contract plus credentials shared by the page builder, validator and reader.
        /// </summary>
        private readonly InternalContracts.SobacoContractDTO data;

        public SobacoHandler(XHelper.ServiceContracts.IHelperManager hlpMgr,IEntityProvider ctx,
            InternalContracts.SobacoContractDTO c):base(hlpMgr,ctx)
        {
            this.data = c;

        }

        /// <summary>
        /// Starting from a null page returns Common; any later call returns null, so the sequence
        /// has one page.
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
                // Cleared before checking so an earlier failure does not stick after the user
                // fixes the number.
                currentPage.HasValidationErrors = false;

                var item = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
                // Written to the contract before validation, so a rejected number is still stored
                // and the duplicate check uses the new value.
                this.data.Contract.Number = item.Data;
                if (string.IsNullOrEmpty(item.Data))
                {
                    item.ValidationError = StringResource.ErrorNoContract;
                    currentPage.HasValidationErrors = true;
                }
                else
                {
                    // The base-class duplicate check gets the contract id, bank id, entered number
                    // and the DTO's unique number.
                    bool isDuplicate = this.IsDuplicate(this.data.Contract.Id, this.data.Contract.BankId, this.data.Contract.Number, this.data.GetUniqueNumber());
                    if (isDuplicate)
                    {
                        // Format argument 0 is the number and argument 1 is the bank id.
                        item.ValidationError = string.Format(StringResource.ErrorDuplicateContract, this.data.Contract.Number, this.data.Contract.BankId);
                        currentPage.HasValidationErrors = true;
                    }
                    else
                    {
                        // An empty message replaces any error left from a previous pass.
                        item.ValidationError = string.Empty;
                    }
                }

                // The description is optional and copied without validation. The user id and
                // password on this page are neither validated nor copied here.
                item = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
                this.data.Contract.Description = item.Data;
            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            // Only the Common page is read; other page names leave the contract unchanged.
            switch (pg.PageName)
            {
                case "Common":
                    ReadCommonPage(pg);
                    break;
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

            // Editable only when isNew is true, so an existing contract's number cannot be changed
            // from this page.
            pg.Items.Add(new MetaDataStringDTO
            {
                PropertyName = "Number",
                IsSystem = true,
                IsReadOnly = !isNew,
                Label = Resources.StringResource.LabelContract,
                Data = this.data.Contract.Number
            });

            pg.Items.Add(new MetaDataStringDTO
            {
                PropertyName = "UserId",
                IsSystem = true,
                Label = Resources.StringResource.LabelUserId,
                Data = this.data.UserId
            });

            // The page never carries the raw stored password, only the result of EncodePassword.
            // The second label asks for a confirmation entry. DependsOn ties the field to UserId.
            pg.Items.Add(new MetaDataPasswordDTO
            {
                PropertyName = "Pass",
                IsSystem = true,
                Label = Resources.StringResource.LabelPassword,
                SecondLabel = Resources.StringResource.LabelConfirmPassword,
                DependsOn = new List<string> { "UserId" },
                Data = MetaDataHandler.EncodePassword(this.data.Password)
            });

            return pg;
        }

        private void ReadCommonPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;
          
            // Copies without validation; emptiness and duplicates are checked only in
            // ValidateMetaDataPage.
            MetaDataStringDTO item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
            this.data.Contract.Number = item.Data;

            item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
            this.data.Contract.Description = item.Data;

            item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "UserId");
            this.data.UserId = item.Data;

            MetaDataPasswordDTO epa = MetaDataHandler.GetItem<MetaDataPasswordDTO>(pg, "Pass");
            // DecodePassword receives both the page item and the currently stored password, and
            // its result replaces the stored one.
            this.data.Password = MetaDataHandler.DecodePassword(epa, this.data.Password);
        }
        #endregion
        
    }
}
