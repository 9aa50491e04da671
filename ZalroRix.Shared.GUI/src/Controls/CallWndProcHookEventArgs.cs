/*
 * Turns the raw wparam and lparam of a Windows hook callback into managed event data. Each
 * constructor uses Marshal.PtrToStructure to copy the native structure that lparam points to into
 * a nested sequential-layout class, then exposes the copied values through read-only properties.
 * The lparam must point to a structure with the matching nested layout while the constructor runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    public class CallWndProcHookEventArgs : EventArgs
	{
		private Message message;
		private bool sentFromCurrentProcess;
		
		internal CallWndProcHookEventArgs(IntPtr wparam, IntPtr lparam)
		{
			// Any nonzero wparam sets the flag; only zero leaves it false.
			this.sentFromCurrentProcess = wparam != (IntPtr)0;
			CWPSTRUCT lpcwp = (CWPSTRUCT)Marshal.PtrToStructure(lparam, typeof(CWPSTRUCT));
			this.message = Message.Create(lpcwp.hwnd, lpcwp.message, lpcwp.wparam, lpcwp.lparam);
		}
		
		public Message Message
		{
			get
			{
				return this.message;
			}
		}
		
		public bool SentFromCurrentProcess
		{
			get
			{
				return this.sentFromCurrentProcess;
			}
		}
		
		/// <summary>
		/// Fields follow the native structure's order because PtrToStructure fills them in
		/// declaration order. Reordering them would misread every value.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal class CWPSTRUCT
		{
			public IntPtr lparam;
			public IntPtr wparam;
			public int message;
			public IntPtr hwnd;
		}
	}
	
	public class CallWndProcRetHookEventArgs : EventArgs
	{
		private Message message;
		private bool sentFromCurrentProcess;
		
		internal CallWndProcRetHookEventArgs(IntPtr wparam, IntPtr lparam)
		{
			this.sentFromCurrentProcess = wparam != (IntPtr)0;
			CWPRETSTRUCT lpcwpr = (CWPRETSTRUCT)Marshal.PtrToStructure(lparam, typeof(CWPRETSTRUCT));
			this.message = Message.Create(lpcwpr.hwnd, lpcwpr.message, lpcwpr.wparam, lpcwpr.lparam);
			// Message.Create takes no result, so the return value copied from the native structure
			// is set separately.
			this.message.Result = lpcwpr.result;
		}
		
		public Message Message
		{
			get
			{
				return this.message;
			}
		}
		
		public bool SentFromCurrentProcess
		{
			get
			{
				return this.sentFromCurrentProcess;
			}
		}
		
		/// <summary>
		/// result comes first, ahead of the same four fields as CWPSTRUCT, matching the native
		/// layout.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal class CWPRETSTRUCT
		{
			public IntPtr result;
			public IntPtr lparam;
			public IntPtr wparam;
			public int message;
			public IntPtr hwnd;
		}
	}
	
	public class MouseHookEventArgs
	{
		MouseMessages message;
		System.Drawing.Point point;
		IntPtr hwnd;
		HitTestCodes hitTestCode;
		IntPtr extraInfo;
		
		internal MouseHookEventArgs(IntPtr wparam, IntPtr lparam)
		{
			// A wparam value that MouseMessages does not define becomes Unknown rather than an
			// out-of-range enum value.
			if(Enum.IsDefined(typeof(MouseMessages), wparam.ToInt32()) == false)
			{
				this.message = MouseMessages.Unknown;
			}else{
				this.message = (MouseMessages)wparam.ToInt32();
			}
			MOUSEHOOKSTRUCT lpmhs = (MOUSEHOOKSTRUCT)Marshal.PtrToStructure(lparam, typeof(MOUSEHOOKSTRUCT));
			this.point = new System.Drawing.Point(lpmhs.pt.x, lpmhs.pt.y);
			this.hwnd = lpmhs.hwnd;
			// Unlike the message, the hit-test code is cast without a check, so an undefined value
			// passes through as a raw number.
			this.hitTestCode = (HitTestCodes)lpmhs.hitTestCode;
			this.extraInfo = lpmhs.extraInfo;
		}
		
		public MouseMessages Message
		{
			get
			{
				return this.message;
			}
		}
		public System.Drawing.Point Point
		{
			get
			{
				return this.point;
			}
		}
		public IntPtr Hwnd
		{
			get
			{
				return this.hwnd;
			}
		}
		public HitTestCodes HitTestCode
		{
			get
			{
				return this.hitTestCode;
			}
		}
		public IntPtr ExtraInfo
		{
			get
			{
				return this.extraInfo;
			}
		}
		/// <summary>
		/// pt is a struct of two ints, so x and y sit inline at the start of the structure, as the
		/// native layout requires.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class MOUSEHOOKSTRUCT
		{
			public POINT pt;
			public IntPtr hwnd;
			public int hitTestCode;
			public IntPtr extraInfo;
		}
		private struct POINT
		{
			public int x;
			public int y;
		}
	}
}
