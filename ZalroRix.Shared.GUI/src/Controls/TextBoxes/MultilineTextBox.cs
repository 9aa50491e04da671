using ZalroRix.Shared.GUI.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.TextBoxes
{
    /// <summary>
    /// TextBox that caps the number of lines and the characters per line. It can also fill in the
    /// town when a four-digit postcode is typed and followed by a space.
    /// </summary>
    public class MultilineTextBox : TextBox
    {
        #region NEW_LINE

        /// <summary>
        /// Defines the new-line character, used for counting the number of lines in the Text property.
        /// </summary>
        private const char NEW_LINE = '\n';

        #endregion

        #region Variables

        /// <summary>
        /// Maximum number of lines allowed.
        /// </summary>
        private int _maxLines;

        /// <summary>
        /// Maximum number of characters allowed for each line.
        /// </summary>
        private int _maxLineLength;

        private System.ComponentModel.IContainer components;

        #endregion

        internal MultilineTextBox(int maxLineLength, int maxLines, bool autoFillTownInfo)
        {
            InitializeComponent();
            MaxLines = maxLines;
            MaxLineLength = maxLineLength;
            // A limit of one line gives a single-line box. Word wrap stays off so that
            // GetLineFromCharIndex matches the index into Lines, which the key handling relies on.
            Multiline = MaxLines > 1;
            WordWrap = false;
            ShortcutsEnabled = true;
            AutoFillTownInfo = autoFillTownInfo;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // On focus the first line is selected, so typing replaces it.
            if (!String.IsNullOrEmpty(Text))
            {
                // Select first line.
                SelectionStart = 0;
                string strCurLine = GetLine(0);
                if (!String.IsNullOrEmpty(strCurLine))
                {
                    Select(0, strCurLine.Length);
                }
            }
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                SelectAll();
            }
            else if (e.KeyCode == Keys.Down)
            {
                // Check if we need to expand the number of lines (visually)
                // so the user has some place to enter text at.
                int iCurLine = GetLineFromCharIndex(SelectionStart);
                int iNumberOfLines = Lines.Length;
                // Down on the last line adds an empty line, if the limit allows, and puts the
                // caret at the end of the text, which is the start of that new line.
                if ((iCurLine + 1) == iNumberOfLines && iNumberOfLines < MaxLines)
                {
                    int iCurPos = SelectionStart;
                    SetLine(iCurLine + 1, string.Empty);
                    SelectionStart = Text.Length;
                }
            }

            base.OnPreviewKeyDown(e);
        }


        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // With empty text every key is accepted. Backspace is always accepted so that content
            // can be shortened.
            if (String.IsNullOrEmpty(Text) || e.KeyChar == 8) // Allow backspace.
            {
                base.OnKeyPress(e);
                return;
            }

            int iCurLine = GetLineFromCharIndex(SelectionStart);
            int iNumberOfLines = Lines.Length;

            // Too many lines, or the caret beyond the last allowed line, swallows the key.
            if (iNumberOfLines > MaxLines || iCurLine >= MaxLines)
            {
                e.Handled = true;    // Do not process key press; exceeds maximum number of lines.
            }
            else if (iNumberOfLines >= MaxLines && (e.KeyChar == (char)Keys.Return || e.KeyChar == (char)Keys.Enter))
            {
                if (iCurLine + 1 < iNumberOfLines && Text.Length > SelectionStart)
                {
                    // Find start of next line.
                    int idx = Text.Substring(SelectionStart).IndexOf(NEW_LINE);
                    if (idx > 0)
                    {
                        int iNewCaretPos = Text.Substring(SelectionStart).IndexOf(NEW_LINE) + 1 + SelectionStart;
                        SelectionStart = iNewCaretPos;
                    }
                }
                e.Handled = true;
            }
            else if (iCurLine < iNumberOfLines)
            {
                string strCurLine = Lines[iCurLine];
                if (!String.IsNullOrEmpty(strCurLine))
                {
                    // A line already at MaxLineLength takes no more characters.
                    if (strCurLine.Length >= MaxLineLength)
                    {
                        e.Handled = true;    // Do not process key press; exceeds maximum length of line.
                    }
                    else if (AutoFillTownInfo && e.KeyChar == ' ' && !string.IsNullOrEmpty(strCurLine))
                    {
                        // Lookup runs only if no line yet starts with four digits, a space and
                        // letters, and the current line starts with four digits. Multiline lets ^
                        // match at every line start. Example: typing "8000" and then space
                        // triggers the lookup.
                        if(!System.Text.RegularExpressions.Regex.IsMatch(Text, @"^\d{4} [a-zA-Z]+", RegexOptions.Multiline)
                            && System.Text.RegularExpressions.Regex.IsMatch(strCurLine, @"^\d{4}"))
                        {
                            DlgSelectLocation dlgSelectLoc = new DlgSelectLocation();
                            dlgSelectLoc.GetLocations(strCurLine);
                            if(dlgSelectLoc.LocationCount >= 1)
                            {
                                // A single match is applied without asking. Several matches need
                                // the user to choose and confirm with OK.
                                if(dlgSelectLoc.LocationCount == 1 || dlgSelectLoc.ShowDialog(this) == DialogResult.OK)
                                {
                                    if(!string.IsNullOrEmpty(dlgSelectLoc.LocationPlz) && !string.IsNullOrEmpty(dlgSelectLoc.LocationName))
                                    {
                                        // Example: caret at 4 after "8000" and a 6-letter name
                                        // give 4 + 6 + 1 = 11, the end of "8000 " plus the name.
                                        int newPos = SelectionStart + dlgSelectLoc.LocationName.Length + 1; // here we cannot use SelectionStart later on, since we are going to change content of line
                                        string newLine = string.Format("{0} {1}", dlgSelectLoc.LocationPlz, dlgSelectLoc.LocationName);
                                        SetLine(iCurLine, newLine);
                                        // The space is swallowed because the formatted line
                                        // already contains it.
                                        e.Handled = true;
                                        SelectionStart = newPos;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            base.OnKeyPress(e);
        }
        /// <summary>
        /// Pasted or programmatic text bypasses the key checks, so limits are enforced again here.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EnforceMaxLineLengthAndMaxLines();
        }

        #region Properties

        /// <summary>
        /// Gets or sets the maximum number of lines allowed.
        /// </summary>
        internal int MaxLines
        {
            get { return _maxLines; }
            set
            {
                if (value != _maxLines)
                {
                    // Clamped to at least 1. Changing the limit trims the current text straight
                    // away.
                    _maxLines = Math.Max(1, value);
                    EnforceMaxLineLengthAndMaxLines();
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of characters allowed in each line.
        /// </summary>
        internal int MaxLineLength
        {
            get { return _maxLineLength; }
            set
            {
                if (value != _maxLineLength)
                {
                    // Clamped to at least 1. Changing the limit trims the current text straight
                    // away.
                    _maxLineLength = Math.Max(1, value);
                    EnforceMaxLineLengthAndMaxLines();
                }
            }
        }
        /// <summary>
        /// Switch for controlling autofilling of Town info (Plz+Bezeichnung) 
        /// If enabled, after user enters a certain number of characters that match plz from db, plz and Bezeichnung of town will be filled in automatically on space key press
        /// </summary>
        internal bool AutoFillTownInfo { get; set; }

        #endregion

        /// <summary>
        /// Gets the line at the specified index.
        /// </summary>
        /// <param name="index">The index of the line to return.</param>
        /// <returns>Returns the line at the specified index, or an empty string if the index is not valid.</returns>
        internal string GetLine(int index)
        {
            if (index >= 0 && index < Lines.Length)
            {
                return Lines[index];
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the line at the specified index.
        /// </summary>
        /// <param name="index">The index of the line to set.</param>
        /// <param name="line">The new line.</param>
        internal void SetLine(int index, string line)
        {
            // Indexes outside 0 to MaxLines-1 are ignored. A gap is padded with empty lines.
            // Example: two lines and index 3 append two empty lines, then set the last one.
            List<string> lines = new List<string>(Lines);

            if (index >= 0 && index < MaxLines)
            {
                while (index >= lines.Count)
                {
                    lines.Add(string.Empty);
                }
                lines[index] = line;

                // Assigning Lines replaces Text and raises TextChanged, which enforces the limits
                // again.
                Lines = lines.ToArray();
                EnforceMaxLineLengthAndMaxLines();
            }
        }

        /// <summary>
        /// Iterates through lines in textbox and sets maxlength for each to MaxLineLength 
        /// and truncates additional lines to MaxLines lines.
        /// </summary>
        private void EnforceMaxLineLengthAndMaxLines()
        {
            // Drops lines beyond MaxLines and cuts longer lines to MaxLineLength. Lines is
            // reassigned only when something changed. The TextChanged this raises finds nothing
            // left to change, which ends the recursion.
            if (!String.IsNullOrEmpty(Text))
            {
                int selectionStart = SelectionStart;
                bool blChanged = false;

                // Create new collection of lines with maximum line length and count.
                List<string> lstNewLines = new List<string>();

                int lineNumber = 0;
                foreach (string line in Lines)
                {
                    lineNumber++;

                    if (lineNumber > MaxLines)
                    {
                        // Exceeds max number of lines
                        blChanged = true;
                    }
                    else if (!string.IsNullOrEmpty(line) && line.Length > MaxLineLength)
                    {
                        lstNewLines.Add(line.Substring(0, MaxLineLength));
                        blChanged = true;
                    }
                    else
                    {
                        lstNewLines.Add(line);
                    }
                }

                if (blChanged)
                {
                    Lines = lstNewLines.ToArray();

                    // Reselect.
                    if (selectionStart > Text.Length)
                    {
                        SelectionStart = Text.Length;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
