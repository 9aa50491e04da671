/*
 * Upload restart command, using MbsipCommandType4's file loading and compression logic.
 */
namespace XHelper.Mbsip
{
    class MbsipELNEWFILE_SAMEPORT_RESTART : MbsipCommandType4
    {
        public MbsipELNEWFILE_SAMEPORT_RESTART()
        {
            _CommandString = "ELNEWFILE_SAMEPORT_RESTART";
        }
    }
}
