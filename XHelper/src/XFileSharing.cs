using System;
using XHelper.ServiceContracts;

namespace XHelper
{
    /// <summary>
    /// Every member throws NotImplementedException, so callers must not rely on any sharing
    /// behaviour.
    /// </summary>
    public class XFileSharing : IFileSharing
    {
        /// <summary>
        /// Shares the file from location.
        /// </summary>
        /// <param name="fileUrlWithName">Name of the file URL with.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public void ShareFileFromLocation(string fileUrlWithName, float x, float y, float width, float height)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shares the file from location.
        /// </summary>
        /// <param name="fileUrlWithName">Name of the file URL with.</param>
        public void ShareFileFromLocation(string fileUrlWithName)
        {
            // Throws for any input, including null.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shares the URL to VALNEREL.
        /// </summary>
        /// <param name="urlContent">Content of the URL.</param>
        public void ShareUrlToValnerel(string urlContent)
        {
            throw new NotImplementedException();
        }
    }
}
