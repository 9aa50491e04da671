/*
 * Windows Forms control that lists log messages in three columns, message, time and level name,
 * with an icon for each level. Its public WriteLog has the LogManager.WriteLog sink signature, so
 * it can be registered with AddLogSink. Each call is moved onto the control's UI thread before a
 * row is added. Double-clicking a row shows the detail text stored with it, and the time and level
 * columns can be hidden and restored by width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core.Extensions;

namespace ZalroRix.Shared.Core.Log
{    
    public class LogViewer : UserControl
    {
        private delegate void WriteLogDelegate(DateTime dateTime, LogManager.LogLevel logLevel,
                                               LogManager.LogType logType, string msg, string detail);

        private bool showUserMessagesOnly;
        /// <summary>
        /// Last visible widths of the columns that can be hidden. The constructor replaces these
        /// 20s with the designed widths.
        /// </summary>
        private int colTimeWidth = 20;
        private int colLogTypeWidth = 20;

        private IContainer components = null;
        private ListView lvLog;
        private ColumnHeader colLogType;
        private ColumnHeader colMessage;
        private ColumnHeader colTime;
        private ImageList imageList;

        public LogViewer()
        {
            InitializeComponent();
            colTimeWidth = colTime.Width;
            colLogTypeWidth = colLogType.Width;
        }

        public void WriteLog(DateTime dateTime, LogManager.LogLevel logLevel,
                             LogManager.LogType logType, string msg, string detail)
        {
            WriteLogDelegate del = WriteLog_;
            // Invoke runs WriteLog_ on the thread that owns the control and waits for it to
            // finish. This lets sinks called from worker threads still update the ListView, but it
            // needs the control's handle to exist.
            Invoke(del, new Object[] {dateTime, logLevel, logType, msg, detail});
        }

        private void WriteLog_(DateTime dateTime, LogManager.LogLevel logLevel, LogManager.LogType logType, string msg,
                               string detail)
        {
            // Only entries of type User, or any alias equal to it, pass the filter; other calls
            // add no row.
            if (ShowUserMessagesOnly && logType != LogManager.LogType.User)
            {
                return;
            }

            ListViewItem item = lvLog.Items.Add(msg);
            // The time uses a 12-hour clock and drops trailing zeros in the fraction, so
            // 14:05:03.120 shows as 02:05:03.12 after the short date.
            item.SubItems.Add(string.Format("{0} {1}", dateTime.ToShortDateString(), dateTime.ToString("hh:mm:ss.FFF")));
            item.SubItems.Add(logLevel.DeclaredName());
            item.Tag = detail;

            // Icons index the designer's image list: 0 for Information, 1 for Warning, 2 for
            // Debug, Error and FatalError.
            switch (logLevel)
            {
                case LogManager.LogLevel.Information:
                    item.ImageIndex = 0;
                    break;
                case LogManager.LogLevel.Warning:
                    item.ImageIndex = 1;
                    break;
                default:
                    item.ImageIndex = 2;
                    break;
            }
            lvLog.EnsureVisible(item.Index);
        }

        public bool ShowUserMessagesOnly
        {
            get { return showUserMessagesOnly; }
            set { showUserMessagesOnly = value; }
        }

        /// <summary>
        /// Hiding saves the current width and sets the column to 0; showing restores the saved
        /// width. Hiding twice in a row saves 0, so a later show leaves the column hidden.
        /// </summary>
        public bool TimeVisible
        {
            get { return (colTime.Width != 0) ? true : false; }
            set
            {
                if (value)
                {
                    colTime.Width = colTimeWidth;
                }
                else
                {
                    colTimeWidth = colTime.Width;
                    colTime.Width = 0;
                }
            }
        }

        /// <summary>
        /// Same hide and restore rule as TimeVisible, applied to the column that holds the level
        /// name.
        /// </summary>
        public bool LogTypeVisible
        {
            get { return (colLogType.Width != 0) ? true : false; }
            set
            {
                if (value)
                {
                    colLogType.Width = colLogTypeWidth;
                }
                else
                {
                    colLogTypeWidth = colLogType.Width;
                    colLogType.Width = 0;
                }
            }
        }

        /// <summary>
        /// Joins the message, time and level texts with seven spaces. An index at or past the count
        /// returns the text "Invalid Logindex" instead of throwing.
        /// </summary>
        public string GetLog(int index)
        {
            if (index < lvLog.Items.Count)
            {
                return (lvLog.Items[index].SubItems[0].Text) + "       " + (lvLog.Items[index].SubItems[1].Text) + "       " +
                       (lvLog.Items[index].SubItems[2].Text);
            }
            else
            {
                return ("Invalid Logindex");
            }
        }

        public int GetLogCount()
        {
            return (lvLog.Items.Count);
        }

        public void ClearLogs()
        {
            lvLog.Items.Clear();
        }

        private void OnLogDoubleClick(object sender, EventArgs e)
        {
            // Shows the detail only when exactly one row is selected and its Tag holds a non-empty
            // string.
            if (lvLog.SelectedItems.Count == 1)
            {
                object detail = lvLog.SelectedItems[0].Tag;
                if (detail is String && !string.IsNullOrEmpty((string) detail))
                {
                    MessageBox.Show((string) detail, "Details");
                }
            }
        }

        private void LogViewer_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are added in the order message, time, level, which gives the subitem indexes 0,
        /// 1 and 2 used by WriteLog_ and GetLog. Image list keys 0 to 2 match the ImageIndex values
        /// set there.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LogViewer));
            this.lvLog = new ListView();
            this.colMessage = new ColumnHeader();
            this.colTime = new ColumnHeader();
            this.colLogType = new ColumnHeader();
            this.imageList = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // lvLog
            // 
            this.lvLog.Columns.AddRange(new ColumnHeader[] {
            this.colMessage,
            this.colTime,
            this.colLogType});
            resources.ApplyResources(this.lvLog, "lvLog");
            this.lvLog.FullRowSelect = true;
            this.lvLog.HideSelection = false;
            this.lvLog.Name = "lvLog";
            this.lvLog.SmallImageList = this.imageList;
            this.lvLog.UseCompatibleStateImageBehavior = false;
            this.lvLog.View = View.Details;
            this.lvLog.DoubleClick += new EventHandler(this.OnLogDoubleClick);
            // 
            // colMessage
            // 
            resources.ApplyResources(this.colMessage, "colMessage");
            // 
            // colTime
            // 
            resources.ApplyResources(this.colTime, "colTime");
            // 
            // colLogType
            // 
            resources.ApplyResources(this.colLogType, "colLogType");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "info.png");
            this.imageList.Images.SetKeyName(1, "warning.png");
            this.imageList.Images.SetKeyName(2, "nok16.png");
            // 
            // LogViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvLog);
            this.Name = "LogViewer";
            this.Load += new EventHandler(this.LogViewer_Load);
            this.ResumeLayout(false);
        }

    }
}
