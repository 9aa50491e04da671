/*
 * Hosts a NavigateBarRemoteControl bound to the shared navigation bar from UserContext and keeps
 * the dialog's own colours in step with it. When the inner control raises RefreshParent, the
 * dialog passes the event on to its own subscribers and then recolours its close button and
 * background from ColorSettings. When the dialog closes, it reloads the stored design name and
 * applies the matching colour table and sizes to the shared bar. Both FormClosing handlers are
 * attached, DlgParent's first, so this one still runs after a veto cancels the close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Panels;


namespace ZalroRix.Shared.GUI.Forms
{
	/// <summary>
	/// Edits the shared navigation bar's appearance. HandleEnterKey is false, so Enter and Escape
	/// reach btnClose, which is both the accept and the cancel button.
	/// </summary>
	public class DlgRemoteControl : DlgParent
	{
        /// <summary>
        /// Raised both after the inner control refreshes and on close when a colour table is
        /// applied. With no subscribers, both raises are skipped.
        /// </summary>
        public event RefreshParentHandler RefreshParent;
        private System.ComponentModel.IContainer components;
        private ZalroRix.Shared.GUI.Controls.NavigateBarRemoteControl navigateBarRemoteControl1;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnClose;
        
        public DlgRemoteControl() {
			InitializeComponent();
            // The cast gives null if the shared bar is not a NavigateBar.
            navigateBarRemoteControl1.NavigateBar = UserContext.Instance.NavigateBar as NavigateBar;

		}       
        
        /// <summary>
        /// After the control changes the theme, this dialog rereads the global colours so it
        /// matches.
        /// </summary>
        private void navigateBarRemoteControl1_RefreshParent()
        {
            // Subscribers are notified before this dialog recolours itself.
            if (this.RefreshParent != null)
            {
                RefreshParent();
            }
            this.btnClose.InnerBorderColor = ColorSettings.GlobalButtonInnerBorder;
            this.btnClose.OuterBorderColor = ColorSettings.GlobalButtonOuterBorder;
            this.BackColor = ColorSettings.GlobalBackColor;
            this.customPanel.BackColor = ColorSettings.GlobalPanelBackColor;
            this.Invalidate();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// On every close, the stored design name is reloaded, falling back to the default theme,
        /// and its colour table is applied to the shared bar. A null table leaves the bar
        /// unchanged.
        /// </summary>
        private void DlgRemoteControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reads the design name under the CommonApplicationProperties section, or the default
            // theme name when none is stored.
            string designAttributes = ZalroRix.Shared.DAL.DalUserData.GlobalSettings.GetProfileString("CommonApplicationProperties", "DesignName", UserContext.Instance.DefaultThemeName, null, false);
            NavigateBarColorTable t = NavigateBarRemoteControl.CreateColorTable(designAttributes);
            // The type check keeps the casts below from giving null when the shared bar is some
            // other control.
            if (t != null && UserContext.Instance.NavigateBar is NavigateBar)
            {
                (UserContext.Instance.NavigateBar as NavigateBar).NavigateBarColorTable = t;
                (UserContext.Instance.NavigateBar as NavigateBar).Invalidate();
                // Subscribers are notified after the new colours are set but before the button and
                // overflow heights change, so at that point they still see the old sizes.
                if (this.RefreshParent != null)
                {
                    RefreshParent();
                }
                (UserContext.Instance.NavigateBar as NavigateBar).NavigateBarButtonHeight = t.ButtonHeight;
                (UserContext.Instance.NavigateBar as NavigateBar).OverFlowPanelHeight = t.OverflowPanelHeight;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// customPanel is created by the base constructor, so it is only restyled here. The two
        /// SetChildIndex calls leave customPanel at index 0 and btnClose at index 1.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRemoteControl));
            this.navigateBarRemoteControl1 = new ZalroRix.Shared.GUI.Controls.NavigateBarRemoteControl();
            this.btnClose = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.AccessibleDescription = null;
            this.customPanel.AccessibleName = null;
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.customPanel.BackgroundImage = null;
            this.customPanel.Controls.Add(this.navigateBarRemoteControl1);
            this.customPanel.Font = null;
            // 
            // navigateBarRemoteControl1
            // 
            this.navigateBarRemoteControl1.AccessibleDescription = null;
            this.navigateBarRemoteControl1.AccessibleName = null;
            resources.ApplyResources(this.navigateBarRemoteControl1, "navigateBarRemoteControl1");
            this.navigateBarRemoteControl1.BackgroundImage = null;
            this.navigateBarRemoteControl1.Font = null;
            this.navigateBarRemoteControl1.Name = "navigateBarRemoteControl1";
            this.navigateBarRemoteControl1.RefreshParent += new ZalroRix.Shared.GUI.Controls.RefreshParentHandler(this.navigateBarRemoteControl1_RefreshParent);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackgroundImage = null;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Font = null;
            this.btnClose.Name = "btnClose";
            // 
            // DlgRemoteControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HandleEnterKey = false;
            this.Icon = null;
            this.Name = "DlgRemoteControl";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgRemoteControl_FormClosing);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
