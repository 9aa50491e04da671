/*
 * Command object for ELDISCONNECT, which sends no input value.
 */
namespace XHelper.Mbsip
{
    class MbsipELDISCONNECT : MbsipCommandType2
    {
        public MbsipELDISCONNECT()
        {
            _CommandString = "ELDISCONNECT";
        }
    }
}
