/*
 * Builds the single metadata page used to edit a contract record held in an AlvierContractDTO, and
 * reads the edited values back into it. CreateNextMetaDataPage produces a "Common" page with
 * description, number, password and a nested "Disk" group for a certificate file and its password.
 * ReadMetaDataPage copies edited values back, either from that page or from a standalone "Disk"
 * page. ValidateMetaDataPage checks the number and the certificate file and marks errors on the
 * page. All three work on the same data object, so reading or validating changes what the next
 * created page shows.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
	using System;
	using System.Collections.Generic;
	using Sellaza.Welletro.Valnerel.EntityContracts;
	using Sellaza.Welletro.Valnerel.Implementation.MetaData;
	using InternalContracts = Sellaza.Welletro.Valnerel.InternalContracts;
	using Resources = Sellaza.Welletro.Valnerel.Implementation.Resources;
	using ServiceContracts = XHelper.ServiceContracts;

	internal class AlvierHandler : HandlerBase
	{
		/// <summary>
		/// Contract state edited by this handler; page reads and validation write into it directly.
		/// </summary>
		private readonly InternalContracts.AlvierContractDTO data;

		public AlvierHandler(ServiceContracts.IHelperManager hlpMgr, IEntityProvider ctx, InternalContracts.AlvierContractDTO c)
			: base(hlpMgr, ctx)
		{
			this.data = c;
		}

		internal override Sellaza.Welletro.Valnerel.DataContracts.MetaDataPageDTO CreateNextMetaDataPage(Sellaza.Welletro.Valnerel.DataContracts.MetaDataPageDTO currentPage, bool isNew)
		{
			// Only the first request, with no current page, yields a page; any later request
			// returns null, so the sequence has exactly one page.
			if (currentPage == null)
			{
				return this.CreateMetaDataPageCommon(isNew);
			}

			return null;
		}

		internal override void ValidateMetaDataPage(Sellaza.Welletro.Valnerel.DataContracts.MetaDataPageDTO currentPage)
		{
			// Pages with other names pass through unvalidated. The flag is reset first and each
			// failed check sets it back to true, so a single failure marks the page.
			if (("Common").Equals(currentPage.PageName))
			{
				currentPage.HasValidationErrors = false;

				var number = currentPage.GetItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataStringDTO>("Number");
				// The number is stored before checking, so IsDuplicate compares the value just
				// entered, and that number stays in the contract even when it fails validation.
				this.data.Contract.Number = number.Data;

				if (string.IsNullOrEmpty(number.Data))
				{
					number.ValidationError = Resources.StringResource.ErrorNoContract;
					currentPage.HasValidationErrors = true;
				}

				else if (this.IsDuplicate(this.data.Contract.Id, this.data.Contract.BankId, this.data.Contract.Number, this.data.GetUniqueNumber()))
				{
					// Reached when the number is non-empty but IsDuplicate reports a clash for
					// this contract Id and bank; the message names both the number and the bank
					// id.
					number.ValidationError = string.Format(Resources.StringResource.ErrorDuplicateContract, this.data.Contract.Number, this.data.Contract.BankId);
					currentPage.HasValidationErrors = true;
				}

				else
				{
					// Clearing the message removes an error left from an earlier validation round;
					// the certificate file below is handled the same way.
					number.ValidationError = string.Empty;
				}

				var name = currentPage.GetItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataStringDTO>("Name");
				// The description is optional and is copied without any check.
				this.data.Contract.Description = name.Data;

				var disk = currentPage.GetItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataGroupDTO>("Disk");
				var certFile = disk.GetItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileDTO>("CertFile");
				// The certificate counts as missing when the file reference provider finds nothing
				// for the uploaded store id.
				if (null == this._ctx.FileReferenceProvider.Find(certFile.FileStoreId))
				{
					certFile.ValidationError = Resources.StringResource.ErrorNoCertificate;
					currentPage.HasValidationErrors = true;
				}

				else
				{
					certFile.ValidationError = string.Empty;
				}
			}
		}

		internal override void ReadMetaDataPage(Sellaza.Welletro.Valnerel.DataContracts.MetaDataPageDTO pg)
		{
			if (pg == null)
			{
				return;
			}

			// Dispatch is by page name; pages other than "Common" and "Disk" are ignored.
			switch (pg.PageName)
			{
				case "Common":
					this.ReadCommonPage(pg);
					break;

				case "Disk":
					this.ReadDiskPage(pg);
					break;

				default:
					break;
			}
		}

		private Sellaza.Welletro.Valnerel.DataContracts.MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
		{
			Sellaza.Welletro.Valnerel.DataContracts.MetaDataPageDTO pg = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataPageDTO { PageName = "Common", Title = Resources.StringResource.TitleCommon, Items = new List<Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO>() };

			pg.Items.Add(new Sellaza.Welletro.Valnerel.DataContracts.MetaDataStringDTO
			{
				PropertyName = "Name",
				IsSystem = true,
				IsOptional = true,
                Label = Resources.StringResource.LabelDescription,
				Data = this.data.Contract.Description
			});

			// Number becomes read-only when editing an existing contract (isNew false), so it can
			// only be typed in on creation.
			pg.Items.Add(new Sellaza.Welletro.Valnerel.DataContracts.MetaDataStringDTO
			{
				PropertyName = "Number",
				IsSystem = true,
				IsReadOnly = !isNew,
				Label = Resources.StringResource.LabelContract,
				Data = this.data.Contract.Number
			});

			// Password values go through EncodePassword before reaching the page; ReadCommonPage
			// and ReadDiskGroup read them back with DecodePassword.
			pg.Items.Add(new Sellaza.Welletro.Valnerel.DataContracts.MetaDataPasswordDTO
			{
				PropertyName = "Pass",
				IsSystem = true,
				Label = Resources.StringResource.LabelNewPassword,
				SecondLabel = Resources.StringResource.LabelConfirmPassword,
				DependsOn = new List<string>(new[] { "Number" }),
				Data = MetaData.MetaDataHandler.EncodePassword(this.data.Password)
			});

			// The certificate fields sit in a group nested inside the Common page with its own
			// item list, so the second "Pass" below is looked up separately from the page-level
			// one.
			var disk = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataGroupDTO
			{
				PropertyName = "Disk",
				Label = Resources.StringResource.TitleKeys,
				Items = new List<Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO>()
			};
			pg.Items.Add(disk);

			// The extension filter accepts any file.
			disk.Items.Add(new Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileUploadDTO
			{
				PropertyName = "CertFile",
				IsSystem = true,
				IsLocked = true,
				Label = Resources.StringResource.LabelKeyFile,
                Extensions = new Dictionary<string, string> { { Resources.StringResource.ExtKeyFiles, "*.*" } },
				FileStoreId = this.data.CertFileId
			});

			disk.Items.Add(new Sellaza.Welletro.Valnerel.DataContracts.MetaDataPasswordDTO
			{
				PropertyName = "Pass",
				IsSystem = true,
				Label = Resources.StringResource.LabelCertificatePassword,
				Data = MetaData.MetaDataHandler.EncodePassword(this.data.CertificatePass)
			});

			return pg;
		}

		private void ReadCommonPage(Sellaza.Welletro.Valnerel.DataContracts.MetaDataPageDTO pg)
		{
			if (pg == null)
			{
				return;
			}

			var number = pg.GetItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataStringDTO>("Number");
			this.data.Contract.Number = number.Data;

			var name = pg.GetItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataStringDTO>("Name");
			this.data.Contract.Description = name.Data;

			var pass = pg.GetItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataPasswordDTO>("Pass");
			// The currently stored password is handed to DecodePassword and replaced by its
			// result.
			this.data.Password = pass.DecodePassword(this.data.Password);

			// The Disk group is looked up with FindItem and read only when it is found.
			var disk = pg.FindItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataGroupDTO>("Disk");
			if (disk != null)
			{
				this.ReadDiskGroup(disk.Items);
			}
		}

		private void ReadDiskPage(Sellaza.Welletro.Valnerel.DataContracts.MetaDataPageDTO pg)
		{
			if (pg == null)
			{
				return;
			}

			// A standalone Disk page carries the same items as the nested group, so both paths
			// share ReadDiskGroup.
			this.ReadDiskGroup(pg.Items);
		}

		private void ReadDiskGroup(List<Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO> items)
		{
			if (items == null)
			{
				return;
			}

			var certFile = items.GetItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileUploadDTO>("CertFile");
			this.data.CertFileId = certFile.FileStoreId;

			var pass = items.GetItem<Sellaza.Welletro.Valnerel.DataContracts.MetaDataPasswordDTO>("Pass");
			this.data.CertificatePass = pass.DecodePassword(this.data.CertificatePass);
		}
	}
}
