/*
 * Abstract base that holds a protected command string for subclasses.
 */
using XHelper;
using System.Security.Cryptography;
using System.Net.Http;
using System.IO.Compression;

namespace XHelper.Mbsip
{
	internal abstract class MbsipCommand
	{
		protected string _CommandString;

		protected MbsipCommand()
		{
		}
	}
}
