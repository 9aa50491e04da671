using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ZalroRix.Shared.GUI.Controls
{
    //---------------------------------------------------------------
    // TwoColLabel :
    // this is a two column label
    // the left column starts at the beginning of the label
    // and the right column starts at Col2Pos.
    //---------------------------------------------------------------
    public class TwoColLabel : Label
    {
        // these two variables will hold all the properties we need to edit
        private string col1Text = string.Empty;
        private string col2Text = string.Empty;

        private float col2Pos;

        //---------------------------------------------------------------
        // OnCreateControl:
        //---------------------------------------------------------------
        protected override void OnCreateControl()
        {
            // The control's Name is shown in the left column at design time, so each instance can
            // be told apart in the designer.
            base.OnCreateControl();

            // Auto-sizing is turned off because OnPaint draws both columns itself, and the
            // inherited Text does not describe that drawn content.
            AutoSize = false;

            if (DesignMode)
            {
                col1Text = this.Name;
                return;
            }

            if (string.IsNullOrEmpty(col1Text))
            {
                col1Text = this.Text;
            }
        }

        [Category("Appearance"), Description("Text of the left column.")]
        public string Col1Text
        {
            get { return col1Text; }
            set { col1Text = value; this.Invalidate(); }
        }

        [Category("Appearance"), Description("Text of the right column.")]
        public string Col2Text
        {
            get { return col2Text; }
            set { col2Text = value; this.Invalidate(); }
        }

        [Category("Appearance"), Description("How many units take the Col1Text.")]
        public float LeftSize
        {
            get
            {
                float width;
                Graphics g;

                // Reading Handle creates the window handle if it does not exist yet. The result is
                // in pixels for the control's current Font.
                g = Graphics.FromHwnd(this.Handle);
                width = g.MeasureString(col1Text, this.Font).Width;

                return width;
            }
        }

        [Category("Appearance"), Description("Gets or sets the Position of Col2Text.")]
        public float Col2Pos
        {
            get { return col2Pos; }
            set { col2Pos = value; this.Invalidate(); }
        }

        //---------------------------------------------------------------
        // OnPaint :
        // we will paint the left and right columns differently.
        // the left column gets painted from the beginning of the control.
        // the right column gets painted at Col2Pos; if no position is set,
        // it is calculated from the width of the left column
        // with a 5 pixel buffer for spacing.
        //---------------------------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint is not called, so the inherited Text is never drawn; only the two
            // column strings appear.
            using (SolidBrush b = new SolidBrush(this.ForeColor))
            {
                e.Graphics.DrawString(col1Text, this.Font, b, 0, 0);

                // A zero Col2Pos means "auto". The computed value is stored, so later Col1Text
                // changes keep the old position until Col2Pos is set back to 0. For example, a
                // left width of 42.5 puts the right column at 47.5.
                if (col2Pos == 0)
                {
                    col2Pos = LeftSize + 5;
                }

                e.Graphics.DrawString(col2Text, this.Font, b, (float)col2Pos, 0);
            }
        }
    }
}
