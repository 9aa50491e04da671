/*
 * Base for commands without an input value: holds the command text, reply kind and response
 * parameters.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipCommandType2 : MbsipCommand
    {
        public MbsipReplay MbsReply = MbsipReplay.Null;
        public String[] ResponseParameters = null;
        public String CommandString { get { return _CommandString; } protected set { _CommandString = value; } }
    }
}
