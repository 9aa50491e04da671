/*
 * Drives a page-by-page form for editing an Onba contract held in the data field.
 * CreateNextMetaDataPage picks the next page from the one just finished. ValidateMetaDataPage
 * marks item errors and sets the page's error flag, and ReadMetaDataPage copies entered values
 * back into the contract. The sequence is Common, then Hint and Other only when the user chose to
 * keep the password; Other is where the password is entered. Pages are matched only by their
 * PageName strings, so a page with any other name is ignored by validation and reading.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using sellaza = Sellaza.Welletro.Valnerel.Implementation.MetaData;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    /// <summary>
    /// Обработчик и валидатор контрактов Онбанка
    /// </summary>
    internal class OnbaHandler : HandlerBase
    {
        /// <summary>
        /// Contract being edited, shared by every page builder, validator and reader: builders fill
        /// items from it, and the validator and readers write user input back into it.
        /// </summary>
        private readonly OnbaContractDTO data;

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="c">Экземпляр контракта</param>
        public OnbaHandler(IHelperManager hlpMgr, IEntityProvider ctx, OnbaContractDTO c) : base(hlpMgr, ctx)
        {
            data = c;
        }

        /// <summary>
        /// A null current page starts the form; a null result means there is no further page.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
        {
            if (currentPage == null)
            {
                return CreateMetaDataPageCommon(isNew);
            }

            // Leaving Common goes to Hint only when SavePass exists, has a value and that value is
            // true; a missing, unset or false flag falls through and ends the form after Common.
            if (currentPage.PageName == "Common")
            {
                // Если пароль сохраняем, то переходим на страничку с подсказкой к заполнению
                var pass = sellaza.MetaDataHandler.FindItem<MetaDataBoolDTO>(currentPage.Items, "SavePass");
                if (pass != null)
                {
                    if (pass.Data.HasValue)
                    {
                        if (pass.Data.Value)
                        {
                            return CreateMetaDataPageHint();
                        }
                    }
                }
            }
            else if (currentPage.PageName == "Hint")
            {
                // Hint carries no input, so it always leads straight to the password page.
                return CreateMetaDataPageOther();
            }

            // Reached after Other, after Common without a kept password, and for any unrecognised
            // page name.
            return null;
        }

        /// <summary>
        /// The error flag is reset at the start of each checked page, so it reflects only the
        /// latest run; pages other than Common and Other keep their flag unchanged.
        /// </summary>
        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
        {
            if ("Common".Equals(currentPage.PageName))
            {
                currentPage.HasValidationErrors = false;

                var name = sellaza.MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
                var number = sellaza.MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");

                // Values are copied into the contract before they are checked, so the contract
                // holds the entered text even when the page fails validation.
                data.Contract.Number = number.Data;
                data.Contract.Description = name.Data;

                // At least one of Number and Name is required. An empty Number with Name "Main"
                // passes and clears both errors, while both empty puts the same error on both
                // items.
                if (string.IsNullOrEmpty(number.Data))
                {
                    if (string.IsNullOrEmpty(name.Data))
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
                    // With a Number given, the Name error is cleared and the Number alone is
                    // checked for uniqueness by contract id, bank id, number and the contract's
                    // unique number; a clash reports the number and bank id in the message.
                    name.ValidationError = string.Empty;

                    // проверка уникальности контракта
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
            else if ("Other".Equals(currentPage.PageName))
            {
                currentPage.HasValidationErrors = false;

                var pass = sellaza.MetaDataHandler.GetItem<MetaDataPasswordDTO>(currentPage, "Pass");
                // The password is decoded with the same call ReadOtherPage uses to store it, so
                // the tested value is the one that would be saved; null, empty or whitespace-only
                // results fail.
                if (string.IsNullOrWhiteSpace(sellaza.MetaDataHandler.DecodePassword(pass, data.Password)))
                {
                    pass.ValidationError = StringResource.ErrorNoPassword;
                    currentPage.HasValidationErrors = true;
                }
                else
                {
                    pass.ValidationError = string.Empty;
                }
            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            // Hint has no inputs and unknown page names are skipped, so neither changes the
            // contract.
            switch (pg.PageName)
            {
                case "Common":
                    ReadCommonPage(pg);
                    break;
                case "Other":
                    ReadOtherPage(pg);
                    break;
            }
        }

        /// <summary>
        /// Builds the first page from the current contract values. Both text fields are marked
        /// optional on their own, because the rule that one of them must be filled is enforced in
        /// ValidateMetaDataPage.
        /// </summary>
        private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
        {
            var page = new MetaDataPageDTO
            {
                PageName = "Common",
                Title = StringResource.TitleCommon,
                Items = new List<MetaDataBaseDTO>()
            };

            page.Items.Add(new MetaDataStringDTO
            {
                PropertyName = "Name",
                IsSystem = true,
                IsOptional = true,
                Label = StringResource.LabelDescription,
                Data = data.Contract.Description
            });
            // The number can be edited only while the contract is new.
            page.Items.Add(new MetaDataStringDTO
            {
                PropertyName = "Number",
                IsSystem = true,
                IsOptional = true,
                IsReadOnly = !isNew,
                Label = StringResource.LabelContract,
                InfoText = StringResource.HintContractOptional,
                Data = data.Contract.Number
            });

            // Starts checked when the contract already has a non-blank password, so an existing
            // kept password keeps Hint and Other in the sequence.
            var pass = new MetaDataBoolDTO
            {
                PropertyName = "SavePass",
                IsSystem = true,
                Label = StringResource.LabelStorePassword,
                DependsOn = new List<string> {"Number"},
                Data = !string.IsNullOrWhiteSpace(data.Password)
            };
            page.Items.Add(pass);

            return page;
        }

        private void ReadCommonPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            var md = sellaza.MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
            data.Contract.Description = md.Data;
            md = sellaza.MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
            data.Contract.Number = md.Data;

            var pass = sellaza.MetaDataHandler.GetItem<MetaDataBoolDTO>(pg, "SavePass");
            // Anything other than a true SavePass, including an unset value, clears the stored
            // password, so unticking the box discards it.
            if (!(pass.Data.HasValue && (pass.Data.Value)))
            {
                data.Password = string.Empty;
            }
        }

        /// <summary>
        /// Informational page with a single label item and no data to read or validate.
        /// </summary>
        private MetaDataPageDTO CreateMetaDataPageHint()
        {
            var page = new MetaDataPageDTO
            {
                PageName = "Hint",
                Title = StringResource.TitleHint,
                Items = new List<MetaDataBaseDTO>()
            };
            page.Items.Add(new MetaDataBaseDTO
            {
                PropertyName = "Hint",
                IsSystem = true,
                Label = StringResource.HintCredentialsExt
            });

            return page;
        }

        private MetaDataPageDTO CreateMetaDataPageOther()
        {
            var page = new MetaDataPageDTO
            {
                PageName = "Other",
                Title = StringResource.TitlePasswords,
                Items = new List<MetaDataBaseDTO>()
            };

            // The stored password is shown in encoded form; ReadOtherPage turns the item back into
            // plain text with DecodePassword, passing the previously stored password along with
            // the item.
            page.Items.Add(new MetaDataPasswordDTO
            {
                PropertyName = "Pass",
                IsSystem = true,
                Label = StringResource.LabelPassword,
                SecondLabel = StringResource.LabelConfirmPassword,
                Data = sellaza.MetaDataHandler.EncodePassword(data.Password)
            });

            return page;
        }

        private void ReadOtherPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            var pass = sellaza.MetaDataHandler.GetItem<MetaDataPasswordDTO>(pg, "Pass");
            data.Password = sellaza.MetaDataHandler.DecodePassword(pass, data.Password);
        }
    }
}
