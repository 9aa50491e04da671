/*
 * Restart variant of the send check, with FileSize as its input value. AssignedFileName skips the
 * first response parameter and appends each of the rest plus a space, so {"A","x"} gives "x ". It
 * returns null for fewer than two parameters.
 */
using System;
using System.Linq;
using System.Text;

namespace XHelper.Mbsip
{
    class MbsipELCHECK_SENDFILE_RESTART : MbsipCommandType3
    {
        public MbsipELCHECK_SENDFILE_RESTART()
        {
            _CommandString = "ELCHECK_SENDFILE_RESTART";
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
