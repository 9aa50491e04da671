using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCBrowser
{
    /// <summary>
    /// The web browser that BrowserPanel hosts (missing from the tree; written from its callers). It listens to the
    /// browser's DWebBrowserEvents2 so that a page asking for a new window raises NewWindow2, where BrowserPanel opens
    /// a MyBrowserPopUp and hands its browser back through Application. In a pop-up (IsPopupWindow, AllowFormClose)
    /// a page that closes its window closes the pop-up form.
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        private const int WM_DESTROY = 0x0002;
        private const int WM_PARENTNOTIFY = 0x0210;

        private AxHost.ConnectionPointCookie cookie;
        private bool allowFormClose;
        private bool isPopupWindow;

        public event EventHandler<NewWindow2EventArgs> NewWindow2;

        public bool AllowFormClose
        {
            get { return this.allowFormClose; }
            set { this.allowFormClose = value; }
        }

        public bool IsPopupWindow
        {
            get { return this.isPopupWindow; }
            set { this.isPopupWindow = value; }
        }

        /// <summary>
        /// The browser's own automation object (IWebBrowser2.Application), which a NewWindow2 handler returns as the
        /// window the new page opens in. Null while the browser has no ActiveX instance.
        /// </summary>
        public object Application
        {
            get
            {
                object instance = this.ActiveXInstance;
                return instance == null ? null : instance.GetType().InvokeMember("Application", BindingFlags.GetProperty, null, instance, null);
            }
        }

        /// <summary>
        /// IWebBrowser2.RegisterAsBrowser: the browser registers as a top-level window, so links that target a window
        /// by name find it.
        /// </summary>
        public bool RegisterAsBrowser
        {
            get
            {
                object instance = this.ActiveXInstance;
                return instance != null && (bool)instance.GetType().InvokeMember("RegisterAsBrowser", BindingFlags.GetProperty, null, instance, null);
            }
            set
            {
                object instance = this.ActiveXInstance;
                if (instance != null)
                    instance.GetType().InvokeMember("RegisterAsBrowser", BindingFlags.SetProperty, null, instance, new object[] { value });
            }
        }

        protected override void CreateSink()
        {
            base.CreateSink();
            if (this.ActiveXInstance != null)
                this.cookie = new AxHost.ConnectionPointCookie(this.ActiveXInstance, new BrowserEventSink(this), typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (this.cookie != null)
            {
                this.cookie.Disconnect();
                this.cookie = null;
            }
            base.DetachSink();
        }

        protected virtual void OnNewWindow2(NewWindow2EventArgs e)
        {
            EventHandler<NewWindow2EventArgs> handler = this.NewWindow2;
            if (handler != null)
                handler(this, e);
        }

        protected override void WndProc(ref Message m)
        {
            // The page called window.close(): the browser window is destroyed and tells its parent.
            if (m.Msg == WM_PARENTNOTIFY && ((int)m.WParam & 0xFFFF) == WM_DESTROY && this.isPopupWindow && this.allowFormClose)
            {
                Form form = this.FindForm();
                if (form != null)
                    form.Close();
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Receives the browser's events; the handlers' Cancel and PPDisp are handed back to the browser.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        private class BrowserEventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly ExtendedWebBrowser browser;

            public BrowserEventSink(ExtendedWebBrowser browser)
            {
                this.browser = browser;
            }

            public void NewWindow2(ref object pDisp, ref bool cancel)
            {
                NewWindow2EventArgs args = new NewWindow2EventArgs(ref pDisp, ref cancel);
                this.browser.OnNewWindow2(args);
                pDisp = args.PPDisp;
                cancel = args.Cancel;
            }

            public void CommandStateChange(long command, bool enable) { }
            public void DocumentComplete(object pDisp, ref object URL) { }
            public void WindowSetLeft(int Left) { }
            public void WindowSetTop(int Top) { }
            public void WindowSetWidth(int Width) { }
            public void WindowSetHeight(int Height) { }
        }
    }
}
