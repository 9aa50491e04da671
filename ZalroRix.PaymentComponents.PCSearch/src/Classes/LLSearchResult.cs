/*
 * Prepares a DataGridView of search hits for printing through the combit List & Label engine,
 * using the base report engine's template hooks. The constructor records the search text. When
 * more than one row is selected, it also collects the Guid ids from the first cell of those rows.
 * DefineCommonVariables adds the search text and column headers as report variables. DefineFields
 * registers header-derived fields in design mode; at run time it reads one row's values at
 * llRowIndex and flags the last record. The row index and the selected id set carry state from one
 * runtime field pass to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Printing;
using combit.Reporting;
using ZalroRix.PaymentComponents.PCSearch.Extensions;

namespace ZalroRix.PaymentComponents.PCSearch.Classes
{
    public class LLSearchResult: LLReportEngine
    {
        /// <summary>
        /// True when the grid had more than one selected row at construction; then only those rows
        /// are printed, otherwise every row is.
        /// </summary>
        private bool _processeSelectedOnly = false;
        /// <summary>
        /// Ids read from the first cell of each selected row, with only Guid values kept and
        /// duplicates dropped by the set; handed to the row-value extension on each runtime field
        /// pass.
        /// </summary>
        private HashSet<Guid> _selectedIds = new HashSet<Guid>();
        private string _searchText = String.Empty;

        public LLSearchResult(DataGridView dataGridView, ListLabel listLabel, string searchText)
            : base(dataGridView, listLabel)
        {
            // A null search text becomes empty, so the SearchText variable always holds a string.
            _searchText = searchText ?? String.Empty;

            templateName = "SearchResult.lst";
            templateTitle = Strings.SearchResults;
            // Runtime field passes start at the grid's first row.
            llRowIndex = 0;

            // in case of multiple selections
            _processeSelectedOnly = dataGridView.SelectedRows != null && dataGridView.SelectedRows.Count > 1;
            // A single selected row counts as no selection, so with one row or none selected the
            // whole grid is printed.
            if (_processeSelectedOnly)
            {
                foreach (DataGridViewRow row in dataGridView.SelectedRows)
                {
                    // Rows whose first cell is missing or does not hold a Guid are left out of the
                    // id set.
                    if (row.Cells != null
                        && row.Cells[0] != null
                        && row.Cells[0].Value is Guid)
                    {
                        _selectedIds.Add((Guid)row.Cells[0].Value);
                    }
                }
            }
        }

        protected override void DefineCommonVariables(ListLabel llc, DefineElementsEventArgs e)
        {
            // call base first to register all variables
            base.DefineCommonVariables(llc, e);

            // add local variables
            llc.Variables.Add("SearchTextLabel", Strings.Search);
            llc.Variables.Add("SearchText", _searchText);

            // Add grid header columns
            foreach (var column in dataGridView.GetColumnHeadersAsVariables())
            {
                // Each column header also becomes a report variable, so a template can print the
                // grid's column titles.
                llc.Variables.Add(column.Key, column.Value);
            }
        }

        protected override void DefineFields(DataGridView dataGridView, ListLabel ll1, DefineElementsEventArgs e)
        {
            if (dataGridView != null
                && dataGridView.Columns != null
                && dataGridView.Columns.Count > 0)
            {
                // Design mode registers header-derived field names with their sample values so the
                // designer can list them; no grid rows are read.
                if (e.IsDesignMode)
                {
                    foreach (var column in dataGridView.GetColumnHeadersAsFieldNames())
                    {
                        // The casts pick the typed Fields.Add overload so images, dates and
                        // decimals reach the engine with their type; a boxed null matches none of
                        // the is checks and falls to the untyped call.
                        if (column.Value is System.Drawing.Image)
                        {
                            ll1.Fields.Add(column.Key, (System.Drawing.Image)column.Value);
                        }
                        else if (column.Value is DateTime?)
                        {
                            ll1.Fields.Add(column.Key, (DateTime?)column.Value);
                        }
                        else if (column.Value is decimal?)
                        {
                            ll1.Fields.Add(column.Key, (decimal?)column.Value);
                        }
                        else
                        {
                            ll1.Fields.Add(column.Key, column.Value);
                        }
                    }
                }
                else // runtime
                {
                    if (dataGridView.Rows != null && dataGridView.Rows.Count > 0)
                    {
                        // llRowIndex is passed by ref so the extension can move it past the rows
                        // it consumes; the selected id set lets it limit the output to the chosen
                        // rows.
                        var values = dataGridView.GetRowValuesKeyValuePairs(ref llRowIndex, _selectedIds);
                        if (values != null && values.Count > 0)
                        {
                            // finally map the values to LL fields (for this we deal with the correct type)
                            foreach (var column in values)
                            {
                                if (column.Value is System.Drawing.Image)
                                {
                                    ll1.Fields.Add(column.Key, (System.Drawing.Image)column.Value);
                                }
                                else if (column.Value is DateTime?)
                                {
                                    ll1.Fields.Add(column.Key, (DateTime?)column.Value);
                                }
                                else if (column.Value is decimal?)
                                {
                                    ll1.Fields.Add(column.Key, (decimal?)column.Value);
                                }
                                else
                                {
                                    ll1.Fields.Add(column.Key, column.Value);
                                }
                            }
                        }

                        // Because && binds before ||, the list ends when selection mode has an
                        // empty id set or the index has reached the row count. For example, with 5
                        // rows and no selection, an index of 5 after the fifth pass ends the
                        // report.
                        if (_processeSelectedOnly && _selectedIds.Any() == false || llRowIndex >= dataGridView.Rows.Count)
                        {
                            e.IsLastRecord = true;
                        }
                    }
                }
            }
        }
    }
}
