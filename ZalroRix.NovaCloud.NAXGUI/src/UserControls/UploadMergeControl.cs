/*
 * Specializes MergeControl by passing false to its constructor and setting Message to the
 * detected-local-changes text.
 */
using System.Windows.Forms;
using ZalroRix.NovaCloud.NAXBusinessLogic;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    public class UploadMergeControl: MergeControl
    {
        #region CTOR
        public UploadMergeControl() : base(false)
        {
            Message = TextCodes.DetectedLocalChanges;
        }
        #endregion
    }
}
