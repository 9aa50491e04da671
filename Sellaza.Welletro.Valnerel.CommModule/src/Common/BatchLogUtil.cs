/*
 * Static helpers around a batch log. The state setters assign a new ExecStateDTO to the passed
 * BatchLogDTO, write a debug entry, and then persist the whole object through
 * IValnerelIntraService.SaveBatchLog, so the object in memory changes before the save is awaited.
 * SetBatchLogDTOStateTask hands its save to SaveBatchLogDTOStateTask, while the attended and
 * unattended setters repeat those steps inline with their own log texts. The remaining helpers
 * build a coded XML detail message from a return code and error text, and read the advice type
 * from an item's parameter XML.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Common
{
    public class BatchLogUtil
    {
        /// <summary>
        /// Sets the ets batch log DTO state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="batchLog">The batch log.</param>
        /// <param name="valnerelLogger">The valnerel logger.</param>
        public static async Task SetBatchLogDTOStateTask(LogType logType, ExecStateDTO state, BatchLogDTO batchLog, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger)
        {
            // The state is set on the caller's object first, so it stays changed even if the save
            // that follows throws.
            batchLog.State = state;
            await SaveBatchLogDTOStateTask(logType, batchLog, valnerelIntra, valnerelLogger);
        }

        public static async Task SaveBatchLogDTOStateTask(LogType logType, BatchLogDTO batchLog, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger)
        {
            await valnerelLogger.DebugTask(logType, "Call ValnerelIntraService.SaveBatchLog: State = \"{0}\"", batchLog.State);
            await valnerelIntra.SaveBatchLog(batchLog);
        }


        /// <summary>
        /// Gets the detail info.
        /// </summary>
        /// <param name="rc">The rc.</param>
        /// <param name="errorText">The error text.</param>
        public static string GetDetailInfo(int rc, string errorText)
        {
            // Arguments 2 and 3 are the literal texts "{0}" and "{1}", so the XML comment keeps
            // those placeholders as text. Only rc and errorText are filled in, inside the P0 and
            // P1 CDATA sections; e.g. rc 5 and "Timeout" give
            // <P0><![CDATA[5]]></P0><P1><![CDATA[Timeout]]></P1>.
            return string.Format("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\r\n" +
                                 "<!--Cd 48: 'Rückmeldung Kommunkationsmodul: Code: {2} ({3})' -->\r\n" +
                                 "<TCd><Cd>48</Cd><PCt>2</PCt><PL><P0><![CDATA[{0}]]></P0><P1><![CDATA[{1}]]></P1></PL></TCd>",
                rc,
                errorText,
                "{0}",
                "{1}");
        }

        public static async Task SetNoMoreUserInteractionTask(LogType logType, BatchLogDTO batchLog, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger)
        {
            await valnerelLogger.DebugTask(logType, "Change BatchLogDTO.State into  ExecStateDTO.RunUnattended");
            // RunUnattended is stored and saved on every call, even when the object already holds
            // that state.
            batchLog.State = ExecStateDTO.RunUnattended;
            await valnerelLogger.DebugTask(logType, "Call ValnerelIntraService.SaveBatchLog: State = \"{0}\"", batchLog.State);
            await valnerelIntra.SaveBatchLog(batchLog);
        }

        public static async Task SetContinueUserInteractionTask(LogType logType, string logGuid, BatchLogDTO batchLog, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger)
        {
            // logGuid only enters the log texts; it does not change what is saved.
            await valnerelLogger.DebugTask(logType, "LogGuid = \"{0}\" Change BatchLogDTO.State into  ExecStateDTO.RunAttended", logGuid);
            batchLog.State = ExecStateDTO.RunAttended;
            await valnerelLogger.DebugTask(logType, "LogGuid = \"{0}\" Call ValnerelIntraService.SaveBatchLog: State = \"{1}\"", logGuid, batchLog.State);
            await valnerelIntra.SaveBatchLog(batchLog);
        }

        public static int GetAdviceTypeCode(BatchLogItemDTO batchLogItem)
        {
            // Reads the value attribute of a belanztype element directly under the root of the
            // item's Parameter XML. A blank Parameter, a missing element or an empty attribute all
            // yield "0".
            var belanztype = XmlUtil.GetAttributeValue(batchLogItem.Parameter, Constants.ADVICE_TYPE_PARAM, "value", "0");
            var belanzUnkn = 0;
            // A non-numeric value such as "abc" makes TryParse fail and set belanzUnkn to 0, so
            // the method returns 0 instead of throwing.
            int.TryParse(belanztype, out belanzUnkn);
            return belanzUnkn;
        }

        public static string GetAdviceTypeCodeStr(BatchLogItemDTO batchLogItem)
        {
            // This is the same lookup as GetAdviceTypeCode but returns the raw text, so "abc"
            // comes back unchanged where the numeric variant gives 0.
            return XmlUtil.GetAttributeValue(batchLogItem.Parameter, Constants.ADVICE_TYPE_PARAM, "value", "0");
        }
    }
}
