/*
 * Builds a new 24-bit two-color copy of a bitmap by scanning every pixel through BitmapPlus access
 * on both source and target.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace _88grap
{
    static class lib
    {
        //黒い点は黒、それ以外は白のモノクロ画像を返す
        public static Bitmap mono_bmp_kaku(Bitmap bmp)
        {
            Bitmap mono = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb);
            BitmapPlus bp = new BitmapPlus(bmp);
            BitmapPlus bp_m = new BitmapPlus(mono);
            // Both bitmaps stay in access mode for the whole scan and leave it before mono is
            // returned.
            bp.BeginAccess();
            bp_m.BeginAccess();
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bp.GetPixel(x, y);
                    // Only R, G and B are tested, not alpha; (1,0,0) is not pure black, so it
                    // becomes white.
                    if (c.R == 0 && c.G == 0 && c.B == 0)
                    {
                        bp_m.SetPixel(x, y, Color.FromArgb(255, 0, 0, 0));
                    }
                    else
                    {
                        bp_m.SetPixel(x, y, Color.FromArgb(255, 255, 255, 255));
                    }
                }
            }
            bp_m.EndAccess();
            bp.EndAccess();
            return mono;
        }
    }
}
