/*
 * Builds, validates and reads back the one "Common" metadata page for editing a
 * DataLinkContractDTO. The page holds a description, a user id and a "Cert" group with a .p12 file
 * upload, a save-password flag and a password. CreateNextMetaDataPage fills the page from the DTO
 * in data. ValidateMetaDataPage copies the description and user id into that DTO and flags
 * duplicate contracts and certificate files that cannot be found. ReadMetaDataPage writes all
 * entered values back into the DTO, and FixContract later uses the stored user id to fill a blank
 * unique number.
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
using System;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
	internal class DataLinkHandler : HandlerBase
	{
		/// <summary>
		/// Contract DTO given at construction; validation and the Read methods write edited values
		/// into this object.
		/// </summary>
		private readonly DataLinkContractDTO data;

		public DataLinkHandler(IHelperManager hlpMgr, IEntityProvider ctx,
			DataLinkContractDTO c)
			: base(hlpMgr, ctx)
		{
			data = c;
		}

		/// <summary>
		/// A null current page yields the Common page; any other page yields null, so only one page
		/// is ever produced.
		/// </summary>
		internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
		{
			if(currentPage == null)
			{
				return CreateMetaDataPageCommon();
			}
			else
			{
				return null;
			}
		}

		internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
		{
			if("Common".Equals(currentPage.PageName))
			{
				// Reset first so each check below can only set the flag; one check passing never
				// clears an error found by another.
				currentPage.HasValidationErrors = false;

				var aName = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
				data.Contract.Description = aName.Data;

				// Looks up "UseriD" with FindItem, which may yield null, then falls back to
				// GetItem on "UserId", the name CreateMetaDataPageCommon gives the field.
				var aUserId = MetaDataHandler.FindItem<MetaDataStringDTO>(currentPage, "UseriD");
				if(aUserId == null)
				{
					aUserId = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "UserId");
				}

				// A blank user id skips the duplicate check and clears the error, and data.UserId
				// keeps its previous value in that case.
				if(!string.IsNullOrWhiteSpace(aUserId.Data))
				{
					data.UserId = aUserId.Data;

					// The duplicate test uses contract id, bank id, number and
					// data.GetUniqueNumber(); a hit formats the message with the user id and bank
					// id.
					if(IsDuplicate(data.Contract.Id, data.Contract.BankId, data.Contract.Number,
						    data.GetUniqueNumber()))
					{
						currentPage.HasValidationErrors = true;
						aUserId.ValidationError =
							string.Format(StringResource.ErrorDuplicateContract, data.UserId, data.Contract.BankId);
					}
					else
					{
						aUserId.ValidationError = string.Empty;
					}
				}
				else
				{
					aUserId.ValidationError = string.Empty;
				}

				var aCredentials = MetaDataHandler.GetItem<MetaDataFileDTO>(
					MetaDataHandler.GetItem<MetaDataGroupDTO>(currentPage, "Cert"), "Cert");

				// The certificate counts as present only if FileReferenceProvider finds a file for
				// the upload's FileStoreId; a null result marks the page invalid.
				var cert = _ctx.FileReferenceProvider.Find(aCredentials.FileStoreId);
				if(cert == null)
				{
					aCredentials.ValidationError = StringResource.ErrorNoCertificate;
					currentPage.HasValidationErrors = true;
				}
				else
				{
					aCredentials.ValidationError = string.Empty;
				}
			}
		}

		internal override void ReadMetaDataPage(MetaDataPageDTO pg)
		{
			if(pg == null)
			{
				return;
			}

			// Page names other than Common and Cert are ignored; a Cert page is read as a flat
			// item list, the same way as the nested group.
			switch(pg.PageName)
			{
				case "Common":
					ReadCommonPage(pg);
					break;

				case "Cert":
					ReadCertPage(pg);
					break;
			}
		}

		private MetaDataPageDTO CreateMetaDataPageCommon()
		{
			var p = new MetaDataPageDTO
			{
				PageName = "Common",
				Title = StringResource.TitleCommon,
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

			p.Items.Add(new MetaDataStringDTO
			{
				PropertyName = "UserId",
				IsSystem = true,
				Label = StringResource.LabelElleliaUser,
				Data = data.UserId
			});

			var g = new MetaDataGroupDTO
			{
				PropertyName = "Cert",
				Label = StringResource.TitleCertificate,
				Items = new List<MetaDataBaseDTO>()
			};

			p.Items.Add(g);

			// The upload is locked, filtered to "*.p12", and prefilled with the stored certificate
			// file id.
			g.Items.Add(new MetaDataFileUploadDTO()
			{
				PropertyName = "Cert",
				IsSystem = true,
				IsLocked = true,
				Label = StringResource.LabelCertificate,
				Extensions = new Dictionary<string, string>
				{
					{StringResource.ExtCertificates, "*.p12"}
				},
				FileStoreId = data.CertificateFileId
			});

			// SavePass starts checked when a non-blank password is already stored; ReadCertGroup
			// decides on this flag whether to keep a password.
			g.Items.Add(new MetaDataBoolDTO()
			{
				PropertyName = "SavePass",
				IsSystem = true,
				Label = StringResource.LabelStorePassword,
				InfoText = StringResource.HintCredentials,
				DependsOn = new List<string> {"Cert"},
				Data = !string.IsNullOrWhiteSpace(data.CertificatePass)
			});

			// The stored password is passed through EncodePassword before display; DependsOn ties
			// the field to SavePass.
			g.Items.Add(new MetaDataPasswordDTO()
			{
				PropertyName = "Pass",
				IsSystem = true,
				Label = StringResource.LabelPasswordPin,
				DependsOn = new List<string> {"SavePass"},
				Data = MetaDataHandler.EncodePassword(data.CertificatePass)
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

			var aUserId = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "UseriD");
			if(aUserId == null)
			{
				aUserId = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "UserId");
			}

			data.UserId = aUserId.Data;

			// The Cert group is optional on this page; when it is absent, certificate file id and
			// password stay unchanged.
			var g = MetaDataHandler.FindItem<MetaDataGroupDTO>(pg, "Cert");
			if(g != null)
			{
				ReadCertGroup(g.Items);
			}
		}

		private void ReadCertPage(MetaDataPageDTO pg)
		{
			if(pg == null)
			{
				return;
			}

			ReadCertGroup(pg.Items);
		}

		private void ReadCertGroup(List<MetaDataBaseDTO> items)
		{
			if(items == null)
			{
				return;
			}

			var aCert = MetaDataHandler.GetItem<MetaDataFileUploadDTO>(items, "Cert");
			data.CertificateFileId = aCert.FileStoreId;

			var aSavePass = MetaDataHandler.GetItem<MetaDataBoolDTO>(items, "SavePass");
			// Data is nullable, and both null and false clear the stored password. When it is
			// true, DecodePassword gets the item and the previous password.
			if(aSavePass.Data != null && aSavePass.Data.Value)
			{
				var aPass = MetaDataHandler.GetItem<MetaDataPasswordDTO>(items, "Pass");
				data.CertificatePass = MetaDataHandler.DecodePassword(aPass, data.CertificatePass);
			}
			else
			{
				data.CertificatePass = string.Empty;
			}
		}

		/// <summary>
		/// Returns true only when it changed the contract. A blank or whitespace UniqueNumber is
		/// filled from data.UserId, while a null contract or an existing value returns false.
		/// </summary>
		internal override bool FixContract(IContract c)
		{
			if(c == null)
			{
				return false;
			}

			if(string.IsNullOrWhiteSpace(c.UniqueNumber))
			{
				c.UniqueNumber = data.UserId;
				return true;
			}

			return false;
		}
	}
}
