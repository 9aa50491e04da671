using System.Threading.Tasks;
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    /// <summary>
    /// EVVIZA-specific helpers: photoTAN rendering and OAuth login.
    /// </summary>
    public interface IEvvizaExtensions
    {
        /// <summary>
        /// Creates the PhotoTan base64 encoded image on server
        /// </summary>
        /// <param name="filePath">path pdf save fullname</param>
        /// <param name="encodedContent">encoded string with th PhotoTanimage</param>
        Task<bool> CreatePhotoTanOnline(string filePath, string encodedContent);

        /// <summary>
        /// Creates the PhotoTan base64 encoded image locally
        /// </summary>
        /// <param name="filePath">path pdf save fullname</param>
        /// <param name="encodedContent">encoded string with th PhotoTanimage</param>
        bool CreatePhotoTanLocally(string filePath, string encodedContent);

        /// <summary>
        /// Takes the platform helper because the login may need platform services such as HTTP or
        /// UI.
        /// </summary>
        Task<EvvizaOAuthResponse> EvvizaOAuthLogin(
            EvvizaOAuthRequestPar param,
            IHelperManager specificPlatform,
            ILogger logger);
    }
}
