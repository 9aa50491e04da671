/*
 * Six outcome values: OK, Error, their Continue variants, Number, Null.
 */
namespace XHelper.Mbsip
{
    public enum MbsipReplay
    {
        OK,
        OK_Continue,
        Error,
        Error_Continue,
        Number,
        Null
    }
}
