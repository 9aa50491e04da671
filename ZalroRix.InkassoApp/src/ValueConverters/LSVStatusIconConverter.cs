using System;
using System.Globalization;
using System.Windows.Data;
using ZalroRix.InkassoApp.Enums;
using ZalroRix.InkassoApp.Properties;

namespace ZalroRix.InkassoApp.ValueConverters
{
    /// <summary>
    /// Shows an order status as its bullet icon, the same icons the status filter options show.
    /// </summary>
    public class LSVStatusIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is LSVStatus status))
            {
                return null;
            }

            switch (status)
            {
                case LSVStatus.Overdue:
                    return IconToImageSourceConverter.Convert(Resources.bulletred);
                case LSVStatus.Paid:
                    return IconToImageSourceConverter.Convert(Resources.bulletgreen);
                case LSVStatus.PartiallyPaid:
                    return IconToImageSourceConverter.Convert(Resources.bulletgreenred);
                default:
                    return IconToImageSourceConverter.Convert(Resources.bulletyellow);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
