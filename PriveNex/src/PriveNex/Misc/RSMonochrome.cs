/*
 * Makes a 1bpp bitmap by reading each source pixel with GetPixel, weighing its luma by alpha over
 * white, and packing the results eight pixels to a byte in a row buffer copied into the locked
 * bitmap row by row.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PriveNex.Misc.Utilities
{
    /// <summary>
    /// Turns pictures into black and white.
    /// </summary>
    public static class RSMonochrome
    {
        /// <summary>
        /// A one-bit copy of source: pixels lighter than mid-grey, seen on white, become white and
        /// the others black.
        /// </summary>
        public static Bitmap Convert(Bitmap source)
        {
            Bitmap mono = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
            BitmapData data = mono.LockBits(new Rectangle(0, 0, mono.Width, mono.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            try
            {
                byte[] row = new byte[data.Stride];
                for (int y = 0; y < source.Height; y++)
                {
                    // Unset bits stay black, so the buffer and its stride padding are cleared for
                    // every row.
                    System.Array.Clear(row, 0, row.Length);
                    for (int x = 0; x < source.Width; x++)
                    {
                        Color c = source.GetPixel(x, y);
                        // Transparency blends toward white: A = 0 gives 255, white; opaque
                        // (128,128,128) gives 128, white; black at A = 128 gives 0 + 127, black.
                        float brightness = (c.R * 0.299f + c.G * 0.587f + c.B * 0.114f) * c.A / 255f + (255 - c.A);
                        if (brightness >= 128)
                        {
                            // Pixel x lies in byte x/8, leftmost at the high bit: x = 10 sets 0x20
                            // in byte 1, selecting white in a new bitmap's palette.
                            row[x >> 3] |= (byte)(0x80 >> (x & 7));
                        }
                    }
                    Marshal.Copy(row, 0, new System.IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row.Length);
                }
            }
            finally
            {
                mono.UnlockBits(data);
            }
            return mono;
        }
    }
}
