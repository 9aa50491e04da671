using System;
using System.ComponentModel;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// The progress management of the Batch Core uses a fixed percentage of each step.  For example, format takes 25%, conversion 50%, validation 25%.
    /// That is not the way a progress handler is written, which wants to have a start and stop percentage (there is no fixed 100% in the handler;
    /// each handler has its individual fine-grained percentage strategy). To mendiate between these two approaches a wrapper class is needed. Instances
    /// help in this task by containing all the necessary information not found in a basic progress event.
    /// </summary>
    public class ProgressHandlerWrapper
    {
        private readonly double firstStartProgress;
        private readonly ProgressChangedEventHandler parentHandler;
        private string progressText;
        private int reuseCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressHandlerWrapper" /> class.
        /// </summary>
        /// <param name="parentHandler">The parent handler to propagate progress events to.</param>
        /// <param name="startProgress">The start progress.</param>
        /// <param name="progressSlice">The progress slice.</param>
        /// <param name="allowReuse">if set to <c>true</c> [allow reuse].</param>
        /// <param name="progressText">The progress text. This is a formatter containing curly brackets.</param>
        /// <exception cref="System.ArgumentNullException">parentHandler</exception>
        public ProgressHandlerWrapper(ProgressChangedEventHandler parentHandler, double startProgress, double progressSlice, bool allowReuse = false, string progressText = null)
        {
            if (parentHandler == null)
            {
                throw new ArgumentNullException("parentHandler");
            }

            this.parentHandler = parentHandler;
            Progress = startProgress;
            StartProgress = startProgress;
            ProgressSlice = progressSlice;
            AllowReuse = allowReuse;
            // Kept separately so reuse offsets are always measured from the original start, not
            // from a StartProgress changed through its setter.
            firstStartProgress = startProgress;
            this.progressText = progressText;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow reuse]. If reuse is allowed, the original start progress can be applied each time the wrapper is used.
        /// If reuse is not allowed, the final start progress is remembered and added at each usage.
        /// </summary>
        /// <value><c>true</c> if [allow reuse]; otherwise, <c>false</c>.</value>
        public bool AllowReuse { get; set; }

        /// <summary>
        /// Gets or sets the start progress.
        /// </summary>
        /// <value>The start progress.</value>
        public double StartProgress { get; set; }

        /// <summary>
        /// Gets or sets the progress slice.
        /// </summary>
        /// <value>The progress slice.</value>
        public double ProgressSlice { get; set; }

        /// <summary>
        /// Gets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public double Progress { get; private set; }

        /// <summary>
        /// Gets the reuse count.
        /// </summary>
        /// <value>The reuse count.</value>
        public int ReuseCount
        {
            get
            {
                return reuseCount;
            }
        }

        /// <summary>
        /// Handles the progress.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ProgressChangedEventArgs" /> instance containing the event data.</param>
        public void HandleProgress(object sender, ProgressChangedEventArgs args)
        {
            Assertions.Assert(args.ProgressPercentage >= 0 && args.ProgressPercentage <= 100, "ProgressPercentage range");

            // Maps the child's 0 to 100 onto this wrapper's slice. For example, start 25, slice 50
            // and a child at 40% give 25 + 20 = 45.
            Progress = StartProgress + (ProgressSlice * args.ProgressPercentage) / 100;

            var stringArg = default(string);
            if (args.UserState != null)
            {
                // progressText is a format string that receives UserState as {0}. Without it,
                // UserState's own text is passed, and a null UserState passes null.
                stringArg = progressText != null ? string.Format(progressText, args.UserState) : args.UserState.ToString();
            }

            // Convert.ToInt32 rounds to the nearest integer with halves going to even, so 44.5 is
            // reported as 44.
            parentHandler(sender, new ProgressChangedEventArgs(Convert.ToInt32(Progress), stringArg));

            // Only a child reaching exactly 100 advances the range. With start 25 and slice 10,
            // the second run reports 35 to 45. Without AllowReuse, a repeated run covers the same
            // range again.
            if (args.ProgressPercentage == 100 && AllowReuse)
            {
                reuseCount += 1;
                StartProgress = firstStartProgress + ProgressSlice * reuseCount;
            }
        }
    }
}
