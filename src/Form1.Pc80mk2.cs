/*
 * Turns a two-pixel unit of three-channel on/off input into output channel values, writing into
 * 3×2 jagged byte arrays indexed [channel][pixel] whose entries are 0 or byte.MaxValue. Each
 * method takes one class of lit input pixel: all three channels set, channels 0 and 1 set with 2
 * clear, or only channel 2 set. For each such pixel it picks an output so that touching pixels
 * differ. Pixel 0 is compared with the previous unit's second pixel in bk and with that pixel's
 * code in the first int array. Pixel 1 is compared with the pixel 0 result just written. Codes are
 * recorded in the second int array, and white80 then moves that array into the first slot so one
 * call's codes become the next call's background; the returned bools flag the handled pixels.
 */
using System.Windows.Forms;

namespace _88grap
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Replaces the three rows of o_ret with new zeroed two-entry arrays, so earlier contents
        /// are discarded and any channel not written below stays 0. x_lop_tilp (0 to 2) selects one
        /// of three fallback channel tables and third_lop (0 to 2) an entry in it. Other values
        /// match no case, so the pixel stays all zero. bk, col and b_org_col need three channel
        /// rows and two pixels each. The returned flags come from p80cyan_magn_1, which runs after
        /// the all-channel handling.
        /// </summary>
        private bool[] til_whit80mk2(ref byte[][] o_ret, int tp_c, byte[][] bk, byte[][] col, int[][] b_org_col, int third_lop, int x_lop_tilp)
        {
            // The first code array belongs to the previous unit and is only read. The second
            // receives this unit's codes and is the caller's own array, so the caller sees every
            // write made to it here.
            var bkPix = b_org_col[0];
            var orgPix = b_org_col[1];
            int x;
            // Fresh arrays rather than clearing in place, so o_ret[0][1] is still 0 when the pixel
            // 1 tests read it, and rows skipped by a fallback case stay 0.
            for (x = 0; x < 3; x++)
            {
                o_ret[x] = new byte[2];
            }

            // Every case runs the same background and neighbour tests and differs only in the
            // fallback table. Traced through the writes, third_lop 0, 1 and 2 light channel 2, 0,
            // 1 in case 0; channel 1, 2, 0 in case 1; and channel 0, 1, 2 in case 2. Pixel 1 gets
            // the same result as pixel 0.
            switch (x_lop_tilp)
            {
                case 0:
                    // Pixel 0 is handled only when all three input channels are set. If the
                    // previous unit's second pixel was a single channel and coded 7, the output
                    // moves one channel along: 0 to 1, 1 to 2, 2 to 0.
                    if (col[0][0] != 0 && col[1][0] != 0 && col[2][0] != 0)
                    {
                        if (bk[0][1] != 0 && bk[1][1] == 0 && bk[2][1] == 0 && bkPix[1] == 7)
                        {
                            orgPix[0] = 7;
                            o_ret[0][0] = 0;
                            o_ret[2][0] = 0;
                            o_ret[1][0] = byte.MaxValue;
                        }
                        else if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] == 0 && bkPix[1] == 7)
                        {
                            orgPix[0] = 7;
                            o_ret[0][0] = 0;
                            o_ret[1][0] = 0;
                            o_ret[2][0] = byte.MaxValue;
                        }
                        else if (bk[0][1] == 0 && bk[1][1] == 0 && bk[2][1] != 0 && bkPix[1] == 7)
                        {
                            orgPix[0] = 7;
                            o_ret[1][0] = 0;
                            o_ret[2][0] = 0;
                            o_ret[0][0] = byte.MaxValue;
                        }
                        else
                        {
                            // Reached when the previous pixel is not a single-channel, code-7
                            // pixel. Here third_lop alone picks the lit channel.
                            switch (third_lop)
                            {
                                case 0:
                                    orgPix[0] = 7;
                                    o_ret[0][0] = 0;
                                    o_ret[1][0] = 0;
                                    o_ret[2][0] = byte.MaxValue;
                                    break;
                                case 1:
                                    orgPix[0] = 7;
                                    o_ret[1][0] = 0;
                                    o_ret[2][0] = 0;
                                    o_ret[0][0] = byte.MaxValue;
                                    break;
                                case 2:
                                    orgPix[0] = 7;
                                    o_ret[0][0] = 0;
                                    o_ret[2][0] = 0;
                                    o_ret[1][0] = byte.MaxValue;
                                    break;
                            }

                            // The code is set again after the switch, so it is 7 even when
                            // third_lop matches no case and the pixel stays dark.
                            orgPix[0] = 7;
                        }
                    }

                    // Pixel 1 repeats the rotation, keyed on the pixel 0 output just written
                    // instead of bk. Because o_ret[0][1] is still 0 here, the second and third
                    // tests reduce to pixel 0 being only channel 1 or only channel 2. Example with
                    // case 0, third_lop 0 and no bk match: pixel 0 gets channel 2, pixel 1 then
                    // meets the third test and gets channel 0.
                    if (col[0][1] != 0 && col[1][1] != 0 && col[2][1] != 0)
                    {
                        // If pixel 0 was not all-channel, its output is still all zero. None of
                        // these tests match, and the third_lop table decides.
                        if (o_ret[0][0] != 0 && o_ret[1][0] == 0 && o_ret[2][0] == 0 && orgPix[0] == 7)
                        {
                            orgPix[1] = 7;
                            o_ret[0][1] = 0;
                            o_ret[2][1] = 0;
                            o_ret[1][1] = byte.MaxValue;
                        }
                        else if (o_ret[0][1] == 0 && o_ret[1][0] != 0 && o_ret[2][0] == 0 && orgPix[0] == 7)
                        {
                            orgPix[1] = 7;
                            o_ret[0][1] = 0;
                            o_ret[1][1] = 0;
                            o_ret[2][1] = byte.MaxValue;
                        }
                        else if (o_ret[0][1] == 0 && o_ret[1][0] == 0 && o_ret[2][0] != 0 && orgPix[0] == 7)
                        {
                            orgPix[1] = 7;
                            o_ret[1][1] = 0;
                            o_ret[2][1] = 0;
                            o_ret[0][1] = byte.MaxValue;
                        }
                        else
                        {
                            switch (third_lop)
                            {
                                case 0:
                                    orgPix[1] = 7;
                                    o_ret[0][1] = 0;
                                    o_ret[1][1] = 0;
                                    o_ret[2][1] = byte.MaxValue;
                                    break;
                                case 1:
                                    orgPix[1] = 7;
                                    o_ret[1][1] = 0;
                                    o_ret[2][1] = 0;
                                    o_ret[0][1] = byte.MaxValue;
                                    break;
                                case 2:
                                    orgPix[1] = 7;
                                    o_ret[0][1] = 0;
                                    o_ret[2][1] = 0;
                                    o_ret[1][1] = byte.MaxValue;
                                    break;
                            }

                            orgPix[1] = 7;
                        }
                    }

                    break;
                // Same tests as case 0. In this fallback, row 1 keeps its allocated zero wherever
                // it is not written, so each entry still leaves exactly one channel lit.
                case 1:
                    if (col[0][0] != 0 && col[1][0] != 0 && col[2][0] != 0)
                    {
                        if (bk[0][1] != 0 && bk[1][1] == 0 && bk[2][1] == 0 && bkPix[1] == 7)
                        {
                            orgPix[0] = 7;
                            o_ret[0][0] = 0;
                            o_ret[2][0] = 0;
                            o_ret[1][0] = byte.MaxValue;
                        }
                        else if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] == 0 && bkPix[1] == 7)
                        {
                            orgPix[0] = 7;
                            o_ret[0][0] = 0;
                            o_ret[1][0] = 0;
                            o_ret[2][0] = byte.MaxValue;
                        }
                        else if (bk[0][1] == 0 && bk[1][1] == 0 && bk[2][1] != 0 && bkPix[1] == 7)
                        {
                            orgPix[0] = 7;
                            o_ret[1][0] = 0;
                            o_ret[2][0] = 0;
                            o_ret[0][0] = byte.MaxValue;
                        }
                        else
                        {
                            switch (third_lop)
                            {
                                case 0:
                                    orgPix[0] = 7;
                                    o_ret[0][0] = 0;
                                    o_ret[2][0] = 0;
                                    o_ret[1][0] = byte.MaxValue;
                                    break;
                                case 1:
                                    orgPix[0] = 7;
                                    o_ret[0][0] = 0;
                                    o_ret[2][0] = 0;
                                    // Row 2 is cleared and then set, and row 1 is still 0, so only
                                    // channel 2 is lit.
                                    o_ret[2][0] = byte.MaxValue;
                                    break;
                                case 2:
                                    orgPix[0] = 7;
                                    // Row 2 is written to 0 twice and row 0 is set. Row 1 keeps
                                    // its allocated 0, so only channel 0 is lit.
                                    o_ret[2][0] = 0;
                                    o_ret[2][0] = 0;
                                    o_ret[0][0] = byte.MaxValue;
                                    break;
                            }

                            orgPix[0] = 7;
                        }
                    }

                    if (col[0][1] != 0 && col[1][1] != 0 && col[2][1] != 0)
                    {
                        if (o_ret[0][0] != 0 && o_ret[1][0] == 0 && o_ret[2][0] == 0 && orgPix[0] == 7)
                        {
                            orgPix[1] = 7;
                            o_ret[0][1] = 0;
                            o_ret[2][1] = 0;
                            o_ret[1][1] = byte.MaxValue;
                        }
                        else if (o_ret[0][1] == 0 && o_ret[1][0] != 0 && o_ret[2][0] == 0 && orgPix[0] == 7)
                        {
                            orgPix[1] = 7;
                            o_ret[0][1] = 0;
                            o_ret[1][1] = 0;
                            o_ret[2][1] = byte.MaxValue;
                        }
                        else if (o_ret[0][1] == 0 && o_ret[1][0] == 0 && o_ret[2][0] != 0 && orgPix[0] == 7)
                        {
                            orgPix[1] = 7;
                            o_ret[1][1] = 0;
                            o_ret[2][1] = 0;
                            o_ret[0][1] = byte.MaxValue;
                        }
                        else
                        {
                            // In case 1 the pixel 1 fallback writes each channel explicitly and
                            // lands on the same channels as pixel 0: 1, 2, 0.
                            switch (third_lop)
                            {
                                case 0:
                                    orgPix[1] = 7;
                                    o_ret[0][1] = 0;
                                    o_ret[2][1] = 0;
                                    o_ret[1][1] = byte.MaxValue;
                                    break;
                                case 1:
                                    orgPix[1] = 7;
                                    o_ret[0][1] = 0;
                                    o_ret[1][1] = 0;
                                    o_ret[2][1] = byte.MaxValue;
                                    break;
                                case 2:
                                    orgPix[1] = 7;
                                    o_ret[1][1] = 0;
                                    o_ret[2][1] = 0;
                                    o_ret[0][1] = byte.MaxValue;
                                    break;
                            }

                            orgPix[1] = 7;
                        }
                    }

                    break;
                // In case 2 the fallback lights the channel whose index equals third_lop, for both
                // pixels.
                case 2:
                    if (col[0][0] != 0 && col[1][0] != 0 && col[2][0] != 0)
                    {
                        if (bk[0][1] != 0 && bk[1][1] == 0 && bk[2][1] == 0 && bkPix[1] == 7)
                        {
                            orgPix[0] = 7;
                            o_ret[0][0] = 0;
                            o_ret[2][0] = 0;
                            o_ret[1][0] = byte.MaxValue;
                        }
                        else if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] == 0 && bkPix[1] == 7)
                        {
                            orgPix[0] = 7;
                            o_ret[0][0] = 0;
                            o_ret[1][0] = 0;
                            o_ret[2][0] = byte.MaxValue;
                        }
                        else if (bk[0][1] == 0 && bk[1][1] == 0 && bk[2][1] != 0 && bkPix[1] == 7)
                        {
                            orgPix[0] = 7;
                            o_ret[1][0] = 0;
                            o_ret[2][0] = 0;
                            o_ret[0][0] = byte.MaxValue;
                        }
                        else
                        {
                            switch (third_lop)
                            {
                                case 0:
                                    orgPix[0] = 7;
                                    o_ret[1][0] = 0;
                                    o_ret[2][0] = 0;
                                    o_ret[0][0] = byte.MaxValue;
                                    break;
                                case 1:
                                    orgPix[0] = 7;
                                    o_ret[0][0] = 0;
                                    o_ret[2][0] = 0;
                                    o_ret[1][0] = byte.MaxValue;
                                    break;
                                case 2:
                                    orgPix[0] = 7;
                                    o_ret[0][0] = 0;
                                    o_ret[1][0] = 0;
                                    o_ret[2][0] = byte.MaxValue;
                                    break;
                            }

                            orgPix[0] = 7;
                        }
                    }

                    if (col[0][1] != 0 && col[1][1] != 0 && col[2][1] != 0)
                    {
                        if (o_ret[0][0] != 0 && o_ret[1][0] == 0 && o_ret[2][0] == 0 && orgPix[0] == 7)
                        {
                            orgPix[1] = 7;
                            o_ret[0][1] = 0;
                            o_ret[2][1] = 0;
                            o_ret[1][1] = byte.MaxValue;
                        }
                        else if (o_ret[0][1] == 0 && o_ret[1][0] != 0 && o_ret[2][0] == 0 && orgPix[0] == 7)
                        {
                            orgPix[1] = 7;
                            o_ret[0][1] = 0;
                            o_ret[1][1] = 0;
                            o_ret[2][1] = byte.MaxValue;
                        }
                        else if (o_ret[0][1] == 0 && o_ret[1][0] == 0 && o_ret[2][0] != 0 && orgPix[0] == 7)
                        {
                            orgPix[1] = 7;
                            o_ret[1][1] = 0;
                            o_ret[2][1] = 0;
                            o_ret[0][1] = byte.MaxValue;
                        }
                        else
                        {
                            switch (third_lop)
                            {
                                case 0:
                                    orgPix[1] = 7;
                                    o_ret[1][1] = 0;
                                    o_ret[2][1] = 0;
                                    o_ret[0][1] = byte.MaxValue;
                                    break;
                                case 1:
                                    orgPix[1] = 7;
                                    o_ret[0][1] = 0;
                                    o_ret[2][1] = 0;
                                    o_ret[1][1] = byte.MaxValue;
                                    break;
                                case 2:
                                    orgPix[1] = 7;
                                    o_ret[0][1] = 0;
                                    o_ret[1][1] = 0;
                                    o_ret[2][1] = byte.MaxValue;
                                    break;
                            }

                            orgPix[1] = 7;
                        }
                    }

                    break;
            }

            // The remaining conversion is handed to p80cyan_magn_1 with the same arrays. Its flags
            // are what this method returns, and it runs before the overrides below.
            var result = p80cyan_magn_1(ref o_ret, tp_c, bk, col, b_org_col);
            // Runs after that call. A pixel whose input is a single channel, or channels 0 and 1
            // without 2, is set to that input pattern at full intensity, replacing anything
            // written for it earlier. Pixels with any other input keep their current values.
            for (int j = 0; j < 2; j++)
            {
                if (col[0][j] != 0 && col[1][j] == 0 && col[2][j] == 0)
                {
                    o_ret[0][j] = byte.MaxValue;
                    o_ret[1][j] = 0;
                    o_ret[2][j] = 0;
                }

                if (col[0][j] == 0 && col[1][j] != 0 && col[2][j] == 0)
                {
                    o_ret[1][j] = byte.MaxValue;
                    o_ret[0][j] = 0;
                    o_ret[2][j] = 0;
                }

                if (col[0][j] == 0 && col[1][j] == 0 && col[2][j] != 0)
                {
                    o_ret[2][j] = byte.MaxValue;
                    o_ret[0][j] = 0;
                    o_ret[1][j] = 0;
                }

                // Input channels 0 and 1 with 2 clear are copied through as both lit.
                if (col[0][j] != 0 && col[1][j] != 0 && col[2][j] == 0)
                {
                    o_ret[2][j] = 0;
                    o_ret[0][j] = byte.MaxValue;
                    o_ret[1][j] = byte.MaxValue;
                }
            }

            return result;
        }

        /// <summary>
        /// Converts only when pc80 is not 1, 6 or 7; for those values both flags stay false and
        /// work is not touched. para1 must hold two arrays, and w_toyellow80 writes this unit's
        /// codes into para1[1].
        /// </summary>
        private bool[] white80(ref byte[][] work, int tp_c, byte[][] bk, int pc80, byte[][] o_col, ref int[][] para1)
        {
            var result = new bool[2];
            if (pc80 != 1 && pc80 != 6 && pc80 != 7)
            {
                result = w_toyellow80(ref work, tp_c, bk, o_col, para1);
            }

            // Shifts the codes after the conversion, whatever pc80 was: this unit's codes become
            // para1[0], the background read by the next call, and para1[1] becomes a zeroed array.
            // Doing this before the conversion would make the background the previous unit's
            // background.
            para1[0] = para1[1];
            para1[1] = new int[2];
            return result;
        }

        /// <summary>
        /// Clears channel 2 of both pixels in work and leaves channels 0 and 1 as they were.
        /// </summary>
        private void deny_blue80(ref byte[][] work, int tp_c, byte[][] bk)
        {
            for (int j = 0; j < 2; j++)
            {
                work[2][j] = 0;
            }
        }

        /// <summary>
        /// Maps each pixel whose three input channels are all set to a single lit channel, 0 or 1,
        /// never 2. o_ret is not cleared first, so a pixel that fails the test keeps the caller's
        /// values. Each handled pixel gets its flag set and its code recorded as 7.
        /// </summary>
        private bool[] w_toyellow80(ref byte[][] o_ret, int tp_c, byte[][] bk, byte[][] org, int[][] b_bk_org_pix)
        {
            var bkPix = b_bk_org_pix[0];
            var orgPix = b_bk_org_pix[1];
            var result = new bool[2];
            // For pixel 0: if the previous unit's second pixel was only channel 0 or only channel
            // 1 and coded 7, the output takes the other of those two channels. Otherwise tp_c
            // decides: 0 gives channel 0, any other value channel 1.
            if (org[0][0] != 0 && org[1][0] != 0 && org[2][0] != 0)
            {
                if (bk[0][1] != 0 && bk[1][1] == 0 && bk[2][1] == 0 && bkPix[1] == 7)
                {
                    o_ret[1][0] = byte.MaxValue;
                    o_ret[0][0] = 0;
                    o_ret[2][0] = 0;
                }
                else if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] == 0 && bkPix[1] == 7)
                {
                    o_ret[1][0] = 0;
                    o_ret[2][0] = 0;
                    o_ret[0][0] = byte.MaxValue;
                }
                else if (tp_c == 0)
                {
                    o_ret[1][0] = 0;
                    o_ret[2][0] = 0;
                    o_ret[0][0] = byte.MaxValue;
                }
                else
                {
                    o_ret[1][0] = byte.MaxValue;
                    o_ret[0][0] = 0;
                    o_ret[2][0] = 0;
                }

                // Flag and code are set whichever branch chose the channel. The code 7 lets pixel
                // 1's tests recognise pixel 0 as handled.
                result[0] = true;
                orgPix[0] = 7;
            }

            // Pixel 1 swaps against pixel 0's result. Example with no bk match: tp_c 0 makes pixel
            // 0 channel 0 and pixel 1 channel 1, and tp_c 1 reverses them. If pixel 0 was not
            // handled, these tests read whatever o_ret and the code array already held from the
            // caller.
            if (org[0][1] != 0 && org[1][1] != 0 && org[2][1] != 0)
            {
                if (o_ret[0][0] != 0 && o_ret[1][0] == 0 && o_ret[2][0] == 0 && orgPix[0] == 7)
                {
                    o_ret[1][1] = byte.MaxValue;
                    o_ret[0][1] = 0;
                    o_ret[2][1] = 0;
                }
                else if (o_ret[0][0] == 0 && o_ret[1][0] != 0 && o_ret[2][0] == 0 && orgPix[0] == 7)
                {
                    o_ret[1][1] = 0;
                    o_ret[2][1] = 0;
                    o_ret[0][1] = byte.MaxValue;
                }
                else if (tp_c == 0)
                {
                    o_ret[1][1] = 0;
                    o_ret[2][1] = 0;
                    o_ret[0][1] = byte.MaxValue;
                }
                else
                {
                    o_ret[1][1] = byte.MaxValue;
                    o_ret[0][1] = 0;
                    o_ret[2][1] = 0;
                }

                result[1] = true;
                orgPix[1] = 7;
            }

            return result;
        }

        /// <summary>
        /// Handles pixels with channels 0 and 1 set and channel 2 clear. It uses the same
        /// alternation between channels 0 and 1 as w_toyellow80, keyed on code 6 instead of 7.
        /// </summary>
        private bool[] yellow80(ref byte[][] o_ret, int tp_c, byte[][] bk, byte[][] org, int pc80, int[][] b_bk_org_pix)
        {
            var bkPix = b_bk_org_pix[0];
            var orgPix = b_bk_org_pix[1];
            var result = new bool[2];
            // With pc80 equal to 6 no output is written and both flags stay false. Matching pixels
            // still get code 6, so later tests that look for code 6 find them.
            if (pc80 == 6)
            {
                if (org[0][0] != 0 && org[1][0] != 0 && org[2][0] == 0)
                {
                    orgPix[0] = 6;
                }

                if (org[0][1] != 0 && org[1][1] != 0 && org[2][1] == 0)
                {
                    orgPix[1] = 6;
                }

                return result;
            }

            // For pixel 0: a previous second pixel that was only channel 0 or only channel 1 and
            // coded 6 is swapped to the other channel. Otherwise tp_c 0 gives channel 0 and any
            // other value channel 1. Channel 2 is always cleared.
            if (org[0][0] != 0 && org[1][0] != 0 && org[2][0] == 0)
            {
                if (bk[0][1] != 0 && bk[1][1] == 0 && bk[2][1] == 0 && bkPix[1] == 6)
                {
                    o_ret[1][0] = byte.MaxValue;
                    o_ret[0][0] = 0;
                    o_ret[2][0] = 0;
                }
                else if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] == 0 && bkPix[1] == 6)
                {
                    o_ret[1][0] = 0;
                    o_ret[2][0] = 0;
                    o_ret[0][0] = byte.MaxValue;
                }
                else if (tp_c == 0)
                {
                    o_ret[1][0] = 0;
                    o_ret[2][0] = 0;
                    o_ret[0][0] = byte.MaxValue;
                }
                else
                {
                    o_ret[1][0] = byte.MaxValue;
                    o_ret[0][0] = 0;
                    o_ret[2][0] = 0;
                }

                orgPix[0] = 6;
                result[0] = true;
            }

            // Pixel 1 alternates against pixel 0's output the same way. If pixel 0 was not
            // handled, these tests fall through to tp_c unless the caller's o_ret and code already
            // match.
            if (org[0][1] != 0 && org[1][1] != 0 && org[2][1] == 0)
            {
                if (o_ret[0][0] != 0 && o_ret[1][0] == 0 && o_ret[2][0] == 0 && orgPix[0] == 6)
                {
                    o_ret[1][1] = byte.MaxValue;
                    o_ret[0][1] = 0;
                    o_ret[2][1] = 0;
                }
                else if (o_ret[0][0] == 0 && o_ret[1][0] != 0 && o_ret[2][0] == 0 && orgPix[0] == 6)
                {
                    o_ret[1][1] = 0;
                    o_ret[2][1] = 0;
                    o_ret[0][1] = byte.MaxValue;
                }
                else if (tp_c == 0)
                {
                    o_ret[1][1] = 0;
                    o_ret[2][1] = 0;
                    o_ret[0][1] = byte.MaxValue;
                }
                else
                {
                    o_ret[1][1] = byte.MaxValue;
                    o_ret[0][1] = 0;
                    o_ret[2][1] = 0;
                }

                result[1] = true;
                orgPix[1] = 6;
            }

            return result;
        }

        /// <summary>
        /// Handles pixels whose input has only channel 2 set. Each such pixel is either lit in a
        /// pattern set by pc80 or left fully dark, chosen against its neighbour. pc80 5 lights
        /// channels 1 and 2 together. pc80 0, 2, 3, 4, 6 and 7 light channel 1 alone.
        /// </summary>
        private bool[] til_blue80mk2(ref byte[][] o_ret, int tp_c, byte[][] bk, int pc80, byte[][] org, int[][] b_bk_org_pix)
        {
            var bkPix = b_bk_org_pix[0];
            var orgPix = b_bk_org_pix[1];
            var result = new bool[2];
            if (org[0][0] == 0 && org[1][0] == 0 && org[2][0] != 0)
            {
                // pc80 1, or any value outside 0 to 7, matches no case. The pixel's output is then
                // left as the caller had it, although it is still flagged and coded below.
                switch (pc80)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                    case 6:
                    case 7:
                        // The pixel goes dark if the previous second pixel was lit only on channel
                        // 1 and coded 1. It is lit on channel 1 if that pixel was dark and coded
                        // 1. Otherwise tp_c 0 lights it and any other value leaves it dark.
                        if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] == 0 && bkPix[1] == 1)
                        {
                            o_ret[2][0] = 0;
                            o_ret[0][0] = 0;
                            o_ret[1][0] = 0;
                        }
                        else if (bk[0][1] == 0 && bk[1][1] == 0 && bk[2][1] == 0 && bkPix[1] == 1)
                        {
                            o_ret[1][0] = byte.MaxValue;
                            o_ret[0][0] = 0;
                            o_ret[2][0] = 0;
                        }
                        else if (tp_c == 0)
                        {
                            o_ret[1][0] = byte.MaxValue;
                            o_ret[0][0] = 0;
                            o_ret[2][0] = 0;
                        }
                        else
                        {
                            o_ret[2][0] = 0;
                            o_ret[0][0] = 0;
                            o_ret[1][0] = 0;
                        }

                        break;
                    case 5:
                        // Same scheme with channels 1 and 2 as the lit pattern. A previous pixel
                        // showing that pair makes this one dark, and one showing channel 2 alone
                        // makes it lit.
                        if (bk[0][1] == 0 && bk[1][1] != 0 && bk[2][1] != 0 && bkPix[1] == 1)
                        {
                            o_ret[2][0] = 0;
                            o_ret[0][0] = 0;
                            o_ret[1][0] = 0;
                        }
                        else if (bk[0][1] == 0 && bk[1][1] == 0 && bk[2][1] != 0 && bkPix[1] == 1)
                        {
                            o_ret[1][0] = byte.MaxValue;
                            o_ret[2][0] = byte.MaxValue;
                            o_ret[0][0] = 0;
                        }
                        else if (tp_c == 0)
                        {
                            o_ret[1][0] = byte.MaxValue;
                            o_ret[2][0] = byte.MaxValue;
                            o_ret[0][0] = 0;
                        }
                        else
                        {
                            o_ret[2][0] = 0;
                            o_ret[0][0] = 0;
                            o_ret[1][0] = 0;
                        }

                        break;
                }

                // The code becomes 1 and is then reset to 0 if the pixel ended fully dark. Both
                // neighbour tests for pixel 1 require code 1, so after a dark pixel 0 they fail
                // and tp_c decides.
                orgPix[0] = 1;
                result[0] = true;
                if (o_ret[0][0] == 0 && o_ret[1][0] == 0 && o_ret[2][0] == 0)
                {
                    orgPix[0] = 0;
                }
            }

            // Pixel 1 uses the same choices, keyed on pixel 0's output and code instead of bk.
            // Example with pc80 0 and no bk match: with tp_c 0, pixel 0 is lit on channel 1 with
            // code 1, so pixel 1 meets the first test, goes dark and ends with code 0. With tp_c
            // 1, pixel 0 is dark with code 0, and pixel 1 falls to tp_c and is dark too.
            if (org[0][1] == 0 && org[1][1] == 0 && org[2][1] != 0)
            {
                switch (pc80)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                    case 6:
                    case 7:
                        if (o_ret[0][0] == 0 && o_ret[1][0] != 0 && o_ret[2][0] == 0 && orgPix[0] == 1)
                        {
                            o_ret[2][1] = 0;
                            o_ret[0][1] = 0;
                            o_ret[1][1] = 0;
                        }
                        else if (o_ret[0][0] == 0 && o_ret[1][0] == 0 && o_ret[2][0] == 0 && orgPix[0] == 1)
                        {
                            o_ret[1][1] = byte.MaxValue;
                            o_ret[0][1] = 0;
                            o_ret[2][1] = 0;
                        }
                        else if (tp_c == 0)
                        {
                            o_ret[1][1] = byte.MaxValue;
                            o_ret[0][1] = 0;
                            o_ret[2][1] = 0;
                        }
                        else
                        {
                            o_ret[2][1] = 0;
                            o_ret[0][1] = 0;
                            o_ret[1][1] = 0;
                        }

                        break;
                    case 5:
                        // For pc80 5 the neighbour test looks for pixel 0 lit on channels 1 and 2
                        // (go dark) or on channel 2 alone (light both).
                        if (o_ret[0][0] == 0 && o_ret[1][0] != 0 && o_ret[2][0] != 0 && orgPix[0] == 1)
                        {
                            o_ret[2][1] = 0;
                            o_ret[0][1] = 0;
                            o_ret[1][1] = 0;
                        }
                        else if (o_ret[0][0] == 0 && o_ret[1][0] == 0 && o_ret[2][0] != 0 && orgPix[0] == 1)
                        {
                            o_ret[1][1] = byte.MaxValue;
                            o_ret[2][1] = byte.MaxValue;
                            o_ret[0][1] = 0;
                        }
                        else if (tp_c == 0)
                        {
                            o_ret[1][1] = byte.MaxValue;
                            o_ret[2][1] = byte.MaxValue;
                            o_ret[0][1] = 0;
                        }
                        else
                        {
                            o_ret[2][1] = 0;
                            o_ret[0][1] = 0;
                            o_ret[1][1] = 0;
                        }

                        break;
                }

                orgPix[1] = 1;
                result[1] = true;
                if (o_ret[0][1] == 0 && o_ret[1][1] == 0 && o_ret[2][1] == 0)
                {
                    orgPix[1] = 0;
                }
            }

            return result;
        }
    }
}
