/*
 * Saves and restores a form's position, size and window state through Settings. Setting Parent
 * hooks the form's Load, Move, Resize and Closing events. While the form is in the Normal state,
 * Resize and Move record its bounds, and Move also records the current window state. Closing
 * writes those values, and Load reads them back and pulls them onto the screen first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using System.Drawing;

namespace ZalroRix.Shared.GUI.Classes
{
    public class PersistClientWindowState : Component
    {
        private Form m_parent;
        /// <summary>
        /// OnLoad replaces this default with the parent form's Name, so later reads and writes use
        /// a section per form.
        /// </summary>
        private string settingsSection = "ClientWindow";

        public PersistClientWindowState()
        {}

        public string SettingsSection
        {
            get
            {
                return settingsSection;
            }
        }

        public delegate void WindowStateDelegate(object sender, Microsoft.Win32.RegistryKey key);

        /// <summary>
        /// The setter subscribes the handlers and seeds the normal width and height from the form
        /// at the moment it is assigned.
        /// </summary>
        public Form Parent
        {
            get { return m_parent; }
            set
            {
                m_parent = value;
                m_parent.Closing += new CancelEventHandler(OnClosing);
                m_parent.Resize += new EventHandler(OnResize);
                m_parent.Move += new EventHandler(OnMove);
                m_parent.Load += new EventHandler(OnLoad);
                m_normalWidth = m_parent.Width;
                m_normalHeight = m_parent.Height;
            }
        }

        /// <summary>
        /// Bounds of the last Normal state, so the Normal size is what gets saved even if the form
        /// closes maximised.
        /// </summary>
        private int m_normalLeft, m_normalTop, m_normalWidth, m_normalHeight;
        private FormWindowState m_windowState;
        private bool m_allowSaveMinimized;
        private bool m_maximizedByDefault;

        public bool AllowSaveMinimized
        {
            set
            {
                m_allowSaveMinimized = value;
            }
        }

        public bool MaximizedByDefault
        {
            set
            {
                m_maximizedByDefault = value;
            }
        }

        /// <summary>
        /// Size changes while minimised or maximised are ignored, which keeps the last Normal size.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            if (m_parent.WindowState == FormWindowState.Normal)
            {
                m_normalWidth = m_parent.Width;
                m_normalHeight = m_parent.Height;
            }
        }

        private void OnMove(object sender, EventArgs e)
        {
            if (m_parent.WindowState == FormWindowState.Normal)
            {
                m_normalLeft = m_parent.Left;
                m_normalTop = m_parent.Top;
            }
            // The window state is captured only here, in the Move handler, and OnClosing saves
            // whatever was captured last.
            m_windowState = m_parent.WindowState;
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            Settings.WriteProfileString(SettingsSection, "WindowLeft", m_normalLeft.ToString());
            Settings.WriteProfileString(SettingsSection, "WindowTop", m_normalTop.ToString());
            Settings.WriteProfileString(SettingsSection, "WindowWidth", m_normalWidth.ToString());
            Settings.WriteProfileString(SettingsSection, "WindowHeight", m_normalHeight.ToString());
            // Unless AllowSaveMinimized was set, a minimised state is stored as Normal so the form
            // doesn't reopen minimised.
            if (!m_allowSaveMinimized)
            {
                if (m_windowState == FormWindowState.Minimized)
                    m_windowState = FormWindowState.Normal;
            }
            Settings.WriteProfileString(SettingsSection, "WindowState", m_windowState.ToString());
        }

        private void OnLoad(object sender, EventArgs e)
        {
            settingsSection = m_parent.Name;
            // -99999 marks a missing entry; position is restored only when both left and top were
            // found.
            long left = Settings.GetProfileInt(SettingsSection, "WindowLeft", -99999);
            long top = Settings.GetProfileInt(SettingsSection, "WindowTop", -99999);
            long width = Settings.GetProfileInt(SettingsSection, "WindowWidth", -99999);
            long height = Settings.GetProfileInt(SettingsSection, "WindowHeight", -99999);
            string strWindowState = Settings.GetProfileString(SettingsSection, "WindowState", "Normal");
            // The saved text must be a FormWindowState name, otherwise Enum.Parse throws.
            FormWindowState windowState = (FormWindowState)
                Enum.Parse(typeof(FormWindowState), strWindowState);

            if ((left != -99999) && (top != -99999))
            {
                //'-- make sure we're still on screen.
                if (left < SystemInformation.VirtualScreen.Left)
                    left = SystemInformation.VirtualScreen.Left;
                // Horizontal clamping uses the virtual screen across all monitors. With that area
                // at left 0 and width 1920, left 1800 and width 400 move to left 1520. Left 100
                // and width 2000 give left -80, which then becomes left 0 with width 1920.
                if (left + width > SystemInformation.VirtualScreen.Width + SystemInformation.VirtualScreen.Left)
                {
                    left = left - ((left + width) - (SystemInformation.VirtualScreen.Width + SystemInformation.VirtualScreen.Left));
                    if (left < SystemInformation.VirtualScreen.Left)
                    {
                        width = width - (left * -1);
                        left = SystemInformation.VirtualScreen.Left;
                    }
                }

                // Vertical clamping uses only the primary screen's working-area height, with the
                // top held at 0 or more, and shrinks the height the same way when the form can't
                // fit.
                Rectangle screenRect = Screen.PrimaryScreen.WorkingArea;
                if (top < 0) top = 0;
                if (top + height > screenRect.Height)
                {
                    top = top - ((top + height) - screenRect.Height);
                    if (top < 0)
                    {
                        height = height - (top * -1);
                        top = 0;
                    }
                }

                m_parent.Location = new Point((int)left, (int)top);
                m_parent.Size = new Size((int)width, (int)height);
                m_parent.WindowState = windowState;
            }
            else
            {
                // Maximised-by-default applies only when no saved position exists.
                if (m_maximizedByDefault)
                    m_parent.WindowState = FormWindowState.Maximized;
            }
        }
    }
}
