/*
 * Command object for ELCHECKSAMEPORT, which carries no input value.
 */
namespace XHelper.Mbsip
{
    class MbsipELCHECKSAMEPORT : MbsipCommandType2
    {
        public MbsipELCHECKSAMEPORT()
        {
            _CommandString = "ELCHECKSAMEPORT";
        }
    }
}
