/*
 * Builds, validates and reads back the single settings page for a contract held in an
 * MbsipContractDTO. CreateNextMetaDataPage produces that page filled from the DTO, the UI edits
 * its items, ValidateMetaDataPage checks them and marks errors on each item, and ReadMetaDataPage
 * copies the edited values back into the same DTO. Items are found by the names in
 * MetaDataDefinitions: first a group by name on the page, then a field by name in that group. The
 * layout built in CreateMetaDataPageCommon must therefore match the lookups in the other two
 * paths.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
	using System.Collections.Generic;
	using Sellaza.Welletro.Common.DataContracts;
	using Sellaza.Welletro.Valnerel.DataContracts;
	using Sellaza.Welletro.Valnerel.InternalContracts;
	using EntityContracts;
	using MetaData;
	using Resources;
	using XHelper.ServiceContracts;
	internal class MbsipHandler : HandlerBase
	{
		/// <summary>
		/// Contract DTO given at construction; every page built, validated or read uses this one
		/// field, and validation and reading write edited values into it.
		/// </summary>
		private readonly MbsipContractDTO data;

		public MbsipHandler(IHelperManager hlpMgr, IEntityProvider ctx, MbsipContractDTO c) : base(hlpMgr, ctx) => this.data = c;

		/// <summary>
		/// Returns the common page only when no page exists yet; once a page is passed in it
		/// returns null, so the page sequence is exactly one page long.
		/// </summary>
		internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew) => currentPage == null ? this.CreateMetaDataPageCommon(isNew) : null;

		/// <summary>
		/// Acts only on the common page; a page with any other name is left untouched.
		/// </summary>
		internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
		{
			if (currentPage.PageName == MetaDataDefinitions.PageCommon)
			{
				// The flag is reset first and each failed check sets it again, so it reflects this
				// run only; each passing field likewise clears its old message.
				currentPage.HasValidationErrors = false;
				// Tracks whether the server id, contract user id and disposer id are all present;
				// those three are written to the DTO and checked for duplicates only when this
				// stays true.
				bool parentvalid = true;
				MetaDataStringDTO namMd = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, MetaDataDefinitions.PropName);
				// The description is copied even when empty, before the check that flags it.
				this.data.Contract.Description = namMd.Data;
				if (string.IsNullOrEmpty(namMd.Data))
				{
					namMd.ValidationError = StringResource.ErrorNoContractOrName;
					currentPage.HasValidationErrors = true;
				}
				else
				{
					namMd.ValidationError = string.Empty;
				}

				MetaDataGroupDTO grpComm = MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, MetaDataDefinitions.GrpComm);
				MetaDataStringDTO hostMd = MetaDataHandler.GetItem<MetaDataStringDTO>(grpComm, MetaDataDefinitions.PropHostName);
				if (string.IsNullOrEmpty(hostMd.Data))
				{
					hostMd.ValidationError = StringResource.ErrorNoHostName;
					currentPage.HasValidationErrors = true;
				}
				else
				{
					// Host and port are stored only when valid, so on failure the DTO keeps its
					// previous value.
					this.data.Host = hostMd.Data;
					hostMd.ValidationError = string.Empty;
				}

				MetaDataUIntDTO portMd = MetaDataHandler.GetItem<MetaDataUIntDTO>(grpComm, MetaDataDefinitions.PropPort);
				// A missing port and a port of 0 are both rejected; for example Data = 0 gives
				// ErrorNoPort and leaves data.Port as it was.
				if (!portMd.Data.HasValue || portMd.Data.Value == 0)
				{
					portMd.ValidationError = StringResource.ErrorNoPort;
					currentPage.HasValidationErrors = true;
				}
				else
				{
					this.data.Port = portMd.Data.Value;
					portMd.ValidationError = string.Empty;
				}

				MetaDataGroupDTO gContract = MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, MetaDataDefinitions.GrpContract);
				MetaDataStringDTO servMd = MetaDataHandler.GetItem<MetaDataStringDTO>(gContract, MetaDataDefinitions.PropServerId);
				if (string.IsNullOrEmpty(servMd.Data))
				{
					servMd.ValidationError = StringResource.ErrorNoServerId;
					currentPage.HasValidationErrors = true;
					parentvalid = false;
				}
				else
				{
					servMd.ValidationError = string.Empty;
				}

				MetaDataStringDTO usrMd = MetaDataHandler.GetItem<MetaDataStringDTO>(gContract, MetaDataDefinitions.PropUserId);
				if (string.IsNullOrEmpty(usrMd.Data))
				{
					usrMd.ValidationError = StringResource.ErrorNoUserId;
					currentPage.HasValidationErrors = true;
					parentvalid = false;
				}
				else
				{
					usrMd.ValidationError = string.Empty;
				}

				MetaDataPasswordDTO pwdMd = MetaDataHandler.GetItem<MetaDataPasswordDTO>(gContract, MetaDataDefinitions.PropPass);
				// An empty password skips all checks, so leaving it blank is accepted. Each limit
				// applies only when above 0; with the 7 to 30 set on the page, a 5-character entry
				// gets ErrorTooShort formatted with 7.
				if (!string.IsNullOrEmpty(pwdMd.Data))
				{
					pwdMd.ValidationError = string.Empty;
					if (pwdMd.MinimumLength > 0 && pwdMd.Data.Length < pwdMd.MinimumLength)
					{
						pwdMd.ValidationError = string.Format(StringResource.ErrorTooShort, pwdMd.MinimumLength);
						currentPage.HasValidationErrors = true;
					}

					if (pwdMd.MaximumLength > 0 && pwdMd.Data.Length > pwdMd.MaximumLength)
					{
						pwdMd.ValidationError = string.Format(StringResource.ErrorTooLong, pwdMd.MaximumLength);
						currentPage.HasValidationErrors = true;
					}
				}

				// The disposer group repeats the PropUserId and PropPass names of the contract
				// group; the handler looks each one up inside its own group.
				MetaDataGroupDTO gDisposer = MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, MetaDataDefinitions.GrpDisposer);
				MetaDataStringDTO dispUsrMd = MetaDataHandler.GetItem<MetaDataStringDTO>(gDisposer, MetaDataDefinitions.PropUserId);
				if (string.IsNullOrEmpty(dispUsrMd.Data))
				{
					dispUsrMd.ValidationError = StringResource.ErrorNoUserId;
					currentPage.HasValidationErrors = true;
					parentvalid = false;
				}
				else
				{
					dispUsrMd.ValidationError = string.Empty;
				}

				MetaDataPasswordDTO dispPwdMd = MetaDataHandler.GetItem<MetaDataPasswordDTO>(gDisposer, MetaDataDefinitions.PropPass);
				if (!string.IsNullOrEmpty(dispPwdMd.Data))
				{
					dispPwdMd.ValidationError = string.Empty;
					if (dispPwdMd.MinimumLength > 0 && dispPwdMd.Data.Length < dispPwdMd.MinimumLength)
					{
						dispPwdMd.ValidationError = string.Format(StringResource.ErrorTooShort, dispPwdMd.MinimumLength);
						currentPage.HasValidationErrors = true;
					}

					if (dispPwdMd.MaximumLength > 0 && dispPwdMd.Data.Length > dispPwdMd.MaximumLength)
					{
						dispPwdMd.ValidationError = string.Format(StringResource.ErrorTooLong, pwdMd.MaximumLength);
						currentPage.HasValidationErrors = true;
					}
				}

				if (parentvalid)
				{
					this.data.ServerId = servMd.Data;
					this.data.UserId = usrMd.Data;
					this.data.DisposerAccountId = dispUsrMd.Data;
					// The three ids are written before this call, so data.GetUniqueNumber() is
					// evaluated on the edited DTO. A hit puts the same message on both the server
					// id and user id fields.
					if (this.IsDuplicate(this.data.Contract.Id, this.data.Contract.BankId, this.data.Contract.Number, this.data.GetUniqueNumber()))
					{
						servMd.ValidationError = string.Format(StringResource.ErrorDuplicateContract, this.data.Contract.Description, this.data.Contract.BankId);
						usrMd.ValidationError = string.Format(StringResource.ErrorDuplicateContract, this.data.Contract.Description, this.data.Contract.BankId);
						currentPage.HasValidationErrors = true;
					}
				}
			}
		}

		/// <summary>
		/// A null page and any page other than the common page are ignored.
		/// </summary>
		internal override void ReadMetaDataPage(MetaDataPageDTO pg)
		{
			if (pg == null)
			{
				return;
			}

			switch (pg.PageName)
			{
				case MetaDataDefinitions.PageCommon:
					this.ReadCommonPage(pg);
					break;
			}
		}

		/// <summary>
		/// Lays out one top-level name item followed by three groups: communication (host, port),
		/// contract (server id, user id, password) and disposer (user id, password). The variable
		/// grpComm is reused for each group after that group is added to the page. For an existing
		/// contract (isNew false) the three ids are read-only, while name, host, port and passwords
		/// stay editable.
		/// </summary>
		private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
		{
			MetaDataPageDTO pg = new MetaDataPageDTO() { PageName = MetaDataDefinitions.PageCommon, Items = new List<MetaDataBaseDTO>() };
			pg.Items.Add(new MetaDataStringDTO { PropertyName = MetaDataDefinitions.PropName, IsSystem = true, IsOptional = true, Label = StringResource.LabelDescription, Data = this.data.Contract.Description });
			MetaDataGroupDTO grpComm = new MetaDataGroupDTO() { PropertyName = MetaDataDefinitions.GrpComm, Label = StringResource.LabelCommParameter, IsSystem = true, Items = new List<MetaDataBaseDTO>() };
			pg.Items.Add(grpComm);
			grpComm.Items.Add(new MetaDataStringDTO { PropertyName = MetaDataDefinitions.PropHostName, IsSystem = true, IsOptional = false, Label = StringResource.LabelHostName, Data = this.data.Host });
			grpComm.Items.Add(new MetaDataUIntDTO { PropertyName = MetaDataDefinitions.PropPort, IsSystem = true, IsOptional = false, Label = StringResource.LabelPort, Data = this.data.Port });
			grpComm = new MetaDataGroupDTO() { PropertyName = MetaDataDefinitions.GrpContract, Label = StringResource.LabelContractParameter, IsSystem = true, Items = new List<MetaDataBaseDTO>() };
			pg.Items.Add(grpComm);
			grpComm.Items.Add(new MetaDataStringDTO { PropertyName = MetaDataDefinitions.PropServerId, IsSystem = true, IsOptional = false, IsReadOnly = !isNew, Label = StringResource.LabelServerId, Data = this.data.ServerId });
			grpComm.Items.Add(new MetaDataStringDTO { PropertyName = MetaDataDefinitions.PropUserId, IsSystem = true, IsOptional = false, IsReadOnly = !isNew, Label = StringResource.LabelUserId, Data = this.data.UserId });
			// Password items are optional, allow 7 to 30 characters and depend on the user id in
			// their own group; the stored password goes through EncodePassword before it is placed
			// in the item.
			grpComm.Items.Add(new MetaDataPasswordDTO { PropertyName = MetaDataDefinitions.PropPass, IsSystem = true, IsOptional = true, MinimumLength = 7, MaximumLength = 30, Label = StringResource.LabelPassword, SecondLabel = StringResource.LabelConfirmPassword, InfoText = StringResource.HintPasswordOptional, DependsOn = new List<string> { MetaDataDefinitions.PropUserId }, Data = MetaDataHandler.EncodePassword(this.data.Password) });
			grpComm = new MetaDataGroupDTO() { PropertyName = MetaDataDefinitions.GrpDisposer, Label = StringResource.LabelDisposerAccountParam, IsSystem = true, Items = new List<MetaDataBaseDTO>() };
			pg.Items.Add(grpComm);
			grpComm.Items.Add(new MetaDataStringDTO { PropertyName = MetaDataDefinitions.PropUserId, IsSystem = true, IsOptional = false, IsReadOnly = !isNew, Label = StringResource.LabelDisposerAccountId, Data = this.data.DisposerAccountId });
			grpComm.Items.Add(new MetaDataPasswordDTO { PropertyName = MetaDataDefinitions.PropPass, IsSystem = true, IsOptional = true, MinimumLength = 7, MaximumLength = 30, Label = StringResource.LabelPassword, SecondLabel = StringResource.LabelConfirmPassword, InfoText = StringResource.HintPasswordOptional, DependsOn = new List<string> { MetaDataDefinitions.PropUserId }, Data = MetaDataHandler.EncodePassword(this.data.DisposerPassword) });
			return pg;
		}

		/// <summary>
		/// Copies every field back without checks, unlike ValidateMetaDataPage, so empty values
		/// overwrite the DTO as they are.
		/// </summary>
		private void ReadCommonPage(MetaDataPageDTO pg)
		{
			if (pg == null)
			{
				return;
			}

			MetaDataStringDTO namMd = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, MetaDataDefinitions.PropName);
			this.data.Contract.Description = namMd.Data;
			MetaDataGroupDTO grpCommMd = MetaDataHandler.GetItem<MetaDataGroupDTO>(pg, MetaDataDefinitions.GrpComm);
			MetaDataStringDTO hostMd = MetaDataHandler.GetItem<MetaDataStringDTO>(grpCommMd, MetaDataDefinitions.PropHostName);
			this.data.Host = hostMd.Data;
			MetaDataUIntDTO portMd = MetaDataHandler.GetItem<MetaDataUIntDTO>(grpCommMd, MetaDataDefinitions.PropPort);
			// A null port becomes 0.
			this.data.Port = portMd.Data.GetValueOrDefault();
			MetaDataGroupDTO grpContractMd = MetaDataHandler.GetItem<MetaDataGroupDTO>(pg, MetaDataDefinitions.GrpContract);
			MetaDataStringDTO servMd = MetaDataHandler.GetItem<MetaDataStringDTO>(grpContractMd, MetaDataDefinitions.PropServerId);
			this.data.ServerId = servMd.Data;
			MetaDataStringDTO usrMd = MetaDataHandler.GetItem<MetaDataStringDTO>(grpContractMd, MetaDataDefinitions.PropUserId);
			this.data.UserId = usrMd.Data;
			// Passwords are looked up with FindItem rather than GetItem, and DecodePassword also
			// receives the password currently stored in the DTO.
			MetaDataPasswordDTO passMd = MetaDataHandler.FindItem<MetaDataPasswordDTO>(grpContractMd, MetaDataDefinitions.PropPass);
			this.data.Password = MetaDataHandler.DecodePassword(passMd, this.data.Password);
			MetaDataGroupDTO grpdisposerMd = MetaDataHandler.GetItem<MetaDataGroupDTO>(pg, MetaDataDefinitions.GrpDisposer);
			MetaDataStringDTO dispUsrMd = MetaDataHandler.GetItem<MetaDataStringDTO>(grpdisposerMd, MetaDataDefinitions.PropUserId);
			this.data.DisposerAccountId = dispUsrMd.Data;
			MetaDataPasswordDTO dispPassMd = MetaDataHandler.FindItem<MetaDataPasswordDTO>(grpdisposerMd, MetaDataDefinitions.PropPass);
			this.data.DisposerPassword = MetaDataHandler.DecodePassword(dispPassMd, this.data.DisposerPassword);
		}
	}
}
