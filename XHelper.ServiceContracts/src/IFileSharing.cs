/*
 * Sharing contract: share a URL, or share a file location, optionally with a rectangle given as x,
 * y, width and height.
 */
namespace XHelper.ServiceContracts
{
    public interface IFileSharing
    {
        void ShareUrlToValnerel(string urlContent);
        void ShareFileFromLocation(string fileUrlWithName);

        void ShareFileFromLocation(string fileUrlWithName, float x, float y, float width, float height);

    }
}
