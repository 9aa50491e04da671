/*
 * Sends ELKOMMBER with UserId as its single input value, stored in _InputParameter.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipELKOMMBER : MbsipCommandType3
    {
        public MbsipELKOMMBER()
        {
            _CommandString = "ELKOMMBER";
        }

        public String UserId { get { return _InputParameter; } set { _InputParameter = value; } }
    }
}
