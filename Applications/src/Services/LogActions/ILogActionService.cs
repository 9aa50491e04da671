/*
 * Declares a single read that returns log entries as LogAndStatisticsDTO items.
 */
using Applications.DTO;
using System.Collections.Generic;

namespace Applications.Services.LogActions
{
    public interface ILogActionService
    {
        List<LogAndStatisticsDTO> GetLogAndStatisticsDataDTO();
    }
}
