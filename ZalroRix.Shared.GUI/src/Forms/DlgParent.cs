/*
 * Base dialog form that gives derived dialogs a themed header panel, help support and shared
 * keyboard behavior. On load it applies the global colors and, when both its own HandleEnterKey
 * flag and the user context flag are set, moves AcceptButton into PreviousAcceptButton so Enter no
 * longer clicks it. With KeyPreview on, DlgParent_KeyDown then turns Enter into a move to the next
 * control and F1 into the help handler. Derived forms record validation errors through SetError
 * and ClearErrors, which keep FormIsValid in step with the error icons.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;
using System.ComponentModel;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.TextBoxes;
using ZalroRix.Shared.GUI.Controls.Panels;



namespace ZalroRix.Shared.GUI.Forms
{
    public class DlgParent : Form
    {
        private bool vetoClosing;
        private ErrorProvider errorProvider = new System.Windows.Forms.ErrorProvider();
        /// <summary>
        /// Stays true until a SetError call; only ClearErrors or the FormIsValid setter make it
        /// true again.
        /// </summary>
        private bool formIsValid = true;
        private Button _previousAcceptButton = null;
        private System.ComponentModel.IContainer components;
        protected CustomPanel customPanel;
        protected System.Windows.Forms.HelpProvider helpProvider;
        private bool handleEnterKey = true;

        #region [properties]

        [System.ComponentModel.Description("Indicate whether or not Enter key advances to next field."), System.ComponentModel.Category("Behavior"), System.ComponentModel.DefaultValue(true)]
        public bool HandleEnterKey
        {
            get { return handleEnterKey; }
            set { handleEnterKey = value; }
        }
        #endregion

        public DlgParent() : base()
		{
			InitializeComponent();
            // Runs after InitializeComponent so it reads the AutoScaleDimensions left by it; it is
            // skipped in design mode.
            if (!ZalroRix.Shared.Core.Utilities.DesignMode())
                AutoScaleBaseSize = AutoScaleDimensions.ToSize();
        }

        public bool VetoClosing
        {
            get { return vetoClosing; }
            set { vetoClosing = value; }
        }

        protected void ClearErrors()
        {
            errorProvider.Clear();
            formIsValid = true;
        }

        protected void SetError(string text, Control ctrl)
        {
            SetError(text, ctrl, ErrorIconAlignment.MiddleRight);
        }

        protected void SetError(string text, Control ctrl, ErrorIconAlignment align)
        {
            errorProvider.SetError(ctrl, text);
            errorProvider.SetIconAlignment(ctrl, align);
            formIsValid = false;
        }

        protected bool FormIsValid
        {
            set { formIsValid = value; }
            get { return formIsValid; }
        }

        /// <summary>
        /// Moves focus to ctlNextFocus when the key value is 13 (Enter) and no earlier handler
        /// marked the event handled.
        /// </summary>
        protected bool HandleEnterKeyDown(ref KeyEventArgs e, Control ctlNextFocus)
        {
            if (!e.Handled && e.KeyValue == 13)
            {
                ctlNextFocus.Focus();
                e.Handled = true;
            }
            return false;
        }

        /// <summary>
        /// Same idea for KeyPress, but it also selects the target and returns true only when it
        /// acted, so callers can tell whether Enter was used.
        /// </summary>
        protected bool HandleEnterKeyPress(ref KeyPressEventArgs e, Control ctlNextFocus)
        {
            if (!e.Handled && (e.KeyChar == '\r'))
            {
                ctlNextFocus.Focus();
                ctlNextFocus.Select();
                e.Handled = true;
                return true;
            }
            return false;
        }

        public Button PreviousAcceptButton
        {
            get { return _previousAcceptButton; }
            set 
            {
                // Null is ignored, so a stored button survives a load where AcceptButton was null
                // or not a Button.
                if (value != null)
                    this._previousAcceptButton = value;
            }
        }
        private void DlgParent_Load(object sender, EventArgs e)
        {
            BackColor = ColorSettings.GlobalBackColor;
            customPanel.BackColor = ColorSettings.GlobalPanelBackColor;
            if (this.handleEnterKey && UserContext.Instance.HandleEnterKey)
            {
                // AcceptButton is cleared so Enter reaches DlgParent_KeyDown instead of clicking
                // the button.
                this.PreviousAcceptButton = this.AcceptButton as Button;
                this.AcceptButton = null;
            }
            HelpButton = true;
        }

        private void DlgParent_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled && this.handleEnterKey && UserContext.Instance.HandleEnterKey && e.KeyCode == Keys.Return && e.Control == false)
            {
                if (ActiveControl != null)
                {
                    // Multiline plain text boxes and TBMessage keep Enter for new lines; the exact
                    // type check means other TextBox subclasses still move focus on.
                    if ((ActiveControl.GetType() == typeof(System.Windows.Forms.TextBox))
                        || (ActiveControl.GetType() == typeof(TBMessage)))
                    {
                        System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)ActiveControl;
                        if (tb.Multiline == true)
                            return;
                    }

                    // Moves forward through tab stops, including nested controls, without wrapping
                    // from the last control back to the first.
                    this.SelectNextControl(ActiveControl, true, true, true, false);
                    e.Handled = true;
                }
            }
            else if (!e.Handled && e.KeyCode == Keys.F1)
            {
                // Null arguments mean the help call here has no event to cancel.
                this.OnHelpButtonClicked(null, null);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Climbs until an ancestor has no parent and returns it cast to Form. A child in a panel
        /// on a form gives the form, while a child placed directly on a form, or one with no
        /// parent, gives null. The cast throws if the top ancestor is not a Form.
        /// </summary>
        public static Form FindParentForm(Control child)
        {
            Control parent = child.Parent;
            Control prev = null;
            while (null != parent)
            {
                prev = parent.Parent;
                if (prev != null && (prev.Parent == null))
                    break;
                parent = prev;
            }
            return (Form)prev;
        }

        protected void ShowBalloonMessage(string message, Control anchor)
        {
            Balloon.Instance.ShowBalloonMessage(this, message, anchor, true);
        }
     
        /// <summary>
        /// When the FAQ is shown, the HelpButtonClicked event is cancelled so the standard help
        /// cursor mode does not start.
        /// </summary>
        protected virtual void OnHelpButtonClicked(object sender, CancelEventArgs e)
        {
            if (OnlineFAQManager.ShowFAQ(this))
                if( null != e)
                    e.Cancel = true;
        }

        private void DlgParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels one close and resets the flag, so the next close goes through unless it is
            // set again.
            if( VetoClosing )
            {
                e.Cancel = true;
                VetoClosing = false;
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
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
        #endregion

        /// <summary>
        /// Builds the header panel with top-rounded corners and a vertical gradient, and wires the
        /// Load, HelpButtonClicked, FormClosing and KeyDown handlers.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgParent));
            this.customPanel = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(163)))), ((int)(((byte)(232)))));
            this.customPanel.BackColor2 = System.Drawing.Color.Transparent;
            this.customPanel.Curvature = 10;
            this.customPanel.CurveMode = ZalroRix.Shared.GUI.Controls.Panels.CornerCurveMode.TopLeft_TopRight;
            this.customPanel.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.Name = "customPanel";
            // 
            // DlgParent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.customPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgParent";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DlgParent_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgParent_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgParent_KeyDown);
            this.ResumeLayout(false);

        }
    }
}
