/*
 * Builds, validates and reads back the one "Common" metadata page for a DirectNetContractDTO,
 * holding a description, a contract number and an optional password. CreateNextMetaDataPage fills
 * the page from the DTO in data. ValidateMetaDataPage copies name and number into that DTO and
 * checks three things: that at least one of them is given, that the number is not a duplicate, and
 * that the password length is in range. ReadMetaDataPage copies the entered values back into the
 * DTO.
 */
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using System.Collections.Generic;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
	internal class DirectNetHandler : HandlerBase
	{
		/// <summary>
		/// Contract DTO given at construction; validation and the Read methods write edited values
		/// into this object.
		/// </summary>
		private readonly DirectNetContractDTO data;

		public DirectNetHandler(IHelperManager hlpMgr, IEntityProvider ctx,
			DirectNetContractDTO c)
			: base(hlpMgr, ctx)
		{
			data = c;
		}

		internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
		{
			if(currentPage == null)
			{
				// isNew is passed on to decide whether Number is editable; any non-null current
				// page yields null.
				return CreateMetaDataPageCommon(isNew);
			}
			else
			{
				return null;
			}
		}

		internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
		{
			if(currentPage.PageName == "Common")
			{
				currentPage.HasValidationErrors = false;

				var aName = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
				var aNum = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
				data.Contract.Number = aNum.Data;
				data.Contract.Description = aName.Data;
				// Name or number must be present: both empty puts the same error on both fields,
				// and a name alone passes with no duplicate check.
				if(string.IsNullOrEmpty(aNum.Data))
				{
					if(string.IsNullOrEmpty(aName.Data))
					{
						aNum.ValidationError = StringResource.ErrorNoContractOrName;
						aName.ValidationError = StringResource.ErrorNoContractOrName;
						currentPage.HasValidationErrors = true;
					}
					else
					{
						aNum.ValidationError = string.Empty;
						aName.ValidationError = string.Empty;
					}
				}
				else
				{
					aName.ValidationError = string.Empty;

					// The duplicate check runs only when a number is entered; the message is
					// formatted with the number and bank id.
					if(IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number,
						    data.GetUniqueNumber()))
					{
						aNum.ValidationError =
							string.Format(StringResource.ErrorDuplicateContract, data.Contract.Number, data.Contract.BankId);
						currentPage.HasValidationErrors = true;
					}
					else
					{
						aNum.ValidationError = string.Empty;
					}
				}

				var aPass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(currentPage, "Pass");
				// An empty password skips the length checks, since the field is optional.
				if(!string.IsNullOrEmpty(aPass.Data))
				{
					aPass.ValidationError = string.Empty;
					// A limit of zero or less disables that bound. With the page limits 7 and 30,
					// a 5-character password gets ErrorTooShort formatted with 7, and a
					// 31-character one gets ErrorTooLong formatted with 30.
					if(aPass.MinimumLength > 0 && aPass.Data.Length < aPass.MinimumLength)
					{
						aPass.ValidationError = string.Format(StringResource.ErrorTooShort, aPass.MinimumLength);
						currentPage.HasValidationErrors = true;
					}

					if(aPass.MaximumLength > 0 && aPass.Data.Length > aPass.MaximumLength)
					{
						aPass.ValidationError = string.Format(StringResource.ErrorTooLong, aPass.MaximumLength);
						currentPage.HasValidationErrors = true;
					}
				}
			}
		}

		internal override void ReadMetaDataPage(MetaDataPageDTO pg)
		{
			if(pg == null)
			{
				return;
			}

			switch(pg.PageName)
			{
				case "Common":
					ReadCommonPage(pg);
					break;

				case "Other":
					ReadOtherPage(pg);
					break;
			}
		}

		private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
		{
			var p = new MetaDataPageDTO
			{
				PageName = "Common",
				Items = new List<MetaDataBaseDTO>()
			};

			p.Items.Add(new MetaDataStringDTO
			{
				PropertyName = "Name",
				IsSystem = true,
				IsOptional = true,
				Label = StringResource.LabelDescription,
				Data = data.Contract.Description
			});

			// IsReadOnly is !isNew, so the number can be edited only while the contract is new.
			p.Items.Add(new MetaDataStringDTO
			{
				PropertyName = "Number",
				IsSystem = true,
				IsOptional = true,
				IsReadOnly = !isNew,
				Label = StringResource.LabelContract,
				InfoText = StringResource.HintContractOptional,
				Data = data.Contract.Number
			});

			// ValidateMetaDataPage reads these length bounds back from the item; DependsOn links
			// the password to Number.
			p.Items.Add(new MetaDataPasswordDTO()
			{
				PropertyName = "Pass",
				IsSystem = true,
				IsOptional = true,
				MinimumLength = 7,
				MaximumLength = 30,
				DependsOn = new List<string> {"Number"},
				Label = StringResource.LabelPassword,
				SecondLabel = StringResource.LabelConfirmPassword,
				InfoText = StringResource.HintPasswordOptional,
				Data = MetaDataHandler.EncodePassword(data.Password)
			});

			return p;
		}

		private void ReadCommonPage(MetaDataPageDTO pg)
		{
			if(pg == null)
			{
				return;
			}

			var aName = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
			data.Contract.Description = aName.Data;

			var aNum = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
			data.Contract.Number = aNum.Data;

			// Pass is looked up with FindItem and skipped when missing, leaving data.Password
			// unchanged; DecodePassword receives the previous password as its second argument.
			var aPass = MetaDataHandler.FindItem<MetaDataPasswordDTO>(pg, "Pass");
			if(aPass != null)
			{
				data.Password = MetaDataHandler.DecodePassword(aPass, data.Password);
			}
		}

		private void ReadOtherPage(MetaDataPageDTO pg)
		{
			if(pg == null)
			{
				return;
			}

			// Unlike the Common page, the Other page is read with GetItem and no null check, so it
			// is expected to contain a Pass item.
			var aPass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(pg, "Pass");
			data.Password = MetaDataHandler.DecodePassword(aPass, data.Password);
		}
	}
}
