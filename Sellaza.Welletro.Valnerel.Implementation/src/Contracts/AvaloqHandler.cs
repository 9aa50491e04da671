/*
 * Runs the metadata pages for an Avaloq contract. It builds one "Common" page with description,
 * contract number and password, checks that page, and copies page values back into the contract
 * DTO held in data. CreateNextMetaDataPage returns the Common page only when passed null and
 * returns null after that. Validation and reading both write into data.Contract, so the DTO takes
 * the entered values even when validation fails.
 */
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
	internal class AvaloqHandler : HandlerBase
	{
		/// <summary>
		/// Contract being edited; reads and validation write their results straight into it.
		/// </summary>
		private readonly AvaloqContractDTO data;

		public AvaloqHandler(IHelperManager hlpMgr, IEntityProvider ctx, AvaloqContractDTO c)
			: base(hlpMgr, ctx)
		{
			data = c;
		}

		internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
		{
			// Null asks for the first page. Any page passed in ends the sequence, so Common is the
			// only page this handler offers.
			if (currentPage == null)
			{
				return CreateMetaDataPageCommon(isNew);
			}
			return null;
		}

		internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
		{
			if (currentPage.PageName == "Common")
			{
				// Reset first so that a flag left over from an earlier pass does not outlive a
				// page that is now valid. Pages not named Common keep their flag.
				currentPage.HasValidationErrors = false;
				MetaDataStringDTO numberItem = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
				MetaDataStringDTO nameItem = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
				data.Contract.Number = numberItem.Data;
				data.Contract.Description = nameItem.Data;
				// A number or a name must be present. If both are empty, both items get
				// ErrorNoContractOrName. If only the name is given, there is no error. If a number
				// is given, it must be unique for the bank: number "123" already used at bank 5
				// gives ErrorDuplicateContract filled with "123" and 5.
				if (string.IsNullOrEmpty(numberItem.Data))
				{
					if (string.IsNullOrEmpty(nameItem.Data))
					{
						numberItem.ValidationError = Resources.StringResource.ErrorNoContractOrName;
						nameItem.ValidationError = Resources.StringResource.ErrorNoContractOrName;
						currentPage.HasValidationErrors = true;
					}
					else
					{
						numberItem.ValidationError = string.Empty;
						nameItem.ValidationError = string.Empty;
					}
				}
				else
				{
					nameItem.ValidationError = string.Empty;
					if (IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number, data.GetUniqueNumber()))
					{
						numberItem.ValidationError = string.Format(Resources.StringResource.ErrorDuplicateContract, data.Contract.Number, data.Contract.BankId);
						currentPage.HasValidationErrors = true;
					}
					else
					{
						numberItem.ValidationError = string.Empty;
					}
				}
			}
		}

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
				// An Other page carries only the password.
				case "Other":
					ReadOtherPage(pg);
					break;
			}
		}

		private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
		{
			MetaDataPageDTO page = new MetaDataPageDTO
			{
				PageName = "Common",
				Items = new List<MetaDataBaseDTO>()
			};
			page.Items.Add(new MetaDataStringDTO
			{
				PropertyName = "Name",
				IsSystem = true,
				IsOptional = true,
				Label = Resources.StringResource.LabelDescription,
				Data = data.Contract.Description
			});
			page.Items.Add(new MetaDataStringDTO
			{
				PropertyName = "Number",
				IsSystem = true,
				IsOptional = true,
				IsReadOnly = !isNew,
				Label = Resources.StringResource.LabelContract,
				InfoText = Resources.StringResource.HintContractOptional,
				Data = data.Contract.Number
			});
			// The password is put on the page encoded and depends on the Number item.
			page.Items.Add(new MetaDataPasswordDTO
			{
				PropertyName = "Pass",
				IsSystem = true,
				IsOptional = true,
				Label = Resources.StringResource.LabelPassword,
				SecondLabel = Resources.StringResource.LabelConfirmPassword,
				InfoText = Resources.StringResource.HintPasswordOptional,
				DependsOn = new List<string>
				{
					"Number"
				},
				Data = MetaDataHandler.EncodePassword(data.Password)
			});
			return page;
		}

		private void ReadCommonPage(MetaDataPageDTO pg)
		{
			if (pg != null)
			{
				MetaDataStringDTO item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
				data.Contract.Number = item.Data;
				item = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
				data.Contract.Description = item.Data;
				// The password item may be absent, so it is looked up with FindItem and
				// null-checked. The current password is passed as the second argument when
				// decoding.
				MetaDataPasswordDTO pass = MetaDataHandler.FindItem<MetaDataPasswordDTO>(pg, "Pass");
				if (pass != null)
				{
					data.Password = MetaDataHandler.DecodePassword(pass, data.Password);
				}
			}
		}

		private void ReadOtherPage(MetaDataPageDTO pg)
		{
			if (pg != null)
			{
				MetaDataPasswordDTO pass = MetaDataHandler.FindItem<MetaDataPasswordDTO>(pg, "Pass");
				if (pass != null)
				{
					data.Password = MetaDataHandler.DecodePassword(pass, data.Password);
				}
			}
		}
	}
}
