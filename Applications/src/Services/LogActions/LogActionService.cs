/*
 * Reads log and statistics rows from the action-log repository and copies each row's message,
 * level, timestamp and user into a DTO. The rows keep the order in which the repository returned
 * them, and nothing is filtered or paged here.
 */
using Applications.DTO;
using DataAccess.Model;
using DataAccess.SQLite;
using System.Collections.Generic;
using System.Linq;
namespace Applications.Services.LogActions
{
    public class LogActionService : ILogActionService
    {
        private readonly IActionLogReaderRepository _actionLogReaderRepository;

        public LogActionService(IActionLogReaderRepository actionLogReaderRepository)
        {
            _actionLogReaderRepository=actionLogReaderRepository;
        }

        public List<LogAndStatisticsDTO> GetLogAndStatisticsDataDTO()
        {
            var LogandstatisticsData=_actionLogReaderRepository.GetLogAndStatisticsFromDB();
             return Map(LogandstatisticsData);
        }
        private List<LogAndStatisticsDTO> Map(List<LogAndStatisticsDataModel> logandstatisticsData)
        {
            // Select is lazy, so ToList forces the copy before returning. A null list from the
            // repository would make Select throw ArgumentNullException.
            var LogandstatisticsDto = logandstatisticsData.Select(x => new LogAndStatisticsDTO
            {
                Message = x.Message,
                Level = x.Level,
                Timestamp=x.Timestamp,
                User=x.User
            }).ToList();
            return LogandstatisticsDto;
        }
    }
}
