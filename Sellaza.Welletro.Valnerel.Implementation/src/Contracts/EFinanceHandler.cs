/*
 * Runs a one-page wizard for an e-finance contract, with every method reading or writing the DTO
 * given to the constructor. CreateNextMetaDataPage builds the "Common" page from the DTO.
 * ValidateMetaDataPage copies name, number and user id back and flags a duplicate contract.
 * ReadMetaDataPage copies every page value, including password and customer kind, into the DTO.
 * FixContract then fills an empty unique number from the stored number and user id. Pages are
 * matched by the name "Common" and items by property name, so these strings must agree between
 * page creation, validation and reading.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Sellaza.Welletro.Valnerel.DataContracts;
  using Sellaza.Welletro.Valnerel.EntityContracts;
  using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
  using Sellaza.Welletro.Valnerel.Implementation.MetaData;
  using Sellaza.Welletro.Valnerel.Implementation.Resources;
  using Sellaza.Welletro.Valnerel.InternalContracts;

  using XHelper.ServiceContracts;

  internal class EFinanceHandler : HandlerBase
  {
    #region Fields

    /// <summary>
    /// Keys of the two radio options; ReadCommonPage compares the selected key with keyPrivate, so
    /// these values tie the built page to how it is read back.
    /// </summary>
    private static readonly Guid keyPrivate = Guid.Parse("a2bc15d1-67cf-436e-b7fd-b81b11d49da1");

    private static readonly Guid keyBusiness = Guid.Parse("e3ef7cb5-2131-42b6-af8f-f1eca239d878");

    /// <summary>
    /// Shared with the caller, so changes made during validation and reading are visible outside
    /// this handler.
    /// </summary>
    private readonly EFinanceContractDTO data;

    #endregion

    #region Construction

    public EFinanceHandler(IHelperManager hlpMgr, IEntityProvider ctx, EFinanceContractDTO c)
      : base(hlpMgr, ctx)
    {
      this.data = c;
    }

    #endregion

    #region Overridings

    /// <param name="isNew">true wenn ein neuer Vertrag (Assistent) angelegt wird.</param>
    internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
    {
      // The wizard has a single page: a null current page starts it with the Common page, and any
      // other page ends it by returning null.
      if (currentPage == null)
      {
        return this.CreateMetaDataPageCommon(isNew);
      }

      return null;
    }

    internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
    {
      if (currentPage.PageName == "Common")
      {
        // Reset on each run so that a page flagged earlier is cleared once its number no longer
        // collides.
        currentPage.HasValidationErrors = false;

        var name = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Name");
        var number = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "Number");
        // The number is optional, so a blank one is stored without a duplicate check.
        if (!string.IsNullOrWhiteSpace(number.Data))
        {
          var userId = MetaDataHandler.GetItem<MetaDataStringDTO>(currentPage, "UserId");

          // Number and user id go into the DTO before IsDuplicate is called, because
          // GetUniqueNumber is called on the same DTO.
          this.data.Contract.Number = number.Data;
          this.data.UserId = userId.Data;

          if (this.IsDuplicate(this.data.Contract.Id, this.data.Contract.BankId, this.data.Contract.Number, this.data.GetUniqueNumber()))
          {
            // Both inputs get the same message so the error shows beside either field.
            number.ValidationError = string.Format(StringResource.ErrorDuplicateContract, this.data.Contract.Number, this.data.Contract.BankId);
            userId.ValidationError = string.Format(StringResource.ErrorDuplicateContract, this.data.Contract.Number, this.data.Contract.BankId);

            currentPage.HasValidationErrors = true;
          }
          else
          {
            // Clearing with an empty string removes a message left from an earlier validation
            // round.
            number.ValidationError = string.Empty;
            userId.ValidationError = string.Empty;
          }
        }
        else
        {
          this.data.Contract.Number = number.Data;
        }

        this.data.Contract.Description = name.Data;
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
          {
            this.ReadCommonPage(pg);
            break;
          }
      }
    }

    #endregion

    #region Implementations

    private MetaDataPageDTO CreateMetaDataPageCommon(bool isNew)
    {
      var retVal = new MetaDataPageDTO { PageName = "Common", Items = new List<MetaDataBaseDTO>() };

      retVal.Items.Add(
        new MetaDataStringDTO
        {
          PropertyName = "Name",
          IsSystem = true,
          IsOptional = true,
          Label = StringResource.LabelDescription,
          Data = this.data.Contract.Description
        });

      // Number is editable only while a new contract is created (isNew true); for an existing
      // contract it is shown read-only.
      retVal.Items.Add(
        new MetaDataStringDTO
        {
          PropertyName = "Number",
          IsSystem = true,
          IsOptional = true,
          IsReadOnly = !isNew,
          Label = StringResource.LabelEFinanceNumber,
          InfoText = StringResource.HintContractOptional,
          Data = this.data.Contract.Number
        });

      // The stored password is sent encoded through EncodePassword; ReadCommonPage reverses this
      // with DecodePassword, which is also given the stored password.
      retVal.Items.Add(
        new MetaDataPasswordDTO
        {
          PropertyName = "Pass",
          IsSystem = true,
          IsOptional = true,
          Label = StringResource.LabelPassword,
          SecondLabel = StringResource.LabelConfirmPassword,
          InfoText = StringResource.HintPasswordOptional,
          DependsOn = new List<string> { "Number" },
          Data = MetaDataHandler.EncodePassword(this.data.Password)
        });

      retVal.Items.Add(
        new MetaDataBaseDTO
        {
          PropertyName = "Hint",
          IsSystem = true,
          Label = StringResource.LabelIfApplicable,
          DependsOn = new List<string> { "Number" }
        });

      retVal.Items.Add(
        new MetaDataStringDTO
        {
          PropertyName = "UserId",
          IsSystem = true,
          IsOptional = true,
          Label = StringResource.LabelUserIdent,
          DependsOn = new List<string> { "Number" },
          Data = this.data.UserId
        });

      // Example: IsPrivateCustomer false selects keyBusiness, so the business radio button starts
      // checked.
      var isSelected = this.data.IsPrivateCustomer ? keyPrivate : keyBusiness;
      var usr = new MetaDataChoiceDTO
                  {
                    PropertyName = "PrivateOrBusiness",
                    IsSystem = true,
                    Label = StringResource.LabelCustomerRelationKind,
                    UseRadioButtons = true,
                    Items = new List<MetaDataChoiceDTO.Item>()
                  };
      retVal.Items.Add(usr);

      usr.Items.Add(new MetaDataChoiceDTO.Item { Key = keyPrivate, Name = StringResource.TextPrivateCustomer });
      usr.Items.Add(new MetaDataChoiceDTO.Item { Key = keyBusiness, Name = StringResource.TextBusinessCustomer });

      // Both Data and the item's IsSelected flag are set for the preselected option.
      usr.Data = usr.Items.FirstOrDefault(it => it.Key == isSelected);
      if (usr.Data != null)
      {
        usr.Data.IsSelected = true;
      }

      return retVal;
    }

    private void ReadCommonPage(MetaDataPageDTO pg)
    {
      if (pg == null)
      {
        return;
      }

      // Fixed fields are fetched with GetItem, while the choice below uses FindItem and is skipped
      // when absent, leaving IsPrivateCustomer unchanged.
      var s = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Name");
      this.data.Contract.Description = s.Data;

      s = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "Number");
      this.data.Contract.Number = s.Data;

      var p = MetaDataHandler.GetItem<MetaDataPasswordDTO>(pg, "Pass");
      this.data.Password = MetaDataHandler.DecodePassword(p, this.data.Password);

      s = MetaDataHandler.GetItem<MetaDataStringDTO>(pg, "UserId");
      this.data.UserId = s.Data;

      var m = MetaDataHandler.FindItem<MetaDataChoiceDTO>(pg, "PrivateOrBusiness");
      if (m != null)
      {
        // A page without a selection counts as a private customer.
        if (m.Data == null)
        {
          this.data.IsPrivateCustomer = true;
        }
        else
        {
          this.data.IsPrivateCustomer = m.Data.Key == keyPrivate;
        }
      }
    }

    /// <summary>
    /// Returns true only when it wrote UniqueNumber, that is when it was blank; an existing value
    /// is never overwritten. Example: number "123" with user id "abc" gives "123#abc", and without
    /// a user id just "123".
    /// </summary>
    internal override bool FixContract(IContract c)
    {
      if (c == null)
      {
        return false;
      }

      // Set unique number if not set.
      if (string.IsNullOrWhiteSpace(c.UniqueNumber))
      {
        if (!string.IsNullOrWhiteSpace(this.data.UserId))
        {
          c.UniqueNumber = string.Format("{0}#{1}", this.data.Contract.Number, this.data.UserId);
        }
        else
        {
          c.UniqueNumber = this.data.Contract.Number;
        }

        return true;
      }

      return false;
    }

    #endregion
  }
}
