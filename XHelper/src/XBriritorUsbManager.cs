/*
 * Controls an external helper process through its top-level window. Windows are located by class
 * name with FindWindow, the listening port is read back with a blocking custom message, and
 * shutdown is requested by posting WM_QUIT. StartAndWaitForRedirector launches the executable with
 * -nobrowser from the executable's own folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using XHelper.ServiceContracts;

namespace XHelper
{
    public class XBriritorUsbManager : IBriritorUsbManager
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        private const int WM_QUIT = 18;
        private const int WM_LISTENPORT = 1089;

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public bool FindWindowExt(string className)
        {
            return (FindWindow(className, null) != IntPtr.Zero);
        }

        public void TerminateWindowExt(string className)
        {
            IntPtr winRedirector = FindWindow(className, null);
            if (winRedirector != IntPtr.Zero)
            {
                // PostMessage returns at once without waiting for the window to close, and its
                // result is ignored.
                PostMessage(winRedirector, WM_QUIT, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public int GetPort(string className)
        {
            int port = -1;
            IntPtr hWnd = FindWindow(className, null);
            if (hWnd != IntPtr.Zero)
            {
                // SendMessage blocks until the window has handled WM_LISTENPORT, and its return
                // value is taken as the port. The method returns -1 when no window of that class
                // exists.
                port = (int)SendMessage(hWnd, WM_LISTENPORT, IntPtr.Zero, IntPtr.Zero);
            }
            return port;
        }

        /// <summary>
        /// Returns Process.Start's result right after launch. The working directory is set to the
        /// executable's folder, so relative paths used by the process resolve there.
        /// </summary>
        public bool StartAndWaitForRedirector(string exePath, int timeout)
        {
            Process process = new Process()
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = exePath,
                    WorkingDirectory = Path.GetDirectoryName(exePath),
                    Arguments = " -nobrowser"
                }
            };

            return process.Start();
        }
    }
}
