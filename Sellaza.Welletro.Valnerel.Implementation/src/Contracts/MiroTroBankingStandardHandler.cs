/*
 * Handles a standard contract through one "Common" page holding a description, an optional
 * contract number and an optional password. The page is built from data, read back by
 * ReadMetaDataPage and checked by ValidateMetaDataPage, which accepts a blank number as long as a
 * description is given. For a range of bank ids, the number field carries a format pattern that
 * validation applies before the duplicate check.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
	internal class MiroTroBankingStandardHandler: HandlerBase
	{
		/// <summary>
		/// Contract DTO that the builder reads from and that the readers and the validator write
		/// into.
		/// </summary>
		private readonly MiroTroBankingStandardContractDTO data;

		public MiroTroBankingStandardHandler(XHelper.ServiceContracts.IHelperManager hlpMgr
			, IEntityProvider ctx, MiroTroBankingStandardContractDTO c)
			: base(hlpMgr, ctx)
		{
			this.data = c;
		}

		internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
		{
			if (currentPage == null)
				return CreateMetaDataPageCommon(isNew);
			return null;
		}

		internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
		{
			if ("Common".Equals(currentPage.PageName))
			{
				// The flag is reset here so that later checks can rely on it to skip the duplicate
				// lookup after a format error.
				currentPage.HasValidationErrors = false;

				var contract = currentPage.GetItem<MetaDataStringDTO>("Number");
				var name = currentPage.GetItem<MetaDataStringDTO>("Name");
				data.Contract.Number = contract.Data;
				data.Contract.Description = name.Data;
				// A blank number is valid only with a description. If both are whitespace, both
				// fields get the same error. Example: number "" with name "Payroll" gives no
				// errors, and the duplicate check does not run.
				if (string.IsNullOrWhiteSpace(contract.Data))
				{
					if (string.IsNullOrWhiteSpace(name.Data))
					{
						contract.ValidationError = StringResource.ErrorNoContractOrName;
						name.ValidationError = StringResource.ErrorNoContractOrName;
						currentPage.HasValidationErrors = true;
					}
					else
					{
						name.ValidationError = string.Empty;
						contract.ValidationError = string.Empty;
					}
				}
				else
				{
					name.ValidationError = string.Empty;
					// When a format pattern is set, the number must match it before the duplicate
					// check runs.
					if (!string.IsNullOrWhiteSpace(contract.RegEx))
					{
						// Example: with the pattern \b\d{5}-\d{4}\b, "12345-6789" matches and
						// "1234-567" fails. Match searches within the text, so a matching part
						// surrounded by other text also passes.
						var rgx = new Regex(contract.RegEx);
						var m = rgx.Match(contract.Data);
						if (m.Success)
						{
							contract.ValidationError = string.Empty;
						}
						else
						{
							contract.ValidationError = StringResource.ErrorWrongContract;
							currentPage.HasValidationErrors = true;
						}
					}
					// The duplicate lookup runs only when the format passed, so a format error is
					// never replaced by the duplicate message or cleared.
					if (!currentPage.HasValidationErrors && IsDuplicate(data.Contract.Id, data.Contract.BankId,
						data.Contract.Number, data.GetUniqueNumber()))
					{
						contract.ValidationError = string.Format(
							StringResource.ErrorDuplicateContract,
							data.Contract.Number, data.Contract.BankId);
						currentPage.HasValidationErrors = true;
					}
					else if (!currentPage.HasValidationErrors)
						contract.ValidationError = string.Empty;
				}
				data.Contract.Number = contract.Data;
				data.Contract.Description = name.Data;
			}
		}

		internal override void ReadMetaDataPage(MetaDataPageDTO pg)
		{
			if (pg == null)
				return;
			// Only Common and Other are read; other page names are ignored.
			switch (pg.PageName)
			{
				case "Common":
					this.ReadCommonPage(pg);
					break;
				case "Other":
					this.ReadOtherPage(pg);
					break;
			}
		}

		private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
		{
			var p = new MetaDataPageDTO()
			{
				PageName = "Common",
				Items = new List<MetaDataBaseDTO>()
			};
			p.Items.Add(new MetaDataStringDTO()
			{
				PropertyName = "Name",
				IsSystem = true,
				IsOptional = true,
				Label = StringResource.LabelDescription,
				Data = data.Contract.Description
			});
			p.Items.Add(new MetaDataStringDTO()
			{
				PropertyName = "Number",
				IsSystem = true,
				IsOptional = true,
				IsReadOnly = !isNew,
				Label = StringResource.LabelContract,
				InfoText = StringResource.HintContractOptional,
				RegEx = (data.Contract.BankId.CompareTo("80001") >= 0 &&
					data.Contract.BankId.CompareTo("82000") <= 0) ?
					"\\b\\d{5}-\\d{4}\\b" : string.Empty,
				Data = data.Contract.Number
			});
			p.Items.Add(new MetaDataPasswordDTO()
			{
				PropertyName = "Pass",
				IsSystem = true,
				IsOptional = true,
				Label = StringResource.LabelPassword,
				SecondLabel = StringResource.LabelConfirmPassword,
				InfoText = StringResource.HintPasswordOptional,
				DependsOn = new List<string>() { "Number" },	// pasvord upit samo ako je unesen br.ugovora
				Data = MetaDataHandler.EncodePassword(data.Password)
			});
			return p;
		}

		private void ReadCommonPage(MetaDataPageDTO pg)
		{
			if (pg == null)
				return;

			var v = pg.GetItem<MetaDataStringDTO>("Number");
			data.Contract.Number = v.Data;
			v = pg.GetItem<MetaDataStringDTO>("Name");
			data.Contract.Description = v.Data;

			// FindItem lets a page without the password item leave data.Password unchanged.
			var p = pg.FindItem<MetaDataPasswordDTO>("Pass");
			if (p != null)
				data.Password = MetaDataHandler.DecodePassword(p, data.Password);
		}

		private void ReadOtherPage(MetaDataPageDTO pg)
		{
			if (pg == null)
				return;

			// This uses GetItem, unlike ReadCommonPage, so the Other page is expected to carry the
			// Pass item.
			var p = pg.GetItem<MetaDataPasswordDTO>("Pass");
			data.Password = MetaDataHandler.DecodePassword(p, data.Password);
		}
	}
}
