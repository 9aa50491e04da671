/*
 * Sends ELPCVERSION with ClientAppVersion as its single input value, stored in _InputParameter.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipELPCVERSION : MbsipCommandType3
    {
        public MbsipELPCVERSION()
        {
            _CommandString = "ELPCVERSION";
        }

        public String ClientAppVersion { get { return _InputParameter; } set { _InputParameter = value; } }
    }
}
