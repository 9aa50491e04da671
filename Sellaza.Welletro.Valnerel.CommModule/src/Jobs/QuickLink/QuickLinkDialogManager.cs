/*
 * Asks the user to confirm a QuickLink login through the shared DialogManager and turns the reply
 * into a ChallengeUserInput. GetPhotoTanChallenge maps the contract's bank id to a short bank
 * name. GetChallengeUserInput then builds a MetaXchangeDTO with Cancel and OK buttons and a single
 * label, and passes it to the DialogManager. It reads the chosen button to decide whether the
 * session continues or ends. When BackgroundClose is set, the reply is not examined, and the
 * outcome is always "continue" with ResponseCode "OK".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;

using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.QuickLink
{
	public class QuickLinkDialogManager
	{
		protected readonly DialogManager _dialogManager;
		protected readonly XHelper.ServiceContracts.IHelperManager _specificPlatform;
		protected readonly IValnerelLogManager _valnerelLogger;
		protected readonly LogType _logType;
		protected readonly QuickLinkParams _sellazaParams;
		protected readonly BatchLogDTO _batchLogDto;
		protected readonly IValnerelIntraService _valnerelIntraService;


		/// <summary>
		/// GetChallengeUserInput reads this only after the dialog call has completed. A value set
		/// while the dialog is open therefore applies to that call.
		/// </summary>
		private bool _backgroundCloseDialog;
		public bool BackgroundClose
		{
			get
			{
				return _backgroundCloseDialog;
			}
			set
			{
				_backgroundCloseDialog = value;
			}
		}

		public QuickLinkDialogManager(
			IValnerelIntraService valnerelIntraService,
			XHelper.ServiceContracts.IHelperManager specificPlatform,
			IValnerelLogManager valnerelLogger,
			LogType logType,
			BatchLogDTO batchLogDto,
			QuickLinkParams sellazaParams,
			DialogManager dialogManager)
		{
			_specificPlatform = specificPlatform;
			_valnerelLogger = valnerelLogger;
			_logType = logType;
			_sellazaParams = sellazaParams;
			_batchLogDto = batchLogDto;
			_dialogManager = dialogManager;
			_valnerelIntraService = valnerelIntraService;
		}
        
        public DialogManager InnerManager
        {
            get
            {
                return _dialogManager;
            }
        }

		private const string _CHALLENGE_RESPONSE_PROP_TYPE = "otherAction";

		/// <summary>
		/// This always passes false for isSignature, so the dialog uses the login title. It uses
		/// the class's own batch log, not batchLogItem.
		/// </summary>
		public async Task<ChallengeUserInput> GetPhotoTanChallenge(string challenge, string fileName,
									ContractDetailDTO contract, BatchLogItemDTO batchLogItem)
		{
			string bankId = _getBankIdFromContract(contract);
			return await GetChallengeUserInput(_batchLogDto, contract.Number, false, bankId);
		}

		/// <summary>
		/// The _batchLogDto parameter hides the field of the same name, so the caller's value is
		/// the one handed to the DialogManager. The outcomes are: IspFatalError/99 for a null
		/// reply, IspTerminate/99 for Cancel or no chosen button, and IspContinue/0 otherwise.
		/// </summary>
		protected async Task<ChallengeUserInput> GetChallengeUserInput(BatchLogDTO _batchLogDto, string number, bool isSignature, string bankNick)
		{
			ChallengeUserInput ret = new ChallengeUserInput();

			ret.ExeResult = new ExeResult();


			// get dialog and challenge code
			MetaXchangeDTO mxDTO = await GetMetaXchange4ChallengeDialog(string.Empty, isSignature, bankNick);
			// An empty contract number is passed to GetMetaXchange4ChallengeDialog. The label
			// built there depends only on bankNick.
			MetaXchangeDTO result = await _dialogManager.GetUserInputByValnerelIntraTask(mxDTO, _batchLogDto, null);
			// When the flag is set, a null reply or a Cancel is not detected, and the else branch
			// reports success.
			if (!_backgroundCloseDialog)
			{
				if (result == null)
				{
					ret.ExeResult.Status = ExeStatus.IspFatalError;
					ret.ExeResult.Result.ResultCode = 99;
					ret.ExeResult.Result.ResultDescription = "Dialog returned NULL";
					return ret;
				}

				// test if cancel button was selected
				if ((result.Buttons.Data == null) || (result.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY))
				{
					// A missing chosen button is handled the same way as a press of Cancel.
					ret.ExeResult.Status = ExeStatus.IspTerminate;
					ret.ExeResult.Result.ResultCode = 99;
					ret.ExeResult.Result.ResultDescription = "172*Session cancelled by the user.";
					return ret;
				}

				string response = string.Empty;
				ret.ExeResult.Status = ExeStatus.IspContinue;
				ret.ExeResult.Result.ResultCode = 0;
				ret.ExeResult.Result.ResultDescription = "Challange received from dialog.";
				// On the interactive path the response code stays empty. Only the background path
				// sets "OK".
				ret.ResponseCode = response;
			}
			else
			{
				ret.ExeResult.Status = ExeStatus.IspContinue;
				ret.ExeResult.Result.ResultCode = 0;
				ret.ExeResult.Result.ResultDescription = "Challange received from dialog.";
				ret.ResponseCode = "OK";
			}

			return ret;
		}

		/// <summary>
		/// Cancel is added first and marked as the Cancel button. OK is added second and marked as
		/// the Default. Page name and title are both the signature label or both the login label,
		/// depending on isSignature.
		/// </summary>
		private async Task<MetaXchangeDTO> GetMetaXchange4ChallengeDialog(string contractNumber, bool isSignature, string bankNick)
		{
			MetaXchangeDTO mx = new MetaXchangeDTO();
			mx.MetaPage = new MetaDataPageDTO();
			mx.MetaPage.PageName = isSignature ? StringResource.SignatureLabel : StringResource.QL_Login;
			mx.MetaPage.Title = isSignature ? StringResource.SignatureLabel : StringResource.QL_Login;
			mx.Buttons = new MetaDataButtonsDTO();
			mx.Buttons.Items = new List<MetaDataChoiceDTO.Item>();

			MetaDataChoiceDTO.Item it = new MetaDataChoiceDTO.Item();
			it.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
			it.Name = StringResource.CancelDialogText;
			mx.Buttons.Items.Add(it);
			mx.Buttons.Cancel = it;

			it = new MetaDataChoiceDTO.Item();
			it.Key = MetaXchangeConverter.BUTTON_OK_KEY;
			it.Name = "OK";
			mx.Buttons.Items.Add(it);
			mx.Buttons.Default = it;

            mx.MetaPage.Items =	await	GetPageItems4ChallangeDialog(contractNumber, isSignature, bankNick);
            return mx;
		}

		/// <summary>
		/// This returns one label item, with bankNick placed into the resource format string. For
		/// example, bankNick "SKB" is substituted for {0}.
		/// </summary>
		private async Task<List<MetaDataBaseDTO>> GetPageItems4ChallangeDialog(string contractNumber, bool isSignature, string bankNick)
		{
			List<MetaDataBaseDTO> items = new List<MetaDataBaseDTO>();
			string str = string.Format((StringResource.QL_PleaseConfirmLogin), bankNick);
			items.Add(new MetaDataBaseDTO() { Label = str });
			return items;
		}

		/// <summary>
		/// The id "790" gives "BEKB", "8307" gives "DC" and "8396" gives "SLG". Any other id,
		/// including null, falls through to "SKB". A null contract throws before any comparison.
		/// </summary>
		private string _getBankIdFromContract(ContractDetailDTO contractDetail)
		{
			if (contractDetail.BankId == "790")
				return "BEKB";

			else if(contractDetail.BankId == "8307")
				return "DC";	

			else if(contractDetail.BankId == "8396")
				return "SLG";	

			return "SKB";
		}
	}
}
