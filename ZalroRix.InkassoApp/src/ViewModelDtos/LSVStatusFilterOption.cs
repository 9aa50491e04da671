/*
 * Pairs a localized label and an LSVFilterStatus value for the status filter list, and maps each
 * status to a bullet icon. AllOptions is created once, shared as static instances, and begins with
 * Default.
 */
using ZalroRix.InkassoApp.Enums;
using System.Collections.ObjectModel;
using System.Windows.Media;
using ZalroRix.InkassoApp.Properties;
using ZalroRix.InkassoApp.ValueConverters;

namespace ZalroRix.InkassoApp.ViewModelDtos
{
    public class LSVStatusFilterOption
    {
        public static readonly LSVStatusFilterOption Default = new LSVStatusFilterOption(Resources.AllOrders, LSVFilterStatus.All);
        /// <summary>
        /// Pending has no entry in this list, although ImageSource still maps it to an icon.
        /// </summary>
        public static readonly ObservableCollection<LSVStatusFilterOption> AllOptions = new ObservableCollection<LSVStatusFilterOption>()
        {
            Default,
            new LSVStatusFilterOption(Resources.PendingOrOverDue, LSVFilterStatus.PendingOrOverDue),
            new LSVStatusFilterOption(Resources.OverDue, LSVFilterStatus.Overdue),
            new LSVStatusFilterOption(Resources.Paid, LSVFilterStatus.Paid),
            new LSVStatusFilterOption(Resources.PartiallyPaid, LSVFilterStatus.PartiallyPaid),
        };

        public LSVStatusFilterOption(string name, LSVFilterStatus status)
        {
            Name = name;
            Status = status;
        }

        public string Name { get; private set; }
        public LSVFilterStatus Status { get; private set; }
        /// <summary>
        /// The icon resource is converted on every read of this property. Example: Overdue gives
        /// the red bullet, Paid gives the green one, PartiallyPaid gives the green-red one, and All
        /// or any unlisted value gives the bulletall icon.
        /// </summary>
        public ImageSource ImageSource
        {
            get
            {
                switch (Status)
                {
                    case LSVFilterStatus.Overdue:
                        return IconToImageSourceConverter.Convert(Resources.bulletred);
                    case LSVFilterStatus.Paid:
                        return IconToImageSourceConverter.Convert(Resources.bulletgreen);
                    case LSVFilterStatus.PartiallyPaid:
                        return IconToImageSourceConverter.Convert(Resources.bulletgreenred); 
                    case LSVFilterStatus.Pending:
                        return IconToImageSourceConverter.Convert(Resources.bulletyellow);
                    case LSVFilterStatus.PendingOrOverDue:
                        return IconToImageSourceConverter.Convert(Resources.bulletop);
                    default:
                        return IconToImageSourceConverter.Convert(Resources.bulletall);
                }
            }
        }
    }
}
