using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    /// <summary>Paints the content of a cell of an owner-drawn ObjectListView.</summary>
    public abstract class BaseRenderer
    {
        public abstract void Render(Graphics g, Rectangle r, object rowObject, OLVColumn column);
    }

    /// <summary>
    /// Shows an image chosen by the cell value instead of its text. Built from pairs of value and
    /// image; a value mapped to null (or not mapped) shows nothing.
    /// </summary>
    public class MappedImageRenderer : BaseRenderer
    {
        private readonly Hashtable map = new Hashtable();
        private Image nullImage;

        public MappedImageRenderer(params object[] keysAndImages)
        {
            if (keysAndImages == null || keysAndImages.Length % 2 != 0)
            {
                throw new ArgumentException("Key and image pairs expected", "keysAndImages");
            }
            for (int i = 0; i < keysAndImages.Length; i += 2)
            {
                if (keysAndImages[i] == null)
                {
                    nullImage = keysAndImages[i + 1] as Image;
                }
                else
                {
                    map[keysAndImages[i]] = keysAndImages[i + 1];
                }
            }
        }

        /// <summary>A tick for true, nothing for false.</summary>
        public static MappedImageRenderer Boolean()
        {
            return new MappedImageRenderer(true, CheckImage(), false, null);
        }

        public Image GetImage(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return nullImage;
            }
            if (map.ContainsKey(value))
            {
                return map[value] as Image;
            }
            // values stored as another type than the keys, e.g. "1" for 1
            foreach (DictionaryEntry entry in map)
            {
                if (string.Equals(Convert.ToString(entry.Key), Convert.ToString(value), StringComparison.OrdinalIgnoreCase))
                {
                    return entry.Value as Image;
                }
            }
            return null;
        }

        public override void Render(Graphics g, Rectangle r, object rowObject, OLVColumn column)
        {
            Image image = GetImage(column.GetValue(rowObject));
            if (image == null)
            {
                return;
            }
            int x = r.X + (r.Width - image.Width) / 2;
            if (column.TextAlign == HorizontalAlignment.Left)
            {
                x = r.X + 2;
            }
            g.DrawImage(image, x, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
        }

        private static Image checkImage;

        private static Image CheckImage()
        {
            if (checkImage == null)
            {
                Bitmap bmp = new Bitmap(12, 12);
                using (Graphics g = Graphics.FromImage(bmp))
                using (Pen pen = new Pen(Color.ForestGreen, 2f))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawLines(pen, new[] { new Point(1, 6), new Point(4, 10), new Point(11, 1) });
                }
                checkImage = bmp;
            }
            return checkImage;
        }
    }
}
