/*
 * Drives the editing of a soft-certificate contract through a single "Common" metadata page.
 * CreateNextMetaDataPage builds the page from the contract DTO held in data, ReadMetaDataPage
 * copies edited items back into that DTO, and ValidateMetaDataPage also copies the number and
 * description before it flags errors. Passwords go out through MetaDataHandler.EncodePassword and
 * come back through DecodePassword, which also receives the currently stored value. Items sit in
 * named groups (Cert, Codes, Pass) and are looked up by property-name strings, so the builder and
 * the readers must use the same names.
 */
using System;
using System.Collections.Generic;

using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.Resources;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
	internal class MiroTroBankingSoftCertHandler: HandlerBase
	{
		/// <summary>
		/// Contract DTO shared by every method here: the page builder reads from it, while the
		/// readers and the validator write edited values into it.
		/// </summary>
		private readonly MiroTroBankingSoftCertContractDTO data;

		public MiroTroBankingSoftCertHandler(XHelper.ServiceContracts.IHelperManager hlpMgr
			, IEntityProvider ctx, MiroTroBankingSoftCertContractDTO c)
			: base(hlpMgr, ctx)
		{
			this.data = c;
		}

		/// <summary>
		/// Only the first request, with no current page, yields a page; any later call returns
		/// null, so the flow has just the Common page.
		/// </summary>
		internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
		{
			if (currentPage == null)
				return CreateMetaDataPageCommon(isNew);
			return null;
		}

		/// <summary>
		/// Only the Common page is checked. The flag is reset first and then set by any failing
		/// item, so it ends true if the number, the certificate or the password pair fails.
		/// </summary>
		internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
		{
			if ("Common".Equals(currentPage.PageName))
			{
				currentPage.HasValidationErrors = false;

				var value = currentPage.GetItem<MetaDataStringDTO>("Number");
				// The number is copied into the contract before the checks, so the DTO carries the
				// typed value even when validation fails, and the duplicate check compares this
				// new value.
				data.Contract.Number = value.Data;
				if (string.IsNullOrEmpty(value.Data))
				{
					value.ValidationError = StringResource.ErrorNoContract;
					currentPage.HasValidationErrors = true;
				}
				else if (IsDuplicate(data.Contract.Id, data.Contract.BankId,
					data.Contract.Number, data.GetUniqueNumber()))
				{
					value.ValidationError = string.Format(
						StringResource.ErrorDuplicateContract,
						data.Contract.Number, data.Contract.BankId);
					currentPage.HasValidationErrors = true;
				}
				else
					value.ValidationError = string.Empty;

				value = currentPage.GetItem<MetaDataStringDTO>("Name");
				data.Contract.Description = value.Data;

				var valueF = currentPage.GetItem<MetaDataGroupDTO>("Cert").GetItem<MetaDataFileDTO>("Cert");
				// The certificate counts as present only if its file store id resolves to a stored
				// file reference; an empty or stale id fails.
				if (this._ctx.FileReferenceProvider.Find(valueF.FileStoreId) == null)
				{
					valueF.ValidationError = StringResource.ErrorNoCertificate;
					currentPage.HasValidationErrors = true;
				}
				else
					valueF.ValidationError = string.Empty;

				var vgrp = currentPage.GetItem<MetaDataGroupDTO>("Pass");
				var vi = vgrp.GetItem<MetaDataPasswordDTO>("InitPass");
				var vp = vgrp.GetItem<MetaDataPasswordDTO>("Pass");
				var init = MetaDataHandler.DecodePassword(vi, data.InitialPassword);
				var newp = MetaDataHandler.DecodePassword(vp, data.Password);
				// Null and empty are treated alike on both sides. For example, two blank fields
				// compare equal and raise the error, so validation passes only when the new
				// password differs from the initial one.
				if (init == null) init = string.Empty;
				if (init == (newp ?? string.Empty))
				{
					vp.ValidationError = StringResource.ErrorPassEqualsInitPass;
					currentPage.HasValidationErrors = true;
				}
				else
					vp.ValidationError = string.Empty;
			}
		}

		internal override void ReadMetaDataPage(MetaDataPageDTO pg)
		{
			if (pg == null)
				return;
			// Page names not listed here are ignored, so reading an unknown page leaves data
			// unchanged.
			switch (pg.PageName)
			{
				case "Common":
					this.ReadCommonPage(pg);
					break;
				case "Cert":
					this.ReadCertPage(pg);
					break;
				case "Other":
					this.ReadOtherPage(pg);
					break;
			}
		}

		/// <summary>
		/// Builds the single page prefilled from data. The number field is read-only unless isNew
		/// is set, so the number can only be entered for a new contract.
		/// </summary>
		private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
		{
			var p = new MetaDataPageDTO()
			{
				PageName = "Common",
				Title = StringResource.TitleCommon,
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
				IsReadOnly = !isNew,
				Label = StringResource.LabelContract,
				Data = data.Contract.Number
			});

			var g = new MetaDataGroupDTO()
			{
				PropertyName = "Cert",
				Label = StringResource.TitleCertificate,
				Items = new List<MetaDataBaseDTO>()
			};
			p.Items.Add(g);
			// The upload accepts only .p12 files. Its file store id starts as
			// data.CertificateFileId, which ReadCertGroup writes back after editing.
			g.Items.Add( new MetaDataFileUploadDTO
			{
				PropertyName = "Cert",
				IsSystem = true,
				IsLocked = true,
				Label = StringResource.LabelCertificate,
				Extensions = new Dictionary<string, string> { 
					{ StringResource.ExtCertificates, "*.p12" } 
				},
				FileStoreId = data.CertificateFileId
			});
			g.Items.Add(new MetaDataPasswordDTO()
			{
				PropertyName = "Pass",
				IsSystem = true,
				Label = StringResource.LabelCertificatePassword,
				Data = MetaDataHandler.EncodePassword(data.CertificatePass)
			});

			g = new MetaDataGroupDTO()
			{
				PropertyName = "Codes",
				IsSystem = true,
				Label = StringResource.LabelActivation,
				Items = new List<MetaDataBaseDTO>()
			};
			p.Items.Add(g);
			g.Items.Add(new MetaDataStringDTO() 
			{
				PropertyName = "CodeA", 
				IsSystem = true, 
				Label = StringResource.LabelPic1, 
				Data = data.CodeA
			});
			g.Items.Add(new MetaDataStringDTO() 
			{ 
				PropertyName = "CodeB", 
				IsSystem = true, 
				Label = StringResource.LabelPic2, 
				Data = data.CodeB 
			});

			g = new MetaDataGroupDTO()
			{
				PropertyName = "Pass",
				IsSystem = true,
				Label = StringResource.LabelPasswords,
				Items = new List<MetaDataBaseDTO>()
			};
			p.Items.Add(g);
			g.Items.Add(new MetaDataPasswordDTO()
			{
				PropertyName = "InitPass",
				IsSystem = true,
				Label = StringResource.LabelInitPassword,
				Data = MetaDataHandler.EncodePassword(data.InitialPassword),
			});
			g.Items.Add(new MetaDataPasswordDTO()
			{
				PropertyName = "Pass",
				IsSystem = true,
				Label = StringResource.LabelNewPassword,
				SecondLabel = StringResource.LabelConfirmPassword,
				Data = MetaDataHandler.EncodePassword(data.Password)
			});

			return p;
		}

		/// <summary>
		/// Copies the top-level fields and then each group that is present. Because groups are
		/// found with FindItem, a page missing a group leaves the matching DTO fields as they were.
		/// </summary>
		private void ReadCommonPage(MetaDataPageDTO pg)
		{
			if (pg == null)
				return;

			var v = pg.GetItem<MetaDataStringDTO>("Number");
			data.Contract.Number = v.Data;
			v = pg.GetItem<MetaDataStringDTO>("Name");
			data.Contract.Description = v.Data;

			// SoftCert/Cert: Cert, Pass
			var g = pg.FindItem<MetaDataGroupDTO>("Cert");
			if (g != null)
				ReadCertGroup(g.Items);

			// SoftCert/Codes: CodeA, CodeB
			g = pg.FindItem<MetaDataGroupDTO>("Codes");
			if (g != null)
				ReadCodesGroup(g.Items);

			// SoftCert/Pass: InitPass, Pass
			g = pg.FindItem<MetaDataGroupDTO>("Pass");
			if (g != null)
				ReadPassGroup(g.Items);
		}

		private void ReadCertPage(MetaDataPageDTO pg)
		{
			if (pg == null)
				return;
			this.ReadCertGroup(pg.Items);
		}

		private void ReadCertGroup(List<MetaDataBaseDTO> items)
		{
			if (items == null)
				return;

			var v = items.GetItem<MetaDataFileUploadDTO>("Cert");
			data.CertificateFileId = v.FileStoreId;

			var p = items.GetItem<MetaDataPasswordDTO>("Pass");
			data.CertificatePass = MetaDataHandler.DecodePassword(p, data.CertificatePass);
		}

		/// <summary>
		/// Unlike ReadCommonPage, this uses GetItem for both groups, so this page is expected to
		/// contain both the Codes and the Pass groups.
		/// </summary>
		private void ReadOtherPage(MetaDataPageDTO pg)
		{
			if (pg == null)
				return;

			// SoftCert/Codes: CodeA, CodeB
			var g = pg.GetItem<MetaDataGroupDTO>("Codes");
			this.ReadCodesGroup(g.Items);

			// SoftCert/Pass: InitPass, Pass
			g = pg.GetItem<MetaDataGroupDTO>("Pass");
			this.ReadPassGroup(g.Items);
		}

		private void ReadCodesGroup(List<MetaDataBaseDTO> items)
		{
			if (items == null)
				return;

			var v = items.GetItem<MetaDataStringDTO>("CodeA");
			data.CodeA = v.Data;
			v = items.GetItem<MetaDataStringDTO>("CodeB");
			data.CodeB = v.Data;
		}

		/// <summary>
		/// InitPass and Pass are each decoded against their own stored value; these are the two
		/// values that ValidateMetaDataPage compares.
		/// </summary>
		private void ReadPassGroup(List<MetaDataBaseDTO> items)
		{
			if (items == null)
				return;

			var p = items.GetItem<MetaDataPasswordDTO>("InitPass");
			data.InitialPassword = MetaDataHandler.DecodePassword(p, data.InitialPassword);
			p = items.GetItem<MetaDataPasswordDTO>("Pass");
			data.Password = MetaDataHandler.DecodePassword(p, data.Password);
		}
	}
}
