/*
 * Describes a job of type CreateShipmentListEx2 by storing its constructor arguments as read-only
 * fields for whatever runs the job. The start and end times are also kept as text, and when a
 * contract path is given, the full path of the shipment list file is derived from it. The file
 * name is chosen by list type: PayNet for ListPayNetBills, YellowBill for everything else.
 */
using System;
using System.IO;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    class ValnerelJobCreateShipmentListEx2 : ValnerelJobBase
    {
        /// <summary>
        /// This initializer value is always replaced by the constructor's fetchMode argument.
        /// </summary>
        internal readonly EBillDefinitions.FetchMode FetchMode = EBillDefinitions.FetchMode.TOFETCH;
        internal readonly string ValnerelContractPath;
        internal readonly string ValnerelContractId;
        internal readonly EBillDefinitions.ListType ListType;
        internal readonly DateTime? StartTime;
        internal readonly string StartTimeAsText;
        internal readonly DateTime? EndTime;
        internal readonly string EndTimeAsText;
        internal readonly EBillDefinitions.UserType UserType;

        internal readonly string PathFileNameReceivedShipmentList;

        #region Constants
        private const string FormatPayNetDateTime = "yyyyMMddHHmmss";
        private const string FileNameShipmentListPayNet = "SwoxShipList.PayNet.dat";
        private const string FileNameShipmentListYellowBill = "SwoxShipList.YBill.dat";
        #endregion

        internal ValnerelJobCreateShipmentListEx2(WorkCommand workCommand, string valnerelContractPath, string valnerelContractId, EBillDefinitions.ListType listType, EBillDefinitions.FetchMode fetchMode, DateTime? startTime, DateTime? endTime, EBillDefinitions.UserType userType)
            : base(workCommand, ValnerelJobType.CreateShipmentListEx2)
        {
            ValnerelContractPath = valnerelContractPath;
            ValnerelContractId = valnerelContractId;
            ListType = listType;
            FetchMode = fetchMode;

            StartTime = startTime;
            // A null time leaves its text field null; otherwise the text is year, month, day,
            // hour, minute and second as 14 digits with no separators.
            if (startTime != null)
            {
                StartTimeAsText = startTime.Value.ToString(FormatPayNetDateTime);
            }

            EndTime = endTime;
            if (EndTime != null)
            {
                EndTimeAsText = EndTime.Value.ToString(FormatPayNetDateTime);
            }

            UserType = userType;

            // Without a contract path, PathFileNameReceivedShipmentList stays null.
            if (!string.IsNullOrEmpty(ValnerelContractPath))
            {
                PathFileNameReceivedShipmentList = Path.Combine(ValnerelContractPath, GetFileNameShipmentList());
            }
        }

        /// <summary>
        /// Get the filename containing the list of bill shipments.
        /// </summary>
        private string GetFileNameShipmentList()
        {
            string fileName = null;

            // Any list type other than ListPayNetBills gets the YellowBill file name.
            if (ListType == EBillDefinitions.ListType.ListPayNetBills)
            {
                fileName = FileNameShipmentListPayNet;
            }
            else
            {
                fileName = FileNameShipmentListYellowBill;
            }

            return fileName;
        }
    }
}
