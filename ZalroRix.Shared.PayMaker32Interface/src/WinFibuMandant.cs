/*
 * Loads Mandant2.dll from the common program folder and calls its mandator login, selection and
 * language exports through delegates bound at runtime. LoadDLL must run first. Every other method
 * takes its handle and returns false or does nothing when the handle is zero or the export is
 * missing. CCMandantData1 is passed by reference so the native side can fill it in.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.PayMaker32Interface
{
	public class WinFibuMandant
	{
		#region Delegates für die externen Funktionen

		internal delegate bool CCM_MandantDlg1(ref CCMandantData1 pmand, IntPtr parent, bool initDB);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl,CharSet=CharSet.Ansi)]
		internal delegate bool CCM_MandantLogin1(ref CCMandantData1 pmand, IntPtr parent, bool bAutoOpen, bool initDB);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl,CharSet=CharSet.Ansi)]
		internal delegate bool CCM_SetLanguage(int language);

		#endregion

		#region Exportierte Strukturen

		/// <summary>
		/// Laid out for the native side as three 32-bit integers followed by inline fixed-size text
		/// buffers of 32, 32 and 256 characters; for ref calls the marshaller copies it in both
		/// directions.
		/// </summary>
		public struct CCMandantData1
		{
			[MarshalAs(UnmanagedType.I4)]		// Long
			public int nCallerID;
			[MarshalAs(UnmanagedType.I4)]		// Long
			public int nMandant;
			[MarshalAs(UnmanagedType.I4)]		// Long
			public int nFIBU;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
			public string szName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
			public string szPassword;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
			public string szPath;
		}

		#endregion

		#region DLL Functions

		public static IntPtr LoadDLL(bool ShowError)
		{
			string FileName = System.IO.Path.Combine(PayMaker32Tools.GetCommonProgramPath(), "Mandant2.dll");
			IntPtr result;
			// Only ApplicationException is caught here. When it occurs, the optional message box
			// is shown and IntPtr.Zero is returned, which the other methods treat as not loaded.
			try
			{
				result = SELLAZA.CoreLib.Win32Functions.LoadWin32Library(FileName);
			}
			catch (ApplicationException excep)
			{
				if (ShowError)
				{
					MessageBox.Show(excep.Message, "Error during DLL loading", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				result = IntPtr.Zero;
			}
			return result;
		}

		#endregion

		#region Mandanten-Interfacing

		public static bool CCMLogin(IntPtr dll, ref CCMandantData1 data, Form parent)
		{
			if (dll == IntPtr.Zero)
				return false;

			IntPtr addr = SELLAZA.CoreLib.Win32Functions.GetProcAddress32(dll, "CCM_MandantLogin1");
			if (addr != IntPtr.Zero)
			{
				CCM_MandantLogin1 func = (CCM_MandantLogin1)Marshal.GetDelegateForFunctionPointer(addr, typeof(WinFibuMandant.CCM_MandantLogin1));
				// Passes true for both bAutoOpen and initDB. After a successful login, the path
				// the native call wrote into data.szPath is passed to WinFibu.CorrectDemoDbError.
				if (func(ref data, parent.Handle, true, true))
				{
                    WinFibu.CorrectDemoDbError(data.szPath);
					return true;
				}
			}
			return false;
		}

		public static bool CCMSelectMandator(IntPtr dll, ref CCMandantData1 data, Form parent)
		{
			if (dll == IntPtr.Zero)
				return false;

			IntPtr addr = SELLAZA.CoreLib.Win32Functions.GetProcAddress32(dll, "CCM_MandantDlg1");
			if (addr != IntPtr.Zero)
			{
				CCM_MandantDlg1 func = (CCM_MandantDlg1)Marshal.GetDelegateForFunctionPointer(addr, typeof(WinFibuMandant.CCM_MandantDlg1));
				// Opens the native mandator dialog with initDB set to true; on success, data holds
				// whatever the native side wrote into it.
				if (func(ref data, parent.Handle, true))
				{
					return true;
				}
			}
			return false;
		}

		public static void CCMSetLanguage(IntPtr dll)
		{
			if (dll == IntPtr.Zero)
				return;
			IntPtr addr = SELLAZA.CoreLib.Win32Functions.GetProcAddress32(dll, "CCM_SetLanguage");
			if (addr != IntPtr.Zero)
			{
				CCM_SetLanguage func = (CCM_SetLanguage)Marshal.GetDelegateForFunctionPointer(addr, typeof(WinFibuMandant.CCM_SetLanguage));
				// The current language enum is passed as its integer value; a missing export is
				// silently ignored.
				func((int)UserContext.Instance.Language);
			}
		}

		#endregion
	}
}
