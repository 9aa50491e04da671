/*
 * Runs a contract whose credentials come from an uploaded parameter file and an encrypted key
 * file, through a metadata page wizard and an initialization flow. CreateNextMetaDataPage builds
 * the single Common page. ReadMetaDataPage copies the edited values into the shared contract DTO,
 * and ValidateMetaDataPage checks them by decrypting the key file and comparing its bank and
 * password fields. LoadInternalData reads the parameter text and the public keys out of the
 * decrypted key file, and SaveInternalData writes passwords and keys back into the same fixed
 * positions and encrypts the file again. StartInit and ContinueInit track the key upload through a
 * batch log whose id is kept on the DTO.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.Implementation.Crypto;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
	/// <summary>
	/// Every read, validate, load and save step changes the same contract DTO, so what ends up
	/// stored depends on the order in which callers use these methods.
	/// </summary>
	internal class InterSysHandler : HandlerBase
	{
		#region Private members
		/// <summary>
		/// Holds the contract, file ids, passwords, keys and the pending init batch id; validation
		/// reads the passwords back, and save clears the key fields after writing them.
		/// </summary>
		private readonly InterSysContractDTO data;
		#endregion

		#region Public methods
		public InterSysHandler(IHelperManager hlpMgr, EntityContracts.IEntityProvider ctx, InterSysContractDTO c)
			: base(hlpMgr, ctx)
		{
			this.data = c;
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// Only one page exists: a null current page yields the Common page, and any other page
		/// yields null to signal that no further page follows.
		/// </summary>
		internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
		{
			if (currentPage == null)
				return CreateMetaDataPageCommon(isNew);
			return null;
		}

		/// <summary>
		/// Only the Common page is checked; other page names leave the page untouched.
		/// HasValidationErrors is reset first, then each failing check sets it and puts a message
		/// on the failing item, while each passing check clears that item's message.
		/// </summary>
		internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
		{
			if (currentPage.PageName == "Common") {
				currentPage.HasValidationErrors = false;
				var name = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
				this.data.Contract.Description = name.Data;
				var group = MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Parameter");
				var paramFile = MetaDataHandler.GetItem<MetaDataFileDTO>(group, "ParamFile");
				group = MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Keypack");
				var keyFile = MetaDataHandler.GetItem<MetaDataFileDTO>(group, "KeyFile");
				var initPass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(group, "InitPass");
				var pass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(group, "Pass");
				// DecodePassword also receives the stored DTO password, and its results are the
				// effective initial and new passwords that all later checks compare.
				var initPw = MetaDataHandler.DecodePassword(initPass, this.data.InitialPassword);
				var newPw = MetaDataHandler.DecodePassword(pass, this.data.Password);
				if (String.IsNullOrWhiteSpace(newPw)) {
					pass.ValidationError = StringResource.ErrorNoNewPassword;
					currentPage.HasValidationErrors = true;
				}
				else if ((initPw ?? String.Empty) == (newPw ?? String.Empty)) {
					pass.ValidationError = StringResource.ErrorPassEqualsInitPass;
					currentPage.HasValidationErrors = true;
				}
				else
					pass.ValidationError = String.Empty;
				var keyFileRef = base._ctx.FileReferenceProvider.Find(keyFile.FileStoreId);
				if (keyFileRef == null) {
					keyFile.ValidationError = StringResource.ErrorNoKeyFile;
					currentPage.HasValidationErrors = true;
				}
				else
					keyFile.ValidationError = String.Empty;
				if (base._ctx.FileReferenceProvider.Find(paramFile.FileStoreId) == null) {
					paramFile.ValidationError = StringResource.ErrorNoParamFile;
					currentPage.HasValidationErrors = true;
				}
				else
					paramFile.ValidationError = String.Empty;
				// The key file is only inspected when it exists, and the asynchronous read is
				// waited on so these checks finish before the method returns. As a side effect,
				// Contract.Number is overwritten with the number read from the file.
				if (keyFileRef != null)
					Task.Run(async () => {
						var des = new Des();
						var deskey = new String(Rsa.DeskeyDiskette);
						var dbSuff = await MetaDataHandler.ReadBinaryFile(base._helperManager, keyFileRef);
						// Layout of the decrypted text used here: contract number at 0–15,
						// password at 15–23, bank id at 23–28; the load and save methods use
						// further fixed positions of the same text.
						var dbText = des.DesCbc(deskey, MetaDataHandler.ToString(dbSuff), 173, false);
						this.data.Contract.Number = dbText.Substring(0, 15).Trim();
						// Leading zeros are dropped, so "01234" becomes "1234", while "00001"
						// becomes "1" and is then mapped to "9000".
						var bank = dbText.Substring(23, 5).TrimStart(new Char[] { '0' });
						if (bank == "1")
							bank = "9000";
						// The duplicate check only runs when the bank matches, and it uses the
						// contract number just read from the file.
						if (this.data.Contract.BankId != bank) {
							keyFile.ValidationError = String.Format(StringResource.ErrorKeyFileMismatchBcNr, new Object[] { bank, this.data.Contract.BankId });
							currentPage.HasValidationErrors = true;
						}
						else if (IsDuplicate(this.data.Contract.Id, this.data.Contract.BankId, this.data.Contract.Number, this.data.GetUniqueNumber())) {
							keyFile.ValidationError = String.Format(StringResource.ErrorDuplicateContract, new Object[] { this.data.Contract.Number, this.data.Contract.BankId });
							currentPage.HasValidationErrors = true;
						}
						// The file's password must equal either the initial or the new password;
						// accepting the new one lets a key file that SaveInternalData already
						// rewrote still pass, because the trimmed field then holds the new
						// password.
						var pw = dbText.Substring(15, 8).Trim();
						if (pw != initPw && pw != newPw) {
							initPass.ValidationError = StringResource.ErrorInitPassword;
							currentPage.HasValidationErrors = true;
						}
						else
							initPass.ValidationError = String.Empty;
					}).Wait();
			}
		}

		/// <summary>
		/// Dispatches by page name; a null page and names other than Common and Disk are ignored.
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
				case "Disk":
					ReadDiskPage(pg);
					break;
			}
		}
		
		/// <summary>
		/// Rewrites the key file in place: decrypts it, splices the new password and any pending
		/// public keys into their fixed positions, stamps the tail, and encrypts it again with the
		/// same key. Parameter is cleared first and is not set again here.
		/// </summary>
		internal override async Task SaveInternalData()
		{
			this.data.Parameter = null;
			var keyFileRef = base._ctx.FileReferenceProvider.Find(this.data.KeyFileId);
			if (keyFileRef == null) {
				throw new Exception(StringResource.ErrorNoKeyFile);
			}
			var des = new Des();
			var deskey = new String(Rsa.DeskeyDiskette);
			var dbSuff = await MetaDataHandler.ReadBinaryFile(base._helperManager, keyFileRef);
			var dbText = des.DesCbc(deskey, MetaDataHandler.ToString(dbSuff), 173, false);
			// The password is written twice, at 15–23 and at 156–164. PadLeft then Substring fixes
			// the width at 8: "abc" becomes five spaces plus "abc", and "abcdefghij" is cut to
			// "abcdefgh".
			if (!String.IsNullOrWhiteSpace(this.data.Password))
			{
				dbText = String.Format("{0}{1}{2}", dbText.Substring(0, 15), this.data.Password.PadLeft(8).Substring(0, 8), dbText.Substring(23));
				dbText = String.Format("{0}{1}{2}", dbText.Substring(0, 156), this.data.Password.PadLeft(8).Substring(0, 8), dbText.Substring(164));
			}
			// Each key is padded on the right and cut to its field width, so the text length and
			// all later offsets stay the same. A key is only written when non-blank and is nulled
			// afterwards, so a second save without a new load leaves the file's keys as they are.
			if (!String.IsNullOrWhiteSpace(this.data.BankPublicKey512))
			{
				dbText = String.Format("{0}{1}{2}", dbText.Substring(0, 28), this.data.BankPublicKey512.PadRight(128).Substring(0, 128), dbText.Substring(156));
				this.data.BankPublicKey512 = null;
			}
			if (!String.IsNullOrWhiteSpace(this.data.BankPublicKey1024))
			{
				dbText = String.Format("{0}{1}{2}", dbText.Substring(0, 292), this.data.BankPublicKey1024.PadRight(184).Substring(0, 184), dbText.Substring(476));
				this.data.BankPublicKey1024 = null;
			}
			if (!String.IsNullOrWhiteSpace(this.data.BankPublicKey2048))
			{
				dbText = String.Format("{0}{1}{2}", dbText.Substring(0, 476), this.data.BankPublicKey2048.PadRight(352).Substring(0, 352), dbText.Substring(828));
				this.data.BankPublicKey2048 = null;
			}
			if (!String.IsNullOrWhiteSpace(this.data.ClientPublicKey))
			{
				dbText = String.Format("{0}{1}{2}", dbText.Substring(0, 1012), this.data.ClientPublicKey.PadRight(352).Substring(0, 352), dbText.Substring(1364));
				this.data.ClientPublicKey = null;
			}
			// Everything from position 1374 on is replaced by the value 1, left-aligned in a
			// 10-character field, so the text always ends at 1384 characters.
			dbText = String.Format("{0}{1,-10}", dbText.Substring(0, 1374), (Int64)1);
			await MetaDataHandler.WriteBinaryFile(base._helperManager, keyFileRef, des.DesCbc(new String(Rsa.DeskeyDiskette), dbText, 173, true));
		}

		/// <summary>
		/// Fills Parameter from the parameter file and the four public keys from the decrypted key
		/// file; a missing parameter file throws before anything is set, and a missing key file
		/// throws after Parameter is already filled.
		/// </summary>
		internal override async Task LoadInternalData()
		{
			var paramFileRef = base._ctx.FileReferenceProvider.Find(this.data.ParamFileId);
			if (paramFileRef == null)
			{
				throw new Exception(StringResource.ErrorNoParamFile);
			}
			// A reference that is an ISecuredFile carries its bytes in memory; any other reference
			// is read from the directory configured under VALNERELStaticDataDir.
			var paramFile = paramFileRef as ISecuredFile;
			if (paramFile != null)
			{
				using (var sr = new StreamReader(new MemoryStream(paramFile.Data), Encoding.GetEncoding("ISO-8859-1")))
				{
					this.data.Parameter = sr.ReadToEnd();
				}
			}
			else
			{
				// load the param file from the static data directory
				var staticDataDir = base._helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
				if (staticDataDir == null)
				{
					throw new Exception(String.Format(StringResource.ErrorConfig, "VALNERELStaticDataDir"));
				}
				// The stored name is the reference id in "N" form (32 hex digits, no dashes), a
				// dot and the original name, inside the reference's sub directory; both sources
				// are decoded as ISO-8859-1.
				using (var stream = await base._helperManager.FileManager.OpenFile(Path.Combine(staticDataDir.ToString(), paramFileRef.SubDir, String.Format("{0}.{1}", paramFileRef.Id.ToString("N"), paramFileRef.OriginalName))))
				using (var sr = new StreamReader(stream, Encoding.GetEncoding("ISO-8859-1")))
				{
					this.data.Parameter = sr.ReadToEnd();
				}
			}
			// read the keypackfile and get the keys
			var keyFileRef = base._ctx.FileReferenceProvider.Find(this.data.KeyFileId);
			if (keyFileRef == null)
			{
				throw new Exception(StringResource.ErrorNoKeyFile);
			}
			var des = new Des();
			var deskey = new String(Rsa.DeskeyDiskette);
			var dbSuff = await MetaDataHandler.ReadBinaryFile(base._helperManager, keyFileRef);
			var dbText = des.DesCbc(deskey, MetaDataHandler.ToString(dbSuff), 173, false);
			// Keys are taken untrimmed at the same offsets and widths that SaveInternalData
			// writes, so saving them back keeps their padding; changing an offset means changing
			// both methods.
			this.data.BankPublicKey512 = dbText.Substring(28, 128);
			this.data.BankPublicKey1024 = dbText.Substring(292, 184);
			this.data.BankPublicKey2048 = dbText.Substring(476, 352);
			this.data.ClientPublicKey = dbText.Substring(1012, 352);
		}

		/// <summary>
		/// Settles any earlier key upload batch before starting. A successful batch resets
		/// InitState to NONE, or to DONE if any item failed; a failed batch sets DONE. Both cases
		/// clear InitBatchId. Any other batch state means the upload is still running, and the
		/// start is refused with an exception.
		/// </summary>
		internal override async Task<InitResult> StartInit(ContractDetailDTO c)
		{
			var keyBatchId = Guid.Empty;
			if (this.data.InitBatchId != Guid.Empty)
			{
				var keyBatch = base._ctx.BatchLogProvider.Find(this.data.InitBatchId);
				if (keyBatch != null)
				{
					keyBatchId = keyBatch.ProxyLog.Id;
					switch (keyBatch.State)
					{
						case ExecState.Success:
							// reset the Init state and the InitBatchId when it was successful
							this.data.Contract.InitState = InitStateDTO.NONE;
							this.data.InitBatchId = Guid.Empty;
							foreach (var item in base._ctx.BatchLogItemProvider.QueryByBatchLogId(keyBatch.Id))
							{
								if (item.State == ItemExecState.Error)
								{
									this.data.Contract.InitState = InitStateDTO.DONE;
									break;
								}
							}
							break;
						case ExecState.Error:
							// reset the Init state and the InitBatchId when it failed
							this.data.Contract.InitState = InitStateDTO.DONE;
							this.data.InitBatchId = Guid.Empty;
							break;
						default:
							throw new Exception(StringResource.ErrorOtherActionPending);
					}
				}
			}
			// If InitState is NONE after the base start, no upload is started and the result
			// points to the earlier batch's log, or to Guid.Empty if there was none. Otherwise a
			// new keypack upload batch is created and its id is stored, so ContinueInit can find
			// it.
			var result = await base.StartInit(this.data.Contract);
			if (this.data.Contract.InitState == InitStateDTO.NONE)
			{
				result.result.LogId = keyBatchId;
				return result;
			}
			result.batch = await CreateBatchLog(this.data.Contract.Id, SessionType.ContractInit_UploadKeypack);
			result.result.LogId = result.batch.ProxyLog.Id;
			this.data.InitBatchId = result.batch.Id;
			result.result.CurrentProcess = new InitContractDTO.ProcessDescription
			{
				Title = StringResource.LabelSendKeypack,
				Description = StringResource.TextSendKeypack
			};
			return result;
		}
		
		/// <summary>
		/// The base step runs first and the tracked batch is examined afterwards, adding its
		/// outcome to the result. The first failing item's detail becomes LastResult, and while the
		/// batch is still pending, InitBatchId is kept and the upload is reported as the current
		/// process. LogId is the batch's log id, or Guid.Empty when no batch is tracked or found.
		/// </summary>
		internal override async Task<InitResult> ContinueInit(ContractDetailDTO c, MetaDataPageDTO metaPage, MetaDataChoiceDTO buttons, MetaDataActivityDTO act)
		{
			var result = await base.ContinueInit(this.data.Contract, metaPage, buttons, act);
			var keyBatchId = Guid.Empty;
			if (this.data.InitBatchId != Guid.Empty)
			{
				var keyBatch = base._ctx.BatchLogProvider.Find(this.data.InitBatchId);
				if (keyBatch != null)
				{
					keyBatchId = keyBatch.ProxyLog.Id;
					switch (keyBatch.State)
					{
						case ExecState.Success:
							// reset the Init state and the InitBatchId when it was successful
							this.data.InitBatchId = Guid.Empty;
							this.data.Contract.InitState = InitStateDTO.NONE;
							foreach (var item in base._ctx.BatchLogItemProvider.QueryByBatchLogId(keyBatch.Id))
							{
								if (item.State == ItemExecState.Error)
								{
									this.data.Contract.InitState = InitStateDTO.DONE;
									result.result.LastResult = new InitContractDTO.ProcessDescription { Title = StringResource.LabelSendKeypack, Description = item.DetailInfo };
									break;
								}
							}
							break;
						case ExecState.Error:
							// reset the Init state and the InitBatchId when it failed
							this.data.InitBatchId = Guid.Empty;
							this.data.Contract.InitState = InitStateDTO.DONE;
							foreach (var item in base._ctx.BatchLogItemProvider.QueryByBatchLogId(keyBatch.Id))
							{
								if (item.State == ItemExecState.Error)
								{
									result.result.LastResult = new InitContractDTO.ProcessDescription { Title = StringResource.LabelSendKeypack, Description = item.DetailInfo };
									break;
								}
							}
							break;
						default:
							result.result.CurrentProcess = new InitContractDTO.ProcessDescription
							{
								Title = StringResource.LabelSendKeypack,
								Description = StringResource.TextSendKeypack
							};
							break;
					}
				}
			}
			result.result.LogId = keyBatchId;
			return result;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Builds the Common page with the description, the contract number (read-only and only for
		/// an existing contract), a Parameter group with the .ini upload, and a Keypack group with
		/// the .iss upload and both passwords. ValidateMetaDataPage and the read methods look up
		/// these same property names.
		/// </summary>
		private MetaDataPageDTO CreateMetaDataPageCommon(Boolean isNew)
		{
			var pg = new MetaDataPageDTO {
				PageName = "Common",
				Items = new List<MetaDataBaseDTO>()
			};
			pg.Items.Add(new MetaDataStringDTO
			{
				PropertyName = "Name",
				IsSystem = true,
				Label = StringResource.LabelDescription,
				Data = this.data.Contract.Description
			});
			if (!isNew)
			{
				pg.Items.Add(new MetaDataStringDTO
				{
					PropertyName = "Number",
					IsSystem = true,
					IsReadOnly = true,
					Label = StringResource.LabelContract,
					Data = this.data.Contract.Number
				});
			}
			var group = new MetaDataGroupDTO
			{
				PropertyName = "Parameter",
				IsSystem = true,
				Label = StringResource.LabelParameter,
				Items = new List<MetaDataBaseDTO>()
			};
			pg.Items.Add(group);
			group.Items.Add(new MetaDataFileUploadDTO
			{
				PropertyName = "ParamFile",
				IsSystem = true,
				IsLocked = true,
				Label = StringResource.LabelParamFile,
				Extensions = new Dictionary<String, String> { { StringResource.ExtParamFiles, "*.ini" } },
				FileStoreId = this.data.ParamFileId
			});
			group = new MetaDataGroupDTO
			{
				PropertyName = "Keypack",
				IsSystem = true,
				Label = StringResource.LabelKeys,
				Items = new List<MetaDataBaseDTO>()
			};
			pg.Items.Add(group);
			group.Items.Add(new MetaDataFileUploadDTO
			{
				PropertyName = "KeyFile",
				IsSystem = true,
				IsLocked = true,
				Label = StringResource.LabelKeyFile,
				Extensions = new Dictionary<String, String> { { StringResource.ExtKeyFiles, "*.iss" } },
				FileStoreId = this.data.KeyFileId
			});
			group.Items.Add(new MetaDataPasswordDTO
			{
				PropertyName = "InitPass",
				IsSystem = true,
				Label = StringResource.LabelInitPassword,
				Data = MetaDataHandler.EncodePassword(this.data.InitialPassword)
			});
			// MaximumLength 8 matches the 8-character password field in the key file, where
			// SaveInternalData would cut a longer value.
			group.Items.Add(new MetaDataPasswordDTO
			{
				PropertyName = "Pass",
				IsSystem = true,
				Label = StringResource.LabelNewPassword,
				SecondLabel = StringResource.LabelConfirmPassword,
				MaximumLength = 8,
				Data = MetaDataHandler.EncodePassword(this.data.Password)
			});
			return pg;
		}

		/// <summary>
		/// Groups are looked up with FindItem and skipped when absent, whereas ReadDiskPage uses
		/// GetItem for both groups.
		/// </summary>
		private void ReadCommonPage(MetaDataPageDTO pg)
		{
			if (pg == null)
				return;
			var name = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
			this.data.Contract.Description = name.Data;
			var group = MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Parameter");
			if (group != null)
				ReadParamGroup(group.Items);
			group = MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Keypack");
			if (group != null)
				ReadKeypackGroup(group.Items);
		}

		private void ReadDiskPage(MetaDataPageDTO pg)
		{
			if (pg == null)
				return;
			var group = MetaDataHandler.GetItem<MetaDataGroupDTO>(pg, "Parameter");
			ReadParamGroup(group.Items);
			group = MetaDataHandler.GetItem<MetaDataGroupDTO>(pg, "Keypack");
			ReadKeypackGroup(group.Items);
		}

		private void ReadParamGroup(List<MetaDataBaseDTO> items)
		{
			if (items == null)
				return;
			var paramFile = MetaDataHandler.GetItem<MetaDataFileUploadDTO>(items, "ParamFile");
			this.data.ParamFileId = paramFile.FileStoreId;
		}

		/// <summary>
		/// keypackChanged holds the key file id from before this read; when the page selects a
		/// different key file, InitState becomes INTERRUPTED.
		/// </summary>
		private void ReadKeypackGroup(List<MetaDataBaseDTO> items)
		{
			if (items == null)
				return;
			var keypackChanged = this.data.KeyFileId;
			var keyFile = MetaDataHandler.GetItem<MetaDataFileUploadDTO>(items, "KeyFile");
			this.data.KeyFileId = keyFile.FileStoreId;
			var initPass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(items, "InitPass");
			this.data.InitialPassword = MetaDataHandler.DecodePassword(initPass, this.data.InitialPassword);
			var pass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(items, "Pass");
			this.data.Password = MetaDataHandler.DecodePassword(pass, this.data.Password);
			// A ClientPrivateKey item is first looked for as a password item; only when none is
			// found is a plain string item of that name looked up and its data stored.
			MetaDataStringDTO ckey = MetaDataHandler.FindItem<MetaDataPasswordDTO>(items, "ClientPrivateKey");
			if (ckey == null)
			{
				ckey = MetaDataHandler.FindItem<MetaDataStringDTO>(items, "ClientPrivateKey");
				if (ckey != null)
					this.data.ClientPrivateKey = ckey.Data;
			}
			if (keypackChanged != this.data.KeyFileId)
				this.data.Contract.InitState = InitStateDTO.INTERRUPTED;
		}
		#endregion
	}
}
