using System.Drawing;

namespace NorviVo
{
	/// <summary>
	/// Templates of the client: the step pictures of the contract dialog and the EBICS institutes
	/// with their order types (EbicsClientInstanceData, XML of DataSetEbicsClient).
	/// </summary>
	internal static class Vorlagen
	{
		/// <summary>
		/// The institute data did not come with the source: the set is empty, so no institute is
		/// known until it is filled in.
		/// </summary>
		internal static string EbicsClientInstanceData => "<DataSetEbicsClient />";

		internal static Bitmap next => LoadBitmap("next.png");

		internal static Bitmap done => LoadBitmap("done.png");

		private static Bitmap LoadBitmap(string name)
		{
			using (var stream = typeof(Vorlagen).Assembly.GetManifestResourceStream("NorviVo.Resources." + name))
			{
				return new Bitmap(Image.FromStream(stream));
			}
		}
	}
}
