/*
 * Type1 command that sets no command string, only inheriting the Info text.
 */
namespace XHelper.Mbsip
{
    class MbsipReadServerAnnouncement : MbsipCommandType1
    {
    }
}
