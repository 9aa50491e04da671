using System.Drawing;
using System.Drawing.Drawing2D;
using Coder = QRCoder;

namespace ZalroRix.Shared.QRCoder
{
    /// <summary>
    /// QR code bitmaps of the product: the Swiss QR code of a QR-bill and the key of an authenticator app.
    /// The QR matrix is made by the QRCoder library.
    /// </summary>
    public static class QRCodeGenerator
    {
        // The Swiss cross is 7 mm wide on a 46 mm code.
        private const int SwissCrossSizePercent = 15;

        /// <summary>
        /// The Swiss QR code of a QR-bill payload (error correction level M, UTF-8, Swiss cross in the middle), width by height pixels.
        /// </summary>
        public static Bitmap GetSwissQRCodeBitmap(string text, int width, int height)
        {
            using (Coder.QRCodeGenerator generator = new Coder.QRCodeGenerator())
            using (Coder.QRCodeData data = generator.CreateQrCode(text, Coder.QRCodeGenerator.ECCLevel.M, true))
            using (Bitmap cross = CreateSwissCross(100))
            {
                return GetBitmap(data, width, height, cross);
            }
        }

        /// <summary>
        /// The otpauth key (TOTP) of an authenticator app for the user, issued by the product, width by height pixels.
        /// </summary>
        public static Bitmap GetAuthenticatorQRCodeBitmap(string issuer, string secret, string userName, int width, int height)
        {
            Coder.PayloadGenerator.OneTimePassword payload = new Coder.PayloadGenerator.OneTimePassword
            {
                Secret = secret,
                Issuer = issuer,
                Label = userName
            };
            using (Coder.QRCodeGenerator generator = new Coder.QRCodeGenerator())
            using (Coder.QRCodeData data = generator.CreateQrCode(payload.ToString(), Coder.QRCodeGenerator.ECCLevel.Q))
            {
                return GetBitmap(data, width, height, null);
            }
        }

        private static Bitmap GetBitmap(Coder.QRCodeData data, int width, int height, Bitmap icon)
        {
            int modules = data.ModuleMatrix.Count;
            int pixelsPerModule = System.Math.Max(1, System.Math.Min(width, height) / modules + 1);
            using (Coder.QRCode code = new Coder.QRCode(data))
            using (Bitmap graphic = code.GetGraphic(pixelsPerModule, Color.Black, Color.White, icon, icon == null ? 0 : SwissCrossSizePercent, 0, true, Color.White))
            {
                Bitmap result = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(result))
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.Clear(Color.White);
                    g.DrawImage(graphic, 0, 0, width, height);
                }
                return result;
            }
        }

        /// <summary>
        /// White cross on a black square with a white margin, as the QR-bill standard places it in the middle of the code.
        /// </summary>
        private static Bitmap CreateSwissCross(int size)
        {
            Bitmap cross = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(cross))
            {
                float margin = size / 14f;
                float inner = size - 2 * margin;
                float arm = inner * 0.2f;
                float length = inner * 0.6f;
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, margin, margin, inner, inner);
                g.FillRectangle(Brushes.White, (size - arm) / 2, (size - length) / 2, arm, length);
                g.FillRectangle(Brushes.White, (size - length) / 2, (size - arm) / 2, length, arm);
            }
            return cross;
        }
    }
}
