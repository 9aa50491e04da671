using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using XHelper.EvvizaNet;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace XHelper
{
    public class XEvvizaExtensions : IEvvizaExtensions
    {
        public async Task<bool> CreatePhotoTanOnline(string filePath, string encodedContent)
        {
            return await Task.Run(() => CreatePhotoTanLocally(filePath, encodedContent));
        }

        /// <summary>
        /// The challenge holds the image itself, base64 encoded; it is written as it is.
        /// </summary>
        public bool CreatePhotoTanLocally(string filePath, string encodedContent)
        {
            File.WriteAllBytes(filePath, Convert.FromBase64String(encodedContent));
            return true;
        }

        /// <summary>
        /// Shows the login window modally on its own STA thread; the view model fills the response.
        /// </summary>
        public Task<EvvizaOAuthResponse> EvvizaOAuthLogin(EvvizaOAuthRequestPar param, IHelperManager specificPlatform, ILogger logger)
        {
            var response = new EvvizaOAuthResponse();
            var done = new TaskCompletionSource<EvvizaOAuthResponse>();
            var thread = new Thread(() =>
            {
                try
                {
                    var window = new EvvizaNetOAuthLogin();
                    window.DataContext = new EvvizaNetOAuthLoginViewModel(param, response, window, logger);
                    window.ShowDialog();
                    done.SetResult(response);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return done.Task;
        }
    }
}
