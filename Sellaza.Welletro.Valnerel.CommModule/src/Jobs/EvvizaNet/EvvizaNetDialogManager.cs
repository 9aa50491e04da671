/*
 * Turns EVVIZA-Net dialog requests into MetaXchangeDTO pages, shows them through the shared
 * DialogManager, and reads the entered code back from the returned page. There are two input
 * flows. The photo flow first has the intra service create an empty temporary file, lets the
 * platform extension draw the challenge image into it, and then shows a page that displays that
 * image. The SMS and e-code flow shows a page with a required text field and, for e-code, the
 * payment count and the amount. Both flows read the code from the item named by
 * _CHALLENGE_RESPONSE_PROP_TYPE, and both end with the same three outcomes. Two flags, QuitPooling
 * and BackgroundCloseDialog, carry state between calls, and nothing in this class resets either
 * one.
 */
using System;
using System.Collections.Generic;
using System.Threading; 
using System.Threading.Tasks;

using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet
{
	/// <summary>
	/// Builds and shows the EVVIZA-Net dialogs for info messages, photo confirmation codes, and SMS or
	/// e-code signing. It turns each dialog result into a ChallengeUserInput with a status: fatal
	/// if the dialog returned nothing, terminate on cancel, and continue with the entered code
	/// otherwise.
	/// </summary>
	public class EvvizaNetDialogManager
	{
		/// <summary>
		/// Collaborators and job context, all set once by the constructor. _batchLogDto is the
		/// batch used by the SMS, e-code and photo dialogs; ShowInfoMessage takes its batch as an
		/// argument instead.
		/// </summary>
		protected readonly IHelperManager _specificPlatform;
		protected readonly IValnerelLogManager _valnerelLogger;
		protected readonly LogType _logType;
		protected readonly EvvizaParams _sellazaParams;
		protected readonly EvvizaLoginResult _loginResult;
		protected readonly DialogManager _dialogManager;
		protected readonly BatchLogDTO _batchLogDto;
		protected readonly IValnerelIntraService _valnerelIntraService;
		
		/// <summary>
		/// _CHALLENGE_RESPONSE_PROP_TYPE links the input field built by the SMS and e-code page
		/// builders to the lookup in GetDialogResponse4Challenge. Renaming it in only one of those
		/// places leaves the returned code empty.
		/// </summary>
		private const string _ECODE_PROP_TYPE = "ecode";
		private const string _CHALLENGE_PROP_TYPE = "challenge";
		private const string _CHALLENGE_INFO_PROP_TYPE = "challengeInfo";
		private const string _GROUP0_PROP_TYPE = "groupData0";
		private const string _GROUP1_PROP_TYPE = "groupData1";
		private const string _GROUP2_PROP_TYPE = "groupData2";
		private const string _CREF_PROP_TYPE = "custRef";
		private const string _CNOT_PROP_TYPE = "chargeNot";
		private const string _CHALLENGE_RESPONSE_PROP_TYPE = "challengeResponse";
		private const string _NOPAY_PROP_TYPE = "noPay";
		private const string _AMOUNT_PROP_TYPE = "amount";

		/// <summary>
		/// Becomes true when creating the photo image throws, and stays true until a caller clears
		/// it through the property.
		/// </summary>
		private bool _quitPooling;
		public bool QuitPooling { get => _quitPooling; set => _quitPooling = value; }
		
		/// <summary>
		/// Set by CloseModalDialog. While it is true, the SMS/e-code GetChallengeUserInput skips
		/// every result check and returns a bare ChallengeUserInput with no response code.
		/// </summary>
		private bool _backgroundCloseDialog;
		public bool BackgroundCloseDialog { get => _backgroundCloseDialog; set => _backgroundCloseDialog = value; }

		private Mutex _loggingMutex = new Mutex(true, Guid.NewGuid().ToString());
		/// <summary>
		/// Guards the logging call in ThreadSafeLog.
		/// </summary>
		private object _lockObject = new object();

		/// <summary>
		/// Only stores the arguments and checks none of them, so a null collaborator fails at its
		/// first use.
		/// </summary>
		public EvvizaNetDialogManager(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType,
			BatchLogDTO batchLogDto, EvvizaParams sellazaParams, EvvizaLoginResult loginResult, DialogManager dialogManager)
		{
			_specificPlatform = specificPlatform;
			_valnerelLogger = valnerelLogger;
			_logType = logType;
			_sellazaParams = sellazaParams;
			_batchLogDto = batchLogDto;
			_loginResult = loginResult;
			_dialogManager = dialogManager;
			_valnerelIntraService = valnerelIntraService;
		}
		   
	/// <summary>
	/// Awaits the dialog but discards the returned page, so pressing Cancel has the same effect as
	/// pressing OK.
	/// </summary>
	public async Task ShowInfoMessage(BatchLogDTO batchLogDto, string contractNumber, string message)
	{
		// Start Dialog
		MetaXchangeDTO mx = GetMetaXchange4InfoMessage(contractNumber, message);
		await _dialogManager.GetUserInputByValnerelIntraTask(mx, batchLogDto, null);
	}
		
		/// <summary>
		/// Photo flow for identification. If the image cannot be created, the returned Guid is
		/// Guid.Empty, no dialog is shown and the result is null. Callers must handle null as well
		/// as the fatal and terminate statuses.
		/// </summary>
		public async Task<ChallengeUserInput> GetPhotoTanChallenge(string challenge, string fileName, ContractDetailDTO contract, BatchLogItemDTO batchLogItem)
		{
			ChallengeUserInput eCodeRes = null;

			Guid imageId = await CreatePhotoTanFileTask(challenge, fileName, contract, batchLogItem);
			// CompareTo returns nonzero only when the id differs from Guid.Empty, meaning the file
			// was created.
			if (imageId.CompareTo(Guid.Empty) != 0)
			{
				// Uses the instance batch rather than batchLogItem. isSignature false selects the
				// identification title and the plain QR label.
				eCodeRes = await GetChallengeUserInput(_batchLogDto, imageId, contract.Number, isSignature: false);
			}

			return eCodeRes;
		}

		/// <summary>
		/// Same as GetPhotoTanChallenge, but isSignature true selects the signature title and the
		/// signing QR label.
		/// </summary>
		public async Task<ChallengeUserInput> GetPhotoTanSignatureResponse(string challenge, string fileName, ContractDetailDTO contract, BatchLogItemDTO batchLogItem)
		{
			ChallengeUserInput eCodeRes = null;

			Guid imageId = await CreatePhotoTanFileTask(challenge, fileName, contract, batchLogItem);
			if (imageId.CompareTo(Guid.Empty) != 0)
			{
				eCodeRes = await GetChallengeUserInput(_batchLogDto, imageId, contract.Number, isSignature: true);
			}

			return eCodeRes;
		}

	/// <summary>
	/// A null payment count selects the SMS page, because GetMetaXchange4ChallengeDialog branches
	/// only on noPayments.
	/// </summary>
	public async Task<ChallengeUserInput> GetSmsSignatureResponse(string contractNumber)
	{
			return await GetChallengeUserInput(contractNumber, null, null);
	}

	/// <summary>
	/// A non-empty noPayments selects the e-code page. amount must then parse as a decimal count of
	/// hundredths, or building the page throws before any dialog appears.
	/// </summary>
	public async Task<ChallengeUserInput> GetECodeSignatureResponse(string contractNumber, string noPayments, string amount)
	{
			return await GetChallengeUserInput(contractNumber, noPayments, amount);
	}

		/// <summary>
		/// The flag is set before the window is closed. A code dialog still awaiting in
		/// GetChallengeUserInput therefore finds the flag already set when its await returns, and
		/// does not report the close as a cancel or a NULL result.
		/// </summary>
		public Task CloseModalDialog(string dialogTitle)
		{
			_backgroundCloseDialog = true;
			return _valnerelIntraService.CloseDialogWindow(dialogTitle);
		}

		/// <summary>
		/// Code flow shared by the SMS and e-code signing. The outcome depends on the flag, then on
		/// a null response, then on the pressed button.
		/// </summary>
		private async Task<ChallengeUserInput> GetChallengeUserInput(string contractNumber, string noPayments, string amount)
		{
			ChallengeUserInput ret = new ChallengeUserInput();
			ret.ExeResult = new ExeResult();

			// Start Dialog
			MetaXchangeDTO mxRequest = GetMetaXchange4ChallengeDialog(contractNumber, noPayments, amount);

			MetaXchangeDTO mxResponse = await _dialogManager.GetUserInputByValnerelIntraTask(mxRequest, _batchLogDto, null);

			// When the window was closed from the background, ret comes back with its fresh
			// ExeResult left unchanged and ResponseCode unset.
			if (!_backgroundCloseDialog)
			{
				if (mxResponse == null)
				{
					// A null response means the dialog itself failed, so it is reported as a fatal
					// error rather than a user cancel.
					ret.ExeResult.Status = ExeStatus.IspFatalError;
					ret.ExeResult.Result.ResultCode = 99;
					ret.ExeResult.Result.ResultDescription = "Dialog returned NULL";
					return ret;
				}

				// A response with no button data is treated the same as pressing Cancel.
				if (mxResponse.Buttons.Data == null || mxResponse.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY)
				{
					ret.ExeResult.Status = ExeStatus.IspTerminate;
					ret.ExeResult.Result.ResultCode = 99;
					ret.ExeResult.Result.ResultDescription = "172*Session cancelled by the user.";
					return ret;
				}

				string challenge = string.Empty;
				// The out call overwrites the empty initial value, giving an empty string when the
				// field is absent.
				GetDialogResponse4Challenge(mxResponse, out challenge);

				ret.ExeResult.Status = ExeStatus.IspContinue;
				ret.ExeResult.Result.ResultCode = 0;
				ret.ExeResult.Result.ResultDescription = "Challange received from dialog.";
				ret.ResponseCode = challenge;
				return ret;
			}

			return ret;
		}

		/// <summary>
		/// Both buttons are added to Items; Cancel is also registered as the cancel button and OK
		/// as the default.
		/// </summary>
		private static MetaXchangeDTO GetMetaXchange4ChallengeDialog(string contractNumber, string noPayments, string amount)
		{
			MetaXchangeDTO mx = new MetaXchangeDTO();

			// Properties
			mx.MetaPage = new MetaDataPageDTO();
			mx.MetaPage.PageName = StringResource.EVVIZA_SigningFileDialogTitle1;
			mx.MetaPage.Title = StringResource.EVVIZA_SigningFileDialogTitle1;

			mx.Buttons = new MetaDataButtonsDTO();
			mx.Buttons.Items = new List<MetaDataChoiceDTO.Item>();

			// Cancel Button
			MetaDataChoiceDTO.Item button = new MetaDataChoiceDTO.Item();
			button.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
			button.Name = StringResource.CancelDialogText;
			mx.Buttons.Items.Add(button);
			mx.Buttons.Cancel = button;

			// OK Button
			button = new MetaDataChoiceDTO.Item();
			button.Key = MetaXchangeConverter.BUTTON_OK_KEY;
			button.Name = "OK";
			mx.Buttons.Items.Add(button);
			mx.Buttons.Default = button;

			// determine if it is SMSTAN based singing or eCodeTan based signing
			if (string.IsNullOrEmpty(noPayments))
			{
				// Both null and an empty string pick the SMS page, so amount is ignored whenever
				// noPayments is empty.
				mx.MetaPage.Items = GetPageItems4SmsChallangeDialog(contractNumber);
			}
			else
			{
				mx.MetaPage.Items = GetPageItems4ECodeChallangeDialog(contractNumber, noPayments, amount);
			}

			return mx;
		}

		/// <summary>
		/// Page order: read-only heading, the required code field, the validation-procedure group,
		/// then the general info group.
		/// </summary>
		private static List<MetaDataBaseDTO> GetPageItems4SmsChallangeDialog(string contractNumber)
		{
			List<MetaDataBaseDTO> pageItems = new List<MetaDataBaseDTO>
			{
				new MetaDataBaseDTO
				{
					Label = StringResource.EVVIZA_SigningFileDialogSMSTitle2,
					IsReadOnly = true
				},
				new MetaDataStringDTO
				{
					PropertyName = _CHALLENGE_RESPONSE_PROP_TYPE,
					Label = StringResource.EVVIZA_SMSCodeLabel,
					IsReadOnly = false,
					IsOptional = false
				}
			};

			// group
			var groupPlatform = new MetaDataGroupDTO
			{
				Items = new List<MetaDataBaseDTO>(),
				PropertyName = _GROUP1_PROP_TYPE,
				Label = StringResource.EVVIZA_ValidationProcedureLabel
			};

			// items
			groupPlatform.Items.Add(new MetaDataBaseDTO { Label = StringResource.EVVIZA_SMSValidationTextLabel });

			// The group carries only the SMS instruction text and has no input.
			pageItems.Add(groupPlatform);

			// group
			var group3 = GetGeneralInfoGroup(contractNumber);

			pageItems.Add(group3);

			return pageItems;
		}

		/// <summary>
		/// Public and static, so other jobs can reuse it. It has three read-only rows: the HTTPS
		/// communication partner, the communication type, and the contract number.
		/// </summary>
		public static MetaDataGroupDTO GetGeneralInfoGroup(string contractNumber)
		{
			var group0 = new MetaDataGroupDTO
			{
				Items = new List<MetaDataBaseDTO>(),
				PropertyName = _GROUP2_PROP_TYPE
			};

			// items
			group0.Items.Add(new MetaDataBaseDTO
			{
				Label = StringResource.HttpsCommunicationDialogText,
				InfoText = "Banque Cantonale Vaudoise",
				IsReadOnly = true
			});
			group0.Items.Add(new MetaDataBaseDTO
			{
				Label = StringResource.CommunicationTypeDialogText,
				InfoText = "BCVNET",
				IsReadOnly = true
			});
			// The colon is appended to the label here because the resource string has none.
			group0.Items.Add(new MetaDataBaseDTO
			{
				Label = StringResource.ContractDialogText + ":",
				InfoText = contractNumber,
				IsReadOnly = true
			});

			return group0;
		}

		/// <summary>
		/// Same layout as the SMS page, with the amount group placed between the code field and the
		/// instructions.
		/// </summary>
		private static List<MetaDataBaseDTO> GetPageItems4ECodeChallangeDialog(string contractNumber, string noPayment, string amount)
		{
			List<MetaDataBaseDTO> pageItems = new List<MetaDataBaseDTO>
			{
				new MetaDataBaseDTO
				{
					Label = StringResource.EVVIZA_SigningFileDialogECodeTitle2,
					InfoText= StringResource.EVVIZA_SigningFileDialogTitle3,
					IsReadOnly = true
				},
				new MetaDataStringDTO
				{
					PropertyName = _CHALLENGE_RESPONSE_PROP_TYPE,
					Label = StringResource.EVVIZA_ECodeLabel,
					IsReadOnly = false,
					IsOptional = false
				}
			};

			//Group AmountInfo 
			var amountGroup = new MetaDataGroupDTO
			{
				Items = new List<MetaDataBaseDTO>(),
				PropertyName = _GROUP0_PROP_TYPE
			};

			// items
			amountGroup.Items.Add(new MetaDataBaseDTO
			{
				Label = StringResource.EVVIZA_NoPayments,
				InfoText = noPayment, 
				IsReadOnly = true
			});

			// amount is a count of hundredths. For example, "12345" becomes 123.45 and is shown as
			// "123.45", and "5" becomes "0.05". Parse and Format both use the current culture, so
			// the decimal separator follows it. A null amount throws ArgumentNullException, and
			// non-numeric text throws FormatException.
			decimal decim = decimal.Parse(amount) / 100;  
			string displayAmount = string.Format("{0:0.00}", decim); 
			amountGroup.Items.Add(new MetaDataBaseDTO
			{
				Label = StringResource.EVVIZA_AmountLabel,
				InfoText = displayAmount, 
				IsReadOnly = true
			});

			pageItems.Add(amountGroup);

			// group
			var groupPlatform = new MetaDataGroupDTO
			{
				Items = new List<MetaDataBaseDTO>(),
				PropertyName = _GROUP1_PROP_TYPE,
				Label = StringResource.EVVIZA_ValidationProcedureLabel
			};

			// items
			groupPlatform.Items.Add(new MetaDataBaseDTO { Label = StringResource.EVVIZA_ECodeInstruction1 } );
			// The four instruction lines are shown in the order they are added.
			groupPlatform.Items.Add(new MetaDataBaseDTO { Label = StringResource.EVVIZA_ECodeInstruction2 });
			groupPlatform.Items.Add(new MetaDataBaseDTO { Label = StringResource.EVVIZA_ECodeInstruction3 });
			groupPlatform.Items.Add(new MetaDataBaseDTO { Label = StringResource.EVVIZA_ECodeInstruction4 });
			 
			pageItems.Add(groupPlatform);

			// group
			var group3 = GetGeneralInfoGroup(contractNumber);
			 
			pageItems.Add(group3);

			return pageItems;
		}

		/// <summary>
		/// Returns the id of the image file, or Guid.Empty on any exception inside the try. The
		/// first log call reads contract.Number and batchLogItem.Id outside the try, so a null
		/// contract or batch item throws to the caller instead.
		/// </summary>
		private async Task<Guid> CreatePhotoTanFileTask(string challenge, string fileName, ContractDetailDTO contract, BatchLogItemDTO batchLogItem)
		{
			await _valnerelLogger.DebugTask(_logType, @"Entered CreatePhotoTanFileTask: ContractDetailDTO.Number = ""{0}"" BatchLogItemDTO.Id = ""{1}""",
				contract.Number, batchLogItem.Id);

			Guid imageFileId = Guid.Empty;
			try
			{
				await _valnerelLogger.DebugTask(_logType, @"Call ValnerelIntraService.CreateEmptyFile: Contract.Id = ""{0}"" batchLogItem.Id = ""{1}"" FileName = ""{2}""",
					contract.Id, batchLogItem.Id, fileName);

				// Registers an empty temporary file, tagged "PTAN", for this contract and batch
				// item. Its id is what the dialog page later shows.
				imageFileId = await _dialogManager.ValnerelIntraService.CreateEmptyFile(contract.Id, batchLogItem.Id, fileName, @"c:\tmpData1\", fileName,
					@"c:\tmpData1\", "PTAN", FilePurposeDTO.Temporary);

				await _valnerelLogger.DebugTask(_logType, @"ValnerelIntraService.CreateEmptyFile returned: ImageFileId = ""{0}""", imageFileId);

				// The actual disk path is asked from the service rather than built from the folder
				// passed above.
				string imageFullPath = await _dialogManager.ValnerelIntraService.GetFilePath(imageFileId);

				await _valnerelLogger.DebugTask(_logType, @"ValnerelIntraService.GetFilePath returned: ImageFullPath = ""{0}""", imageFullPath);

				// Runs synchronously and writes the challenge image to that path. If it throws,
				// the catch marks the run to quit.
				_specificPlatform.EvvizaExtensions.CreatePhotoTanLocally(imageFullPath, challenge);
			}
			catch (Exception e)
			{
				await _valnerelLogger.FatalExceptionTask(_logType, e, @"Fatal exception in CreatePhotoTanFileTask");
				// Tells callers to stop, and the id is cleared so the public methods skip the
				// dialog.
				_quitPooling = true;
				imageFileId = Guid.Empty;
			}

			return imageFileId;
		}

		/// <summary>
		/// Photo dialog handling. Unlike the code overload, it never checks _backgroundCloseDialog,
		/// so a background close is evaluated like any other response.
		/// </summary>
		private async Task<ChallengeUserInput> GetChallengeUserInput(BatchLogDTO batchLogDto, Guid imageId, string contractNumber, bool isSignature)
		{
			ChallengeUserInput ret = new ChallengeUserInput();
			ret.ExeResult = new ExeResult();

			// Start Dialog
			MetaXchangeDTO mxRequest = await GetMetaXchange4ChallengeDialog(imageId, contractNumber, isSignature);
			// Only the photo page gets an AutoReloadTime; the SMS, e-code and info pages leave it
			// unset.
			mxRequest.MetaPage.AutoReloadTime = 180;

			// Passes this instance as the third argument, where every other dialog in this class
			// passes null.
			MetaXchangeDTO mxResponse = await _dialogManager.GetUserInputByValnerelIntraTask(mxRequest, batchLogDto, this);

			if (mxResponse == null)
			{
				ret.ExeResult.Status = ExeStatus.IspFatalError;
				ret.ExeResult.Result.ResultCode = 99;
				ret.ExeResult.Result.ResultDescription = "Dialog returned NULL";
				return ret;
			}

			// A missing button or a Cancel key ends the session with IspTerminate.
			if (mxResponse.Buttons.Data == null || mxResponse.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY)
			{
				ret.ExeResult.Status = ExeStatus.IspTerminate;
				ret.ExeResult.Result.ResultCode = 99;
				ret.ExeResult.Result.ResultDescription = "172*Session cancelled by the user.";
				return ret;
			}

			string challenge = string.Empty;
			GetDialogResponse4Challenge(mxResponse, out challenge);

			ret.ExeResult.Status = ExeStatus.IspContinue;
			ret.ExeResult.Result.ResultCode = 0;
			ret.ExeResult.Result.ResultDescription = "Challange received from dialog.";
			ret.ResponseCode = challenge;
			return ret;
		}

		/// <summary>
		/// Protected and awaitable because building the items needs the file path from the service.
		/// The title switches between signature and identification.
		/// </summary>
		protected async Task<MetaXchangeDTO> GetMetaXchange4ChallengeDialog(Guid imageId, string contractNumber, bool isSignature)
		{
			MetaXchangeDTO mx = new MetaXchangeDTO();

			// Properties
			mx.MetaPage = new MetaDataPageDTO();
			mx.MetaPage.PageName = isSignature ? StringResource.SignatureLabel : StringResource.EVVIZA_Identification;
			mx.MetaPage.Title = isSignature ? StringResource.SignatureLabel : StringResource.EVVIZA_Identification;

			mx.Buttons = new MetaDataButtonsDTO();
			mx.Buttons.Items = new List<MetaDataChoiceDTO.Item>();

			// Cancel Button
			MetaDataChoiceDTO.Item button = new MetaDataChoiceDTO.Item();
			button.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
			button.Name = StringResource.CancelDialogText;
			mx.Buttons.Items.Add(button);
			mx.Buttons.Cancel = button;

			// OK Button
			button = new MetaDataChoiceDTO.Item();
			button.Key = MetaXchangeConverter.BUTTON_OK_KEY;
			button.Name = "OK";
			mx.Buttons.Items.Add(button);
			mx.Buttons.Default = button;


			// PageItems
			mx.MetaPage.Items = await GetPageItems4ChallangeDialog(imageId, contractNumber, isSignature);

			return mx;
		}

		/// <summary>
		/// Unlike the SMS and e-code pages, no text field is added here. The code read later is
		/// empty unless the returned page holds a string item named _CHALLENGE_RESPONSE_PROP_TYPE.
		/// </summary>
		private async Task<List<MetaDataBaseDTO>> GetPageItems4ChallangeDialog(Guid imageFileId, string contractNumber, bool isSignature)
		{
			List<MetaDataBaseDTO> pageItems = new List<MetaDataBaseDTO>();

			MetaDataImageDTO crontoPng = new MetaDataImageDTO { IsReadOnly = true };
			// The image item's Label holds the resolved file path, and ImageFile holds its id.
			crontoPng.Label = await _dialogManager.ValnerelIntraService.GetFilePath(imageFileId);
			crontoPng.PropertyName = "PhotoTanMosaic";
			crontoPng.ImageFile = imageFileId;

			pageItems.Add(crontoPng);

			// group
			var group1 = new MetaDataGroupDTO
			{
				Items = new List<MetaDataBaseDTO>(),
				PropertyName = _GROUP1_PROP_TYPE,
				Label = StringResource.EVVIZA_ConfirmationLabel
			};

			// Challenge
			group1.Items.Add(new MetaDataBaseDTO
			{
				Label = isSignature ? StringResource.EVVIZA_QRInfoLabelSignFile : StringResource.EVVIZA_QRInfoLabel
			});

			pageItems.Add(group1);

			// The general info group comes last, as on the other pages.
			MetaDataGroupDTO group3 = GetGeneralInfoGroup(contractNumber);

			pageItems.Add(group3);
			return pageItems;
		}

		/// <summary>
		/// The out value defaults to empty when the item is missing; a present item passes its Data
		/// through, even if that is null.
		/// </summary>
		private void GetDialogResponse4Challenge(MetaXchangeDTO mx, out string challenge)
		{
			challenge = string.Empty;

			MetaDataStringDTO mdChallenge = MetaXchangeConverter.GetMetaDataStringDTO(mx.MetaPage.Items, _CHALLENGE_RESPONSE_PROP_TYPE);
			if (mdChallenge != null)
			{
				challenge = mdChallenge.Data;
			}
		}

		/// <summary>
		/// Uses the same Cancel/OK buttons as the challenge pages, but ShowInfoMessage ignores
		/// which one is pressed.
		/// </summary>
		private static MetaXchangeDTO GetMetaXchange4InfoMessage(string contractNumber, string message)
		{
			MetaXchangeDTO mx = new MetaXchangeDTO();

			// Properties
			mx.MetaPage = new MetaDataPageDTO();
			mx.MetaPage.PageName = StringResource.EVVIZA_LoginWithECodeDialogText;
			mx.MetaPage.Title = StringResource.EVVIZA_LoginWithECodeDialogText;

			mx.Buttons = new MetaDataButtonsDTO();
			mx.Buttons.Items = new List<MetaDataChoiceDTO.Item>();

			// Cancel Button
			MetaDataChoiceDTO.Item button = new MetaDataChoiceDTO.Item();
			button.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
			button.Name = StringResource.CancelDialogText;
			mx.Buttons.Items.Add(button);
			mx.Buttons.Cancel = button;

			// OK Button
			button = new MetaDataChoiceDTO.Item();
			button.Key = MetaXchangeConverter.BUTTON_OK_KEY;
			button.Name = "OK";
			mx.Buttons.Items.Add(button);
			mx.Buttons.Default = button;

			//PageItems
			mx.MetaPage.Items = GetPageItems4InfoMessage(contractNumber, message);

			return mx;
		}

		private static List<MetaDataBaseDTO> GetPageItems4InfoMessage(string contractNumber, string message)
		{
			List<MetaDataBaseDTO> pageItems = new List<MetaDataBaseDTO>();

			// group0 platform
			var group0 = new MetaDataGroupDTO
			{
				Items = new List<MetaDataBaseDTO>(),
				Label = StringResource.EVVIZA_ValidationProcedureLabel
			};

			// The caller's message becomes the only row of the group, which unlike the other
			// groups has no PropertyName.
			group0.Items.Add(new MetaDataBaseDTO { Label = message });

			pageItems.Add(group0);
			
			// group 
			var group1 = GetGeneralInfoGroup(contractNumber);
			 
			pageItems.Add(group1);

			return pageItems;
		}
		
		/// <summary>
		/// Holds _lockObject while starting the debug log call, so only one thread at a time starts
		/// one. C# does not allow await inside a lock block, so the call's task is started there
		/// and is not awaited.
		/// </summary>
		public async Task ThreadSafeLog(LogType logType, string message, params object[] args)
		{
			lock(_lockObject)
			{
				_valnerelLogger.DebugTask(logType, message, args);
			}
		}

	}
}
