/*
 * Runs a one-page contract wizard for a contract without a certificate. It builds the common page
 * from the contract DTO, checks it, and copies edited values back into that same DTO. The page has
 * an optional description, an optional contract number and an optional password that declares a
 * dependency on the number. Validation needs a number or a description and checks a given number
 * for duplicates. ReadMetaDataPage copies the fields back, taking the password from the common
 * page when present or from a page named Other.
 */
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.ProcessLogic;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    /// <summary>
    /// Manage FinnovaSoft Standard
    /// </summary>
    internal class FinnovaStandardHandler : HandlerBase
    {
        // Page and property names of the contract wizard.
        private const string Common = MetaDataDefinitions.PageCommon;
        private const string Other = MetaDataDefinitions.PageOther;
        private const string Number = MetaDataDefinitions.PropNumber;
        private const string Name = MetaDataDefinitions.PropName;
        private const string Pass = MetaDataDefinitions.PropPass;


        #region Constructors
        /// <summary>
        /// Keeps the contract DTO that page building, validation and reading all change in place.
        /// </summary>
        public FinnovaStandardHandler(IHelperManager hlpMgr, IEntityProvider ctx, FinnovaStandardContractDTO c) : base(hlpMgr, ctx)
        {
            this.data = c;
        }
        #endregion Constructors

        #region Fields
        private readonly FinnovaStandardContractDTO data;
        #endregion Fields

        #region Internal Methods
        /// <summary>
        /// Single-page wizard: a null current page yields the common page, and any existing page
        /// yields null.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
        {
            if (currentPage == null)
                return CreateMetaDataPageCommon(isNew);
            return null;
        }

        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
        {
            // Only the common page is validated; currentPage must not be null, since its PageName
            // is read first.
            if (Common == currentPage.PageName)
            {
                currentPage.HasValidationErrors = false;

                #region Number
                var mdNum = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, Number);
                var mdDesc = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, Name);
                // Both values are stored in the DTO before the checks, so they are kept even when
                // the page fails validation.
                data.Contract.Number = mdNum.Data;
                data.Contract.Description = mdDesc.Data;
                // Whitespace-only counts as missing, and either field is enough. Number "" with
                // description "Main" clears both errors, while both blank or all spaces puts the
                // same error on both fields.
                if (string.IsNullOrWhiteSpace(mdNum.Data))
                {
                    if (string.IsNullOrWhiteSpace(mdDesc.Data))
                    {
                        mdNum.ValidationError = StringResource.ErrorNoContractOrName;
                        mdDesc.ValidationError = StringResource.ErrorNoContractOrName;
                        currentPage.HasValidationErrors = true;
                    }
                    else
                    {
                        mdNum.ValidationError = string.Empty;
                        mdDesc.ValidationError = string.Empty;
                    }
                }
                else
                {
                    // With a number present the description no longer matters, so its error is
                    // cleared and only the duplicate check on the number can fail.
                    mdDesc.ValidationError = string.Empty;
                    if (IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number, data.GetUniqueNumber()))
                    {
                        mdNum.ValidationError = string.Format(StringResource.ErrorDuplicateContract, data.Contract.Number, data.Contract.BankId);
                        currentPage.HasValidationErrors = true;
                    }
                    else
                        mdNum.ValidationError = string.Empty;
                }
                #endregion Number

            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null) // no page
                return;

            // Only the common and Other pages are read; pages with other names are ignored.
            switch (pg.PageName)
            {
                case Common:
                    ReadCommonPage(pg);
                    break;
                case Other:
                    ReadOtherPage(pg);
                    break;
            }
        }
        #endregion Internal Methods

        #region Private Methods
        private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
        {
            var page = new MetaDataPageDTO
            {
                PageName = Common,
                Title = StringResource.TitleCommon,
                Items = new List<MetaDataBaseDTO>()
            };
            page.Items.Add(new MetaDataStringDTO { PropertyName = Name, IsSystem = true, IsOptional = true, Label = StringResource.LabelDescription, Data = data.Contract.Description });
            // The number is optional here and, as the read-only flag shows, editable only for a
            // new contract.
            page.Items.Add(new MetaDataStringDTO { PropertyName = Number, IsSystem = true, IsOptional = true, IsReadOnly = !isNew, Label = StringResource.LabelContract, InfoText = StringResource.HintContractOptional, Data = data.Contract.Number });
            // Password with a confirm label; DependsOn lists the number property, and the stored
            // password is sent encoded.
            page.Items.Add(new MetaDataPasswordDTO
            {
                PropertyName = Pass,
                IsSystem = true,
                IsOptional = true,
                Label = StringResource.LabelPassword,
                SecondLabel = StringResource.LabelConfirmPassword,
                InfoText = StringResource.HintPasswordOptional,
                DependsOn = new List<string>() { Number },
                Data = MetaDataHandler.EncodePassword(data.Password)
            });

            return page;
        }

        private void ReadCommonPage(MetaDataPageDTO pg)
        {
            if (pg == null) // no page
                return;

            /// #region Number
            var str = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, Number);
            data.Contract.Number = str.Data;
            /// #endregion Number
            /// #region Description
            str = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, Name);
            data.Contract.Description = str.Data;
            /// #endregion Description
            /// #region Pass
            var mdPwd = MetaDataHandler.FindItem<MetaDataPasswordDTO>(pg, Pass);
            // FindItem may return null, so a common page without a password item leaves the stored
            // password unchanged.
            if (mdPwd != null)
                data.Password = MetaDataHandler.DecodePassword(mdPwd, data.Password);
            /// #endregion Pass
        }

        private void ReadOtherPage(MetaDataPageDTO pg)
        {
            if (pg == null) // no page
                return;

            /// #region Other
            var mdPwd = MetaDataHandler.GetItem<MetaDataPasswordDTO>(pg, Pass);
            // On a separate Other page the item is fetched with GetItem and decoded with the
            // stored password passed in; the result replaces that password.
            data.Password = MetaDataHandler.DecodePassword(mdPwd, data.Password);
            /// #endregion Other
        }
        #endregion Private Methods
    }
}
