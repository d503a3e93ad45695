/*
 * Gives fast per-pixel reads and writes on a Bitmap by copying its locked pixel bytes into a
 * managed array. BeginAccess locks the whole image and fills the array, GetPixel and SetPixel work
 * only on that array, and EndAccess copies it back and unlocks. Calls must follow that order, and
 * the bitmap stays locked in between.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace _88grap
{
    //ビットマップのピクセルをロックして高速に読み書きする
    class BitmapPlus
    {
        private Bitmap bmp;
        private BitmapData data;
        private byte[] buf;
        private int bpp;

        public BitmapPlus(Bitmap bmp)
        {
            this.bmp = bmp;
        }

        public void BeginAccess()
        {
            PixelFormat pf = bmp.PixelFormat;
            ImageLockMode mode = ImageLockMode.ReadWrite;
            if (pf != PixelFormat.Format24bppRgb)
            {//24bit以外(インデックス、16bit等)は32bitとして読み書きする
                pf = PixelFormat.Format32bppArgb;
            }
            if ((bmp.PixelFormat & PixelFormat.Indexed) != 0)
            {//インデックス画像は読むだけ
                mode = ImageLockMode.ReadOnly;
            }
            data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), mode, pf);
            bpp = Image.GetPixelFormatSize(pf) / 8;
            // Each row takes Stride bytes, which can be more than Width*bpp because rows are
            // padded: a 5-pixel 24-bit row holds 15 bytes but has a stride of 16.
            buf = new byte[data.Stride * bmp.Height];
            Marshal.Copy(data.Scan0, buf, 0, buf.Length);
        }

        public Color GetPixel(int x, int y)
        {
            // Bytes run blue, green, red, then alpha when bpp is 4. At x=2, y=1 with stride 16 and
            // bpp 3, p = 16 + 6 = 22.
            int p = y * data.Stride + x * bpp;
            int a = 255;
            if (bpp == 4) { a = buf[p + 3]; }
            return Color.FromArgb(a, buf[p + 2], buf[p + 1], buf[p]);
        }

        public void SetPixel(int x, int y, Color col)
        {
            int p = y * data.Stride + x * bpp;
            buf[p] = col.B;
            buf[p + 1] = col.G;
            buf[p + 2] = col.R;
            if (bpp == 4) { buf[p + 3] = col.A; }
        }

        public void EndAccess()
        {
            Marshal.Copy(buf, 0, data.Scan0, buf.Length);
            bmp.UnlockBits(data);
        }
    }
}
