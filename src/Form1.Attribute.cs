/*
 * Methods of the main form that build a fixed 28-colour palette, narrow palettes by mode, and
 * reduce pixel blocks to single colours. attr_exec walks rows of pixels that carry marker colours:
 * ARGB (3,3,3,3) in the first column ends a band, (2,2,2,2) ends a block within a row, and
 * (1,1,1,1) means "ignore". Each block gets one dominant colour from attr_ary, which uses sum_add,
 * bobble_s and fill_attr. Blocks are drawn at once, or else gathered per band and passed to
 * draw_bmp_attr2. That step run-length encodes the block colours and, through saiteki, merges runs
 * until at most 20 remain. Separately, swap_dot and col_set_til_80mk2 resample cells into a
 * checkerboard and quantise colour channels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace _88grap
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Changes the caller's palette array in place, blanking entries to opaque black according
        /// to a mode number.
        /// </summary>
        private void ctrl_pal(int ck_80mk2_c, ref Color[] palette)
        {
            // Modes -1, 200 and 300 leave the palette untouched. Any value not handled by a branch
            // below (such as 10 or 150) also falls through with no change.
            if (ck_80mk2_c == -1 || ck_80mk2_c == 200 || ck_80mk2_c == 300)
            {
                return;
            }
            else if (ck_80mk2_c >= 0 && ck_80mk2_c <= 9)
            {
                Color col = palette[ck_80mk2_c];
                // Modes 0–9 keep the selected entry and entries 0, 2 and 4, and blacken all the
                // rest. For example, mode 6 on a 28-entry palette leaves 0, 2, 4 and 6 intact and
                // blackens the other 24.
                for (int i = 0; i < palette.Length; i++)
                {
                    if (i != ck_80mk2_c && i != 2 && i != 4 && i != 0)
                    {
                        palette[i] = Color.FromArgb(255, 0, 0, 0);
                    }
                }
                return;
            }
            else if (ck_80mk2_c == 100)
            {
                for (int i = 0; i < palette.Length; i++)
                {
                    // Mode 100 keeps entries 1, 2, 4 and 6 and blackens every other entry.
                    if (i != 1 && i != 2 && i != 4 && i != 6)
                    {
                        palette[i] = Color.FromArgb(255, 0, 0, 0);
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Builds a fresh palette on each call. Entries 0–7 are every mix of 0x00/0xFF per channel,
        /// 8–14 are mixes of 0x00/0x80, and 15 is a 0x40 grey. Entries 16–27 mix 0x80 with 0xFF or
        /// 0x00, all fully opaque.
        /// </summary>
        private Color[] kettei_pal()
        {//パレットを作って返す
            Color[] pal = new Color[28];
            byte b = 0x00;
            byte f = 0xff;
            byte h = 0x80;
            byte q = 0x40;
            pal[0] = Color.FromArgb(255, b, b, b);//黒 b
            pal[1] = Color.FromArgb(255, b, b, f);//青 c
            pal[2] = Color.FromArgb(255, f, b, b);//赤 e
            pal[3] = Color.FromArgb(255, f, b, f);//紫 f
            pal[4] = Color.FromArgb(255, b, f, b);//緑 b
            pal[5] = Color.FromArgb(255, b, f, f);//水 b
            pal[6] = Color.FromArgb(255, f, f, b);//黄 f
            pal[7] = Color.FromArgb(255, f, f, f);//白 e
            pal[8] = Color.FromArgb(255, b, b, h);//dc
            pal[9] = Color.FromArgb(255, h, b, b);//de
            pal[10] = Color.FromArgb(255, h, b, h);//df
            pal[11] = Color.FromArgb(255, b, h, b);//db
            pal[12] = Color.FromArgb(255, b, h, h);//db
            pal[13] = Color.FromArgb(255, h, h, b);//dg
            pal[14] = Color.FromArgb(255, h, h, h);//dh 8
            pal[15] = Color.FromArgb(255, q, q, q);
            pal[16] = Color.FromArgb(255, f, f, h);
            pal[17] = Color.FromArgb(255, h, f, f);
            pal[18] = Color.FromArgb(255, h, f, h);
            pal[19] = Color.FromArgb(255, f, h, f);
            pal[20] = Color.FromArgb(255, f, h, h);
            pal[21] = Color.FromArgb(255, h, h, f);
            pal[22] = Color.FromArgb(255, b, h, f);
            pal[23] = Color.FromArgb(255, b, f, h);
            pal[24] = Color.FromArgb(255, h, b, f);
            pal[25] = Color.FromArgb(255, h, f, b);
            pal[26] = Color.FromArgb(255, f, h, b);
            pal[27] = Color.FromArgb(255, f, b, h);
            return pal;
        }
        /// <summary>
        /// Remaps the first two colours of o_col. Each is looked up in dig and replaced by the
        /// entry at the same index in pale. dig and pale need at least 28 entries, and o_col at
        /// least 2.
        /// </summary>
        private void cng_col_pal(Color[] pale, ref Color[] o_col, Color[] dig)
        {
            // pset_half_b decides how many palette slots are usable: all 28, or only the first 8
            // when it is false.
            int colc = 28;
            if (!pset_half_b)
            {
                colc = 8;
            }
            // col refers to the same array as o_col, so every assignment below changes the
            // caller's array.
            Color[] col = o_col;
            for (int i = 0; i < 2; i++)
            {
                bool bl = false;
                for (int j = 0; j < 28; j++)
                {
                    // The first matching index in dig wins. A later duplicate in dig is never
                    // reached.
                    if (dig[j] == col[i])
                    {
                        col[i] = pale[j];
                        // A match beyond the usable range still turns black. For example, with
                        // pset_half_b false, a colour equal to dig[10] ends up opaque black, not
                        // pale[10].
                        if (j >= colc)
                        {
                            col[i] = Color.FromArgb(255, 0, 0, 0);
                        }
                        bl = true;
                        break;
                    }
                    else
                    {
                        bl = false;
                    }

                }
                // A colour with no match anywhere in dig also becomes opaque black.
                if (!bl)
                {
                    col[i] = Color.FromArgb(255, 0, 0, 0);
                }
            }
        }
        /// <summary>
        /// Draws the image as a grid of cells. Each cell is sampled once, the samples are
        /// rearranged into checkerboards, and each cell is filled solid with its sample.
        /// </summary>
        private void swap_dot(BitmapPlus bmpR, int ax, int ay, int[] x_pitch, int[] y_pitch)
        {//三点リサンプリングしつつcross描画
         //X点描画位置を調べる
            int[] fx = new int[x_pitch.Length];
            // fx holds running totals of the widths, so fx[i] is the exclusive right edge of
            // column i. For example, x_pitch {2,3,4} gives fx {2,5,9}. fy is built the same way.
            int savx = 0;
            for (int i = 0; i < x_pitch.Length; i++)
            {
                fx[i] = x_pitch[i] + savx;
                savx += x_pitch[i];
            }
            //Y点描画位置を調べる
            int[] fy = new int[y_pitch.Length];
            int savy = 0;
            for (int i = 0; i < y_pitch.Length; i++)
            {
                fy[i] = y_pitch[i] + savy;
                savy += y_pitch[i];
            }
            Color[][] pic;
            pic = new Color[x_pitch.Length][];
            for (int i = 0; i < x_pitch.Length; i++)
            {
                pic[i] = new Color[y_pitch.Length];
                for (int j = 0; j < y_pitch.Length; j++)
                {
                    // Each cell is sampled at its bottom-right pixel, one left of and one above
                    // its exclusive edges. A zero pitch in the first cell would read at -1.
                    pic[i][j] = bmpR.GetPixel(fx[i] - 1, fy[j] - 1);
                }
            }
            // The block-reordering overload runs on the sampled grid. Its return value is not used
            // here.
            swap_dot(ref pic);
            for (int i = 0; i < x_pitch.Length; i++)
            {
                for (int j = 0; j < y_pitch.Length; j++)
                {
                    // Cell (i,j) spans from the previous edge, or 0 for the first cell, up to
                    // fx[i] and fy[j]. The cells therefore tile the area with no gaps.
                    int FX = 0;
                    if (i != 0)
                    {
                        FX = fx[i - 1];
                    }
                    int FY = 0;
                    if (j != 0)
                    {
                        FY = fy[j - 1];
                    }
                    write_cross(bmpR, FX, FY, fx[i], fy[j], pic[i][j]);
                }
            }
        }
        /// <summary>
        /// Fills the half-open rectangle [sx,ex)×[sy,ey) with one colour. Nothing is drawn when ex
        /// ≤ sx or ey ≤ sy.
        /// </summary>
        private void write_cross(BitmapPlus bmpR, int sx, int sy, int ex, int ey, Color col)
        {//クロス描画
            for (int i = sx; i < ex; i++)
            {
                for (int j = sy; j < ey; j++)
                {
                    bmpR.SetPixel(i, j, col);
                }
            }
        }
        /// <summary>
        /// Rewrites 2×2 groups of samples in place. The outer index is the x column and the inner
        /// index is the y row.
        /// </summary>
        private bool swap_dot(ref Color[][] pic_data)
        {
            bool re_bl = false;
            // Columns go in pairs (i, i+1), but rows advance by one. Vertically neighbouring
            // blocks therefore overlap, and a row just rewritten is read again as the top row of
            // the next block.
            for (int i = 0; i < pic_data.Length; i = i + 2)
            {
                for (int j = 0; j < pic_data[i].Length; j++)
                {
                    // A block is handled only when a right column and a lower row both exist. An
                    // odd last column or the last row is never the top-left of a block.
                    if (i + 1 < pic_data.Length && j + 1 < pic_data[i].Length)
                    {
                        Color tmp1 = Color.FromArgb(10, 10, 10, 10);
                        Color tmp2 = Color.FromArgb(10, 10, 10, 10);
                        Color tmp3 = Color.FromArgb(10, 10, 10, 10);
                        Color tmp4 = Color.FromArgb(10, 10, 10, 10);
                        tmp1 = pic_data[i][j];
                        tmp2 = pic_data[i + 1][j];
                        tmp3 = pic_data[i][j + 1];
                        tmp4 = pic_data[i + 1][j + 1];
                        bool ck1 = false;
                        bool ck2 = false;
                        if (tmp1 == tmp2)
                        { ck1 = true; }
                        if (tmp3 == tmp4)
                        { ck2 = true; }
                        // A block of four equal colours is left alone.
                        if ((ck1 && ck2) && tmp1 == tmp3)
                        { continue; }
                        // Horizontal stripes, with top row A,A and bottom row B,B, become a
                        // checkerboard. tmp1=B, tmp2=A, tmp3=A, tmp4=B, so the check below no
                        // longer matches.
                        if (ck1 && ck2)
                        {
                            tmp1 = tmp3;
                            tmp3 = tmp2;
                        }
                        bool ck3 = false;
                        bool ck4 = false;
                        if (tmp1 == tmp3)
                        { ck3 = true; }
                        if (tmp2 == tmp4)
                        { ck4 = true; }
                        // Vertical stripes, with column i A,A and column i+1 B,B, become the same
                        // checkerboard. Any other pattern is written back unchanged.
                        if (ck3 && ck4)
                        {
                            tmp1 = tmp2;
                            tmp2 = tmp3;
                        }
                        pic_data[i][j] = tmp1;
                        pic_data[i + 1][j] = tmp2;
                        pic_data[i][j + 1] = tmp3;
                        pic_data[i + 1][j + 1] = tmp4;
                        // The result is true once any full block was visited, whether changed or
                        // not. It is false only if fewer than two columns or two rows exist.
                        re_bl = true;
                    }
                }
            }
            return re_bl;
        }
        /// <summary>
        /// Copies a colour grid onto the bitmap over [sx,ex)×[sy,ey). col is indexed row first and
        /// must hold at least ey-sy rows of ex-sx colours each.
        /// </summary>
        private void draw_bmp_attr(int sx, int sy, int ex, int ey, Color[][] col, BitmapPlus bmpR)
        {
            for (int y = sy; y < ey; y++)
            {
                Color[] datay = col[y - sy];
                for (int x = sx; x < ex; x++)
                {
                    Color tmp = datay[x - sx];
                    // Alpha is forced to 255, so low-alpha marker colours are drawn as opaque
                    // pixels.
                    bmpR.SetPixel(x, y, Color.FromArgb(255, tmp.R, tmp.G, tmp.B));
                }
            }
        }
        /// <summary>
        /// Counts entries that are neither opaque black nor the (1,1,1,1) marker. Duplicates count
        /// every time, so [red, black, marker, red] gives 2.
        /// </summary>
        private int saiteki_ck(List<Color> col_cng)
        {
            int ary = 0;
            for (int i = 0; i < col_cng.Count; i++)
            {
                // Rebuilding the colour through FromArgb drops any named-colour identity. Color's
                // == also compares that identity, so this makes the test depend on ARGB alone.
                Color tmp = Color.FromArgb(col_cng[i].A, col_cng[i].R, col_cng[i].G, col_cng[i].B);
                if (tmp == Color.FromArgb(255, 0, 0, 0) || tmp == Color.FromArgb(1, 1, 1, 1))
                {
                    continue;
                }
                ary++;
            }
            return ary;
        }
        /// <summary>
        /// Counts entries whose ARGB equals col exactly.
        /// </summary>
        private int saiteki_ck_rev(List<Color> col_cng, Color col)
        {
            int ary = 0;
            for (int i = 0; i < col_cng.Count; i++)
            {
                Color tmp = Color.FromArgb(col_cng[i].A, col_cng[i].R, col_cng[i].G, col_cng[i].B);
                if (tmp == col)
                {
                    ary++;
                }
            }
            return ary;
        }
        /// <summary>
        /// Draws one band of blocks side by side. o_col holds one colour per block in o_pix, in the
        /// same order, and must not be empty.
        /// </summary>
        private void draw_bmp_attr2(List<Color[][]> o_pix, List<Color> o_col, BitmapPlus bmpR, int lin_y)
        {
            Color datai = o_col[0];
            List<Color> dataj = new List<Color>();
            List<int> datak = new List<int>();
            dataj.Add(o_col[0]);
            datak.Add(1);
            // Run-length encodes the block colours. For example, [A,A,B,A] gives dataj [A,B,A] and
            // datak [2,1,1], and the lengths sum to o_pix.Count, which saiteki relies on.
            for (int i = 1; i < o_col.Count; i++)
            {
                if (dataj[dataj.Count - 1] == o_col[i])
                {
                    datak[datak.Count - 1]++;
                }
                else
                {
                    dataj.Add(o_col[i]);
                    datak.Add(1);
                }
            }
            // Only when more than 20 runs are neither black nor marker are runs merged and the
            // blocks repainted.
            if (saiteki_ck(dataj) > 20)
            {
                saiteki(ref dataj, ref datak, ref o_pix);
            }
            int sx = 0;
            int ex = 0;
            int sy = lin_y;
            int ey = 0;
            // Blocks are placed left to right from x=0 at row lin_y. Each block advances x by its
            // width, taken from its first row, and spans its own number of rows.
            for (int yr = 0; yr < o_pix.Count; yr++)
            {
                Color[][] colx = o_pix[yr];
                ex = ex + colx[0].Length;
                ey = lin_y + colx.Length;
                draw_bmp_attr(sx, sy, ex, ey, colx, bmpR);
                sx = ex;
            }
        }
        /// <summary>
        /// Removes run i by adding its length to a neighbouring run. The neighbour's colour then
        /// covers those blocks, and the total of all lengths stays the same.
        /// </summary>
        private void marge_c(ref List<Color> ind_cng, ref List<int> ind_col, int i)
        {
            int l = 0;
            int r = 0;
            // A missing neighbour, before the first run or after the last, shows up as
            // ArgumentOutOfRangeException and counts as infinitely long.
            try
            { l = ind_col[i - 1]; }
            catch (Exception e) { l = int.MaxValue; }
            try
            { r = ind_col[i + 1]; }
            catch (Exception e) { r = int.MaxValue; }
            // With no neighbour on either side, i is the only run. It is not removed; a marker
            // colour there is only turned into opaque black.
            if (l == int.MaxValue && r == int.MaxValue)
            {
                if (Color.FromArgb(ind_cng[0].A, ind_cng[i].R, ind_cng[i].G, ind_cng[i].B) == Color.FromArgb(1, 1, 1, 1))
                {
                    ind_cng[0] = Color.FromArgb(255, 0, 0, 0);
                }
                return;
            }

            // The run goes to the shorter neighbour, and equal lengths go right. If the two runs
            // on the chosen side share a colour, the other side is used, but only when its two
            // runs differ. Any out-of-range index falls back to the chosen side.
            if (l < r)
            {
                try
                {
                    Color cl1 = Color.FromArgb(ind_cng[i - 2].A, ind_cng[i - 2].R, ind_cng[i - 2].G, ind_cng[i - 2].B);
                    Color cl2 = Color.FromArgb(ind_cng[i - 1].A, ind_cng[i - 1].R, ind_cng[i - 1].G, ind_cng[i - 1].B);
                    if (cl1 == cl2)
                    {
                        try
                        {
                            Color cl3 = Color.FromArgb(ind_cng[i + 2].A, ind_cng[i + 2].R, ind_cng[i + 2].G, ind_cng[i + 2].B);
                            Color cl4 = Color.FromArgb(ind_cng[i + 1].A, ind_cng[i + 1].R, ind_cng[i + 1].G, ind_cng[i + 1].B);
                            if (cl3 != cl4)
                            {
                                ind_col[i + 1] = ind_col[i + 1] + ind_col[i];
                            }
                            else
                            {
                                ind_col[i - 1] = ind_col[i - 1] + ind_col[i];
                            }
                        }
                        catch (Exception e)
                        {
                            ind_col[i - 1] = ind_col[i - 1] + ind_col[i];
                        }
                    }
                    else
                    {
                        ind_col[i - 1] = ind_col[i - 1] + ind_col[i];
                    }
                }
                catch (Exception e)
                {
                    ind_col[i - 1] = ind_col[i - 1] + ind_col[i];
                }
            }
            else
            {
                try
                {
                    Color cl1 = Color.FromArgb(ind_cng[i + 2].A, ind_cng[i + 2].R, ind_cng[i + 2].G, ind_cng[i + 2].B);
                    Color cl2 = Color.FromArgb(ind_cng[i + 1].A, ind_cng[i + 1].R, ind_cng[i + 1].G, ind_cng[i + 1].B);
                    if (cl1 == cl2)
                    {
                        try
                        {
                            Color cl3 = Color.FromArgb(ind_cng[i - 2].A, ind_cng[i - 2].R, ind_cng[i - 2].G, ind_cng[i - 2].B);
                            Color cl4 = Color.FromArgb(ind_cng[i - 1].A, ind_cng[i - 1].R, ind_cng[i - 1].G, ind_cng[i - 1].B);
                            if (cl3 != cl4)
                            {
                                ind_col[i - 1] = ind_col[i - 1] + ind_col[i];
                            }
                            else
                            {
                                ind_col[i + 1] = ind_col[i + 1] + ind_col[i];
                            }
                        }
                        catch (Exception e)
                        {
                            ind_col[i + 1] = ind_col[i + 1] + ind_col[i];
                        }
                    }
                    else
                    {
                        ind_col[i + 1] = ind_col[i + 1] + ind_col[i];
                    }
                }
                catch (Exception e)
                {
                    ind_col[i + 1] = ind_col[i + 1] + ind_col[i];
                }
            }
            // After removal the two runs around i touch. rennnketsu_attr joins them if they now
            // share a colour.
            ind_col.RemoveAt(i);
            ind_cng.RemoveAt(i);
            rennnketsu_attr(ind_cng, ind_col);
        }
        /// <summary>
        /// Joins neighbouring runs of equal ARGB into the earlier run and adds up their lengths.
        /// For example, colours [A,A,A,B] with lengths [1,2,3,4] become [A,B] with [6,4].
        /// </summary>
        private void rennnketsu_attr(List<Color> ind_cng, List<int> ind_col)
        {
            int irenn = 1;
            bool sw;
            bool sw2;
            do
            {
                sw = false;
                int i = irenn;
                sw2 = false;
                // After each join the scan restarts at the joined position. Pairs before it were
                // already shown to differ. The loop ends on a pass that finds no equal pair,
                // including for lists of 0 or 1 runs.
                for (; i < ind_cng.Count; i++)
                {
                    Color t1 = Color.FromArgb(ind_cng[i - 1].A, ind_cng[i - 1].R, ind_cng[i - 1].G, ind_cng[i - 1].B);
                    Color t2 = Color.FromArgb(ind_cng[i].A, ind_cng[i].R, ind_cng[i].G, ind_cng[i].B);
                    if (t1 == t2)
                    {
                        ind_col[i - 1] = ind_col[i - 1] + ind_col[i];
                        ind_cng.RemoveAt(i);
                        ind_col.RemoveAt(i);
                        irenn = i;
                        sw2 = true;
                        break;
                    }
                    else
                    {
                        if (i >= ind_cng.Count - 1)
                        { sw = true; }
                    }
                }
            } while (sw2 && !sw);

        }
        /// <summary>
        /// Removes a run that has a neighbour on both sides; ind must be between 1 and Count-2. It
        /// returns the index, after removal, of the run that absorbed it.
        /// </summary>
        private int blank_erase(ref List<Color> ind_cng, ref List<int> ind_col, int ind, bool swi)
        {
            bool tre = true;
            int last = -1;
            // With swi true, the run goes left when its length plus the right neighbour's exceeds
            // the left's, and otherwise right. For example, lengths [2,1,4] give 1+4 > 2, so the
            // result is [3,4] and the return is 0.
            if (swi)
            {
                if (swi == tre)
                {
                    if (ind_col[ind] + ind_col[ind + 1] > ind_col[ind - 1])
                    {
                        ind_col[ind - 1] = ind_col[ind - 1] + ind_col[ind];
                        ind_cng.RemoveAt(ind);
                        ind_col.RemoveAt(ind);
                        last = ind - 1;
                    }
                    else
                    {
                        ind_col[ind + 1] = ind_col[ind + 1] + ind_col[ind];
                        ind_cng.RemoveAt(ind);
                        ind_col.RemoveAt(ind);
                        last = ind;
                    }
                }
            }
            else
            {
                // With swi false the test is mirrored. The run goes right when its length plus the
                // left neighbour's exceeds the right's.
                if (ind_col[ind] + ind_col[ind - 1] > ind_col[ind + 1])
                {
                    ind_col[ind + 1] = ind_col[ind + 1] + ind_col[ind];
                    ind_cng.RemoveAt(ind);
                    ind_col.RemoveAt(ind);
                    last = ind;
                }
                else
                {
                    ind_col[ind - 1] = ind_col[ind - 1] + ind_col[ind];
                    ind_cng.RemoveAt(ind);
                    ind_col.RemoveAt(ind);
                    last = ind - 1;
                }
            }
            return last;
        }
        /// <summary>
        /// Reduces the band's colour runs to at most 20 that are neither black nor marker, then
        /// repaints the blocks. Sum of ind_col must equal o_pix.Count, and every merge keeps that
        /// total.
        /// </summary>
        private void saiteki(ref List<Color> ind_cng, ref List<int> ind_col, ref List<Color[][]> o_pix)
        {
            bool swc = false;
            int leas = 0;
            bool ck4;
            do
            {
                ck4 = false;
                for (int i = leas; i < ind_cng.Count; i++)
                {
                    // swc flips on every step and is carried across all phases. This alternates
                    // which rule blank_erase uses and which end the search for the shortest run
                    // starts from.
                    if (swc)
                    { swc = false; }
                    else
                    { swc = true; }
                    // First phase: each marker run is folded into a neighbour, and scanning
                    // resumes at the index blank_erase returns. A marker at index 0 needs a second
                    // run to exist.
                    if (ind_cng[i] == Color.FromArgb(1, 1, 1, 1))
                    {
                        if (i == 0)
                        {
                            ind_col[i + 1] = ind_col[i + 1] + ind_col[i];
                            ind_cng.RemoveAt(i);
                            ind_col.RemoveAt(i);
                            leas = i;
                        }
                        else if (i >= ind_cng.Count - 1)
                        {
                            ind_col[i - 1] = ind_col[i - 1] + ind_col[i];
                            ind_cng.RemoveAt(i);
                            ind_col.RemoveAt(i);
                            leas = i - 1;
                        }
                        else
                        {
                            leas = blank_erase(ref ind_cng, ref ind_col, i, swc);
                        }
                        break;
                    }
                    // The phase ends at the first non-marker run once no marker runs are left.
                    if (saiteki_ck_rev(ind_cng, Color.FromArgb(1, 1, 1, 1)) == 0)
                    {
                        ck4 = true;
                        break;
                    }
                }
            } while (!ck4);
            // Second phase: black runs, transparent or opaque, are folded into neighbours the same
            // way. It ends when the scan reaches the last run without finding one.
            leas = 0;
            bool e;
            do
            {
                e = false;
                for (int c = leas; c < ind_cng.Count; c++)
                {
                    if (swc)
                    { swc = false; }
                    else
                    { swc = true; }
                    Color col = Color.FromArgb(ind_cng[c].A, ind_cng[c].R, ind_cng[c].G, ind_cng[c].B);
                    if (col == Color.FromArgb(0, 0, 0, 0) || col == Color.FromArgb(255, 0, 0, 0))
                    {
                        if (c == 0)
                        {
                            ind_col[c + 1] = ind_col[c + 1] + ind_col[c];
                            ind_cng.RemoveAt(c);
                            ind_col.RemoveAt(c);
                            leas = c;
                        }
                        else if (c >= ind_cng.Count - 1)
                        {
                            ind_col[c - 1] = ind_col[c - 1] + ind_col[c];
                            ind_cng.RemoveAt(c);
                            ind_col.RemoveAt(c);
                            leas = c - 1;
                        }
                        else
                        {
                            leas = blank_erase(ref ind_cng, ref ind_col, c, swc);
                        }
                        break;
                    }
                    else
                    {
                        if (c >= ind_cng.Count - 1)
                        {
                            e = true;
                        }
                    }
                }
            } while (!e);
            // Removing blacks can leave equal colours side by side, so they are joined before
            // counting.
            rennnketsu_attr(ind_cng, ind_col);
            // Third phase: while more than 20 counted runs remain, the shortest run is merged away
            // by marge_c.
            bool sw20 = false;
            do
            {
                if (saiteki_ck(ind_cng) <= 20)
                {
                    break;
                }
                if (swc)
                {
                    swc = false;
                }
                else
                {
                    swc = true;
                }
                switch (swc)
                {
                    // The scan goes forward with a strict comparison, so the leftmost of several
                    // equally short runs is taken.
                    case false:
                        int min1 = ind_col[0];
                        int smallestindex = 0;
                        for (int i = 1; i < ind_col.Count; i++)
                        {
                            if (min1 > ind_col[i])
                            {
                                smallestindex = i;
                                min1 = ind_col[i];
                            }
                        }
                        marge_c(ref ind_cng, ref ind_col, smallestindex);
                        if (saiteki_ck(ind_cng) <= 20)
                        { sw20 = true; }
                        break;
                    // The scan goes backward with a strict comparison, so the rightmost of several
                    // equally short runs is taken.
                    case true:
                        min1 = ind_col[ind_col.Count - 1];
                        smallestindex = ind_col.Count - 1;
                        for (int i = ind_col.Count - 2; i >= 0; i--)
                        {
                            if (min1 > ind_col[i])
                            {
                                smallestindex = i;
                                min1 = ind_col[i];
                            }
                        }
                        marge_c(ref ind_cng, ref ind_col, smallestindex);
                        if (saiteki_ck(ind_cng) <= 20)
                        { sw20 = true; }
                        break;

                }
            } while (saiteki_ck(ind_cng) > 20 && !sw20);
            // Last phase: the runs are expanded back over the blocks in order. Run i repaints the
            // next ind_col[i] blocks in its colour.
            int count = 0;
            for (int i = 0; i < ind_cng.Count; i++)
            {
                for (int j = 0; j < ind_col[i]; j++)
                {
                    Color[][] col2 = o_pix[count];
                    List<Color[]> col3 = new List<Color[]>();
                    col3.AddRange(col2);
                    // fill_attr changes the row arrays themselves, so the block in o_pix is
                    // already repainted before the new outer array is stored.
                    fill_attr(ref col3, ind_cng[i]);
                    Color[][] col4 = col3.ToArray();
                    o_pix[count] = col4;
                    count++;
                }
            }
        }
        /// <summary>
        /// Splits the rows into bands at rows whose first pixel is (3,3,3,3), and each band into
        /// blocks at (2,2,2,2) pixels. Each block is reduced to one colour. Marker rows and columns
        /// take no space in the output.
        /// </summary>
        private void attr_exec(List<Color[]> y_lst, BitmapPlus bmpR, bool lim_a)
        {//k_lstにまとめる
            List<Color[]> k_lst = new List<Color[]>();
            int y_templ = 0;//画面のどこの行から書くか
            // y_temp is the output x where the current block starts, x_temp2 where it ends, and ks
            // and sly the source x of the current and next block. beltc is the first source row of
            // the band.
            int y_temp = 0;
            int ks = 0;
            int x_temp2 = 0;//ｘ
            int y_temp2 = 0;//ｙ
            int beltc = 0;
            bool swc = false;
            int slx = 0;
            int sly = 0;
            List<Color> ckc = new List<Color>();
            List<Color[][]> o_pix = new List<Color[][]>();
            while (y_templ < y_lst.Count)//ｙからの最終(ラスター)行
            {
                if (beltc >= y_lst.Count - 1)
                {//ｙが下限に達した場合
                    break;
                }
                for (int yt = beltc; yt < y_lst.Count; yt++)
                {//ｙからスタートする
                    Color[] colback = y_lst[yt];
                    List<Color> col = new List<Color>();
                    // Reaching a band-ending row, or the last row, closes the block gathered from
                    // rows beltc..yt-1. The last row is never scanned for pixels.
                    if (colback[0] == Color.FromArgb(3, 3, 3, 3) || yt == y_lst.Count - 1)
                    {
                        if (k_lst.Count == 0)//配列が０の場合
                        {
                            break;
                        }
                        // attr_ary picks the block's colour and repaints the gathered rows in
                        // place.
                        ckc.Add(attr_ary(ref k_lst));
                        // Without lim_a, the block is drawn at once, with its height counting only
                        // the rows gathered.
                        if (!lim_a)
                        { draw_bmp_attr(y_temp, y_templ, x_temp2, yt - beltc + y_templ, k_lst.ToArray(), bmpR); }
                        else
                        {
                            o_pix.Add(k_lst.ToArray());
                        }
                        // The next block starts where this one ended, both in output x and in
                        // source x.
                        y_temp2 = yt - beltc + y_templ;
                        y_temp = x_temp2;
                        ks = sly;
                        k_lst.Clear();
                        // If the block did not reach the row end, the band is scanned again from
                        // beltc for the next block.
                        if (!swc)
                        {
                            break;
                        }
                        // Once the band's last block is done, the band is drawn as a unit when
                        // lim_a is set. Output y then moves to the band's bottom, and the marker
                        // row is skipped.
                        if (lim_a)
                        {
                            draw_bmp_attr2(o_pix, ckc, bmpR, y_templ);
                            o_pix.Clear();
                        }
                        ckc.Clear();
                        y_templ = y_temp2;
                        y_temp = 0;
                        swc = false;
                        beltc = yt + 1;
                        ks = 0;
                        break;
                    }
                    // Gathers one row's pixels for the current block, from ks up to the next
                    // column marker or the row's end.
                    for (int xt = ks; xt < colback.Length; xt++)
                    {
                        col.Add(colback[xt]);
                        if (colback[xt] == Color.FromArgb(2, 2, 2, 2) || xt == colback.Length - 1)
                        {//属性遷移と終了ｘ座標属性値代入
                            // The pixel that ended the scan is dropped, whether it is the marker
                            // or the row's final pixel.
                            col.RemoveAt(col.Count - 1);
                            k_lst.Add(col.ToArray());
                            // The block's output end is its start plus its width. For example,
                            // ks=3 and a marker at xt=7 with y_temp=10 give x_temp2=14 and a next
                            // source x of 8.
                            x_temp2 = xt - ks + y_temp;
                            sly = xt + 1;
                            col.Clear();
                            if (xt == colback.Length - 1)
                            { swc = true; }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Chooses the block's colour by pixel count, preferring any colour that is not black. It
        /// repaints the block's non-black pixels with that colour and returns it. The block needs
        /// at least one non-marker pixel.
        /// </summary>
        private Color attr_ary(ref List<Color[]> ary)
        {
            Color[][] all_c = new Color[ary.Count][];
            byte[][] all_b = new byte[ary.Count][];
            for (int y = 0; y < ary.Count; y++)
            {
                // The row is copied, so marking counted duplicates does not change the caller's
                // pixels.
                Color[] col2 = ary[y].ToArray();
                all_c[y] = new Color[col2.Length];
                all_b[y] = new byte[col2.Length];
                for (int x = 0; x < col2.Length; x++)
                {
                    all_c[y][x] = col2[x];
                    // all_b[y][x] becomes the count of that colour in the row, held on its first
                    // occurrence. Later copies are overwritten with the marker and their count set
                    // to 0. Counts are bytes, so past 255 they wrap unless arithmetic is checked.
                    all_b[y][x] = 1;//各々の色数を1で初期化
                    for (int xre = x + 1; xre < col2.Length; xre++)
                    {
                        if (all_c[y][x] == Color.FromArgb(1, 1, 1, 1))
                        {//null判定=ignore
                            all_b[y][x] = 0;//null判定を0に
                            break;
                        }
                        if (all_c[y][x] == col2[xre])
                        {//色数のカウント
                            all_b[y][x]++;
                            col2[xre] = Color.FromArgb(1, 1, 1, 1);//二度と検死されないよう潰す
                        }
                    }
                }
            }//色数のカウントループ----
             //色数によるソートループ
            List<Color> ck_col = new List<Color>();
            List<byte> ck_byt = new List<byte>();
            // Row counts are then added up across rows into one entry per colour.
            sum_add(all_c, all_b, ref ck_col, ref ck_byt);
            List<Color> exe_col = new List<Color>();
            List<byte> exe_byt = new List<byte>();
            // This gives the colours sorted by count, highest first.
            bobble_s(ck_col.ToArray(), ck_byt.ToArray(), ref exe_col,ref exe_byt);
            // Walks down the sorted list until a colour with any non-zero RGB channel is found. If
            // every colour is black, the last one in the list is used.
            Color outcol = exe_col[0];
            //黒以外を優先
            for (int i = 1; i < exe_col.Count; i++)
            {
                if (outcol.R != 0 || outcol.G != 0 || outcol.B != 0 )
                {
                    break;
                }
                outcol = exe_col[i];
            }

            // The block's non-black pixels take the chosen colour, and black pixels stay black.
            fill_attr(ref ary, outcol);
            return outcol;
        }
        /// <summary>
        /// Turns per-row counts into totals for the whole block. Each new colour is added once, and
        /// every other cell holding it has its count added and is then wiped to the marker.
        /// </summary>
        private void sum_add(Color[][] all_c, byte[][] all_b, ref List<Color> ck_col, ref List<byte> ck_byt)
        {//配列の同色を合算する
            for (int y = 0; y < all_c.Length; y++)
            {
                for (int x = 0; x < all_c[y].Length; x++)
                {
                    if (all_c[y][x] == Color.FromArgb(1, 1, 1, 1))
                    { continue; }//破棄判定
                    for (int i = 1; i < ck_col.Count - 1; i++)
                    {
                        if (ck_col[i - 1] == all_c[y][x])
                        {
                            continue;
                        }
                    }
                    // Because every later cell of this colour was wiped, the outer loop skips
                    // those cells, and each colour appears only once in the list. For example,
                    // rows [R,R,G] and [G,R] give R:3 and G:2.
                    ck_col.Add(all_c[y][x]);
                    ck_byt.Add(all_b[y][x]);
                    for (int xr = 0; xr < all_c.Length; xr++)
                    {
                        for (int yr = 0; yr < all_c[xr].Length; yr++)
                        {
                            if (y == xr && x == yr)
                            {//探索が自分自身でない
                                continue;
                            }
                            // Only cells that still hold a count and are not wiped are added. The
                            // caller's all_c and all_b are changed in place.
                            if (all_b[xr][yr] != 0 && all_c[xr][yr] != Color.FromArgb(1, 1, 1, 1) && ck_col[ck_col.Count - 1] == all_c[xr][yr])
                            {//ｋcolがのindexでなく値の場合は色判定して重複なら加算
                                ck_byt[ck_byt.Count - 1] += all_b[xr][yr];
                                all_b[xr][yr] = 0;
                                all_c[xr][yr] = Color.FromArgb(1, 1, 1, 1);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sorts colours by count, highest first, by repeatedly taking the largest remaining entry.
        /// The input arrays are copied into lists, so they are not changed.
        /// </summary>
        private void bobble_s(Color[] o_ck_col, byte[] o_ck_byt,ref List<Color> exe_col, ref List<byte> exe_byt)
        {
            List<Color> ck_col = new List<Color>();
            ck_col.AddRange(o_ck_col);
            List<byte> ck_byt = new List<byte>();
            ck_byt.AddRange(o_ck_byt);
            while (ck_col.Count > 0)
            {
                byte max = ck_byt[0];
                int ind = 0;
                for (int j = 1; j < ck_col.Count; j++)
                {
                    // The comparison is strict, so among equal counts the earliest entry comes
                    // first.
                    if (max < ck_byt[j])
                    {
                        max = ck_byt[j];
                        ind = j;
                    }
                }
                exe_col.Add(ck_col[ind]);
                exe_byt.Add(ck_byt[ind]);
                ck_col.RemoveAt(ind);
                ck_byt.RemoveAt(ind);
            }
        }
        /// <summary>
        /// Replaces every pixel whose R, G and B are not all zero with col. Pixels with zero RGB,
        /// at any alpha, are kept.
        /// </summary>
        private void fill_attr(ref List<Color[]> ary, Color col)
        {
            for (int h = 0; h < ary.Count; h++)
            {
                Color[] col2 = new Color[ary[h].Length];
                // col2 is the caller's row array itself, so the rows are changed in place for
                // anyone else holding them.
                col2 = ary[h];
                for (int i = 0; i < col2.Length; i++)
                {
                    if (col2[i].R == 0 && col2[i].G == 0 && col2[i].B == 0)
                    {
                        continue;
                    }
                    else
                    {
                        col2[i] = col;
                    }
                }
                ary[h] = col2;
            }
        }
        /// <summary>
        /// Maps 64→0, 0→64 and 128→64. Any other value gives 255.
        /// </summary>
        private byte chng_b_gry(byte org)
        {//グレースケールを2値化に変換(128,64,0→64,0,64)
            switch (org)
            {
                case 64:
                    return 0;
                case 0:
                    return 64;
                case 128:
                    return 64;
            }
            return 255;
        }
        /// <summary>
        /// Returns flags {B, R, G} for a colour index 0–7. Bit 1 of the index sets B, bit 2 sets R
        /// and bit 0 sets G, so index 5 gives {0,1,1}. Any other index throws.
        /// </summary>
        private int[] sel_add_col(int ck_col)
        {
            byte[] BB = new byte[] { 0, 0, 1, 1, 0, 0, 1, 1 };
            byte[] RR = new byte[] { 0, 0, 0, 0, 1, 1, 1, 1 };
            byte[] GG = new byte[] { 0, 1, 0, 1, 0, 1, 0, 1 };
            return new int[] { BB[ck_col], RR[ck_col], GG[ck_col] };
        }
        /// <summary>
        /// Quantises each channel whose flag from sel_add_col is set into a pair of bytes. Channels
        /// that are not set, or that match no zone, stay {0,0}.
        /// </summary>
        private byte[][] col_set_til_80mk2(int ck_col, byte[] col, int til_p, int depth, bool rev, int rev3)
        {//パレット中の三原色の情報を出す
            // depth is always overwritten to 1. That gives dt2=2, dt21=3 and a half-step th of
            // about 42.67.
            depth = 1;
            byte[][] re = new byte[][] { new byte[2], new byte[2], new byte[2] };//返り値の情報
            int[] pl = sel_add_col(ck_col);//変更のある色を判定
            int dt2 = depth * 2;
            int dt21 = dt2 + 1;
            float th = 256f / dt21 / 2f;
            for (int i = 0; i < 3; i++)
            {//データを変更する場合
                if (pl[i] != 0)
                {
                    for (int j = dt2; j >= 0; j--)
                    {
                        // Zones run from 256/3·j+th, exclusive, to 256/3·(j+1)+th. For j=2 that is
                        // about 214–255, for j=1 about 129–213, and for j=0 about 43–128. Values
                        // of 42 or less match no zone.
                        if (col[i] > (256f / dt21 * j + th) && col[i] <= (256f / dt21 * (j + 1) + th))
                        {//判定ゾーンかどうか判定
                            if (j % 2 == 1)
                            {//1,3,5・・・の時の判定
                                // In the middle zone, values above about 170.67 (171–213) call
                                // pat_ck with rev. Values of 129–170 call it with rev inverted.
                                if (col[i] > (256f / dt21 * j + th * 2f) && (col[i] <= (256f / dt21 * (j + 1) + th)))
                                { re[i] = pat_ck(til_p, dt2, j, rev, -1, 1); break; }
                                else
                                {//ここからj%2=1の時の凸凹設定
                                    re[i] = pat_ck(til_p, dt2, j, !rev, -1, 1);
                                    break;
                                }
                            }
                            else//偶数の判定
                            {
                                // Even zones give a flat pair of 128·j. j=2 gives 256, clamped to
                                // 255, so 214–255 becomes {255,255}, and j=0 makes 43–128 {0,0}.
                                int reri = (int)(256f / dt2 * j);
                                if (reri > 255)
                                {
                                    reri = 255;
                                }
                                re[i][0] = re[i][1] = (byte)reri;
                                break;
                            }
                        }
                    }
                }
            }
            return re;
        }
    }
}
