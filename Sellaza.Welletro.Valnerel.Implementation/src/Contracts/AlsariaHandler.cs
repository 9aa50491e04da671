/*
 * Drives a one-page metadata wizard for editing a contract held in an AlsariaContractDTO.
 * CreateNextMetaDataPage builds the "Common" page on the first call and returns null once a page
 * exists, which ends the sequence. ValidateMetaDataPage and ReadMetaDataPage both copy the page's
 * Number and Name back into the shared DTO, so the DTO reflects user input even when validation
 * fails. The password travels encoded on the page and is decoded when the page is read.
 */
using System;
using System.Collections.Generic;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    internal class AlsariaHandler : HandlerBase
    {
        #region Fields

        /// <summary>
        /// Both the source of the values shown on the page and the target of edits; its Contract
        /// and Password are changed in place.
        /// </summary>
        private readonly AlsariaContractDTO data;

        #endregion

        #region Constructor

        public AlsariaHandler(IHelperManager hlpMgr, IEntityProvider ctx, AlsariaContractDTO c)
            : base(hlpMgr, ctx)
        {
            data = c;
        }

        #endregion

        #region HandlerBase

        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
        {
            // A null page means the wizard is starting, so the Common page is built. Any non-null
            // page means the single page has already been shown, and returning null tells the
            // caller there is no next page.
            if (currentPage == null)
            {  // first time, reading meta-data first time
                return CreateMetaDataPageCommon(isNew);
            }

            return null;  // last time, currentPage contains data
        }

        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
        {
            // Pages with any other name are left untouched, including their HasValidationErrors
            // flag.
            if ("Common".Equals(currentPage.PageName))
            {  // validate name and number
                currentPage.HasValidationErrors = false;
                var number = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
                var name = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");

                data.Contract.Number = number.Data;
                data.Contract.Description = name.Data;
                // Either a number or a non-blank name is enough. An empty number with a name of "
                // " flags both fields, while an empty number with the name "X" clears both errors.
                // The number is tested with IsNullOrEmpty, so a whitespace-only number goes on to
                // the duplicate check.
                if (string.IsNullOrEmpty(number.Data))
                {
                    if (string.IsNullOrWhiteSpace(name.Data))
                    {
                        number.ValidationError = StringResource.ErrorNoContractOrName;
                        name.ValidationError = StringResource.ErrorNoContractOrName;
                        currentPage.HasValidationErrors = true;
                    }
                    else
                    {
                        number.ValidationError = string.Empty;
                        name.ValidationError = string.Empty;
                    }
                }
                else
                {
                    name.ValidationError = string.Empty;
                    // IsDuplicate receives the contract's id, its bank id, the number and the
                    // DTO's unique number. When it reports a match, the error message embeds both
                    // the number and the bank id.
                    if (IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number, data.GetUniqueNumber()))
                    {
                        number.ValidationError = string.Format(StringResource.ErrorDuplicateContract, data.Contract.Number, data.Contract.BankId);
                        currentPage.HasValidationErrors = true;
                    }
                    else
                    {
                        number.ValidationError = string.Empty;
                    }
                }
            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;
            switch (pg.PageName)
            {
                case "Common":
                    ReadCommonPage(pg);
                    break;
            }
        }

        #endregion

        #region Private Methods

        private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
        {
            var page = new MetaDataPageDTO { PageName = "Common", Title = StringResource.TitleCommon, Items = new List<MetaDataBaseDTO>() };
            page.Items.Add(new MetaDataStringDTO { PropertyName = "Name", IsSystem = true, IsOptional = true, Label = StringResource.LabelDescription, Data = data.Contract.Description });
            // The number can be edited only for a new contract; for an existing one it is shown
            // read-only.
            page.Items.Add(new MetaDataStringDTO { PropertyName = "Number", IsSystem = true, IsOptional = true, IsReadOnly = !isNew, Label = StringResource.LabelContract, Data = data.Contract.Number });
            // The password field declares a dependency on Number, and its value is encoded before
            // it is placed on the page.
            var pass = new MetaDataPasswordDTO { PropertyName = "Pass", IsSystem = true, IsOptional = true, Label = StringResource.LabelPassword, SecondLabel = StringResource.LabelConfirmPassword, InfoText = StringResource.HintPasswordOptional, DependsOn = new List<string> { "Number" } };
            pass.Data = MetaDataHandler.EncodePassword(data.Password);
            page.Items.Add(pass);

            return page;
        }

        private void ReadCommonPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;
            var number = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
            data.Contract.Number = number.Data;
            // The number variable is reused here to hold the Name item.
            number = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
            data.Contract.Description = number.Data;
            var pass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(pg, "Pass");
            // DecodePassword receives both the page item and the current password, and its result
            // replaces the stored password.
            data.Password = MetaDataHandler.DecodePassword(pass, data.Password);
        }

        #endregion
    }
}
