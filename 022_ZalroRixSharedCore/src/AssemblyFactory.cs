namespace ZalroRix.Shared.Core {
	using System;
	using System.Diagnostics;
	using System.Reflection;
	using System.Security.Cryptography.X509Certificates;
	using System.Security.Policy;

	/// <summary>
	/// Singleton that loads assemblies only if their public key equals that of the running
	/// application.
	/// </summary>
	public class AssemblyFactory {
		private const string cMicrosoftCertThumbprint = "D57FAC60F1A8D34877AEB350E83F46F6EFC9E5F1";
		private StrongName _currentDomainStrongName;
		private static readonly AssemblyFactory _instance = new AssemblyFactory();

		public static AssemblyFactory Instance => _instance;

		/// <summary>
		/// Fetched once and cached; throws if the application has no strong name, so loading fails
		/// instead of comparing against null.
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
		/// True only inside vstesthost whose file certificate hash equals the constant; a host of
		/// that name with another certificate throws instead of passing.
		/// </summary>
		public static bool IsRunningAsUnitTest() {
			var result = false;

			var proc = Process.GetCurrentProcess();
			if(proc != null && proc.ProcessName.ToLower() == "vstesthost" && proc.MainModule != null) {
				var fileName = proc.MainModule.FileName;
				if(fileName != null && fileName.Length > 0) {
					// TestHost des Unittest-Runners (VSTest) muss vertrauenswürdigem Microsoft-Zertifikat entsprechen
					var cert = X509Certificate.CreateFromSignedFile(fileName);
					if(cert.GetCertHashString() == cMicrosoftCertThumbprint)
						result = true;
					else
						throw new InvalidOperationException($"wrong microsoft certificate thumbprint in file : {fileName}");
				}
			}

			return result;
		}

		/// <summary>
		/// Check is skipped entirely under the test host, so any assembly loads there.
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
				// Frame 1 is the method that called this one, so its declaring assembly is the one
				// checked.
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
