/*
 * Download command ELGETFILE_SAMEPORT, using the file-receiving state of MbsipCommandType5.
 */
namespace XHelper.Mbsip
{
    class MbsipELGETFILE_SAMEPORT : MbsipCommandType5
    {
        public MbsipELGETFILE_SAMEPORT()
        {
            _CommandString = "ELGETFILE_SAMEPORT";
        }
    }
}
