using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ZalroRix.PaymentStudio.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.SDK;

namespace ZalroRix.PaymentStudio
{
	/// <summary>
	/// The integrity checks of the program: the strong-name signatures of the program file and of the assemblies it
	/// loads, and the Authenticode certificate the program file is signed with.
	/// </summary>
	public class SecurityTest
	{
		/// <summary>
		/// The ECMA standard public key. The runtime's own assemblies carry it; only the runtime knows the key they
		/// are signed with (Windows maps it, Mono cannot verify it).
		/// </summary>
		private static readonly byte[] EcmaPublicKey = { 0, 0, 0, 0, 0, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0 };

		/// <summary>
		/// True when the program file carries a strong name and it, like every assembly loaded so far, passes
		/// IsStrongNameValidOK.
		/// </summary>
		public bool IsStrongNameValid
		{
			get
			{
				Assembly program = Assembly.GetEntryAssembly() ?? typeof(SecurityTest).Assembly;
				byte[] publicKey = program.GetName().GetPublicKey();
				if (publicKey == null || publicKey.Length == 0 || !IsStrongNameValidOK(program))
					return false;
				return AppDomain.CurrentDomain.GetAssemblies().All(IsStrongNameValidOK);
			}
		}

		/// <summary>
		/// False when the assembly carries a strong name whose signature does not match its file. Assemblies of the
		/// runtime (global assembly cache, the runtime's installation) and those without a file or without a strong
		/// name have no signature to check here.
		/// </summary>
		public bool IsStrongNameValidOK(Assembly assembly)
		{
			if (assembly.IsDynamic || string.IsNullOrEmpty(assembly.Location) || assembly.GlobalAssemblyCache)
				return true;
			// The runtime's installation: the folder above mscorlib's, with the framework versions and (Mono) its assembly cache.
			string runtimeFolder = Path.GetDirectoryName(Path.GetDirectoryName(typeof(object).Assembly.Location));
			if (assembly.Location.StartsWith(runtimeFolder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
				return true;
			byte[] publicKey = assembly.GetName().GetPublicKey();
			if (publicKey == null || publicKey.Length == 0)
				return true;
			if (IsEcmaKey(publicKey) && Type.GetType("Mono.Runtime") != null)
				return true;

			bool wasVerified = false;
			bool valid = NativeMethods.CheckSignature(assembly.Location, true, ref wasVerified);
			if (!valid)
				LogInvalidSignature(assembly.Location);
			return valid;
		}

		// IsStrongNameValidOK runs for every assembly load (Program.CurrentDomain_AssemblyLoad): it uses nothing but mscorlib
		// itself, so that compiling it loads no assembly, which would call it again before it is compiled.
		private static bool IsEcmaKey(byte[] publicKey)
		{
			if (publicKey.Length != EcmaPublicKey.Length)
				return false;
			for (int i = 0; i < publicKey.Length; i++)
				if (publicKey[i] != EcmaPublicKey[i])
					return false;
			return true;
		}

		private static void LogInvalidSignature(string file)
		{
			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Invalid strong name signature: " + file);
		}

		/// <summary>
		/// True when the program file is signed with a valid certificate of the maker whose thumbprint is one of
		/// the given ones.
		/// </summary>
		public bool VerifyCertificate(string[] thumbprints)
		{
			string errorTitle = null;
			string errorText = null;
			string programFile = (Assembly.GetEntryAssembly() ?? typeof(SecurityTest).Assembly).Location;
			if (X509Certificate2Util.VerifyExeCertificate(programFile, UserContext.Instance.AppName, UserContext.Instance.CompanyName,
				ref errorTitle, ref errorText, null, thumbprints))
				return true;
			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, errorTitle + "\n" + errorText);
			return false;
		}
	}
}
