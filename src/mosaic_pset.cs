/*
 * Works on pairs of pixels held as byte[channel][pixel], with three channels and pixel indices 0
 * and 1, and snaps channels to 0 or 255. cyan_magn_a and p80cyan_magn_1 choose each pixel's output
 * from its source pattern, a neighbour pattern in bk and the tp_c flag. They write into o_ret and
 * log the chosen kind (3 or 5) in a shared int array, so pixel 1 is decided against pixel 0's
 * result. deny_p with excng_c pushes mid-strength channels to an extreme, and rop_p can swap the
 * two pixels. set_dynamic stretches a bitmap's levels over the range pal_setting measures;
 * pal_setting with pal_sele_list can also group pal_depth's entries into up to sixteen categories
 * and pick one colour per category into max2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace _88grap
{
    partial class Form1
    {
        //隣の色が中間の場合色を決める
        bool[] cyan_magn_a(ref byte[][] o_ret, int tp_c,
            //周囲60輝度のデータ        //
            byte[][] bk, int pc80,
            //網点処理した色のデータ    //
            byte[][] org,
            //[0]は原画　[1]はログ
            int[][] b_bk_org_pix)            //[cyan,magn],[輝度]
        {
            // Only bk_col[1] is read below, tested against 3, as the neighbour's logged kind.
            int[] bk_col = b_bk_org_pix[0];//最大輝度情報の色
            // ch is the shared log row, so writes to it reach the caller; region 2 reads ch[0]
            // after region 1 may have set it.
            int[] ch = b_bk_org_pix[1];

            // o[i] turns true only when pixel i matches the region 1 or region 2 pattern; region 3
            // logs a kind but sets no flag.
            bool[] o = new bool[2];

            //周囲60輝度が
            #region 1
            if (
                org[0][0] != 0 &&
                org[1][0] == 0 &&
                org[2][0] != 0
                )
            {
                // With pc80 5 and bk_col[1] 3, bk's second pixel decides: only channel 0 set gives
                // (0,255,255), channels 1 and 2 set with 0 clear gives (255,0,0). Otherwise tp_c 0
                // gives (255,0,0) and any other tp_c gives (0,255,255).
                if (pc80 == 5)
                {
                    if (
                                bk[0][1] != 0 &&
                        bk[1][1] == 0 &&
                        bk[2][1] == 0 &&
                        bk_col[1] == 3
                        )
                    {
                        //cyanの文字色の場合
                        o_ret[0][0] = 0;
                        o_ret[1][0] = o_ret[2][0] = 255;
                    }
                    else if (
                        bk[0][1] == 0 &&
                        bk[1][1] != 0 &&
                        bk[2][1] != 0 &&
                        bk_col[1] == 3
                        )
                    {
                        //magnの文字色の場合
                        o_ret[0][0] = 255;
                        o_ret[1][0] = o_ret[2][0] = 0;
                    }
                    else
                    {
                        if (tp_c == 0)
                        {//cyanを出す
                            o_ret[0][0] = 255;
                            o_ret[1][0] = o_ret[2][0] = 0;
                        }
                        else
                        {//magnを出す
                            o_ret[0][0] = 0;
                            o_ret[1][0] = o_ret[2][0] = 255;
                        }
                    }
                }
                else if (pc80 != 3)
                {//珍しい処理（わざと挙げてみた）
                    // Reached for any pc80 other than 5 and 3. Compared with the pc80 5 branch,
                    // every (0,255,255) outcome becomes all zero, and the second test needs bk's
                    // second pixel fully zero. With pc80 3 neither branch runs, so o_ret pixel 0
                    // keeps what the caller passed while the log and flag below are still set.
                    if (
                                bk[0][1] != 0 &&
                        bk[1][1] == 0 &&
                        bk[2][1] == 0 &&
                        bk_col[1] == 3
                        )//停止
                    {
                        //cyanの文字色の場合
                        o_ret[0][0] = o_ret[1][0] = 0;
                        o_ret[2][0] = 0;
                    }
                    else if (
                        bk[0][1] == 0 &&
                        bk[1][1] == 0 &&
                        bk[2][1] == 0 &&
                        bk_col[1] == 3
                        )
                    {
                        //magnの文字色の場合
                        o_ret[0][0] = 255;
                        o_ret[1][0] = o_ret[2][0] = 0;
                    }
                    else
                    {
                        if (tp_c == 0)
                        {//cyanを出す
                            o_ret[0][0] = 255;
                            o_ret[1][0] = o_ret[2][0] = 0;
                        }
                        else
                        {//magnを出す
                            o_ret[0][0] = o_ret[1][0] = 0;
                            o_ret[2][0] = 0;
                        }
                    }
                }
                // Set whenever the region 1 pattern matched, including pc80 3 where nothing was
                // written; region 2 relies on ch[0] being 3.
                ch[0] = 3;//cyanを出した
                o[0] = true;
            }
            #endregion

            //周囲60輝度が
            #region 2
            if (
                org[0][1] != 0 &&
                org[1][1] == 0 &&
                org[2][1] != 0
                )
            {
                // Same decision as region 1 for pixel 1, but the neighbour is pixel 0 as just
                // written in o_ret and its log ch[0], in place of bk and bk_col. Region 1 must
                // therefore run first; if it did not match, o_ret pixel 0 and ch[0] hold the
                // caller's values.
                if (pc80 == 5)
                {
                    if (
                                o_ret[0][0] != 0 &&
                        o_ret[1][0] == 0 &&
                        o_ret[2][0] == 0 &&
                        ch[0] == 3
                        )
                    {
                        //cyanの文字色の場合
                        o_ret[0][1] = 0;
                        o_ret[1][1] = o_ret[2][1] = 255;
                    }
                    else if (
                        o_ret[0][0] == 0 &&
                        o_ret[1][0] != 0 &&
                        o_ret[2][0] != 0 &&
                        ch[0] == 3
                        )
                    {
                        //magnの文字色の場合
                        o_ret[0][1] = 255;
                        o_ret[1][1] = o_ret[2][1] = 0;
                    }
                    else
                    {
                        if (tp_c == 0)
                        {//cyanを出す
                            o_ret[0][1] = 255;
                            o_ret[1][1] = o_ret[2][1] = 0;
                        }
                        else
                        {//magnを出す
                            o_ret[0][1] = 0;
                            o_ret[1][1] = o_ret[2][1] = 255;
                        }
                    }
                }
                else if (pc80 != 3)
                {//珍しい処理（わざと挙げてみた）
                    // Mirrors the pc80 branch of region 1: a neighbour with only channel 0 set
                    // gives all zero, a fully zero neighbour gives (255,0,0).
                    if (
                                o_ret[0][0] != 0 &&
                        o_ret[1][0] == 0 &&
                        o_ret[2][0] == 0 &&
                        ch[0] == 3
                        )//停止
                    {
                        //cyanの文字色の場合
                        o_ret[0][1] = o_ret[1][1] = 0;
                        o_ret[2][1] = 0;
                    }
                    else if (
                        o_ret[0][0] == 0 &&
                        o_ret[1][0] == 0 &&
                        o_ret[2][0] == 0 &&
                        ch[0] == 3
                        )
                    {
                        //magnの文字色の場合
                        o_ret[0][1] = 255;
                        o_ret[1][1] = o_ret[2][1] = 0;
                    }
                    else
                    {
                        if (tp_c == 0)
                        {//cyanを出す
                            o_ret[0][1] = 255;
                            o_ret[1][1] = o_ret[2][1] = 0;
                        }
                        else
                        {//magnを出す
                            o_ret[0][1] = o_ret[1][1] = 0;
                            o_ret[2][1] = 0;
                        }
                    }
                }
                // Flag and log for pixel 1; ch[1] is not read again inside this method.
                o[1] = true;
                ch[1] = 3;//cyanを出した
            }
            #endregion

            //周囲60輝度が
            for (int i = 0; i < 2; i++)
            {
                #region 3
                // Region 3 matches (0, nonzero, nonzero) sources; since regions 1 and 2 need
                // channel 0 nonzero, it never overwrites a pixel set there. It writes (0,255,0)
                // unless pc80 is 5, logs 5, and leaves o[i] false.
                if (
                    org[0][i] == 0 &&
                    org[1][i] != 0 &&
                    org[2][i] != 0
                    )
                {
                    if (pc80 != 5)
                    {
                        o_ret[1][i] = 255;
                        o_ret[0][i] = o_ret[2][i] = 0;
                    }
                    // For i 0 this runs after region 2 has already tested ch[0], so it cannot
                    // change that test.
                    ch[i] = 5;
                }
                #endregion
            }

            // The caller gets the match flags; the colours come back through o_ret and the log
            // through b_bk_org_pix[1].
            return o;
        }

        //色が中間の場合もう一色も重ねる
        bool[] p80cyan_magn_1(ref byte[][] o_ret, int tp_c,
            //周囲60輝度のデータ        // 
            byte[][] bk,
            //網点処理した色のデータ    //
            byte[][] col,
            //[0]は原画　[1]はログ
            int[][] b_bk_org_pix)            //[cyan,magn],[輝度]
        {
            // Only bk_col[1] is read, compared with 3 for the first pattern and with 5 for the
            // second.
            int[] bk_col = b_bk_org_pix[0];//最大輝度情報の色
            // Shared log row; block 1 and region 2 below communicate through ch[0].
            int[] ch = b_bk_org_pix[1];
            // o[i] marks that pixel i matched one of the two source patterns.
            bool[] o = new bool[2];
            // Source pixel 0 with channels 0 and 2 set and 1 clear. If bk's second pixel has only
            // channel 0 set (and bk_col[1] is 3), pixel 0 becomes (0,0,255); if only channel 2,
            // (255,0,0): pixel 0 takes the channel the neighbour holds not. Otherwise tp_c 0 gives
            // (255,0,0) and any other tp_c (0,0,255).
            if (
                col[0][0] != 0 &&
                col[1][0] == 0 &&
                col[2][0] != 0
                )
            {
                {//隣はシアン文字でした
                    if (
                                bk[0][1] != 0 &&
                        bk[1][1] == 0 &&
                        bk[2][1] == 0 &&
                        bk_col[1] == 3
                        )
                    {
                        o_ret[2][0] = 255;
                        o_ret[0][0] = 0;
                        o_ret[1][0] = 0;
                    }
                    else
                    //90度回転が必要かもしれない
                    if (
                        bk[0][1] == 0 &&
                        bk[1][1] == 0 &&
                        bk[2][1] != 0 &&
                        bk_col[1] == 3
                        )
                    {//90は回避
                        o_ret[1][0] = 0;
                        o_ret[2][0] = 0;
                        o_ret[0][0] = 255;
                    }
                    else
                    {
                        if (tp_c == 0)
                        {
                            o_ret[0][0] = 255;
                            o_ret[1][0] = o_ret[2][0] = 0;
                        }
                        else
                        {
                            o_ret[0][0] = o_ret[1][0] = 0;
                            o_ret[2][0] = 255;
                        }
                    }
                }
                // Logged as kind 3 so region 2 can alternate against it.
                ch[0] = 3;
                o[0] = true;
            }



            #region 2
            if (
                col[0][1] != 0 &&
                col[1][1] == 0 &&
                col[2][1] != 0
                )
            {
                // Pixel 1 alternates against pixel 0's result: pixel 0 (nonzero,0,0) with log 3
                // makes pixel 1 (0,0,255), and pixel 0 (0,0,nonzero) makes it (255,0,0). Example:
                // both sources (200,0,200), bk not matching, tp_c 0: pixel 0 becomes (255,0,0),
                // then pixel 1 becomes (0,0,255).
                if (
                            o_ret[0][0] != 0 &&
                    o_ret[1][0] == 0 &&
                    o_ret[2][0] == 0 &&
                    ch[0] == 3
                    )
                {
                    o_ret[2][1] = 255;
                    o_ret[0][1] = 0;
                    o_ret[1][1] = 0;
                }
                else
                //90度回転が必要かもしれない
                if (
                    o_ret[0][0] == 0 &&
                    o_ret[1][0] == 0 &&
                    o_ret[2][0] != 0 &&
                    ch[0] == 3
                    )
                {//90は回避
                    o_ret[1][1] = 0;
                    o_ret[2][1] = 0;
                    o_ret[0][1] = 255;
                }
                else
                {
                    if (tp_c == 0)
                    {
                        o_ret[0][1] = 255;
                        o_ret[1][1] = o_ret[2][1] = 0;
                    }
                    else
                    {
                        o_ret[0][1] = o_ret[1][1] = 0;
                        o_ret[2][1] = 255;
                    }
                }
                // ch[1] is written but not read again here; it goes back to the caller.
                o[1] = true;
                ch[1] = 3;
            }
            #endregion



            // Second source pattern, channels 1 and 2 set with 0 clear; it excludes block 1 on
            // channel 0, so at most one of the two writes pixel 0 and ch[0]. Neighbour only
            // channel 1 with bk_col[1] 5 gives (0,0,255), only channel 2 gives (0,255,0); else
            // tp_c 0 gives (0,255,0), otherwise (0,0,255).
            if (
                col[0][0] == 0 &&
                col[1][0] != 0 &&
                col[2][0] != 0
                )
            {
                {//隣はマゼンダ文字でした
                    if (
                                bk[0][1] == 0 &&
                        bk[1][1] != 0 &&
                        bk[2][1] == 0 &&
                        bk_col[1] == 5
                        )
                    {
                        o_ret[2][0] = 255;
                        o_ret[0][0] = 0;
                        o_ret[1][0] = 0;
                    }
                    else
                    //90度回転が必要かもしれない
                    if (
                        bk[0][1] == 0 &&
                        bk[1][1] == 0 &&
                        bk[2][1] != 0 &&
                        bk_col[1] == 5
                        )
                    {//90は回避
                        o_ret[1][0] = 255;
                        o_ret[0][0] = 0;
                        o_ret[2][0] = 0;
                    }
                    else
                    {
                        if (tp_c == 0)
                        {
                            o_ret[1][0] = 255;
                            o_ret[0][0] = 0;
                            o_ret[2][0] = 0;
                        }
                        else
                        {//弾いた
                            o_ret[2][0] = 255;
                            o_ret[1][0] = 0;
                            o_ret[0][0] = 0;
                        }
                    }
                }
                // Logged as kind 5, which the last region tests.
                ch[0] = 5;
                o[0] = true;
            }

            //周囲60輝度が
            #region 2
            if (
                col[0][1] == 0 &&
                col[1][1] != 0 &&
                col[2][1] != 0
                )
            {
                // Pixel 1 alternates with pixel 0 between channel 1 and channel 2 when ch[0] is 5.
                // If pixel 0 matched the first pattern instead, ch[0] is 3, both tests fail and
                // tp_c alone decides.
                if (
                            o_ret[0][0] == 0 &&
                    o_ret[1][0] != 0 &&
                    o_ret[2][0] == 0 &&
                    ch[0] == 5
                    )
                {
                    o_ret[2][1] = 255;
                    o_ret[0][1] = 0;
                    o_ret[1][1] = 0;
                }
                else
                //90度回転が必要かもしれない
                if (
                    o_ret[0][0] == 0 &&
                    o_ret[1][0] == 0 &&
                    o_ret[2][0] != 0 &&
                    ch[0] == 5
                    )
                {//90は回避
                    o_ret[1][1] = 255;
                    o_ret[0][1] = 0;
                    o_ret[2][1] = 0;
                }
                else
                {
                    if (tp_c == 0)
                    {
                        o_ret[1][1] = 255;
                        o_ret[0][1] = 0;
                        o_ret[2][1] = 0;
                    }
                    else
                    {
                        o_ret[2][1] = 255;
                        o_ret[1][1] = 0;
                        o_ret[0][1] = 0;
                    }
                }
                o[1] = true;
                ch[1] = 5;
            }
            #endregion
            // Colours return through o_ret; flags report which pixels matched either pattern.
            return o;
        }
        //強すぎた時に弱める
        byte[][] deny_p(byte[][] org, byte[][] ret, int tp_c)
        {
            // Both pixels are checked; ret is changed in place by excng_c and also returned, and
            // org is passed through to excng_c, which does not read it.
            for (int i = 0; i < 2; i++)
            {
                // A pixel with all three channels exactly 64 is left untouched.
                if (ret[0][i] != 64 || ret[1][i] != 64 || ret[2][i] != 64)
                {
                    // One channel above 245 with both others in the middle band 10..245: both
                    // middle channels go to excng_c and are pushed in opposite directions. Example
                    // with tp_c 0: (250,100,100) becomes (250,255,0).
                    if (ret[0][i] > 245 &&
                        ret[1][i] > 9 && ret[1][i] <= 245 &&
                        ret[2][i] > 9 && ret[2][i] <= 245
                        )//赤が強すぎる場合
                    {
                        ret = excng_c(org, ret,
                            1, 2, i, tp_c);
                    }
                    else
                    if (ret[1][i] > 245 &&
                        ret[0][i] > 9 && ret[0][i] <= 245 &&
                        ret[2][i] > 9 && ret[2][i] <= 245
                        )//緑が強すぎる場合
                    {
                        ret = excng_c(org, ret,
                            0, 2, i, tp_c);
                    }
                    else
                    if (ret[2][i] > 245 &&
                        ret[0][i] > 9 && ret[0][i] <= 245 &&
                        ret[1][i] > 9 && ret[1][i] <= 245
                        )//青が強すぎる場合
                    {
                        ret = excng_c(org, ret,
                            0, 1, i, tp_c);
                    }
                    else
                    {
                        // No two-channel case matched, so single-channel cases are tried in order
                        // and only the first match acts; ck_p2 of -1 makes excng_c stop after one
                        // channel.
                        if (ret[0][i] > 245 && ret[1][i] > 9 && ret[1][i] <= 245)//赤が強すぎる場合
                        {
                            ret = excng_c(org, ret,
                                1, -1, i, tp_c);
                        }
                        else
                        if (ret[0][i] > 245 && ret[2][i] > 9 && ret[2][i] <= 245)//赤が強すぎる場合
                        {
                            ret = excng_c(org, ret,
                                2, -1, i, tp_c);
                        }
                        else

                        if (ret[0][i] < 9 && ret[2][i] > 245 && ret[1][i] > 9 && ret[1][i] <= 245)//緑が強すぎる場合
                        {
                            // Channel 0 below 9 and channel 2 above 245 with a middle channel 1:
                            // channel 1 is pushed to an extreme.
                            ret = excng_c(org, ret,
                                1, -1, i, tp_c);
                        }
                        else
                        if (ret[0][i] < 9 && ret[1][i] > 245 && ret[2][i] > 9 && ret[2][i] <= 245)//緑が強すぎる場合
                        {
                            // Channel 0 below 9 and channel 1 above 245 with a middle channel 2:
                            // channel 2 is pushed.
                            ret = excng_c(org, ret,
                                2, -1, i, tp_c);
                        }
                        else
                        if (ret[0][i] > 9 && ret[0][i] <= 245 && ret[1][i] > 245)//青が強すぎる場合
                        {
                            // Channel 0 in the middle band with channel 1 above 245: channel 0 is
                            // pushed.
                            ret = excng_c(org, ret,
                                0, -1, i, tp_c);
                        }
                        else
                        if (ret[0][i] > 9 && ret[0][i] <= 245 && ret[2][i] > 245)//青が強すぎる場合
                        {
                            // Channel 0 in the middle band with channel 2 above 245: channel 0 is
                            // pushed.
                            ret = excng_c(org, ret,
                                0, -1, i, tp_c);
                        }
                    }
                }
            }
            // Same array the caller passed, now with adjusted channels.
            return ret;
        }

        /// <summary>
        /// Snaps channel ck_p1 of pixel ind to 0 or 255 after a bias of n, and channel ck_p2, if
        /// not negative, after the opposite bias, so the pair is pushed apart; sor is changed in
        /// place and returned.
        /// </summary>
        byte[][] excng_c(byte[][] org, byte[][] sor, int ck_p1, int ck_p2, int ind, int tp_c)
        {
            // tp_c 0 gives a bias of +86, any other tp_c -86.
            int n = -86;
            if (tp_c == 0)
                n = -n;
            if (ind % 2 == 1) tp_c = -tp_c;
            // Threshold after bias: with +86, a value of 42 gives 128 and becomes 255 while 41
            // gives 127 and becomes 0; with -86 the cut point is 214.
            int s = n + sor[ck_p1][ind];
            if (s > 127) s = 255;
            else s = 0;
            sor[ck_p1][ind] = (byte)s;
            // Single-channel mode used by deny_p's fallback cases.
            if (ck_p2 < 0) return sor;
            // Opposite bias for the second channel; with tp_c 0 and 100 it gives 14 and becomes 0.
            s = -n + sor[ck_p2][ind];
            if (s > 127) s = 255;
            else s = 0;
            sor[ck_p2][ind] = (byte)s;
            return sor;
        }

        //画面ローテーション
        void rop_p(int til_p /*タイル番号*/,
            ref byte[][] c_pix /*色情報*/,
            byte[] cng /*置き換える色*/,
            int[] bk_60_col /*60輝度とビックリマーク*/)
        {
            //画面ローテーション
            if (til_p == 0)
                for (int p = 0; p < 2; p++)
                    for (int w = 0; w < cng.Length; w++)
                    {
                        // Any value in cng equal to either bk_60_col[0] or bk_60_col[1] triggers
                        // the swap, and only when til_p is 0.
                        if (cng[w] == bk_60_col[p])
                        {
                            // Pixel 0's three channels are saved before pixel 1 is copied over
                            // them.
                            var s = new byte[]{
                                            c_pix[0][0],
                                            c_pix[1][0],
                                            c_pix[2][0]};
                            for (int ci = 0; ci < 3; ci++)
                            {
                                c_pix[ci][0] = c_pix[ci][1];
                                c_pix[ci][1] = s[ci];
                            }
                            // Returning after the first match limits the call to one swap; a
                            // second match would swap the pixels back.
                            return;
                        }
                    }
        }


        /// <summary>
        /// Stretches the bitmap's levels in place: the darkest channel value found maps to 0 and an
        /// upper bound derived from the brightest maps to 255.
        /// </summary>
        void set_dynamic(BitmapPlus bmpP,
        int x /*サイズ横*/, int y /*サイズ縦*/)
        {
            // max starts at 0 and min at 255 so pal_setting's running comparisons can move them.
            int[] max = new int[3];
            int[] min = new int[] { 0xff, 0xff, 0xff };
            int[][] max2 = null;
            float guess_max = 48;
            if (pset_half_b) guess_max = 96;
            // pset_half_b takes precedence: the 12 only applies when it is off.
            if (pset_gray_dig && (!pset_half_b)) guess_max = 12;
            // Passing null for max2 makes pal_setting return right after the min/max scan.
            pal_setting(ref min, ref max, bmpP, x, y, ref max2, 0);

            // One offset and one range for all channels, so the three channels are scaled alike.
            float dif = min.Min();
            float dic = max.Max();

            // When the brightest-to-darkest ratio is below guess_max, the top is raised by the
            // range times guess_max and clamped to 255. Example: dif 100, dic 200, guess 48: dic
            // becomes 255. If dif is 0 the ratio is infinite, or NaN when dic is 0 too, and the
            // test fails.
            if ((dic / dif) < guess_max)
            {
                float eco = (dic - dif) * guess_max;
                dic += eco;
                if (dic > 255f) dic = 255f;
            }
            // Guards the division below when every channel holds one value, where re would be 0.
            float re = dic - dif;
            if (re < 1) re = 1;
            for (int i = 0; i < y; i++)
            {
                for (int j = 0; j < x; j++)
                {
                    Color cc = bmpP.GetPixel(j, i);
                    // Example: dif 100, re 155: a value of 200 gives 164 and 100 gives 0. Every
                    // channel lies between dif and dic, so results stay within 0..255 before the
                    // byte cast.
                    int cR = (int)(255 * (cc.R - dif) / re);
                    int cG = (int)(255 * (cc.G - dif) / re);
                    int cB = (int)(255 * (cc.B - dif) / re);
                    // Alpha is copied unchanged.
                    bmpP.SetPixel(j, i, Color.FromArgb(cc.A, (byte)cR, (byte)cG, (byte)cB));
                }
            }

        }
        //パレット設定
        void pal_setting(ref int[] min, ref int[] max,    /*丸め処理に使う一番暗い場所に光を灯す*/
            BitmapPlus bmpP, int x /*サイズ横*/, int y /*サイズ縦*/,
            ref int[][] max2,  /*全パレットのイメージ*/ int depth2)
        {
            // pl collects entries from pal_depth; judged by their use below, [0] is a category and
            // [1]..[3] are three colour values.
            List<int[]> pl = new List<int[]>();
            for (int i = 0; i < y; i++)
                for (int j = 0; j < x; j++)
                {
                    Color c = bmpP.GetPixel(j, i);
                    // Running per-channel extremes update the caller's arrays, so they must start
                    // high for min and low for max.
                    if (c.R < min[0]) min[0] = c.R;
                    if (c.G < min[1]) min[1] = c.G;
                    if (c.B < min[2]) min[2] = c.B;
                    if (c.R > max[0]) max[0] = c.R;
                    if (c.G > max[1]) max[1] = c.G;
                    if (c.B > max[2]) max[2] = c.B;
                    pal_depth(c, ref pl, depth2);
                }
            // set_dynamic's path: only min and max are wanted.
            if (max2 == null) return;
            // imc[c] records that category c received at least one entry.
            bool[] imc = new bool[16];

            // In gray mode no grouping happens, and the loop at the end resets all sixteen max2
            // entries to zeros.
            if (!pset_gray_dig)
            {
                // Once an all-zero category 0 entry is seen, rep_b makes every later category 0
                // entry be skipped.
                bool rep_b = false;
                List<int[]> P0 = new List<int[]>();
                List<int[]> P1 = new List<int[]>();
                List<int[]> P2 = new List<int[]>();
                List<int[]> P3 = new List<int[]>();
                List<int[]> P4 = new List<int[]>();
                List<int[]> P5 = new List<int[]>();
                List<int[]> P6 = new List<int[]>();
                List<int[]> P7 = new List<int[]>();
                List<int[]> P8 = new List<int[]>();
                List<int[]> P9 = new List<int[]>();
                List<int[]> Pa = new List<int[]>();
                List<int[]> Pb = new List<int[]>();
                List<int[]> Pc = new List<int[]>();
                List<int[]> Pd = new List<int[]>();
                List<int[]> Pe = new List<int[]>();
                List<int[]> Pf = new List<int[]>();
                for (var i = 0; i < pl.Count; i++)
                {
                    switch (pl[i][0])
                    {
                        case 0:
                            // di is the absolute sum of the three values; for category 0 the same
                            // number is stored as both score and second key.
                            var di = Math.Abs(-pl[i][1] - pl[i][2] - pl[i][3]);
                            var dif = di;
                            // An all-zero entry clears P0 and leaves one zero entry, so category 0
                            // then yields (0,0,0) whatever came before.
                            if (pl[i][1] == 0 && pl[i][2] == 0 && pl[i][3] == 0)
                            {
                                P0.Clear();
                                P0.Add(new int[5]);
                                imc[0] = true;
                                rep_b = true;
                                continue;
                            }
                            else if (rep_b)
                            {
                                continue;
                            }
                            else
                            {
                                P0.Add(new[] { di, pl[i][1], pl[i][2], pl[i][3], dif });
                                imc[0] = true;
                            }
                            break;
                            //y
                        case 1:
                            // Each entry stores [score, three values, second key]. Category 1
                            // scores the third value minus the mean of the first two; key is the
                            // spread of the first two. Example: (10,20,90) gives 75 and 10.
                            var ya = pl[i][3] - (pl[i][2] + pl[i][1]) / 2f;
                            var dj = Math.Abs(pl[i][2] - pl[i][1]);
                            P1.Add(new[] { (int)ya, pl[i][1], pl[i][2], pl[i][3], dj });
                            imc[1] = true;
                            break;
                        //m
                        case 2:
                            // Categories 2 to 6 use the same form, each singling out a different
                            // value against the mean of the other two.
                            var yb = pl[i][1] - (pl[i][3] + pl[i][2]) / 2f;
                            var ub = Math.Abs(pl[i][3] - pl[i][2]);
                            P2.Add(new[] { (int)yb, pl[i][1], pl[i][2], pl[i][3], ub });
                            imc[2] = true;
                            break;
                        //c
                        case 3:
                            var yc = (pl[i][3] + pl[i][1]) / 2f - pl[i][2];
                            var uc = Math.Abs(pl[i][3] - pl[i][1]);
                            P3.Add(new[] { (int)yc, pl[i][1], pl[i][2], pl[i][3], uc });
                            imc[3] = true;
                            break;
                        //k
                        case 4:
                            var yk = pl[i][2] - (pl[i][1] + pl[i][3]) / 2f;
                            var uk = Math.Abs(pl[i][1] - pl[i][3]);
                            P4.Add(new[] { (int)yk, pl[i][1], pl[i][2], pl[i][3], uk });
                            imc[4] = true;
                            break;
                        case 5:
                            var yg = (pl[i][3] + pl[i][2]) / 2f - pl[i][1];
                            var ug = Math.Abs(pl[i][3] - pl[i][2]);
                            P5.Add(new[] { (int)yg, pl[i][1], pl[i][2], pl[i][3], ug });
                            imc[5] = true;
                            break;
                        case 6:
                            var yr = (pl[i][2] + pl[i][1]) / 2f - pl[i][3];
                            var ur = Math.Abs(pl[i][2] - pl[i][1]);
                            P6.Add(new[] { (int)yr, pl[i][1], pl[i][2], pl[i][3], ur });
                            imc[6] = true;
                            break;
                        case 7:
                            // Category 7 scores the sum's distance from 669 and keys the mean's
                            // distance from 255; pal_sele_list treats it on its own.
                            var yi = Math.Abs(pl[i][1] + pl[i][2] + pl[i][3] - 669f);
                            var d = Math.Abs((pl[i][1] + pl[i][2] + pl[i][3]) / 3f - 255f);
                            P7.Add(new[] { (int)yi, pl[i][1], pl[i][2], pl[i][3], (int)d });
                            imc[7] = true;
                            break;
                        case 8:
                            // Categories 8 to 13 repeat the forms of 1 to 6 as a distance from
                            // 128, so the score is never negative.
                            var y8 = Math.Abs(pl[i][3] - (pl[i][1] + pl[i][2]) / 2f - 128);
                            var u8 = Math.Abs(pl[i][1] - pl[i][2]);
                            P8.Add(new[] { (int)y8, pl[i][1], pl[i][2], pl[i][3], u8 });
                            imc[8] = true;
                            break;
                        case 9:
                            var y9 = Math.Abs(pl[i][1] - (pl[i][3] + pl[i][2]) / 2f - 128);
                            var u9 = Math.Abs(pl[i][3] - pl[i][2]);
                            P9.Add(new[] { (int)y9, pl[i][1], pl[i][2], pl[i][3], u9 });
                            imc[9] = true;
                            break;
                        case 10:
                            var ya1 = Math.Abs((pl[i][3] + pl[i][1]) / 2f - pl[i][2] - 128);
                            var ua1 = Math.Abs(pl[i][3] - pl[i][1]);
                            Pa.Add(new[] { (int)ya1, pl[i][1], pl[i][2], pl[i][3], ua1 });
                            imc[10] = true;
                            break;
                        case 11:
                            var ya2 = Math.Abs(pl[i][2] - (pl[i][3] + pl[i][1]) / 2f - 128);
                            var ua2 = Math.Abs(pl[i][3] - pl[i][1]);
                            Pb.Add(new[] { (int)ya2, pl[i][1], pl[i][2], pl[i][3], ua2 });
                            imc[11] = true;
                            break;
                        case 12:
                            var ya3 = Math.Abs((pl[i][3] + pl[i][2]) / 2f - pl[i][1] - 128);
                            var ua3 = Math.Abs(pl[i][3] - pl[i][2]);
                            Pc.Add(new[] { (int)ya3, pl[i][1], pl[i][2], pl[i][3], ua3 });
                            imc[12] = true;
                            break;
                        case 13:
                            var ya4 = Math.Abs((pl[i][2] + pl[i][1]) / 2f - pl[i][3] - 128);
                            var ua4 = Math.Abs(pl[i][2] - pl[i][1]);
                            Pd.Add(new[] { (int)ya4, pl[i][1], pl[i][2], pl[i][3], ua4 });
                            imc[13] = true;
                            break;
                        case 14:
                            // Categories 14 and 15 score the mean; keys are the sum's distance
                            // from 320 and from 144, and pal_sele_list picks by key.
                            var ya5 = (pl[i][1] + pl[i][2] + pl[i][3]) / 3f;
                            var ua5 = Math.Abs(pl[i][1] + pl[i][2] + pl[i][3] - 320);
                            Pe.Add(new[] { (int)ya5, pl[i][1], pl[i][2], pl[i][3], ua5 });
                            imc[14] = true;
                            break;
                        case 15:
                            var ya6 = (pl[i][1] + pl[i][2] + pl[i][3]) / 3f;
                            var ua6 = Math.Abs(pl[i][1] + pl[i][2] + pl[i][3] - 128 - 16);
                            Pf.Add(new[] { (int)ya6, pl[i][1], pl[i][2], pl[i][3], ua6 });
                            imc[15] = true;
                            break;

                        // Categories outside 0..15 are dropped.
                        default:
                            break;
                    }
                }
                // One colour per category is chosen into max2; max2 must have at least 16 slots
                // because of the loop at the end.
                max2[0] = pal_sele_list(ref P0, 0, depth2);
                max2[1] = pal_sele_list(ref P1, 1, depth2);
                max2[2] = pal_sele_list(ref P2, 2, depth2);
                max2[3] = pal_sele_list(ref P3, 3, depth2);
                max2[4] = pal_sele_list(ref P4, 4, depth2);
                max2[5] = pal_sele_list(ref P5, 5, depth2);
                max2[6] = pal_sele_list(ref P6, 6, depth2);
                max2[7] = pal_sele_list(ref P7, 7, depth2);
                // Categories 8 to 15 are only filled when depth2 is 16; otherwise any that were
                // seen keep max2's earlier contents.
                if (depth2 == 16)
                {
                    max2[8] = pal_sele_list(ref P8, 8, depth2);
                    max2[9] = pal_sele_list(ref P9, 9, depth2);
                    max2[10] = pal_sele_list(ref Pa, 10, depth2);
                    max2[11] = pal_sele_list(ref Pb, 11, depth2);
                    max2[12] = pal_sele_list(ref Pc, 12, depth2);
                    max2[13] = pal_sele_list(ref Pd, 13, depth2);
                    max2[14] = pal_sele_list(ref Pe, 14, depth2);
                    max2[15] = pal_sele_list(ref Pf, 15, depth2);
                }
            }
            // Categories that got no entry are set to (0,0,0).
            for (int i = 0; i < imc.Length; i++)
            {
                if (!imc[i])
                    max2[i] = new int[3];
            }
        }

        /// <summary>
        /// Returns the three colour values of one entry chosen from a category's list by its score
        /// [0] or key [4].
        /// </summary>
        int[] pal_sele_list(ref List<int[]> lst, int ind, int depth)
        {
            // An empty list gives (0,0,0).
            if (lst.Count == 0)
                return new int[3];
            // v holds best score, best key, chosen index; index 0 is the result if no entry ever
            // qualifies.
            int[] v = new int[] { 0x400, 0x400, 0 };
            if (ind == 7)
            {
                //最も暗い色
                for (int j = 0; j < lst.Count; j++)
                {
                    // Category 7: depth 16 takes the smallest score, depth 8 the smallest key;
                    // with <= the last of equal values wins, e.g. scores 5,3,3 pick index 2. Any
                    // other depth keeps index 0.
                    if (lst[j][0] <= v[0] && depth == 16
                        || lst[j][4] <= v[1] && depth == 8)
                    {
                        v[0] = lst[j][0];
                        v[1] = lst[j][4];
                        v[2] = j;
                    };
                }
            }//最大輝度
            else if (ind == 0 || ind == 14 || ind == 15)
            {
                // Categories 0, 14 and 15 take the smallest key at any depth, the last of equal
                // keys winning.
                for (int j = 0; j < lst.Count; j++)
                {
                    if (lst[j][4] <= v[1])
                    {
                        v[0] = lst[j][0];
                        v[1] = lst[j][4];
                        v[2] = j;
                    };
                }
            }
            else
            {//最も色深度の大きい
                // Other categories take the largest score, strictly greater, so the first of
                // equals wins, e.g. 10,40,40 picks index 1. Depth 8 also needs a key no larger
                // than the best so far; scores of 0 or below are never chosen.
                v = new int[] { 0, 0x400, 0 };
                for (int j = 0; j < lst.Count; j++)
                {
                    if (lst[j][0] > v[0] && depth == 16
                        || lst[j][0] > v[0] && lst[j][4] <= v[1] && depth == 8)
                    {
                        v[0] = lst[j][0];
                        v[1] = lst[j][4];
                        v[2] = j;
                    };
                }
            }
            // Only the colour values of the chosen entry are returned, not its score or key.
            return new[] { lst[v[2]][1], lst[v[2]][2], lst[v[2]][3] };
        }
    }
}
