/*
 * Sends ELCHECK_RECVFILE with FileSize as its one input value, held in _InputParameter.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipELCHECK_RECVFILE : MbsipCommandType3
    {
        public MbsipELCHECK_RECVFILE()
        {
            _CommandString = "ELCHECK_RECVFILE";
        }

        public String FileSize { get { return _InputParameter; } set { _InputParameter = value; } }
    }
}
