namespace ZalroRix.Shared.GUI.Forms
{
	/// <summary>
	/// Holds a zip file and an unzip path; both stay null until set.
	/// </summary>
	public class ZipInfo
	{
		public string zipFile;
		public string unzipPath;

		public ZipInfo()
		{
		}
	}
}
