using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZalroRix.InkassoApp.ValueConverters
{
    /// <summary>
    /// Turns a resource icon into an image source WPF can show.
    /// </summary>
    public static class IconToImageSourceConverter
    {
        public static ImageSource Convert(Icon icon)
        {
            if (icon == null)
            {
                return null;
            }

            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
