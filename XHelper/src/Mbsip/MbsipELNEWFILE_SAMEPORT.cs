/*
 * Upload command ELNEWFILE_SAMEPORT, using MbsipCommandType4's file loading and compression.
 */
namespace XHelper.Mbsip
{
    class MbsipELNEWFILE_SAMEPORT : MbsipCommandType4
    {
        public MbsipELNEWFILE_SAMEPORT()
        {
            _CommandString = "ELNEWFILE_SAMEPORT";
        }
    }
}
