/*
 * Drives a one-page contract wizard for a contract that signs with a certificate file. It builds
 * the common page from the contract DTO, checks what the user entered, and copies edited values
 * back into that same DTO. The page holds a description, a contract number, a certificate group
 * with the uploaded .p12 file and its password, and an Other group with a second password.
 * CreateNextMetaDataPage supplies the page. ValidateMetaDataPage both checks the page and writes
 * number and description into the DTO, and ReadMetaDataPage copies every field, or one group's
 * fields when a page is named for that group. Two static helpers pass a challenge to the crypto
 * service for signing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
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
    /// Manage FinnovaSoft Cert's
    /// </summary>
    internal class FinnovaSoftCertHandler : HandlerBase
    {
        // Page and property names of the contract wizard.
        private const string Common = MetaDataDefinitions.PageCommon;
        private const string Other = MetaDataDefinitions.PageOther;
        private const string Cert = MetaDataDefinitions.PageCert;
        private const string Number = MetaDataDefinitions.PropNumber;
        private const string Name = MetaDataDefinitions.PropName;


        #region Constructors
        /// <summary>
        /// Keeps the contract DTO that every later page build, validation and read works on; the
        /// handler changes that object in place instead of returning values.
        /// </summary>
        public FinnovaSoftCertHandler(IHelperManager hlpMgr, IEntityProvider ctx, FinnovaSoftCertContractDTO c) : base(hlpMgr, ctx)
        {
            this.data = c;
        }
        #endregion Constructors

        #region Fields
        /// <summary>
        /// Only the reference is readonly: the Contract, certificate and password members of this
        /// DTO are overwritten by the read and validate methods.
        /// </summary>
        private readonly FinnovaSoftCertContractDTO data;
        #endregion Fields

        #region Public Methods
        /// <summary>
        /// Call SignChallenge with a certificate file
        /// </summary>
        public static async Task<string> SignChallenge(IValnerelHelperFactory fact, string challengeString, string certFile, string certPwd)
        {
            // Resolves the crypto service through the helper manager on each call and awaits its
            // signature of the challenge, using the certificate at the given path opened with
            // certPwd.
            var xxx = await fact.HelperManager.CryptoManager.GetCryptoService().SignChallenge(challengeString, certFile, certPwd);
            return (xxx);
        }

        /// <summary>
        /// Call SignChallenge with certificate file data
        /// </summary>
        public static async Task<string> SignChallenge(IValnerelHelperFactory fact, string challengeString, byte[] data, string certPwd)
        {
            // Same as the path overload, except that the certificate contents are handed over as a
            // byte array.
            var xxx = await fact.HelperManager.CryptoManager.GetCryptoService().SignChallenge(challengeString, data, certPwd);
            return (xxx);
        }

        #endregion Public Methods

        #region Internal Methods
        /// <summary>
        /// The wizard has a single page: a null current page means starting and yields the common
        /// page, and no page follows it, so any non-null page gives null.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
        {
            if (currentPage == null)
                return CreateMetaDataPageCommon(isNew);
            return null;
        }

        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
        {
            // Only the common page is checked; for any other page name HasValidationErrors is left
            // untouched. currentPage must not be null, since its PageName is read first.
            if (Common == currentPage.PageName)
            {
                // Cleared first so each failing check below can set it, which makes the flag true
                // if any of number, certificate or password fails.
                currentPage.HasValidationErrors = false;

                #region Number
                var mdStr = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, Number);
                // The number is stored in the DTO before it is checked, so the duplicate test
                // below sees the value just typed.
                data.Contract.Number = mdStr.Data;
                // Only null or an empty string count as missing here; a number made of spaces goes
                // on to the duplicate check.
                if (string.IsNullOrEmpty(mdStr.Data))
                {
                    mdStr.ValidationError = StringResource.ErrorNoContract;
                    currentPage.HasValidationErrors = true;
                }
                else if (IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number, data.GetUniqueNumber()))
                {
                    // IsDuplicate is given the contract id, bank id, number and the DTO's unique
                    // number; the message names both the number and the bank id.
                    mdStr.ValidationError = string.Format(StringResource.ErrorDuplicateContract, data.Contract.Number, data.Contract.BankId);
                    currentPage.HasValidationErrors = true;
                }
                else
                    mdStr.ValidationError = string.Empty;
                #endregion Number

                #region Description
                mdStr = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, Name);
                // The description is optional, so it is copied without any check.
                data.Contract.Description = mdStr.Data;
                #endregion Description

                #region Cert
                var mdCertGrp = MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Cert");
                var mdFile = MetaDataHandler.GetItem<MetaDataFileDTO>(mdCertGrp, "Cert");
                // The certificate passes only if the page's file store id resolves to a stored
                // file reference; an id that finds nothing yields the no-certificate error.
                if (_ctx.FileReferenceProvider.Find(mdFile.FileStoreId) == null)
                {
                    mdFile.ValidationError = StringResource.ErrorNoCertificate;
                    currentPage.HasValidationErrors = true;
                }
                else
                    mdFile.ValidationError = string.Empty;
                #endregion Cert

                #region Other
                // Only the password in the Other group is required; the certificate password in
                // the Cert group is not checked here.
                var mdPwd = MetaDataHandler.GetItem<MetaDataPasswordDTO>(
                            MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Other"), "Pass");
                // The entered value is decoded with the DTO's stored password passed alongside.
                // The result is only tested for emptiness and is not written back; ReadOtherGroup
                // does that.
                if (string.IsNullOrEmpty(MetaDataHandler.DecodePassword(mdPwd, data.Password)))
                {
                    mdPwd.ValidationError = StringResource.ErrorNoPassword;
                    currentPage.HasValidationErrors = true;
                }
                else
                    mdPwd.ValidationError = string.Empty;
                #endregion Other
            }
        }

        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null) // no page
                return;

            // The common page carries both groups, while a page named Cert or Other holds that
            // group's items at top level; pages with other names are ignored.
            switch (pg.PageName)
            {
                case Common:
                    ReadCommonPage(pg);
                    break;
                case Cert:
                    ReadCertPage(pg);
                    break;
                case Other:
                    ReadOtherPage(pg);
                    break;
            }
        }
        #endregion Internal Methods

        #region Private Methods
        /// <summary>
        /// Fills every field from the current DTO, so reopening an existing contract shows its
        /// stored description, number, certificate id and encoded passwords.
        /// </summary>
        private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
        {
            var page = new MetaDataPageDTO
            {
                PageName = Common,
                Items = new List<MetaDataBaseDTO>()
            };
            page.Items.Add(new MetaDataStringDTO { PropertyName = Name, IsSystem = true, IsOptional = true, Label = StringResource.LabelDescription, Data = data.Contract.Description });
            // The contract number is editable only when creating; for an existing contract it is
            // shown read-only.
            page.Items.Add(new MetaDataStringDTO { PropertyName = Number, IsSystem = true, IsReadOnly = !isNew, Label = StringResource.LabelContract, Data = data.Contract.Number });

            var gp = new MetaDataGroupDTO
            {
                PropertyName = "Cert",
                Label = StringResource.TitleCertificate,
                Items = new List<MetaDataBaseDTO>()
            };
            page.Items.Add(gp);
            // Upload is limited to *.p12 files and starts with the DTO's stored certificate file
            // id, which ValidateMetaDataPage later looks up.
            gp.Items.Add(
                new MetaDataFileUploadDTO
                {
                    PropertyName = "Cert",
                    IsSystem = true,
                    IsLocked = true,
                    Label = StringResource.LabelCertificate,
                    Extensions = new Dictionary<string, string> { { StringResource.ExtCertificates, "*.p12" } },
                    FileStoreId = data.CertificateFileId
                });

            // Certificate password inside the Cert group; passwords go out through EncodePassword
            // and come back through DecodePassword.
            gp.Items.Add(new MetaDataPasswordDTO
            {
                PropertyName = "Pass",
                IsSystem = true,
                Label = StringResource.LabelPasswordPin,
                Data = MetaDataHandler.EncodePassword(data.CertificatePass)
            });

            gp = new MetaDataGroupDTO
            {
                PropertyName = "Other",
                Label = StringResource.TitlePasswords,
                Items = new List<MetaDataBaseDTO>()
            };
            page.Items.Add(gp);
            // Second password with a confirm label; this is the value ValidateMetaDataPage
            // requires.
            gp.Items.Add(new MetaDataPasswordDTO
            {
                PropertyName = "Pass",
                IsSystem = true,
                Label = StringResource.LabelPassword,
                SecondLabel = StringResource.LabelConfirmPassword,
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
            // Number and description are fetched with GetItem, while the two groups below use
            // FindItem with a null check, so a common page lacking a group is still read.
            data.Contract.Number = str.Data;
            /// #endregion Number
            /// #region Description
            str = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, Name);
            data.Contract.Description = str.Data;
            /// #endregion Description
            /// #region Cert
            var grp = MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Cert");
            if (grp != null)
                ReadCertGroup(grp.Items);
            /// #endregion Cert
            /// #region Other
            grp = MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Other");
            if (grp != null)
                ReadOtherGroup(grp.Items);
            /// #endregion Other
        }

        private void ReadCertPage(MetaDataPageDTO pg)
        {
            if (pg == null) // no page
                return;

            // A page named for the certificate keeps its upload and password items at top level,
            // so its item list is read exactly like the group's list.
            ReadCertGroup(pg.Items);
        }

        private void ReadCertGroup(List<MetaDataBaseDTO> items)
        {
            if (items == null) // no group
                return;

            /// #region Cert
            var mdFile = MetaDataHandler.GetItem<MetaDataFileUploadDTO>(items, "Cert");
            // The file store id is taken as is; whether it points to a stored file is checked only
            // in ValidateMetaDataPage.
            data.CertificateFileId = mdFile.FileStoreId;

            var mdPwd = MetaDataHandler.GetItem<MetaDataPasswordDTO>(items, "Pass");
            // Decoded with the current certificate password passed in, and the result replaces
            // that password.
            data.CertificatePass = MetaDataHandler.DecodePassword(mdPwd, data.CertificatePass);
            /// #endregion Cert
        }

        private void ReadOtherPage(MetaDataPageDTO pg)
        {
            if (pg == null) // no page
                return;

            // A page named Other holds the password item at top level, so its items are read like
            // the group's list.
            ReadOtherGroup(pg.Items);
        }

        private void ReadOtherGroup(List<MetaDataBaseDTO> items)
        {
            if (items == null) // no group
                return;

            /// #region Other
            var mdPwd = MetaDataHandler.GetItem<MetaDataPasswordDTO>(items, "Pass");
            // Decoded with the current password passed in, and the result replaces the stored
            // password.
            data.Password = MetaDataHandler.DecodePassword(mdPwd, data.Password);
            /// #endregion Other
        }
        #endregion Private Methods
    }
}
