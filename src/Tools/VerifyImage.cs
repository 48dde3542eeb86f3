/*
 * Draws a verification image. It creates a bitmap of the given size and background, draws three
 * random arcs in a random muted color, then draws the code's characters in black at fixed steps.
 * All random values come from one shared static crypto random generator through the two Next
 * overloads. The caller receives the bitmap inside a VerifyImageInfo set for JPEG output.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging; //ImageFormat class
using System.Security.Cryptography;//RNGCryptoServiceProvider class
namespace Game.Web.Tools
{
    public class VerifyImage
    {
        private static byte[] randb = new byte[4];
        private static RNGCryptoServiceProvider rand = new RNGCryptoServiceProvider();
        private static Matrix m = new Matrix();
        private static Font font = new Font("宋体", 9.2f, System.Drawing.FontStyle.Bold);

        /// <summary>
        /// Return a random number
        /// </summary>
        /// <param name="max">The up limit</param>
        /// <returns>A random number</returns>
        private static int Next(int max)
        {
            rand.GetBytes(randb);
            int value = BitConverter.ToInt32(randb, 0);
            // Four random bytes become an int. Taking the remainder by max + 1 and flipping a
            // negative sign gives 0..max inclusive; for example, max 50 yields 0 to 50. max must
            // be at least 0, because max -1 would divide by zero.
            value %= (max + 1);
            if (value < 0) value = -value;
            return value;
        }

        /// <summary>
        /// Return a random number
        /// </summary>
        /// <param name="min">low limit</param>
        /// <param name="max">high limit</param>
        private static int Next(int min, int max)
        {
            // Shifts Next(max - min) up by min, giving min..max inclusive. For example, Next(-100,
            // 100) returns -100 to 100.
            return Next(max - min) + min;
        }
        public VerifyImageInfo GenerateImage(string code, int width, int height, System.Drawing.Color bgcolor)
        {
            VerifyImageInfo imageinfo = new VerifyImageInfo("image/pjpeg", ImageFormat.Jpeg);
            Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(image);
            g.SmoothingMode = SmoothingMode.HighSpeed;
            g.Clear(bgcolor);
            //加密乱码
            int white = 60;
            // Each color channel of the arc pen is 60 plus 0..50, so it falls between 60 and 110.
            Pen arcPen = new Pen(Color.FromArgb(Next(50) + white, Next(50) + white, Next(50) + white), 1);
            SolidBrush textBrush = new SolidBrush(Color.FromArgb(Next(100), Next(100), Next(100)));
            for (int i = 0; i < 3; i++)
            {
                // Each arc's bounding box starts up to 10 pixels outside the top-left corner and
                // measures 10 to width+10 by 10 to height+10. The start angle is -100..100 and the
                // sweep is -200..200 degrees.
                g.DrawArc(arcPen, Next(20) - 10, Next(20) - 10, Next(width) + 10, Next(height) + 10, Next(-100, 100), Next(-200, 200));
            }
            arcPen.Dispose();
            //写验证码
            for (int i = 0; i < code.Length; i++)
            {
                // Each character gets a new black brush, and the previous brush is disposed first.
                // The Dispose after the loop releases the last one.
                textBrush.Dispose();
                textBrush = new SolidBrush(Color.Black);
                // Characters sit 7.2 pixels apart, starting at x 4.2, on a fixed y of 2.6. For
                // example, the third character (i = 2) is drawn at x 18.6.
                PointF pf = new PointF(i * 7.2f + 4.2f, 2.6f);
                g.DrawString(code[i].ToString(), font, textBrush, pf);
            }
            textBrush.Dispose();
            g.Dispose();
            // The bitmap is handed over undisposed; only the Graphics object is released here.
            imageinfo.Image = image;
            return imageinfo;
        }
    }
}
