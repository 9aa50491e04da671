/*
 * Sends ELADDITIONAL_INFO with AdditionalInfo as its single input value, stored in the shared
 * _InputParameter.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipELADDITIONAL_INFO : MbsipCommandType3
    {
        public MbsipELADDITIONAL_INFO()
        {
            _CommandString = "ELADDITIONAL_INFO";
        }

        public String AdditionalInfo { get { return _InputParameter; } set { _InputParameter = value; } }
    }
}
