/*
 * Sends ELNEWKOMMPW with NewPassword as its single input value, kept in _InputParameter.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipELNEWKOMMPW : MbsipCommandType3
    {
        public MbsipELNEWKOMMPW()
        {
            _CommandString = "ELNEWKOMMPW";
        }

        public String NewPassword { get { return _InputParameter; } set { _InputParameter = value; }}
    }
}
