/*
 * Shows full-text search results in a read-only grid and offers printing, template design, Excel
 * and CSV export and a table filter over them. StartSearch hands the grid and the text of the
 * static search box to a new SearchManager, which fills the grid; print and export both read back
 * from that same grid. The filter keeps its table choice in the static
 * SearchManager.IncludedSearchTables, so it lasts across searches, and setting CurrentSearchText
 * to a different non-blank text clears it. Print and export menu items are enabled only while the
 * grid has rows, checked each time their drop-down opens.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ZalroRix.PaymentComponents.PCSearch.Classes;
using ZalroRix.PaymentComponents.PCSearch.Extensions;
using ZalroRix.PaymentComponents.PCSearch.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.Printing.Forms;

using combit.Reporting;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;

#endregion Imports

namespace ZalroRix.PaymentComponents.PCSearch
{
    [ToolboxItem(false)]
    public partial class SearchView : UserControl
    {
        /// <summary>
        /// The filter is cleared only when both the stored and the new text are non-blank and
        /// differ, compared ordinally and case-sensitively. For example "abc" to "xyz" or "abc" to
        /// "ABC" clears it, while "" to "abc" and "abc" to "" keep it.
        /// </summary>
        public string CurrentSearchText
        {
            set
            {
                if (!string.IsNullOrWhiteSpace(_currentSearchText) && !string.IsNullOrWhiteSpace(value))
                {
                    if (value != _currentSearchText)
                    {
                        ClearFilter();
                    }
                }
                // Blank values are stored too, so after "abc" then "" a following "xyz" no longer
                // clears the filter.
                _currentSearchText = value;
            }
        }

        public SearchView()
        {
            InitializeComponent();
            panelTitle.MainTitle = true;
            panelTitle.Caption = Strings.Search;
            // The menu strip stays hidden inside this view; its items are still handed to the host
            // one by one through the button's GetMenuStripItem.
            menuStrip1.Visible = false;

            exportExcelToolStripMenuItem.Image = (System.Drawing.Image)Utilities.GetStandardIcon("xls");
            exportCSVToolStripMenuItem.Image = (System.Drawing.Image)Utilities.GetStandardIcon("csv");
            previewLLToolStripMenuItem.Image = ZalroRix.Shared.Core.Images.druckvorschau;
            previewLLToolStripMenuItem.Text = Strings.PrintPreview;

            // Enablement is recomputed on every DropDownOpening, so it follows the current row
            // count rather than the count when the view was built; preview simply mirrors print.
            printToolStripDropDownButton.DropDownOpening += (sender, e) =>
            {
                printLLToolStripMenuItem.Enabled = searchDataGridView.Rows != null && searchDataGridView.Rows.Count > 0;
                previewLLToolStripMenuItem.Enabled = printLLToolStripMenuItem.Enabled;
            };

            exportToolStripDropDownButton.DropDownOpening += (sender, e) =>
            {
                exportExcelToolStripMenuItem.Enabled = searchDataGridView.Rows != null && searchDataGridView.Rows.Count > 0;
                exportCSVToolStripMenuItem.Enabled = searchDataGridView.Rows != null && searchDataGridView.Rows.Count > 0;
            };

            designLLToolStripMenuItem.Click += (sender, e) =>
            {
                this.DesignTemplates();
            };

            printLLToolStripMenuItem.Click += (sender, e) =>
            {
                PrintClicked(PrinterOutput.Printer);
            };

            previewLLToolStripMenuItem.Click += (sender, e) =>
            {
                PrintClicked(PrinterOutput.Preview);
            };

            exportExcelToolStripMenuItem.Click += (sender, e) =>
            {
                ExportAsExcelList();
            };

            exportCSVToolStripMenuItem.Click += (sender, e) =>
            {
                ExportAsCSVList();
            };

            toolStripButtonFilter.Click += new System.EventHandler(OnFilter_Click);
            toolStripButtonFilter.Image = ZalroRix.Shared.Core.Images.filter;
            toolStripButtonFilter.Text = Strings.Filter;

            // Grid styling and colour settings are applied on Load, when the control is first
            // loaded, rather than in the constructor.
            this.Load += SetupDataGridView;
        }

        private void SetupDataGridView(object sender, EventArgs e)
        {
            this.BackColor = ColorSettings.GlobalPanelBackColor;
            this.ForeColor = ColorSettings.GlobalTextColor;
            searchDataGridView.SetupDataGridView();
        }

        public void StartSearch()
        {
            // Without an assigned search box or with empty text nothing happens and the grid keeps
            // its old rows; whitespace-only text passes this check and is searched.
            if (SearchTextBox != null && !String.IsNullOrEmpty(SearchTextBox.Text))
            {
                // A new manager is built for each search and is given the grid itself, so results
                // land directly in the control that printing and export read.
                var searchManager = new SearchManager(searchDataGridView, SearchTextBox.Text);
                searchManager.Search();
            }
        }

        /// <summary>
        /// The using blocks dispose in reverse order: the template class, then the dialog, then the
        /// ListLabel instance; a missing search box yields an empty search text.
        /// </summary>
        private void DesignTemplates()
        {
            using (ListLabel ll = new ListLabel(this.components))
            {
                using (DlgDesignTemplate dlg = new DlgDesignTemplate())
                {
                    using (LLSearchResult llc = new LLSearchResult(this.searchDataGridView, ll, SearchTextBox?.Text ?? string.Empty))
                    {
                        dlg.SetTemplateClass(llc);
                        dlg.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// The same setup as template design, but without a dialog; output selects printing or
        /// preview.
        /// </summary>
        private void PrintClicked(PrinterOutput output)
        {
            using (ListLabel ll = new ListLabel(this.components))
            {
                using (LLSearchResult llc = new LLSearchResult(this.searchDataGridView, ll, SearchTextBox?.Text ?? string.Empty))
                {
                    llc.Print(output);
                }
            }
        }

        private void ExportAsExcelList()
        {
            int[] columns;
            // The table is a snapshot of the grid taken before the dialog opens, and columns is
            // passed on to the worksheet export.
            using (DataTable dt = this.searchDataGridView.ToDataTable(Strings.Search, out columns))
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    try
                    {
                        // Dateierweiterung in die Export Datei schreiben
                        saveFileDialog.Filter = ZalroRix.Shared.GUI.Strings.String214;
                        // The configured export folder is only the default; the folder of the last
                        // saved Excel file wins while that folder still exists.
                        saveFileDialog.InitialDirectory = UserContext.Instance.ExportPath;

                        var initialFile = DalUserData.GlobalSettings.GetProfileString("CommonApplicationProperties", "ExportExcelFilename", string.Empty);
                        if (!string.IsNullOrWhiteSpace(initialFile))
                        {
                            var path = Path.GetDirectoryName(initialFile);
                            if (Directory.Exists(path))
                            {
                                saveFileDialog.InitialDirectory = path;
                            }
                            // The last file name is prefilled even when its folder no longer
                            // exists, in which case the dialog keeps the export folder.
                            saveFileDialog.FileName = Path.GetFileName(initialFile);
                        }

                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            try
                            {
                                ExportHelper.ExportDataTableToWorksheet(dt, saveFileDialog.FileName, columns);
                                // The remembered file name is written only after a successful
                                // export, because a failing export returns from the catch before
                                // reaching this line.
                                DalUserData.GlobalSettings.WriteProfileString("CommonApplicationProperties", "ExportExcelFilename", saveFileDialog.FileName);
                            }
                            catch (Exception ex)
                            {
                                GuiUtilities.LogAndShowException(ZalroRix.Shared.GUI.Strings.ExportMsg1 + Exceptions.ToUserText(ex), ex, ZalroRix.Shared.GUI.Strings.ExportMsg2, LogManager.LogLevel.Exception, null);
                                return;
                            }

                            if (MessageBox.Show(ZalroRix.Shared.GUI.Strings.ExportMsg3, ZalroRix.Shared.GUI.Strings.ExportMsg2, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                            {
                                try
                                {
                                    ExportHelper.StartExcel(saveFileDialog.FileName);
                                }
                                catch (Exception ex)
                                {
                                    GuiUtilities.LogAndShowException(ex, ZalroRix.Shared.GUI.Strings.ExportMsg2, LogManager.LogLevel.Exception, null);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs on every exit, including the early return after a failed export and
                        // a cancelled dialog.
                        dt.Clear();
                    }
                }
            }
        }

        private void ExportAsCSVList()
        {
            int[] columns;
            // Mirrors the Excel export but writes semicolon-separated text and keeps its own
            // remembered file under a separate profile key, so Excel and CSV recall different last
            // files.
            using (DataTable dt = this.searchDataGridView.ToDataTable(Strings.Search, out columns))
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    try
                    {
                        // Dateierweiterung in die Export Datei schreiben
                        saveFileDialog.Filter = ZalroRix.Shared.GUI.Strings.String215;
                        saveFileDialog.InitialDirectory = UserContext.Instance.ExportPath;

                        var initialFile = DalUserData.GlobalSettings.GetProfileString("CommonApplicationProperties", "ExportCSVFilename", string.Empty);
                        if (!string.IsNullOrWhiteSpace(initialFile))
                        {
                            var path = Path.GetDirectoryName(initialFile);
                            if (Directory.Exists(path))
                            {
                                saveFileDialog.InitialDirectory = path;
                            }
                            saveFileDialog.FileName = Path.GetFileName(initialFile);
                        }

                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            try
                            {
                                ExportHelper.WriteDataTable(dt, saveFileDialog.FileName, ';');
                                DalUserData.GlobalSettings.WriteProfileString("CommonApplicationProperties", "ExportCSVFilename", saveFileDialog.FileName);
                            }
                            catch (Exception ex)
                            {
                                GuiUtilities.LogAndShowException(ZalroRix.Shared.GUI.Strings.ExportMsg1 + Exceptions.ToUserText(ex), ex, ZalroRix.Shared.GUI.Strings.ExportMsg2, LogManager.LogLevel.Exception, null);
                                return;
                            }

                            if (MessageBox.Show(ZalroRix.Shared.GUI.Strings.ExportMsg5, ZalroRix.Shared.GUI.Strings.ExportMsg2, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                            {
                                try
                                {
                                    // The CSV file is opened through OpenExportFile instead of
                                    // StartExcel, and a failure here is only logged and shown,
                                    // leaving the written file in place.
                                    ExportHelper.OpenExportFile(saveFileDialog.FileName);
                                }
                                catch (Exception ex)
                                {
                                    GuiUtilities.LogAndShowException(ex, ZalroRix.Shared.GUI.Strings.ExportMsg2, LogManager.LogLevel.Exception, null);
                                }
                            }

                        }
                    }
                    finally
                    {
                        dt.Clear();
                    }
                }
            }
        }

        private void OnFilter_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current table selection; Cancel leaves the tables, the
            // button state and row visibility unchanged.
            using (DlgSearchFilter searchFilter = new DlgSearchFilter(SearchManager.IncludedSearchTables))
            {
                if (searchFilter.ShowDialog() == DialogResult.OK)
                {
                    SearchManager.IncludedSearchTables = searchFilter.SelectedTableNames;
                    // The button appears checked only while at least one table is selected, so an
                    // empty selection reads as no filter.
                    toolStripButtonFilter.Checked = searchFilter.SelectedTableNames.Any();
                    // Rows already in the grid are hidden or shown at once, without running a new
                    // search.
                    HideExcludedObjects(searchFilter.SelectedObjectTypes);
                }
            }
        }

        private void ClearFilter()
        {
            // Empties the shared set in place rather than replacing it, so every holder of that
            // set sees it empty.
            SearchManager.IncludedSearchTables.Clear();
            toolStripButtonFilter.Checked = false;
        }

        /// <summary>
        /// Blendet alle Datenzeilen aus, dessen Tabellen in der übergebenen Liste nicht enthalten sind
        /// </summary>
        /// <param name="selectedObjectTypes">Liste von DisplayNames welche angezeigt werden sollen</param>
        private void HideExcludedObjects(HashSet<string> selectedObjectTypes)
        {
            //Wenn keine Liste übergeben wurde, Abbruch
            if (selectedObjectTypes != null && this.searchDataGridView.Rows != null && this.searchDataGridView.Rows.Count > 0)
            {
                //apply GUI update lockers
                this.SuspendLayout();
                this.searchDataGridView.SuspendLayout();
                this.DoubleBuffered = true;

                // The finally resumes both layouts even if a row throws; with a null selection or
                // an empty grid the outer check skips all of this.
                try
                {
                    using (new ShowWaitCursor(this.ParentForm))
                    {
                        foreach (DataGridViewRow row in this.searchDataGridView.Rows)
                        {
                            string objectType = row.GetObjectType();
                            // A row is hidden only when it has a type, the selection is non-empty
                            // and its type is not selected. With {"A"}, type "A" is shown, type
                            // "B" hidden and an untyped row shown; an empty selection shows every
                            // row.
                            if (!string.IsNullOrEmpty(objectType) && selectedObjectTypes.Any() && !selectedObjectTypes.Contains(objectType))
                            {
                                row.Visible = false;
                            }
                            else
                            {
                                row.Visible = true;
                            }
                        }
                    }
                }
                finally
                {
                    //resume GUI update
                    this.searchDataGridView.ResumeLayout();
                    this.ResumeLayout();
                }
            }
        }
    }
}
