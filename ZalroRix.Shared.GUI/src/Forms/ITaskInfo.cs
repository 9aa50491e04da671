using System;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// What a long task sees of the window that shows its progress: it reports progress (0..100)
    /// and a text, and asks whether the user cancelled.
    /// </summary>
    public interface ITaskInfo
    {
        Int32 ProgressValue { get; set; }
        String InfoText { get; set; }
        bool IsCancelled { get; }
        void Cancel();
    }
}
