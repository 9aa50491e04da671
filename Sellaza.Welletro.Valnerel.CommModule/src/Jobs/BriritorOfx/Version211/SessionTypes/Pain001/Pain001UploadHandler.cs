/*
 * Uploads a PAIN.001 payment file to the bank over OFX. It reuses DtaUploadHandler as the base and
 * uses Pain001ResponseManager to read the reply. DoUploadTask first fetches the stored P001 file.
 * It then builds a request through GetPain001UploadRequest: a sign-on block, a new transaction id
 * from the shared session data, and the file zipped on disk and Base64-encoded. UploadTask posts
 * the request to a variant of the base URL. The reply is interpreted, and the raw XML is attached
 * to the batch log item. The gzip helpers getCompressedString and compressPainFile share copyTo.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Text;
using System.Windows.Forms;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.DTA;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.PAIN001;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.DTA;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common;
using XHelper.ServiceContracts;
using Ionic.Zlib;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.Pain001
{
  public class Pain001UploadHandler : DtaUploadHandler
  {
    public Pain001UploadHandler(IValnerelIntraService valnerelIntraService,
      IHelperManager specificPlatform, IValnerelLogManager valnerelLogger,
      LogType logType, BriritorOfxParams briritorOfxParams, SessionSharedData sharedData)
      : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, briritorOfxParams, sharedData)
    {
      // Assigned after the base constructor runs, so _responseManager refers to the PAIN.001
      // parser for this handler.
      _responseManager = new Pain001ResponseManager(valnerelLogger, logType);
    }

    public override async Task<ExeResult> DoUploadTask(string logGuid, ContractDetailDTO contractDetail,
      BatchLogItemDTO batchLogItem)
    {
      ExeResult result = new ExeResult();

      FileInfoExt fileInfoExt;
      // A missing file is a fatal ISP error with code 1, and nothing is sent.
      fileInfoExt = await _fileManager.DownloadFileFromIntraServiceTask(batchLogItem, FileExtension.P001);
      if (fileInfoExt == null)
      {
        result.Status = ExeStatus.IspFatalError;
        result.Result.ResultCode = 1;
        result.Result.ResultDescription = "Cannot find PAIN001 file";
        return result;
      }

      // The advice code must parse as an integer, because GetPain001UploadRequest passes it to
      // int.Parse.
      var adviceCode = BatchLogUtil.GetAdviceTypeCodeStr(batchLogItem);
      var uploadRequest = await GetPain001UploadRequest(adviceCode, contractDetail.Number, fileInfoExt);

      // Post failures come back from UploadTask as code -1 rather than as exceptions. They are
      // reported as fatal with UploadTask's description.
      FileUploadResponse uploadResponse = await UploadTask(logGuid, uploadRequest);
      if (uploadResponse.Result.ResultCode != 0)
      {
        result.Result.ResultCode = uploadResponse.Result.ResultCode;
        result.Result.ResultDescription = uploadResponse.Result.ResultDescription;
        result.Status = ExeStatus.IspFatalError;
        return result;
      }
      // The file name used in the result messages is the ValnerelFilename placed in the request.
      Result fileResult = await _responseManager.GetResult(logGuid, uploadResponse.XmlResponse,
        uploadRequest.BriritorPain001MsgsRqV1.BriritorPainUploadRequest.PainUploadRequest.BriritorPainFileName);

      // The raw XML reply is saved as a .txt back-office file even when GetResult failed. A
      // failure to attach it is logged and appended to the description, but it does not change the
      // result code.
      string responseFileName = await _fileManager.GenerateResponseFileNameTask("OFX", fileInfoExt.ValnerelFileInfo.OriginalName, "txt");
      if (!await _fileManager.AddFile2BatchLogItem(batchLogItem, contractDetail, responseFileName, uploadResponse.XmlResponse, "AUTO.PTK.OFX", FilePurposeDTO.BackOffice))
      {
        await ValnerelLogger.ErrorTask(LogType, "LogGuid = \"{0}\" Message = \"Response file is NOT added to BatchLogItemDTO\"", logGuid);
        fileResult.ResultDescription += "; Response file is NOT added to BatchLogItemDTO";
      }
      result.Result.ResultCode = fileResult.ResultCode;
      result.Result.ResultDescription = fileResult.ResultDescription;
      // Code 0 maps to Ok. Any other code from the response, such as 99, maps to IspError rather
      // than IspFatalError.
      result.Status = fileResult.ResultCode == 0 ? ExeStatus.Ok : ExeStatus.IspError;

      return result;
    }

    private async Task<OfxPainUploadRequest> GetPain001UploadRequest(string adviceCode,
      string contractNumber, FileInfoExt fileInfoExt)
    {
      // int.Parse throws FormatException for a non-numeric advice code, which stops request
      // building before any file work.
      var dummy = int.Parse(adviceCode);
      var request = new OfxPainUploadRequest();
      // SignonMessage
      request.SignOnMsgsRqV1 = new SignonRequestMessageSetV1();
      request.SignOnMsgsRqV1.SignOnRequest = new SignonRequest(contractNumber, _briritorOfxParams, false);
      // UploadRequest
      _sharedData.TransactionIdCounter++;
      request.BriritorPain001MsgsRqV1 = new BRIRITOR_PAINMSGSRQV1();
      request.BriritorPain001MsgsRqV1.BriritorPainUploadRequest = new BRIRITOR_PAINULTRNRQ();
      request.BriritorPain001MsgsRqV1.BriritorPainUploadRequest.TransactionUID = _sharedData.GetTransactionId(_sharedData.TransactionIdCounter);
      request.BriritorPain001MsgsRqV1.BriritorPainUploadRequest.PainUploadRequest = new BRIRITOR_PAINULRQ();
      request.BriritorPain001MsgsRqV1.BriritorPainUploadRequest.PainUploadRequest.BriritorPainOrderType = "XE2";
      //pain file
      byte[] byteData = null;
      //in order for the ZIP to work the file needs to be compressed as it is
      var painFileBase64 = Encoding.UTF8.GetString(fileInfoExt.ContentBytes, 0, fileInfoExt.ContentBytes.Length);

      // The zip file and the compress folder are placed in the directory of the intra service's
      // copy of the file.
      string tmpFileName_ = await ValnerelIntra.GetFilePath(fileInfoExt.FileId);
      string tmpPath_ = Path.GetDirectoryName(tmpFileName_);
      string zipFile = Path.Combine(tmpPath_, "pain001.zip");
      string folderCompressPath_ = Path.Combine(tmpPath_, "compress");
      // The compress folder is created if missing and then emptied, so no files from an earlier
      // run remain in it.
      if (!await SpecificPlatform.FolderManager.AnyFolderExists(folderCompressPath_))
        await SpecificPlatform.FolderManager.CreateFreeFolder(folderCompressPath_);

      var res = await SpecificPlatform.FolderManager.GetFiles(Path.Combine(tmpPath_, "compress"));
      if(res.Length != 0)
      {
        foreach(string file in res)
		      await _fileManager.DeleteFileTask(file);
      }

      // byteData is set only when CompressFile reports success.
      if(SpecificPlatform.FileCompression.CompressFile(tmpFileName_, zipFile))
          byteData = await SpecificPlatform.FileManager.ReadAllBytes(zipFile);

      request.BriritorPain001MsgsRqV1.BriritorPainUploadRequest.PainUploadRequest.BriritorPain001 = Convert.ToBase64String(byteData);
      request.BriritorPain001MsgsRqV1.BriritorPainUploadRequest.PainUploadRequest.BriritorPainFileName = fileInfoExt.ValnerelFileInfo.ValnerelFilename;
      // Both the zip and the temp copy of the file are deleted once the Base64 content is in the
      // request, so the next call starts without them.
      await SpecificPlatform.FileManager.DeleteFile(zipFile);
      await SpecificPlatform.FileManager.DeleteFile(tmpFileName_);
      return request;
    }

    /// <summary>
    /// Never throws on a failed post. Any exception becomes code -1 with its message, and it is
    /// logged as fatal after the URL is restored.
    /// </summary>
    protected async Task<FileUploadResponse> UploadTask(string logGuid, OfxPainUploadRequest request)
    {
      ExceptionDispatchInfo capturedException = null;
      FileUploadResponse dtaRes = new FileUploadResponse();
      dtaRes.Result.ResultCode = 0;
      // The request is serialized as UTF-8 before the URL is switched.
      string sRequest = XmlUtil.Serialize<OfxPainUploadRequest>(request, Encoding.UTF8);
      // Replaces the last character of the base URL with "_iso/". For example, ".../ofx/" becomes
      // ".../ofx_iso/". The result is set on _url for the post, and the original is restored after it.
      string originalUrl = _url;
      string url = _url.Remove(_url.Length - 1) + "_iso/";
      _url = url;
      try
      {
        dtaRes.XmlResponse = await Post2BankTask(logGuid, sRequest);
      }
      catch (System.Net.WebException we)
      {
        capturedException = ExceptionDispatchInfo.Capture(we);
        dtaRes.Result.ResultCode = -1;
        dtaRes.Result.ResultDescription = string.Format("WebException in Pain001UploadHandler.UploadTask: Message = \"{0}\"", we.Message);
      }
      catch (Exception e)
      {
        capturedException = ExceptionDispatchInfo.Capture(e);
        dtaRes.Result.ResultCode = -1;
        dtaRes.Result.ResultDescription = string.Format("Exception in Pain001UploadHandler.UploadTask: Message = \"{0}\"", e.Message);
      }

      // Runs after either catch, so _url returns to the base URL whether or not the post failed.
      // Without this, later posts on this handler would keep the "_iso/" address.
      _url = originalUrl;
      if (capturedException != null && capturedException.SourceException != null)
      {
        await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "Exception in Pain001UploadHandler.UploadTask: ");
      }
      return dtaRes;
    }

    /// <summary>
    /// Gzip-compresses the UTF-8 bytes of the text in memory. ToArray is read after the gzip stream
    /// is disposed, so its final block and trailer are already in outStream. MemoryStream.ToArray
    /// still works once that stream is closed.
    /// </summary>
    protected byte[] getCompressedString(string painFileContent)
    {
      using (var output = new MemoryStream(Encoding.UTF8.GetBytes(painFileContent)))
      {
        using (var outStream = new MemoryStream())
        {
          using (
            var gzipStream = new GZipStream(outStream, CompressionMode.Compress))
          {
            copyTo(output, gzipStream);
          }
          return outStream.ToArray();
        }
      }
    }

    /// <summary>
    /// Gzip-compresses the text into pain001.zip in the directory of painFileName and returns that
    /// file's bytes. Any exception is logged and yields null.
    /// </summary>
    protected async Task<byte[]> compressPainFile(string painFileName, string painFileContnent)
    {
      byte[] compressed_ = null;
      byte[] byteDataV1_ = Encoding.UTF8.GetBytes(painFileContnent);
      
      string tmpFileName_ = Path.GetDirectoryName(painFileName);
      string tmpFileNameZip_ = Path.Combine(tmpFileName_, "pain001.zip");

      try
      {
        using (var msi = new MemoryStream(byteDataV1_))
        {
          using (var mso = new MemoryStream())
          {
            using (var gs = new GZipStream(mso, CompressionMode.Compress))
            {
              copyTo(msi, gs);

              await SpecificPlatform.FileManager.CopyStreamToLocalStorage(gs, tmpFileNameZip_);
            }
          }
        }
        compressed_ = await SpecificPlatform.FileManager.ReadAllBytes(tmpFileNameZip_);

      }
      catch (Exception e)
      {
        await ValnerelLogger.ErrorTask(LogType, "Exception when compressing pain001 file", e);
      }

     return compressed_;
    }

    /// <summary>
    /// Copies in 4096-byte chunks until Read returns 0. Only the count actually read is written, so
    /// the last partial chunk is not padded.
    /// </summary>
    protected void copyTo(Stream src, Stream dest)
    {
      byte[] bytes = new byte[4096];
      int cnt;
      while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
      {
        dest.Write(bytes, 0, cnt);
      }
    }
    /// <summary>
    /// True for codes 32 through 127 inclusive. A space (32) passes, while a tab (9) or a newline
    /// (10) does not.
    /// </summary>
    private bool IsPrintableCharacter(char candidate)
    {
      return candidate >= 32 && candidate <= 127;
    }
  }
}
