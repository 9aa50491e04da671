using System;
using System.Drawing;

namespace ZalroRix.Shared.GUI.Controls.NavigationPane
{
    /// <summary>
    /// Colours and sizes of the navigation pane theme. The same table also carries the dialog
    /// colours the program hands on to ColorSettings. Serializable, because forms keep it in their
    /// resources.
    /// </summary>
    [Serializable]
    public class NavigateBarColorTable
    {
        public int ButtonHeight { get; set; } = 32;
        public int OverflowPanelHeight { get; set; } = 32;
        public float PaintAngle { get; set; } = 90f;
        public float PaintRatio { get; set; } = 0.5f;

        public Color BorderColor { get; set; } = SystemColors.ControlDark;
        public Color TextColor { get; set; } = SystemColors.ControlText;
        public Color SelectedTextColor { get; set; } = SystemColors.ControlText;
        public Color CaptionTextColor { get; set; } = SystemColors.ControlText;
        public Color MenuBackColor { get; set; } = SystemColors.Menu;
        public Color SeparatorDark { get; set; } = SystemColors.ControlDark;
        public Color SeparatorLight { get; set; } = SystemColors.ControlLight;
        public Color DialogBackgroundColor { get; set; } = SystemColors.Control;
        public Color PanelBackgroundColor { get; set; } = SystemColors.Window;
        public Color AlternateData { get; set; } = SystemColors.Info;
        public Color ButtonDialogBack { get; set; } = SystemColors.Control;
        public Color ButtonDialogInnerBorder { get; set; } = SystemColors.ControlLightLight;
        public Color ButtonDialogOuterBorder { get; set; } = SystemColors.ControlDark;
        public Color GrouperBorder { get; set; } = SystemColors.ControlDark;
        public Color GrouperTitleBack { get; set; } = SystemColors.Control;

        public Color ButtonNormalBegin { get; set; } = SystemColors.ControlLightLight;
        public Color ButtonNormalMiddleBegin { get; set; } = SystemColors.ControlLight;
        public Color ButtonNormalMiddleEnd { get; set; } = SystemColors.Control;
        public Color ButtonNormalEnd { get; set; } = SystemColors.ControlLight;
        public Color ButtonMouseOverBegin { get; set; } = Color.FromArgb(255, 250, 225);
        public Color ButtonMouseOverMiddleBegin { get; set; } = Color.FromArgb(255, 231, 162);
        public Color ButtonMouseOverMiddleEnd { get; set; } = Color.FromArgb(255, 217, 120);
        public Color ButtonMouseOverEnd { get; set; } = Color.FromArgb(255, 231, 162);
        public Color ButtonSelectedBegin { get; set; } = Color.FromArgb(255, 217, 170);
        public Color ButtonSelectedMiddleBegin { get; set; } = Color.FromArgb(255, 187, 110);
        public Color ButtonSelectedMiddleEnd { get; set; } = Color.FromArgb(254, 225, 122);
        public Color ButtonSelectedEnd { get; set; } = Color.FromArgb(255, 187, 110);
        public Color CaptionBegin { get; set; } = SystemColors.ActiveCaption;
        public Color CaptionEnd { get; set; } = SystemColors.GradientActiveCaption;
        public Color CaptionDescBegin { get; set; } = SystemColors.Control;
        public Color CaptionDescEnd { get; set; } = SystemColors.ControlLight;

        /// <summary>
        /// The table built from the system colours, used while AlwaysUseSystemColors is set.
        /// </summary>
        public static NavigateBarColorTable SystemColorsTable
        {
            get { return new NavigateBarColorTable(); }
        }
    }
}
