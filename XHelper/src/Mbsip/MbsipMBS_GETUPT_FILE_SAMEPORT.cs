/*
 * Download command using the file-receiving and decompression state of MbsipCommandType5.
 */
namespace XHelper.Mbsip
{
    class MbsipMBS_GETUPT_FILE_SAMEPORT : MbsipCommandType5
    {
        public MbsipMBS_GETUPT_FILE_SAMEPORT()
        {
            _CommandString = "MBS_GETUPT_FILE_SAMEPORT";
        }
    }
}
