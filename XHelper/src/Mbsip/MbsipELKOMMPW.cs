/*
 * Sends ELKOMMPW with Password as its single input value, stored in _InputParameter.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipELKOMMPW : MbsipCommandType3
    {
        public MbsipELKOMMPW()
        {
            _CommandString = "ELKOMMPW";
        }

        public String Password { get { return _InputParameter; } set { _InputParameter = value; }}
    }
}
