/*
 * Runs the metadata pages for a CyberIbis contract, with the same page layout and rules as
 * AvaloqHandler. One "Common" page offers description, contract number and password. Validation
 * checks that a number or a name is given and that a number is unique for the bank. Reading copies
 * the page values, with the password decoded, into the contract DTO held in data.
 */
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
	internal class CyberIbisHandler : HandlerBase
	{
		/// <summary>
		/// Contract being edited. Both validation and reading write the entered values into it.
		/// </summary>
		private readonly CyberIbisContractDTO data;

		public CyberIbisHandler(IHelperManager hlpMgr, IEntityProvider ctx, CyberIbisContractDTO c)
			: base(hlpMgr, ctx)
		{
			data = c;
		}

		internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
		{
			// Passing null starts the sequence. Any other page ends it with null, so Common is the
			// only page.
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
				// Cleared on every pass over Common, so only errors found in this pass remain set.
				currentPage.HasValidationErrors = false;
				MetaDataStringDTO numberItem = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
				MetaDataStringDTO nameItem = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
				data.Contract.Number = numberItem.Data;
				data.Contract.Description = nameItem.Data;
				// For example, empty number and empty name put ErrorNoContractOrName on both
				// items. An empty number with name "Savings" passes. Number "77" already used at
				// the same bank gives ErrorDuplicateContract showing "77" and the bank id.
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
					// The duplicate check also receives the contract id and the unique number from
					// data.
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
				// An Other page may carry only the password, which is decoded the same way as on
				// the Common page.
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
				// FindItem with a null check lets a Common page without a password item be read.
				// The number and name are read with GetItem.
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
