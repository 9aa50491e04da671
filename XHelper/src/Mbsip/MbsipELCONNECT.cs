/*
 * Command object for ELCONNECT, which sends no input value.
 */
namespace XHelper.Mbsip
{
    class MbsipELCONNECT : MbsipCommandType2
    {
        public MbsipELCONNECT()
        {
            _CommandString = "ELCONNECT";
        }
    }
}
