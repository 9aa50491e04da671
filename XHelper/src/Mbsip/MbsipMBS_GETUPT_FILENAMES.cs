/*
 * Command object for MBS_GETUPT_FILENAMES, which carries no input value.
 */
namespace XHelper.Mbsip
{
    class MbsipMBS_GETUPT_FILENAMES : MbsipCommandType2
    {
        public MbsipMBS_GETUPT_FILENAMES()
        {
            _CommandString = "MBS_GETUPT_FILENAMES";
        }
    }
}
