/*
 * Drives a single-page form for editing a payment-network contract held in the data field.
 * CreateNextMetaDataPage returns the Common page for a null current page and ends the form after
 * it. That page holds the description, number and user id, plus a nested group chosen by the
 * contract's authentication type: either a certificate file with its PIN or a password.
 * ValidateMetaDataPage checks the number and, when present, the certificate file, and
 * ReadMetaDataPage writes all entered values back into the contract. The group readers are shared
 * between the nested groups on Common and standalone pages named Cert or Other.
 */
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
    /// Обработчик и валидатор контрактов ПС
    /// </summary>
    internal class PayNetHandler : HandlerBase
    {
        /// <summary>
        /// Contract being edited; page builders read from it, and the validator and readers write
        /// entered values back into it.
        /// </summary>
        private readonly PayNetContractDTO data;

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="c">Экземпляр контракта</param>
        public PayNetHandler(IHelperManager hlpMgr, IEntityProvider ctx, PayNetContractDTO c) : base(hlpMgr, ctx)
        {
            data = c;
        }

        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
        {
            // Only one page exists, so any non-null current page ends the form.
            return currentPage == null ? CreateMetaDataPageCommon(isNew) : null;
        }

        /// <summary>
        /// Only the Common page is checked; its error flag is reset first so it reflects this run
        /// only.
        /// </summary>
        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
        {
            if (currentPage.PageName == "Common")
            {
                currentPage.HasValidationErrors = false;

                var number = sellaza.MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
                // Number is copied into the contract before it is checked, so the contract keeps
                // it even if the page fails.
                data.Contract.Number = number.Data;

                // Unlike the Onba form, Number is required here. An empty or null value gives a
                // missing-contract error; otherwise the number must be unique by contract id, bank
                // id, number and unique number, and a clash reports the number and bank id.
                if (string.IsNullOrEmpty(number.Data))
                {
                    number.ValidationError = StringResource.ErrorNoContract;
                    currentPage.HasValidationErrors = true;
                }
                else if (IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number, data.GetUniqueNumber()))
                {
                    // проверка уникальности контракта
                    number.ValidationError = string.Format(StringResource.ErrorDuplicateContract, data.Contract.Number, data.Contract.BankId);
                    currentPage.HasValidationErrors = true;
                }
                else
                {
                    number.ValidationError = string.Empty;
                }

                // Name is optional and is only copied, never validated.
                var name = sellaza.MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
                data.Contract.Description = name.Data;

                // The Cert group exists only for certificate authentication. When it is present,
                // the uploaded file's store id must resolve through the file reference provider,
                // otherwise a missing-certificate error is set; the PIN, password and user id are
                // not checked.
                var group = sellaza.MetaDataHandler.FindItem<MetaDataGroupDTO>(currentPage, "Cert");
                if (group != null)
                {
                    var cert = sellaza.MetaDataHandler.GetItem<MetaDataFileDTO>(group, "Cert");
                    if (_ctx.FileReferenceProvider.Find(cert.FileStoreId) == null)
                    {
                        cert.ValidationError = StringResource.ErrorNoCertificate;
                        currentPage.HasValidationErrors = true;
                    }
                    else
                    {
                        cert.ValidationError = string.Empty;
                    }
                }
            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            // This class only builds Common, but pages named Cert and Other are also accepted and
            // read with the same group readers used for Common's nested groups; other names are
            // skipped.
            switch (pg.PageName)
            {
                case "Common":
                    ReadCommonPage(pg);
                    break;
                case "Cert":
                    ReadCertPage(pg);
                    break;
                case "Other":
                    ReadOtherPage(pg);
                    break;
            }
        }

        private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
        {
            var page = new MetaDataPageDTO
            {
                PageName = "Common",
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
            // Number is not marked optional and becomes read-only once the contract is no longer
            // new.
            page.Items.Add(new MetaDataStringDTO
            {
                PropertyName = "Number",
                IsSystem = true,
                IsReadOnly = !isNew,
                Label = StringResource.LabelContract,
                Data = data.Contract.Number
            });
            page.Items.Add(new MetaDataStringDTO
            {
                PropertyName = "UserId",
                IsSystem = true,
                Label = StringResource.LabelUserId,
                Data = data.UserId
            });

            // Certificate authentication adds a Cert group with a locked upload limited to .p12
            // files and a PIN field.
            if (data.Contract.AuthMethod.Type == AuthModeDTO.Certificate)
            {
                var cert = new MetaDataGroupDTO
                {
                    PropertyName = "Cert",
                    Items = new List<MetaDataBaseDTO>()
                };
                page.Items.Add(cert);

                cert.Items.Add(new MetaDataFileUploadDTO
                {
                    PropertyName = "Cert",
                    IsSystem = true,
                    IsLocked = true,
                    Label = StringResource.LabelCertificate,
                    Extensions = new Dictionary<string, string>
                    {
                        {StringResource.ExtCertificates, "*.p12"}
                    },
                    FileStoreId = data.CertificateFileId
                });
                cert.Items.Add(new MetaDataPasswordDTO
                {
                    PropertyName = "Pass",
                    IsSystem = true,
                    Label = StringResource.LabelPasswordPin,
                    Data = sellaza.MetaDataHandler.EncodePassword(data.CertificatePass)
                });
            }
            else if (data.Contract.AuthMethod.Type == AuthModeDTO.Onba)
            {
                // Onba authentication instead adds a password group with a confirmation label; any
                // other type adds no credential group at all.
                var cred = new MetaDataGroupDTO
                {
                    PropertyName = "Other",
                    Items = new List<MetaDataBaseDTO>()
                };
                page.Items.Add(cred);
                
                cred.Items.Add(new MetaDataPasswordDTO
                {
                    PropertyName = "Pass",
                    IsSystem = true,
                    Label = StringResource.LabelPassword,
                    SecondLabel = StringResource.LabelConfirmPassword,
                    Data = sellaza.MetaDataHandler.EncodePassword(data.Password)
                });
            }

            return page;
        }

        /// <summary>
        /// Copies the three text fields, then reads whichever credential group is present; the
        /// builder adds at most one, so for pages it created only one of the two group reads
        /// happens.
        /// </summary>
        private void ReadCommonPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            var prop = sellaza.MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
            data.Contract.Number = prop.Data;
            prop = sellaza.MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
            data.Contract.Description = prop.Data;
            prop = sellaza.MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "UserId");
            data.UserId = prop.Data;

            var group = sellaza.MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Cert");
            if (group != null)
            {
                ReadCertGroup(group.Items);
            }
           
            group = sellaza.MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Other");
            if (group != null)
            {
                ReadOtherGroup(group.Items);
            }
        }

        /// <summary>
        /// A standalone Cert page is read with the same logic as the nested Cert group.
        /// </summary>
        private void ReadCertPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            ReadCertGroup(pg.Items);
        }

        /// <summary>
        /// Stores the upload's file store id and decodes the PIN, passing the previously stored PIN
        /// to DecodePassword; a null item list leaves both unchanged.
        /// </summary>
        private void ReadCertGroup(List<MetaDataBaseDTO> items)
        {
            if (items == null) return;

            var filePath = sellaza.MetaDataHandler.GetItem<MetaDataFileUploadDTO>(items, "Cert");
            data.CertificateFileId = filePath.FileStoreId;
            var pass = sellaza.MetaDataHandler.GetItem<MetaDataPasswordDTO>(items, "Pass");
            data.CertificatePass = sellaza.MetaDataHandler.DecodePassword(pass, data.CertificatePass);
        }

        private void ReadOtherPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            ReadOtherGroup(pg.Items);
        }

        /// <summary>
        /// Counterpart of the certificate reader for the password item; a null list leaves the
        /// stored password unchanged.
        /// </summary>
        private void ReadOtherGroup(List<MetaDataBaseDTO> items)
        {
            if (items == null) return;

            var pass = sellaza.MetaDataHandler.GetItem<MetaDataPasswordDTO>(items, "Pass");
            data.Password = sellaza.MetaDataHandler.DecodePassword(pass, data.Password);
        }
    }
}
