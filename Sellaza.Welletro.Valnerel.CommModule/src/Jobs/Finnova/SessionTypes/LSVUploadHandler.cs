/*
 * Builds the multipart form body for an LSV file upload to Finnova and returns it as a string. The
 * inherited DtaUploadHandler supplies the boundary, the bank parameters and the rest of the upload
 * flow. This class only swaps in the LSVSEND function and this request layout.
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    public class LSVUploadHandler : DtaUploadHandler
    {
        public LSVUploadHandler(IValnerelIntraService valnerelIntraService, IHelperManager specificPlatform, IValnerelLogManager valnerelLogger, LogType logType, FinnovaParams finnovaParams)
              : base(valnerelIntraService, specificPlatform, valnerelLogger, logType, finnovaParams)
        {
        }

        protected override async Task<string> GetHttpMessageTask(FileInfoExt fileInfoExt, bool isDtaOhne, string adviceCode)
        {
            string datapath = fileInfoExt.ValnerelFileInfo.OriginalPath.Replace('\\', '/');
            string alias = GetFileAlias(fileInfoExt.ValnerelFileInfo.ValnerelFilename);
            MultipartFormDataContent dataContent = new MultipartFormDataContent(Boundary)
            {
                {new StringContent("LSVSEND"), "\"FUNCTION\"" },
                {new StringContent(_finnovaParams.BankShortName), "\"BANK\"" },
                {new StringContent("german"), "\"LANGUAGE\"" },
            };

            StreamContent fileCon = new StreamContent(new MemoryStream(fileInfoExt.ContentBytes));
            // The content type is removed and then added again, so the file part always carries
            // exactly one octet-stream Content-Type.
            fileCon.Headers.Remove("Content-Type");
            fileCon.Headers.Add("Content-Type", "Application/octet-stream");
            fileCon.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                Name = "\"FILE\"",
                FileName = "\"" + fileInfoExt.ValnerelFileInfo.OriginalPath + "\""
            };

            dataContent.Add(fileCon, "\"FILE\"", datapath);
            // Serialises the whole multipart body, boundary lines included, and decodes it as
            // ISO-8859-15. That is a single-byte encoding, so each byte of the file becomes one
            // character of the returned string.
            return System.Text.Encoding.GetEncoding("ISO-8859-15").GetString(await dataContent.ReadAsByteArrayAsync());
        }
    }
}
