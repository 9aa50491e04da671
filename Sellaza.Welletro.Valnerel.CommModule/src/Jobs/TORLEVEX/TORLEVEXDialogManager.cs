/*
 * Runs a photo-TAN challenge dialog: the challenge image is stored as a file and shown to the user
 * next to an input field, and the code the user types is returned. GetPhotoTanChallenge decodes
 * the base64 challenge into a PNG through CreateSecureSignFileTask. GetChallengeUserInput then
 * builds a page with the image, a required text field and a hint, sends it through the
 * DialogManager, and turns the reply into a ChallengeUserInput. The text field's property name is
 * the shared key that GetDialogResponse4Challenge uses to read the code back.
 * CreatePhotoTanFileTask is a second way to produce the image: it has the platform extension
 * render the challenge instead of decoding it.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.TORLEVEX
{
    public class TORLEVEXDialogManager
    {

        protected readonly DialogManager _dialogManager;
        protected readonly IHelperManager _specificPlatform;
        protected readonly IValnerelLogManager _valnerelLogger;
        protected readonly LogType _logType;
        protected readonly TORLEVEXParams _sellazaParams;
        protected readonly BatchLogDTO _batchLogDto;
        protected readonly IValnerelIntraService _valnerelIntraService;
        /// <summary>
        /// When true, GetChallengeUserInput returns its default result without looking at the
        /// dialog reply.
        /// </summary>
        bool _backgroundCloseDialog = false;

        /// <summary>
        /// Property name of the text field on the challenge page; the same constant finds the
        /// user's entry in the reply.
        /// </summary>
        const string _CHALLENGE_RESPONSE_PROP_TYPE = "challengeResponse";

        public TORLEVEXDialogManager(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType,
                                BatchLogDTO batchLogDto, TORLEVEXParams sellazaParams, DialogManager dialogManager)
        {
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _sellazaParams = sellazaParams;
            _batchLogDto = batchLogDto;
            _dialogManager = dialogManager;
            _valnerelIntraService = valnerelIntraService;
        }

        /// <summary>
        /// Returns null when no image file id was obtained, so callers need to handle null as well
        /// as the statuses that GetChallengeUserInput sets.
        /// </summary>
        public async Task<ChallengeUserInput> GetPhotoTanChallenge(string challenge, string fileName, ContractDetailDTO contract, BatchLogItemDTO batchLogItem)
        {
            ChallengeUserInput eCodeRes = null;
            Guid iconFileId = await CreateSecureSignFileTask(challenge, contract, batchLogItem);
            if (iconFileId.CompareTo(Guid.Empty) != 0)
            {
                eCodeRes = await  this.GetChallengeUserInput(_batchLogDto, iconFileId, contract.Number, false);
            }

            return eCodeRes;
        }

        /// <summary>
        /// Maps the dialog reply to a status. A null reply is a fatal error, a missing or cancel
        /// button means terminate, and anything else continues with the entered code in
        /// ResponseCode. Both failure paths use result code 99, and success uses 0.
        /// </summary>
        protected async Task<ChallengeUserInput> GetChallengeUserInput(BatchLogDTO _batchLogDto, Guid imageFileId, String number, bool isSignature)
        {
            ChallengeUserInput ret = new ChallengeUserInput();
            ret.ExeResult = new ExeResult();

            //prepare MxResponse
            MetaXchangeDTO mxRequest = await this.GetMetaXchange4ChallengeDialog(String.Empty, isSignature, imageFileId);

            //call user gateway service with mx request
            MetaXchangeDTO mxResponse = await _dialogManager.GetUserInputByValnerelIntraTask(mxRequest, _batchLogDto, null);
            if (!_backgroundCloseDialog)
            {
                if (mxResponse == null)
                {
                    ret.ExeResult.Status = ExeStatus.IspFatalError;
                    ret.ExeResult.Result.ResultCode = 99;
                    ret.ExeResult.Result.ResultDescription = "Dialog returned NULL";
                    return ret;
                }

                // A reply with no pressed button counts as a cancel, the same as the cancel key.
                if (mxResponse.Buttons.Data == null || mxResponse.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY)
                {
                    ret.ExeResult.Status = ExeStatus.IspTerminate;
                    ret.ExeResult.Result.ResultCode = 99;
                    ret.ExeResult.Result.ResultDescription = "172*Session cancelled by the user.";
                    return ret;
                }

                string challengeResponse = string.Empty;
                // An empty entry or a missing field is not rejected here; ResponseCode then holds
                // the empty string.
                this.GetDialogResponse4Challenge(mxResponse, out challengeResponse);
                
                ret.ExeResult.Status = ExeStatus.IspContinue;
                ret.ExeResult.Result.ResultCode = 0;
                ret.ExeResult.Result.ResultDescription = "Challange received from dialog.";
                ret.ResponseCode = challengeResponse;

                return ret;
            }
            else
            {
                return ret;
            }
        }

        /// <summary>
        /// Finds the string item that carries the challenge property name in the returned page; if
        /// there is none, the output stays empty.
        /// </summary>
        void GetDialogResponse4Challenge(MetaXchangeDTO mxResponse, out string challengeResponse)
        {
            challengeResponse = string.Empty;
            MetaDataStringDTO comboItem = MetaXchangeConverter.GetMetaDataStringDTO(mxResponse.MetaPage.Items, _CHALLENGE_RESPONSE_PROP_TYPE);
            if (comboItem != null)
            {
                challengeResponse = comboItem.Data;
            }
        }

        /// <summary>
        /// Builds the page named Cronto with two buttons: cancel, whose key GetChallengeUserInput
        /// checks, and OK as the default.
        /// </summary>
        private async Task<MetaXchangeDTO> GetMetaXchange4ChallengeDialog(string contractNumber, bool isSignature, Guid imageId)
        {
            MetaXchangeDTO mx = new MetaXchangeDTO();
            mx.MetaPage = new MetaDataPageDTO();
            mx.MetaPage.PageName = "Cronto";
            mx.MetaPage.Title = "Cronto";

            mx.Buttons = new MetaDataButtonsDTO();
            mx.Buttons.Items = new List<MetaDataChoiceDTO.Item>();
            MetaDataChoiceDTO.Item item1 = new MetaDataChoiceDTO.Item();
            item1.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
            item1.Name = StringResource.CancelDialogText;
            mx.Buttons.Items.Add(item1);
            mx.Buttons.Cancel = item1;
            item1 = new MetaDataChoiceDTO.Item();
            item1.Key = MetaXchangeConverter.BUTTON_OK_KEY;
            item1.Name = "OK";
            mx.Buttons.Items.Add(item1);
            mx.Buttons.Default = item1;

            mx.MetaPage.Items = await this.GetPageItems4ChallangeDialog(imageId, contractNumber, isSignature);

            return mx;
        }

        /// <summary>
        /// Creates three items in display order: the read-only image, referenced by file id and
        /// labelled with its path; the required code field, keyed by the challenge property name;
        /// and a scan hint.
        /// </summary>
        private async Task<List<MetaDataBaseDTO>> GetPageItems4ChallangeDialog(Guid imageFileId, String contractNumber, bool isSignature)
        {
            List<MetaDataBaseDTO> pageItems = new List<MetaDataBaseDTO>();
            MetaDataImageDTO crontoPng = new MetaDataImageDTO { IsReadOnly = true, Label = await _dialogManager.ValnerelIntraService.GetFilePath(imageFileId), PropertyName = "PhotoTanMosaic", ImageFile = imageFileId };
            pageItems.Add(crontoPng);
            pageItems.Add(new MetaDataStringDTO { PropertyName = _CHALLENGE_RESPONSE_PROP_TYPE, Label = StringResource.TORLEVEX_EnterCode, IsReadOnly = false, IsOptional = false });
            pageItems.Add(new MetaDataBaseDTO { Label = StringResource.TORLEVEX_ScanCronto });
            
            return pageItems;
        }

        /// <summary>
        /// Creates an archive file record, resolves its path and has the platform extension render
        /// the challenge into it. Any failure is logged and reported as Guid.Empty, which callers
        /// can test the same way GetPhotoTanChallenge does.
        /// </summary>
        protected async Task<Guid> CreatePhotoTanFileTask(string challenge, string fileName, ContractDetailDTO contract, BatchLogItemDTO batchLogItem)
        {

            await _valnerelLogger.DebugTask(_logType, "Entered TORLEVEXDialogManager.CreatePhotoTanFileTask: ContractDetailDTO.Number = \"{0}\" BatchLogItemDTO.Id = \"{1}\"", contract.Number, batchLogItem.Id);

            Guid imageFileId = Guid.Empty;
            try
            {
                await _valnerelLogger.DebugTask(_logType, "Call ValnerelIntraService.CreateEmptyFile: Contract.Id = \"{0}\" batchLogItem.Id = \"{1}\" FileName = \"{2}\"", contract.Id, batchLogItem.Id, fileName);
                imageFileId = await _dialogManager.ValnerelIntraService.CreateEmptyFile(contract.Id, batchLogItem.Id, fileName, "c:\\tmpData1\\", fileName, "c:\\tmpData1\\", "PTAN", FilePurposeDTO.Archiving);
                await _valnerelLogger.DebugTask(_logType, "ValnerelIntraService.CreateEmptyFile returned: ImageFileId = \"{0}\"", imageFileId);

                string imageFullPath = await _dialogManager.ValnerelIntraService.GetFilePath(imageFileId);
                await _valnerelLogger.DebugTask(_logType, "ValnerelIntraService.GetFilePath returned: ImageFullPath = \"{0}\"", imageFullPath);

                _specificPlatform.EvvizaExtensions.CreatePhotoTanLocally(imageFullPath, challenge);
            }
            catch (System.Exception exc)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, exc, "Fatal exception in CreatePhotoTanFileTask");
                imageFileId = Guid.Empty;
            }

            await _valnerelLogger.DebugTask(_logType, "Exited TORLEVEXDialogManager.CreatePhotoTanFileTask: ContractDetailDTO.Number = \"{0}\" BatchLogItemDTO.Id = \"{1}\"", contract.Number, batchLogItem.Id);
            return imageFileId;
        }

        /// <summary>
        /// Has no catch, so a challenge that is not valid base64 or a failing service call throws
        /// to the caller.
        /// </summary>
        protected async Task<Guid> CreateSecureSignFileTask(string challenge, ContractDetailDTO contract, BatchLogItemDTO batchLogItem)
        {

            String imageFileName = "SecureSign.000.png";
            await _valnerelLogger.DebugTask(_logType, "Call ValnerelIntraService.CreateEmptyFile: Contract.Id = \"{0}\" batchLogItem.Id = \"{1}\" FileName = \"{2}\"", contract.Id, batchLogItem.Id, imageFileName);
            Guid imageFileId = await _valnerelIntraService.CreateEmptyFile(contract.Id, batchLogItem.Id, imageFileName, "c:\\tmpData\\", imageFileName, "c:\\tmpData\\", "PTAN", FilePurposeDTO.Archiving);
            await _valnerelLogger.DebugTask(_logType, "ValnerelIntraService.CreateEmptyFile returned: ImageFileId = \"{0}\"", imageFileId);

            await _valnerelLogger.DebugTask(_logType, "Call ValnerelIntraService.GetFilePath");
            String imageFullPath = await _valnerelIntraService.GetFilePath(imageFileId);
            await _valnerelLogger.DebugTask(_logType, "ValnerelIntraService.GetFilePath returned: ImageFullPath = \"{0}\"", imageFullPath);

            // The challenge is expected to be the base64 encoding of the PNG image itself.
            byte[] imageBytes = Convert.FromBase64String(challenge); // convert back

            FileManager fileManager = new FileManager(_specificPlatform, _valnerelIntraService, _valnerelLogger, _logType);
            // The write outcome is logged, and the file record is updated with UpdateFile before
            // the id is returned.
            bool isWritten = await fileManager.Write2File(imageFullPath, imageBytes);
            await _valnerelLogger.DebugTask(_logType, " Write piktogramm into file: IsWritten = \"{0}\"", isWritten);

            await _valnerelLogger.DebugTask(_logType, "Call ValnerelIntraService.UpdateFile");
            await _valnerelIntraService.UpdateFile(imageFileId);

            return imageFileId;
        }
    }

}
