/*
 * Sends ELCHECKCOMPRESS. LimitForCompression parses the second response parameter and gives -1
 * when there is none. It gives 0 when that parameter is not an integer, because TryParse zeroes
 * its output on failure.
 */
namespace XHelper.Mbsip
{
    class MbsipELCHECKCOMPRESS : MbsipCommandType2
    {
        public MbsipELCHECKCOMPRESS()
        {
            _CommandString = "ELCHECKCOMPRESS";
        }

        public int LimitForCompression
        {
            get
            {
                int Result = -1;

                if (ResponseParameters != null && ResponseParameters.Length >= 2)
                    int.TryParse(ResponseParameters[1], out Result);

                return Result;
            }
        }
    }
}
