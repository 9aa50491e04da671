/*
 * Runs a full-text search through every IFilter type in this assembly and streams the matches into
 * a grid. The constructor clears the grid and the shared lookup and captures the UI scheduler, so
 * it must be called on the UI thread. Search then starts a background consumer and runs the
 * filters inside a task dialog; each filter pushes SearchResult objects into a concurrent queue.
 * The consumer moves queued results onto the grid every 100 ms until the filter loop has ended and
 * the queue is empty, or until 2000 rows are shown. It then reports either the cap or an empty
 * search.
 */
namespace ZalroRix.PaymentComponents.PCSearch
{
    #region <using directives>
    using Managers;
    using DAL;
    using Extensions;
    using Shared.GUI.Forms;
    using System;
    using System.Linq;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    #endregion

    internal class SearchManager
    {

        #region <constants>
        /// <summary>
        /// Once this many rows are shown, the consumer stops, cancels the dialog and tells the
        /// user.
        /// </summary>
        const int MAX_NR_SEARCH_RESULTS = 2000;
        #endregion </constants>

        #region <fields>
        /// <summary>
        /// Filled once per process by FilterTypes and reused after that.
        /// </summary>
        static List<Type> _FilterTypes;      
        #endregion </fields>

        #region <constructor>
        /// <summary>
        /// These static collections are shared by every SearchManager, so each new search clears
        /// the previous search's lookup.
        /// </summary>
        static SearchManager()
        {
            SearchResultLookup = new Dictionary<Guid, SearchResult>();
            IncludedSearchTables = new HashSet<string>();
        }
        #endregion </constructor>

        #region <properties>
        TaskScheduler UIContext { get; set; }
        CancellationTokenSource CancellationTokenSource { get; set; }
        ConcurrentQueue<SearchResult> SearchResults { get; set; }
        DataGridView DataGridView { get; set; }
        string SearchText { get; set; }
        DlgTaskInfo DlgTaskInfo { get; set; }
        /// <summary>
        /// Keyed by SearchResult.Id and filled only as rows are added to the grid.
        /// </summary>
        public static Dictionary<Guid, SearchResult> SearchResultLookup { get; set; }
        static List<Type> FilterTypes
        {
            get
            {
                if (_FilterTypes == null)
                {
                    Type ifilterType = typeof(IFilter);
                    // Found once by reflection: every non-interface type in this assembly that can
                    // be assigned to IFilter.
                    _FilterTypes = typeof(SearchManager).Assembly.GetTypes().Where(t => ifilterType.IsAssignableFrom(t) && !t.IsInterface).ToList();
                }
                return _FilterTypes;
            }
        }
        List<IFilter> Filters
        {
            // Each read creates fresh instances through the parameterless constructor and sorts
            // them by SearchOrder, so no filter carries state from one search to the next.
            get => FilterTypes.Select(t => Activator.CreateInstance(t) as IFilter).OrderBy(r => r.SearchOrder).ToList();
        }
        int NumberOfResults { get; set; }

        /// <summary>
        /// When empty, every filter runs; otherwise only filters whose TableName is in the set run.
        /// </summary>
        internal static HashSet<string> IncludedSearchTables { get; set; }
        #endregion </properties>

        #region <methods>

        internal SearchManager(DataGridView dataGridView, string searchText)
        {
            // Drops trailing whitespace; a null searchText throws here.
            SearchText = searchText.TrimEnd();
            DataGridView = dataGridView;
            DataGridView.Rows.Clear();
            SearchResultLookup.Clear();
            // Captures the current synchronization context, which is why construction must happen
            // on the UI thread; grid updates and message boxes are scheduled onto it later.
            UIContext = TaskScheduler.FromCurrentSynchronizationContext();
            SearchResults = new ConcurrentQueue<SearchResult>();
            // This is not the dialog's token; it only tells the consumer that the filter loop has
            // ended.
            CancellationTokenSource = new CancellationTokenSource();
            NumberOfResults = 0;
        }
        internal void Search()
        {
            // The consumer starts before the dialog opens, so results appear while the filters are
            // still running.
            using (Task task = Task.Factory.StartNew(ShowSearchResults))
            {
                using (DlgTaskInfo longRunningTaskDialog = new DlgTaskInfo(Strings.Search, $"{Strings.Search}: \"{SearchText}\"", true, false))
                {
                    DlgTaskInfo = longRunningTaskDialog;
                    task.ConfigureAwait(false);
                    longRunningTaskDialog.Start(dlg =>
                    {

                        Regex regex = SearchText.ToRegex();
                        foreach (IFilter filter in Filters)
                        {
                            if (!IncludedSearchTables.Any() || IncludedSearchTables.Contains(filter.TableName))
                            {   
                                // Cancellation is checked only between filters; a filter that is
                                // already running sees it only through the dialog's token passed
                                // to it.
                                if (dlg.IsCancelled) 
                                {
                                    break;
                                }
                                longRunningTaskDialog.InfoText = string.Format(Strings.SearchInfoText, SearchText,filter.Name);
                                // Pauses one second before each included filter, so five filters
                                // take at least five seconds.
                                Thread.Sleep(1000);
                                filter.LoadAllWithFilter(longRunningTaskDialog.CancellationToken, SearchText, regex, SearchResults);
                            }
                        }
                        return new TaskRunningState(TaskRunningState.StateEnum.Succeeded);
                    });
                    // Ends the consumer's wait for new input, but results already queued are still
                    // drained before it stops.
                    CancellationTokenSource.Cancel();
                    task.Wait();
                    // Cleared so that a later TryCancel no longer reaches the disposed dialog.
                    DlgTaskInfo = null;
                }
            }
        }

        /// <summary>
        /// Tries to cancel.
        /// </summary>
        void TryCancel()
        {
            try
            {
                // Used when the cap is reached to close the dialog; any exception from Cancel is
                // swallowed.
                DlgTaskInfo?.Cancel();
            }
            catch { }
        }
        async void ShowSearchResults()
        {
            using (CancellationTokenSource cts = new CancellationTokenSource())
            {
                // Keeps running while below the cap and either results are queued or the filter
                // loop is still going. For example, after the cancel, 30 queued results are still
                // moved to the grid before the loop exits.
                while (NumberOfResults < MAX_NR_SEARCH_RESULTS  && (SearchResults.Any() || !CancellationTokenSource.IsCancellationRequested))
                {
                    if (SearchResults.Any())
                    {
                        // Runs on the UI scheduler because PopulateDataGridView touches the grid.
                        await Task.Factory.StartNew(PopulateDataGridView, cts.Token, TaskCreationOptions.None, UIContext);
                    }
                    await Task.Delay(100);
                }
                // Equality is enough here: the count rises one at a time and PopulateDataGridView
                // stops at the cap, so it never goes past 2000.
                if (MAX_NR_SEARCH_RESULTS == NumberOfResults)
                {
                    TryCancel();
                    await Task.Factory.StartNew(ShowMaxNumbeResultsFound, cts.Token, TaskCreationOptions.None, UIContext);
                    return;
                }
                if (NumberOfResults == 0)
                {
                    await Task.Factory.StartNew(ShowNoResultFound, cts.Token, TaskCreationOptions.None, UIContext);
                }
            }
        }
        void ShowNoResultFound()
        {
            MessageBox.Show(null, string.Format(Strings.SearchReturnsNoResultDetail, SearchText),
                Strings.SearchReturnsNoResult);
        }
        void ShowMaxNumbeResultsFound()
        {
            MessageBox.Show(null, string.Format(Strings.SearchReturnsTooManyItemsDetail, MAX_NR_SEARCH_RESULTS, SearchText), Strings.SearchReturnsTooManyItems);
        }

        void PopulateDataGridView()
        {
            while (SearchResults.TryDequeue(out SearchResult searchResult))
            {
                // Uses indexer assignment, so a repeated Id replaces the earlier entry instead of
                // throwing.
                SearchResultLookup[searchResult.Id] = searchResult;
                NumberOfResults++;
                DataGridView.Add(searchResult);
                // Leaves the rest in the queue; for example, at 1995 with 10 queued, 5 are added
                // and 5 stay unread.
                if (NumberOfResults >= MAX_NR_SEARCH_RESULTS)
                {
                    break;
                }
            }
        }
        #endregion </methods>
    }
}
