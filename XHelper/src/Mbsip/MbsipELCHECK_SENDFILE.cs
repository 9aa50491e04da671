/*
 * Sends ELCHECK_SENDFILE with FileSize as its input value. AssignedFileName joins every response
 * parameter after the first, each followed by a space, so {"A","x","y"} yields "x y ". It is null
 * when fewer than two parameters came back.
 */
using System;
using System.Linq;
using System.Text;

namespace XHelper.Mbsip
{
    class MbsipELCHECK_SENDFILE : MbsipCommandType3
    {
        public MbsipELCHECK_SENDFILE()
        {
            _CommandString = "ELCHECK_SENDFILE";
        }

        public String FileSize { get { return _InputParameter; } set { _InputParameter = value; } }

        public String AssignedFileName
        {
            get
            {
                String Result = null;
                if (ResponseParameters != null && ResponseParameters.Length >= 2)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 1; i < ResponseParameters.Length; ++i) sb.Append(ResponseParameters[i] + " ");
                    Result = sb.ToString();
                }
                return Result;
            }
        }
    }
}
