
/*
 * Describes a ReceivePayNetFile2 job by storing the contract path and id, the file id, the target
 * path for the received bill, a maximum path length and the user type as read-only fields. Unlike
 * the shipment-list job, it derives no values and checks none of its arguments.
 */
namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    class ValnerelJobReceivePayNetFile2 : ValnerelJobBase
    {
        internal readonly string ValnerelContractPath;
        internal readonly string ValnerelContractId;
        internal readonly string FileId;
        internal readonly string PathFileNameReceivedBill;
        internal readonly uint MaxLenPathFileNameToReceive;
        internal readonly EBillDefinitions.UserType UserType;

        internal ValnerelJobReceivePayNetFile2(WorkCommand workCommand, string valnerelContractPath, string valnerelContractId, string fileId, string pathFileNameReceivedBill, uint maxLenPathFileNameToReceive, EBillDefinitions.UserType userType)
            : base(workCommand, ValnerelJobType.ReceivePayNetFile2)
        {
            ValnerelContractPath = valnerelContractPath;
            ValnerelContractId = valnerelContractId;
            FileId = fileId;
            PathFileNameReceivedBill = pathFileNameReceivedBill;
            MaxLenPathFileNameToReceive = maxLenPathFileNameToReceive;
            UserType = userType;
        }
    }
}
