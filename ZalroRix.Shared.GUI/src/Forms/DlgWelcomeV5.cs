/*
 * Shows a fixed-size tool window with an empty caption whose client area holds a rectangular
 * hotspot. Moving the mouse into the hotspot swaps in a hand cursor, and leaving restores the
 * previous one. A left click inside opens a language-dependent web address and closes the dialog.
 */
using System.Windows.Forms;
using System.Drawing;

using ZalroRix.Shared.DAL;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Zeigt eine Welcome-Message mit Link zum PayMaker 5.
    /// </summary>
    public class DlgWelcomeV5 : Form
    {
        /// <summary>
        /// These are inclusive client-area bounds of the clickable region. InitializeComponent
        /// sizes the client area to MAX_X + 1 by MAX_Y + 1, that is 541 x 459, so the region
        /// reaches the right and bottom edges.
        /// </summary>
        private const int MIN_X = 357;
        private const int MAX_X = 540;
        private const int MIN_Y = 415;
        private const int MAX_Y = 458;

        private System.ComponentModel.IContainer components;

        public DlgWelcomeV5()
        {
            InitializeComponent();

            // Clears the designer title so the caption bar shows no text.
            Text        = string.Empty;

            MouseClick += new MouseEventHandler(DlgWelcomeV5_MouseClick);
            MouseMove += new MouseEventHandler(DlgWelcomeV5_MouseMove);
        }

        public static void ShowIfNeverShownBefore() 
        {
        }

        #region MouseMove/Click-Support für Hand-Cursor
        //--------------------------------------------------------------------------------------------
        private Cursor PreviousCursor { get; set; }

        //--------------------------------------------------------------------------------------------
        private void DlgWelcomeV5_MouseClick( object sender, MouseEventArgs e )
        {
            if ( e.Button == MouseButtons.Left && IsInside( e.Location ) )
            {
                string s = GetUrl();
                if ( ! string.IsNullOrWhiteSpace( s ) )
                {
                    try
                    {
                        // If starting the shell handler throws, the exception is swallowed and
                        // Close is skipped, so the dialog stays open.
                        System.Diagnostics.Process.Start(s);
                        Close();
                    }
                    catch
                    {

                    }
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        private void DlgWelcomeV5_MouseMove( object sender, MouseEventArgs e )
        {
            if ( IsInside( e.Location ) )
            {
                // A non-null PreviousCursor marks that the hand cursor is active. The swap
                // therefore happens once on entering and the original is restored once on leaving,
                // however many move events arrive.
                if ( PreviousCursor == null )
                {
                    PreviousCursor  = Cursor;
                    Cursor          = Cursors.Hand;
                }
            }
            else
            {
                if ( PreviousCursor != null )
                {
                    Cursor          = PreviousCursor;
                    PreviousCursor  = null;
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        private bool IsInside( Point p )
        {
            // For example, (357, 415) and (540, 458) are inside, while (356, 420) is not.
            return ( p.X >= MIN_X && p.X <= MAX_X && p.Y >= MIN_Y && p.Y <= MAX_Y ); 
        }

        #endregion
        //--------------------------------------------------------------------------------------------
        private string GetUrl()
        {
            // Languages without their own case fall back to the default address.
            switch ( UserContext.Instance.Language )
            {
                case ZalroRix.Shared.Core.Constants.UserLanguage.French:   return "http://welcome.example/maker5_fr";
                case ZalroRix.Shared.Core.Constants.UserLanguage.Italian:  return "http://welcome.example/maker5_fr";
                case ZalroRix.Shared.Core.Constants.UserLanguage.English:  return "http://welcome.example/maker5_en";
                default:                    return "http://welcome.example/maker5_de";
            }
        }

        #region Vom Windows Form Designer generierter Code

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

		private void InitializeComponent()
		{
            this.SuspendLayout();
            //
            // DlgWelcomeV5
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(MAX_X + 1, MAX_Y + 1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgWelcomeV5";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "DlgWelcomeV5";
            this.ResumeLayout(false);
		}

		#endregion
	}
}
