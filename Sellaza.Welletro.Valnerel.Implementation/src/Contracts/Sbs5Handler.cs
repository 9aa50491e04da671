/*
 * Drives the setup of an Sbs5 contract through one metadata page named Common, which holds an
 * optional description and a group named Other with upload slots for an mpd key file, a sec key
 * file and an optional ini parameter file. ReadMetaDataPage copies the entered description and
 * uploaded file ids into the shared Sbs5ContractDTO. ValidateMetaDataPage checks that the key
 * files exist, takes the contract number from the mpd file and rejects duplicates. The mpd file is
 * a fixed-width text record passed through Crypto.ReverseCeasar. SaveInternalData writes the login
 * key into it and clears the secret fields, and LoadInternalData reads them back from fixed
 * offsets.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.Implementation.Resources;


namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    /// <summary>
    /// Every page method reads from or writes to the same contract DTO, so results from earlier
    /// calls, such as uploaded file ids, are visible to later ones.
    /// </summary>
    internal class Sbs5Handler : HandlerBase
    {

        /// <summary>
        /// Shared with the caller that builds the handler, which sees every value written here.
        /// </summary>
        private readonly Sbs5ContractDTO data;


        public Sbs5Handler(
            IHelperManager hlpMgr, IEntityProvider ctx, Sbs5ContractDTO c
        ) : base(hlpMgr, ctx)
        {
            this.data = c;
        }


        /// <summary>
        /// Produces a one-page sequence: a null current page yields the Common page, and any other
        /// page yields null, which ends the sequence.
        /// </summary>
        internal override MetaDataPageDTO CreateNextMetaDataPage(
            MetaDataPageDTO currentPage, bool isNew
        )
        {
            if (currentPage == null)
                return CreateMetaDataPageCommon(isNew);

            return null;
        }


        /// <summary>
        /// Only the Common page is checked. HasValidationErrors is reset to false first and later
        /// only set to true, so one failed check marks the page as invalid even if the checks after
        /// it pass.
        /// </summary>
        internal override void ValidateMetaDataPage(
            MetaDataPageDTO currentPage
        )
        {
            if (currentPage.PageName == "Common")
            {
                currentPage.HasValidationErrors = false;
                MetaDataStringDTO desc =
                    MetaDataHandler.GetItem<MetaDataStringDTO>(
                        currentPage, "Name"
                    );
                // The description is copied even when the checks below fail.
                data.Contract.Description = desc.Data;

                MetaDataGroupDTO grp =
                    MetaDataHandler.GetItem<MetaDataGroupDTO>(
                        currentPage, "Other"
                    );
                MetaDataFileUploadDTO upd =
                    MetaDataHandler.GetItem<MetaDataFileUploadDTO>(
                        grp, "KeyFileMpd"
                    );
                // An upload slot whose id matches no stored file counts as missing, and the error
                // is shown on that slot.
                IFileReference mpdFileRef =
                    _ctx.FileReferenceProvider.Find(upd.FileStoreId);
                if (mpdFileRef == null)
                {
                    upd.ValidationError = StringResource.ErrorNoMpdFile;
                    currentPage.HasValidationErrors = true;
                }
                else
                {
                    // Wait blocks until the file has been read and parsed, so Number is set before
                    // IsDuplicate uses it below. Any exception from the read surfaces here wrapped
                    // in an AggregateException.
                    Task.Run(
                        async () => {
                            byte[] arr =
                                await MetaDataHandler.ReadBinaryFile(
                                    _helperManager, mpdFileRef
                                );
                            string mpdContents =
                                Crypto.ReverseCeasar.Decrypt(
                                    MetaDataHandler.ToString(arr),
                                    158
                                );

                            // parse number; the other properties are not parsed,
                            // because they will be loaded from the file system
                            // every time an instruction is sent (they are platform
                            // dependend and might change over time)
                            data.Contract.Number =
                                mpdContents.Substring(36, 20).Trim();
                        }
                    ).Wait();

                    // A duplicate is reported on the mpd upload slot, because the number being
                    // compared comes from that file.
                    if (
                        IsDuplicate(
                            data.Contract.Id,
                            data.Contract.BankId,
                            data.Contract.Number,
                            data.GetUniqueNumber()
                        )
                    )
                    {
                        upd.ValidationError = string.Format(
                            StringResource.ErrorDuplicateContract,
                            data.Contract.Number, data.Contract.BankId
                        );
                        currentPage.HasValidationErrors = true;
                    }
                    else
                        upd.ValidationError = string.Empty;
                }

                // The sec file is only checked for existence. Its content is not read here.
                upd =
                    MetaDataHandler.GetItem<MetaDataFileUploadDTO>(
                        grp, "KeyFileSec"
                    );
                IFileReference secFileRef =
                    _ctx.FileReferenceProvider.Find(upd.FileStoreId);
                if (secFileRef == null)
                {
                    upd.ValidationError = StringResource.ErrorNoSecFile;
                    currentPage.HasValidationErrors = true;
                }
                else
                    upd.ValidationError = string.Empty;
            }
        }


        /// <summary>
        /// Page names other than Common and Other are ignored.
        /// </summary>
        internal override void ReadMetaDataPage(MetaDataPageDTO pg)
        {
            if (pg == null)
                return;

            switch (pg.PageName)
            {
                case "Common":
                    ReadCommonPage(pg);
                    break;

                // Covers a page that holds the Other items directly instead of nesting them in a
                // group.
                case "Other":
                    ReadOtherPage(pg);
                    break;
            }
        }


        /// <summary>
        /// The order of items and the property names here must match the names that ReadOtherGroup
        /// and ValidateMetaDataPage look up.
        /// </summary>
        private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
        {
            MetaDataPageDTO pg = new MetaDataPageDTO() {
                PageName = "Common",
                Items = new List<MetaDataBaseDTO>()
            };

            pg.Items.Add(
                new MetaDataStringDTO() {
                    PropertyName = "Name", IsSystem = true,
                    IsOptional = true, Label = StringResource.LabelDescription,
                    Data = data.Contract.Description
                }
            );

            // The contract number only exists after validation has read the mpd file, so it is
            // shown read-only and only for an existing contract.
            if (!isNew)
            {
                pg.Items.Add(
                    new MetaDataStringDTO() {
                        PropertyName = "Number", IsSystem = true,
                        IsReadOnly = true, Label = StringResource.LabelContract,
                        Data = data.Contract.Number
                    }
                );
            }

            MetaDataGroupDTO grp = new MetaDataGroupDTO() {
                PropertyName = "Other",
                Items = new List<MetaDataBaseDTO>()
            };
            pg.Items.Add(grp);

            grp.Items.Add(
                new MetaDataFileUploadDTO() {
                    PropertyName = "KeyFileMpd", IsSystem = true,
                    IsLocked = true, Label = StringResource.LabelKeyFileMpd,
                    Extensions =  new Dictionary<string, string> {
                        { StringResource.ExtKeyFiles, "*.mpd" }
                    },
                    FileStoreId = this.data.KeyFileMpdId
                }
            );

            grp.Items.Add(
                new MetaDataFileUploadDTO() {
                    PropertyName = "KeyFileSec", IsSystem = true,
                    Label = StringResource.LabelKeyFileSec,
                    Extensions =  new Dictionary<string, string> {
                        { StringResource.ExtKeyFiles, "*.sec" }
                    },
                    FileStoreId = this.data.KeyFileSecId
                }
            );

            // The ini file is optional, and ValidateMetaDataPage never checks it, so a missing
            // parameter file is not an error.
            grp.Items.Add(
                new MetaDataFileUploadDTO() {
                    PropertyName = "ParamFile", IsSystem = true,
                    IsOptional = true, IsLocked = true,
                    Label = StringResource.LabelParamFile,
                    Extensions =  new Dictionary<string, string> {
                        { StringResource.ExtParamFiles, "*.ini" }
                    },
                    FileStoreId = this.data.ParamFileId
                }
            );

            return pg;
        }


        /// <summary>
        /// The description is required to be present, but the Other group is looked up with
        /// FindItem and may be absent. In that case the stored file ids are left unchanged.
        /// </summary>
        private void ReadCommonPage(MetaDataPageDTO pg)
        {
            if (pg == null)
                return;

            MetaDataStringDTO desc =
                MetaDataHandler.GetItem<MetaDataStringDTO>(
                    pg, "Name"
                );
            data.Contract.Description = desc.Data;

            MetaDataGroupDTO other =
                MetaDataHandler.FindItem<MetaDataGroupDTO>(
                    pg, "Other"
                );
            if (other != null)
                ReadOtherGroup(other.Items);
        }


        private void ReadOtherPage(MetaDataPageDTO pg)
        {
            if (pg == null)
                return;

            ReadOtherGroup(pg.Items);
        }


        /// <summary>
        /// Copies each slot's FileStoreId, including a null or empty one, over the stored id. The
        /// Number item is never read back, because the number only comes from the mpd file.
        /// </summary>
        private void ReadOtherGroup(List<MetaDataBaseDTO> items)
        {
            if (items == null)
                return;

            MetaDataFileUploadDTO upd =
                MetaDataHandler.GetItem<MetaDataFileUploadDTO>(
                    items, "KeyFileMpd"
                );
            data.KeyFileMpdId = upd.FileStoreId;

            upd = MetaDataHandler.GetItem<MetaDataFileUploadDTO>(
                items, "KeyFileSec"
            );
            data.KeyFileSecId = upd.FileStoreId;

            upd = MetaDataHandler.GetItem<MetaDataFileUploadDTO>(
                items, "ParamFile"
            );
            data.ParamFileId = upd.FileStoreId;
        }


        /// <summary>
        /// Write the login key into the key file and clear the data that
        /// must not be stored.
        /// </summary>
        internal override async Task SaveInternalData()
        {
            // With a blank login key the mpd file is left untouched, but the fields below are
            // still cleared.
            if (! string.IsNullOrWhiteSpace(data.LoginKey))
            {
                IFileReference mpdFileRef =
                    _ctx.FileReferenceProvider.Find(data.KeyFileMpdId);

                if (mpdFileRef == null)
                    throw new Exception(StringResource.ErrorNoMpdFile);

                string mpdContents =
                    Crypto.ReverseCeasar.Decrypt(
                        MetaDataHandler.ToString(
                            await MetaDataHandler.ReadBinaryFile(
                                _helperManager, mpdFileRef
                            )
                        ),
                        158
                    );

                // The key is fitted to exactly 26 characters. For example, "ABC" becomes "ABC"
                // followed by 23 spaces, and a 30-character key keeps only its first 26. The rest
                // of the decrypted file from offset 26 on is kept as it was, so the other fields
                // keep their offsets.
                mpdContents = String.Format(
                    "{0}{1}",
                    data.LoginKey.PadRight(26).Substring(0, 26),
                    mpdContents.Substring(26) // 26 is the length of the login key
                                              // by definition (must always be 26 length)
                );

                // The record is encrypted again with the same value, 158, used for decryption, so
                // LoadInternalData and ValidateMetaDataPage can read it back.
                await MetaDataHandler.WriteBinaryFile(
                    _helperManager, mpdFileRef,
                    Crypto.ReverseCeasar.Encrypt(
                        mpdContents, 158
                    )
                );

                // login data must be not stored in database
                data.LoginKey = null;
            }

            // user data must be not stored in database
            data.UserName = null;
            // These values are read from the mpd file by LoadInternalData, so clearing them here
            // loses nothing that cannot be loaded again.
            data.Password = null;
            data.Rsa1 = null;
            data.Rsa2 = null;
            data.Url = null;
            data.DtaId = null;
        }


        /// <summary>
        /// Must run after KeyFileMpdId is set, for example by ReadOtherGroup, or the lookup finds
        /// no file and this throws.
        /// </summary>
        internal override async Task LoadInternalData()
        {
            IFileReference mpdFileRef =
                _ctx.FileReferenceProvider.Find(data.KeyFileMpdId);

            if (mpdFileRef == null)
                throw new Exception(StringResource.ErrorNoMpdFile);

            string mpdContents =
                Crypto.ReverseCeasar.Decrypt(
                    MetaDataHandler.ToString(
                        await MetaDataHandler.ReadBinaryFile(
                            _helperManager, mpdFileRef
                        )
                    ),
                    158
                );

            // The record layout is as follows: login key at 0 to 25, contract number at 36 to 55
            // (read in ValidateMetaDataPage), user name at 56 to 75, password at 76 to 95, Rsa1 at
            // 96 to 105, Rsa2 at 106 to 115, Url at 116 to 175 and DtaId at 176 to 180. A
            // decrypted text shorter than 181 characters makes Substring throw
            // ArgumentOutOfRangeException.
            data.LoginKey = mpdContents.Substring(0, 26);
            // Unlike Number in ValidateMetaDataPage, these values are not trimmed and keep any
            // padding spaces.
            data.UserName = mpdContents.Substring(56, 20);
            data.Password = mpdContents.Substring(76, 20);
            data.Rsa1 = mpdContents.Substring(96, 10);
            data.Rsa2 = mpdContents.Substring(106, 10);
            data.Url = mpdContents.Substring(116, 60);
            data.DtaId = mpdContents.Substring(176, 5);
        }

    }
}
