/*
 * Handles the metadata pages of a standard EBICS contract on top of EbicsBaseHandler, which
 * receives the same DTO. The wizard itself has only the Common page, whose creation, validation
 * and reading use inherited methods. ReadMetaDataPage also accepts an "Internal" page that carries
 * EBICS state: init state and batch, authentication, encryption and signature versions and keys, a
 * key letter file and key exchange timestamps. Each internal item is looked up with FindItem and
 * applied only when present and non-empty. A partial page therefore updates just the fields it
 * carries.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
  using System;

  using Sellaza.Welletro.Valnerel.DataContracts;
  using Sellaza.Welletro.Valnerel.EntityContracts;
  using Sellaza.Welletro.Valnerel.Implementation.MetaData;
  using Sellaza.Welletro.Valnerel.InternalContracts;

  using XHelper.ServiceContracts;

  internal class EbicsStandardHandler : EbicsBaseHandler
  {
    #region Fields

    /// <summary>
    /// Same object as passed to the base, kept here with its concrete type to reach the properties
    /// only the standard DTO has.
    /// </summary>
    private readonly EbicsStandardContractDTO data;

    #endregion

    #region Construction

    public EbicsStandardHandler(IHelperManager hlpMgr, IEntityProvider ctx, EbicsStandardContractDTO c)
      : base(hlpMgr, ctx, c)
    {
      this.data = c;
    }

    #endregion

    #region Overridings

    internal override MetaDataPageDTO CreateNextMetaDataPage(MetaDataPageDTO currentPage, bool isNew)
    {
      //
      // Step 1 - Construct common page
      //

      if (currentPage == null)
      {
        return this.CreateMetaDataPageCommon();
      }

      //
      // Indicate 'done'.
      // 

      return null;
    }

    internal override void ValidateMetaDataPage(MetaDataPageDTO currentPage)
    {
      // Only the Common page is validated; Internal page values are applied directly in
      // ReadInternalPage.
      if (currentPage.PageName == "Common")
      {
        this.ValidateCommonPage(currentPage);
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

        // CreateNextMetaDataPage here never offers this page, so it is only read when the caller
        // supplies it.
        case "Internal":
          {
            this.ReadInternalPage(pg);
            break;
          }
      }
    }

    private void ReadInternalPage(MetaDataPageDTO pg)
    {
      if (pg == null)
      {
        return;
      }

      var i = MetaDataHandler.FindItem<MetaDataIntDTO>(pg, "PropInitState");
      if (i != null)
      {
        if (i.Data != null)
        {
          // The integer is cast straight to the enum member with the same numeric value.
          this.data.InitState = (EbicsInitStateDTO)i.Data.Value;
        }
      }

      // Text that is not a valid GUID is skipped, keeping the previous InitBatchId; g is reused
      // for the key letter id below.
      MetaDataStringDTO s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "PropInitBatch");
      Guid g;
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        if (Guid.TryParse(s.Data, out g))
        {
          this.data.InitBatchId = g;
        }
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "AuthVersion");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        // Enum.Parse accepts a member name or a numeric string and throws on other text, unlike
        // the GUID fields, which are silently skipped.
        this.data.AuthVersion = (AuthenticationVersionDTO)Enum.Parse(typeof(AuthenticationVersionDTO), s.Data);
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "AuthClientPrivateKey");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        // Key strings are copied verbatim; a blank item cannot clear a stored key.
        this.data.AuthClientPrivateKey = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "AuthClientPublicKey");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.AuthClientPublicKey = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "AuthBankPublicKey");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.AuthBankPublicKey = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "AuthBankPublicKeyHash");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.AuthBankPublicKeyHash = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "CryptoVersion");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.CryptoVersion = (CryptoVersionDTO)Enum.Parse(typeof(CryptoVersionDTO), s.Data);
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "CryptoClientPrivateKey");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.CryptoClientPrivateKey = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "CryptoClientPublicKey");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.CryptoClientPublicKey = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "CryptoBankPublicKey");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.CryptoBankPublicKey = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "CryptoBankPublicKeyHash");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.CryptoBankPublicKeyHash = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "SignVersion");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.SignVersion = (SignatureVersionDTO)Enum.Parse(typeof(SignatureVersionDTO), s.Data);
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "SignClientPrivateKey");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.SignClientPrivateKey = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "SignClientPublicKey");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        this.data.SignClientPublicKey = s.Data;
      }

      s = MetaDataHandler.FindItem<MetaDataStringDTO>(pg, "KeyLetter");
      if (s != null && !string.IsNullOrWhiteSpace(s.Data))
      {
        if (Guid.TryParse(s.Data, out g))
        {
          this.data.KeyLetterFileId = g;
        }
      }

      // Each timestamp is set only when the item holds a value, so a null date leaves the stored
      // time unchanged and this page cannot reset it.
      MetaDataDateTimeDTO d = MetaDataHandler.FindItem<MetaDataDateTimeDTO>(pg, "KeysSentAt");
      if (d != null)
      {
        if (d.Data != null)
        {
          this.data.KeysSentAt = d.Data.Value;
        }
      }

      d = MetaDataHandler.FindItem<MetaDataDateTimeDTO>(pg, "KeysPrintedAt");
      if (d != null)
      {
        if (d.Data != null)
        {
          this.data.KeysPrintedAt = d.Data.Value;
        }
      }

      d = MetaDataHandler.FindItem<MetaDataDateTimeDTO>(pg, "KeysReceivedAt");
      if (d != null)
      {
        if (d.Data != null)
        {
          this.data.KeysReceivedAt = d.Data.Value;
        }
      }

      d = MetaDataHandler.FindItem<MetaDataDateTimeDTO>(pg, "KeysAcceptedAt");
      if (d != null)
      {
        if (d.Data != null)
        {
          this.data.KeysAcceptedAt = d.Data.Value;
        }
      }
    }

    #endregion
  }
}
