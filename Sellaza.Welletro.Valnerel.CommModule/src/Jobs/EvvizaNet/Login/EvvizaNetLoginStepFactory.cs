/*
 * Picks the login authentication algorithm from the auth type named in a state transition. The
 * factory keeps the dialog manager, logger, contract, language, software code and version,
 * parameters and platform helper it is built with, and passes that same set to whichever algorithm
 * it creates, so each call returns a new instance. Only SMS, CALC and MAUTH produce an algorithm;
 * GRIDCARD throws, and any other type gives null.
 */
using System;
using Newtonsoft.Json;
using XHelper.ServiceContracts.Data;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.CalcLogin;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.mAuthLogin;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.SmsLogin;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login
{
  class EvvizaNetLoginStepFactory
  {
    private readonly DialogManager _dialogManager;
    private readonly IValnerelLogManager _valnerelLogger;
    private readonly LogType _logType;
    private readonly string _swCode;
    private readonly string _swVersion;
    private readonly EvvizaNetContractDTO _evvizaNetContractDto;
    private readonly string _languageCode;
    private readonly EvvizaParams _sellazaParams;
    private readonly IHelperManager _specificPlatform;


    /// <summary>
    /// Stores each argument as given, without checks; every algorithm the factory creates shares
    /// these values.
    /// </summary>
    public EvvizaNetLoginStepFactory(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, string swCode, string swVersion, EvvizaNetContractDTO evvizaNetContractDto,
      string languageCode, EvvizaParams sellazaParams, IHelperManager specificPlatform
      )
    {
      _dialogManager = dialogManager;
      _valnerelLogger = valnerelLogger;
      _logType = logType;
      _swCode = swCode;
      _swVersion = swVersion;
      _evvizaNetContractDto = evvizaNetContractDto;
      _languageCode = languageCode;
      _sellazaParams = sellazaParams;
      _specificPlatform = specificPlatform;
    }

    

    public IAuthenticationAlgorithm GetAuthenticationAlgorithm(StateTransitionInfo authTypeInfo)
    {
      IAuthenticationAlgorithm evvizaNetAuhentictionStep_ = null;
      // Upper-casing makes the match case-insensitive, so "sms" and "Sms" both pick the SMS
      // algorithm; a null AuthType throws NullReferenceException here.
      switch (authTypeInfo.AuthType.ToUpper()) {
        case "SMS":
          evvizaNetAuhentictionStep_ = new SmsAuthenticationAlgorithm(_dialogManager, _valnerelLogger, _logType, _evvizaNetContractDto, _languageCode, _swCode, _swVersion, _sellazaParams, _specificPlatform);
          break;
        case "CALC":
          evvizaNetAuhentictionStep_ = new CalcAuthenticationAlgorithm(_dialogManager, _valnerelLogger, _logType, _evvizaNetContractDto, _languageCode, _swCode, _swVersion, _sellazaParams, _specificPlatform);
          break;
        case "MAUTH":
          evvizaNetAuhentictionStep_ = new MAuthAuthenticationAlgorithm(_dialogManager, _valnerelLogger, _logType, _evvizaNetContractDto, _languageCode, _swCode, _swVersion, _sellazaParams, _specificPlatform);
          break;
        case "GRIDCARD":
          // GRIDCARD throws an exception here rather than falling through to the null result.
          throw new NotImplementedException("Grid card is not supported outside the test environment");
      }
      // Stays null for any auth type not listed above, so callers must check it before use.
      return evvizaNetAuhentictionStep_;
    }
  }
}
