/*
 * Shows a topmost tool window with an information icon and a caller-supplied text near a screen
 * point, closing itself on the first timer tick. The constructor stores the point, and the Load
 * handler uses it with the size set from resources to place the window.
 */
#nullable disable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms;

public class DlgVisumInfo : DlgParent
{
    /// <summary>
    /// Anchor point, read only when the form loads.
    /// </summary>
    private Point mousePosition;
    private IContainer components;
    private Timer timer1;
    private PictureBox pictureBox1;
    private Label lblText;

    public DlgVisumInfo(string text, Point mousePosition)
    {
        // Must run first, because it creates lblText.
        this.InitializeComponent();
        this.lblText.Text = text;
        this.mousePosition = mousePosition;
    }

    /// <summary>
    /// The timer starts enabled at 5000 ms, so this closes the pop-up after five seconds.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
        this.Close();
    }

    private void DlgVisumInfo_Load(object sender, EventArgs e)
    {
        this.pictureBox1.Image = SystemIcons.Information.ToBitmap();
        // Place the window above and left of the pointer with a 10-pixel gap, e.g. pointer
        // (500,300), size 200x100 gives (290,190).
        this.Location = new Point(this.mousePosition.X - (this.Size.Width + 10), this.mousePosition.Y - (this.Size.Height + 10));
        if (this.Location.Y >= 0)
            return;
        // The top edge would be off-screen, so move below the pointer, keeping X.
        this.Location = new Point(this.mousePosition.X - (this.Size.Width + 10), this.mousePosition.Y + 10);
    }

    protected override void Dispose(bool disposing)
    {
        // The container owns timer1, so disposing it also releases the timer.
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgVisumInfo));
        this.timer1 = new Timer(this.components);
        this.pictureBox1 = new PictureBox();
        this.lblText = new Label();
        this.customPanel.SuspendLayout();
        ((ISupportInitialize) this.pictureBox1).BeginInit();
        this.SuspendLayout();
        this.customPanel.BackColor = SystemColors.Control;
        this.customPanel.Controls.Add(this.lblText);
        this.customPanel.Controls.Add(this.pictureBox1);
        resources.ApplyResources(this.customPanel, "customPanel");
        resources.ApplyResources(this.helpProvider, "helpProvider");
        this.timer1.Enabled = true;
        this.timer1.Interval = 5000;
        this.timer1.Tick += new EventHandler(this.timer1_Tick);
        resources.ApplyResources(this.pictureBox1, "pictureBox1");
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.TabStop = false;
        resources.ApplyResources(this.lblText, "lblText");
        this.lblText.Name = "lblText";
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.helpProvider.SetHelpNavigator(this, (HelpNavigator) resources.GetObject("$this.HelpNavigator"));
        this.Name = "DlgVisumInfo";
        this.helpProvider.SetShowHelp(this, (bool) resources.GetObject("$this.ShowHelp"));
        this.TopMost = true;
        this.Load += new EventHandler(this.DlgVisumInfo_Load);
        this.customPanel.ResumeLayout(false);
        ((ISupportInitialize) this.pictureBox1).EndInit();
        this.ResumeLayout(false);
    }
}
