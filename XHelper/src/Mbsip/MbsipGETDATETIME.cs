/*
 * Sends GETDATETIME. The DateTime property returns the second response parameter as raw, unparsed
 * text, or null when fewer than two parameters came back.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipGETDATETIME : MbsipCommandType2
    {
        public MbsipGETDATETIME()
        {
            _CommandString = "GETDATETIME";
        }

        public String DateTime
        {
            get
            {
                String Result = null;
                if (ResponseParameters != null && ResponseParameters.Length >= 2)
                    Result = ResponseParameters[1];

                return Result;
            }
        }
    }
}
