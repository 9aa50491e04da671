using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
    /// <summary>
    /// Runs the secure sign dialog. It writes the challenge image to a temporary file, shows it
    /// with an input field, and returns the code the user entered. It can also show a simple error
    /// dialog.
    /// </summary>
    public class DxiDialogManager
    {
        protected readonly IHelperManager _specificPlatform;
        protected readonly FileManager _fileManager;
        protected readonly IValnerelLogManager _valnerelLogger;
        protected readonly LogType _logType;
        protected readonly DialogManager _commonDialog;
        protected readonly BatchLogDTO _batchLogDto;
        private readonly ContractDetailDTO _contract;
        protected readonly IValnerelIntraService _valnerelIntraService;

        // Property names of the dialogs for the Dxi protocol
        private const string _GROUP1_PROP_TYPE = "groupData1";
        private const string _GROUP2_PROP_TYPE = "groupData2";
        private const string _CHALLENGE_RESPONSE_PROP_TYPE = "challengeResponse";

        public DxiDialogManager(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, BatchLogDTO batchLogDto, ContractDetailDTO contract, DialogManager dialogManager, FileManager fileManager)
        {
            _specificPlatform = specificPlatform;
            _valnerelLogger = valnerelLogger;
            _logType = logType;
            _batchLogDto = batchLogDto;
            _contract = contract;
            _commonDialog = dialogManager;
            _valnerelIntraService = valnerelIntraService;
            _fileManager = fileManager;
        }

        /// <summary>
        /// Creates the secure sign file and asks the user for the response code.
        /// </summary>
        /// <param name="challenge">challenge image from the server as Base64 string</param>
        /// <returns></returns>
        public async Task<ChallengeUserInput> GetSecureSignResponseCode(string challenge, BatchLogItemDTO batchLogItem, string contractNumber, List<string> stringsToShow = null)
        {
            //Always delete previously prepared png file
            ChallengeUserInput eCodeRes = null;
            // Emptying the folder completes before the new file is created; its failures reach
            // only the log.
            await deletePreviousFiles();

            Guid imageFileId = await CreateSecureSignFileTask(challenge, _contract, batchLogItem);
            // An empty Guid means no image file was created; the method then returns null instead
            // of a ChallengeUserInput.
            if (imageFileId.CompareTo(Guid.Empty) != 0)
            {
                eCodeRes = await GetResponseCode(_batchLogDto, imageFileId, contractNumber, stringsToShow);
            }
            return eCodeRes;
        }

        /// <summary>
        /// Deletes any previously created secure sign files.
        /// </summary>
        private async Task deletePreviousFiles()
        {
            try
            {
                await _fileManager.EmptyTempFolder("SecureSign*");
            }
            catch (Exception ex)
            {
                await _valnerelLogger.FatalExceptionTask(_logType, ex, "Cannot empty temporary folder");
            }
        }

        /// <summary>
        /// Shows the piktogram image file to the user and expects the response as a numeric code
        /// </summary>
        /// <param name="imageFileId">id of the data of png mosaic previously stored as temporary file</param>
        /// <returns>number enetred by the user</returns>
        private async Task<ChallengeUserInput> GetResponseCode(BatchLogDTO batchLogDto, Guid imageFileId, string contractNumber, List<string> stringsToShow = null)
        {
            var ret = new ChallengeUserInput();
            ret.ExeResult = new ExeResult();

            MetaXchangeDTO mx = await GetMetaXchange4PiktogrammDialog(imageFileId, contractNumber, stringsToShow);
            // The dialog page reloads automatically after 180 seconds.
            mx.MetaPage.AutoReloadTime = 180;// 180 seconds

            MetaXchangeDTO mxr = await _commonDialog.GetUserInputByValnerelIntraTask(mx, batchLogDto);

            // A null reply means the dialog was aborted. That is reported as a fatal error, not as
            // a user cancel.
            if (mxr == null)
            {
                // Dialog was aborted - MX is invalid
                ret.ExeResult.Status = ExeStatus.IspFatalError;
                ret.ExeResult.Result.ResultCode = 99;
                ret.ExeResult.Result.ResultDescription = "Dialog returned NULL";
                return ret;
            }

            // No pressed button counts the same as pressing Cancel, so the session is ended.
            if (mxr.Buttons.Data == null || mxr.Buttons.Data.Key == MetaXchangeConverter.BUTTON_CANCEL_KEY)
            {
                ret.ExeResult.Status = ExeStatus.IspTerminate;
                ret.ExeResult.Result.ResultCode = 99;
                ret.ExeResult.Result.ResultDescription = "172*Session cancelled by the user.";
                return ret;
            }

            string response;
            // An empty string is returned when the response field is missing, so callers must
            // check ResponseCode even when the status is IspContinue.
            GetDialogResponse4Challenge(mxr, out response);
            ret.ExeResult.Status = ExeStatus.IspContinue;
            ret.ExeResult.Result.ResultCode = 0;
            ret.ExeResult.Result.ResultDescription = "Challange received from dialog.";
            ret.ResponseCode = response;
            return ret;
        }

        /// <summary>
        /// Creates the png file as temporary valnerel file and writes the mosaic into it.
        /// </summary>
        /// <param name="challenge">challenge image as Base64 string</param>
        /// <param name="contract">the DXI contract the temporary file belongs to</param>
        /// <param name="batchLogItem">a batchlog item needed as a key for the temporary image file</param>
        /// <returns>a GUID containing the imageFileId of the temporary piktogram png image file</returns>
        protected async Task<Guid> CreateSecureSignFileTask(string challenge, ContractDetailDTO contract, BatchLogItemDTO batchLogItem)
        {
            // The fixed name "SecureSign.000.png" matches the "SecureSign*" pattern that
            // deletePreviousFiles clears before each run.
            string imageFileName = "SecureSign.000.png";
            await _valnerelLogger.DebugTask(_logType, "Call ValnerelIntraService.CreateEmptyFile: Contract.Id = \"{0}\" batchLogItem.Id = \"{1}\" FileName = \"{2}\"", contract.Id, batchLogItem.Id, imageFileName);
            var imageFileId = await _commonDialog.ValnerelIntraService.CreateEmptyFile(contract.Id, batchLogItem.Id, imageFileName, @"c:\tmpData\", imageFileName, @"c:\tmpData\", "PTAN", FilePurposeDTO.TemporaryInput);
            await _valnerelLogger.DebugTask(_logType, "ValnerelIntraService.CreateEmptyFile returned: ImageFileId = \"{0}\"", imageFileId);

            await _valnerelLogger.DebugTask(_logType, "Call ValnerelIntraService.GetFilePath");
            string imageFullPath = await _commonDialog.ValnerelIntraService.GetFilePath(imageFileId);
            await _valnerelLogger.DebugTask(_logType, "ValnerelIntraService.GetFilePath returned: ImageFullPath = \"{0}\"", imageFullPath);

            // Throws FormatException when challenge is not valid Base64; nothing in this method
            // catches it.
            byte[] bytes = Convert.FromBase64String(challenge);
            FileManager file = new FileManager(_specificPlatform, _commonDialog.ValnerelIntraService, _valnerelLogger, _logType);
            bool success = await file.Write2File(imageFullPath, bytes);
            // The write result is only logged. The file is still registered and its id returned
            // even if the write failed.
            await _valnerelLogger.DebugTask(_logType, " Write piktogramm into file: IsWritten = \"{0}\"", success);

            await _valnerelLogger.DebugTask(_logType, "Call ValnerelIntraService.UpdateFile");
            // Called after the bytes are written so that the service records the file with its
            // final content.
            await _commonDialog.ValnerelIntraService.UpdateFile(imageFileId);
            return imageFileId;
        }

        /// <summary>
        /// Prepares the MetaExchange container to be transmitted to the GUI.
        /// </summary>
        /// <param name="imageFileId">GUID containing the imageFileId of the temporary piktogram png image file</param>
        /// <returns></returns>
        private async Task<MetaXchangeDTO> GetMetaXchange4PiktogrammDialog(Guid imageFileId, string contractNumber, List<string> stringsToShow = null)
        {
            MetaXchangeDTO mx = new MetaXchangeDTO();

            mx.MetaPage = new MetaDataPageDTO();
            mx.MetaPage.PageName = StringResource.ChallengeDialog;
            mx.MetaPage.Title = StringResource.ChallengeDialog;

            mx.Buttons = new MetaDataButtonsDTO();
            mx.Buttons.Items = new List<MetaDataChoiceDTO.Item>();

            MetaDataChoiceDTO.Item mdci = new MetaDataChoiceDTO.Item();
            mdci.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
            mdci.Name = StringResource.CancelDialogText;
            mx.Buttons.Items.Add(mdci);
            // Cancel is both listed and set as the Cancel button, so closing the dialog maps to
            // BUTTON_CANCEL_KEY, which GetResponseCode treats as termination.
            mx.Buttons.Cancel = mdci;

            mdci = new MetaDataChoiceDTO.Item();
            mdci.Key = MetaXchangeConverter.BUTTON_OK_KEY;
            mdci.Name = "OK";
            mx.Buttons.Items.Add(mdci);
            mx.Buttons.Default = mdci;

            mx.MetaPage.Items = await GetPageItems4PiktogrammDialog(imageFileId, contractNumber, stringsToShow);
            return mx;
        }

        /// <summary>
        /// Shows an error page with OK as the default and Cancel listed but not set as the Cancel
        /// button. It does not wait for or read the user's choice.
        /// </summary>
        public async Task GetErrorMessage(string errorTitle, string erroMessage, BatchLogItemDTO batchLog)
        {
            MetaXchangeDTO mx = new MetaXchangeDTO();

            mx.MetaPage = new MetaDataPageDTO();
            mx.MetaPage.PageName = StringResource.ErrorDialog;
            mx.MetaPage.Title = StringResource.ErrorDialog;

            mx.Buttons = new MetaDataButtonsDTO();
            mx.Buttons.Items = new List<MetaDataChoiceDTO.Item>();

            MetaDataChoiceDTO.Item mdciCancel = new MetaDataChoiceDTO.Item();
            mdciCancel.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
            mdciCancel.Name = StringResource.CancelDialogText;

            MetaDataChoiceDTO.Item mdciOk = new MetaDataChoiceDTO.Item();
            mdciOk.Key = MetaXchangeConverter.BUTTON_OK_KEY;
            mdciOk.Name = "OK";

            mx.Buttons.Items.Add(mdciCancel);
            mx.Buttons.Items.Add(mdciOk);
            mx.Buttons.Cancel = null;
            mx.Buttons.Default = mdciOk;

            List<MetaDataBaseDTO> mdbl = new List<MetaDataBaseDTO>();
            MetaDataBaseDTO mdb = new MetaDataBaseDTO();
            mdb.Label = errorTitle;
            mdb.PropertyName = "ErrorTitle";
            mdbl.Add(mdb);
            // The message is set after mdb was added to the list; this still works because the
            // list holds the same object.
            mdb.InfoText = erroMessage;

            mx.MetaPage.Items = mdbl;

            // The object id combines the batch log id with a new Guid, so every error dialog gets
            // a distinct name in the "Global\" namespace.
            var objectId = "Global\\" + batchLog.Id.ToString() + Guid.NewGuid().ToString();
            await _valnerelIntraService.NeedUserInput(batchLog.Id, mx.MetaPage, mx.Buttons, objectId);
        }

        private async Task<List<MetaDataBaseDTO>> GetPageItems4PiktogrammDialog(Guid imageFileId, string contractNumber, List<string> resourcesToShow = null)
        {
            List<MetaDataBaseDTO> pageItems = new List<MetaDataBaseDTO>();
            // A caller-supplied list needs at least four entries, in this order: info text,
            // response label, group label, group item label. A shorter list throws
            // ArgumentOutOfRangeException.
            if (resourcesToShow == null)
                resourcesToShow = new List<string>() { StringResource.DXI_PiktogrammInfoText, //InfoText
                                                       StringResource.DXI_ResponseCode,
                                                       StringResource.DXI_ConfirmationLabel,
                                                       StringResource.DXI_PiktoInfoLabel
                                                     };

            // The mosaic image file is the first item in the list
            var mi = new MetaDataImageDTO() { IsReadOnly = true };
            // The image item's label holds the file path, not a display text.
            mi.Label = await _commonDialog.ValnerelIntraService.GetFilePath(imageFileId);
            mi.PropertyName = "PhotoTanMosaic";
            mi.ImageFile = imageFileId;

            pageItems.Add(mi);

            //User response needed from a text filed
            MetaDataBaseDTO mdb = new MetaDataStringDTO();
            // This property name is how GetDialogResponse4Challenge finds the user's input in the
            // reply, so the two must stay the same.
            mdb.PropertyName = _CHALLENGE_RESPONSE_PROP_TYPE;
            mdb.InfoText = resourcesToShow[0];
            mdb.Label = resourcesToShow[1];
            mdb.IsReadOnly = false;
            mdb.IsOptional = false;
            pageItems.Add(mdb);

            //Group of informative items
            MetaDataGroupDTO mdg = new MetaDataGroupDTO() { Items = new List<MetaDataBaseDTO>(), PropertyName = _GROUP1_PROP_TYPE, Label = resourcesToShow[2] };
            mdg.Items.Add(new MetaDataBaseDTO() { Label = resourcesToShow[3] });
            pageItems.Add(mdg);

            // Displaying the general bank information group
            var mdgg = GetGeneralInfoGroup(contractNumber);
            pageItems.Add(mdgg);

            return pageItems;
        }

        /// <summary>
        /// Builds the read-only group showing the bank name from the contract given to the
        /// constructor and the contractNumber passed in, which may differ from that contract.
        /// </summary>
        public MetaDataGroupDTO GetGeneralInfoGroup(string contractNumber)
        {
            //Group of bank related data (bank name, contract number)
            MetaDataGroupDTO mdg = new MetaDataGroupDTO() { Items = new List<MetaDataBaseDTO>(), PropertyName = _GROUP2_PROP_TYPE };

            //Creating elements of the group
            mdg.Items.Add(new MetaDataBaseDTO() { Label = StringResource.HttpsCommunicationDialogText, InfoText = _contract.BankName, IsReadOnly = true });

            string label = StringResource.ContractDialogText + ":";
            mdg.Items.Add(new MetaDataBaseDTO() { Label = label, InfoText = contractNumber, IsReadOnly = true });
            return mdg;
        }

        /// <summary>
        /// Extracts the data entered by the user from a dialog server response container
        /// </summary>
        /// <param name="mx">dialog server response container</param>
        /// <param name="challenge">The response code as string</param>
        private void GetDialogResponse4Challenge(MetaXchangeDTO mx, out string challenge)
        {
            challenge = string.Empty;
            // Looks up the response field by property name; the order of items in the reply does
            // not matter.
            MetaDataStringDTO mds = MetaXchangeConverter.GetMetaDataStringDTO(mx.MetaPage.Items, _CHALLENGE_RESPONSE_PROP_TYPE);
            if (mds != null)
                challenge = mds.Data;
        }
    }
}
