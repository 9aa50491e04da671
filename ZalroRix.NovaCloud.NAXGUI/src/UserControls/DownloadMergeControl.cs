using System.Windows.Forms;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.Shared.GUI;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
	/// <summary>
	/// Merge control to handle downloads during an app launch.
	/// This control will be used to handle local db downloads. 
	/// If merge is needed while launching the client (e.g. another task client updated the db), this is the hosted control
	/// of the wizard form containing the list mergecontrol selection.
	/// </summary>
	/// <remarks>File entries are not taken into account when showing the message, because this is only needed to be shown the first time a user is registered for a remote wallet.</remarks>
	public class DownloadMergeControl : MergeControl
	{
		#region Constructor
		/// <summary />
		public DownloadMergeControl() : base(true)
		{
			// The message is set once in the constructor, and this control passes true to its
			// base.
			Message = TextCodes.DetectedRemoteChanges;
		}
		#endregion
	}
}
