/*
 * Base for commands carrying one input value. Each subclass exposes _InputParameter under its own
 * property name, and the reply kind and response parameters sit alongside it.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipCommandType3 : MbsipCommand
    {
        public MbsipReplay MbsReply = MbsipReplay.Null;
        protected String _InputParameter = null;
        public String[] ResponseParameters = null;
        public String CommandString { get { return _CommandString; } protected set { _CommandString = value; } }
        public String InputParameter { get { return _InputParameter; } }
    }
}
