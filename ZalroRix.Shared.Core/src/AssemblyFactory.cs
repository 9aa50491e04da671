/*
 * Checks that assemblies carry the same strong-name public key as the running domain, and loads
 * plugin files only through that check. The shared singleton lazily caches the domain's own strong
 * name from Cryptor. Each check compares an assembly's key against it and throws
 * ApplicationException on a mismatch. All checks are skipped when the process is a VSTest host
 * whose executable passes WinVerifyTrust and has the expected certificate hash. A host with that
 * name that fails either test throws instead.
 */
namespace ZalroRix.Shared.Core {
	using System;
	using System.Diagnostics;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography.X509Certificates;
	using System.Security.Policy;

	public class AssemblyFactory {
		/// <summary>
		/// Compared by exact string equality with GetCertHashString, which yields the certificate's
		/// SHA-1 hash as uppercase hex without separators.
		/// </summary>
		private const string cMicrosoftCertThumbprint = "D57FAC60F1A8D34877AEB350E83F46F6EFC9E5F1";
		private StrongName _currentDomainStrongName;
		private static readonly AssemblyFactory _instance = new AssemblyFactory();

		public static AssemblyFactory Instance => _instance;

		/// <summary>
		/// Cached only after a successful lookup; a null result is not stored, so each access
		/// retries Cryptor and throws until a name is found.
		/// </summary>
		private StrongName CurrentDomainStrongName {
			get {
				if(_currentDomainStrongName == null) {
					_currentDomainStrongName = Cryptor.GetMyStrongName();
					if(_currentDomainStrongName == null)
						throw new InvalidOperationException($"the current domain has no strong name");
				}

				return _currentDomainStrongName;
			}
		}

		/// <summary>
		/// Returns false for any process not named vstesthost (case-insensitive), or one without a
		/// main module file name, so normal runs keep every check. A vstesthost with a file name
		/// either returns true or throws, never false.
		/// </summary>
		public static bool IsRunningAsUnitTest() {
			var result = false;

			var proc = Process.GetCurrentProcess();
			if(proc != null && proc.ProcessName.ToLower() == "vstesthost" && proc.MainModule != null) {
				var fileName = proc.MainModule.FileName;
				if(fileName != null && fileName.Length > 0) {
					// TestHost des Unittest-Runners (VSTest) muss vertrauenswürdigem Microsoft-Zertifikat entsprechen
					var cert = X509Certificate.CreateFromSignedFile(fileName);
					if(IsFileSignatureValid(fileName) && cert.GetCertHashString() == cMicrosoftCertThumbprint)
						result = true;
					else
						throw new InvalidOperationException($"wrong microsoft certificate thumbprint in file : {fileName}");
				}
			}

			return result;
		}

		private static readonly Guid WinTrustActionGenericVerifyV2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct WinTrustFileInfo {
			public uint cbStruct;
			public string pcwszFilePath;
			public IntPtr hFile;
			public IntPtr pgKnownSubject;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct WinTrustData {
			public uint cbStruct;
			public IntPtr pPolicyCallbackData;
			public IntPtr pSIPClientData;
			public uint dwUIChoice;
			public uint fdwRevocationChecks;
			public uint dwUnionChoice;
			public IntPtr pFile;
			public uint dwStateAction;
			public IntPtr hWVTStateData;
			public IntPtr pwszURLReference;
			public uint dwProvFlags;
			public uint dwUIContext;
		}

		[DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
		private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, ref WinTrustData pWVTData);

		private static bool IsFileSignatureValid(string fileName) {
			var fileInfo = new WinTrustFileInfo { cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo)), pcwszFilePath = fileName };
			var pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
			try {
				Marshal.StructureToPtr(fileInfo, pFile, false);
				// dwUIChoice 2 is WTD_UI_NONE and dwUnionChoice 1 is WTD_CHOICE_FILE, which tells
				// WinVerifyTrust to read pFile as a WinTrustFileInfo; revocation checks and state
				// action stay zero.
				var data = new WinTrustData { cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData)), dwUIChoice = 2, dwUnionChoice = 1, pFile = pFile };
				return WinVerifyTrust(IntPtr.Zero, WinTrustActionGenericVerifyV2, ref data) == 0;
			} finally {
				// DestroyStructure frees the unmanaged copy of the path string made by
				// StructureToPtr before the block itself is released.
				Marshal.DestroyStructure(pFile, typeof(WinTrustFileInfo));
				Marshal.FreeHGlobal(pFile);
			}
		}

		/// <summary>
		/// The first call outside a test host also triggers the lazy domain lookup, which throws
		/// InvalidOperationException if the domain has no strong name.
		/// </summary>
		public void AssureAssemblyEvidenceForAppDomain(Assembly assemblyToBeAssured) {
			// TestHost des Unittest-Runners (VSTest) muss vertrauenswürdigem Microsoft-Zertifikat entsprechen
			if(!IsRunningAsUnitTest()) {
				StrongName strongName = GetStrongNameForAssembly(assemblyToBeAssured);

				if(!strongName.PublicKey.Equals(CurrentDomainStrongName.PublicKey)) {
					string debugInfo = $"can't load {assemblyToBeAssured} as the public key differs from the current public key";
					throw new ApplicationException(debugInfo);
				}
			}
		}

		public void AssureAssemblyEvidenceForAppDomainFromCallingMethod() {
			// TestHost des Unittest-Runners (VSTest) muss vertrauenswürdigem Microsoft-Zertifikat entsprechen
			if(!IsRunningAsUnitTest()) {
				var stackTrace = new StackTrace();
				// Frame 0 is this method, so frame 1 is its direct caller; the assembly that
				// declares the caller's method is the one checked.
				var frame = stackTrace.GetFrame(1);
				var method = frame.GetMethod();
				var methodCaller = method.DeclaringType;
				var methodCallerAssembly = methodCaller.Assembly;

				AssureAssemblyEvidenceForAppDomain(methodCallerAssembly);
			}
		}

		public Assembly LoadFromSecure(string assemblyName) {
			// A reference to the loaded assembly is returned.
			Assembly assembly = Assembly.LoadFrom(assemblyName);
			this.AssureAssemblyEvidenceForAppDomain(assembly);

			return assembly;
		}

		public StrongName GetStrongNameForAssembly(Assembly assembly) {
			return Cryptor.GetStrongName(assembly);
		}
	}
}
