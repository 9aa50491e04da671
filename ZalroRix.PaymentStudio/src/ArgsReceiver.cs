using System;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.PaymentStudio
{
	/// <summary>
	/// The object the running program offers on its IPC channel. A second start of the program on the same data
	/// hands it its command line (Program.StartupWhenNotRunning) and ends; the running program brings its main
	/// window to the front and answers with the name of the user it runs for.
	/// </summary>
	public class ArgsReceiver : MarshalByRefObject
	{
		public string SetNewArgs(string[] args, string user)
		{
			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File,
				string.Format(LogMsg.ArgsReceived, user, string.Join(" ", args ?? new string[0])));
			Program.FocusMainForm();
			return Environment.UserName;
		}
	}
}
