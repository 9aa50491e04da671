/*
 * Declares the command-line options that CommandLineParser fills from the program arguments; the
 * clearing number, account number and output path are required. The dates stay strings here, and
 * ExportTransactions parses them later with the yyyy-MM-dd pattern. GetUsage supplies the help
 * text.
 */
using System.Text;
using CommandLine;
using System.Windows.Forms;

namespace ZalroRix.Utilities.ExportAccountTransactions
{
	internal class Options
	{
		//http://www.codeproject.com/Articles/19425/A-Command-Line-Argument-Parser-in-C

		[Option("c", "clearingnr", Required = true, HelpText = "Clearing-Nummber des Kontos.")]
		public string ClearingNr;

		[Option("a", "accountnr", Required = true, HelpText = "Bankkontonummer oder IBAN")]
		public string AccountNr;

		[Option("f", "from", HelpText = "Datum von (Valuta-Datum) der zu beziehenden Kontoauszüge im Format JJJJ-MM-TT")]
		public string DateFrom;

		[Option("t", "to", HelpText = "Datum bis (Valuta-Datum) der zu beziehenden Kontoauszüge im Format JJJJ-MM-TT")]
		public string DateTo;

		[Option("d", "download", HelpText = "Wenn vorhanden wird der Download gestartet.")]
		public bool StartDownload;

		[Option("o", "out", Required = true, HelpText = "Zielpfad der XML-Datei mit den Kontodaten.")]
		public string OutputPath;

		[Option("s", "status", HelpText = "Zielpfad einer Status-Datei, in welcher der Exit-Status geschrieben wird.")]
		public string StatusPath;

		//ParentHandle:
		// ohne paramater: wird kein Default-Handle gesetzt, es wird per MessageBoxButtons.Show direct generiert.
		// Parameter unbekannt (Textübergabe): setzt als Handle..
		[Option("h", "handle", HelpText = "Handle des Parent-Fensters")]
		public int ParentHandle = -1;

		[HelpOption(HelpText = "Display this help screen.")]
		public string GetUsage()
		{
			var usage = new StringBuilder();
			usage.AppendLine("Export AccountTransactions" + Application.ProductVersion);
			return usage.ToString();
		}
	}
}
