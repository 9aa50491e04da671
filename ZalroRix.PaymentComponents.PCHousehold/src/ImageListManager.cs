using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCHousehold
{
	/// <summary>
	/// Hands out the pictures of the household navigation tree for entries outside the pane (the
	/// favourite menu items). They are read from the navigation's image list resource.
	/// </summary>
	public static class ImageListManager
	{
		private static ImageList imageList;

		/// <summary>
		/// The picture of the liquidity node ("Liqu.png"), the node finance management selects.
		/// </summary>
		public static Image FinanceManagement
		{
			get { return NavigationImages[6]; }
		}

		/// <summary>
		/// The picture of the planning node ("Perioden.png"), the node scheduled movements selects.
		/// </summary>
		public static Image ScheduledMovement
		{
			get { return NavigationImages[4]; }
		}

		private static ImageList.ImageCollection NavigationImages
		{
			get
			{
				if (imageList == null)
				{
					ComponentResourceManager resources = new ComponentResourceManager(typeof(HouseholdNavigation));
					imageList = new ImageList();
					imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
				}
				return imageList.Images;
			}
		}
	}
}
