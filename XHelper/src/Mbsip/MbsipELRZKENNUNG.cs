/*
 * Sends ELRZKENNUNG with DataCenter as its single input value, stored in _InputParameter.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipELRZKENNUNG : MbsipCommandType3
    {
        public MbsipELRZKENNUNG()
        {
            _CommandString = "ELRZKENNUNG";
        }

        public String DataCenter { get { return _InputParameter; } set { _InputParameter = value; } }
    }
}
