/*
 * Describes one job by its work command, job kind and optional session type, all fixed by the
 * constructor, plus a sequence number that can still be changed afterwards.
 */
namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL {
	internal class ValnerelJobBase {
		internal enum ValnerelJobType : int {
			/// <summary>
			/// Numbering starts at 1, so the following members take 2 through 6.
			/// </summary>
			Unknown = 1,
			SendFileEx,
			ReceiveFile,
			AddContract,
			CreateShipmentListEx2,
			ReceivePayNetFile2
		}
		internal readonly WorkCommand WorkCommand = WorkCommand.DTAUpload;
		internal readonly ValnerelJobType JobType = ValnerelJobType.Unknown;
		internal readonly uint? ValnerelSessionType;
		internal int JobSequence { get; set; }

		internal ValnerelJobBase(WorkCommand workCommand, ValnerelJobType jobType, uint? valnerelSessionType = null) {
			WorkCommand = workCommand;
			JobType = jobType;
			ValnerelSessionType = valnerelSessionType;
		}
	}
}
