/*
 * Finds plugin DLLs in the application's base directory, loads each through the strong-name check
 * in AssemblyFactory, and creates one instance per assembly of a type that implements a named
 * interface. The public LoadAssemblies first filters and loads files by mask, product flag and
 * enabled features. It then scans the types of the loaded assemblies and adds instances to the
 * caller's list. Progress is reported through AssemblyLoadProgressChanged before each file and
 * each assembly. Each failure is shown in a message box and skipped, so the remaining plugins
 * still load.
 */
namespace ZalroRix.Shared.Core {

	using System;
	using System.Collections;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Security;
	using System.Security.Policy;
	using System.Threading.Tasks;
	using System.Windows.Forms;

	public class AssemblyLoader {

		public event AssemblyLoadProgressChangedHandler AssemblyLoadProgressChanged;
		/// <summary>
		/// Stays false with the parameterless constructor, which keeps WinFibu and WinFaktura files
		/// from loading.
		/// </summary>
		private readonly bool sellazaWinFibu32Installed;

		internal Assembly AssemblyLoadFromSecure(string strAssemblyName) {
			return AssemblyFactory.Instance.LoadFromSecure(strAssemblyName);
		}

		public AssemblyLoader() {}

		public AssemblyLoader(bool sellazaWinFibu32Installed) {
			this.sellazaWinFibu32Installed = sellazaWinFibu32Installed;
		}

		/// <summary>
		/// Returns true when at least one file loaded, even if no instance was created. args go to
		/// the found type's constructor, and each instance is appended to assemblyArray. Types
		/// match by interface name through GetInterface, not by type identity.
		/// </summary>
		public bool LoadAssemblies(string fileMask, string interfaceName, ArrayList assemblyArray, Object[] args) {
			var loadedAssemblies = LoadAssemblies(fileMask);

			if(loadedAssemblies.Any()) {
				foreach(Assembly curAssembly in loadedAssemblies) {
					string strAssemblyName = curAssembly.FullName;

					AssemblyLoadProgressChanged?.Invoke(string.Format(Strings.String7, strAssemblyName));

					try {
						Module[] modules = curAssembly.GetModules();
						bool flag = false;
						foreach(Module module in modules) {
							foreach(Type type in module.GetTypes()) {
								// Only the first matching type whose CreateInstance returns
								// non-null is used; flag also ends the module loop, so each
								// assembly adds at most one instance.
								if(type.GetInterface(interfaceName) != null) {

									object objReturn = curAssembly.CreateInstance(type.FullName, false, BindingFlags.Default, null, args, null, null);

									if(objReturn != null) {
										assemblyArray.Add(objReturn);
										flag = true;
										break;
									}
								}
							}
							if(flag)
								break;
						}
					} catch(TargetInvocationException tie) {
						// The inner exception carries what the plugin's constructor threw, so its
						// message is preferred.
						string strDetailMessage = tie.InnerException != null ? tie.InnerException.Message : tie.Message;
						var strMessage = string.Format("{0}\n{1}\n\n{2}\n{3}", Strings.AssemblyLoadFailed, strAssemblyName, Strings.String6, strDetailMessage);
						MessageBox.Show(strMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
						Utilities.LogException(strMessage, tie.InnerException);
					} catch(FileLoadException flex) {
						var strMessage = string.Format("{0}\n{1}\n\n{2}\n{3}", Strings.String5, strAssemblyName, Strings.String6, flex.Message);
						MessageBox.Show(strMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
						Utilities.LogException(strMessage, flex);
					} catch(ReflectionTypeLoadException rfex) {
						string strDetailMessage = rfex.InnerException != null ? rfex.InnerException.Message : rfex.Message;
						var strMessage = string.Format("{0}\n{1}\n\n{2}\n{3}", Strings.AssemblyLoadFailed, strAssemblyName, Strings.String6, strDetailMessage);
						MessageBox.Show(strMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
						Utilities.LogException(strMessage, rfex.InnerException);
					} catch(Exception exc) {
						var strMessage = string.Format("{0}\n{1}\n\n{2}\n{3}", Strings.AssemblyLoadFailed, strAssemblyName, Strings.String6, exc.Message);
						MessageBox.Show(strMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
						Utilities.LogException(strMessage, exc);
					}
				}

				return true;
			}

			return false;
		}

		private List<Assembly> LoadAssemblies(string fileMask) {
			var assemblies = new List<Assembly>();
			// Searches the top directory only; Array.Sort puts the files in alphabetical order, so
			// plugins load in a stable order.
			string[] fileArray = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, fileMask, SearchOption.TopDirectoryOnly);
			Array.Sort(fileArray);

			foreach(string pluginFileName in fileArray) {
				// QAT: Ausnahme, da diese Unittest-Assembly fälschlicherweise in der CDIR landet
				if(pluginFileName.Contains("TestUtility.dll"))
					continue;
				// The name filters test substrings of the full path. WinFibu and WinFaktura files
				// pass only when the flag is set, and EDocCenter and payment files pass only when
				// UserContext reports their feature enabled.
				if(!(pluginFileName.Contains("WinFibu") || pluginFileName.Contains("WinFaktura")) || sellazaWinFibu32Installed) {
					if((pluginFileName.Contains("EDocCenter") || pluginFileName.Contains("ConfigEDocCenter")) && !UserContext.Instance.IsEnabled(Feature.EDocumentCenter))
						continue;
					if((pluginFileName.Contains("PC10Payments") || pluginFileName.Contains("ConfigPayments")) && !UserContext.Instance.IsEnabled(Feature.Payments))
						continue;
					try {
						AssemblyLoadProgressChanged?.Invoke(string.Format(Strings.String7, pluginFileName.Substring(pluginFileName.LastIndexOf('\\') + 1)));
						var loadedAssembly = AssemblyLoadFromSecure(pluginFileName);

						assemblies.Add(loadedAssembly);
					} catch(ApplicationException) {
						MessageBox.Show(string.Format("{0}\n{1}", Strings.String4, pluginFileName), null, MessageBoxButtons.OK, MessageBoxIcon.Error);
					} catch(SecurityException sex) {
						var strMessage = string.Format("{0}\n{1}\n\n{2}\n{3}", Strings.String5, pluginFileName, Strings.String6, sex.Message);
						MessageBox.Show(strMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
						Utilities.LogException(strMessage, sex);
					} catch(FileLoadException flex) {
						var strMessage = string.Format("{0}\n{1}\n\n{2}\n{3}", Strings.String5, pluginFileName, Strings.String6, flex.Message);
						MessageBox.Show(strMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
						Utilities.LogException(strMessage, flex);
					} catch(Exception exc) {
						var strMessage = string.Format("{0}\n{1}\n\n{2}\n{3}", Strings.String5, pluginFileName, Strings.String6, exc.Message);
						MessageBox.Show(strMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
						Utilities.LogException(strMessage, exc);
					}
				}
			}

			return assemblies;
		}

		/// <summary>
		/// Returns false only when the process's own strong name is missing; otherwise it returns
		/// true and reports each key mismatch through a message box.
		/// </summary>
		private bool VerifyStrongNames(List<Assembly> assemblies) {
			StrongName myStrongName = Cryptor.GetMyStrongName();
			if(myStrongName == null) {
				MessageBox.Show(Strings.String4, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// Messages are collected here because the Parallel.ForEach bodies run on worker
			// threads. They are shown afterwards on the calling thread in dequeue order, which
			// follows completion rather than list order.
			var errorMessages = new ConcurrentQueue<string>();
			Parallel.ForEach(assemblies, assembly => {
				string strFullFileName = assembly.FullName;

				try {
					var strongName = Cryptor.GetStrongName(assembly);

					if(!strongName.PublicKey.Equals(myStrongName.PublicKey))
						throw new ApplicationException();
				} catch(ApplicationException) {
					var strMessage = string.Format("{0}\n{1}", Strings.String4, strFullFileName);
					errorMessages.Enqueue(strMessage);
				} catch(SecurityException sex) {
					var strMessage = string.Format("{0}\n{1}\n\n{2}\n{3}", Strings.String5, strFullFileName, Strings.String6, sex.Message);
					errorMessages.Enqueue(strMessage);
					Utilities.LogException(strMessage, sex);
				} catch(Exception exc) {
					var strMessage = string.Format("{0}\n{1}\n\n{2}\n{3}", Strings.String5, strFullFileName, Strings.String6, exc.Message);
					errorMessages.Enqueue(strMessage);
					Utilities.LogException(strMessage, exc);
				}
			});

			// display error messages
			while(errorMessages.TryDequeue(out string message))
				MessageBox.Show(message, null, MessageBoxButtons.OK, MessageBoxIcon.Error);

			return true;
		}
	}
}
