/*
 * Command holder whose only added state is an Info text, null until assigned.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipCommandType1 : MbsipCommand
    {
        public String Info = null;
    }
}
