using System;

namespace NorviVo
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			new ClassEbicsClientAppl().run();
		}
	}
}
