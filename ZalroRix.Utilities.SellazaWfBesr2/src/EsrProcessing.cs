/*
 * Runs a command-line download tool and defines a direct-debit callback handler that records
 * document header values. Main calls Program.Start inside a catch-all that shows the exception
 * chain and the executable's folder in a message box. Start parses the raw Environment.CommandLine
 * and needs at least four values: a base directory, a subdirectory, a user account and a password.
 * Three more are optional: a direction (default "download"), a target (default "Files") and an SSL
 * issuer (default empty). With both directories set, it joins them into one path and hands
 * everything to EsrDownload.Start, then logs completion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ZalroRix.Shared.Core;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Log = ZalroRix.Shared.Core.Log;

namespace ZalroRix.Utilities.SellazaWfBesr2
{
	/// <summary>
	/// Keeps the message id and creation time from the Document callback and the transaction count
	/// and control sum from the Total callback; the Batch, Invoice and EndOfFile callbacks store
	/// nothing.
	/// </summary>
	internal class ImportPain008Handler : IDirectDebitCallbacks
	{
		private Stream fs;
		public string ALevelMsgId;
		public DateTime ALevelCreDtTm;
		public int ALevelNbOfTxs;
		public decimal ALevelCtrlSum;

		public ImportPain008Handler() : base()
		{
		}

		public ImportPain008Handler(string fileType, Stream stream)
		{
			this.fs = stream;
		}

		public void Document(DirectDebitDocument d, byte[] data)
		{
			XmlDocument fullMessageDoc = new System.Xml.XmlDocument();
			fullMessageDoc.LoadXml(d.Identifier);
			// Takes the text of the first child of the first node, so an Identifier of
			// "<a><b>X</b></a>" yields "X".
			this.ALevelMsgId = fullMessageDoc.FirstChild.FirstChild.InnerText;
			this.ALevelCreDtTm = d.CreatedAt;
		}

		public void Batch(DirectDebitBatchInformation b, byte[] data)
		{
		}

		public void Invoice(TransactionDirectDebit t, byte[] data)
		{
		}

		public void Total(Total t, byte[] data)
		{
			this.ALevelNbOfTxs = t.NumberOfTransactions;
			this.ALevelCtrlSum = t.TotalAmount;
		}

		public string BatchId()
		{
			return String.Empty;
		}

		/// <summary>
		/// Returns a non-empty oldId unchanged; null or empty falls back to the fixed id.
		/// </summary>
		public string LsvId(LsvType targetType, string oldId = null)
		{
			if (!String.IsNullOrEmpty(oldId))
			{
				return oldId;
			}

			return "GSP1W";
		}

		public void EndOfFile(List<Error> errorList = null)
		{
		}

	}

	internal static class Program
	{
		internal static void Start(string[] args)
		{
			List<string> commandLineParameterList = GetListCommandLineParameter();
			// Fewer than four parameters, counted after the program name is dropped, leads to the
			// syntax-error box instead of a download.
			if (commandLineParameterList != null && commandLineParameterList.Count >= 4)
			{
				string esrDirectory = GetTrimmedCommandLineParameter(commandLineParameterList[0]);
				string esrDownloadDirectory = GetTrimmedCommandLineParameter(commandLineParameterList[1]);
				string esrDownloadUseraccount = GetTrimmedCommandLineParameter(commandLineParameterList[2]);
				string esrDownloadPassword = GetTrimmedCommandLineParameter(commandLineParameterList[3]);
				string direction = "download";
				string target = "Files";
				string sslIssuedBy = "";
				if (commandLineParameterList.Count > 4)
				{
					direction = GetTrimmedCommandLineParameter(commandLineParameterList[4]);
				}

				if (commandLineParameterList.Count > 5)
				{
					target = GetTrimmedCommandLineParameter(commandLineParameterList[5]);
				}
				
				if (commandLineParameterList.Count > 6)
				{
					sslIssuedBy = GetTrimmedCommandLineParameter(commandLineParameterList[6]);
				}

				// If either directory is empty the download is skipped, but the finish message is
				// still logged.
				if (!String.IsNullOrEmpty(esrDirectory) && !String.IsNullOrEmpty(esrDownloadDirectory))
				{
					string esrPath = Path.Combine(esrDirectory, esrDownloadDirectory);

					EsrDownload ed = new EsrDownload();
					ed.Start(direction, esrPath, esrDownloadUseraccount, esrDownloadPassword, target, sslIssuedBy);
				}


				string currentDirectory = Directory.GetCurrentDirectory();
				string message = "SellazaWfBesr.exe finished";
				string parameter = String.Format("CurrentDirectory = \"{0}\"", currentDirectory);
				Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Info, Log.LogManager.LogType.Processing, message, parameter);
			}
			else
			{
				MessageBox.Show(String.Format("{0}\nCommand line parameter: \"{1}\"", Resource1.CommandLineParameterError, Environment.CommandLine), Resource1.SyntaxError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// - Split command line to parameters separated by ” “
		/// - A parameter can be quoted with ”". This is removed (a trim).
		/// - A quoted parameter may contains " ".
		/// </summary>
		/// <returns>
		/// List of command line parameter
		/// </returns>
		private static List<string> GetListCommandLineParameter()
		{
			List<string> commandLineParameterList = new List<string>();
			string parameterText = Environment.CommandLine;		// Commandline (first must be file name no "")
			while (!String.IsNullOrEmpty(parameterText))
			{
				// A quote counts only at the very start of the remaining text, so a"b c splits at
				// the space into a"b and c.
				int firstQuote = parameterText.IndexOf('"');
				int firstSpace = parameterText.IndexOf(' ');
				// Example: prog.exe "C:\a b" sub gives prog.exe, C:\a b and sub, because the
				// quoted part keeps its space.
				if (firstQuote == 0)
				{
					// Commandlineparameter between quotes "param"
					int endQuote = parameterText.IndexOf('"', firstQuote + 1);
					if (endQuote > 0)
					{
						string commandLineParameter = parameterText.Substring(firstQuote + 1, endQuote - firstQuote - 1);
						commandLineParameterList.Add(commandLineParameter);
						parameterText = parameterText.Substring(endQuote + 1).TrimStart();
					}
					else
					{
						// An unclosed quote takes the whole rest, opening quote included;
						// GetTrimmedCommandLineParameter strips that quote later.
						commandLineParameterList.Add(parameterText);
						parameterText = null;
					}
				}
				else if (firstSpace >= 0)
				{
					// Commandlineparameter with no space
					string commandLineParameter = parameterText.Substring(0, firstSpace);
					commandLineParameterList.Add(commandLineParameter);
					parameterText = parameterText.Substring(firstSpace).TrimStart();
				}
				else
				{
					commandLineParameterList.Add(parameterText);
					parameterText = null;
				}
			}

			if (commandLineParameterList.Count > 0)
			{
				// Drops the first entry, the program path, so index 0 becomes the first real
				// argument.
				commandLineParameterList.RemoveAt(0);
			}

			return commandLineParameterList;
		}

		/// <summary>
		/// Remove quotes at start and end of text.
		/// </summary>
		/// <param name="commandLineParameter">
		/// Command line parameter text
		/// </param>
		/// <returns>
		/// Comman line parameter text without quotes
		/// </returns>
		private static string GetTrimmedCommandLineParameter(string commandLineParameter)
		{
			if (!String.IsNullOrEmpty(commandLineParameter))
				commandLineParameter = commandLineParameter.Trim('"');
			return commandLineParameter;
		}
	}
	class ProgramWrapper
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
				string msg = ExceptionMsg(ex);
				MessageBox.Show(String.Format(Resource1.StartupFailed, msg, AppDomain.CurrentDomain.FriendlyName, ProgrammDir()), Resource1.StartupFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private static string ExceptionMsg(Exception ex)
		{
			Exception currentEx = ex;
			StringBuilder sb = new StringBuilder();
			// Walks the InnerException chain, writing one line per exception and prefixing each
			// with "->" once per level of depth. An outer "A" wrapping "B" gives "A\n-> B\n"; a
			// message that is empty falls back to the exception's type name.
			for (int indent = 0; currentEx != null; currentEx = currentEx.InnerException)
			{
				for (int i = 0; i < indent; i++)
				{
					sb.Append(@"->");
				}
				if (indent > 0)
				{
					sb.Append(" ");
				}
				string expMsg = String.IsNullOrEmpty(currentEx.Message) ? currentEx.GetType().ToString() : currentEx.Message;
				sb.Append(expMsg).Append('\n');
				indent++;
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns "n.a" if the executable path cannot be resolved, so the startup-error message
		/// can still be built.
		/// </summary>
		private static string ProgrammDir()
		{
			try
			{
				return Path.GetDirectoryName(Application.ExecutablePath);
			}
			catch (Exception)
			{
				return "n.a";
			}
		}
	}
}
