using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.PaymentStudio.Controls
{
	/// <summary>
    /// Klasse, um das Window-Verhalten abzuspeichern.
	/// </summary>
	public class PersistWindowState : System.ComponentModel.Component
	{
		#region Variablendeklarationen
		System.Windows.Forms.Form m_parent;
		int m_normalLeft = 0;
		int m_normalTop = 0;
		int m_normalWidth = 0;
		int m_normalHeight = 0;
			
		System.Windows.Forms.FormWindowState m_windowState = new System.Windows.Forms.FormWindowState();
		
		bool m_allowSaveMinimized = false;
		bool m_maximizedByDefault = false;
		#endregion 


		/// <summary>
        /// Initialisiert eine neue Instanz der Klasse <see cref="PersistWindowState"/>.
		/// </summary>
		public PersistWindowState()
		{
		}


		#region Properties

		/// <summary>
        /// Parent
		/// </summary>
        public System.Windows.Forms.Form Parent
		{
			set
			{
				m_parent = value;
				// Must be assigned before the form's Load event fires, or the saved position is
				// never restored.
				m_parent.Closing += new System.ComponentModel.CancelEventHandler(OnClosing);
				m_parent.Resize += new System.EventHandler(OnResize);
				m_parent.Move += new System.EventHandler(OnMove);
				m_parent.Load += new System.EventHandler(OnLoad);

				// Seeds the normal size so a form never resized in Normal state still saves its
				// current size. Left and top stay 0 until the first Move.
				m_normalWidth = m_parent.Width;
				m_normalHeight = m_parent.Height;
			}
			get 
			{ 
				return m_parent; 
			}
		}


		/// <summary>
		/// Lets you set whether Minimized should be saved as a valid state
		/// </summary>
		public bool AllowSaveMinimized
		{
			set
			{
				m_allowSaveMinimized = value;
			}
		}


		/// <summary>
		/// Lets you set whether the window is maximized when no saved position exists
		/// </summary>
		public bool MaximizedByDefault
		{
			set
			{
				m_maximizedByDefault = value;
			}
		}


		#endregion
		

		#region Eventhandler

		/// <summary>
        /// Saves the window's size when it changes
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			// Only Normal-state sizes are kept, so maximizing does not overwrite the size to
			// restore.
			if (m_parent.WindowState == System.Windows.Forms.FormWindowState.Normal)
			{
				m_normalWidth = m_parent.Width;
				m_normalHeight = m_parent.Height;
			}
		}


		/// <summary>
		/// Saves the window's location when it changes
		/// </summary>
		private void OnMove(object sender, System.EventArgs e)
		{
			// The state written on close is the one seen at the last Move event.
			m_windowState = m_parent.WindowState;

		    if (m_parent.WindowState == System.Windows.Forms.FormWindowState.Normal)
			{
				m_normalLeft = m_parent.Left;
				m_normalTop = m_parent.Top;
			}
		}


		/// <summary>
		/// Saves the window's state and the normal size when closing the window
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The bounds written are always the Normal-state bounds, even when closing maximized,
			// so restoring and then un-maximizing returns to them.
			GlobalSettings.WriteProfileString("Options", "MainWindowLeft", m_normalLeft.ToString());
			GlobalSettings.WriteProfileString("Options", "MainWindowTop", m_normalTop.ToString());
			GlobalSettings.WriteProfileString("Options", "MainWindowWidth", m_normalWidth.ToString());
			GlobalSettings.WriteProfileString("Options", "MainWindowHeight", m_normalHeight.ToString());

			// Unless AllowSaveMinimized is set, a minimized window is saved as Normal so the next
			// start is not minimized.
			if (m_allowSaveMinimized == false && m_windowState == System.Windows.Forms.FormWindowState.Minimized)
			{
				m_windowState = System.Windows.Forms.FormWindowState.Normal;
			}
			GlobalSettings.WriteProfileString("Options", "MainWindowState", m_windowState.ToString());
		}


	    public delegate void WindowStateDelegate(object sender, Microsoft.Win32.RegistryKey key);

		/// <summary>
		/// Reads the prior saved window size at load time, and applies it if valid.
		/// If a window's origin would start outside virtual screen (Primary + Secondary) it's
		/// scooted to the left and up so it fits.
		/// If a window is too wide or high for the screen, it's trimmed.
        /// This function will always ensure at least a left and top fraction of 
        /// the window is onscreen so the user can move it back.
		/// </summary>
        private void OnLoad(object sender, System.EventArgs e)
		{
			// Read the settings from the profile
			Dictionary<string, string> section = GlobalSettings.GetProfileStringsBySection("Options");

            // -99999 marks a missing value. Only left and top are tested for it below.
            var mainWindowLeft = GlobalSettings.GetProfileInt("Options", "MainWindowLeft", -99999, section, true);
            var mainWindowTop = GlobalSettings.GetProfileInt("Options", "MainWindowTop", -99999, section, true);
            var mainWindowWidth = GlobalSettings.GetProfileInt("Options", "MainWindowWidth", -99999, section, true);
            var mainWindowHeight = GlobalSettings.GetProfileInt("Options", "MainWindowHeight", -99999, section, true);
            var mainWindowState = GlobalSettings.GetProfileString("Options", "MainWindowState", "Normal", section, true);
            // Enum.Parse throws if the stored text is not a FormWindowState name.
            var state = (System.Windows.Forms.FormWindowState) System.Enum.Parse(typeof (System.Windows.Forms.FormWindowState), mainWindowState);
				
			// Only use them if they make sense, if someone removed a display for example		
			// But we always try to show at least a left and top part of the window, so the user
			// can move the bad boy back where it belongs, or switch the left screen back on
			if (mainWindowLeft != -99999 && mainWindowTop != -99999)
			{
				
				if (mainWindowLeft < System.Windows.Forms.SystemInformation.VirtualScreen.Left)
				{
					// too far left
					mainWindowLeft = System.Windows.Forms.SystemInformation.VirtualScreen.Left;
				}
				// For example, a virtual screen at Left -1920 and Width 3840 ends at 1920. A
				// window at left 1500, width 800 ends at 2300, so it moves 380 left to 1120.
				if (mainWindowLeft + mainWindowWidth > System.Windows.Forms.SystemInformation.VirtualScreen.Width + System.Windows.Forms.SystemInformation.VirtualScreen.Left)
				{
					// Too far right
					mainWindowLeft -= (mainWindowLeft + mainWindowWidth) - (System.Windows.Forms.SystemInformation.VirtualScreen.Width + System.Windows.Forms.SystemInformation.VirtualScreen.Left);
					// Shifting left went past the virtual-screen edge, so the left is pinned there
					// and the width reduced.
					if (mainWindowLeft < System.Windows.Forms.SystemInformation.VirtualScreen.Left)
					{
						// Uh, *everything* is off to the left.  Infeasible, but let's un-do scooting.
						mainWindowWidth -= mainWindowLeft * -1;
						mainWindowLeft = System.Windows.Forms.SystemInformation.VirtualScreen.Left;
					}
				}

				// Vertical limits use the primary screen's working area, with the top at 0, not
				// the virtual screen.
				var screen = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

				if (mainWindowTop < 0)
				{
					// too far up
					mainWindowTop = 0;
				}
				// For example, with a working-area height of 1040, top 600 and height 700 end at
				// 1300. The window moves up 260 to top 340.
				if (mainWindowTop + mainWindowHeight > screen.Height)
				{
					// Too far down
					mainWindowTop -= (mainWindowTop + mainWindowHeight) - screen.Height;
					if (mainWindowTop < 0)
					{
						// Uh, *everything* is off to the top.  Infeasible, but let's un-do scooting.
						mainWindowHeight -= mainWindowTop * -1;
						mainWindowTop = 0;
					}
				}

				m_parent.Location = new Point((int) mainWindowLeft, (int) mainWindowTop);
				m_parent.Size = new Size((int) mainWindowWidth, (int) mainWindowHeight);
				// The state is applied after the bounds, so a maximized window restores to the
				// saved Normal bounds.
				m_parent.WindowState = state;
			}
			else
			{
				// With nothing saved, the form keeps its own position and is maximized only if
				// MaximizedByDefault is set.
				if (m_maximizedByDefault)
					m_parent.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			}			
		}
		#endregion
	}
}
