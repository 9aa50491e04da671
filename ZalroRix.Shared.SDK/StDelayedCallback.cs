using System;
using System.Threading;

namespace ZalroRix.Shared.SDK
{
    /// <summary>
    /// Calls the handler's Start on a thread of its own once the delay has passed without a Reset while
    /// enabled, and its Finish at the next Reset or when it is disabled; then it counts again. The wait
    /// cursor uses it: Reset comes with every idle of the main thread, so the cursor shows only while
    /// the main thread is busy for longer than the delay.
    /// </summary>
    public class StDelayedCallback
    {
        private readonly object sync = new object();
        private Action start;
        private Action finish;
        private TimeSpan delay;
        private bool enabled;
        private long resets;

        /// <summary>
        /// The handler has the public methods Start() and Finish() (the IDelayedCallbackHandler of its caller).
        /// </summary>
        protected void Init(object handler, TimeSpan delay, bool enabled)
        {
            this.start = (Action)Delegate.CreateDelegate(typeof(Action), handler, "Start");
            this.finish = (Action)Delegate.CreateDelegate(typeof(Action), handler, "Finish");
            this.delay = delay;
            this.enabled = enabled;
            new Thread(Run) { IsBackground = true, Name = GetType().Name }.Start();
        }

        public bool Enabled
        {
            get { lock (sync) return enabled; }
            set
            {
                lock (sync)
                {
                    enabled = value;
                    resets++;
                    Monitor.PulseAll(sync);
                }
            }
        }

        public void Reset()
        {
            lock (sync)
            {
                resets++;
                Monitor.PulseAll(sync);
            }
        }

        private void Run()
        {
            while (true)
            {
                long generation;
                lock (sync)
                {
                    while (!enabled)
                        Monitor.Wait(sync);
                    generation = resets;
                    if (Monitor.Wait(sync, delay) || !enabled || resets != generation)
                        continue;
                }
                start();
                lock (sync)
                {
                    while (enabled && resets == generation)
                        Monitor.Wait(sync);
                }
                finish();
            }
        }
    }
}
