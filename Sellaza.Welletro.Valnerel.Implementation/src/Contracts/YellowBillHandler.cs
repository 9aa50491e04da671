/*
 * Maps one Yellow Bill contract, with its user id and password, onto a "Common" metadata page and
 * back. CreateNextMetaDataPage builds the page from the contract DTO, passing the stored password
 * through MetaDataHandler.EncodePassword. ValidateMetaDataPage checks the number for presence and
 * duplicates. ReadMetaDataPage copies values back from a "Common" page or an "Other" page,
 * decoding the password with MetaDataHandler.DecodePassword. All methods share the DTO in the data
 * field.
 */
using System;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.DataContracts;
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.Implementation.Resources;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    /// <summary>
    /// Implements the IContractHandler interface for one Yellow Bill contract
    /// </summary>
    internal class YellowBillHandler : HandlerBase
    {
        /// <summary>
        /// Contract and credentials that every page method reads from or writes into.
        /// </summary>
        private readonly InternalContracts.YellowBillContractDTO data;

        public YellowBillHandler(XHelper.ServiceContracts.IHelperManager hlpMgr, IEntityProvider ctx,
            InternalContracts.YellowBillContractDTO c)
            : base(hlpMgr, ctx)
        {
            this.data = c;

        }

        /// <summary>
        /// A null page starts the sequence with Common. Any other page returns null, so this method
        /// never yields a second page.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
        {
            if (currentPage == null)
                return CreateMetaDataPageCommon(isNew);

            return null;
        }

        private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
        {
            var pg = new MetaDataPageDTO
            {
                PageName = "Common",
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

            // Read-only unless isNew is true, so an existing contract keeps its number.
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
                Data = this.data.UserId,
            });

            // Only the encoded form of the stored password is placed on the page, with a second
            // label for confirmation. DependsOn lists both Number and UserId, unlike the single
            // dependency on the other handlers' password fields.
            pg.Items.Add(new MetaDataPasswordDTO
            {
                PropertyName = "Pass",
                IsSystem = true,
                Label = Resources.StringResource.LabelPassword,
                SecondLabel = Resources.StringResource.LabelConfirmPassword,
                DependsOn = new List<string> { "Number", "UserId" },
                Data = MetaDataHandler.EncodePassword(this.data.Password)
            });

            return pg;
        }

        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
        {
            if ("Common".Equals(currentPage.PageName))
            {
                // Reset before checking so a failure from an earlier pass is cleared once the
                // number is valid.
                currentPage.HasValidationErrors = false;

                var item = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
                // Stored before validation, so the contract keeps even a rejected number and the
                // duplicate check sees the entered value.
                this.data.Contract.Number = item.Data;
                if (string.IsNullOrEmpty(item.Data))
                {
                    item.ValidationError = StringResource.ErrorNoContract;
                    currentPage.HasValidationErrors = true;
                }
                else
                {
                    // The base-class duplicate check receives the contract id, bank id, entered
                    // number and the DTO's unique number.
                    bool isDuplicate = this.IsDuplicate(this.data.Contract.Id, this.data.Contract.BankId, this.data.Contract.Number, this.data.GetUniqueNumber());
                    if (isDuplicate)
                    {
                        // The number fills format argument 0 and the bank id argument 1.
                        item.ValidationError = string.Format(StringResource.ErrorDuplicateContract, this.data.Contract.Number, this.data.Contract.BankId);
                        currentPage.HasValidationErrors = true;
                    }
                    else
                    {
                        // Setting an empty message removes an error shown on a previous pass.
                        item.ValidationError = string.Empty;
                    }

                }
                // The optional description is copied without checks; user id and password are not
                // touched during validation.
                item = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
                this.data.Contract.Description = item.Data;
            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;


            // Page names other than Common and Other are ignored.
            switch(pg.PageName)
            {
                case "Common":
                    ReadCommonPage(pg);
                    break;
                case "Other":
                    ReadOtherPage(pg);
                    break;

            }

        }

        private void ReadCommonPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            // Copies without validation; the number checks live only in ValidateMetaDataPage.
            MetaDataStringDTO item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
            this.data.Contract.Number = item.Data;

            item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
            this.data.Contract.Description = item.Data;

            item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "UserId");
            this.data.UserId = item.Data;
            
            // FindItem plus the null check lets a Common page without a Pass item leave the stored
            // password unchanged.
            MetaDataPasswordDTO epa = MetaDataHandler.FindItem<MetaDataPasswordDTO>(pg, "Pass");
            if (epa != null)
            {                
                this.data.Password = MetaDataHandler.DecodePassword(epa, this.data.Password);
            }
        }


        private void ReadOtherPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;


            // Unlike the Common page, this reader uses GetItem and always hands the result to
            // DecodePassword, together with the stored password that its result replaces.
            MetaDataPasswordDTO epa = MetaDataHandler.GetItem<MetaDataPasswordDTO>(pg, "Pass");                         
            this.data.Password = MetaDataHandler.DecodePassword(epa, this.data.Password);
        }
    }
}
