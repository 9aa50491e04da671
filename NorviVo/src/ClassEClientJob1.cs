/*
 * Holds the state of one client job: its identity, paths, contract and order data, and result
 * flags that start out optimistic (success and nodata true) with a default result text. The two
 * constructors fill different subsets of these fields. The second constructor passes its
 * colon-separated job detail string through the helpers, which split it into a detail part and an
 * order-parameter part.
 */
using System;
using System.Collections.Concurrent;
using System.Timers;
using System.Windows.Forms;

namespace NorviVo {
    internal partial class ClassEClientJob1 {
        private string filenameDtaProtocol = string.Empty;
        /// <summary>
        /// Set once when the instance is created, so it records construction time rather than
        /// execution time.
        /// </summary>
        private readonly DateTime jobStart = DateTime.Now;
        private string jobRcText = "Job not executed.";
        private string zvdfLog = string.Empty;
        private bool success = true;
        private bool nodata = true;
        private string errMsg = string.Empty;
        private readonly string logPath;
        private readonly string valnerelInstallPath;
        private readonly int jobNr;
        private readonly int jobCode;
        private readonly string contractPath;
        private string jobDetail;
        private string orderParams;
        private string contractXml;
        private string filename;
        private readonly string modemIniString;
        private readonly int bc;
        private readonly string logFileFullPath;
        private bool localJob_doNotSave;
        private bool jobResultSaved;
        private DataSetEbicsClient dataSetEbicsClient;
        private string hostId;
        private ClassEbicsOrderParams ebicsOrderParams;
        private readonly string ebicsV2OrderType;

        #region constructor

        /// <summary>
        /// Leaves the contract XML, filename and other order fields unset, and only sets the two
        /// detail strings to empty.
        /// </summary>
        public ClassEClientJob1(int jobNr, int jobCode, string contractPath, string logPath,
            string valnerelInstallPath) {
            this.jobNr = jobNr;
            this.jobCode = jobCode;
            this.contractPath = contractPath;
            this.logPath = logPath;
            this.valnerelInstallPath = valnerelInstallPath;

            jobDetail = string.Empty;
            orderParams = string.Empty;
        }

        public ClassEClientJob1(int jobNr, int jobCode, string ebicsV2OrderType, string jobDetail, string contractXml,
            string filename, string modemIniString, int bc, string logPath, string dbPath, string logFileFullPath,
            string valnerelInstallPath) {
            this.jobNr = jobNr;
            this.jobCode = jobCode;
            this.ebicsV2OrderType = ebicsV2OrderType;
            this.jobDetail = GetJobDetailPart(jobDetail);
            this.orderParams = GetOrderParamPart(jobDetail);
            this.contractXml = contractXml;
            this.filename = filename;
            this.modemIniString = modemIniString;
            this.bc = bc;
            this.logPath = logPath;
            // The database path argument is stored as the contract path.
            contractPath = dbPath;
            this.logFileFullPath = logFileFullPath;
            this.valnerelInstallPath = valnerelInstallPath;
        }

        #endregion

        #region helper functions

        private string GetOrderParamPart(string jobDetailString) {
            return GetJobDetailPartByIndex(jobDetailString, 2);
        }

        /// <summary>
        /// Returns the part at the given zero-based index of the string split on ':', or empty when
        /// there are fewer parts; the string must not be null.
        /// </summary>
        private string GetJobDetailPartByIndex(string jobDetailString, int index) {
            string[] jobDetailParts = jobDetailString.Split(':');
            if (index >= jobDetailParts.Length)
                return string.Empty;
            return jobDetailParts[index];
        }

        /// <summary>
        /// Joins parts 0 and 1 with a colon, so "A:B:C" gives "A:B" (with order params "C"), while
        /// "A" gives "A:".
        /// </summary>
        private string GetJobDetailPart(string jobDetailString) {
            return $"{GetJobDetailPartByIndex(jobDetailString, 0)}:{GetJobDetailPartByIndex(jobDetailString, 1)}";
        }

        #endregion
    }
}
