/*
 * Sends ELPCPAKET with ClientAppId as its single input value, stored in _InputParameter.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipELPCPAKET : MbsipCommandType3
    {
        public MbsipELPCPAKET()
        {
            _CommandString = "ELPCPAKET";
        }

        public String ClientAppId { get { return _InputParameter; } set { _InputParameter = value; } }
    }
}
