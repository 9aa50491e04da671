using System;
using System.Text;
using System.Windows.Forms;

namespace ZalroRix.PaymentStudio
{
	internal class ProgramWrapper
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			try
			{
				Program.Start(args);
			}
			catch (Exception ex)
			{
				string message = ExceptionMsg(ex);
				MessageBox.Show(String.Format(Strings.StartupFailed, message, AppDomain.CurrentDomain.FriendlyName, ProgrammDir()),
					Strings.StartupFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				System.Environment.ExitCode = 1;
			}
		}

		/// <summary>
		/// Writes one line per exception in the InnerException chain, each prefixed by one "-&gt;"
		/// per nesting level.
		/// </summary>
		private static string ExceptionMsg(Exception ex)
		{
			Exception exception = ex;
			StringBuilder sb = new StringBuilder();
			int number = 0;
			while (exception != null)
			{
				for (int i = 0; i < number; i++)
				{
					sb.Append("->");
				}

				if (number > 0)
				{
					sb.Append(" ");
				}

				string displayMsg = string.IsNullOrEmpty(exception.Message) ? exception.GetType().ToString() : exception.Message;
				sb.Append(displayMsg).Append("\n");

				exception = exception.InnerException;
				number++;
			}
			return sb.ToString();
		}

		private static string ProgrammDir()
		{
			try
			{
				return System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			}
			catch (Exception)
			{ }

			return "n.a";
		}
	}
}
