/*
 * Event data carrying a window handle, its title and class name, and a flag marking a dialog
 * window.
 */
using System;

namespace ZalroRix.Shared.Core
{

	public class CbtEventArgs : EventArgs
	{
		public IntPtr Handle;
		public string Title;
		public string ClassName;
		public bool IsDialogWindow;
	}
}
