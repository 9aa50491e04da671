/*
 * Explicit values 0, 1 and 2 keep each member's number fixed even if members are reordered.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO
{
    public enum LogType
    {
        Application = 0,
        Temporary = 1,
        LogByBatchLogId = 2
    }
}
