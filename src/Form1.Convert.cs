/*
 * Turns a picture file into a low-colour block image. bg_load reads and sizes the image, shrinks
 * it to one source pixel per output cell, applies optional gain, gamma, blue scaling or grayscale,
 * and records the final output size in the per-thread ps_out_size. bg_88_tile builds a 16-entry
 * palette through pal_nor, which snaps channel values onto an 8- or 16-step level table with
 * pal_set_2, tints it against fixed reference hues with set_gosa_pal, and nudges duplicate entries
 * apart with pal_same and org_color. It then expands each source pixel into a pair of dots and
 * stretches them into blocks, or records them for attribute handling. Last, it crops the result
 * and scales it back to ps_out_size, so bg_load must have run on the same thread first. The form
 * flags pset_* and the mode number ps_ck_80mk2_c steer nearly every branch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace _88grap
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// パレット作成メソッド。
        /// 内部でコントラストフィルタを段階的に実施して作成。
        /// </summary>
        /// <param name="col">分析対象の色</param>
        private void pal_depth(Color col, ref List<int[]> pal, int depth2)
        {



            // Base thresholds for the first stage. Only pal_h changes with depth2: it is 72 when
            // depth2 is 8, so the bright-channel floor drops from 64 to 56.
            int pal_h = 64;
            int pal_l = -96;
            int pal_f = 0;
            int pal_e = 0;
            if (depth2 == 8)
            {

                pal_h = 72;
                pal_l = -96;
                pal_f = 0;
                pal_e = 0;
            }

            // Each limit is 128 minus its base value. With the defaults this gives ph2 = 64 (56 at
            // depth 8) as the floor for a dominant channel, pl2 = 224 as the ceiling for the other
            // channels, and pf2 = pe2 = 128 for the white and black tests.
            int ph2 = 128 - pal_h;
            int pl2 = 128 - pal_l;
            int pf2 = 128 - pal_f;
            int pe2 = 128 - pal_e;
            // Second-stage bounds. A dark hue needs its strong channel in 48..176 and its other
            // channels below 112. The two gray bands are 48 up to 176 and 20 up to 48.
            int ka_min = 176;
            int ka_min2 = 112;
            int ka_min4 = 48;
            int ka_min3 = 48;
            int ka_min5 = 20;

            //コントラストフィルタ
            {
                // The rules are not exclusive. Each one that matches appends its own entry {index,
                // R, G, B}, so a colour may add several entries or none. For example, (200, 30,
                // 40) at depth 16 passes only the red rule and adds {2, 200, 30, 40}; it fails
                // magenta because 40 < 64, and it fails every dark rule because 200 > 176.
                int[] bmp_fil = { col.R, col.G, col.B };

                //aベース 
                //黒下8パレ
                if (bmp_fil[2] <= bmp_fil[0]
                    && bmp_fil[2] <= bmp_fil[1]
                    && bmp_fil[0] < pe2
                    && bmp_fil[1] < pe2
                    && bmp_fil[2] < pe2)
                {
                    // Index 0 needs blue to be no larger than red or green, and every channel
                    // below 128.
                    pal.Add(new[] { 0, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }
                //青パレ
                if (bmp_fil[2] > bmp_fil[1]
                    && bmp_fil[2] > bmp_fil[0]
                    && bmp_fil[2] >= ph2
                    && bmp_fil[0] < pl2
                    && bmp_fil[1] < pl2
                    && bmp_fil[1] != bmp_fil[0])
                {
                    pal.Add(new[] { 1, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }
                //赤パレ
                if (bmp_fil[0] > bmp_fil[1]
                    && bmp_fil[0] > bmp_fil[2]
                    && bmp_fil[0] >= ph2
                    && bmp_fil[1] < pl2
                    && bmp_fil[2] < pl2
                    && bmp_fil[1] != bmp_fil[2])
                {
                    pal.Add(new[] { 2, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }
                //マゼダ
                if (bmp_fil[0] > bmp_fil[1]
                    && bmp_fil[2] > bmp_fil[1]
                    && bmp_fil[0] >= ph2
                    && bmp_fil[2] >= ph2
                    && bmp_fil[1] < pl2)
                {
                    pal.Add(new[] { 3, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //緑パレ
                if (bmp_fil[1] > bmp_fil[2]
                    && bmp_fil[1] > bmp_fil[0]
                    && bmp_fil[1] >= ph2
                    && bmp_fil[2] < pl2
                    && bmp_fil[0] < pl2
                    && bmp_fil[2] != bmp_fil[0])
                {
                    pal.Add(new[] { 4, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //緑シアン
                if (bmp_fil[1] > bmp_fil[0]
                    && bmp_fil[2] > bmp_fil[0]
                    && bmp_fil[1] >= ph2
                    && bmp_fil[2] >= ph2
                    && bmp_fil[0] < pl2)
                {
                    pal.Add(new[] { 5, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //緑イエロ
                if (bmp_fil[0] > bmp_fil[2]
                    && bmp_fil[1] > bmp_fil[2]
                    && bmp_fil[0] >= ph2
                    && bmp_fil[1] >= ph2
                    && bmp_fil[2] < pl2)
                {
                    pal.Add(new[] { 6, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //白パレ
                if (bmp_fil[0] >= bmp_fil[2]
                    && bmp_fil[1] >= bmp_fil[2]
                    && bmp_fil[0] >= pf2
                    && bmp_fil[1] >= pf2
                    && bmp_fil[2] >= pf2)
                {
                    // Index 7 needs blue to be the smallest channel and every channel at least
                    // 128, so it can match together with a bright hue rule.
                    pal.Add(new[] { 7, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //bベース
                if ((bmp_fil[0] > ka_min
                    && bmp_fil[1] > ka_min
                    && bmp_fil[2] > ka_min)
                    || depth2 == 8)
                {
                    // Colours with all channels above 176 stop here, and so does every colour when
                    // depth2 is 8. That means the dark indices 8 to 13 and the gray bands are only
                    // produced at other depths.
                    return;
                }
                //そめ青 
                if (bmp_fil[2] > bmp_fil[1]
                    && bmp_fil[2] > bmp_fil[0]
                    && bmp_fil[2] >= ka_min4
                    && bmp_fil[2] <= ka_min
                    && bmp_fil[0] < ka_min2
                    && bmp_fil[1] < ka_min2
                    && bmp_fil[1] != bmp_fil[0])
                {
                    // The dark variants use the same channel ordering as the bright rules above,
                    // but with the dominant channel bounded by ka_min4..ka_min and the minor
                    // channels below ka_min2.
                    pal.Add(new[] { 8, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //そめあか
                if (bmp_fil[0] > bmp_fil[1]
                    && bmp_fil[0] > bmp_fil[2]
                    && bmp_fil[0] >= ka_min4
                    && bmp_fil[0] <= ka_min
                    && bmp_fil[1] < ka_min2
                    && bmp_fil[2] < ka_min2
                    && bmp_fil[1] != bmp_fil[2])
                {
                    pal.Add(new[] { 9, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }
                //そめマゼダ

                if (bmp_fil[0] > bmp_fil[1]
                    && bmp_fil[2] > bmp_fil[1]
                    && bmp_fil[0] >= ka_min4
                    && bmp_fil[2] >= ka_min4
                    && bmp_fil[0] <= ka_min
                    && bmp_fil[2] <= ka_min
                    && bmp_fil[1] < ka_min2)
                {
                    pal.Add(new[] { 10, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //そめみどり
                if (bmp_fil[1] > bmp_fil[2]
                    && bmp_fil[1] > bmp_fil[0]
                    && bmp_fil[1] >= ka_min4
                    && bmp_fil[1] <= ka_min
                    && bmp_fil[2] < ka_min2
                    && bmp_fil[0] < ka_min2
                    && bmp_fil[2] != bmp_fil[0])
                {
                    pal.Add(new[] { 11, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //そめシアン
                if (bmp_fil[1] > bmp_fil[0]
                    && bmp_fil[2] > bmp_fil[0]
                    && bmp_fil[2] >= ka_min4
                    && bmp_fil[1] >= ka_min4
                    && bmp_fil[2] <= ka_min
                    && bmp_fil[1] <= ka_min
                    && bmp_fil[0] < ka_min2)
                {
                    pal.Add(new[] { 12, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }
                //そめイエロ
                if (bmp_fil[0] > bmp_fil[2]
                    && bmp_fil[1] > bmp_fil[2]
                    && bmp_fil[0] >= ka_min4
                    && bmp_fil[1] >= ka_min4
                    && bmp_fil[0] <= ka_min
                    && bmp_fil[1] <= ka_min
                    && bmp_fil[2] < ka_min2)
                {
                    pal.Add(new[] { 13, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //みっつひっくるめ地獄
                if (bmp_fil[1] >= ka_min3
                    && bmp_fil[2] >= ka_min3
                    && bmp_fil[0] >= ka_min3
                    && bmp_fil[1] < ka_min
                    && bmp_fil[2] < ka_min
                    && bmp_fil[0] < ka_min)
                {
                    // Any colour whose three channels all lie in 48 up to 176 adds an entry with
                    // index 12, whatever its hue.
                    pal.Add(new[] { 12, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

                //みっつひっくるめ地獄2
                if (bmp_fil[1] >= ka_min5
                    && bmp_fil[2] >= ka_min5
                    && bmp_fil[0] >= ka_min5
                    && bmp_fil[1] < ka_min3
                    && bmp_fil[2] < ka_min3
                    && bmp_fil[0] < ka_min3)
                {
                    // The lower gray band, with all channels in 20 up to 48, also adds index 12.
                    pal.Add(new[] { 12, bmp_fil[0], bmp_fil[1], bmp_fil[2] });
                }

            }
        }

        /// <summary>
        /// ガンマ補正パレットを作成。
        /// </summary>
        /// <param name="swi">グレーパレなら使用</param>
        private void set_gosa_pal(ref int[][] pal, bool swi)
        {
            // Reference rows for indices 0 to 15. Besides giving replacement colours, the channels
            // that are nonzero in each row serve as the mask used to tint gray entries below.
            int[][] kari =
            {
                new int[3],
                new[]{0,0,255},//B        0 0 1
                new[]{255,0,0},//R        1 0 0
                new[]{255,0,255},//Pi     1 0 1
                new[]{0,255,0},//G        0 1 0
                new[]{0,255,255},//Bl     0 1 1
                new[]{255,255,0},//Y      1 1 0
                new[]{255,255,255},//W     1 1 1
                new[]{0,0,128},//dB      0 0 0.5
                new[]{128,0,0},//dR      0.5 0 0
                new[]{128,0,128},//dPi  0.5 0 0.5
                new[]{0,128,0},//dG      0 0.5 0
                new[]{0,128,128},//dBl  0 0.5 0.5
                new[]{128,128,0},//dY   0.5 0.5 0
                new[]{128,128,128},//dW  0.5 0.5 0.5
                new[]{64,64,64}//G2        0.25 0.25 0.25
            };

            // Row 0 is never visited, so entry 0 keeps whatever the caller put there.
            for (int cou = 1; cou < 16; cou++)
            {
                if (!swi)
                {
                    // Without swi the row becomes the reference array itself rather than a copy,
                    // so writes to pal[cou] later in this iteration also change that kari row.
                    pal[cou] = kari[cou];
                }
                {
                    // A gray entry takes on the reference hue at its own level. For example,
                    // pal[9] = (128,128,128) with kari[9] = (128,0,0) becomes (128,0,0).
                    if (pal[cou][0] == pal[cou][1] && pal[cou][0] == pal[cou][2])
                    {
                        for (int cou2 = 0; cou2 < 3; cou2++)
                        {
                            if (kari[cou][cou2] != 0)
                            {
                                pal[cou][cou2] = pal[cou][0];
                            }
                            else
                            {
                                pal[cou][cou2] = 0;
                            }
                        }
                    }

                    // An entry that is all zero, including one that the tint just zeroed, falls
                    // back to the reference colour.
                    if (pal[cou][0] == 0 && pal[cou][1] == 0 && pal[cou][2] == 0)
                    {
                        pal[cou] = kari[cou];
                    }


                    // Tints again in case the row is gray after the fallback. For the gray
                    // reference rows 7, 14 and 15 every mask channel is nonzero, so they come out
                    // unchanged.
                    if (pal[cou][0] == pal[cou][1] && pal[cou][0] == pal[cou][2])
                    {
                        for (int cou2 = 0; cou2 < 3; cou2++)
                        {
                            if (kari[cou][cou2] != 0)
                            {
                                pal[cou][cou2] = pal[cou][0];
                            }
                            else
                            {
                                pal[cou][cou2] = 0;
                            }
                        }
                    }
                }


                // Clamps to 255 so the values stay valid for Color.FromArgb.
                for (int cou2 = 0; cou2 < 3; cou2++)
                {
                    if (pal[cou][cou2] > 255)
                    {
                        pal[cou][cou2] = 255;
                    }
                }
            }
        }

        /// <summary>
        /// Looks for palette rows among the first depth2 that repeat a later row, and moves each
        /// such row toward its reference colour with org_color, repeating until a pass ends. A row
        /// is marked in okz once org_color reports that it matches its target; a marked row is
        /// skipped from then on.
        /// </summary>
        private void pal_same(ref int[][] max2, int[] pal1, int depth2)
        {
            bool bre = false;
            // Holds one flag per palette row, so depth2 must not exceed 16.
            bool[] okz = new bool[16];
            do
            {
                // The loop stops after row depth2-2, because the last row has no later row to
                // compare against.
                for (int cou = 0; cou < depth2 - 1; cou++)
                {
                    bool bre2 = false;
                    for (int cou2 = cou + 1; cou2 < depth2; cou2++)
                    {

                        // A row that already reached its reference is not compared again.
                        if (okz[cou])
                        {
                            break;

                        }

                        // The first time an unmarked row's inner scan reaches index depth2-1, the
                        // whole do-while ends. This check runs before the comparison, so that
                        // final index is not compared inside this loop.
                        if (depth2 - 1 == cou2)
                        {
                            bre = true;
                            bre2 = true;

                            break;
                        }

                        // Equality across all three channels counts as a duplicate.
                        if (max2[cou][0] == max2[cou2][0]
                            && max2[cou][1] == max2[cou2][1]
                            && max2[cou][2] == max2[cou2][2])
                        {
                            // org_color shifts this row toward its reference and snaps it, which
                            // can leave a channel above 255, so the clamp follows.
                            okz[cou] = org_color(cou, ref max2, pal1, depth2);

                            for (int cou3 = 0; cou3 < 3; cou3++)
                            {
                                if (max2[cou][cou3] > 255)
                                {
                                    max2[cou][cou3] = 255;

                                }
                            }
                            // If the row still misses its target, the scan restarts from row 0,
                            // because bre is still false.
                            if (!okz[cou])
                            {
                                bre2 = true;

                            }

                        }
                    }
                    if (bre2)
                    {

                        break;
                    }
                }


            } while (!bre);

        }

        /// <summary>
        /// Moves palette row i away from the channels its reference has at zero and toward the
        /// others, then snaps it with pal_set_2 against a target built from the reference. It
        /// returns true when the row lands exactly on that target. i must be 0 to 15, because org
        /// stays null for any other value.
        /// </summary>
        private bool org_color(int i, ref int[][] max2, int[] pal1, int depth2)
        {
            int[] org = null;
            // Direction vectors in quarter units. Multiplied by 64 at the end they give the target
            // colour, for example 4 → 256, 2 → 128 and 1 → 64.
            switch (i)
            {
                case 0:
                    org = new int[3];
                    break;
                case 1:
                    org = new[] { 0, 0, 4 };
                    break;
                case 2:
                    org = new[] { 4, 0, 0 };
                    break;
                case 3:
                    org = new[] { 4, 0, 4 };
                    break;
                case 4:
                    org = new[] { 0, 4, 0 };
                    break;
                case 5:
                    org = new[] { 0, 4, 4 };
                    break;
                case 6:
                    org = new[] { 4, 4, 0 };
                    break;
                case 7:
                    org = new[] { 4, 4, 4 };
                    break;
                case 8:
                    org = new[] { 0, 0, 2 };
                    break;
                case 9:
                    org = new[] { 2, 0, 0 };
                    break;
                case 10:
                    org = new[] { 2, 0, 2 };
                    break;
                case 11:
                    org = new[] { 0, 2, 0 };
                    break;
                case 12:
                    org = new[] { 0, 2, 2 };
                    break;
                case 13:
                    org = new[] { 2, 2, 0 };
                    break;
                case 14:
                    org = new[] { 2, 2, 2 };
                    break;
                case 15:
                    org = new[] { 1, 1, 1 };
                    break;
            }
            for (int cou2 = 0; cou2 < 3; cou2++)
            {
                // The step is 35 in mode 300 or at depth 8, and 16 otherwise. These match the
                // first nonzero level that set_org_dep produces for 8 and 16 levels, so each step
                // moves a channel by about one level.
                if (ps_ck_80mk2_c == 300 || depth2 == 8)
                {
                    if (org[cou2] == 0)
                    {
                        max2[i][cou2] -= 35;
                    }
                    else
                    {
                        max2[i][cou2] += 35;
                    }

                    // Once the 35 step is taken, the snap below always uses the 8-level table
                    // size.
                    depth2 = 8;
                }
                else
                {
                    if (org[cou2] == 0)
                    {
                        max2[i][cou2] -= 16;
                    }
                    else
                    {
                        max2[i][cou2] += 16;

                    }
                }
            }

            // Example at depth 8: for i = 9, a row (108,0,0) becomes (143,-35,-35). The target
            // (128,0,0) snaps to (145,0,0), the row snaps to (145,0,0), and the call returns true.
            return pal_set_2(ref max2, pal1, depth2, i, new[] { org[0] * 64, org[1] * 64, org[2] * 64 });
        }

        /// <summary>
        /// Builds an ascending level table: entry 0 is 0 and entry cou is the integer part of
        /// 256/(depth-1)*cou, minus 1. For depth 8 this gives 0,35,72,108,145,181,218,255 and then
        /// 291. The extra top entry is only read as the upper neighbour in pal_set_2.
        /// </summary>
        private int[] set_org_dep(int depth)
        {
            int[] depth_i = new int[17];

            for (int cou = 1; cou <= depth; cou++)
            {
                // Entry depth-1 lands at about 255, so every valid channel value has a level at or
                // above it. The 17-slot array fits depth up to 16.
                depth_i[cou] = (int)((256f / (depth - 1)) * cou) - 1;

            }
            depth_i[0] = 0;
            return depth_i;
        }

        /// <summary>
        /// Works out the 16 display colours for the current image. Without pset_gray_dig, the
        /// palette comes from pal_setting and is rounded, snapped, tinted and separated. With
        /// pset_gray_dig, the reference colours are used and snapped. The result has 28 slots;
        /// slots 16 to 27 are always opaque black.
        /// </summary>
        private Color[] pal_nor(int x, int y, BitmapPlus bmpP)
        {

            int[] pal = new int[3];
            int[] pal_fi = { 255, 255, 255 };


            // Every row starts as white, so a row that pal_setting does not change stays
            // (255,255,255).
            int[][] max2 = new int[16][];

            for (int i = 0; i < 16; i++)
            {
                max2[i] = new[] { 255, 255, 255 };
            }

            // The table has 16 levels when pset_half_b is set and 8 otherwise.
            int depth = 8;

            if (pset_half_b)
            {
                depth = 16;
            }

            int[] depth_i = set_org_dep(depth);

            //256以下
            if (!pset_gray_dig)
            {
                // pal_setting receives the bitmap, the pixel bounds and max2 by reference, and
                // whatever it leaves in max2 is post-processed here.
                pal_setting(ref pal_fi, ref pal, bmpP, x, y, ref max2, depth);

                // Pulls small channel values to the lowest nonzero level or to zero at about half
                // that level. In the 16-level case 8 to 15 becomes 16 and anything below 8 becomes
                // 0; in the other case 18 to 34 becomes 35 and anything below 18 becomes 0.
                if (pset_half_b && ps_ck_80mk2_c != 300)
                {
                    for (int cou = 0; cou < 16; cou++)
                    {
                        for (int cou2 = 0; cou2 < 3; cou2++)
                        {
                            if (max2[cou][cou2] < 16 && max2[cou][cou2] >= 8)
                            {
                                max2[cou][cou2] = 16;
                            }

                            if (max2[cou][cou2] < 8)
                            {
                                max2[cou][cou2] = 0;
                            }
                        }
                    }
                }
                else
                {
                    for (int cou = 0; cou < 16; cou++)
                    {
                        for (int cou2 = 0; cou2 < 3; cou2++)
                        {
                            if (max2[cou][cou2] < 35 && max2[cou][cou2] >= 18)
                            {
                                max2[cou][cou2] = 35;
                            }

                            if (max2[cou][cou2] < 18)
                            {
                                max2[cou][cou2] = 0;
                            }
                        }
                    }

                }

                int[] dep_i = depth_i;

                // Mode 300 always snaps on the 8-level table, even when pset_half_b asked for 16
                // levels.
                if (ps_ck_80mk2_c == 300)
                {
                    depth = 8;
                    dep_i = set_org_dep(depth);
                }


                // The first snap puts every row on the table, so the gray test in set_gosa_pal
                // sees exact levels. Row 0 is snapped here as well.
                pal_set_2(ref max2, dep_i, depth, -1, null);
                // Gray rows take on their reference hue, and empty rows become reference colours.
                set_gosa_pal(ref max2, true);
                // Snaps again, because fallback values such as 128 or 64 are not on the table. For
                // example, 128 at depth 8 rounds up to 145.
                pal_set_2(ref max2, dep_i, depth, -1, null);
                if (ps_ck_80mk2_c == 300)
                {
                    // Mode 300 runs the duplicate pass over all 16 rows; org_color itself keeps
                    // the 8-level step.
                    depth = 16;
                }
                pal_same(ref max2, depth_i, depth);

            }
            else
            {
                // Gray-digital mode skips image analysis: rows 1 to 15 become the reference
                // colours, then they are snapped.
                set_gosa_pal(ref max2, false);
                pal_set_2(ref max2, depth_i, depth, -1, null);

            }



            // Colours are made fully opaque. Every channel was clamped to 0..255 above, as
            // FromArgb requires.
            Color[] col = new Color[28];
            for (int i = 0; i < 28; i++)
            {
                col[i] = Color.FromArgb(255, 0, 0, 0);
            }

            col[0] = Color.FromArgb(255, max2[0][0], max2[0][1], max2[0][2]);
            col[1] = Color.FromArgb(255, max2[1][0], max2[1][1], max2[1][2]);
            col[2] = Color.FromArgb(255, max2[2][0], max2[2][1], max2[2][2]);
            col[3] = Color.FromArgb(255, max2[3][0], max2[3][1], max2[3][2]);
            col[4] = Color.FromArgb(255, max2[4][0], max2[4][1], max2[4][2]);
            col[5] = Color.FromArgb(255, max2[5][0], max2[5][1], max2[5][2]);
            col[6] = Color.FromArgb(255, max2[6][0], max2[6][1], max2[6][2]);
            col[7] = Color.FromArgb(255, max2[7][0], max2[7][1], max2[7][2]);
            col[8] = Color.FromArgb(255, max2[8][0], max2[8][1], max2[8][2]);
            col[9] = Color.FromArgb(255, max2[9][0], max2[9][1], max2[9][2]);
            col[10] = Color.FromArgb(255, max2[10][0], max2[10][1], max2[10][2]);
            col[11] = Color.FromArgb(255, max2[11][0], max2[11][1], max2[11][2]);
            col[12] = Color.FromArgb(255, max2[12][0], max2[12][1], max2[12][2]);
            col[13] = Color.FromArgb(255, max2[13][0], max2[13][1], max2[13][2]);
            col[14] = Color.FromArgb(255, max2[14][0], max2[14][1], max2[14][2]);
            col[15] = Color.FromArgb(255, max2[15][0], max2[15][1], max2[15][2]);

            return col;
        }

        /// <summary>
        /// Snaps channel values onto the level table pal1. With i &lt; 0, it rewrites every row of
        /// max2 in place and returns false. With i &gt;= 0, it snaps only row i and the target col,
        /// copies a channel of the target into the row where the rules below allow, and returns
        /// whether the row now equals the target.
        /// </summary>
        private bool pal_set_2(ref int[][] max2, int[] pal1, int depth2, int i, int[] col)
        {

            int cou_s = i;
            int cou_max = i + 1;
            // A negative i selects all rows; otherwise only row i is processed.
            if (i < 0)
            {
                cou_s = 0;

                cou_max = max2.Length;
            }
            int[] ar1k = null;
            for (; cou_s < cou_max; cou_s++)
            {
                // The row is read into a fresh array, so in single-row mode max2[i] only changes
                // through the comparison step further down.
                ar1k = new[] { max2[cou_s][0], max2[cou_s][1], max2[cou_s][2], };
                for (int cou = 0; cou < max2[cou_s].Length; cou++)
                {
                    // Only the first depth2 levels are scanned. A value above level depth2-1 meets
                    // no level and passes through unchanged, for example 290 after a +35 nudge.
                    for (int cou2 = 0; cou2 < depth2; cou2++)
                    {
                        if (ar1k[cou] == pal1[cou2])
                        {
                            break;
                        }

                        // The first level at or above the value is the one chosen. x_sa2 is never
                        // positive and x_sa is positive on an ascending table, so the value rounds
                        // up. For example, 100 at depth 8 meets 108 and becomes 108.
                        if (ar1k[cou] <= pal1[cou2])
                        {

                            int x_sa2 = ar1k[cou] - pal1[cou2];
                            int x_sa = pal1[cou2 + 1] - ar1k[cou];

                            if (x_sa2 < x_sa)
                            {
                                ar1k[cou] = pal1[cou2];
                            }
                            else
                            {
                                ar1k[cou] = pal1[cou2 + 1];
                            }

                            if (ar1k[cou] <= 255)
                            {
                                break;
                            }
                            else
                            {
                                ar1k[cou] = 255;
                                break;
                            }
                        }

                    }
                    // A negative value has already been rounded up to level 0 in the branch above;
                    // this check keeps the result non-negative in any case.
                    if (ar1k[cou] < 0)
                    {
                        ar1k[cou] = 0;

                    }
                }

                if (i < 0)
                {
                    max2[cou_s] = ar1k;
                }
            }

            // The target is snapped the same way, so the row and the target are compared on the
            // same level grid.
            if (i >= 0)
            {


                for (int cou = 0; cou < col.Length; cou++)
                {
                    for (int cou2 = 0; cou2 < depth2; cou2++)
                    {
                        if (col[cou] == pal1[cou2])
                        {
                            break;
                        }

                        if (col[cou] <= pal1[cou2])
                        {

                            int x_sa2 = col[cou] - pal1[cou2];
                            int x_sa = pal1[cou2 + 1] - col[cou];

                            if (x_sa2 < x_sa)
                            {
                                col[cou] = pal1[cou2];
                            }
                            else
                            {
                                col[cou] = pal1[cou2 + 1];
                            }

                            if (col[cou] <= 255)
                            {
                                break;
                            }
                            else
                            {
                                col[cou] = 255;
                                break;
                            }
                        }

                    }
                    if (col[cou] < 0)
                    {
                        col[cou] = 0;

                    }
                }

                // A channel takes the value where the row and the target agree, or takes the
                // target where the target is nonzero and the row reached or passed it. Otherwise
                // the nudged, unsnapped value is left in max2[i].
                for (int cou3 = 0; cou3 < 3; cou3++)
                {
                    if (col[cou3] == ar1k[cou3])
                    {
                        max2[i][cou3] = ar1k[cou3];

                    }
                    else if (col[cou3] != 0 && ar1k[cou3] >= col[cou3])
                    {
                        max2[i][cou3] = col[cou3];
                    }

                }

                // true tells pal_same that this row has reached its reference and can be marked.
                if (col[0] == max2[i][0] && col[1] == max2[i][1] && col[2] == max2[i][2])
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Returns a new bitmap of the same size, drawn from img through a gamma adjustment. The
        /// input is left as it was, and the caller owns and must dispose the result.
        /// </summary>
        private Image CreateGammaAdjustedImage(Image img, float gammaValue)
        {
            var newImage = new Bitmap(img.Width, img.Height);
            using (var g = Graphics.FromImage(newImage))
            using (var att = new ImageAttributes())
            {
                // The gamma passed in is inverted before it is applied, so a gammaValue above 1
                // brightens midtones.
                att.SetGamma(1f / gammaValue);
                g.DrawImage(
                    img,
                    new Rectangle(0, 0, img.Width, img.Height),
                    0,
                    0,
                    img.Width,
                    img.Height,
                    GraphicsUnit.Pixel,
                    att);
            }

            return newImage;
        }

        /// <summary>
        /// Multiplies each pixel's red, green and blue by paut[0..2] inside a bitmap already opened
        /// with BeginAccess. For example, (100,200,50) with gains (1.2, 1.0, 0.8) becomes
        /// (120,200,40).
        /// </summary>
        private void col_add_gain(BitmapPlus bmpP, bool abl, float[] paut, int max_x, int max_y)
        {
            for (int cou = 0; cou < max_y; cou++)
            {
                for (int cou2 = 0; cou2 < max_x; cou2++)
                {
                    Color col = bmpP.GetPixel(cou2, cou);
                    float cR = col.R;
                    float cG = col.G;
                    float cB = col.B;

                    // With abl set, pure white and pure black pixels keep their values; every
                    // other pixel is scaled.
                    if (abl)
                    {
                        if ((cR != 255 || cG != 255 || cB != 255) && (cR != 0 || cG != 0 || cB != 0))
                        {
                            cR *= paut[0];
                            cG *= paut[1];
                            cB *= paut[2];

                        }
                    }
                    else
                    {
                        cR *= paut[0];
                        cG *= paut[1];
                        cB *= paut[2];
                    }

                    // Clamps to 0..255 before the integer conversion, which truncates any
                    // fraction.
                    if (cR < 0)
                    {
                        cR = 0;
                    }
                    if (cG < 0)
                    {
                        cG = 0;
                    }
                    if (cB < 0)
                    {
                        cB = 0;
                    }
                    if (cR > 255)
                    {
                        cR = 255;

                    }
                    if (cG > 255)
                    {
                        cG = 255;
                    }
                    if (cB > 255)
                    {
                        cB = 255;
                    }


                    // The source alpha is kept.
                    bmpP.SetPixel(cou2, cou, Color.FromArgb(col.A, (int)cR, (int)cG, (int)cB));


                }
            }
        }

        /// <summary>
        /// bg_88_tile reads this at the end to scale its result, so bg_load must have run on the
        /// same thread first. On a thread that has not run bg_load, the field is null.
        /// </summary>
        [ThreadStatic]
        static int[] ps_out_size;//bg_loadが決めた出力サイズ(スレッドごと)

        /// <summary>
        /// 画像を読み込み、出力サイズと密度に合わせて縮小し、各種補正をかける。
        /// 読めない画像やサイズ不正ならnull。
        /// </summary>
        private Bitmap bg_load(string path, float comb_h, bool gray, bool[] rsiz, float comb_w, int[] size, bool attr)
        {
            // A missing path and an unreadable file both return null instead of throwing.
            if (path == null)
            {
                return null;
            }
            Bitmap org;
            try
            {
                org = new Bitmap(path);
            }
            catch (Exception)
            {
                return null;
            }

            //出力サイズ
            int x = size[0];
            int y = size[1];
            // The original-size checkbox takes precedence over both aspect options.
            if (cb_org.Checked)
            {
                x = org.Width;
                y = org.Height;
            }
            else if (rsiz[0])
            {//Y_Sizeから横を決める
                // Keeps the aspect ratio. For example, a 1000×500 source with Y_Size 200 gives a
                // width of 400.
                x = (int)((float)y * org.Width / org.Height);
            }
            else if (rsiz[1])
            {//X_Sizeから縦を決める
                y = (int)((float)x * org.Height / org.Width);
            }

            //密度で割った点数
            float w = comb_w;
            // In pset_tp mode each source pixel later becomes two dots, so the horizontal pixel
            // count is halved to keep the output width.
            if (pset_tp)
            {
                w *= 2.0f;
            }
            // dx and dy are the working bitmap size in source pixels. For example, x = 640 with
            // comb_w 1 and pset_tp gives dx = 320.
            int dx = (int)(x / w);
            int dy = (int)(y / comb_h);
            // Attribute mode handles pixels in pairs, so an odd width is rounded up by one.
            if (attr && dx % 2 == 1)
            {//アトリビュートは2点ずつ
                dx++;
            }
            // The source bitmap is disposed before returning null, so a rejected size does not
            // hold the file open.
            if (dx < 1 || dy < 1 || x > nm_x.Maximum || y > nm_y.Maximum)
            {
                org.Dispose();
                return null;
            }
            // The stored size is the full output size, not the reduced dx by dy.
            ps_out_size = new int[] { x, y };
            if (!InvokeRequired)
            {//X_Size, Y_Sizeに書き戻す(マルチスレッドの作業スレッドからは触れない)
                nm_x.Value = x;
                nm_y.Value = y;
            }

            // The reduced bitmap is 32-bit ARGB, so BitmapPlus reads and writes alpha together
            // with colour.
            Bitmap bmp = new Bitmap(dx, dy, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(bmp))
            {
                // Nearest-neighbour is the default; the bicubic radio button switches to smooth
                // resampling.
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                if (rb_bicu.Checked)
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                }
                g.DrawImage(org, 0, 0, dx, dy);
            }
            org.Dispose();

            // The gamma step replaces bmp with a new bitmap and disposes the old one, so only one
            // reduced image stays alive.
            if (pset_gamma)
            {
                Image gam = CreateGammaAdjustedImage(bmp, pset_gam_v);
                bmp.Dispose();
                bmp = (Bitmap)gam;
            }

            //Blue Scale Option (PC-80Mk2 Add Color 青以外, PC-60)
            bool bsc = (ps_ck_80mk2_c >= 0 && ps_ck_80mk2_c <= 9 && ps_ck_80mk2_c != 1) || ps_ck_80mk2_c == 100;
            BitmapPlus bmpP = new BitmapPlus(bmp);
            // Gain, blue scaling and grayscale all work through the same BeginAccess/EndAccess
            // pair. EndAccess must run before bmp is returned.
            bmpP.BeginAccess();
            if (pset_auto_c)
            {
                col_add_gain(bmpP, pset_auto_bl, pset_aut_v, dx, dy);
            }
            if (bsc || gray)
            {
                for (int cou = 0; cou < dy; cou++)
                {
                    for (int cou2 = 0; cou2 < dx; cou2++)
                    {
                        Color col = bmpP.GetPixel(cou2, cou);
                        int cB = col.B;
                        if (bsc)
                        {
                            // ps_nm_bsc is measured in sixteenths. For example, a value of 8
                            // halves blue, and 16 leaves it unchanged.
                            cB = (int)(cB * ps_nm_bsc / 16.0f);
                        }
                        if (gray)
                        {//輝度
                            // Uses the integer weights 299/587/114 per thousand, with blue already
                            // scaled. For example, (100,150,200) at scale 8 gives (100·299 +
                            // 150·587 + 100·114)/1000 = 129.
                            int lum = (col.R * 299 + col.G * 587 + cB * 114) / 1000;
                            bmpP.SetPixel(cou2, cou, Color.FromArgb(col.A, lum, lum, lum));
                        }
                        else
                        {
                            bmpP.SetPixel(cou2, cou, Color.FromArgb(col.A, col.R, col.G, cB));
                        }
                    }
                }
            }
            bmpP.EndAccess();
            return bmp;
        }

        /// <summary>
        /// Turns the reduced bitmap into the block image. Each source pixel yields two dots from
        /// col_get, which can then be cleaned, filled with a base colour or mapped to the palette.
        /// The dots are stretched to w320 columns by lin2 rows, or collected per line for attr_exec
        /// in attribute mode. The result is finally cropped to the drawn area and, unless cb_dot_by
        /// is checked, scaled to ps_out_size.
        /// </summary>
        private Bitmap bg_88_tile(
            Bitmap bmp,
            float lin2,
            bool[] cb_col,
            bool[] b_gry,
            float w320,
            int[] b_straight,
            bool[] ck_attr
            )
        {
            // The tile flag is read once, so every pixel in this call uses the same two-dot
            // layout.
            bool pst_tp_t = pset_tp;

            int osl = b_straight[1];


            // A local copy of the five colour flags. Element 4 is toggled for every pixel, and the
            // copy keeps the caller's array unchanged.
            bool[] nrm_col = { cb_col[0], cb_col[1], cb_col[2], cb_col[3], cb_col[4] };
            bool bol2 = nrm_col[4];


            //パレット検出
            BitmapPlus bp_nr = new BitmapPlus(bmp);
            bp_nr.BeginAccess();
            // Palette detection and the optional set_dynamic step run under the first lock. The
            // lock is released and taken again for the tiling pass.
            Color[] pal1 = pal_nor(bmp.Width, bmp.Height, bp_nr);

            if (pset_dyran)
            {
                set_dynamic(bp_nr, bmp.Width, bmp.Height);
            }
            bp_nr.EndAccess();



            // The monochrome companion image is read pixel by pixel: a non-black pixel there
            // allows the base-colour fill below.
            Bitmap mono = lib.mono_bmp_kaku(bmp);
            BitmapPlus deny = new BitmapPlus(mono);
            bp_nr.BeginAccess();
            deny.BeginAccess();

            // The canvas is sized for the widest case, with two dots of w320 columns per pixel and
            // lin2 lines per row. The unused area is cropped at the end.
            Bitmap bmp_back = new Bitmap(
                 (int)(bmp.Width * 2.0f * w320),
                 (int)(bmp.Height * lin2),
                 PixelFormat.Format24bppRgb);

            BitmapPlus bp_bk = new BitmapPlus(bmp_back);

            bp_bk.BeginAccess();

            // In attribute mode, attr collects one colour list per output line, and saves collects
            // the current line's dots. dot_i records each source row's height in lines, and
            // dot_yoko records the dot widths of the current row.
            List<Color[]> attr = new List<Color[]>();
            List<Color> saves = new List<Color>();
            float max_y = 0;
            int hebi_x = 0;
            int hebi_y = 0;
            List<int> dot_i = new List<int>();
            List<int> dot_yoko = new List<int>();
            Color[] col_pal = kettei_pal();

            // Every row starts its alternation of flag 4 from the caller's value, so the pattern
            // lines up vertically.
            bool kakmz2 = nrm_col[4];

            //背景作成　ここから
            for (int cou = 0; max_y < bmp_back.Height && cou < bmp.Height; cou++)
            {
                // One height entry is added per source row; it is filled in at the pixel step.
                dot_i.Add(0);
                bol2 = kakmz2;
                int o1 = cou % 2;
                int o3 = cou % 3;
                int o4 = cou % 4;
                int dat = b_straight[0];
                // b_straight[0] fixes the row parity: 1 makes every row act as even and 2 makes
                // every row act as odd. Any other value follows the real row number.
                switch (dat)
                {
                    case 1:
                        o1 = 0;
                        break;
                    case 2:
                        o1 = 1;
                        break;
                    default:
                        break;
                }

                // dot_yoko only ever holds the current row's widths, so swap_dot receives the
                // widths of the last row processed.
                dot_yoko.Clear();

                float min_x = 0;

                // These buffers and index pairs are shared by col_get across all pixels of one row
                // and are reset for each new row.
                byte[][] sabun3_g = { new byte[2], new byte[2], new byte[2] };//高い
                byte[][] sabun3_r = { new byte[2], new byte[2], new byte[2] };//低い

                int[] idex2 = { 0, 0 };

                int[] idex_if = { -1, -1 };

                int[][] ks = { idex_if, idex2 };

                byte[][][] shou = { sabun3_r, sabun3_g };

                for (int cou2 = 0; cou2 < bmp.Width; cou2++)
                {
                    // col_get sees the current flag, and bol2 then holds the opposite value.
                    // Because of this, hanbet below is 1 when the flag passed to col_get was
                    // false.
                    nrm_col[4] = bol2;
                    if (bol2)
                    {
                        bol2 = false;
                    }
                    else
                    {
                        bol2 = true;
                    }
                    int osl2 = cou2 % 3;
                    int o2 = cou2 % 2;
                    Color temp = bp_nr.GetPixel(cou2, cou);

                    Color deny_temp = deny.GetPixel(cou2, cou);

                    byte[][] sabun3 = { new byte[2], new byte[2], new byte[2] };

                    // Width hints for col_get. Entry 0 is 1, becomes 2 with pset_half_b, and is
                    // multiplied by 8 in plain gray mode, for example 16 with both. Entry 1 is 1
                    // only in tile mode.
                    int[] b88_width2 = { 1, 0 };//幅


                    if (pset_half_b)
                    {
                        //骨抜き
                        //デブリ削除

                        b88_width2[0] = 2;
                    }

                    if (pset_gray && !pset_gray_dig)
                    {//なんか残すんだが

                        b88_width2[0] *= 8;
                    }


                    if (pst_tp_t)
                    {
                        b88_width2[1] = 1;
                    }
                    Color[] col2 = new Color[2];
                    // col_get fills sabun3 as [channel][dot] and sets col2, where (10,10,10,10)
                    // marks a dot that carries no colour data of its own.
                    byte[][] sabun4 = col_get(ref sabun3, nrm_col, temp, new[] { o1, osl, o3, osl2, o2 }, ref ks, ref shou, b88_width2, ref col2);

                    // Builds the two dot colours by reading one column of sabun3 across the R, G
                    // and B rows.
                    Color[] col = { Color.FromArgb(255, sabun3[0][0], sabun3[1][0], sabun3[2][0]), Color.FromArgb(255, sabun3[0][1], sabun3[1][1], sabun3[2][1]) };
                    // In half mode with colour output, deny_p rewrites the dot data using the
                    // parity o1, and the colours are rebuilt from its result.
                    if (pset_half_b && !pset_gray)
                    {
                        //骨抜き
                        //デブリ削除 a
                        sabun3 = deny_p(sabun4, sabun3, o1);

                        col = new[]{ Color.FromArgb(255, sabun3[0][0], sabun3[1][0], sabun3[2][0]),
                               Color.FromArgb(255, sabun3[0][1], sabun3[1][1], sabun3[2][1]) };
                    }

                    bool deny_h = false;
                    bool deny_h2 = false;

                    // The base-colour fill is only considered when ps_cd_adht is set and the
                    // monochrome image is not black at this pixel.
                    if (ps_cd_adht)
                    {
                        if (deny_temp != Color.FromArgb(255, 0, 0, 0))
                        {
                            deny_h = true;
                        }
                    }

                    if (col2[0] == Color.FromArgb(10, 10, 10, 10) || col2[1] == Color.FromArgb(10, 10, 10, 10))
                    {//中間データ
                        deny_h2 = true;
                    }



                    if (deny_h && deny_h2)
                    {
                        // The fill colour depends on the mode: blue by default and for modes -1
                        // and 1, green for 0, 2 to 4, 7 and 100, cyan for 5, and yellow for 6.
                        // Half mode uses mid-gray, and the gray modes use white, mid-gray or
                        // black.
                        Color pre_col = Color.FromArgb(255, 0, 0, 255);

                        //下地強調 ジェネレーション4        
                        //さいしゅうとくしゅ
                        if (!pset_gray)
                        {
                            if (!pset_half_b)
                            {
                                if (ps_ck_80mk2_c == -1)
                                {
                                    pre_col = Color.FromArgb(255, 0, 0, 255);
                                }
                                else if (ps_ck_80mk2_c == 100)
                                {
                                    pre_col = Color.FromArgb(255, 0, 255, 0);
                                }
                                else if (ps_ck_80mk2_c == 1)
                                {
                                    pre_col = Color.FromArgb(255, 0, 0, 255);
                                }
                                else if (ps_ck_80mk2_c == 5)
                                {
                                    pre_col = Color.FromArgb(255, 0, 255, 255);
                                }
                                else if (ps_ck_80mk2_c == 6)
                                {
                                    pre_col = Color.FromArgb(255, 255, 255, 0);
                                }
                                else if (ps_ck_80mk2_c == 7)
                                {
                                    pre_col = Color.FromArgb(255, 0, 255, 0);
                                }
                                else if (ps_ck_80mk2_c == 0 || (ps_ck_80mk2_c <= 4 && ps_ck_80mk2_c >= 2))
                                {
                                    pre_col = Color.FromArgb(255, 0, 255, 0);

                                }
                            }
                            else
                            {
                                pre_col = Color.FromArgb(255, 128, 128, 128);

                            }

                        }
                        else
                        {
                            if (!pset_half_b)
                            {
                                if (pset_gray_dig)
                                {
                                    pre_col = Color.FromArgb(255, 255, 255, 255);

                                }
                                else
                                {
                                    pre_col = Color.FromArgb(255, 0, 0, 0);
                                }
                            }
                            else
                            {
                                if (pset_gray_dig)
                                {
                                    pre_col = Color.FromArgb(255, 128, 128, 128);
                                }
                                else
                                {
                                    pre_col = Color.FromArgb(255, 0, 0, 0);

                                }
                            }

                        }

                        // Each of the two dots is checked separately. A continue leaves that dot
                        // unchanged.
                        for (int cou3 = 0; cou3 < 2; cou3++)
                        {
                            int hanbet = 0;
                            if (bol2)
                            {
                                hanbet = 1;
                            }

                            bool dage = false;
                            bool kago = false;
                            // In the gray modes only gray-digital skips anything, namely pixels
                            // with every channel below 32; only half mode with gray-digital goes
                            // on to the promotion branch.
                            if (pset_gray)
                            {
                                if (pset_half_b)
                                {
                                    if (pset_gray_dig)
                                    {
                                        if (temp.R < 32 && temp.G < 32 && temp.B < 32)
                                        {
                                            continue;
                                        }

                                        dage = true;
                                    }
                                }
                                else
                                {
                                    if (pset_gray_dig)
                                    {
                                        if (temp.R < 32
                                             && temp.G < 32
                                             && temp.B < 32)
                                        {
                                            continue;
                                        }

                                    }

                                }

                            }
                            else
                            {
                                // In colour mode, full resolution skips pixels that are all above
                                // 127 or all below 64, and half mode skips pixels that are all
                                // above 63 or all below 24. So only mid-tone mixtures receive a
                                // fill.
                                if (!pset_half_b && pset_gray_dig)
                                {
                                    if (temp.R > 127
                                      && temp.G > 127
                                      && temp.B > 127)
                                    {
                                        continue;
                                    }


                                    if (temp.R < 64
                                        && temp.G < 64
                                        && temp.B < 64)
                                    {
                                        continue;
                                    }

                                }
                                else if (!pset_half_b && !pset_gray_dig)
                                {
                                    if (temp.R > 127
                                        && temp.G > 127
                                        && temp.B > 127)
                                    {
                                        continue;
                                    }


                                    if (temp.R < 64
                                        && temp.G < 64
                                        && temp.B < 64)
                                    {
                                        continue;
                                    }
                                }
                                else if (pset_half_b && pset_gray_dig)
                                {
                                    if (temp.R > 63
                                      && temp.G > 63
                                      && temp.B > 63)
                                    {
                                        continue;
                                    }


                                    if (temp.R < 24
                                        && temp.G < 24
                                        && temp.B < 24)
                                    {
                                        continue;
                                    }

                                    // Half colour modes reach the kago branch instead of the
                                    // default fill.
                                    kago = true;
                                }
                                else if (pset_half_b && !pset_gray_dig)
                                {
                                    if (temp.R > 63
                                      && temp.G > 63
                                      && temp.B > 63)
                                    {
                                        continue;
                                    }


                                    if (temp.R < 24
                                        && temp.G < 24
                                        && temp.B < 24)
                                    {
                                        continue;
                                    }

                                    kago = true;
                                }

                            }

                            if (dage)
                            {

                                // In tile mode, when both dots are markers and both are mid-gray,
                                // only dot hanbet turns white and the loop ends, so the other dot
                                // stays gray.
                                if (pst_tp_t && col2[0] == Color.FromArgb(10, 10, 10, 10) && col2[1] == Color.FromArgb(10, 10, 10, 10) && col[0] == Color.FromArgb(255, 128, 128, 128) && col[1] == Color.FromArgb(255, 128, 128, 128))
                                {
                                    col[hanbet] = Color.FromArgb(255, 255, 255, 255);
                                    break;
                                }
                                else if (col2[cou3] == Color.FromArgb(10, 10, 10, 10))
                                {
                                    // A marked dot is promoted one step. The tests run in this
                                    // order, so 128 becomes 255 and 0 becomes 128, never 255 in
                                    // one go.
                                    if (col[cou3] == Color.FromArgb(255, 128, 128, 128))
                                    {
                                        col[cou3] = Color.FromArgb(255, 255, 255, 255);
                                    }
                                    if (col[cou3] == Color.FromArgb(255, 0, 0, 0))
                                    {
                                        col[cou3] = Color.FromArgb(255, 128, 128, 128);
                                    }
                                }
                            }
                            else if (kago)
                            {
                                // A marked black dot becomes dark gray (64).
                                if (col2[cou3] == Color.FromArgb(10, 10, 10, 10))
                                {
                                    if (col[cou3] == Color.FromArgb(255, 0, 0, 0))
                                    {
                                        col[cou3] = Color.FromArgb(255, 64, 64, 64);

                                    }
                                }

                            }
                            else
                            {

                                if (col2[cou3] == Color.FromArgb(10, 10, 10, 10))
                                {
                                    // A marked dot takes the fill colour unless the mode is 0 to 7
                                    // and the dot is not black, or the mode is 100 and the dot is
                                    // not pure blue. For example, a black dot in mode 5 becomes
                                    // cyan.
                                    if (!(ps_ck_80mk2_c >= 0 && ps_ck_80mk2_c <= 7 && col[cou3] != Color.FromArgb(255, 0, 0, 0))
                                        && !(ps_ck_80mk2_c == 100 && col[cou3] != Color.FromArgb(255, 0, 0, 255)))
                                    {

                                        //色情報なしの拾い物だとわかった時点で色作成
                                        col[cou3] = pre_col;

                                    }
                                }
                            }

                        }

                    }

                    // Palette mapping applies only to colour output. ctrl_pal receives osl and may
                    // change pal1 before cng_col_pal maps the two dots against col_pal.
                    if (!pset_gray_dig && !pset_gray)
                    {
                        ctrl_pal(osl, ref pal1);
                        {
                            cng_col_pal(pal1, ref col, col_pal);
                        }
                    }

                    float min_x2 = min_x;

                    // The row height in lines comes to the integer part of lin2, because hebi_y is
                    // whole.
                    dot_i[dot_i.Count - 1] = (int)(hebi_y + lin2 - hebi_y);

                    // Attribute mode draws nothing here. It stores one colour per output column in
                    // saves and advances max_y as the drawing loop would.
                    if (ck_attr[0])
                    {
                        dot_yoko.Add((int)(min_x + w320 - min_x2));
                        // Each dot spans from min_x up to the integer part of min_x + w320. With a
                        // whole min_x the fraction of w320 is dropped every time, so w320 = 1.5
                        // gives one column per dot.
                        for (; min_x2 < (int)(min_x + w320); min_x2++)
                        {
                            float je = hebi_y;

                            saves.Add(col[0]);

                            // The empty loop only moves je to the next row's top, which is the
                            // integer part of hebi_y + lin2.
                            for (; je < (int)(hebi_y + lin2); je++)
                            {
                            }
                            max_y = je;
                        }



                        min_x = min_x2;
                        if (pst_tp_t)
                        {
                            dot_yoko.Add((int)(min_x + w320 - min_x2));
                            //ダブル
                            for (; min_x2 < (int)(min_x + w320); min_x2++)
                            {
                                float je = hebi_y;

                                saves.Add(col[1]);

                                for (; je < (int)(hebi_y + lin2); je++)
                                {
                                }
                                max_y = je;
                            }
                            min_x = min_x2;
                            // In tile mode a (2,2,2,2) entry follows each pixel's pair of dots in
                            // saves.
                            saves.Add(Color.FromArgb(2, 2, 2, 2));
                        }
                    }
                    else
                    {
                        dot_yoko.Add((int)(min_x + w320 - min_x2));
                        for (; min_x2 < (int)(min_x + w320); min_x2++)
                        {
                            float je = hebi_y;

                            // Fills a w320-by-lin2 block with the first dot's colour.
                            for (; je < (int)(hebi_y + lin2); je++)
                            {
                                bp_bk.SetPixel((int)min_x2, (int)je, col[0]);
                            }
                            max_y = je;
                        }



                        min_x = min_x2;
                        if (pst_tp_t)
                        {
                            dot_yoko.Add((int)(min_x + w320 - min_x2));
                            //ダブル
                            for (; min_x2 < (int)(min_x + w320); min_x2++)
                            {
                                float je = hebi_y;

                                for (; je < (int)(hebi_y + lin2); je++)
                                {
                                    bp_bk.SetPixel((int)min_x2, (int)je, col[1]);
                                }
                                max_y = je;
                            }
                            min_x = min_x2;
                        }


                    }


                    // hebi_x ends as the drawn width of the widest row, and it sets the crop
                    // width.
                    hebi_x = (int)min_x;



                    // Without tile mode the (2,2,2,2) entry is added after every second source
                    // pixel instead.
                    if (o2 == 1 && !pst_tp_t)
                    {
                        saves.Add(Color.FromArgb(2, 2, 2, 2));
                    }
                }

                if (ck_attr[0])
                {
                    // The collected line is repeated once for each output line of this row, giving
                    // attr one entry per drawn line.
                    for (int cou2 = 0; cou2 < dot_i[dot_i.Count - 1]; cou2++)
                    {
                        attr.Add(saves.ToArray());
                    }
                    saves.Clear();

                    // After every fourth source row a one-element (3,3,3,3) entry is inserted into
                    // attr.
                    if (o4 == 3)
                    {
                        attr.Add(new[]{ Color.FromArgb(3,3,3,3) });
                    }
                }
                // The next row starts at the bottom of this one.
                hebi_y = (int)max_y;
            }

            //アトリビュートエラー潰し
            if (ck_attr[0])
            {
                attr_exec(attr, bp_bk, ck_attr[1]);
            }


            if (!ck_attr[0])
            {
                // Dot swapping is only done for dithering modes 0 and 2 outside attribute mode. It
                // uses the final extent and the per-row and per-column sizes.
                if (pset_cmb_dit == 0 || pset_cmb_dit == 2)
                {
                    swap_dot(bp_bk, hebi_x, hebi_y, dot_yoko.ToArray(), dot_i.ToArray());

                }
            }

            // Every lock is released, and mono is disposed, before the bitmaps are copied or
            // returned.
            bp_bk.EndAccess();
            deny.EndAccess();
            mono.Dispose();

            bp_nr.EndAccess();


            // The canvas is drawn at its own size into a bitmap of the drawn extent, so the unused
            // right and bottom margins are clipped away.
            Bitmap bmp_back2 = new Bitmap(
             hebi_x,
             hebi_y,
             PixelFormat.Format24bppRgb);
            Graphics g2 = Graphics.FromImage(bmp_back2);
            g2.InterpolationMode = InterpolationMode.NearestNeighbor;
            g2.DrawImage(bmp_back, 0, 0, bmp_back.Width, bmp_back.Height);
            g2.Dispose();
            bmp_back.Dispose();

            // Unless cb_dot_by is checked, the result is stretched with nearest-neighbour to the
            // size that bg_load stored for this thread.
            if (!cb_dot_by.Checked)
            {
                Bitmap bmp22 = new Bitmap(
                  ps_out_size[0],
                 ps_out_size[1],
                 PixelFormat.Format24bppRgb);
                Graphics g3 = Graphics.FromImage(bmp22);
                g3.InterpolationMode = InterpolationMode.NearestNeighbor;
                g3.DrawImage(bmp_back2, 0, 0, bmp22.Width, bmp22.Height);
                g3.Dispose();
                bmp_back2.Dispose();
                bmp_back2 = bmp22;

            }


            return bmp_back2;
        }

    }
}
