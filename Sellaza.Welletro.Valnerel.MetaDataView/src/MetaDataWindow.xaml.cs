/*
 * Hosts the metadata dialog as a window with no system menu that can close itself after a set
 * number of one-second ticks. The timeout constructor starts a Windows Forms timer, and each tick
 * counts up until the limit and then closes the window. ForceCloseWindow first lets the registered
 * view model save a choice made from outside, then pushes the counter past the limit so that the
 * next tick closes the window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using Sellaza.Welletro.Valnerel.MetaDataView.ViewModels;

namespace Sellaza.Welletro.Valnerel.MetaDataView
{
    public partial class MetaDataWindow
    {
        #region Fields

        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        /// <summary>
        /// Created only by the timeout constructor. The parameterless constructor leaves it null,
        /// so a window built that way never closes by timer.
        /// </summary>
        private System.Windows.Forms.Timer _timeout;
        
        int _elapseCount;
        /// <summary>
        /// Ticks seen so far, compared against _elapseCount, the number of ticks allowed before
        /// closing.
        /// </summary>
        int _counter;
        /// <summary>
        /// Set by the NeedsInputMetaDataViewModel constructor when that view model is given this
        /// window.
        /// </summary>
        public NeedsInputMetaDataViewModel CloseByBackgroundThread;

        #endregion

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        public MetaDataWindow() 
        {
            InitializeComponent();
            SourceInitialized += MetaDataWindow_SourceInitialized;
        }

        public MetaDataWindow(int elapseTimeout)
        {
            InitializeComponent();
            SourceInitialized += MetaDataWindow_SourceInitialized;
            _elapseCount = elapseTimeout;
            _counter = 0;
            initializeTimer();
        }


        private void MetaDataWindow_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            // Runs once the native handle exists. Clearing WS_SYSMENU from the style removes the
            // system menu and with it the title bar close button.
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
        }

        private void initializeTimer()
        {
            _timeout = new System.Windows.Forms.Timer();
            _timeout.Interval = 1000;
            _timeout.Tick += new EventHandler(timerTick);

            _timeout.Enabled = true;
            _timeout.Start();
        }

        private void timerTick(object sender, EventArgs eArgs)
        {
            // The pre-increment counts this tick first. With 180, ticks 1 to 179 do nothing and
            // the 180th closes the window, about three minutes after start.
            if (++_counter >= _elapseCount)
            {
                Close();
            }
        }

        public async System.Threading.Tasks.Task ForceCloseWindow(int closeOption)
        {
            if (CloseByBackgroundThread!=null)
            {
                var viewModel = CloseByBackgroundThread;
                if (viewModel != null)
                {
                    await viewModel.BackgroundClose(closeOption);
                }
            }    
            // The counter ends above the limit, so the next tick closes the window. That only
            // happens if a timer was created by the timeout constructor.
            _counter = _elapseCount+1;
        }
    }
}
