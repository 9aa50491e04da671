/*
 * Builds the editable metadata pages for an EBICS contract, writes the edited values back, and
 * drives the contract's key-initialisation steps. The common page is produced by
 * CreateMetaDataPageCommon, and edits come back through ValidateCommonPage and ReadCommonPage,
 * which copy values into the shared data DTO. For initialisation, StartInit and ContinueInit first
 * look at any pending batch log. A finished batch is folded into data.InitState by
 * HandleBatchFinished. After that a new batch is started for SendKeys or ReceiveKeys, or the state
 * is advanced in place for PrintKeys or AcceptKeys. CreateMetaDataPageInit then renders the four
 * activities to match the resulting state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Threading.Tasks;
using System.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.Implementation.ProcessLogic;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    /// <summary>
    /// Keeps a single contract DTO for its whole lifetime, and every page and init method reads and
    /// mutates that same object. An instance therefore serves exactly one contract, and the order
    /// of page reads and init calls decides what the DTO holds.
    /// </summary>
    internal abstract class EbicsBaseHandler : HandlerBase
    {
        /// <summary>
        /// These two fixed keys identify the two items of the EbicsVersion choice.
        /// CreateMetaDataPageCommon maps H004 to version25Key and every other version to
        /// version24Key. ReadCommonPage maps version24Key back to H003 and any other key to H004,
        /// so both keys must stay distinct and stable across both methods.
        /// </summary>
        private static readonly Guid version24Key = Guid.Parse("d9dc13f0-8536-4886-a081-e112b02a6fe9");
        private static readonly Guid version25Key = Guid.Parse("01ccc523-268e-4d5f-898c-63cfd430a147");
        /// <summary>
        /// This is the shared state for the whole class. Description, Url, HostId, PartnerId,
        /// UserId, EbicsVersion, the InitState machine, result flags, timestamps and InitBatchId
        /// are all read from and written to here.
        /// </summary>
        private readonly EbicsBaseContractDTO data;

        /// <summary>
        /// The helper manager and entity provider go to the base, which exposes the entity context
        /// as _ctx, used later for batch-log lookups.
        /// </summary>
        public EbicsBaseHandler( IHelperManager hlpMgr, IEntityProvider ctx, EbicsBaseContractDTO c) : base(hlpMgr, ctx) 
        {
            this.data = c;
        }

        /// <summary>
        /// Checks the fields of the "Common" page and flags errors on the items themselves. It
        /// writes Description, Contract.Number and, when valid, PartnerId and UserId into data as a
        /// side effect. The page's HasValidationErrors ends up true if any check failed.
        /// </summary>
        protected void ValidateCommonPage(MetaDataPageDTO currentPage)
        {
            // The flag is reset first because every check below only ever sets it to true. Without
            // the reset, a page that was fixed would keep reporting errors from an earlier run.
            currentPage.HasValidationErrors = false;

            MetaDataStringDTO p1 = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
            // The description is optional on the page, so it is copied as is with no check; null
            // or empty simply clears the stored description.
            this.data.Contract.Description = p1.Data;    

           MetaDataGroupDTO grpContract = MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Contract");

            MetaDataStringDTO p = MetaDataHandler.GetItem<MetaDataStringDTO>(grpContract, "HostId");
            // A missing HostId marks the page invalid but does not clear the local valid flag. The
            // duplicate check below therefore still runs when only HostId is empty.
            if (string.IsNullOrEmpty(p.Data))
            {
                p.ValidationError = Resources.StringResource.ErrorNoHostId;
                currentPage.HasValidationErrors = true;
            }
            else
            {
                p.ValidationError = string.Empty;
            }

            MetaDataStringDTO partner = MetaDataHandler.GetItem<MetaDataStringDTO>(grpContract, "PartnerId");

            MetaDataStringDTO user = MetaDataHandler.GetItem<MetaDataStringDTO>(grpContract, "UserId");

            // Contract.Number is taken from PartnerId before the checks, so it is overwritten even
            // when PartnerId is empty and the page fails validation.
            this.data.Contract.Number = partner.Data;

            // This tracks only PartnerId and UserId. Both are needed before the identity can be
            // stored and checked for duplicates.
            bool valid = true;

            if (string.IsNullOrEmpty(partner.Data))
            {
                partner.ValidationError = Resources.StringResource.ErrorNoPartnerId;
                currentPage.HasValidationErrors = true;
                valid = false;
            }
            else
            {
                partner.ValidationError = string.Empty;
            }

            if (string.IsNullOrEmpty(user.Data))
            {
                user.ValidationError = Resources.StringResource.ErrorNoUserId;
                currentPage.HasValidationErrors = true;
                valid = false;
            }
            else
            {
                user.ValidationError = string.Empty;
            }
      
            // This block runs only with a non-empty PartnerId and UserId. Then both are stored,
            // and the contract is tested against other contracts for the same bank.
            if (valid)
            {
                this.data.PartnerId = partner.Data;
                this.data.UserId = user.Data;

                // The current contract Id is passed along, presumably so the record does not count
                // as its own duplicate. On a hit the same formatted message, with number and bank
                // id, is put on both identity fields so either one shows the conflict.
                if (IsDuplicate(this.data.Contract.Id, this.data.Contract.BankId, this.data.Contract.Number, this.data.GetUniqueNumber()))
                {
                    partner.ValidationError = string.Format(Resources.StringResource.ErrorDuplicateContract, this.data.Contract.Number, this.data.Contract.BankId);
                    user.ValidationError = string.Format(Resources.StringResource.ErrorDuplicateContract, this.data.Contract.Number, this.data.Contract.BankId);
                    currentPage.HasValidationErrors = true;
                }
            }
        }             

        /// <summary>
        /// Builds the "Common" page from the current data. It has a top-level Name string, a "Comm"
        /// group holding one Url item, a "Contract" group with HostId, PartnerId and UserId, and a
        /// top-level EbicsVersion choice. These property names are the ones ValidateCommonPage and
        /// ReadCommonPage look up, so renaming any of them breaks the read-back.
        /// </summary>
        protected MetaDataPageDTO CreateMetaDataPageCommon()
        {
            MetaDataPageDTO p = new MetaDataPageDTO() { PageName = "Common", Items = new List<MetaDataBaseDTO>() };

            p.Items.Add(new MetaDataStringDTO() { PropertyName = "Name", IsSystem = true, IsOptional = true, 
                                                  Label = StringResource.LabelDescription, Data = this.data.Contract.Description });

            MetaDataGroupDTO grpComm = new MetaDataGroupDTO() { PropertyName = "Comm", Label = StringResource.LabelCommParameter, IsSystem = true, Items = new List<MetaDataBaseDTO>() };

            p.Items.Add(grpComm);

            string proto;
            string url;
            int port;

            // With no stored URL, the page falls back to https, the bank's configured EBICS URL
            // and the contract's port. Otherwise the stored URL is parsed, and its own scheme and
            // port win over the contract's settings.
            if (string.IsNullOrWhiteSpace(this.data.Url))
            {
                proto = "https";
                url = ConfigProvider.GetEbicsUrl(this.data.Contract.BankId);
                port = (int)this.data.Contract.Port;
            }
            else
            {
                // Our URL can be absolute in some cases!
                UriBuilder uri = new UriBuilder(this.data.Url);

                // The scheme and port are taken from the parsed stored URL, so what the page shows
                // reflects that URL and not the contract's port field.
                proto = uri.Scheme;
                url = uri.ToString();
                port = uri.Port;
            }

            // The scheme list limits the choice to http and https, and the edit field list names
            // which parts of the URL the page lets the user change.
            grpComm.Items.Add(new MetaDataUrlDTO() {
                PropertyName = "Url", Label = "URL", IsSystem = true, 
                SchemeList = new List<string>() { "http", "https" },
                Scheme = proto,
                Port = port,
                Url = url,
                EditFieldList = new List<string>() { "HostName", "Path" }
                });

            // The grpComm variable is reused here for the "Contract" group. The Comm group is
            // already in p.Items, so reassigning the variable leaves that group intact.
            grpComm = new MetaDataGroupDTO() { PropertyName = "Contract", Label = StringResource.LabelContractParameter, IsSystem = true, Items = new List<MetaDataBaseDTO>() };

            p.Items.Add(grpComm);

            grpComm.Items.Add(new MetaDataStringDTO() {
                    PropertyName = "HostId", IsSystem = true, 
                    Label = StringResource.LabelHostId, Data = this.data.HostId });

            grpComm.Items.Add(new MetaDataStringDTO() {
                    PropertyName = "PartnerId", IsSystem = true, 
                    Label = StringResource.LabelPartnerId, Data = this.data.PartnerId });

            grpComm.Items.Add(new MetaDataStringDTO() {
                    PropertyName = "UserId", IsSystem = true, 
                    Label = StringResource.LabelUserId, Data = this.data.UserId });


            // Any EbicsVersion other than H004 selects the version24Key item.
            Guid version = this.data.EbicsVersion == EbicsVersionDTO.H004 ? version25Key : version24Key;

            MetaDataChoiceDTO versionChoice = new MetaDataChoiceDTO() {
                PropertyName = "EbicsVersion",
                IsSystem = true,
                Label = StringResource.LabelEbicsVersion,
                UseRadioButtons = false 
                };

            p.Items.Add(versionChoice);

            versionChoice.Items = new List<MetaDataChoiceDTO.Item>();

            versionChoice.Items.Add(new MetaDataChoiceDTO.Item() { Key = version24Key, Name=StringResource.TextEbicsH003 });
            versionChoice.Items.Add(new MetaDataChoiceDTO.Item() { Key = version25Key, Name=StringResource.TextEbicsH004 });

            // The Data item is looked up by key from the list just built, and then flagged as
            // selected. FirstOrDefault keeps it null if no key matches, and the null check below
            // covers that.
            versionChoice.Data = versionChoice.Items.FirstOrDefault(it => { return it.Key == version; });

            if (versionChoice.Data != null)
            {
                versionChoice.Data.IsSelected = true;
            }

            return p;
        }

        /// <summary>
        /// Copies the edited "Common" page back into data without validating. A null page is
        /// ignored, so data is left unchanged. After a successful read, Contract.Number mirrors
        /// PartnerId.
        /// </summary>
        protected void ReadCommonPage(MetaDataPageDTO pg)
        {
            if (pg == null) return;

            // FindItem is used so that a page without a top-level Name leaves the description
            // untouched. The Comm group, its Url, the Contract group and its three id fields are
            // fetched with GetItem.
            MetaDataStringDTO p1 = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "Name");
            
            if (p1 != null)
            {
                this.data.Contract.Description = p1.Data;
            }

            // The Url item sits inside the "Comm" group, matching the nesting
            // CreateMetaDataPageCommon produces. Its Url text is stored directly as data.Url,
            // which drives the absolute-URL branch the next time the page is built.
            MetaDataUrlDTO u = MetaDataHandler.GetItem<MetaDataUrlDTO>(MetaDataHandler.GetItem<MetaDataGroupDTO>(pg, "Comm"), "Url");

            this.data.Url = u.Url;

            // A Name inside the Contract group is read after the top-level one, so when both exist
            // the group's value is the one that ends in Description.
            MetaDataGroupDTO grp = MetaDataHandler.GetItem<MetaDataGroupDTO>(pg, "Contract");

            // Don't want an exception in case we find no Name, because older versions didn't have that
            p1 = MetaDataHandler.FindItem<MetaDataStringDTO>(grp, "Name");
            
            if (p1 != null)
            {
                this.data.Contract.Description = p1.Data;
            }

            p1 = MetaDataHandler.GetItem<MetaDataStringDTO>(grp, "HostId");

            this.data.HostId = p1.Data;

            p1 = MetaDataHandler.GetItem<MetaDataStringDTO>(grp, "PartnerId");

            this.data.PartnerId = p1.Data;

            p1 = MetaDataHandler.GetItem<MetaDataStringDTO>(grp, "UserId");

            this.data.UserId = p1.Data;

            // Contract.Number is kept equal to PartnerId, the same rule that ValidateCommonPage
            // and FixContract apply.
            this.data.Contract.Number = this.data.PartnerId;

            MetaDataChoiceDTO verChoice = MetaDataHandler.GetItem<MetaDataChoiceDTO>(pg, "EbicsVersion");
            
            // With no selected item, for example a page saved before the choice existed, the
            // version falls back to H004 instead of failing.
            if (verChoice.Data == null)
            {
                // In the new added EBICS instances default to version 2.5
                this.data.EbicsVersion = EbicsVersionDTO.H004;
            }
            else
            {
                // Only version24Key maps to H003, and any other key, known or not, maps to H004.
                this.data.EbicsVersion = verChoice.Data.Key == version24Key ? EbicsVersionDTO.H003 : EbicsVersionDTO.H004;
            }
        }

        /// <summary>
        /// Renders the four init activities (SendKeys, PrintKeys, ReceiveKeys, AcceptKeys) for the
        /// current data.InitState. Each step's Success or Failure state comes from its stored
        /// result flag, and IsReadOnly disables steps that cannot be run yet. In the accepted
        /// states the bank key hashes are also added, and a KeyLetter download is added whenever a
        /// key letter file exists.
        /// </summary>
        private MetaDataPageDTO CreateMetaDataPageInit()
        {
            MetaDataPageDTO p = new MetaDataPageDTO() { PageName = "Init", Items = new List<MetaDataBaseDTO>() };

            switch (data.InitState)
            {
                // In these states the client keys must be sent again. SendKeys therefore shows
                // Failure and stays editable, while the later steps are locked as not started.
                case EbicsInitStateDTO.Invalid:
                case EbicsInitStateDTO.PartialKeysAcceptedExBanksig:
                case EbicsInitStateDTO.PartialKeysAcceptedExKeyletter:
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "SendKeys", Label = StringResource.LabelSendClientKeys, InfoText = StringResource.InfoSendClientKeys, State = ExecStateDTO.Failure,
                            LastExecution = this.data.KeysSentAt, ResultMsg = this.data.KeysSentResultText, IsSystem = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "PrintKeys", Label = StringResource.LabelPrintClientKeys, InfoText = StringResource.InfoPrintClientKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysPrintedAt, ResultMsg = this.data.KeysPrintedResultText, IsSystem = true, IsReadOnly = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "ReceiveKeys", Label = StringResource.LabelReceiveBankKeys, InfoText = StringResource.InfoReceiveBankKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysReceivedAt, ResultMsg = this.data.KeysReceivedResultText, IsSystem = true, IsReadOnly = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "AcceptKeys", Label = StringResource.LabelAcceptBankKeys, InfoText = StringResource.InfoAcceptBankKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysAcceptedAt, ResultMsg = this.data.KeysAcceptedResultText, IsSystem = true, IsReadOnly = true
                        });
                    break;

                // Switch case order does not affect matching in C#. KeysSent and the cases after
                // it still reach their own branches, and only None and unlisted states land here,
                // where SendKeys is the sole editable step.
                case EbicsInitStateDTO.None:
                default:
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "SendKeys", Label = StringResource.LabelSendClientKeys, InfoText = StringResource.InfoSendClientKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysSentAt, ResultMsg = this.data.KeysSentResultText, IsSystem = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "PrintKeys", Label = StringResource.LabelPrintClientKeys, InfoText = StringResource.InfoPrintClientKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysPrintedAt, ResultMsg = this.data.KeysPrintedResultText, IsSystem = true, IsReadOnly = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "ReceiveKeys", Label = StringResource.LabelReceiveBankKeys, InfoText = StringResource.InfoReceiveBankKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysReceivedAt, ResultMsg = this.data.KeysReceivedResultText, IsSystem = true, IsReadOnly = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "AcceptKeys", Label = StringResource.LabelAcceptBankKeys, InfoText = StringResource.InfoAcceptBankKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysAcceptedAt, ResultMsg = this.data.KeysAcceptedResultText, IsSystem = true, IsReadOnly = true
                        });
                     break;

                // After sending, SendKeys shows Success for any KeysSentResult other than false.
                // Printing is unlocked only when a key letter file exists.
                case EbicsInitStateDTO.KeysSent:
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "SendKeys", Label = StringResource.LabelSendClientKeys, InfoText = StringResource.InfoSendClientKeys, 
                            State = this.data.KeysSentResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysSentAt, ResultMsg = this.data.KeysSentResultText, IsSystem = true
                        });
                    // PrintKeys stays read-only while KeyLetterFileId is empty, so without a
                    // generated key letter the user cannot advance to KeysExchange.
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "PrintKeys", Label = StringResource.LabelPrintClientKeys, InfoText = StringResource.InfoPrintClientKeys, 
                            State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysPrintedAt, ResultMsg = this.data.KeysPrintedResultText, IsSystem = true, IsReadOnly = this.data.KeyLetterFileId == Guid.Empty
                        });

                    // The download item is added only for a non-empty file id, which is the same
                    // condition that unlocks PrintKeys.
                    if (this.data.KeyLetterFileId != Guid.Empty)
                    {
                        p.Items.Add(new MetaDataFileDownloadDTO() { PropertyName = "KeyLetter", Label = StringResource.LabelKeyLetter, FileStoreId = this.data.KeyLetterFileId, IsSystem = true });
                    }

                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "ReceiveKeys", Label = StringResource.LabelReceiveBankKeys, InfoText = StringResource.InfoReceiveBankKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysReceivedAt, ResultMsg = this.data.KeysReceivedResultText, IsSystem = true, IsReadOnly = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "AcceptKeys", Label = StringResource.LabelAcceptBankKeys, InfoText = StringResource.InfoAcceptBankKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysAcceptedAt, ResultMsg = this.data.KeysAcceptedResultText, IsSystem = true, IsReadOnly = true
                        });

                    break;

                // In these states ReceiveKeys is the editable step. PrintKeys shows its stored
                // result, and AcceptKeys stays locked.
                case EbicsInitStateDTO.KeysExchange:
                case EbicsInitStateDTO.PartialKeysAcceptedExAuth:
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "SendKeys", Label = StringResource.LabelSendClientKeys, InfoText = StringResource.InfoSendClientKeys, 
                            State = this.data.KeysSentResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysSentAt, ResultMsg = this.data.KeysSentResultText, IsSystem = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "PrintKeys", Label = StringResource.LabelPrintClientKeys, InfoText = StringResource.InfoPrintClientKeys, 
                            State = this.data.KeysPrintedResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysPrintedAt, ResultMsg = this.data.KeysPrintedResultText, IsSystem = true, IsReadOnly = this.data.KeyLetterFileId == Guid.Empty
                        });
                    if (this.data.KeyLetterFileId != Guid.Empty)
                    {
                        p.Items.Add(new MetaDataFileDownloadDTO() { PropertyName = "KeyLetter", Label = StringResource.LabelKeyLetter, FileStoreId = this.data.KeyLetterFileId, IsSystem = true });
                    }
                    // ReceiveKeys shows Success only in PartialKeysAcceptedExAuth and shows
                    // NotStarted in KeysExchange. Its failure text still appears through
                    // ResultMsg.
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "ReceiveKeys", Label = StringResource.LabelReceiveBankKeys, InfoText = StringResource.InfoReceiveBankKeys, 
                            State = this.data.InitState == EbicsInitStateDTO.PartialKeysAcceptedExAuth ? ExecStateDTO.Success : ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysReceivedAt, ResultMsg = this.data.KeysReceivedResultText, IsSystem = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "AcceptKeys", Label = StringResource.LabelAcceptBankKeys, InfoText = StringResource.InfoAcceptBankKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysAcceptedAt, ResultMsg = this.data.KeysAcceptedResultText, IsSystem = true, IsReadOnly = true
                        });
                    break;

                // The bank keys have been received but not yet verified. AcceptKeys is editable
                // here, and the received key hashes are shown so the user can compare them before
                // accepting.
                case EbicsInitStateDTO.KeysAcceptedExVerify:
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "SendKeys", Label = StringResource.LabelSendClientKeys, InfoText = StringResource.InfoSendClientKeys, 
                            State = this.data.KeysSentResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysSentAt, ResultMsg = this.data.KeysSentResultText, IsSystem = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "PrintKeys", Label = StringResource.LabelPrintClientKeys, InfoText = StringResource.InfoPrintClientKeys, 
                            State = this.data.KeysPrintedResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysPrintedAt, ResultMsg = this.data.KeysPrintedResultText, IsSystem = true, IsReadOnly = this.data.KeyLetterFileId == Guid.Empty
                        });
                    if (this.data.KeyLetterFileId != Guid.Empty)
                    {
                        p.Items.Add(new MetaDataFileDownloadDTO() { PropertyName = "KeyLetter", Label = StringResource.LabelKeyLetter, FileStoreId = this.data.KeyLetterFileId, IsSystem = true });
                    }
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "ReceiveKeys", Label = StringResource.LabelReceiveBankKeys, InfoText = StringResource.InfoReceiveBankKeys,
                            State = this.data.KeysReceivedResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysReceivedAt, ResultMsg = this.data.KeysReceivedResultText, IsSystem = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "AcceptKeys", Label = StringResource.LabelAcceptBankKeys, InfoText = StringResource.InfoAcceptBankKeys, State = ExecStateDTO.NotStarted,
                            LastExecution = this.data.KeysAcceptedAt, ResultMsg = this.data.KeysAcceptedResultText, IsSystem = true
                        });
                    // Each hash item is added only when its text is non-blank. The text is handed
                    // to the item's TryParse, and the item is added whatever that call returns.
                    if (!string.IsNullOrWhiteSpace(this.data.AuthBankPublicKeyHash))
                    {
                        MetaDataBinaryDTO bin = new MetaDataBinaryDTO() 
                            {
                                PropertyName = "AuthBankPublicKeyHash", Label = StringResource.LabelAuthKeyHash, IsSystem = true, IsReadOnly=true
                            };
                        bin.TryParse(this.data.AuthBankPublicKeyHash);
                        p.Items.Add(bin);
                    }
                    if (!string.IsNullOrWhiteSpace(this.data.CryptoBankPublicKeyHash))
                    {
                        MetaDataBinaryDTO bin = new MetaDataBinaryDTO()
                        {
                            PropertyName = "CryptoBankPublicKeyHash", Label = StringResource.LabelCryptoKeyHash, IsSystem = true, IsReadOnly = true
                        };
                        bin.TryParse(this.data.CryptoBankPublicKeyHash);
                        p.Items.Add(bin);
                    }
                    break;

                // This is the final state. Every step shows the Success or Failure taken from its
                // stored flag, AcceptKeys included, and the hashes stay visible.
                case EbicsInitStateDTO.KeysAccepted:
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "SendKeys", Label = StringResource.LabelSendClientKeys, InfoText = StringResource.InfoSendClientKeys, 
                            State = this.data.KeysSentResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysSentAt, ResultMsg = this.data.KeysSentResultText, IsSystem = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "PrintKeys", Label = StringResource.LabelPrintClientKeys, InfoText = StringResource.InfoPrintClientKeys, 
                            State = this.data.KeysPrintedResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysPrintedAt, ResultMsg = this.data.KeysPrintedResultText, IsSystem = true, IsReadOnly = this.data.KeyLetterFileId == Guid.Empty
                        });
                    if (this.data.KeyLetterFileId != Guid.Empty)
                    {
                        p.Items.Add(new MetaDataFileDownloadDTO() { PropertyName = "KeyLetter", Label = StringResource.LabelKeyLetter, FileStoreId = this.data.KeyLetterFileId, IsSystem = true });
                    }
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "ReceiveKeys", Label = StringResource.LabelReceiveBankKeys, InfoText = StringResource.InfoReceiveBankKeys,
                            State = this.data.KeysReceivedResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysReceivedAt, ResultMsg = this.data.KeysReceivedResultText, IsSystem = true
                        });
                    p.Items.Add(new MetaDataActivityDTO()
                        {
                            PropertyName = "AcceptKeys", Label = StringResource.LabelAcceptBankKeys, InfoText = StringResource.InfoAcceptBankKeys,
                            State = this.data.KeysAcceptedResult != false ? ExecStateDTO.Success : ExecStateDTO.Failure,
                            LastExecution = this.data.KeysAcceptedAt, ResultMsg = this.data.KeysAcceptedResultText, IsSystem = true
                        });
                    if (!string.IsNullOrWhiteSpace(this.data.AuthBankPublicKeyHash))
                    {
                        MetaDataBinaryDTO bin = new MetaDataBinaryDTO() 
                            {
                                PropertyName = "AuthBankPublicKeyHash", Label = StringResource.LabelAuthKeyHash, IsSystem = true, IsReadOnly=true
                            };
                        bin.TryParse(this.data.AuthBankPublicKeyHash);
                        p.Items.Add(bin);
                    }
                    if (!string.IsNullOrWhiteSpace(this.data.CryptoBankPublicKeyHash))
                    {
                        MetaDataBinaryDTO bin = new MetaDataBinaryDTO()
                        {
                            PropertyName = "CryptoBankPublicKeyHash", Label = StringResource.LabelCryptoKeyHash, IsSystem = true, IsReadOnly = true
                        };
                        bin.TryParse(this.data.CryptoBankPublicKeyHash);
                        p.Items.Add(bin);
                    }
                    break;
            }
            return p;
        }

        /// <summary>
        /// Opens the init dialog. A pending batch that is still running aborts with an exception. A
        /// finished one is folded into the state first, so the page and LastResult reflect its
        /// outcome. The base result is then given the init page, the proxy log id and that last
        /// result.
        /// </summary>
        internal override async Task<InitResult> StartInit(ContractDetailDTO c)
        {
            Guid logId = Guid.Empty;
            Sellaza.Welletro.Valnerel.DataContracts.InitContractDTO.ProcessDescription lastRes = null;

            // An empty InitBatchId means no batch was started, or that HandleBatchFinished already
            // consumed it, so there is nothing to check.
            if (this.data.InitBatchId != Guid.Empty)
            {
                var bl = _ctx.BatchLogProvider.Find(this.data.InitBatchId);

                if (bl != null)
                {
                    logId = bl.ProxyLog.Id;
                    // Only Success or Failed counts as finished. Any other batch state is treated
                    // as still running.
                    if (bl.State == ExecState.Success || bl.State == ExecState.Failed)
                    {
                        lastRes = this.HandleBatchFinished(bl);
                    }
                    else
                    {
                        // Starting the dialog while a send or receive batch is still running is
                        // refused, so two init batches never run for the same contract.
                        throw new Exception(StringResource.ErrorOtherActionPending);
                    }
                }
            }

            // The base receives data.Contract, not the parameter c.
            InitResult status = await base.StartInit(this.data.Contract);

            status.result.LogId = logId;
            // The page is built after HandleBatchFinished has possibly changed InitState, so it
            // shows the updated steps.
            status.result.MetaPage = CreateMetaDataPageInit();
            status.result.LastResult = lastRes;

            return status;
        }

        /// <summary>
        /// Handles one user action in the init dialog. While a batch is still running it only
        /// reports that process and returns early. Otherwise a finished batch is folded in, then
        /// the clicked activity runs. When no new process was started, the refreshed init page is
        /// attached.
        /// </summary>
        internal override async Task<InitResult> ContinueInit(ContractDetailDTO c, MetaDataPageDTO metaPage, MetaDataChoiceDTO buttons, MetaDataActivityDTO act)
        {
            Guid logId = Guid.Empty;

            // The base is called first, so its result object exists before LastResult,
            // CurrentProcess and MetaPage are filled in below.
            InitResult status = await base.ContinueInit(this.data.Contract,metaPage,buttons, act);

            // Do we have a currently pending process?
            if (this.data.InitBatchId != Guid.Empty)
            {
                var bl = _ctx.BatchLogProvider.Find(this.data.InitBatchId);

                if (bl != null) 
                {
                    logId = bl.ProxyLog.Id;
                    // A finished batch is folded in and the method falls through to the action, so
                    // the user can start the next step in the same call.
                    if (bl.State == ExecState.Success || bl.State == ExecState.Failed)
                    {
                        status.result.LastResult = this.HandleBatchFinished(bl);
                    }
                    else
                    {
                        // While a batch runs, the process title is guessed from the state.
                        // KeysExchange means a receive is running, and any other state is reported
                        // as a send.
                        status.result.CurrentProcess = 
                            new Sellaza.Welletro.Valnerel.DataContracts.InitContractDTO.ProcessDescription() {
                                Title = this.data.InitState == EbicsInitStateDTO.KeysExchange ? Resources.StringResource.LabelReceiveBankKeys : Resources.StringResource.LabelSendClientKeys,
                                Description = this.data.InitState == EbicsInitStateDTO.KeysExchange ? Resources.StringResource.TextReceiveBankKeys : Resources.StringResource.TextSendClientKeys };

                        status.result.LogId = logId;

                        // The early return skips the action and the page, so clicks made while a
                        // batch is running have no effect.
                        return status;
                    }
                }
            }

            // A null activity only refreshes the page and any finished result.
            if (act != null)
            {
                switch (act.PropertyName)
                {
                    case "SendKeys":
                        // The flag is preset to false so a batch that never reports success leaves
                        // the step failed. HandleBatchFinished sets it to true for a successful
                        // BusInitializeA4 item.
                        this.data.KeysSentResult = false;      // This will be set to true, if the process is successful

                        // Creating the batch log starts the send. Its id is stored in InitBatchId
                        // so the next StartInit or ContinueInit can find the batch and evaluate
                        // it.
                        status.batch = await this.CreateBatchLog(this.data.Contract.Id, SessionType.BusInitializeA4);
                        logId = status.batch.ProxyLog.Id;
                        this.data.InitBatchId = status.batch.Id;

                        status.result.CurrentProcess = 
                            new Sellaza.Welletro.Valnerel.DataContracts.InitContractDTO.ProcessDescription() { Title = Resources.StringResource.LabelSendClientKeys, Description = Resources.StringResource.TextSendClientKeys };
                        break;


                    case "PrintKeys":
                        // Printing only advances from KeysSent, moving the state to KeysExchange
                        // and recording the time. In any other state the click changes nothing.
                        if (this.data.InitState == EbicsInitStateDTO.KeysSent)
                        {
                            this.data.InitState = EbicsInitStateDTO.KeysExchange;
                            this.data.KeysPrintedAt = DateTime.Now;
                            this.data.KeysPrintedResult = true;
                            // A contract whose overall InitState is None stays None, and any other
                            // value becomes Processing. The same guard recurs in
                            // HandleBatchFinished.
                            if (this.data.Contract.InitState != InitStateDTO.None)
                            {
                                this.data.Contract.InitState = InitStateDTO.Processing;
                            }
                        }
                        break;

                    case "ReceiveKeys":
                        this.data.KeysReceivedResult = false;

                        // This works like SendKeys but with a KeyMgmReceiveE000 session.
                        // HandleBatchFinished later moves KeysExchange or
                        // PartialKeysAcceptedExAuth to KeysAcceptedExVerify on success.
                        status.batch = await this.CreateBatchLog(this.data.Contract.Id, SessionType.KeyMgmReceiveE000);
                        logId = status.batch.ProxyLog.Id;
                        this.data.InitBatchId = status.batch.Id;

                        status.result.CurrentProcess = new Sellaza.Welletro.Valnerel.DataContracts.InitContractDTO.ProcessDescription(){
                                    Title = Resources.StringResource.LabelReceiveBankKeys, Description = Resources.StringResource.TextReceiveBankKeys };

                        break;


                    case "AcceptKeys":
                        // Acceptance only applies after a successful receive
                        // (KeysAcceptedExVerify). It completes the machine and sets the contract's
                        // overall InitState to None.
                        if (this.data.InitState == EbicsInitStateDTO.KeysAcceptedExVerify)
                        {
                            this.data.InitState = EbicsInitStateDTO.KeysAccepted;
                            this.data.KeysAcceptedAt = DateTime.Now;
                            this.data.KeysAcceptedResult = true;
                            this.data.Contract.InitState = InitStateDTO.None;
                        }
                        break;
                }
            }

            // When a batch was just started, CurrentProcess is set and no page is attached. The
            // page is rebuilt once the batch has finished and is folded in by a later call.
            if (status.result.CurrentProcess == null)
            {
                status.result.MetaPage = CreateMetaDataPageInit();
            }
            // logId is the proxy log of the newly created batch if one was started. Otherwise it
            // is the finished batch's log, or empty.
            status.result.LogId = logId;

            return status;
        }

        /// <summary>
        /// Applies the items of a finished batch log to the init state machine and clears the
        /// pending batch. It returns a description of the last failing item, or null when every
        /// item is treated as successful.
        /// </summary>
        private Sellaza.Welletro.Valnerel.DataContracts.InitContractDTO.ProcessDescription HandleBatchFinished(IBatchLog batch)
        {
            Sellaza.Welletro.Valnerel.DataContracts.InitContractDTO.ProcessDescription lastDesc = null;

            // The batch id is cleared first so the same batch is never evaluated twice, regardless
            // of what the items contain.
            this.data.InitBatchId = Guid.Empty;

            // The contract's overall state is provisionally set to Processing, unless it is None.
            // A failed send from None below can then turn it into Error.
            if (this.data.Contract.InitState != InitStateDTO.None)
            {
                this.data.Contract.InitState = InitStateDTO.Processing;
            }

            if (batch != null)
            {
                //
                // The last one ended either with an error or successful
                //
                foreach (var it in _ctx.BatchLogItemProvider.QueryByBatchLogId(batch.Id).OrderBy(it => it.Sequence))
                {
                    // Failed, Cancelled and Manual all count as failures, and any other item state
                    // counts as success. For example, in KeysExchange a single KeyMgmReceiveE000
                    // item in state Failed yields PartialKeysAcceptedExAuth, KeysReceivedResult
                    // false and a receive-error description.
                    if (it.State == ItemExecState.Failed || it.State == ItemExecState.Cancelled || it.State == ItemExecState.Manual)
                    {
                        // Someone has to check out, what went wrong!
                        if (it.Type == SessionType.BusInitializeA4)
                        {
                            // These are two separate ifs, yet at most one can fire, because the
                            // state set by the first (Invalid) is not the one the second tests
                            // for.
                            if (this.data.InitState == EbicsInitStateDTO.None)
                            {
                                this.data.InitState = EbicsInitStateDTO.Invalid;
                                if (this.data.Contract.InitState != InitStateDTO.None)
                                {
                                    this.data.Contract.InitState = InitStateDTO.Error;
                                }
                            }
                            if (this.data.InitState == EbicsInitStateDTO.PartialKeysAcceptedExKeyletter)
                            {
                                this.data.InitState = EbicsInitStateDTO.PartialKeysAcceptedExBanksig;
                                if (this.data.Contract.InitState != InitStateDTO.None)
                                {
                                    this.data.Contract.InitState = InitStateDTO.Error;
                                }
                            }
                            // The result flag and text are updated on every failed send, but
                            // KeysSentAt keeps its previous value, so the page shows the old time
                            // with the new message.
                            this.data.KeysSentResult = false;
                            this.data.KeysSentResultText = ExtractCommMessage(it.DetailInfo);

                            // A later failing item overwrites this description, and successful
                            // items never reset it, so the last failure in sequence order is the
                            // one returned.
                            lastDesc = new Sellaza.Welletro.Valnerel.DataContracts.InitContractDTO.ProcessDescription()
                            {
                                Title = Resources.StringResource.LabelSendClientKeys,
                                Description = String.Format( "{0}\n\n{1}", Resources.StringResource.ErrorSendClientKeys, this.data.KeysSentResultText )
                            };
                        }
                        else if (it.Type == SessionType.KeyMgmReceiveE000)
                        {
                            // A failed receive from KeysExchange moves to
                            // PartialKeysAcceptedExAuth. The page then unlocks ReceiveKeys again
                            // and shows its failure text.
                            if (this.data.InitState == EbicsInitStateDTO.KeysExchange)
                            {
                                this.data.InitState = EbicsInitStateDTO.PartialKeysAcceptedExAuth;
                            }
                            this.data.KeysReceivedResult = false;
                            this.data.KeysReceivedResultText = ExtractCommMessage(it.DetailInfo);

                            lastDesc = new Sellaza.Welletro.Valnerel.DataContracts.InitContractDTO.ProcessDescription()
                            {
                                Title = Resources.StringResource.LabelReceiveBankKeys,
                                Description = String.Format("{0}\n\n{1}", Resources.StringResource.ErrorReceiveBankKeys, this.data.KeysReceivedResultText)
                            };
                        }
                    }
                    else
                    {
                        // It was assumed to be successful
                        if (it.Type == SessionType.BusInitializeA4)
                        {
                            // A successful send moves to KeysSent from any of the four pre-send
                            // states. From later states only the flag, time and text are
                            // refreshed.
                            if (this.data.InitState == EbicsInitStateDTO.None ||
                                this.data.InitState == EbicsInitStateDTO.PartialKeysAcceptedExKeyletter ||
                                this.data.InitState == EbicsInitStateDTO.Invalid ||
                                this.data.InitState == EbicsInitStateDTO.PartialKeysAcceptedExBanksig)
                            {
                                this.data.InitState = EbicsInitStateDTO.KeysSent;
                            }
                            this.data.KeysSentAt = it.FinishedAt;
                            this.data.KeysSentResult = true;
                            this.data.KeysSentResultText = ExtractCommMessage(it.DetailInfo);
                        }
                        else if (it.Type == SessionType.KeyMgmReceiveE000)
                        {
                            // A successful receive moves to KeysAcceptedExVerify only from the two
                            // receive states, which unlocks AcceptKeys and the key hashes on the
                            // page.
                            if (this.data.InitState == EbicsInitStateDTO.KeysExchange ||
                                this.data.InitState == EbicsInitStateDTO.PartialKeysAcceptedExAuth)
                            {
                                this.data.InitState = EbicsInitStateDTO.KeysAcceptedExVerify;
                                if (this.data.Contract.InitState != InitStateDTO.None)
                                {
                                    this.data.Contract.InitState = InitStateDTO.Processing;
                                }
                            }
                            this.data.KeysReceivedAt = it.FinishedAt;
                            this.data.KeysReceivedResult = true;
                            this.data.KeysReceivedResultText = ExtractCommMessage(it.DetailInfo);
                        }
                    }
                }
            }

            // The result is null when no item failed, or when batch was null, in which case only
            // the batch id and contract state were changed.
            return lastDesc;
        }

        /// <summary>
        /// Pulls the technical code text out of a batch item's XML DetailInfo. The result is an
        /// empty string whenever the XML, the path or the text is missing.
        /// </summary>
        private string ExtractCommMessage(string detailInfo)
        {
            // The query walks three nested levels of Node elements whose ID child is "TCd", taking
            // the first match at each level at any depth. Any exception, such as a Node without an
            // ID child or a level with no match, lands in the empty catch and yields an empty
            // string. For example, Node(ID=TCd) > Node(ID=TCd) > Node(ID=TCd, Value "ABC") returns
            // "ABC".
            try
            {
                // Extract the result (=TechnicalCode) from the detail info

                XElement xml = XDocument.Parse(detailInfo).Descendants("Node").Where(
                                                xml2 => xml2.Element("ID").Value == "TCd").FirstOrDefault().Descendants("Node").Where(
                                                xml2 => xml2.Element("ID").Value == "TCd").FirstOrDefault().Descendants("Node").Where(
                                                xml2 => xml2.Element("ID").Value == "TCd").FirstOrDefault();

                if (xml == null)
                {
                    return string.Empty;
                }

                // The first text node inside the innermost match that does not belong to an ID
                // element is the code. This skips the "TCd" label and returns the value next to
                // it.
                XText text = xml.DescendantNodes().OfType<XText>().FirstOrDefault(t => t.Parent.Name != "ID");

                if (text == null)
                {
                    return string.Empty;
                }
                else
                {
                    string val = string.Empty;
                    // Both plain text and CDATA are accepted, because CDATA nodes are also XText.
                    // Any other node type would give an empty string.
                    switch (text.NodeType)
                    {
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                            val = text.Value;
                            break;
                    }
                    return val;
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills in the numbering of a stored contract that has none yet, and returns true only
        /// when it changed something. A null contract, or one that already has a UniqueNumber, is
        /// left untouched and returns false.
        /// </summary>
        internal override bool FixContract(IContract c)
        {
            if (c == null)
            {
                return false;
            }

            // A blank UniqueNumber triggers the fill. Any existing value, even one that disagrees
            // with the current ids, is kept.
            if (string.IsNullOrWhiteSpace(c.UniqueNumber))
            {
                c.Number = data.PartnerId;
                data.Contract.Number = data.PartnerId;
                // The unique number joins partner and user with '#'; for example, PartnerId "P1"
                // and UserId "U1" give "P1#U1".
                c.UniqueNumber = string.Format("{0}#{1}", this.data.PartnerId, this.data.UserId);
                return true;
            }
            return false;
        }



    }
}
