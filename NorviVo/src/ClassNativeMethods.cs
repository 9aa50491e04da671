using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace NorviVo
{
	/// <summary>
	/// Calls into the VALNEREL engine's native swox.dll (job queue, job results, contracts) and
	/// kernel32. LoadLibrary uses dlopen and the INI reading of GetPrivateProfileStringA is done in
	/// managed code where there is no kernel32 (Mono).
	/// </summary>
	internal static class ClassNativeMethods
	{
		private const string SwoxDll = "swox.dll";

		internal enum VALNEREL_PAIRING_RLMODE
		{
			VALNEREL_PAIRMODE_DATFILE
		}

		/// <summary>
		/// Loads a library from its path: through kernel32 on Windows, through dlopen elsewhere (Mono
		/// has no kernel32), where the calls into swox.dll below then find it in the program's folder.
		/// Returns IntPtr.Zero when it cannot be loaded.
		/// </summary>
		internal static IntPtr LoadLibrary(string lpFileName)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return LoadLibraryWin32(lpFileName);
			const int RTLD_NOW = 2;
			return dlopen(lpFileName, RTLD_NOW);
		}

		[DllImport("kernel32", EntryPoint = "LoadLibrary", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern IntPtr LoadLibraryWin32(string lpFileName);

		[DllImport("libdl.so.2")]
		private static extern IntPtr dlopen(string fileName, int flags);

		[DllImport(SwoxDll, CallingConvention = CallingConvention.StdCall)]
		internal static extern int GetEbicsJobNumber();

		[DllImport(SwoxDll, CallingConvention = CallingConvention.StdCall)]
		internal static extern int GetEbicsJobState();

		[DllImport(SwoxDll, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal static extern int GetEbicsJob(ref int deviceContextId, ref int jobId,
			StringBuilder transferType, int transferTypeSize,
			StringBuilder uploadFilename, int uploadFilenameSize,
			StringBuilder hostAddress, int hostAddressSize,
			StringBuilder orderParams, int orderParamsSize,
			ref int wasHistoric, StringBuilder historicDateRangeStart, int historicDateRangeStartSize,
			StringBuilder historicDateRangeEnd, int historicDateRangeEndSize);

		[DllImport(SwoxDll, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal static extern int SaveJobResult(string jobNr, int jobRc, string jobStart, string jobEnd,
			string filenameDtaProtocol, string jobRcText, string filename, string logFile, string reserved,
			string protocol, int bc);

		[DllImport(SwoxDll, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal static extern int SetEbicsContractDetails(string uniqueInstCode, string hostId, string partnerId);

		[DllImport(SwoxDll, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal static extern int VALNEREL_AddContract(string dbDir, int pairingMode, string uniqueInstCode,
			string userId, string hostId, string partnerId, string param1, string param2, string param3,
			StringBuilder contractKey);

		/// <summary>
		/// Reads one value of an INI file as kernel32 does: section and key are matched without
		/// regard to case, the value is trimmed and cut to nSize - 1 characters, and a missing file,
		/// section or key gives the default. Returns the number of characters copied.
		/// </summary>
		internal static int GetPrivateProfileStringA(string section, string keyName, string defaultValue,
			StringBuilder retVal, int nSize, string fileName)
		{
			string value = defaultValue ?? string.Empty;
			if (File.Exists(fileName))
			{
				string currentSection = null;
				foreach (string rawLine in File.ReadAllLines(fileName, Encoding.Default))
				{
					string line = rawLine.Trim();
					if (line.StartsWith("[") && line.EndsWith("]"))
					{
						currentSection = line.Substring(1, line.Length - 2).Trim();
						continue;
					}
					int eq = line.IndexOf('=');
					if (eq < 1 || line.StartsWith(";") || !string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase))
						continue;
					if (string.Equals(line.Substring(0, eq).Trim(), keyName, StringComparison.OrdinalIgnoreCase))
					{
						value = line.Substring(eq + 1).Trim();
						break;
					}
				}
			}
			if (value.Length > nSize - 1)
				value = value.Substring(0, Math.Max(0, nSize - 1));
			retVal.Clear();
			retVal.Append(value);
			return value.Length;
		}
	}
}
