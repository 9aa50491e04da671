/*
 * Lists the compatible log files of a folder and shows the entries of the selected file, filtered
 * by level, type, row limit, time range and call-stack text. Setting LogPath fills the file list
 * and selects the file whose LogFile creation time is latest; the selection-change handler then
 * calls RefreshList. RefreshList rebuilds the message list, calling IsSelected for each entry, and
 * IsSelected reads the filter controls and the current message count. OnLoad fills both combo
 * boxes, with "-" at index 0 meaning no filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    public partial class LogAnalyserCtrl : UserControl
    {
        private string logPath = string.Empty;
        private string mailRecipient = string.Empty;

        public LogAnalyserCtrl()
        {
            InitializeComponent();
        }
        public string LogPath
        {
            get { return logPath; }
            set 
            { 
                logPath = value;
                // A null or empty value leaves both lists as they are. A missing folder makes
                // Directory.GetFiles throw out of this setter, because only per-file errors are
                // caught.
                if (string.IsNullOrEmpty(logPath) == false)
                {
                    ShowLogFiles();
                    SelectNewest();
                }
            }
        }
        public string MailRecipient
        {
            set { mailRecipient = value; }
        }
        private void ShowLogFiles()
        {
            // Sorted by file-system creation time, newest first, through FileComparer.
            List<string> files = new List<string>(Directory.GetFiles(logPath));
            FileComparer fc = new FileComparer();
            files.Sort(fc);
           
            lvLogFiles.Items.Clear();
            foreach (string fileName in files)
            {
                if (LogFile.IsCompatible(fileName))
                {
                    // A file whose LogFile constructor throws is skipped and gets no list item.
                    try
                    {
                        LogFile logFile = new LogFile(fileName);
                        ListViewItem lvItem = lvLogFiles.Items.Add(fileName);
                        lvItem.Tag = logFile;
                        FileInfo fileInfo = new FileInfo(fileName);
                        // Sizes below 1024 show as bytes, for example "512 Bytes". For 1536 bytes,
                        // 1536 / 1024.0 = 1.5, which shows as "1.50 KB".
                        if (fileInfo.Length < 1024)
                            lvItem.SubItems.Add(fileInfo.Length.ToString() + " Bytes");
                        else
                        {
                            double kb = fileInfo.Length / 1024.0;
                            lvItem.SubItems.Add(kb.ToString("0.00") + " KB");
                        }
                    }
                    catch
                    {}
                }
            }
        }
        /// <summary>
        /// Picks the item with the latest LogFile.CreationTime. On a tie the earlier item in list
        /// order stays chosen. With no items, nothing is selected and the message list stays empty.
        /// </summary>
        private void SelectNewest()
        {
            ListViewItem lastItem = null;
            DateTime last = DateTime.MinValue;
            DateTime fileTime = DateTime.MinValue;

            lvMessages.Items.Clear();
            foreach (ListViewItem lvItem in lvLogFiles.Items)
            {
                if (lastItem == null)
                {
                    lastItem = lvItem;
                    last = ((LogFile)lvItem.Tag).CreationTime;
                }
                else
                {
                    fileTime = ((LogFile)lvItem.Tag).CreationTime;
                    if (fileTime > last)
                    {
                        last = fileTime;
                        lastItem = lvItem;
                    }
                }
            }
            if (lastItem != null)
            {
                lastItem.Selected = true;
                lastItem.EnsureVisible();
            }
        }
        private void RefreshList()
        {
            lvMessages.Items.Clear();
            // Only an exact single selection is shown, which matches the MultiSelect = false
            // setting on the file list.
            if (lvLogFiles.SelectedItems.Count != 1)
                return;

            LogFile log = lvLogFiles.SelectedItems[0].Tag as LogFile;
            foreach (LogEntry logEntry in log.LogEntries)
            {
                if (IsSelected(logEntry))
                {
                    ListViewItem lvItem = lvMessages.Items.Add(logEntry.DateTime);
                    lvItem.SubItems.Add(logEntry.LogLevel.ToString());
                    lvItem.SubItems.Add(logEntry.LogType.ToString());
                    lvItem.SubItems.Add(logEntry.LogMessage);
                    lvItem.SubItems.Add(logEntry.Detail);
                    lvItem.ToolTipText = logEntry.LogMessage;
                    lvItem.Tag = logEntry;
                } 
            }
        }
        /// <summary>
        /// Returns false at the first filter the entry fails. If LogPath is set before Load, both
        /// combo boxes are still empty, so their SelectedItem is null and the level and type
        /// filters are skipped.
        /// </summary>
        private bool IsSelected(LogEntry logEntry)
        {
            if (cbLogLevel.SelectedItem != null)
            {
                string filter = cbLogLevel.SelectedItem.ToString();
                if (filter != "-" && logEntry.LogLevel != filter)
                    return false;
            }
            if (cbLogType.SelectedItem != null)
            {
                string filter = cbLogType.SelectedItem.ToString();
                if (filter != "-" && logEntry.LogType != filter)
                    return false;
            }
            // RefreshList adds items while it filters. With a limit of 100, once 100 rows are
            // listed every later entry is rejected. A value of 0 means no limit.
            if (tbMaxRows.Value > 0)
            {
                if (lvMessages.Items.Count == tbMaxRows.Value)
                    return false;
            }
            if (dateFrom.Checked || dateTo.Checked)
            {
                DateTime logTime;
                // An entry whose DateTime text does not parse passes the time filter. The
                // comparison uses the whole picker Value, date included, even though the pickers
                // only display the time.
                if (DateTime.TryParse(logEntry.DateTime, out logTime))
                {
                    if (dateFrom.Checked && logTime < dateFrom.Value)
                        return false;
                    if (dateTo.Checked && logTime > dateTo.Value)
                        return false;
                }
            }
            if (tbStackTrace.Text.Length > 0)
            {
                // A case-insensitive substring match against the entry's call stack.
                if (logEntry.CallStack.ToUpper().Contains(tbStackTrace.Text.ToUpper()) == false)
                    return false;
            }
            
            return true;
        }
        private void OnLogFilesSelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshList();
        }
        private void OnUpdateClick(object sender, EventArgs e)
        {
            RefreshList();
        }
        private void OnLoad(object sender, EventArgs e)
        {
            // Entries are compared against these DeclaredName strings as text.
            cbLogLevel.Items.Add("-");
            cbLogLevel.Items.Add(LogManager.LogLevel.INFO.DeclaredName());
            cbLogLevel.Items.Add(LogManager.LogLevel.WARN.DeclaredName());
            cbLogLevel.Items.Add(LogManager.LogLevel.ERROR.DeclaredName());
            cbLogLevel.Items.Add(LogManager.LogLevel.FATAL.DeclaredName());
            cbLogLevel.Items.Add(LogManager.LogLevel.DEBUG.DeclaredName());
            cbLogLevel.SelectedIndex = 0;

            cbLogType.Items.Add("-");
            cbLogType.Items.Add(LogManager.LogType.User.DeclaredName());
            cbLogType.Items.Add(LogManager.LogType.Technical.DeclaredName());
            cbLogType.SelectedIndex = 0;
        }
        private void OnMessagesDoubleClick(object sender, EventArgs e)
        {
            // The Tag set in RefreshList gives the LogEntry back to the detail dialog.
            if (lvMessages.SelectedItems.Count == 1)
            {
                LogEntry logEntry = (LogEntry)lvMessages.SelectedItems[0].Tag;
                DlgLogText.ShowMessage(this, logEntry);
            }

        }
        private void OnSendLogFileClick(object sender, EventArgs e)
        {
            if (lvLogFiles.SelectedItems.Count != 1)
                return;

            DlgLogSend dlg = new DlgLogSend(lvLogFiles.SelectedItems[0].Tag as LogFile);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Compares y with x, not x with y, so the order is descending. If x was created before y,
        /// the result is positive and y sorts first.
        /// </summary>
        private class FileComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                DateTime creationX = File.GetCreationTime(x);
                return File.GetCreationTime(y).CompareTo(creationX);
            }
        }
    }
}
