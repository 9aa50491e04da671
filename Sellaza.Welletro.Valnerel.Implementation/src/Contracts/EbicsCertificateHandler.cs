/*
 * Drives a two-page metadata editor for a contract that holds three certificate sets:
 * authentication, encryption and signature. Each set is a public .cer file, a private .pfx file
 * and a password. The page sequence starts with the inherited common page and continues with a
 * "Cert" page, which is built from the contract's stored file-store ids and encoded passwords.
 * Validation and reading dispatch on the page name, and reading writes the edited ids and
 * passwords back into the contract object held in `data`. LoadInternalData resolves the six file
 * ids into binary contents, and SaveInternalData clears those contents again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    /// <summary>
    /// Certificate-specific handler. The common page is created, validated and read by inherited
    /// methods, and this class adds only the "Cert" page and the certificate file contents.
    /// </summary>
    internal class EbicsCertificateHandler
     : EbicsBaseHandler
    {
        /// <summary>
        /// Same contract instance that is passed to the base constructor, so every id, password and
        /// content assignment below changes the object the caller supplied.
        /// </summary>
        readonly InternalContracts.EbicsCertificateContractDTO data;
        public EbicsCertificateHandler(XHelper.ServiceContracts.IHelperManager hlpMgr, EntityContracts.IEntityProvider ctx, InternalContracts.EbicsCertificateContractDTO c) : base(hlpMgr, ctx, c)
        {
            this.data = c;
        }

        /// <summary>
        /// Page order: a null page gives "Common", "Common" gives "Cert", and any other name,
        /// including "Cert", gives null, which means there is no further page.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
        {
            if (currentPage == null)
            {
                return CreateMetaDataPageCommon();
            }
            if (currentPage.PageName == "Common")
            {
                return CreateMetaDataPageCertificates();
            }
            else return null;
        }

        /// <summary>
        /// Builds three groups of identical shape. Because "CertPublic", "CertPrivate" and "Pass"
        /// repeat in every group, later lookups must first fetch the group by name and then the
        /// field inside it.
        /// </summary>
        protected MetaDataPageDTO CreateMetaDataPageCertificates()
        {
            MetaDataPageDTO page = new MetaDataPageDTO()
            {
                PageName = "Cert",
                Items = new List<MetaDataBaseDTO>(),
            };

            // One variable is reused for all three groups. Fields added after the group is put on
            // the page still show up there, because the page holds a reference to the same group
            // and its Items list.
            MetaDataGroupDTO g;
            g = new MetaDataGroupDTO()
            {
                PropertyName = "Authentication",
                Label = Resources.StringResource.LabelAuthentication,
                IsSystem = true,
                Items = new List<MetaDataBaseDTO>()
            };
            page.Items.Add(g);

            // Prefilled with the stored file-store id, so a reopened editor points at the already
            // uploaded public certificate. The filter entry pairs a localized description with the
            // file pattern.
            g.Items.Add(new MetaDataFileUploadDTO()
            {
                PropertyName = "CertPublic",
                IsSystem = true,
                IsLocked = true,
                Label = Resources.StringResource.LabelCertPublic,
                Extensions = new Dictionary<string, string>() { { Resources.StringResource.ExtCertificates, "*.cer" } },
                FileStoreId = this.data.AuthPublicCertId
            });

            // The private certificate is offered as a .pfx file, unlike the public .cer file, and
            // its store id comes from AuthPrivateCertId.
            g.Items.Add(new MetaDataFileUploadDTO()
            {
                PropertyName = "CertPrivate",
                IsSystem = true,
                IsLocked = true,
                Label = Resources.StringResource.LabelCertPrivate,
                Extensions = new Dictionary<string, string>() { { Resources.StringResource.ExtCertificates, "*.pfx" } },
                FileStoreId = this.data.AuthPrivateCertId
            });

            // The stored password is passed through EncodePassword before it reaches the page.
            // ReadCertificatePage reverses this with DecodePassword.
            g.Items.Add(new MetaDataPasswordDTO()
            {
                PropertyName = "Pass",
                IsSystem = true,
                Label = Resources.StringResource.LabelCertificatePassword,
                Data = MetaData.MetaDataHandler.EncodePassword(this.data.AuthPrivateCertPass)
            });

            // Encryption group, the same layout as Authentication but bound to the Crypto* fields
            // of the contract.
            g = new MetaDataGroupDTO()
            {
                PropertyName = "Encryption",
                Label = Resources.StringResource.LabelEncryption,
                IsSystem = true,
                Items = new List<MetaDataBaseDTO>()
            };
            page.Items.Add(g);

            g.Items.Add(new MetaDataFileUploadDTO()
            {
                PropertyName = "CertPublic",
                IsSystem = true,
                IsLocked = true,
                Label = Resources.StringResource.LabelCertPublic,
                Extensions = new Dictionary<string, string>() { { Resources.StringResource.ExtCertificates, "*.cer" } },
                FileStoreId = this.data.CryptoPublicCertId
            });

            g.Items.Add(new MetaDataFileUploadDTO()
            {
                PropertyName = "CertPrivate",
                IsSystem = true,
                IsLocked = true,
                Label = Resources.StringResource.LabelCertPrivate,
                Extensions = new Dictionary<string, string>() { { Resources.StringResource.ExtCertificates, "*.pfx" } },
                FileStoreId = this.data.CryptoPrivateCertId
            });

            g.Items.Add(new MetaDataPasswordDTO()
            {
                PropertyName = "Pass",
                IsSystem = true,
                Label = Resources.StringResource.LabelCertificatePassword,
                Data = MetaData.MetaDataHandler.EncodePassword(this.data.CryptoPrivateCertPass)
            });

            // Signature group, bound to the Sign* fields. Its property names must match the ones
            // ValidateMetaDataPage and ReadCertificatePage look up.
            g = new MetaDataGroupDTO()
            {
                PropertyName = "Signature",
                Label = Resources.StringResource.LabelSignature,
                IsSystem = true,
                Items = new List<MetaDataBaseDTO>()
            };
            page.Items.Add(g);

            g.Items.Add(new MetaDataFileUploadDTO()
            {
                PropertyName = "CertPublic",
                IsSystem = true,
                IsLocked = true,
                Label = Resources.StringResource.LabelCertPublic,
                Extensions = new Dictionary<string, string>() { { Resources.StringResource.ExtCertificates, "*.cer" } },
                FileStoreId = this.data.SignPublicCertId
            });

            g.Items.Add(new MetaDataFileUploadDTO()
            {
                PropertyName = "CertPrivate",
                IsSystem = true,
                IsLocked = true,
                Label = Resources.StringResource.LabelCertPrivate,
                Extensions = new Dictionary<string, string>() { { Resources.StringResource.ExtCertificates, "*.pfx" } },
                FileStoreId = this.data.SignPrivateCertId
            });

            g.Items.Add(new MetaDataPasswordDTO()
            {
                PropertyName = "Pass",
                IsSystem = true,
                Label = Resources.StringResource.LabelCertificatePassword,
                Data = MetaData.MetaDataHandler.EncodePassword(this.data.SignPrivateCertPass)
            });

            return page;
        }
        /// <summary>
        /// For "Cert", each of the six file fields is checked for a matching file reference. A
        /// missing reference sets the field's error and raises HasValidationErrors, and a found one
        /// resets the error to an empty string. The page flag is only ever set here, never cleared,
        /// and the password fields are not checked.
        /// </summary>
        internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
        {
            if (currentPage.PageName == "Common")
            {
                ValidateCommonPage(currentPage);
                return;
            }
            if (currentPage.PageName == "Cert")
            {
                // The group is fetched first because the field name alone is ambiguous across the
                // three groups.
                var g = MetaData.MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Authentication");
                var f = MetaData.MetaDataHandler.GetItem<MetaDataFileDTO>(g, "CertPublic");
                // The id chosen by the user is resolved through the entity provider. A null result
                // means no stored file exists for it.
                var fr = _ctx.FileReferenceProvider.Find(f.FileStoreId);
                if (fr == null)
                {
                    f.ValidationError = Resources.StringResource.ErrorNoCertificate;
                    currentPage.HasValidationErrors = true;
                }
                else f.ValidationError = String.Empty;

                f = MetaData.MetaDataHandler.GetItem<MetaDataFileDTO>(g, "CertPrivate");
                fr = _ctx.FileReferenceProvider.Find(f.FileStoreId);
                if (fr == null)
                {
                    f.ValidationError = Resources.StringResource.ErrorNoCertificate;
                    currentPage.HasValidationErrors = true;
                }
                else f.ValidationError = String.Empty;

                g = MetaData.MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Encryption");
                f = MetaData.MetaDataHandler.GetItem<MetaDataFileDTO>(g, "CertPublic");
                fr = _ctx.FileReferenceProvider.Find(f.FileStoreId);
                if (fr == null)
                {
                    f.ValidationError = Resources.StringResource.ErrorNoCertificate;
                    currentPage.HasValidationErrors = true;
                }
                else f.ValidationError = String.Empty;

                f = MetaData.MetaDataHandler.GetItem<MetaDataFileDTO>(g, "CertPrivate");
                fr = _ctx.FileReferenceProvider.Find(f.FileStoreId);
                if (fr == null)
                {
                    f.ValidationError = Resources.StringResource.ErrorNoCertificate;
                    currentPage.HasValidationErrors = true;
                }
                else f.ValidationError = String.Empty;

                g = MetaData.MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Signature");
                f = MetaData.MetaDataHandler.GetItem<MetaDataFileDTO>(g, "CertPublic");
                fr = _ctx.FileReferenceProvider.Find(f.FileStoreId);
                if (fr == null)
                {
                    f.ValidationError = Resources.StringResource.ErrorNoCertificate;
                    currentPage.HasValidationErrors = true;
                }
                else f.ValidationError = String.Empty;

                f = MetaData.MetaDataHandler.GetItem<MetaDataFileDTO>(g, "CertPrivate");
                fr = _ctx.FileReferenceProvider.Find(f.FileStoreId);
                if (fr == null)
                {
                    f.ValidationError = Resources.StringResource.ErrorNoCertificate;
                    currentPage.HasValidationErrors = true;
                }
                else f.ValidationError = String.Empty;
            }
        }

        /// <summary>
        /// A null page is ignored, and so is any page name other than "Common" and "Cert", so the
        /// contract is left unchanged in those cases.
        /// </summary>
        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null)
            {
                return;
            }

            switch (pg.PageName)
            {
                case "Common":
                    ReadCommonPage(pg);
                    break;
                case "Cert":
                    ReadCertificatePage(pg);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies the six file-store ids from the page into the contract. The groups are located
        /// with FindItem and the fields inside them with GetItem on the group's Items.
        /// </summary>
        protected void ReadCertificatePage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            var g = MetaData.MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Authentication");
            var f = MetaData.MetaDataHandler.GetItem<MetaDataFileUploadDTO>(g.Items, "CertPublic");
            this.data.AuthPublicCertId = f.FileStoreId;
            f = MetaData.MetaDataHandler.GetItem<MetaDataFileUploadDTO>(g.Items, "CertPrivate");
            this.data.AuthPrivateCertId = f.FileStoreId;
            var p = MetaData.MetaDataHandler.GetItem<MetaDataPasswordDTO>(g.Items, "Pass");
            // DecodePassword receives the password field together with the contract's current
            // password, and its result replaces that stored value.
            this.data.AuthPrivateCertPass = MetaData.MetaDataHandler.DecodePassword(p, this.data.AuthPrivateCertPass);

            // Same steps as for Authentication. The order of the groups does not matter, because
            // each one is fetched by name.
            g = MetaData.MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Encryption");
            f = MetaData.MetaDataHandler.GetItem<MetaDataFileUploadDTO>(g.Items, "CertPublic");
            this.data.CryptoPublicCertId = f.FileStoreId;
            f = MetaData.MetaDataHandler.GetItem<MetaDataFileUploadDTO>(g.Items, "CertPrivate");
            this.data.CryptoPrivateCertId = f.FileStoreId;
            p = MetaData.MetaDataHandler.GetItem<MetaDataPasswordDTO>(g.Items, "Pass");
            this.data.CryptoPrivateCertPass = MetaData.MetaDataHandler.DecodePassword(p, this.data.CryptoPrivateCertPass);

            g = MetaData.MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Signature");
            f = MetaData.MetaDataHandler.GetItem<MetaDataFileUploadDTO>(g.Items, "CertPublic");
            this.data.SignPublicCertId = f.FileStoreId;
            f = MetaData.MetaDataHandler.GetItem<MetaDataFileUploadDTO>(g.Items, "CertPrivate");
            this.data.SignPrivateCertId = f.FileStoreId;
            p = MetaData.MetaDataHandler.GetItem<MetaDataPasswordDTO>(g.Items, "Pass");
            this.data.SignPrivateCertPass = MetaData.MetaDataHandler.DecodePassword(p, this.data.SignPrivateCertPass);
        }

        /// <summary>
        /// Resolves and reads the six certificate files one after another, in the order
        /// authentication, encryption and signature, public before private. The first missing
        /// reference throws, and any contents read before it stay set on the contract.
        /// </summary>
        internal async override Task LoadInternalData()
        {
            var f = _ctx.FileReferenceProvider.Find(this.data.AuthPublicCertId);
            // For example, if the authentication files exist but CryptoPublicCertId has no
            // reference, both Auth*Content fields are filled and the exception is thrown at the
            // encryption public certificate.
            if (f == null) throw new Exception(Resources.StringResource.ErrorNoCertificate);
            // The file contents are read through the helper manager and stored on the contract as
            // binary data.
            this.data.AuthPublicCertContent = await MetaData.MetaDataHandler.ReadBinaryFile(_helperManager, f);
            f = _ctx.FileReferenceProvider.Find(this.data.AuthPrivateCertId);
            if (f == null) throw new Exception(Resources.StringResource.ErrorNoCertificate);
            this.data.AuthPrivateCertContent = await MetaData.MetaDataHandler.ReadBinaryFile(_helperManager, f);

            f = _ctx.FileReferenceProvider.Find(this.data.CryptoPublicCertId);
            if (f == null) throw new Exception(Resources.StringResource.ErrorNoCertificate);
            this.data.CryptoPublicCertContent = await MetaData.MetaDataHandler.ReadBinaryFile(_helperManager, f);
            f = _ctx.FileReferenceProvider.Find(this.data.CryptoPrivateCertId);
            if (f == null) throw new Exception(Resources.StringResource.ErrorNoCertificate);
            this.data.CryptoPrivateCertContent = await MetaData.MetaDataHandler.ReadBinaryFile(_helperManager, f);

            f = _ctx.FileReferenceProvider.Find(this.data.SignPublicCertId);
            if (f == null) throw new Exception(Resources.StringResource.ErrorNoCertificate);
            this.data.SignPublicCertContent = await MetaData.MetaDataHandler.ReadBinaryFile(_helperManager, f);
            f = _ctx.FileReferenceProvider.Find(this.data.SignPrivateCertId);
            if (f == null) throw new Exception(Resources.StringResource.ErrorNoCertificate);
            this.data.SignPrivateCertContent = await MetaData.MetaDataHandler.ReadBinaryFile(_helperManager, f);
        }

        /// <summary>
        /// Clears only the six binary content fields that LoadInternalData filled. The file-store
        /// ids and passwords stay on the contract.
        /// </summary>
        internal async override Task SaveInternalData()
        {
            this.data.AuthPublicCertContent = null;
            this.data.AuthPrivateCertContent = null;
            this.data.CryptoPublicCertContent = null;
            this.data.CryptoPrivateCertContent = null;
            this.data.SignPublicCertContent = null;
            this.data.SignPrivateCertContent = null;
        }
    }
}
