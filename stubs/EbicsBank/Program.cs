// Stand-in for a bank's EBICS server (see BankServer.cs): started with its port and folder, it serves until it is ended.
using System;
using System.Threading;

namespace EbicsBank
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			if (args.Length < 2 || !int.TryParse(args[0], out int port))
			{
				Console.Error.WriteLine("EbicsBank.exe <port> <folder> [signatures an order needs, default 1]");
				return 1;
			}
			var bank = new BankServer(args[1], args.Length > 2 ? int.Parse(args[2]) : 1);
			bank.Start(port);
			Console.WriteLine("EBICS bank on http://localhost:{0}/ (folder {1})", port, bank.Folder);
			Console.WriteLine("Hash values of its keys: X002 {0}; E002 {1}", bank.KeyHashes[0], bank.KeyHashes[1]);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
