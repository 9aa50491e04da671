/*
 * Answers configuration lookups for bank communication: which partners exist, which protocols and
 * authentication modes each one offers, which sessions a contract type supports, and the display
 * names, groups and EBICS endpoints used with them. Partner queries go through LoadInsitutesTable.
 * It reads the KommPartner ini file on a background task while the bank master data initialises,
 * then merges ini entries, fixed entries and master-data additions. GetPartnerList and
 * ReturnPartner sort these institutes and fold entries that share a partner id into one
 * PartnerDTO, adding one protocol per entry through AddPartnerAuthMode. Nothing is cached, so each
 * partner query reloads both sources.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Threading.Tasks;

  using Sellaza.Welletro.Valnerel.Implementation.Data;
  using Sellaza.Welletro.Valnerel.Implementation.Converters;
  using Sellaza.Welletro.Valnerel.DataContracts;
  using Sellaza.Welletro.Valnerel.Implementation.Resources;

  using XHelper.ServiceContracts;

  /// <summary>
  ///   Encapsulates the access to the KommPartner file and the bank master data
  /// </summary>
  internal class ConfigProvider : IDisposable, IConfigProvider
  {
    #region Private Fields

    /// <summary>
    /// Local object of helper
    /// </summary>
    private readonly IHelperManager _helperManager = null;

    /// <summary>
    ///   Flag: Has Dispose already been called?
    /// </summary>
    private bool disposed = false;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigProvider"/> class.
    /// </summary>
    /// <param name="helperManager">Helper manager object</param>
    public ConfigProvider(IHelperManager helperManager)
    {
      // The helper manager is kept for the object's whole lifetime. It supplies the app setting
      // that locates the KommPartner file, and it is passed to the ini reader and the bank master
      // data object that every load creates.
      this._helperManager = helperManager;
    }

    #region Dispose

    /// <summary>
    ///  Public implementation of Dispose pattern callable by consumers.
    /// </summary>
    public void Dispose()
    {
      // Dispose(true) does the work. Suppressing finalization afterwards stops the finalizer from
      // running a second Dispose(false) on an object that is already disposed.
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Destructor
    /// </summary>
    ~ConfigProvider()
    {
      // The finalizer path passes false, so only non-managed cleanup would apply; it reaches the
      // same flag check as the explicit path.
      this.Dispose(false);
    }

    /// <summary>
    /// Protected implementation of Dispose pattern.
    /// </summary>
    /// <param name="disposing">True if managed objects should be disposed, false otherwise</param>
    protected virtual void Dispose(bool disposing)
    {
      // The flag turns repeated calls into no-ops. The first call sets the flag, and nothing else
      // runs in this method.
      if (this.disposed)
      {
        return;
      }

      this.disposed = true;
    }

    #endregion


    /// <summary>
    /// Maps a contract type and a requested auth mode to a fully described AuthenticationMethodDTO,
    /// with a resource display name and flags for hardware token, personal data and keys. Some
    /// contract types ignore authMode and always return one method; others switch on it. An
    /// unaccepted mode reaches a break and then the ArgumentException after the outer switch. An
    /// unknown contract type throws its own ArgumentException from the default branch.
    /// </summary>
    public AuthenticationMethodDTO GetAuthMethodByType(ContractTypeDTO contractType, AuthModeDTO authMode, string bankId)
    {
      switch (contractType)
      {
        // authMode is not consulted here: any requested mode yields key-file authentication, which
        // has keys and needs neither personal data nor a hardware token.
        case ContractTypeDTO.InterSystem:
          return new AuthenticationMethodDTO
          {
            Type = AuthModeDTO.KeyFile,
            Name = StringResource.AuthIntersys,
            NeedsHardwareToken = false,
            NeedsPersonalData = false,
            HasKeys = true,
          };

        // Also fixed: any authMode yields the soft-certificate method, which has keys and needs no
        // personal data.
        case ContractTypeDTO.Alvier:
          return new AuthenticationMethodDTO
          {
            Type = AuthModeDTO.NetSoftCert,
            Name = StringResource.AuthSoftCert,
            NeedsHardwareToken = false,
            NeedsPersonalData = false,
            HasKeys = true
          };

        // Only two modes are matched explicitly. Every other authMode, including ones this
        // contract type is never offered with, falls through to the mTAN result below instead of
        // throwing.
        case ContractTypeDTO.EvvizaNet:
          switch (authMode)
          {
            case AuthModeDTO.HardwareTokenNotConnected:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.HardwareTokenNotConnected,
                Name = StringResource.AuthHardwareTokenNotConnected,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.Matrix:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.Matrix,
                Name = StringResource.AuthMatrix,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };
          }

          // Fallback for this contract type. HasKeys is true here, while the mTAN results returned
          // for the other contract types report false.
          return new AuthenticationMethodDTO
          {
            Type = AuthModeDTO.MTan,
            Name = StringResource.AuthMTan,
            NeedsHardwareToken = false,
            NeedsPersonalData = true,
            HasKeys = true
          };

        // Five modes are accepted, and the Sentinel mode is the only one of them that sets
        // NeedsHardwareToken. Any other mode leaves the inner switch and reaches the break below,
        // so the method throws the unknown-auth-method exception.
        case ContractTypeDTO.MiroTroBanking:
          switch (authMode)
          {
            case AuthModeDTO.Sentinel:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.Sentinel,
                Name = StringResource.AuthSentinel,
                NeedsHardwareToken = true,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.Matrix:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.Matrix,
                Name = StringResource.AuthMatrix,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            // EMatrix differs from plain Matrix only in its display name and in HasKeys being
            // true.
            case AuthModeDTO.EMatrix:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.EMatrix,
                Name = StringResource.AuthEMatrix,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = true
              };

            case AuthModeDTO.MTan:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.MTan,
                Name = StringResource.AuthMTan,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            // The certificate method needs no personal data and no hardware token. Together with
            // EMatrix, it is one of the two keyed modes accepted for this contract type.
            case AuthModeDTO.NetSoftCert:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.NetSoftCert,
                Name = StringResource.AuthCertificate,
                NeedsHardwareToken = false,
                NeedsPersonalData = false,
                HasKeys = true
              };
          }

          // Reached only when authMode matched no inner case. Control continues to the throw after
          // the outer switch.
          break;

        // Six modes are listed, but Sentinel breaks at once, so requesting it throws exactly like
        // a mode that is not listed.
        case ContractTypeDTO.Finnova:
          switch (authMode)
          {
            case AuthModeDTO.Sentinel:
              break;

            // This case and the MTan case below use display names specific to this contract type,
            // not the shared texts. AddPartnerAuthMode puts the same disconnected-token name in
            // its mode dictionary.
            case AuthModeDTO.HardwareTokenNotConnected:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.HardwareTokenNotConnected,
                Name = StringResource.AuthHardwareTokenNotConnectedFinnova,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.Matrix:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.Matrix,
                Name = StringResource.AuthMatrix,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.MTan:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.MTan,
                Name = StringResource.AuthMTanSms,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.PhotoTan:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.PhotoTan,
                Name = StringResource.AuthPhotoTan,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.NetSoftCert:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.NetSoftCert,
                Name = StringResource.AuthCertificate,
                NeedsHardwareToken = false,
                NeedsPersonalData = false,
                HasKeys = true
              };
          }

          break;

        // Both variants share one display name, need no personal data or hardware token and report
        // no keys; only Type tells them apart. AddPartnerAuthMode offers EbicsTest for Bc 8705 and
        // Ebics for every other Bc.
        case ContractTypeDTO.Ebics:
          switch (authMode)
          {
            case AuthModeDTO.Ebics:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.Ebics,
                Name = StringResource.AuthEbics,
                NeedsHardwareToken = false,
                NeedsPersonalData = false,
                HasKeys = false
              };

            case AuthModeDTO.EbicsTest:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.EbicsTest,
                Name = StringResource.AuthEbics,
                NeedsHardwareToken = false,
                NeedsPersonalData = false,
                HasKeys = false
              };
          }

          break;

        // Accepts the connected (Sentinel) and disconnected hardware-token modes only.
        // AddPartnerAuthMode has no case for this contract type, so partners built in this class
        // list no protocol for it.
        case ContractTypeDTO.BriritorOfx:
          switch (authMode)
          {
            case AuthModeDTO.Sentinel:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.Sentinel,
                Name = StringResource.AuthHardwareTokenConnected,
                NeedsHardwareToken = true,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.HardwareTokenNotConnected:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.HardwareTokenNotConnected,
                Name = StringResource.AuthHardwareTokenNotConnected,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };
          }

          break;

        // Fixed result: the disconnected hardware token, whatever authMode was passed.
        case ContractTypeDTO.EFinance:
          return new AuthenticationMethodDTO
          {
            Type = AuthModeDTO.HardwareTokenNotConnected,
            Name = StringResource.AuthHardwareTokenNotConnected,
            NeedsHardwareToken = false,
            NeedsPersonalData = true,
            HasKeys = false
          };

        // AddPartnerAuthMode offers only the certificate mode for this contract type; the
        // connected-token mode is still accepted when it is requested directly.
        case ContractTypeDTO.DataLink:
          switch (authMode)
          {
            case AuthModeDTO.NetSoftCert:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.NetSoftCert,
                Name = StringResource.AuthCertificate,
                NeedsHardwareToken = false,
                NeedsPersonalData = false,
                HasKeys = true
              };

            case AuthModeDTO.Sentinel:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.Sentinel,
                Name = StringResource.AuthHardwareTokenConnected,
                NeedsHardwareToken = true,
                NeedsPersonalData = true,
                HasKeys = false
              };
          }

          break;

        // The certificate is offered by AddPartnerAuthMode only for ini entries flagged "Y", and
        // mTAN is always offered. Matrix is accepted here as well.
        case ContractTypeDTO.Onba:
          switch (authMode)
          {
            case AuthModeDTO.Matrix:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.Matrix,
                Name = StringResource.AuthMatrix,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.MTan:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.MTan,
                Name = StringResource.AuthMTan,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.NetSoftCert:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.NetSoftCert,
                Name = StringResource.AuthCertificate,
                NeedsHardwareToken = false,
                NeedsPersonalData = false,
                HasKeys = true
              };
          }

          break;

        // Two modes are accepted. The disconnected-token method uses a display name specific to
        // this contract type, matching the one AddPartnerAuthMode offers.
        case ContractTypeDTO.DirectNet:
          switch (authMode)
          {
            case AuthModeDTO.MTan:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.MTan,
                Name = StringResource.AuthMTan,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.HardwareTokenNotConnected:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.HardwareTokenNotConnected,
                Name = StringResource.AuthHardwareTokenNotConnectedDirectNet,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };
          }

          break;

        // Fixed Matrix result for any authMode.
        case ContractTypeDTO.CyberIbis:
          return new AuthenticationMethodDTO
          {
            Type = AuthModeDTO.Matrix,
            Name = StringResource.AuthMatrix,
            NeedsHardwareToken = false,
            NeedsPersonalData = true,
            HasKeys = false
          };

        // Fixed mTAN result for any authMode.
        case ContractTypeDTO.Avaloq:
          return new AuthenticationMethodDTO
          {
            Type = AuthModeDTO.MTan,
            Name = StringResource.AuthMTan,
            NeedsHardwareToken = false,
            NeedsPersonalData = true,
            HasKeys = false
          };

        // Fixed result for any authMode: a persistent key file, with keys and without personal
        // data.
        case ContractTypeDTO.Sbs5:
          return new AuthenticationMethodDTO
          {
            Type = AuthModeDTO.KeyFilePersistent,
            Name = StringResource.AuthKeyFilePersistent,
            NeedsHardwareToken = false,
            NeedsPersonalData = false,
            HasKeys = true
          };

        case ContractTypeDTO.Alsaria:
          // Alsaria accepts only Matrix, shown under the cross-off-list name. Any other mode throws
          // after the switch.
          if (authMode == AuthModeDTO.Matrix)
          {
            return new AuthenticationMethodDTO
            {
              Type = AuthModeDTO.Matrix,
              Name = StringResource.AuthCrossOffList,
              NeedsHardwareToken = false,
              NeedsPersonalData = true,
              HasKeys = false
            };
          }

          break;

        // Certificate or user id and password, the same two modes AddPartnerAuthMode offers for
        // this contract type.
        case ContractTypeDTO.Paynet:
          switch (authMode)
          {
            case AuthModeDTO.NetSoftCert:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.NetSoftCert,
                Name = StringResource.AuthCertificate,
                NeedsHardwareToken = false,
                NeedsPersonalData = false,
                HasKeys = true
              };

            case AuthModeDTO.UserIdPass:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.UserIdPass,
                Name = StringResource.AuthUserIdPass,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };
          }

          break;

        // Both accepted modes use display names specific to this contract type, the same names
        // AddPartnerAuthMode puts in the partner's mode dictionary.
        case ContractTypeDTO.Sobaco:
          switch (authMode)
          {
            case AuthModeDTO.MTan:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.MTan,
                Name = StringResource.AuthMTanSobaco,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };

            case AuthModeDTO.HardwareTokenNotConnected:
              return new AuthenticationMethodDTO
              {
                Type = AuthModeDTO.HardwareTokenNotConnected,
                Name = StringResource.AuthHardwareTokenNotConnectedSobaco,
                NeedsHardwareToken = false,
                NeedsPersonalData = true,
                HasKeys = false
              };
          }

          break;

        // Only user id and password are accepted; any other mode reaches the throw below.
        case ContractTypeDTO.YellowBill:
          if (authMode == AuthModeDTO.UserIdPass)
          {
            return new AuthenticationMethodDTO
            {
              Type = AuthModeDTO.UserIdPass,
              Name = StringResource.AuthUserIdPass,
              NeedsHardwareToken = false,
              NeedsPersonalData = true,
              HasKeys = false
            };
          }

          break;

        // Any contract type without a case here is rejected with the unknown-contract-type
        // message, formatted with the enum value.
        default:
          throw new ArgumentException(string.Format(StringResource.ErrorUnknownContractType, contractType));
      }

      // Reached only through a break, that is, a known contract type combined with a mode it does
      // not accept. The message receives authMode as argument 0 and contractType as argument 1.
      throw new ArgumentException(string.Format(StringResource.ErrorUnknownAuthMethod, authMode, contractType));
    }

    /// <summary>
    /// Get Hardware Token
    /// </summary>
    /// <param name="m">Auth Mode</param>
    /// <param name="bankId">Bank ID</param>
    /// <returns>Hardware Token or null if not found</returns>
    public HardwareTokenDTO GetHardwareToken(AuthenticationMethodDTO m, string bankId)
    {
      return null;
    }

    /// <summary>
    /// Gets a list of items to display, the list consists of instances of <see cref="PartnerDTO"/>.
    /// </summary>
    /// <returns>Partner list</returns>
    public async Task<List<PartnerDTO>> GetPartnerList()
    {
      // Every call reloads the ini file and the bank master data, so repeated calls see changes to
      // either source and repeat the full load cost.
      var allBanks = await this.LoadInsitutesTable();

      var partnerList = new List<PartnerDTO>();

      // partner holds the group being built. It is added to partnerList only when an entry with a
      // different id starts the next group, and the last group is added after the loop.
      PartnerDTO partner = null;
      // Sorting by Bc, then Bic, places entries with equal ids next to each other, which the
      // comparison with the previous partner depends on. A null Bc sorts first. OrderBy is stable,
      // so ties keep load order (ini entries before fixed ones), and the first entry of each group
      // supplies the partner's name, city and Bic.
      foreach (var b in allBanks.OrderBy(b => b.Bc).ThenBy(b => b.Bic))
      {
        var bankId = b.Bic;
        // The id is the Bc as text when Bc is set and non-zero, otherwise the Bic. For example, Bc
        // 761 gives "761", while Bc null (a non-numeric ini value) or Bc 0 keeps the Bic as the
        // id.
        if (b.Bc != null && b.Bc != 0)
        {
          bankId = b.Bc.ToString();
        }

        // A changed id closes the previous group. Two entries with Bc 761, one from the ini file
        // and one from the fixed entries, therefore become one partner with two protocols.
        if (partner == null || partner.Id != bankId)
        {
          if (partner != null)
          {
            partnerList.Add(partner);
          }

          // ClearingNumber is -1 when Bc is null, 9000 when Bc is 1, and otherwise Bc itself; for
          // example, Bc 4835 gives 4835 and Bc 1 gives 9000.
          partner = new PartnerDTO
          {
            Id = bankId,
            Bic = b.Bic,
            City = b.City,
            ClearingNumber = b.Bc.HasValue ? (b.Bc == 1 ? 9000 : b.Bc.Value) : -1,
            Name = b.Name,
            Protocols = null
          };
        }

        // Protocols is null in the initializer and is created here on the group's first entry, so
        // AddPartnerAuthMode always has a list to add to.
        if (partner.Protocols == null)
        {
          partner.Protocols = new List<PartnerProtocolDTO>();
        }

        // Adds at most one protocol per institute entry, so a partner has as many protocols as it
        // has entries whose protocol has a case there.
        this.AddPartnerAuthMode(b, partner);
      }

      // Adds the group still open when the loop ends.
      partnerList.Add(partner);

      return partnerList;
    }

    /// <summary>
    /// Load InstitutesTable
    /// </summary>
    /// <returns>Instition table as a list</returns>
    private async Task<List<Institute>> LoadInsitutesTable()
    {
      // The ini file is read on a thread-pool task while the bank master data initializes on this
      // path, so both loads overlap. A missing "VALNERELResourceDir" setting faults this task, and the
      // await below rethrows that exception.
      var iniTask = Task.Run(async () =>
        {
          var markerObj = this._helperManager.ConfigManager.AppSettings["VALNERELResourceDir"];
          if (markerObj == null)
          {
            throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL ResourceDir"));
          }

          // The setting is used as a directory, and Path.Combine appends the fixed file name to
          // it.
          var dirName = markerObj.ToString();

          var iniReader = new IniReader(this._helperManager, Path.Combine(dirName, @"KommPartner.txt"));
          // ReadData is awaited before the reader is returned, because ReadKommPartnerIni and
          // LoadInstitutesFromIni only query values through GetValue.
          await iniReader.ReadData();

          return iniReader;
        });

      // Init is awaited before any lookup, because UseBankenstammData and the master-data
      // additions below both use this object.
      var bankenstamm = new SixBankenstamm(this._helperManager);
      await bankenstamm.Init();

      // Awaiting WhenAll on the single task waits for the ini load and rethrows its exception if
      // it faulted, so the Result read on the next line runs only after successful completion and
      // does not block.
      await Task.WhenAll(iniTask);
      // ini entries come first in the list, grouped by contract type in enum order.
      var institutes = this.ReadKommPartnerIni(bankenstamm, iniTask.Result);

      // Order of additions: ini entries, the fixed entries, the entry with Bc 3, then the master
      // data's own additions. Both sorting callers sort stably, so this order decides which entry
      // supplies a partner's details when Bc and Bic tie.
      this.AddInterSystemInstitutes(institutes, bankenstamm);
      this.AddPaynetInstitutes(institutes, bankenstamm);
      this.AddSellazaRaiffeisenEntries(institutes, bankenstamm);

      return institutes;
    }

    /// <summary>
    /// Add Partner Auth Mode
    /// </summary>
    /// <param name="bank">Data object</param>
    /// <param name="targetPartner">Partner object</param>
    private void AddPartnerAuthMode(Institute bank, PartnerDTO targetPartner)
    {
      // Protocol holds a ContractTypeDTO value stored as int, set in LoadInstitutesFromIni or in
      // the fixed-entry methods; casting it back selects the case. Each case adds exactly one
      // PartnerProtocolDTO, and a protocol with no case adds nothing, leaving the partner's list
      // as it was.
      var protocolCode = (ContractTypeDTO)bank.Protocol;

      // at the moment we are handling the list of authModes on our own because all authmodes are common in kommpartner.txt
      // and with the contracttype we can not distinguish them - this should be done but later...
      var authModes = new Dictionary<AuthModeDTO, string>();

      // authModes maps each offered mode to its display text. Dictionary.Add throws on a duplicate
      // key, so each case must add distinct modes, which every case below does.
      switch (protocolCode)
      {
        case ContractTypeDTO.InterSystem:
          authModes.Add(AuthModeDTO.KeyFile, StringResource.AuthIntersys);
          // The protocol's display name depends on Bc: 4835 and 5881 share one name, 9000 has its
          // own, and every other Bc uses the default. The fixed entry with Bic "1" carries Bc
          // 9000, so it gets the 9000 name.
          switch (bank.Bc)
          {
            case 4835:
            case 5881:
              targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractIntersys4835, AuthModes = authModes });
              break;
            case 9000:
              targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractIntersys9000, AuthModes = authModes });
              break;
            default:
              targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractIntersysDefault, AuthModes = authModes });
              break;
          }

          break;

        case ContractTypeDTO.Sbs5:
          // A single mode, the persistent key file, which GetAuthMethodByType also returns for
          // this contract type whatever mode is asked for.
          authModes.Add(AuthModeDTO.KeyFilePersistent, StringResource.AuthKeyFilePersistent);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractSbs5Default, AuthModes = authModes });
          break;

        case ContractTypeDTO.Alvier:
          authModes.Add(AuthModeDTO.NetSoftCert, StringResource.AuthSoftCert);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractAlvierDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.Onba:
          // LoadInstitutesFromIni normalises Certificate to exactly "Y" or "N", so an exact
          // comparison is enough. Flagged entries get the soft certificate ahead of mTAN;
          // unflagged ones get mTAN only.
          if (bank.Certificate == "Y")
          {
            authModes.Add(AuthModeDTO.NetSoftCert, StringResource.AuthSoftCert);
          }

          authModes.Add(AuthModeDTO.MTan, StringResource.AuthMTan);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractOnbaDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.YellowBill:
          authModes.Add(AuthModeDTO.UserIdPass, StringResource.AuthUserIdPass);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractYellowBillDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.Paynet:
          // Two modes are added in this order, which is also the insertion order the dictionary is
          // built in.
          authModes.Add(AuthModeDTO.NetSoftCert, StringResource.AuthSoftCert);
          authModes.Add(AuthModeDTO.UserIdPass, StringResource.AuthUserIdPass);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractPaynetDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.Ebics:
          // Bc 8705 gets the test variant instead of the regular one. GetSessionList, GetEbicsUrl
          // and GetEbicsHostId also treat 8705 specially.
          if (bank.Bc == 8705)
          {
            authModes.Add(AuthModeDTO.EbicsTest, StringResource.AuthEbics);
          }
          else
          {
            authModes.Add(AuthModeDTO.Ebics, StringResource.AuthEbics);
          }

          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractEbicsDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.EFinance:
          // A single mode; GetAuthMethodByType returns this disconnected-token method for this
          // contract type whatever mode is requested.
          authModes.Add(AuthModeDTO.HardwareTokenNotConnected, StringResource.AuthHardwareTokenNotConnected);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractEFinanceDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.DirectNet:
          // The disconnected token uses the display name specific to this contract type, the same
          // text GetAuthMethodByType returns for it.
          authModes.Add(AuthModeDTO.HardwareTokenNotConnected, StringResource.AuthHardwareTokenNotConnectedDirectNet);
          authModes.Add(AuthModeDTO.MTan, StringResource.AuthMTan);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractDirectNetDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.MiroTroBanking:
          // Four modes are offered, while GetAuthMethodByType also accepts Sentinel for this
          // contract type.
          authModes.Add(AuthModeDTO.Matrix, StringResource.AuthMatrix);
          authModes.Add(AuthModeDTO.EMatrix, StringResource.AuthEMatrix);
          authModes.Add(AuthModeDTO.MTan, StringResource.AuthMTan);
          authModes.Add(AuthModeDTO.NetSoftCert, StringResource.AuthSoftCert);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractMiroTroBankingDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.Finnova:
          // Bc 8401 offers only the soft certificate. Every other Bc offers PhotoTan, MTan, the
          // disconnected token and Matrix, plus the soft certificate unless Bc is 787. For
          // example, Bc 787 ends up with four modes and any other non-8401 Bc with five.
          switch (bank.Bc)
          {
            case 8401:
              authModes.Add(AuthModeDTO.NetSoftCert, StringResource.AuthSoftCert);
              break;

            default:
              authModes.Add(AuthModeDTO.PhotoTan, StringResource.AuthPhotoTan);
              authModes.Add(AuthModeDTO.MTan, StringResource.AuthMTan);
              if (bank.Bc != 787)
              {
                authModes.Add(AuthModeDTO.NetSoftCert, StringResource.AuthSoftCert);
              }

              authModes.Add(AuthModeDTO.HardwareTokenNotConnected, StringResource.AuthHardwareTokenNotConnectedFinnova);
              authModes.Add(AuthModeDTO.Matrix, StringResource.AuthMatrix);
              break;
          }

          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractFinnovaDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.CyberIbis:
          authModes.Add(AuthModeDTO.Matrix, StringResource.AuthMatrix);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractCyberIbisDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.Avaloq:
          authModes.Add(AuthModeDTO.MTan, StringResource.AuthMTan);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractAvaloqDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.Sobaco:
          authModes.Add(AuthModeDTO.MTan, StringResource.AuthMTanSobaco);
          authModes.Add(AuthModeDTO.HardwareTokenNotConnected, StringResource.AuthHardwareTokenNotConnectedSobaco);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractSobacoDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.EvvizaNet:
          // Three modes; GetAuthMethodByType returns mTAN for any mode other than the disconnected
          // token and Matrix for this contract type.
          authModes.Add(AuthModeDTO.MTan, StringResource.AuthMTan);
          authModes.Add(AuthModeDTO.HardwareTokenNotConnected, StringResource.AuthHardwareTokenNotConnected);
          authModes.Add(AuthModeDTO.Matrix, StringResource.AuthMatrix);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractEvvizaNetDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.DataLink:
          authModes.Add(AuthModeDTO.NetSoftCert, StringResource.AuthSoftCert); // WA-303756 - for DataLink only Certificate is available
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractDataLinkDefault, AuthModes = authModes });
          break;

        case ContractTypeDTO.Alsaria:
          // Matrix is listed under the cross-off-list text, the same name GetAuthMethodByType
          // returns for this contract type.
          authModes.Add(AuthModeDTO.Matrix, StringResource.AuthCrossOffList);
          targetPartner.Protocols.Add(new PartnerProtocolDTO { Type = protocolCode, Name = StringResource.ContractAlsariaDefault, AuthModes = authModes });
          break;
      }
    }

    /// <summary>
    /// Read data from 'Komm' ini file
    /// </summary>
    /// <param name="bankenstamm">Bankenstamm object</param>
    /// <param name="iniReader">Ini file reader</param>
    /// <returns>Returns a list with bank objects</returns>
    private List<Institute> ReadKommPartnerIni(SixBankenstamm bankenstamm, IniReader iniReader)
    {
      // Walks every ContractTypeDTO value in enum order and loads the matching family of ini
      // sections, so retList holds entries grouped by contract type in that order.
      var retList = new List<Institute>();

      var iniSectionName = string.Empty;
      foreach (ContractTypeDTO sc in Enum.GetValues(typeof(ContractTypeDTO)))
      {
        switch (sc)
        {
          // These types have no ini section: "-" skips loading. Any entries of these types come
          // from other sources, such as the fixed entries or the Bc 700 remap in
          // LoadInstitutesFromIni.
          case ContractTypeDTO.InterSystem:
          case ContractTypeDTO.Sbs5:
          case ContractTypeDTO.Onba:
          case ContractTypeDTO.YellowBill:
          case ContractTypeDTO.Paynet:
            iniSectionName = "-";
            break;

          case ContractTypeDTO.Ebics:
            iniSectionName = "ebics";
            break;

          case ContractTypeDTO.BriritorOfx:
            iniSectionName = "PhoenixOfx";
            break;

          case ContractTypeDTO.EFinance:
            iniSectionName = "E-Finance";
            break;

          case ContractTypeDTO.DirectNet:
            iniSectionName = "DirectNet";
            break;

          case ContractTypeDTO.MiroTroBanking:
            iniSectionName = "hmi";
            break;

          // This contract type reads a section family whose name differs from the enum value it is
          // loaded for.
          case ContractTypeDTO.Finnova:
            iniSectionName = "onba";
            break;

          case ContractTypeDTO.CyberIbis:
            iniSectionName = "CyberIBIS";
            break;

          case ContractTypeDTO.Avaloq:
            iniSectionName = "avaloq";
            break;

          case ContractTypeDTO.Sobaco:
            iniSectionName = "sobaco";
            break;

          case ContractTypeDTO.EvvizaNet:
            iniSectionName = "EVVIZA-Net";
            break;

          case ContractTypeDTO.DataLink:
            iniSectionName = "DataLink";
            break;

          case ContractTypeDTO.Alsaria:
            iniSectionName = "alsaria";
            break;

          case ContractTypeDTO.Alvier:
            iniSectionName = "alvier";
            break;
        }

        // Each section name is a base. LoadInstitutesFromIni reads its count and then that many
        // numbered subsections.
        if (iniSectionName != "-")
        {
          this.LoadInstitutesFromIni(retList, iniSectionName, sc, iniReader, bankenstamm);
        }
      }

      return retList;
    }

    /// <summary>
    /// Load institutes from ini file
    /// </summary>
    /// <param name="institutes">The list with institutes evaluated so far as it may be augmented in this method</param>
    /// <param name="sectionBase">INI file's section name base</param>
    /// <param name="contractType">The name of the VALNEREL protocol (i.e., NET-SOFT-CERT)</param>
    /// <param name="iniReader">Ini file reader</param>
    /// <param name="bankenstamm">Bankenstamm object</param>
    private void LoadInstitutesFromIni(List<Institute> institutes, string sectionBase, ContractTypeDTO contractType, IniReader iniReader, SixBankenstamm bankenstamm)
    {
      // The base section's count key gives the number of numbered subsections. A missing key
      // yields the default "0".
      var counterString = iniReader.GetValue(sectionBase, "count", "0");
      var counter = 0;
      // A count that is not a valid int, such as text or a value beyond int range, is swallowed
      // and leaves counter at 0. The section then adds nothing instead of failing the whole load.
      try
      {
        counter = Convert.ToInt32(counterString);
      }
      catch (Exception)
      {
      }

      Institute bank = null;
      for (var i = 0; i < counter; i++)
      {
        bank = new Institute();

        // A subsection name is the base with the index appended: base "ebics" with count 3 reads
        // "ebics0", "ebics1" and "ebics2".
        var subSectionName = string.Format("{0}{1}", sectionBase, i);

        // A missing name or place defaults to "-". City is read from the "Ort" key.
        bank.Name = iniReader.GetValue(subSectionName, "Name", "-");
        bank.City = iniReader.GetValue(subSectionName, "Ort", "-");

        // A DialogType that is not numeric falls back to 0 instead of aborting the entry.
        try
        {
          bank.DialogType = Convert.ToInt32(iniReader.GetValue(subSectionName, "DialogType", "0"));
        }
        catch (Exception)
        {
          bank.DialogType = 0;
        }

        // The raw bc value goes into Bic first. It is parsed into Bc below, and UseBankenstammData
        // replaces it with the master data's Swift value when it finds the bank. A missing key
        // gives "0", which parses to Bc 0.
        bank.Bic = iniReader.GetValue(subSectionName, "bc", "0");

        // Only "y" or "Y" counts as set. Everything else, including a missing key, is stored as
        // "N", so later checks can compare against "Y" exactly.
        bank.Certificate = iniReader.GetValue(subSectionName, "Zertifikat", "N").ToUpper() == "Y" ? "Y" : "N";

        // A bc value that is not numeric leaves Bc null. The entry is then identified by its Bic
        // and skips the master-data lookup.
        try
        {
          bank.Bc = Convert.ToInt32(bank.Bic);
        }
        catch (Exception)
        {
          bank.Bc = null;
        }

        // ELLELIA ASP Protokoll
        bank.Protocol = bank.Bc == 700 && contractType == ContractTypeDTO.Finnova ? (int)ContractTypeDTO.Onba : (int)contractType;

        // The master data may overwrite Name, City and Bic. It runs after Protocol is set and does
        // not change it.
        this.UseBankenstammData(bank, bankenstamm);

        institutes.Add(bank);
      }
    }

    /// <summary>
    /// Add Sbs institutes
    /// </summary>
    /// <param name="institutes">Institutes</param>
    /// <param name="bankenstamm">Bankenstamm object</param>
    private void AddSbs5Institutes(List<Institute> institutes, SixBankenstamm bankenstamm)
    {
      Institute bank = null;

      bank = new Institute();
      bank.Name = "Berner Kantonalbank";
      bank.City = "3001 Bern";
      bank.DialogType = 0;
      bank.Bic = "790";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.Sbs5;
      bank.Bc = 790;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);
    }

    /// <summary>
    /// Add Paynet institutes
    /// </summary>
    /// <param name="institutes">Institutes</param>
    /// <param name="bankenstamm">Bankenstamm object</param>
    private void AddPaynetInstitutes(List<Institute> institutes, SixBankenstamm bankenstamm)
    {
      Institute bank = null;

      // One fixed entry with Bc 3 and DialogType 1. The name and city written here remain only
      // when the master data has no bank for Bc 3.
      bank = new Institute();
      bank.Name = "Paynet institute";
      bank.City = "8304 Wallisellen";
      bank.DialogType = 1;
      bank.Bic = "3";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.Paynet;
      bank.Bc = 3;
      this.UseBankenstammData(bank, bankenstamm);

      institutes.Add(bank);
    }

    /// <summary>
    /// Add InterSystem institutes
    /// </summary>
    /// <param name="institutes">Institutes</param>
    /// <param name="bankenstamm">Bankenstamm object</param>
    private void AddInterSystemInstitutes(List<Institute> institutes, SixBankenstamm bankenstamm)
    {
      // Appends fixed entries, all with Certificate "N" and DialogType 0. Each entry passes
      // through UseBankenstammData, so the name, city and Bic written here are kept only when the
      // master data has no bank for its Bc.
      Institute bank = null;
      bank = new Institute();
      bank.Name = "PostFinance";
      bank.City = "3001 Bern";
      bank.DialogType = 0;
      bank.Bic = "1";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      // Bc 9000 rather than the Bic decides the partner id "9000", and UseBankenstammData looks
      // this entry up under 9000.
      bank.Bc = 9000;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Aargauische Kantonalbank";
      bank.City = "5001 Aarau";
      bank.DialogType = 0;
      bank.Bic = "761";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 761;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Banque Cantonale du Valais";
      bank.City = "1951 Sion";
      bank.DialogType = 0;
      bank.Bic = "765";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 765;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Banque Cantonale Neuchateloise";
      bank.City = "2001 Neuenburg";
      bank.DialogType = 0;
      bank.Bic = "766";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 766;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Banque Cantonale Vaudoise";
      bank.City = "1008 Prilly";
      bank.DialogType = 0;
      bank.Bic = "767";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 767;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Basellandschaftliche Kantonalbank";
      bank.City = "4410 Liestal";
      bank.DialogType = 0;
      bank.Bic = "769";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 769;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Schwyzer Kantonalbank";
      bank.City = "Schwyz";
      bank.DialogType = 0;
      bank.Bic = "777";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 777;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Banque Cantonale de Geneve";
      bank.City = "1211 Geneve";
      bank.DialogType = 0;
      bank.Bic = "788";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 788;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Berner Kantonalbank";
      bank.City = "3001 Bern";
      bank.DialogType = 0;
      bank.Bic = "790";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 790;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      // Bc 4835 and Bc 5881 two entries below share one protocol name in AddPartnerAuthMode and
      // have entries in GetEbicsUrl and GetEbicsHostId.
      bank = new Institute();
      bank.Name = "Credit Suisse";
      bank.City = "8001 Zürich";
      bank.DialogType = 0;
      bank.Bic = "4835";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 4835;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Neue Aargauer Bank AG";
      bank.City = "5600 Lenzburg";
      bank.DialogType = 0;
      bank.Bic = "5881";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 5881;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Bank Sparhafen";
      bank.City = "8022 Zürich";
      bank.DialogType = 0;
      bank.Bic = "6808";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 6808;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Hypothekarbank Lenzburg AG";
      bank.City = "5600 Lenzburg";
      bank.DialogType = 0;
      bank.Bic = "8307";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 8307;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "BNP Paribas";
      bank.City = "1211 Geneve";
      bank.DialogType = 0;
      bank.Bic = "8686";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 8686;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Bank CIC (Schweiz) AG";
      bank.City = "4001 Basel";
      bank.DialogType = 0;
      bank.Bic = "8710";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 8710;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);

      bank = new Institute();
      bank.Name = "Raiffeisen Zentralbank";
      bank.City = "9000 St. Gallen";
      bank.DialogType = 0;
      bank.Bic = "80000";
      bank.Certificate = "N";
      bank.Protocol = (int)ContractTypeDTO.InterSystem;
      bank.Bc = 80000;
      this.UseBankenstammData(bank, bankenstamm);
      institutes.Add(bank);
    }

    /// <summary>
    /// Add Sellaza Raiffeisen 80001 entry
    /// </summary>
    /// <param name="institutes">Institutes</param>
    /// <param name="bankenstamm">Bankenstamm</param>
    private void AddSellazaRaiffeisen80001Entry(List<Institute> institutes, SixBankenstamm bankenstamm)
    {
      Institute bank = null;

      bank = new Institute();
      bank.Name = "Raiffeisen";
      bank.City = string.Empty;
      bank.DialogType = 3;
      bank.Bic = "80001";
      bank.Certificate = "Y";
      bank.Protocol = (int)ContractTypeDTO.MiroTroBanking;
      bank.Bc = 80001;
      institutes.Add(bank);
    }

    /// <summary>
    /// Add Sellaza Raiffeisen entries
    /// </summary>
    /// <param name="institutes">Institutes</param>
    /// <param name="bankenstamm">Bankenstamm</param>
    private void AddSellazaRaiffeisenEntries(List<Institute> institutes, SixBankenstamm bankenstamm)
    {
      // Delegates completely to the bank master data object, which appends to the same list.
      // UseBankenstammData is not called for these entries here.
      bankenstamm.AddRaiffeisenInstitutes(institutes);
    }

    /// <summary>
    /// Use bankenstamm data
    /// </summary>
    /// <param name="bank">Data object</param>
    /// <param name="bankenstamm">Bankenstamm object</param>
    private void UseBankenstammData(Institute bank, SixBankenstamm bankenstamm)
    {
      BcBankenstamm bcBank = null;

      // Entries without a numeric Bc keep their ini or fixed values, because the lookup works by
      // Bc only.
      if (!bank.Bc.HasValue)
      {
        return;
      }

      // Bc 1 is looked up as 9000, the same mapping GetPartnerList and ReturnPartner apply to
      // ClearingNumber. Any other Bc is used as it is.
      var bcNr = bank.Bc == 1 ? 9000 : bank.Bc.Value;
      bcBank = bankenstamm.GetBankFromBc(bcNr);

      // No master-data match leaves the entry unchanged.
      if (bcBank == null)
      {
        return;
      }

      // A match replaces all three fields. City becomes Plz and Ort joined by one space, so Plz
      // 1234 with Ort "Town" gives "1234 Town", and Bic becomes the Swift value.
      bank.Name = bcBank.Name;
      bank.City = string.Format("{0} {1}", bcBank.Plz, bcBank.Ort);
      bank.Bic = bcBank.Swift;
    }

    /// <summary>
    /// Get partner <see cref="PartnerDTO"/> object
    /// </summary>
    /// <param name="bcNr">BC number</param>
    /// <returns>Partner reference object</returns>
    public async Task<PartnerDTO> GetPartner(int bcNr)
    {
      // Exact clearing-number search: throws when no loaded institute has this Bc.
      return await this.ReturnPartner(bcNr.ToString(), PartnerSearchType.ClearingNr);
    }

    /// <summary>
    /// Find partner <see cref="PartnerDTO"/> object
    /// </summary>
    /// <param name="bcNr">BC number</param>
    /// <returns>Partner reference object</returns>
    public async Task<PartnerDTO> FindPartner(int bcNr)
    {
      // Same filter as GetPartner(int), but returns null instead of throwing when nothing matches.
      return await this.ReturnPartner(bcNr.ToString(), PartnerSearchType.ClearingNrLike);
    }

    /// <summary>
    /// Get partner <see cref="PartnerDTO"/> object
    /// </summary>
    /// <param name="toSearch">BIC or clearing number of the bank to be searched</param>
    /// <returns>Parter object</returns>
    public async Task<PartnerDTO> GetPartner(string toSearch)
    {
      // Matches toSearch against the Bic or the Bc as text, and throws when nothing matches.
      return await this.ReturnPartner(toSearch, PartnerSearchType.ClearingNrId);
    }

    /// <summary>
    /// Find partner <see cref="PartnerDTO"/> object
    /// </summary>
    /// <param name="toSearch">BIC or clearing number of the bank to be searched</param>
    /// <returns>Parter object or null if not found</returns>
    public async Task<PartnerDTO> FindPartner(string toSearch)
    {
      /* Not sure if this distinction makes sense but we keep it for a while */
      return await this.ReturnPartner(toSearch, PartnerSearchType.ClearingNrIdLike);
    }

    /// <summary>
    /// Return partner <see cref="PartnerDTO"/> object
    /// </summary>
    /// <param name="toSearch">BIC or clearing number of the bank to be searched</param>
    /// <param name="searchType">Search type</param>
    /// <returns>Partner object</returns>
    private async Task<PartnerDTO> ReturnPartner(string toSearch, PartnerSearchType searchType)
    {
      // Loads the full institute list on every call, as GetPartnerList does, and filters it in
      // memory.
      var allBanks = await this.LoadInsitutesTable();

      IEnumerable<Institute> filtered = null;
      // Each Like variant shares its filter with the exact variant; they differ only in the
      // not-found handling after the loop.
      switch (searchType)
      {
        case PartnerSearchType.ClearingNrIdLike:
        case PartnerSearchType.ClearingNrId:
          // The Bic comparison is exact and case-sensitive. Bc is compared through its ToString,
          // so "0761" does not match Bc 761 while "761" does.
          filtered = allBanks.Where(i => i.Bic == toSearch || (i.Bc.HasValue && i.Bc.ToString() == toSearch)).OrderBy(i => i.Bc).ThenBy(i => i.Bic).ToList();
          break;

        case PartnerSearchType.ClearingNrLike:
        case PartnerSearchType.ClearingNr:
          // The public int overloads produce toSearch from an int's ToString, so converting it
          // back succeeds on those paths.
          var bc2Search = Convert.ToInt32(toSearch);
          filtered = allBanks.Where(i => i.Bc.HasValue && i.Bc == bc2Search).OrderBy(i => i.Bc).ThenBy(i => i.Bic).ToList();
          break;

        case PartnerSearchType.BicLike:
        case PartnerSearchType.Bic:
          filtered = allBanks.Where(i => i.Bic == toSearch).OrderBy(i => i.Bc).ThenBy(i => i.Bic).ToList();
          break;
      }

      PartnerDTO retPartner = null;
      // Only the first partner id in sort order is kept. The first entry creates the partner, and
      // later entries add protocols only when their id equals it. For example, if the matches have
      // Bc 761 and Bc 762, only the 761 entries contribute.
      foreach (var bc in filtered)
      {
        // Same id rule as GetPartnerList: the Bc as text when it is set and non-zero, otherwise
        // the Bic.
        var partnerId = bc.Bc.HasValue && bc.Bc != 0 ? bc.Bc.ToString() : bc.Bic;

        if (retPartner == null)
        {
          retPartner = new PartnerDTO
          {
            Id = partnerId,
            Bic = bc.Bic,
            City = bc.City,
            ClearingNumber = bc.Bc.HasValue ? (bc.Bc == 1 ? 9000 : bc.Bc.Value) : -1,
            Name = bc.Name,
            Protocols = null
          };

          // Protocols is created right away, so AddPartnerAuthMode can add to it for this and
          // later matching entries.
          retPartner.Protocols = new List<PartnerProtocolDTO>();
        }

        if (retPartner.Id == partnerId)
        {
          this.AddPartnerAuthMode(bc, retPartner);
        }
      }

      // Exact searches throw with the searched text when nothing matched. The Like variants fall
      // to the default branch and return null.
      switch (searchType)
      {
        case PartnerSearchType.ClearingNr:
        case PartnerSearchType.Bic:
        case PartnerSearchType.ClearingNrId:
          if (retPartner == null)
          {
            throw new Exception(string.Format(StringResource.ErrorNoFinancialInstitution, toSearch));
          }

          break;

        default:
          break;
      }

      return retPartner;
    }

    /// <summary>
    /// Get session list
    /// </summary>
    /// <param name="type">Contract type DTO</param>
    /// <param name="partnerId">Partner id</param>
    /// <returns>Returns a list with session DTO objects</returns>
    public List<SessionDTO> GetSessionList(ContractTypeDTO type, string partnerId)
    {
      // Builds a fresh list of allowed, active sessions for a contract type, and callers receive
      // them in the order of the Add calls. partnerId matters only in the two cases that turn it
      // into a Bc.
      var retList = new List<SessionDTO>();

      switch (type)
      {
        case ContractTypeDTO.Finnova:
          // config.txt Finnova: INSTRUCTION_PROCESSING_NECESSARY 
          retList.Add(CreateSession(SessionTypeDTO.InMt940));
          retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
          retList.Add(CreateSession(SessionTypeDTO.OutDta));
          break;

        case ContractTypeDTO.MiroTroBanking:
          // partnerId is parsed into a Bc. An id that is not plain digits, such as a Bic, gives 0
          // and lands in the default list below.
          var bc = GetBcFromPartnerId(partnerId);
          switch (bc)
          {
            case 80001: // Raiffeisen
              retList.Add(CreateSession(SessionTypeDTO.InMt940));
              retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
              retList.Add(CreateSession(SessionTypeDTO.InLsvPlusEsr));
              retList.Add(CreateSession(SessionTypeDTO.InEDoc));
              retList.Add(CreateSession(SessionTypeDTO.InMt571));
              retList.Add(CreateSession(SessionTypeDTO.OutDta));
              retList.Add(CreateSession(SessionTypeDTO.OutDtaNoCtl));
              break;
            case -99: // Alle GS-Banken
              // All transactions that are appropriate for CBI
              retList.Add(CreateSession(SessionTypeDTO.InMt940));
              retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
              retList.Add(CreateSession(SessionTypeDTO.InLsvPlusEsr));
              retList.Add(CreateSession(SessionTypeDTO.InEDoc));
              retList.Add(CreateSession(SessionTypeDTO.InMt571));
              retList.Add(CreateSession(SessionTypeDTO.InMt515));
              retList.Add(CreateSession(SessionTypeDTO.InMt535));
              retList.Add(CreateSession(SessionTypeDTO.InMt536));
              retList.Add(CreateSession(SessionTypeDTO.InVgr));
              retList.Add(CreateSession(SessionTypeDTO.InMsgs));
              retList.Add(CreateSession(SessionTypeDTO.InMt566));
              retList.Add(CreateSession(SessionTypeDTO.InMt320));
              retList.Add(CreateSession(SessionTypeDTO.InMt330));
              retList.Add(CreateSession(SessionTypeDTO.InMt350));
              retList.Add(CreateSession(SessionTypeDTO.InMt590));
              retList.Add(CreateSession(SessionTypeDTO.InMt900));
              retList.Add(CreateSession(SessionTypeDTO.InMt910));
              retList.Add(CreateSession(SessionTypeDTO.InMt300));
              retList.Add(CreateSession(SessionTypeDTO.OutDta));
              retList.Add(CreateSession(SessionTypeDTO.OutDtaNoCtl));
              break;
            default: // All other banks that use CBI
              retList.Add(CreateSession(SessionTypeDTO.InMt940));
              retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
              retList.Add(CreateSession(SessionTypeDTO.InLsvPlusEsr));
              retList.Add(CreateSession(SessionTypeDTO.InEDoc));
              retList.Add(CreateSession(SessionTypeDTO.InVgr));
              retList.Add(CreateSession(SessionTypeDTO.InMsgs));
              retList.Add(CreateSession(SessionTypeDTO.OutDta));
              retList.Add(CreateSession(SessionTypeDTO.OutDtaNoCtl));
              break;
          }

          break;

        // Both contract types get the same three bill sessions, whose names are literal strings in
        // GetSessionNameStatic and not resource texts.
        case ContractTypeDTO.YellowBill:
        case ContractTypeDTO.Paynet:
          retList.Add(CreateSession(SessionTypeDTO.ShipList));
          retList.Add(CreateSession(SessionTypeDTO.InBillListXml));
          retList.Add(CreateSession(SessionTypeDTO.OutBillDownload));
          break;

        case ContractTypeDTO.EvvizaNet:
          // config.txt EVVIZA-Net: File Categories: (CCT,CCD,RCT,RCD,FDD,BBD,BKT,CCP,RCC,CCC)
          retList.Add(CreateSession(SessionTypeDTO.OutDta));
          break;

        // This contract type gets only the inbound InMt940 session.
        case ContractTypeDTO.InterSystem:
          retList.Add(CreateSession(SessionTypeDTO.InMt940));
          break;

        case ContractTypeDTO.DataLink:
          // config.txt DataLink
          retList.Add(CreateSession(SessionTypeDTO.InMt940));
          retList.Add(CreateSession(SessionTypeDTO.InMt942Vm));
          retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
          retList.Add(CreateSession(SessionTypeDTO.InTa820));
          retList.Add(CreateSession(SessionTypeDTO.InMt513));
          retList.Add(CreateSession(SessionTypeDTO.InMt515));
          retList.Add(CreateSession(SessionTypeDTO.InMt535));
          retList.Add(CreateSession(SessionTypeDTO.InExch));
          retList.Add(CreateSession(SessionTypeDTO.InDtaPtk));
          retList.Add(CreateSession(SessionTypeDTO.InLsvXml));
          retList.Add(CreateSession(SessionTypeDTO.InEDoc));
          retList.Add(CreateSession(SessionTypeDTO.InBleMulti));
          retList.Add(CreateSession(SessionTypeDTO.InEvaMulti));
          retList.Add(CreateSession(SessionTypeDTO.InWgr));
          retList.Add(CreateSession(SessionTypeDTO.InMail));
          retList.Add(CreateSession(SessionTypeDTO.OutDta));
          retList.Add(CreateSession(SessionTypeDTO.OutLsv));
          break;

        // Same sessions as the preceding case, except that InMt536 and InMt537 replace InMt513,
        // InMt515 and InMt535.
        case ContractTypeDTO.Onba:
          retList.Add(CreateSession(SessionTypeDTO.InMt940));
          retList.Add(CreateSession(SessionTypeDTO.InMt942Vm));
          retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
          retList.Add(CreateSession(SessionTypeDTO.InTa820));
          retList.Add(CreateSession(SessionTypeDTO.InMt536));
          retList.Add(CreateSession(SessionTypeDTO.InMt537));
          retList.Add(CreateSession(SessionTypeDTO.InExch));
          retList.Add(CreateSession(SessionTypeDTO.InDtaPtk));
          retList.Add(CreateSession(SessionTypeDTO.InLsvXml));
          retList.Add(CreateSession(SessionTypeDTO.InEDoc));
          retList.Add(CreateSession(SessionTypeDTO.InBleMulti));
          retList.Add(CreateSession(SessionTypeDTO.InEvaMulti));
          retList.Add(CreateSession(SessionTypeDTO.InWgr));
          retList.Add(CreateSession(SessionTypeDTO.InMail));
          retList.Add(CreateSession(SessionTypeDTO.OutDta));
          retList.Add(CreateSession(SessionTypeDTO.OutLsv));
          break;

        // Four sessions, with the intraday InMt942Intra added after the outbound session.
        case ContractTypeDTO.BriritorOfx:
          retList.Add(CreateSession(SessionTypeDTO.InMt940));
          retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
          retList.Add(CreateSession(SessionTypeDTO.OutDta));
          retList.Add(CreateSession(SessionTypeDTO.InMt942Intra));
          break;

        // This list puts its outbound sessions first, ahead of the inbound ones.
        case ContractTypeDTO.EFinance:
          retList.Add(CreateSession(SessionTypeDTO.OutEzag));
          retList.Add(CreateSession(SessionTypeDTO.OutDdPf));
          retList.Add(CreateSession(SessionTypeDTO.OutEzagExp));
          retList.Add(CreateSession(SessionTypeDTO.OutEzagLohn));
          retList.Add(CreateSession(SessionTypeDTO.OutEzagLohnExp));
          retList.Add(CreateSession(SessionTypeDTO.OutP008));
          retList.Add(CreateSession(SessionTypeDTO.OutP001));
          retList.Add(CreateSession(SessionTypeDTO.InMt940));
          retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
          retList.Add(CreateSession(SessionTypeDTO.InNonBesrLsvPlus));
          retList.Add(CreateSession(SessionTypeDTO.InEuroEsrPaymentInfo));
          retList.Add(CreateSession(SessionTypeDTO.InKtoXml));
          retList.Add(CreateSession(SessionTypeDTO.InEDoc));
          retList.Add(CreateSession(SessionTypeDTO.InXmlDoc));
          retList.Add(CreateSession(SessionTypeDTO.InP002));
          retList.Add(CreateSession(SessionTypeDTO.InEInv));
          retList.Add(CreateSession(SessionTypeDTO.InC053));
          break;

        // Three contract types share this minimal list of two inbound sessions and one outbound
        // session.
        case ContractTypeDTO.CyberIbis:
        case ContractTypeDTO.Avaloq:
        case ContractTypeDTO.Alsaria:
          retList.Add(CreateSession(SessionTypeDTO.InMt940));
          retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
          retList.Add(CreateSession(SessionTypeDTO.OutDta));
          break;

        case ContractTypeDTO.DirectNet:
          retList.Add(CreateSession(SessionTypeDTO.InMt940));
          retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
          retList.Add(CreateSession(SessionTypeDTO.OutDta));
          retList.Add(CreateSession(SessionTypeDTO.OutDtaEil));
          break;

        // The same base list as the general default below, plus InMt571.
        case ContractTypeDTO.Sbs5:
          retList.Add(CreateSession(SessionTypeDTO.InMt940));
          retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
          retList.Add(CreateSession(SessionTypeDTO.InMt571));
          retList.Add(CreateSession(SessionTypeDTO.OutDta));
          retList.Add(CreateSession(SessionTypeDTO.InDtaPtk));
          break;

        default:
          // Contract types without a case land here, among them Ebics and Alvier. The partner's Bc
          // then chooses the list, and 8705 gets its own three sessions.
          if (this.GetBcFromPartnerId(partnerId) == 8705)
          {
            // Filetypes for non SIX bank SOCIETE GENERALE
            retList.Add(CreateSession(SessionTypeDTO.InMt940));
            retList.Add(CreateSession(SessionTypeDTO.OutMtD10));
            retList.Add(CreateSession(SessionTypeDTO.OutGt836));
          }
          else
          {
            // Non SIX bank in general
            retList.Add(CreateSession(SessionTypeDTO.InMt940));
            retList.Add(CreateSession(SessionTypeDTO.InEsrPaymentInfo));
            retList.Add(CreateSession(SessionTypeDTO.OutDta));
            retList.Add(CreateSession(SessionTypeDTO.InDtaPtk));
          }

          break;
      }

      return retList;
    }

    /// <summary>
    /// Get Bc-Number From Partner Id
    /// </summary>
    /// <param name="partnerId">Partner Id</param>
    /// <returns>Bc number</returns>
    private int GetBcFromPartnerId(string partnerId)
    {
      // Returns 0 for a null, empty or whitespace id, which GetSessionList treats like any
      // unmatched Bc.
      if (string.IsNullOrWhiteSpace(partnerId))
      {
        return 0;
      }

      // Trimming lets " 761 " parse as 761.
      partnerId = partnerId.Trim();

      // Any character that is not a digit rejects the id, so a letter or sign makes it return 0;
      // for example, "AB12" gives 0.
      foreach (char c in partnerId)
      {
        if (!char.IsDigit(c))
        {
          return 0;
        }
      }

      // Digit strings beyond int range, such as "9999999999", fail conversion and are swallowed to
      // 0. So are non-ASCII digits, which char.IsDigit accepts but the conversion does not.
      try
      {
        return Convert.ToInt32(partnerId);
      }
      catch (Exception)
      {
      }

      return 0;
    }

    /// <summary>
    /// Create session object
    /// </summary>
    /// <param name="sessionType">Session type DTO</param>
    /// <returns>Returns new created session object</returns>
    private static SessionDTO CreateSession(SessionTypeDTO sessionType)
    {
      // Every created session is allowed and active. Its name comes from the static lookup, so an
      // unknown type gets the formatted error text as its name instead of an exception.
      return new SessionDTO { Type = sessionType, Name = GetSessionNameStatic(sessionType), IsAllowed = true, IsActive = true };
    }

    /// <summary>
    /// Get session name
    /// </summary>
    /// <param name="sessionType">Session type DTO</param>
    /// <returns>Returns session as string</returns>
    public string GetSessionName(SessionTypeDTO sessionType)
    {
      // Instance wrapper, so callers that go through the interface get the same text as the static
      // lookup.
      return GetSessionNameStatic(sessionType);
    }

    /// <summary>
    /// Get session name
    /// </summary>
    /// <param name="sessionType">Session type</param>
    /// <returns>Returns session name as string</returns>
    public static string GetSessionNameStatic(SessionTypeDTO sessionType)
    {
      // Maps a session type to its display text from the resources. An unmapped type does not
      // throw; it returns the unknown-session message formatted with the enum value.
      switch (sessionType)
      {
          #region Ins

        case SessionTypeDTO.InMt940:
          return StringResource.SessionInMt940;

        case SessionTypeDTO.InEsrPaymentInfo:
          return StringResource.SessionInEsr;

        case SessionTypeDTO.InNonBesrLsvPlus:
          return StringResource.SessionInDdPf;

        case SessionTypeDTO.InMt571:
          return StringResource.SessionInMt571;

        case SessionTypeDTO.InEuroEsrPaymentInfo:
          return StringResource.SessionInEuroEsr;

        case SessionTypeDTO.InNonBesr:
          return StringResource.SessionInAvisPf;

        case SessionTypeDTO.InFrei:
          return StringResource.SessionInFrei;

        case SessionTypeDTO.InExch:
          return StringResource.SessionInExch;

        case SessionTypeDTO.InEuroEsrTransactions:
          return StringResource.SessionInEuroEsr2;

        case SessionTypeDTO.InDtaPtk:
          return StringResource.SessionInDtaPtk;

        case SessionTypeDTO.InIpi:
          return StringResource.SessionInIpi;

        case SessionTypeDTO.InMt942Intra:
          return StringResource.SessionInMt942Intra;

        case SessionTypeDTO.InKtoXml:
          return StringResource.SessionInKtoXml;

        case SessionTypeDTO.InMt942Vm:
          return StringResource.SessionInMt942Vm;

        case SessionTypeDTO.InEDoc:
          return StringResource.SessionInEDoc;

        case SessionTypeDTO.InLsvXml:
          return StringResource.SessionInLsvXml;

        case SessionTypeDTO.InMtXxx:
          return StringResource.SessionInMtXxx;

        case SessionTypeDTO.InXmlDoc:
          return StringResource.SessionInXmlDoc;

        case SessionTypeDTO.InMt513:
          return StringResource.SessionInMt513;

        case SessionTypeDTO.InMt515:
          return StringResource.SessionInMt515;

        case SessionTypeDTO.InMt535:
          return StringResource.SessionInMt535;

        case SessionTypeDTO.InMt536:
          return StringResource.SessionInMt536;

        case SessionTypeDTO.InMt537:
          return StringResource.SessionInMt537;

        case SessionTypeDTO.InMt940Multi:
          return StringResource.SessionInMt940Multi;

        case SessionTypeDTO.InMt942Multi:
          return StringResource.SessionInMt942Multi;

        case SessionTypeDTO.InBleMulti:
          return StringResource.SessionInRecBle;

        case SessionTypeDTO.InEvaMulti:
          return StringResource.SessionInDocOv;

        case SessionTypeDTO.InWgr:
          return StringResource.SessionInSendFiles;

        case SessionTypeDTO.InMail:
          return StringResource.SessionInMailMsgs;

        case SessionTypeDTO.InProt:
          return StringResource.SessionInProtMulti;

        case SessionTypeDTO.InTa820:
          return StringResource.SessionInIpILsvXml;

        case SessionTypeDTO.InP002:
          return StringResource.SessionInP002;

        case SessionTypeDTO.InEInv:
          return StringResource.SessionInEInv;

        case SessionTypeDTO.InC053:
          return StringResource.SessionInC053;

        case SessionTypeDTO.InC054:
          return StringResource.SessionInC054;

        case SessionTypeDTO.InVgr:
          return StringResource.SessionInBankdocCat;

        case SessionTypeDTO.InMsgs:
          return StringResource.SessionInMsgs;

        case SessionTypeDTO.InMt535C052:
          return StringResource.SessionInC052;

        case SessionTypeDTO.InLsvPlusEsr:
          return StringResource.SessionInLsvPlusEsr;

        case SessionTypeDTO.InMt566:
          return StringResource.SessionInMt566;

        case SessionTypeDTO.InMt320:
          return StringResource.SessionInMt320;

        case SessionTypeDTO.InAck:
          return StringResource.SessionInAck;

        case SessionTypeDTO.InMt330:
          return StringResource.SessionInMt330;

        case SessionTypeDTO.InMt350:
          return StringResource.SessionInMt350;

        case SessionTypeDTO.InMt590:
          return StringResource.SessionInMt590;

        case SessionTypeDTO.InMt900:
          return StringResource.SessionInMt900;

        case SessionTypeDTO.InMt910:
          return StringResource.SessionInMt910;

        case SessionTypeDTO.InMt300:
          return StringResource.SessionInMt300;

        #endregion

        #region Outs

        case SessionTypeDTO.OutDta:
          return StringResource.SessionOutDta;

        case SessionTypeDTO.OutMt10X:
          return StringResource.SessionOutMt10X;

        case SessionTypeDTO.OutEzag:
          return StringResource.SessionOutEzag;

        case SessionTypeDTO.OutDdPf:
          return StringResource.SessionOutDdPf;

        case SessionTypeDTO.OutLsv:
          return StringResource.SessionOutLsv;

        case SessionTypeDTO.OutDtaFrei:
          return StringResource.SessionOutFrei;

        case SessionTypeDTO.OutDtaEil:
          return StringResource.SessionOutDtaEil;

        case SessionTypeDTO.OutEzagPrio:
          return StringResource.SessionOutEzagPrio;

        case SessionTypeDTO.OutEzagExp:
          return StringResource.SessionOutEzagExp;

        case SessionTypeDTO.OutDtaNoCtl:
          return StringResource.SessionOutDtaOhne;

        case SessionTypeDTO.OutDtaDispo:
          return StringResource.SessionOutDtaDispo;

        case SessionTypeDTO.OutEzagLohn:
          return StringResource.SessionOutEzagLohn;

        case SessionTypeDTO.OutEzagLohnExp:
          return StringResource.SessionOutEzagLohnExp;

        case SessionTypeDTO.OutDtaOne:
          return StringResource.SessionOutDtaEinzel;

        case SessionTypeDTO.OutDtaOneEil:
          return StringResource.SessionOutDtaEinzelEil;

        case SessionTypeDTO.OutDtaTest:
          return StringResource.SessionOutDtaTest;

        case SessionTypeDTO.OutEzagTest:
          return StringResource.SessionOutEzagTest;

        case SessionTypeDTO.OutP008:
          return StringResource.SessionOutP008;

        case SessionTypeDTO.OutP001:
          return StringResource.SessionOutP001;

        case SessionTypeDTO.OutDdPfTest:
          return StringResource.SessionOutDdPfTest;

        case SessionTypeDTO.OutMtD10:
          return StringResource.SessionOutMtD10;

        case SessionTypeDTO.OutGt836:
          return StringResource.SessionOutGt836;

          #endregion

          #region Ship / in / out bill

        // These three return fixed English literals and do not come from StringResource.
        case SessionTypeDTO.ShipList:
          return "Ship list";
          case SessionTypeDTO.InBillListXml:
          return "In bill";
          case SessionTypeDTO.OutBillDownload:
          return "Out bill";

          #endregion

          #region X-Fam

        case SessionTypeDTO.XPasswordChange:
          return StringResource.SessionXPwdCh;

        case SessionTypeDTO.XLockCtr:
          return StringResource.SessionXCtrLock;

        case SessionTypeDTO.XInitUpload:
          return StringResource.SessionXInitUpld;

        case SessionTypeDTO.XInit:
          return StringResource.SessionXInit;

          #endregion

        default:
          // An unknown value yields a message string instead of an exception, so a caller cannot
          // tell it from a real name by the return type alone.
          return string.Format(StringResource.ErrorUnknownSession, sessionType);
      }
    }

    /// <summary>
    /// Get session group
    /// </summary>
    /// <param name="sessionType">Session type DTO</param>
    /// <returns>Session group DTO</returns>
    public SessionGroupDTO GetSessionGroup(SessionTypeDTO sessionType)
    {
      // Instance wrapper around the static grouping, so both give the same result.
      return GetSessionGroupStatic(sessionType);
    }

    /// <summary>
    /// Get session group (static method)
    /// </summary>
    /// <param name="sessionType">Session type DTO</param>
    /// <returns>Session group DTO</returns>
    public static SessionGroupDTO GetSessionGroupStatic(SessionTypeDTO sessionType)
    {
      // Undefined is the starting value. It is also the result for any type that is outside the
      // explicit lists and outside the two fallback ranges below.
      var retVal = SessionGroupDTO.Undefined;

      switch (sessionType)
      {
        case SessionTypeDTO.InMt940:
        case SessionTypeDTO.InMt942Intra:
        case SessionTypeDTO.InMt942Vm:
        case SessionTypeDTO.InMt940Multi:
        case SessionTypeDTO.InMt942Multi:
        case SessionTypeDTO.InC053:
        case SessionTypeDTO.InC054:
        case SessionTypeDTO.InMt535C052:
          retVal = SessionGroupDTO.Dta;
          break;

        case SessionTypeDTO.InNonBesr:
        case SessionTypeDTO.InDtaPtk:
        case SessionTypeDTO.InMtXxx:
        case SessionTypeDTO.InProt:
        case SessionTypeDTO.InP002:
        case SessionTypeDTO.InAck:
          retVal = SessionGroupDTO.Esr;
          break;

        case SessionTypeDTO.InEDoc:
          retVal = SessionGroupDTO.EDoc;
          break;

        case SessionTypeDTO.InEsrPaymentInfo:
        case SessionTypeDTO.InEuroEsrPaymentInfo:
        case SessionTypeDTO.InEuroEsrTransactions:
        case SessionTypeDTO.InIpi:
        case SessionTypeDTO.InLsvXml:
        case SessionTypeDTO.InTa820:
        case SessionTypeDTO.InLsvPlusEsr:
          retVal = SessionGroupDTO.Esr2;
          break;

        case SessionTypeDTO.InExch:
          retVal = SessionGroupDTO.Exch;
          break;

        case SessionTypeDTO.InMt320:
        case SessionTypeDTO.InMt330:
        case SessionTypeDTO.InMt350:
        case SessionTypeDTO.InMt300:
          retVal = SessionGroupDTO.Forex;
          break;

        case SessionTypeDTO.InMt571:
        case SessionTypeDTO.InMt513:
        case SessionTypeDTO.InMt515:
        case SessionTypeDTO.InMt535:
        case SessionTypeDTO.InMt536:
        case SessionTypeDTO.InMt537:
        case SessionTypeDTO.InMt566:
        case SessionTypeDTO.InMt590:
          retVal = SessionGroupDTO.Kt;
          break;

        case SessionTypeDTO.InMt900:
        case SessionTypeDTO.InMt910:
          retVal = SessionGroupDTO.Ct210;
          break;

        case SessionTypeDTO.InFrei:
        case SessionTypeDTO.InKtoXml:
        case SessionTypeDTO.InXmlDoc:
        case SessionTypeDTO.InBleMulti:
        case SessionTypeDTO.InEvaMulti:
        case SessionTypeDTO.InWgr:
        case SessionTypeDTO.InMail:
        case SessionTypeDTO.InEInv:
        case SessionTypeDTO.InVgr:
        case SessionTypeDTO.InMsgs:
          retVal = SessionGroupDTO.Xml;
          break;

        case SessionTypeDTO.OutDta:
        case SessionTypeDTO.OutMt10X:
        case SessionTypeDTO.OutEzag:
        case SessionTypeDTO.OutDtaEil:
        case SessionTypeDTO.OutEzagPrio:
        case SessionTypeDTO.OutEzagExp:
        case SessionTypeDTO.OutDtaNoCtl:
        case SessionTypeDTO.OutDtaDispo:
        case SessionTypeDTO.OutEzagLohn:
        case SessionTypeDTO.OutEzagLohnExp:
        case SessionTypeDTO.OutDtaOne:
        case SessionTypeDTO.OutDtaOneEil:
        case SessionTypeDTO.OutDtaTest:
        case SessionTypeDTO.OutEzagTest:
        case SessionTypeDTO.OutP001:
        case SessionTypeDTO.OutGt836:
          retVal = SessionGroupDTO.Dtazv;
          break;

        case SessionTypeDTO.OutDdPf:
        case SessionTypeDTO.OutLsv:
        case SessionTypeDTO.OutP008:
        case SessionTypeDTO.OutDdPfTest:
        case SessionTypeDTO.OutMtD10:
          retVal = SessionGroupDTO.Lsv;
          break;

        case SessionTypeDTO.OutDtaFrei:
          retVal = SessionGroupDTO.Frei;
          break;

        default:
          // This fallback compares enum numeric values, so it depends on declaration order. An
          // unlisted value from OutDta (inclusive) up to InMt940 (exclusive) counts as Frei, and
          // one from InMt940 up to ShipList (exclusive) counts as Xml. Anything else, including
          // ShipList itself, stays Undefined. Reordering SessionTypeDTO changes these results.
          if (sessionType >= SessionTypeDTO.OutDta && sessionType < SessionTypeDTO.InMt940)
          {
            retVal = SessionGroupDTO.Frei;
          }
          else if (sessionType >= SessionTypeDTO.InMt940 && sessionType < SessionTypeDTO.ShipList)
          {
            retVal = SessionGroupDTO.Xml;
          }
          else
          {
            retVal = SessionGroupDTO.Undefined;
          }

          break;
      }

      return retVal;
    }

    /// <summary>
    /// Get Ebics Url
    /// </summary>
    /// <param name="bcNr">Bc number</param>
    /// <returns>Ebics Url</returns>
    public static string GetEbicsUrl(int bcNr)
    {
      // Converts to plain decimal text, so 8705 looks up "8705". Leading zeros cannot come through
      // this overload.
      return GetEbicsUrl(bcNr.ToString());
    }

    /// <summary>
    /// Get Ebics Url
    /// </summary>
    /// <param name="bankId">Bank ID</param>
    /// <returns>Ebics Url</returns>
    public static string GetEbicsUrl(string bankId)
    {
      // null marks "no match" until the switch assigns a builder.
      var retUrl = (UriBuilder)null;

      // Keys are exact strings compared as given, with no trimming, so " 230" finds nothing. This
      // key set has to stay in step with GetEbicsHostId.
      switch (bankId)
      {
        case "230":
          // Port 443 is passed explicitly. Because it is the default for https, AbsoluteUri leaves
          // it out of the returned text.
          retUrl = new UriBuilder("https", "ebics.briritor.com", 443, @"ebicsConnector_web/ebicsRequest");
          break;
        case "778":
          retUrl = new UriBuilder("https", "ebics.lukb.ch", 443, @"ebicsweb/ebicsweb");
          break;
        case "4835":
          retUrl = new UriBuilder("https", "ebics.directlink-server.ch", 443, @"EBICSServer/EBICS.aspx");
          break;
        case "5881":
          // This bank id shares its server and path with the one above; only GetEbicsHostId tells
          // the two apart.
          retUrl = new UriBuilder("https", "ebics.directlink-server.ch", 443, @"EBICSServer/EBICS.aspx");
          break;
        case "8525":
          retUrl = new UriBuilder("https", "ebics.btv.at", 443, @"EBICS");
          break;
        case "8705":
          retUrl = new UriBuilder("https", "etece.socgen.com", 443, @"ebics/EbicsServlet");
          break;
        case "8836": // Commerzbank AG
        case "50040099":
          retUrl = new UriBuilder("https", "ebicsveu.commerzbank.com", 443, @"ebicsweb/ebicsweb");
          break;
        case "30030880": // HSBC Trinkaus
          retUrl = new UriBuilder("https", "ebics.hsbctrinkaus.de", 443, @"ebics");
          break;
        case "37010050": // Postbank
          retUrl = new UriBuilder("https", "ebanking.postbank.de", 443, @"tristan/ebics");
          break;
      }

      // An unknown bank yields an empty string rather than null, so callers test for emptiness.
      if (retUrl == null)
      {
        return string.Empty;
      }

      // AbsoluteUri joins scheme, host and path with the separating slashes and escapes the path
      // where needed.
      return retUrl.Uri.AbsoluteUri;
    }

    /// <summary>
    /// Get Ebics Host Id
    /// </summary>
    /// <param name="bcNr">Bc number</param>
    /// <returns>Ebics Host ID</returns>
    public static string GetEbicsHostId(int bcNr)
    {
      // Same conversion as the GetEbicsUrl int overload, so both lookups see the same key.
      return GetEbicsHostId(bcNr.ToString());
    }

    /// <summary>
    /// Get Ebics Host Id
    /// </summary>
    /// <param name="bankId">Bank ID</param>
    /// <returns>Ebics Host ID</returns>
    public static string GetEbicsHostId(string bankId)
    {
      // The empty string is the not-found result, the same convention as GetEbicsUrl.
      var hostId = string.Empty;

      // The keys mirror GetEbicsUrl case for case, so a bank added to one switch needs adding to
      // the other as well. Two bank ids share one host id below, as they share one URL there.
      switch (bankId)
      {
        case "230":
          hostId = "UBSEBICS";
          break;
        case "778":
          hostId = "LUKBEBIX";
          break;
        case "4835":
          hostId = "CSEBICS";
          break;
        case "5881":
          hostId = "NABEBICS";
          break;
        case "8525":
          hostId = "EBICSBTV";
          break;
        case "8705":
          hostId = "SOGEFRP0XXX";
          break;
        case "8836": // Commerzbank AG
        case "50040099":
          hostId = "CBKEBIX1";
          break;
        case "30030880": // HSBC Trinkaus
          hostId = "TUBDDEDD";
          break;
        case "37010050": // Postbank
          hostId = "POSTBANK";
          break;
      }

      // The host id is returned exactly as written in the matching case, without trimming or case
      // changes.
      return hostId;
    }
  }
}
