/*
 * Turns one source colour into a pair of output pixels. Each pixel is held as three channel bytes:
 * first index 0 red, 1 green, 2 blue; second index pixel 0 or 1. col_get quantizes the channels
 * with col_set_til, then rewrites the pair according to the tile option in b_til_p[1], using
 * til_60 or the option-80 helpers together with set_orange, set_green or set_green80. Those
 * helpers alternate between two pure colours, judged against the pair and codes left by the
 * previous call. State moves between calls in para2 and para1: para2[1] holds the last work pair
 * and para1 holds the previous and current per-pixel codes, so calls must come in sequence. Dark
 * pixels get a marker in blk, and some channel combinations raise the ckflagok field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _88grap
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// For pixels that orange_ry marked with code 2, writes pure green (0,255,0) or pure blue
        /// (0,0,255) into o_col in place. Pixel 0 is judged against pixel 1 of the previous pair bk
        /// and pixel 1 against pixel 0 of this pair, so marked neighbours alternate. The returned
        /// flags say which pixels this method set.
        /// </summary>
        private bool[] set_green(ref byte[][] o_col, int[] ck_org, byte[][] bk, int tp_c, bool[] cb_col, int[][] b_bk_org_pix)
        {
            // Element 0 is read as the previous pair's codes and element 1 as this pair's codes;
            // 129 written into element 1 marks a pixel set here, and it lands in the caller's
            // array.
            int[] bk_org = b_bk_org_pix[0];
            int[] pix_org = b_bk_org_pix[1];
            bool[] done = new bool[2];
            if (ck_org[0] == 2)
            {
                // A green neighbour that carries code 129 turns this pixel blue, and a blue one
                // with 129 turns it green. Without such a neighbour, tp_c 0 gives green and any
                // other tp_c gives blue.
                if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] == 0 && bk_org[1] == 129)
                {
                    o_col[0][0] = o_col[1][0] = 0;
                    o_col[2][0] = byte.MaxValue;
                }
                else if (bk[0][1] == 0 && bk[1][1] == 0 && bk[2][1] != 0 && bk_org[1] == 129)
                {
                    o_col[1][0] = byte.MaxValue;
                    o_col[0][0] = o_col[2][0] = 0;
                }
                else if (tp_c == 0)
                {
                    o_col[1][0] = byte.MaxValue;
                    o_col[0][0] = o_col[2][0] = 0;
                }
                else
                {
                    o_col[0][0] = o_col[1][0] = 0;
                    o_col[2][0] = byte.MaxValue;
                }
                // Recording 129 lets the pixel-1 test below, and the next call through bk_org,
                // recognise this pixel as set here.
                pix_org[0] = 129;
                done[0] = true;
            }
            if (ck_org[1] == 2)
            {
                // Pixel 1 uses the same rule keyed on pixel 0. If pixel 0 was not marked,
                // pix_org[0] holds whatever code an earlier step left, and the neighbour rule
                // applies only when that is 129.
                if (o_col[0][0] == 0 && o_col[1][0] != 0 && o_col[2][0] == 0 && pix_org[0] == 129)
                {
                    o_col[0][1] = o_col[1][1] = 0;
                    o_col[2][1] = byte.MaxValue;
                }
                else if (o_col[0][0] == 0 && o_col[1][0] == 0 && o_col[2][0] != 0 && pix_org[0] == 129)
                {
                    o_col[1][1] = byte.MaxValue;
                    o_col[0][1] = o_col[2][1] = 0;
                }
                else if (tp_c == 0)
                {
                    o_col[1][1] = byte.MaxValue;
                    o_col[0][1] = o_col[2][1] = 0;
                }
                else
                {
                    o_col[0][1] = o_col[1][1] = 0;
                    o_col[2][1] = byte.MaxValue;
                }
                pix_org[1] = 129;
                done[1] = true;
            }
            // Channels switched off in cb_col (0 red, 1 green, 2 blue) are cleared last in both
            // pixels, including pixels no branch above touched.
            for (int i = 0; i < 2; i++)
            {
                if (!cb_col[0])
                {
                    o_col[0][i] = 0;
                }
                if (!cb_col[1])
                {
                    o_col[1][i] = 0;
                }
                if (!cb_col[2])
                {
                    o_col[2][i] = 0;
                }
            }
            return done;
        }
        /// <summary>
        /// Variant of set_green for tile options 0 to 8, with pc80 being the option. Option 5 first
        /// alternates marked pixels between cyan-like and black or magenta. Every option except 1
        /// then runs a green/black block. So with option 5 both blocks run, and the second reads
        /// and may overwrite what the first wrote. Option 1 only masks channels and returns false
        /// flags.
        /// </summary>
        private bool[] set_green80(ref byte[][] o_col, int[] ck_org, byte[][] bk, int tp_c, bool[] cb_col, int pc80, int[][] b_bk_org_pix)
        {
            int[] bk_org = b_bk_org_pix[0];
            int[] pix_org = b_bk_org_pix[1];
            bool[] done = new bool[2];
            // Block for option 5 only; it still falls through into the block below because 5 is
            // not 1.
            if (pc80 == 5)
            {
                if (ck_org[0] == 2)
                {
                    // A cyan neighbour with code 129 clears only red and blue, leaving green as
                    // earlier steps left it. A black neighbour with 129, or tp_c 0, gives cyan
                    // (0,255,255); otherwise the pixel becomes black.
                    if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] != 0 && bk_org[1] == 129)
                    {
                        o_col[0][0] = o_col[2][0] = 0;
                    }
                    else if (bk[0][1] == 0 && bk[1][1] == 0 && bk[2][1] == 0 && bk_org[1] == 129)
                    {
                        o_col[0][0] = 0;
                        o_col[1][0] = o_col[2][0] = byte.MaxValue;
                    }
                    else if (tp_c == 0)
                    {
                        o_col[0][0] = 0;
                        o_col[1][0] = o_col[2][0] = byte.MaxValue;
                    }
                    else
                    {
                        o_col[0][0] = o_col[1][0] = o_col[2][0] = 0;
                    }
                    pix_org[0] = 129;
                    done[0] = true;
                }
                if (ck_org[1] == 2)
                {
                    // Pixel 1 is keyed on pixel 0. Cyan-like keeps green with red and blue
                    // cleared. Black or tp_c 0 gives magenta (255,0,255); anything else gives
                    // black.
                    if (o_col[0][0] == 0 && o_col[1][0] != 0 && o_col[2][0] != 0 && pix_org[0] == 129)
                    {
                        o_col[0][1] = o_col[2][1] = 0;
                    }
                    else if (o_col[0][0] == 0 && o_col[1][0] == 0 && o_col[2][0] == 0 && pix_org[0] == 129)
                    {
                        o_col[1][1] = 0;
                        o_col[0][1] = o_col[2][1] = byte.MaxValue;
                    }
                    else if (tp_c == 0)
                    {
                        o_col[1][1] = 0;
                        o_col[0][1] = o_col[2][1] = byte.MaxValue;
                    }
                    else
                    {
                        o_col[0][1] = o_col[1][1] = o_col[2][1] = 0;
                    }
                    done[1] = true;
                    pix_org[1] = 129;
                }
            }
            // Runs after the block above for every option but 1.
            if (pc80 != 1)
            {
                if (ck_org[0] == 2)
                {
                    // A green neighbour with code 129 clears red and blue and keeps green as it
                    // stands. A black neighbour with 129, or tp_c 0, gives pure green; otherwise
                    // black.
                    if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] == 0 && bk_org[1] == 129)
                    {
                        o_col[0][0] = o_col[2][0] = 0;
                    }
                    else if (bk[0][1] == 0 && bk[1][1] == 0 && bk[2][1] == 0 && bk_org[1] == 129)
                    {
                        o_col[1][0] = byte.MaxValue;
                        o_col[0][0] = o_col[2][0] = 0;
                    }
                    else if (tp_c == 0)
                    {
                        o_col[1][0] = byte.MaxValue;
                        o_col[0][0] = o_col[2][0] = 0;
                    }
                    else
                    {
                        o_col[0][0] = o_col[1][0] = o_col[2][0] = 0;
                    }
                    done[0] = true;
                    pix_org[0] = 129;
                }
                if (ck_org[1] == 2)
                {
                    // Example: tp_c 1 and no marked neighbour make pixel 0 black with pix_org[0]
                    // 129. Pixel 1 then meets the black-neighbour case and turns green, so the
                    // pair reads black, green.
                    if (o_col[0][0] == 0 && o_col[1][0] != 0 && o_col[2][0] == 0 && pix_org[0] == 129)
                    {
                        o_col[0][1] = o_col[2][1] = 0;
                    }
                    else if (o_col[0][0] == 0 && o_col[1][0] == 0 && o_col[2][0] == 0 && pix_org[0] == 129)
                    {
                        o_col[1][1] = byte.MaxValue;
                        o_col[2][1] = o_col[0][1] = 0;
                    }
                    else if (tp_c == 0)
                    {
                        o_col[1][1] = byte.MaxValue;
                        o_col[0][1] = o_col[2][1] = 0;
                    }
                    else
                    {
                        o_col[0][1] = o_col[1][1] = o_col[2][1] = 0;
                    }
                    done[1] = true;
                    pix_org[1] = 129;
                }
            }
            // As in set_green, disabled channels are cleared after all branches, so no branch can
            // bring them back.
            for (int i = 0; i < 2; i++)
            {
                if (!cb_col[0])
                {
                    o_col[0][i] = 0;
                }
                if (!cb_col[1])
                {
                    o_col[1][i] = 0;
                }
                if (!cb_col[2])
                {
                    o_col[2][i] = 0;
                }
            }
            return done;
        }
        /// <summary>
        /// For pixels orange_ry marked with code 1, alternates between pure red (255,0,0) and
        /// yellow (255,255,0), using code 128 where set_green uses 129. A red neighbour with 128
        /// gives yellow and a yellow one gives red. Otherwise tp_c 0 gives red and any other tp_c
        /// gives yellow.
        /// </summary>
        private bool[] set_orange(ref byte[][] o_col, int[] ck_org, byte[][] bk, int tp_c, bool[] cb_col, int[][] b_bk_org_pix)
        {
            int[] bk_org = b_bk_org_pix[0];
            int[] pix_org = b_bk_org_pix[1];
            bool[] done = new bool[2];
            if (ck_org[0] == 1)
            {
                if (bk[0][1] != 0 && bk[1][1] == 0 && bk[2][1] == 0 && bk_org[1] == 128)
                {
                    o_col[0][0] = o_col[1][0] = byte.MaxValue;
                    o_col[2][0] = 0;
                }
                else if (bk[0][1] != 0 && bk[1][1] != 0 && bk[2][1] == 0 && bk_org[1] == 128)
                {
                    o_col[0][0] = byte.MaxValue;
                    o_col[1][0] = o_col[2][0] = 0;
                }
                else if (tp_c == 0)
                {
                    o_col[0][0] = byte.MaxValue;
                    o_col[1][0] = o_col[2][0] = 0;
                }
                else
                {
                    o_col[0][0] = o_col[1][0] = byte.MaxValue;
                    o_col[2][0] = 0;
                }
                pix_org[0] = 128;
                done[0] = true;
            }
            // Example: tp_c 0 and no marked neighbour make pixel 0 red with code 128. Pixel 1 then
            // sees a red neighbour marked 128 and turns yellow.
            if (ck_org[1] == 1)
            {
                if (o_col[0][0] != 0 && o_col[1][0] == 0 && o_col[2][0] == 0 && pix_org[0] == 128)
                {
                    o_col[0][1] = o_col[1][1] = byte.MaxValue;
                    o_col[2][1] = 0;
                }
                else if (o_col[0][0] != 0 && o_col[1][0] != 0 && o_col[2][0] == 0 && pix_org[0] == 128)
                {
                    o_col[0][1] = byte.MaxValue;
                    o_col[1][1] = o_col[2][1] = 0;
                }
                else if (tp_c == 0)
                {
                    o_col[0][1] = byte.MaxValue;
                    o_col[1][1] = o_col[2][1] = 0;
                }
                else
                {
                    o_col[0][1] = o_col[1][1] = byte.MaxValue;
                    o_col[2][1] = 0;
                }
                pix_org[1] = 128;
                done[1] = true;
            }
            for (int i = 0; i < 2; i++)
            {
                if (!cb_col[0])
                {
                    o_col[0][i] = 0;
                }
                if (!cb_col[1])
                {
                    o_col[1][i] = 0;
                }
                if (!cb_col[2])
                {
                    o_col[2][i] = 0;
                }
            }
            return done;
        }
        /// <summary>
        /// Moves the current codes into bk_codes and clears codes, then rewrites pixels of work
        /// whose colour in o_col has blue plus red and/or green. Red, green and blue together
        /// become yellow with code 7. Red with blue (code 3) or green with blue (code 5) becomes
        /// that red or green channel alone, or blue alone. Other pixels keep their colour and code
        /// 0.
        /// </summary>
        private bool[] til_60(ref byte[][] work, int tp_c, byte[][] o_col, int[] bk_codes, int[] codes)
        {
            bk_codes[0] = codes[0];
            bk_codes[1] = codes[1];
            codes[0] = codes[1] = 0;
            bool[] done = new bool[2];
            for (int i = 0; i < 2; i++)
            {
                // The test reads o_col, the copy taken before this call, so changes already made
                // to work do not steer the choice.
                if (o_col[2][i] == 0 || (o_col[0][i] == 0 && o_col[1][i] == 0))
                {
                    continue;
                }
                if (o_col[0][i] != 0 && o_col[1][i] != 0)
                {
                    work[0][i] = work[1][i] = byte.MaxValue;
                    work[2][i] = 0;
                    codes[i] = 7;
                }
                else
                {
                    int c = 0;
                    codes[i] = 3;
                    if (o_col[1][i] != 0)
                    {
                        c = 1;
                        codes[i] = 5;
                    }
                    // All three channels are cleared first, so only the chosen channel ends at
                    // 255.
                    work[0][i] = work[1][i] = work[2][i] = 0;
                    // Example: tp_c 0 with both pixels red-and-blue gives pixel 0 red (0+0 even)
                    // and pixel 1 blue (0+1 odd); tp_c 1 swaps the two.
                    if ((tp_c + i) % 2 == 0)
                    {
                        work[c][i] = byte.MaxValue;
                    }
                    else
                    {
                        work[2][i] = byte.MaxValue;
                    }
                }
                done[i] = true;
            }
            return done;
        }
        /// <summary>
        /// Turns each pixel that is zero in all three channels into pure blue with code 1; other
        /// pixels keep colour and code.
        /// </summary>
        private void til_60_black(ref byte[][] col_pix, int[] codes)
        {
            for (int i = 0; i < 2; i++)
            {
                if (col_pix[0][i] == 0 && col_pix[1][i] == 0 && col_pix[2][i] == 0)
                {
                    col_pix[2][i] = byte.MaxValue;
                    codes[i] = 1;
                }
            }
        }
        /// <summary>
        /// Sorts the source colour into code 1, code 2 or code 0 and returns it for both pixels.
        /// Code 1 is strong red, green near half the red, little blue; code 2 is little red and
        /// blue, green near 128. With n 7 the step is 256/7, about 36.6. (255,128,0) gives 1: red
        /// is at least 182.9, blue is under 36.6 and |128-127.5| is 0.5. (0,128,0) gives 2.
        /// </summary>
        private int[] orange_ry(int n, byte[] rgb, int tp_c, int depth, bool rev, int x_phase)
        {
            float step = 256.0f / n;
            int ck = 0;
            if (rgb[0] >= 256.0f - step * 2.0f && rgb[2] < step && Math.Abs(rgb[1] - rgb[0] / 2.0f) <= step)
            {
                ck = 1;
            }
            else if (rgb[0] < step && rgb[2] < step && Math.Abs(rgb[1] - 128.0f) <= step)
            {
                ck = 2;
            }
            return new int[] { ck, ck };
        }
        /// <summary>
        /// Flips the caller's flag through the ref parameter.
        /// </summary>
        private void rev_cng(ref bool rev)
        {
            rev = !rev;
        }
        /// <summary>
        /// Quantizes one source colour bmpCol into the channel bytes of a two-pixel pair in col_pix
        /// and returns til_col as filled by col_set_til. b_til_p holds the phase tp_c at 0 and the
        /// tile option at 1, plus further values for helpers. cb_col 0 to 2 enable red, green and
        /// blue, and cb_col[4] is passed on as cb_opt. para2[1] must hold the previous call's work
        /// pair, and both para2 entries are replaced on return.
        /// </summary>
        private byte[][] col_get(ref byte[][] col_pix, bool[] cb_col, Color bmpCol, int[] b_til_p, ref int[][] para1, ref byte[][][] para2, int[] depth, ref Color[] blk)
        {
            // col_set_til fills the row of each enabled channel; in the gray path only row 0 is
            // filled.
            byte[][] til_col = new byte[][]
            {
                new byte[2],
                new byte[2],
                new byte[2]
            };
            // Replaced below by copies of col_pix; in the gray path it stays all zero, and that is
            // what para2[1] holds for the next call.
            byte[][] work = new byte[][]
            {
                new byte[2],
                new byte[2],
                new byte[2]
            };
            int til_opt = b_til_p[1];
            int tp_c = b_til_p[0];
            bool cb_opt = cb_col[4];
            bool gray = pset_gray;
            // Arithmetic written directly in this block throws OverflowException instead of
            // wrapping; it does not extend into called methods.
            checked
            {
                if (!gray)
                {
                    int[] lv_r = new int[]
                    {
                        0,
                        0
                    };
                    int[] lv_g = new int[]
                    {
                        0,
                        0
                    };
                    int[] lv_b = new int[]
                    {
                        0,
                        0
                    };
                    // A disabled channel keeps the array the caller passed in col_pix, and that
                    // array is later copied into work and o_col like the others.
                    if (cb_col[0])
                    {
                        col_pix[0] = col_set_til(ref til_col[0], bmpCol.R, tp_c, depth[0], cb_opt, ref lv_r);
                    }
                    if (cb_col[1])
                    {
                        col_pix[1] = col_set_til(ref til_col[1], bmpCol.G, tp_c, depth[0], cb_opt, ref lv_g);
                    }
                    if (cb_col[2])
                    {
                        col_pix[2] = col_set_til(ref til_col[2], bmpCol.B, tp_c, depth[0], cb_opt, ref lv_b);
                    }
                    // At depth 2, col_64_ck first folds the levels: all three between 48 and 101
                    // become 64, anything else 0. So lv_r of 64 means all three levels were in
                    // that band.
                    if (depth[0] == 2)
                    {
                        col_64_ck(ref lv_r, ref lv_g, ref lv_b);
                        for (int i = 0; i < 2; i++)
                        {
                            // A pixel quantized to black or to gray 128 becomes gray 64 when the
                            // levels agree. A black pixel also becomes gray 64 when every source
                            // channel lies between 32 and 127, e.g. (60,40,100).
                            if (lv_r[i] == 64 && ((col_pix[0][i] == 0 && col_pix[1][i] == 0 && col_pix[2][i] == 0) || (col_pix[0][i] == 128 && col_pix[1][i] == 128 && col_pix[2][i] == 128)))
                            {
                                col_pix[0][i] = col_pix[1][i] = col_pix[2][i] = 64;
                            }
                            else if (col_pix[0][i] == 0 && col_pix[1][i] == 0 && col_pix[2][i] == 0 && bmpCol.R < 128 && bmpCol.G < 128 && bmpCol.B < 128 && bmpCol.R > 31 && bmpCol.G > 31 && bmpCol.B > 31)
                            {
                                col_pix[0][i] = col_pix[1][i] = col_pix[2][i] = 64;
                            }
                        }
                    }
                    // blk gets a marker colour (alpha and channels all 10) for black pixels. With
                    // pset_half_b it also gets the marker for gray-64 pixels whose source channels
                    // are all at most 64. Other blk entries keep what the caller passed.
                    if (bmpCol.R <= 127 && bmpCol.G <= 127 && bmpCol.B <= 127)
                    {
                        if (pset_half_b && bmpCol.R <= 64 && bmpCol.G <= 64 && bmpCol.B <= 64)
                        {
                            if (col_pix[0][0] == 64 && col_pix[1][0] == 64 && col_pix[2][0] == 64)
                            {
                                blk[0] = Color.FromArgb(10, 10, 10, 10);
                            }
                            if (col_pix[0][1] == 64 && col_pix[1][1] == 64 && col_pix[2][1] == 64)
                            {
                                blk[1] = Color.FromArgb(10, 10, 10, 10);
                            }
                        }
                        if (col_pix[0][0] == 0 && col_pix[1][0] == 0 && col_pix[2][0] == 0)
                        {
                            blk[0] = Color.FromArgb(10, 10, 10, 10);
                        }
                        if (col_pix[0][1] == 0 && col_pix[1][1] == 0 && col_pix[2][1] == 0)
                        {
                            blk[1] = Color.FromArgb(10, 10, 10, 10);
                        }
                    }
                    // work and o_col get separate copies, so helpers can rewrite work while still
                    // reading the quantized colours in o_col.
                    for (int i = 0; i < 3; i++)
                    {
                        work[i] = new byte[]
                        {
                            col_pix[i][0],
                            col_pix[i][1]
                        };
                    }
                    byte[][] o_col = new byte[3][];
                    for (int i = 0; i < 3; i++)
                    {
                        o_col[i] = new byte[]
                        {
                            work[i][0],
                            work[i][1]
                        };
                    }
                    // Option 100: til_60 reduces blue mixtures, then set_orange and set_green
                    // handle colours that orange_ry marked, against para2[1] and the codes in
                    // para1.
                    if (til_opt == 100)
                    {
                        bool[][] flags = new bool[3][];
                        // til_60 shifts para1[1] into para1[0] before the set_ helpers read
                        // para1[0] as the previous pair's codes, so it must run first.
                        flags[0] = til_60(ref work, tp_c, o_col, para1[0], para1[1]);
                        int[] ck_org = orange_ry(7, new byte[]
                        {
                            bmpCol.R,
                            bmpCol.G,
                            bmpCol.B
                        }, tp_c, depth[0], cb_opt, b_til_p[3]);
                        flags[1] = set_orange(ref work, ck_org, para2[1], tp_c, cb_col, para1);
                        flags[2] = set_green(ref work, ck_org, para2[1], tp_c, cb_col, para1);
                        for (int i = 0; i < 2; i++)
                        {
                            // col_pix now refers to the work arrays themselves. til_60_black and
                            // the fill below therefore change work, and both para2 entries end up
                            // sharing those arrays.
                            col_pix = work;
                            til_60_black(ref col_pix, para1[1]);
                            // ckflagok is raised for a pixel with none of the channels, red and
                            // blue without green, green and blue without red, or all three.
                            if (col_pix[0][i] == 0 && col_pix[1][i] == 0 && col_pix[2][i] == 0)
                            {
                                this.ckflagok = true;
                            }
                            if (col_pix[0][i] != 0 && col_pix[1][i] == 0 && col_pix[2][i] != 0)
                            {
                                this.ckflagok = true;
                            }
                            if (col_pix[0][i] == 0 && col_pix[1][i] != 0 && col_pix[2][i] != 0)
                            {
                                this.ckflagok = true;
                            }
                            if (col_pix[0][i] != 0 && col_pix[1][i] != 0 && col_pix[2][i] != 0)
                            {
                                this.ckflagok = true;
                            }
                        }
                        // both becomes true when any one helper set both pixels of the pair.
                        bool both = false;
                        for (int i = 0; i < flags.Length; i++)
                        {
                            if (flags[i][0] && flags[i][1])
                            {
                                both = true;
                                break;
                            }
                        }
                        // With depth[1] 0, cb_opt off and some helper having set both pixels,
                        // pixel 1's colour is copied over pixel 0, so the pair shows a single
                        // colour.
                        if ((depth[1] == 0 && !cb_opt) & both)
                        {
                            col_pix[0][0] = col_pix[0][1];
                            col_pix[1][0] = col_pix[1][1];
                            col_pix[2][0] = col_pix[2][1];
                        }
                    }
                    else if (til_opt >= 0 && til_opt < 9)
                    {
                        // Options 0 to 8 use seven flag slots, one per helper in the order they
                        // run. Slots a helper does not fill get false pairs, so the both scan can
                        // read every slot.
                        bool[][] flags = new bool[7][];
                        // Option 1 uses til_whit80mk2 in place of the blue and cyan/magenta steps.
                        if (til_opt == 1)
                        {
                            flags[0] = til_whit80mk2(ref work, tp_c, para2[1], o_col, para1, b_til_p[2], b_til_p[3]);
                            flags[1] = flags[2] = new bool[]
                            {
                                false,
                                false
                            };
                        }
                        else
                        {
                            flags[0] = new bool[]
                            {
                                false,
                                false
                            };
                            flags[1] = til_blue80mk2(ref work, tp_c, para2[1], til_opt, o_col, para1);
                            flags[2] = cyan_magn_a(ref work, tp_c, para2[1], til_opt, o_col, para1);
                        }
                        // Even options 0 to 6 also pass through deny_blue80 before yellow80.
                        switch (til_opt)
                        {
                            case 0:
                            case 2:
                            case 4:
                            case 6:
                                deny_blue80(ref work, tp_c, para2[1]);
                                break;
                        }
                        flags[3] = yellow80(ref work, tp_c, para2[1], o_col, til_opt, para1);
                        int[] ck_org = new int[]
                        {
                            0,
                            0
                        };
                        // For option 1, ck_org stays zero for both pixels, so no pixel counts as
                        // marked for set_green80.
                        if (til_opt != 1)
                        {
                            ck_org = orange_ry(7, new byte[]
                            {
                                bmpCol.R,
                                bmpCol.G,
                                bmpCol.B
                            }, tp_c, depth[0], cb_opt, b_til_p[3]);
                        }
                        // Only option 6 applies set_orange; set_green80 runs for every option and
                        // branches inside on the option value.
                        if (til_opt == 6)
                        {
                            flags[4] = set_orange(ref work, ck_org, para2[1], tp_c, cb_col, para1);
                        }
                        else
                        {
                            flags[4] = new bool[]
                            {
                                false,
                                false
                            };
                        }
                        flags[5] = set_green80(ref work, ck_org, para2[1], tp_c, cb_col, til_opt, para1);
                        // white80 runs last and receives para1 by reference.
                        flags[6] = white80(ref work, tp_c, para2[1], til_opt, o_col, ref para1);
                        for (int i = 0; i < 2; i++)
                        {
                            // Each test exempts one option. A pixel ending with all channels, red
                            // and blue, green and blue, or blue alone raises ckflagok unless the
                            // option is 7, 3, 5 or 1 respectively.
                            if (til_opt != 7 && work[0][i] != 0 && work[1][i] != 0 && work[2][i] != 0)
                            {
                                this.ckflagok = true;
                            }
                            if (til_opt != 3 && work[0][i] != 0 && work[1][i] == 0 && work[2][i] != 0)
                            {
                                this.ckflagok = true;
                            }
                            if (til_opt != 5 && work[0][i] == 0 && work[1][i] != 0 && work[2][i] != 0)
                            {
                                this.ckflagok = true;
                            }
                            if (til_opt != 1 && work[0][i] == 0 && work[1][i] == 0 && work[2][i] != 0)
                            {
                                this.ckflagok = true;
                            }
                            // Values are copied element by element, so here col_pix keeps its own
                            // arrays, unlike option 100.
                            for (int j = 0; j < 3; j++)
                            {
                                col_pix[j][i] = work[j][i];
                            }
                        }
                        bool both = false;
                        for (int i = 0; i < flags.Length; i++)
                        {
                            if (flags[i][0] && flags[i][1])
                            {
                                both = true;
                                break;
                            }
                        }
                        if ((depth[1] == 0 && !cb_opt) & both)
                        {
                            col_pix[0][0] = col_pix[0][1];
                            col_pix[1][0] = col_pix[1][1];
                            col_pix[2][0] = col_pix[2][1];
                        }
                    }
                    else
                    {
                        // Other options leave the quantized pixels unchanged; at depth 1, any
                        // channel value other than 0 or 255 raises ckflagok.
                        for (int i = 0; i < 3; i++)
                        {
                            if (depth[0] == 1)
                            {
                                for (int j = 0; j < 2; j++)
                                {
                                    if (col_pix[i][j] != 0 && col_pix[i][j] != 255)
                                    {
                                        this.ckflagok = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Gray mode quantizes only the red component and uses the result for all three
                    // channels. The three col_pix entries therefore share one array, and a write
                    // to one channel shows in all.
                    int[] lv = new int[]
                    {
                        0,
                        0
                    };
                    byte[] gray_pix = col_set_til(ref til_col[0], bmpCol.R, tp_c, depth[0], cb_opt, ref lv);
                    col_pix[0] = col_pix[1] = col_pix[2] = gray_pix;
                    // blk is marked for a pixel quantized to 0 or 128.
                    if (gray_pix[0] == 0 || gray_pix[0] == 128)
                    {
                        blk[0] = Color.FromArgb(10, 10, 10, 10);
                    }
                    if (gray_pix[1] == 0 || gray_pix[1] == 128)
                    {
                        blk[1] = Color.FromArgb(10, 10, 10, 10);
                    }
                }
                // Stored for the next call, which reads para2[1] as the previous pair before this
                // line replaces it again.
                para2[0] = col_pix;
                para2[1] = work;
                return til_col;
            }
        }
        /// <summary>
        /// Per pixel, sets all three levels to 64 when each lies between 48 and 101, and to 0
        /// otherwise. Example: (60,70,90) gives 64s, while (60,70,110) or (30,70,90) gives 0s.
        /// </summary>
        private void col_64_ck(ref int[] o_col1, ref int[] o_col2, ref int[] o_col3)
        {
            for (int i = 0; i < 2; i++)
            {
                if (o_col1[i] < 102 && o_col2[i] < 102 && o_col3[i] < 102)
                {
                    if (o_col1[i] > 47 && o_col2[i] > 47 && o_col3[i] > 47)
                    {
                        o_col1[i] = o_col2[i] = o_col3[i] = 64;
                    }
                    else
                    {
                        o_col1[i] = o_col2[i] = o_col3[i] = 0;
                    }
                }
                else
                {
                    o_col1[i] = o_col2[i] = o_col3[i] = 0;
                }
            }
        }
    }
}
