/*
 * Windows Forms handlers that turn the form's settings into a conversion run: load an image with
 * bg_load, convert it with bg_88_tile, and save it in the chosen format, for one picked file or
 * for every file under a picked folder. The preset radio handlers set whole groups of controls at
 * once. ikkatsu then copies the control state into static fields. Each run calls ikkatsu first,
 * because the later calls read those fields rather than the controls. pat_ck and col_set_til map
 * one 0–255 channel value to a pair of tile levels. The batch path runs either in a plain loop or
 * through Parallel.For.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;

namespace _88grap
{
    public partial class Form1 : Form
    {
        //ikkatsu()で一括設定する値
        static bool pset_half_b, pset_auto_c, pset_gamma, pset_gray, pset_gray_dig, pset_auto_bl, pset_dyran, pset_tp;
        /// <summary>
        /// pset_gam_v stays 1.0 unless cb_gamma is checked. ps_nm_bsc is copied from nm_bsc on
        /// every ikkatsu call.
        /// </summary>
        static float pset_gam_v, ps_nm_bsc;
        /// <summary>
        /// Per-channel values in r, g, b order. They are reset to 1.0 on every ikkatsu call and
        /// overwritten from the nmud_add_* inputs only when cb_auto_c is checked.
        /// </summary>
        static float[] pset_aut_v;
        /// <summary>
        /// ck_pset_cmb holds the last index set by comb_dit's handler. ps_ck_80mk2_c is -1 by
        /// default, the comb_add1 index for rb_80mk2_sc2, or 100, 200 or 300 for the other presets
        /// ikkatsu checks.
        /// </summary>
        static int pset_cmb_dit, ck_pset_cmb, pset_depth, ps_stra, ps_dep, ps_ck_80mk2_c;
        static bool ps_ck_80attr, ps_pc80_max, ps_cd_adht;
        /// <summary>
        /// Target width and height taken from nm_x and nm_y.
        /// </summary>
        static int[] ps_b_size;
        /// <summary>
        /// Three flags in a fixed order: gray, tiling (pset_tp), and whether rb_80mk2_sc2 is
        /// selected.
        /// </summary>
        static bool[] ps_b_gry;
        /// <summary>
        /// Each conversion resets this to false before calling bg_88_tile. but_sta_Click shows "bad
        /// color" if it is true afterwards. As an instance field, it is shared by every worker in
        /// the parallel batch.
        /// </summary>
        bool ckflagok;//bad color

        /// <summary>
        /// The order of the items added here matters, because the preset handlers select them by
        /// index. For comb_f_w, index 3 is "2", 6 is "4" and 7 is "5". For comb_f_h, index 1 is
        /// "2", 2 is "2.08" and 3 is "4". For comb_dit, index 3 is "Normal".
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            comb_f_w.Items.AddRange(new object[] { "1", "1.25", "1.6", "2", "2.5", "3.2", "4", "5" });
            comb_f_h.Items.AddRange(new object[] { "1", "2", "2.08", "4" });
            comb_dit.Items.AddRange(new object[] { "Tile + Cross", "Tile", "Cross", "Normal" });
            comb_col.Items.AddRange(new object[] { "Alt", "Fix 1", "Fix 2" });
            comb_add1.Items.AddRange(new object[] { "Black", "Blue", "Red", "Magenta", "Green", "Cyan", "Yellow", "White" });
            rb_near.Checked = true;
            rb_png.Checked = true;
            comb_col.SelectedIndex = 0;
            comb_add1.SelectedIndex = 0;
            // This is set last, so rb88_nor's preset values are applied over the defaults above
            // when its handler runs.
            rb88_nor.Checked = true;
        }

        /// <summary>
        /// Returns two levels taken from the neighbours i-1 and i+1 of step i, each scaled by
        /// 256/ck_d3. til_p==1 and rev each swap which neighbour goes first. Example with ck_d3=4,
        /// i=3, til_p=1, rev=false: W_fl[1]=64*4=256, clamped to 255, and W_fl[0]=64*2=128, giving
        /// {128,255}.
        /// </summary>
        private byte[] pat_ck(int til_p, int ck_d3, int i, bool rev, int hilo, int hp)
        {
            float[] W_fl = new float[2];
            if (rev)
            {
                // In the reversed branch, the upper neighbour goes to index 0 when til_p==1. The
                // non-reversed branch below mirrors this.
                if (til_p == 1)
                {
                    W_fl[0] = 256.0f / ck_d3 * (i + 1);
                    W_fl[1] = 256.0f / ck_d3 * (i - 1);
                }
                else
                {
                    W_fl[0] = 256.0f / ck_d3 * (i - 1);
                    W_fl[1] = 256.0f / ck_d3 * (i + 1);
                }
                for (int k = 0; k < 2; k++)
                {
                    // The clamp keeps each value in the byte range, because i+1 can scale to 256
                    // and i-1 to a negative value.
                    if (W_fl[k] > 255.0f) W_fl[k] = 255.0f;
                    if (W_fl[k] < 0.0f) W_fl[k] = 0;
                    // When hp is 2, values are reduced to a few levels. [128,254) becomes 128,
                    // [1,128) becomes 64, and 0 and 254 or above stay as they are. The 128 test
                    // must come first, because a value set to 128 then fails the second test's
                    // <128 condition.
                    if (hp == 2)
                    {
                        if (W_fl[k] >= 128.0f && W_fl[k] < 254.0f) { W_fl[k] = 128.0f; }
                        if (W_fl[k] >= 1.0f && W_fl[k] < 128.0f) { W_fl[k] = 64.0f; }
                    }
                }
                // The cast to byte drops any fractional part of the level.
                return new byte[] { (byte)W_fl[0], (byte)W_fl[1] };
            }
            // This is the mirror of the reversed branch: here the upper neighbour goes to index 1
            // when til_p==1.
            if (til_p == 1)
            {
                W_fl[1] = 256.0f / ck_d3 * (i + 1);
                W_fl[0] = 256.0f / ck_d3 * (i - 1);
            }
            else
            {
                W_fl[1] = 256.0f / ck_d3 * (i - 1);
                W_fl[0] = 256.0f / ck_d3 * (i + 1);
            }
            for (int k = 0; k < 2; k++)
            {
                if (W_fl[k] > 255.0f) W_fl[k] = 255.0f;
                if (W_fl[k] < 0.0f) W_fl[k] = 0.0f;
                if (hp == 2)
                {
                    if (W_fl[k] >= 128.0f && W_fl[k] < 254.0f) { W_fl[k] = 128.0f; }
                    if (W_fl[k] >= 1.0f && W_fl[k] < 128.0f) { W_fl[k] = 64.0f; }
                }
            }
            return new byte[] { (byte)W_fl[0], (byte)W_fl[1] };
        }
        /// <summary>
        /// Maps a channel value col to a pair of levels. The 0–255 range is split into nana =
        /// 2*depth+1 bands, shifted up by half a band (f_w2). Even bands give one solid level, and
        /// odd bands give a two-level pattern from pat_ck. Both bytes of org are overwritten with
        /// col through the reference. depth is passed on to pat_ck as hp, so depth 2 uses pat_ck's
        /// reduced levels.
        /// </summary>
        private byte[] col_set_til(ref byte[] org, byte col, int til_p, int depth, bool rev, ref int[] ck64)
        {
            byte[] byt = new byte[2];
            int ck_3 = depth * 2;
            int nana = ck_3 + 1;
            // Example with depth=1: ck_3=2, nana=3 and f_w2≈42.67. Band 2 covers (213.3,298.7] and
            // gives 255. Band 1 covers (128,213.3] and is mixed. Band 0 covers (42.7,128] and
            // gives 0.
            float f_w2 = 256.0f / nana / 2.0f;
            org[0] = org[1] = col;
            // The scan runs from the top band down and stops at the first match. A col at or below
            // f_w2 (42 or less when depth=1) matches no band, so the zero-filled byt is returned.
            for (int i = ck_3; i >= 0; i--)
            {
                if (col > (256.0f / nana * i + f_w2) && col <= (256.0f / nana * (i + 1) + f_w2))
                {
                    // Odd bands are split in two. col above 256/nana*i + 2*f_w2 (above 170.7 in
                    // the depth=1 example) calls pat_ck with rev. The lower part calls it with
                    // !rev, which swaps the order of the two levels.
                    if (i % 2 == 1)
                    {
                        if (col > (256.0f / nana * i + f_w2 * 2.0f) && col <= (256.0f / nana * (i + 1) + f_w2))
                        {
                            byt = pat_ck(til_p, ck_3, i, rev, col, depth);
                            break;
                        }
                        else
                        {
                            byt = pat_ck(til_p, ck_3, i, !rev, col, depth);
                            // This branch also writes col into both ck64 entries, but only for the
                            // lower part of band 1 when rev is set and depth is 2.
                            if (rev && i == 1 && depth == 2)
                            { ck64[0] = ck64[1] = col; }
                            break;
                        }
                    }
                    // The solid level for an even band is 256/ck_3*i. Near-black, near-white and
                    // near-middle results are snapped to exactly 0, 255 or 128. For example,
                    // depth=1 and i=2 gives 256, which becomes 255.
                    int pat = (int)(256.0f / ck_3 * i);
                    if (pat > 250) { pat = 255; }
                    if (pat < 5) { pat = 0; }
                    if (pat < 133 && pat > 123) { pat = 128; }
                    byt[0] = byt[1] = (byte)pat;
                    break;
                }
            }
            return byt;
        }
        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled. but_sta_Click passes the
        /// result straight to bg_load.
        /// </summary>
        private string Set_file()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.FileName = "";
            ofd.Title = "開くファイルを選択してください";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                return ofd.FileName;
            }
            else
            {
                return null;
            }
        }
        private void cb_gray_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps cb_resize, cb_resize_x and cb_org mutually exclusive, and disables the width input
        /// while this option is on.
        /// </summary>
        private void cb_resize_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_resize.Checked)
            {
                cb_org.Checked = false;
                cb_resize_x.Checked = false;
                nm_x.Enabled = false;
            }
            else
            {
                nm_x.Enabled = true;
            }
        }

        /// <summary>
        /// Each preset handler returns at once when its button is being unchecked. CheckedChanged
        /// also fires on the button losing the selection, so only the newly selected preset applies
        /// its values. This preset checks cb_hb and selects rb_SR, so ikkatsu computes pset_depth
        /// as 2*4 = 8.
        /// </summary>
        private void rb_98vm_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_98vm.Checked) { return; }
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            cb_hb.Checked = true;
            comb_f_w.SelectedIndex = 0;
            comb_f_h.SelectedIndex = 0;
            rb_SR.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_gray.Checked = false;
            cb_gray.Enabled = cb_b.Enabled = true;
            gb_bsca.Enabled = false;
            cb_adht.Checked = true;
            // Index 3 is "Normal", so ikkatsu leaves pset_tp false for this preset.
            comb_dit.SelectedIndex = 3;
        }

        /// <summary>
        /// Gray preset. cb_gray is checked and rb_PC88 is selected, so pset_gray_dig is true and
        /// pset_depth stays 1.
        /// </summary>
        private void rb_88sr_m_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_88sr_m.Checked) { return; }
            cb_hb.Checked = false;
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            comb_f_w.SelectedIndex = 0;
            comb_f_h.SelectedIndex = 0;
            cb_gray.Checked = true;
            rb_PC88.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_b.Enabled = true;
            cb_gray.Enabled = true;
            gb_bsca.Enabled = false;
            comb_dit.SelectedIndex = 3;
            cb_adht.Checked = true;
        }

        /// <summary>
        /// Same as rb_98vm except that cb_hb is unchecked and the height factor is "2", which gives
        /// a 200 label and pset_depth 4.
        /// </summary>
        private void rb_88sr_c_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_88sr_c.Checked) { return; }
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            cb_hb.Checked = false;
            comb_f_w.SelectedIndex = 0;
            comb_f_h.SelectedIndex = 1;
            cb_gray.Checked = false;
            rb_SR.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_gray.Enabled = cb_b.Enabled = true;
            gb_bsca.Enabled = false;
            cb_adht.Checked = true;
            comb_dit.SelectedIndex = 3;
        }

        /// <summary>
        /// Width and height factors are both "2", and gb_PC80mk2 is enabled only by this preset.
        /// </summary>
        private void rb_80mk2_sc2_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_80mk2_sc2.Checked) { return; }
            cb_hb.Checked = false;
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            comb_f_w.SelectedIndex = 3;
            comb_f_h.SelectedIndex = 1;
            cb_gray.Checked = false;
            rb_PC88.Checked = true;
            cb_r.Checked = cb_g.Checked = true;
            cb_b.Checked = true;
            gb_PC80mk2.Enabled = true;
            cb_gray.Enabled = true;
            cb_b.Enabled = true;
            // gb_bsca follows the same rule as comb_add1_SelectedIndexChanged: it is enabled
            // unless comb_add1 shows "Blue". Change both places together.
            if (comb_add1.Text != "Blue") { gb_bsca.Enabled = true; }
            else { gb_bsca.Enabled = false; }
            comb_dit.SelectedIndex = 3;
            cb_adht.Checked = true;
        }

        /// <summary>
        /// Width factor "4" and height factor "4" give the 160 and 100 size labels (640/4 and
        /// 400/4).
        /// </summary>
        private void rb_pc80_m_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_pc80_m.Checked) { return; }
            cb_hb.Checked = false;
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            comb_f_w.SelectedIndex = 6;
            comb_f_h.SelectedIndex = 3;
            cb_gray.Checked = true;
            rb_PC88.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_b.Enabled = true;
            cb_gray.Enabled = true;
            gb_bsca.Enabled = false;
            comb_dit.SelectedIndex = 3;
            cb_adht.Checked = true;
        }

        /// <summary>
        /// This preset sets only two controls and keeps every other setting the user has chosen.
        /// </summary>
        private void rb_free_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_free.Checked) { return; }
            gb_pc_80.Enabled = true;
            cb_b.Enabled = true;
        }

        /// <summary>
        /// Mirror of cb_resize_CheckedChanged for the other axis: it clears the other two options
        /// and disables the height input.
        /// </summary>
        private void cb_resize_x_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_resize_x.Checked)
            {
                cb_org.Checked = false;
                cb_resize.Checked = false;
                nm_y.Enabled = false;
            }
            else
            {
                nm_y.Enabled = true;
            }
        }

        private void rb_80mk2_m_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_80mk2_m.Checked) { return; }
            cb_hb.Checked = false;
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            comb_f_w.SelectedIndex = 0;
            comb_f_h.SelectedIndex = 1;
            cb_gray.Checked = true;
            rb_PC88.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_b.Enabled = true;
            cb_gray.Enabled = true;
            gb_bsca.Enabled = false;
            comb_dit.SelectedIndex = 3;
            cb_adht.Checked = true;
        }

        /// <summary>
        /// Like rb_98vm but with cb_gray checked and cb_adht unchecked.
        /// </summary>
        private void rb_98_vm_m_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_98_vm_m.Checked) { return; }
            cb_hb.Checked = true;
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            comb_f_w.SelectedIndex = 0;
            comb_f_h.SelectedIndex = 0;
            rb_SR.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_gray.Checked = true;
            cb_gray.Enabled = cb_b.Enabled = true;
            gb_bsca.Enabled = false;
            comb_dit.SelectedIndex = 3;
            cb_adht.Checked = false;
        }

        /// <summary>
        /// Uses the factor "2" on both axes, like rb_80mk2_sc2, but leaves gb_PC80mk2 and gb_bsca
        /// disabled.
        /// </summary>
        private void rb_PC80SR_320_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_PC80SR_320.Checked) { return; }
            cb_hb.Checked = false;
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            comb_f_w.SelectedIndex = 3;
            comb_f_h.SelectedIndex = 1;
            cb_gray.Checked = false;
            rb_PC88.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_gray.Enabled = cb_b.Enabled = true;
            gb_bsca.Enabled = false;
            comb_dit.SelectedIndex = 3;
            cb_adht.Checked = true;
        }

        /// <summary>
        /// Gray with rb_SR selected, so pset_gray_dig is false and pset_depth becomes 4, and
        /// cb_adht is left unchecked.
        /// </summary>
        private void rb_88sr_ana_m_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_88sr_ana_m.Checked) { return; }
            cb_hb.Checked = false;
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            comb_f_w.SelectedIndex = 0;
            comb_f_h.SelectedIndex = 1;
            cb_gray.Checked = true;
            rb_SR.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_gray.Enabled = cb_b.Enabled = true;
            gb_bsca.Enabled = false;
            comb_dit.SelectedIndex = 3;
            cb_adht.Checked = false;
        }

        /// <summary>
        /// Width factor "5" gives 640/5 = 128, and height factor "2.08" gives (int)(400/2.08) =
        /// 192. gb_bsca is enabled whatever comb_add1 shows.
        /// </summary>
        private void rb_60sc3_gybr_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb_60sc3_gybr.Checked) { return; }
            cb_hb.Checked = false;
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            comb_f_w.SelectedIndex = 7;
            comb_f_h.SelectedIndex = 2;
            cb_gray.Checked = false;
            rb_PC88.Checked = true;
            cb_r.Checked = cb_g.Checked = true;
            cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_gray.Enabled = true;
            cb_b.Enabled = true;
            gb_bsca.Enabled = true;
            comb_dit.SelectedIndex = 3;
            cb_adht.Checked = true;
        }

        private void comb_f_h_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label shows 400 divided by the factor and truncated. For example, "2" gives 200
            // and "2.08" gives 192.
            lb_ysiz.Text = "Y_Size " + (int)(400 / float.Parse(comb_f_h.Text)) + "mode";
        }

        private void comb_f_w_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label shows 640 divided by the factor. For example, "2.5" gives 256 and "5"
            // gives 128.
            lb_xsiz.Text = "X_Size " + (int)(640 / float.Parse(comb_f_w.Text)) + "mode";
        }

        /// <summary>
        /// Checking cb_org clears both resize options. Unchecking it changes nothing.
        /// </summary>
        private void cb_org_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_org.Checked)
            {
                cb_resize_x.Checked = false;
                cb_resize.Checked = false;
            }
        }

        /// <summary>
        /// Resets nm_x, nm_y and the two factor lists for the selected preset. The first matching
        /// branch wins, and rb_free matches none, so its values are left as they are. Some presets
        /// get factors here that differ from those their own handler sets. For example, rb_pc80_m
        /// gets 160x100 with factors of 1.
        /// </summary>
        private void but_deset_Click(object sender, EventArgs e)
        {
            if (rb_98vm.Checked)
            {
                nm_x.Value = 640;
                nm_y.Value = 400;
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 0;
            }
            else if (rb_98_vm_m.Checked)
            {
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 0;
                nm_x.Value = 640;
                nm_y.Value = 400;
            }
            else if (rb_88sr_c.Checked || rb88_nor.Checked)
            {
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 1;
                nm_x.Value = 640;
                nm_y.Value = 400;
            }
            else if (rb_88sr_ana_m.Checked)
            {
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 1;
                nm_x.Value = 640;
                nm_y.Value = 400;
            }
            else if (rb_PC80SR_320.Checked)
            {
                nm_x.Value = 320;
                nm_y.Value = 200;
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 0;
            }
            else if (rb_88sr_m.Checked)
            {
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 0;
                nm_x.Value = 640;
                nm_y.Value = 400;
            }
            else if (rb_80mk2_sc2.Checked)
            {
                nm_x.Value = 320;
                nm_y.Value = 200;
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 0;
            }
            else if (rb_80mk2_m.Checked)
            {
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 1;
                nm_x.Value = 640;
                nm_y.Value = 400;
            }
            else if (rb_pc80_m.Checked)
            {
                nm_x.Value = 160;
                nm_y.Value = 100;
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 0;
            }
            else if (rb_60sc3_gybr.Checked)
            {
                nm_x.Value = 256;
                nm_y.Value = 192;
                comb_f_w.SelectedIndex = 3;
                comb_f_h.SelectedIndex = 0;
            }
            else if (pc80_attr.Checked)
            {
                nm_x.Value = 160;
                nm_y.Value = 100;
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 0;
            }
            else if (rb_msx6.Checked)
            {
                nm_x.Value = 512;
                nm_y.Value = 424;
                comb_f_w.SelectedIndex = 0;
                comb_f_h.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Whenever the colour choice changes, this re-applies the gb_bsca rule that rb_80mk2_sc2's
        /// handler also uses.
        /// </summary>
        private void comb_add1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rb_80mk2_sc2.Checked && comb_add1.Text != "Blue") { gb_bsca.Enabled = true; }
            else { gb_bsca.Enabled = false; }
        }

        /// <summary>
        /// Returns the chosen folder, or null on cancel. but_bat_Click reports "folder error" and
        /// stops in that case.
        /// </summary>
        private string fold_ck()
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = "フォルダを指定してください。";
            fd.RootFolder = Environment.SpecialFolder.Desktop;
            fd.SelectedPath = @"C:\Windows";
            fd.ShowNewFolderButton = true;
            if (fd.ShowDialog(this) == DialogResult.OK)
            {
                return fd.SelectedPath;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Copies the current control state into the static pset_/ps_ fields. bg_load and
        /// bg_88_tile receive these fields, so every run must call this before converting. Settings
        /// changed after the call take no effect until the next call.
        /// </summary>
        private void ikkatsu()
        {
            pset_half_b = cb_hb.Checked;
            pset_auto_c = cb_auto_c.Checked;
            pset_gamma = cb_gamma.Checked;
            pset_gam_v = 1.0f;
            if (pset_gamma) { pset_gam_v = (float)nud_gam.Value; }
            pset_gray = cb_gray.Checked;
            pset_gray_dig = rb_PC88.Checked;
            pset_aut_v = new float[3] { 1.0f, 1.0f, 1.0f };
            pset_auto_bl = false;
            if (pset_auto_c)
            {
                pset_auto_bl = cb_auto_bl.Checked;
                pset_aut_v[0] = (float)nmud_add_r.Value;
                pset_aut_v[1] = (float)nmud_add_g.Value;
                pset_aut_v[2] = (float)nmud_add_b.Value;
            }
            pset_dyran = cb_dyran.Checked;
            pset_cmb_dit = comb_dit.SelectedIndex;
            // When ck_pset_cmb (written by comb_dit's handler) differs from the live index, the
            // recorded value wins.
            if (ck_pset_cmb != pset_cmb_dit)
            {
                pset_cmb_dit = ck_pset_cmb;
            }
            pset_tp = false;
            // Indexes 0 and 1 ("Tile + Cross" and "Tile") turn tiling on. "Cross" and "Normal"
            // turn it off.
            if (pset_cmb_dit < 2)
            {
                pset_tp = true;
            }
            // ps_dep is copied before the adjustments below, so it is always 1. pset_depth ends as
            // 1, 2, 4 or 8: doubled by cb_hb and multiplied by 4 when rb_PC88 is not selected.
            pset_depth = 1;
            ps_stra = comb_col.SelectedIndex;
            ps_dep = pset_depth;
            if (cb_hb.Checked) { pset_depth = 2; }
            if (!pset_gray_dig) { pset_depth *= 4; }
            ps_ck_80attr = pc80_attr.Checked;
            ps_pc80_max = cb_pc80.Checked;
            // The checks run in order, so if several of these buttons were checked, the last
            // matching one would set the code.
            ps_ck_80mk2_c = -1;
            if (rb_80mk2_sc2.Checked)
            {
                ps_ck_80mk2_c = comb_add1.SelectedIndex;
            }
            if (rb_60sc3_gybr.Checked)
            {
                ps_ck_80mk2_c = 100;
            }
            if (rb_98vm.Checked)
            {
                ps_ck_80mk2_c = 200;
            }
            if (rb_msx6.Checked)
            {
                ps_ck_80mk2_c = 300;
            }
            ps_b_size = new int[2] { (int)nm_x.Value, (int)nm_y.Value };
            ps_b_gry = new bool[3] { pset_gray, pset_tp, rb_80mk2_sc2.Checked };
            ps_cd_adht = cb_adht.Checked;
            ps_nm_bsc = (float)nm_bsc.Value;
        }
        /// <summary>
        /// The thread mode and all settings are read before the folder dialog. The loop bodies then
        /// use only the captured locals and static fields for these choices, not the controls.
        /// </summary>
        private void but_bat_Click(object sender, EventArgs e)
        {
            string ckstri = "マルチ";
            if (!cb_mul.Checked) { ckstri = "シングル"; }
            MessageBox.Show("「" + ckstri + "スレッド」で作業を始めます。\r\nフォルダを設定すると、開始します");
            ikkatsu();
            bool rsiz1 = cb_resize.Checked, rsiz2 = cb_resize_x.Checked;
            bool[] en_col = new bool[] { cb_r.Checked, cb_g.Checked, cb_b.Checked, pset_tp, cb_pat_rev.Checked };
            float b_comb_w = float.Parse(comb_f_w.Text), b_comb_h = float.Parse(comb_f_h.Text);
            bool rb1 = rb_gif.Checked, rb2 = rb_jpg.Checked, rb3 = rb_bmp.Checked;
            string path = fold_ck();
            if (path == null) { MessageBox.Show("folder error"); return; }
            // Every file in every subfolder is listed. Files for which bg_load returns null are
            // skipped without a message.
            string[] files = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
            try
            {
                // Output goes to init.f_work under the source folder's name plus "_sor". For
                // example, a source folder named set1 gives set1_sor. If this folder cannot be
                // created, the run stops before any file is read.
                Directory.CreateDirectory(init.f_work + Path.DirectorySeparatorChar + Path.GetFileName(path) + "_sor");
            }
            catch (Exception) { MessageBox.Show("フォルダが作成できません: " + init.f_work + Path.DirectorySeparatorChar + Path.GetFileName(path) + "_sor"); return; }
            if (!cb_mul.Checked)//シングル
            {
                for (int i = 0; i < files.Length; i++)
                {
                    string fullpath = files[i];
                    string t = Path.GetFileName(fullpath);
                    Bitmap org = bg_load(fullpath, b_comb_h, pset_gray, new bool[] { rsiz1, rsiz2 }, b_comb_w, ps_b_size, ps_ck_80attr);
                    if (org != null)
                    {
                        ImageFormat texform = ImageFormat.Png;
                        string ckform = ".png";
                        if (rb1) { ckform = ".gif"; texform = ImageFormat.Gif; }
                        if (rb2) { ckform = ".jpg"; texform = ImageFormat.Jpeg; }
                        if (rb3) { ckform = ".bmp"; texform = ImageFormat.Bmp; }
                        int nn = t.LastIndexOf('.');
                        // A name with no dot is kept whole. Otherwise the last extension is
                        // removed.
                        string no_ext = nn < 0 ? t : t.Substring(0, nn);
                        // When names collide, sor_name returns a relative path that can contain
                        // subfolders, so the CreateDirectory call below makes those subfolders
                        // first.
                        no_ext = sor_name(files, fullpath, path, no_ext);
                        string rs_fn = init.f_work + Path.DirectorySeparatorChar + Path.GetFileName(path) + "_sor" + Path.DirectorySeparatorChar + no_ext + ckform;
                        Directory.CreateDirectory(Path.GetDirectoryName(rs_fn));
                        ckflagok = false;
                        // Convert.ToInt32 maps the gray flag to 0 or 1. Both cases call bg_88_tile
                        // the same way, and the gray case also turns pset_auto_c off when
                        // pset_gray_dig is false.
                        switch ((byte)Convert.ToInt32(pset_gray))
                        {
                            case 0:
                                org = bg_88_tile(org, b_comb_h, en_col, ps_b_gry, b_comb_w,new int[] { ps_stra, ps_ck_80mk2_c, pset_cmb_dit }, new bool[] { ps_ck_80attr, ps_pc80_max });
                                org.Save(rs_fn, texform);
                                break;
                            case 1:
                                if (!pset_gray_dig) { pset_auto_c = false; }
                                org = bg_88_tile(org, b_comb_h, en_col, ps_b_gry, b_comb_w, new int[] { ps_stra, ps_ck_80mk2_c, pset_cmb_dit }, new bool[] { ps_ck_80attr, ps_pc80_max });
                                org.Save(rs_fn, texform);
                                break;
                        }
                        // The converted bitmap is disposed once saved. The reference org now
                        // points to bg_88_tile's result, not the loaded image.
                        org.Dispose();
                        // DoEvents lets the form repaint between files, because this loop runs on
                        // the UI thread.
                        Application.DoEvents();
                        Thread.Sleep(1);
                    }
                }
            }
            else//マルチ
            {
                // The timer forces a garbage collection every 45 seconds, first after 45 seconds,
                // while the parallel loop is running.
                System.Threading.Timer t_gc = new System.Threading.Timer(gc_cb, 0, 45000, 45000);
                // Parallel.For blocks the UI thread until every file is done. The workers share
                // the static settings and ckflagok, so nothing here should change those fields
                // between files.
                Parallel.For(0, files.Length, i =>
                {
                    string fullpath = files[i];
                    string t = Path.GetFileName(fullpath);
                    Bitmap org = bg_load(fullpath, b_comb_h, pset_gray, new bool[] { rsiz1, rsiz2 }, b_comb_w, ps_b_size, ps_ck_80attr);
                    if (org != null)
                    {
                        ImageFormat texform = ImageFormat.Png;
                        string ckform = ".png";
                        if (rb1) { ckform = ".gif"; texform = ImageFormat.Gif; }
                        if (rb2) { ckform = ".jpg"; texform = ImageFormat.Jpeg; }
                        if (rb3) { ckform = ".bmp"; texform = ImageFormat.Bmp; }
                        int nn = t.LastIndexOf('.');
                        string no_ext = nn < 0 ? t : t.Substring(0, nn);
                        no_ext = sor_name(files, fullpath, path, no_ext);
                        string rs_fn = init.f_work + Path.DirectorySeparatorChar + Path.GetFileName(path) + "_sor" + Path.DirectorySeparatorChar + no_ext + ckform;
                        Directory.CreateDirectory(Path.GetDirectoryName(rs_fn));
                        ckflagok = false;
                        switch ((byte)Convert.ToInt32(pset_gray))
                        {
                            case 0:
                                org = bg_88_tile(org, b_comb_h, en_col, ps_b_gry, b_comb_w, new int[] { ps_stra, ps_ck_80mk2_c, pset_cmb_dit }, new bool[] { ps_ck_80attr, ps_pc80_max });
                                org.Save(rs_fn, texform);
                                break;
                            case 1:
                                if (!pset_gray_dig) { pset_auto_c = false; }
                                org = bg_88_tile(org, b_comb_h, en_col, ps_b_gry, b_comb_w, new int[] { ps_stra, ps_ck_80mk2_c, pset_cmb_dit }, new bool[] { ps_ck_80attr, ps_pc80_max });
                                org.Save(rs_fn, texform);
                                break;
                        }
                        org.Dispose();
                    }
                    Thread.Sleep(0);
                });
                try
                {
                    // The timer is stopped before it is disposed, and any exception from either
                    // call is ignored.
                    t_gc.Change(-1, -1);
                    t_gc.Dispose();
                }
                catch (Exception) { }
            }
            MessageBox.Show("終了しました");
        }
        /// <summary>
        /// Timer callback, with the object parameter that System.Threading.Timer requires.
        /// </summary>
        void gc_cb(object o)
        {
            GC.Collect();
        }

        /// <summary>
        /// Converts a single chosen file, saves it to init.f_work under the name in tb_filn, and
        /// shows the result in a new window. The window keeps the bitmap as its background, so it
        /// is not disposed here.
        /// </summary>
        private void but_sta_Click(object sender, EventArgs e)
        {
            ikkatsu();
            bool rsiz1 = cb_resize.Checked, rsiz2 = cb_resize_x.Checked;
            bool[] en_col = new bool[] { cb_r.Checked, cb_g.Checked, cb_b.Checked, pset_tp, cb_pat_rev.Checked };
            float b_comb_w = float.Parse(comb_f_w.Text), b_comb_h = float.Parse(comb_f_h.Text);
            init.f_name1 = Set_file();
            Bitmap org = bg_load(init.f_name1, b_comb_h, pset_gray, new bool[] { rsiz1, rsiz2 }, b_comb_w, ps_b_size, ps_ck_80attr);
            // This covers a cancelled dialog as well as a file bg_load could not load.
            if (org == null)
            {
                MessageBox.Show("_File Read Error or _Size Error");
                return;
            }
            Form res_win = new Form();
            ImageFormat texform = ImageFormat.Png;
            string ckform = ".png";
            if (rb_gif.Checked) { ckform = ".gif"; texform = ImageFormat.Gif; }
            if (rb_jpg.Checked) { ckform = ".jpg"; texform = ImageFormat.Jpeg; }
            if (rb_bmp.Checked) { ckform = ".bmp"; texform = ImageFormat.Bmp; }
            string rs_fn = init.f_work + Path.DirectorySeparatorChar + tb_filn.Text + ckform;
            ckflagok = false;
            switch ((byte)Convert.ToInt32(pset_gray))
            {
                case 0:
                    org = bg_88_tile(org, b_comb_h, en_col, ps_b_gry, b_comb_w, new int[] { ps_stra, ps_ck_80mk2_c, pset_cmb_dit }, new bool[] { ps_ck_80attr, ps_pc80_max });
                    org.Save(rs_fn, texform);
                    break;
                case 1:
                    if (!pset_gray_dig) { pset_auto_c = false; }
                    org = bg_88_tile(org, b_comb_h, en_col, ps_b_gry, b_comb_w, new int[] { ps_stra, ps_ck_80mk2_c, pset_cmb_dit }, new bool[] { ps_ck_80attr, ps_pc80_max });
                    org.Save(rs_fn, texform);
                    break;
            }
            lb_ret_sx.Text = "x:" + org.Width;
            lb_ret_sy.Text = "y:" + org.Height;
            // A result whose size differs from nm_x/nm_y is flagged red as "<Resized>". A matching
            // size is shown green as "<Completed>".
            if (org.Width != (int)nm_x.Value || org.Height != (int)nm_y.Value) { lb_ex_me1.BackColor = Color.Red; lb_ex_me1.Text = "<Resized>"; }
            else { lb_ex_me1.BackColor = Color.Green; lb_ex_me1.Text = "<Completed>"; }
            res_win.Text = rs_fn;
            res_win.ClientSize = new Size(org.Width, org.Height);
            res_win.FormBorderStyle = FormBorderStyle.FixedSingle;
            res_win.BackgroundImageLayout = ImageLayout.Center;
            res_win.BackgroundImage = org;
            res_win.Show();
            // This reports "bad color" only if ckflagok became true during this conversion,
            // because it was reset just before.
            if (ckflagok) { MessageBox.Show("bad color"); }
            GC.Collect();
        }

        /// <summary>
        /// When more than one file in the tree has the same base name (compared without case), the
        /// output name becomes the path relative to the source folder, with its original extension
        /// kept. For example, a.jpg and sub\a.png become "a.jpg" and "sub\a.png", and the output
        /// format's extension is then added. A unique name is returned as given.
        /// </summary>
        private string sor_name(string[] files, string fullpath, string path, string no_ext)
        {//同じ名前の画像があれば元のフォルダと拡張子を残す(上書きしない)
            if (Array.FindAll(files, f => string.Equals(Path.GetFileNameWithoutExtension(f), no_ext, StringComparison.OrdinalIgnoreCase)).Length > 1)
            {
                // This relies on fullpath starting with path, which holds because the entries come
                // from Directory.GetFiles(path, ...).
                return fullpath.Substring(path.Length).TrimStart(Path.DirectorySeparatorChar);
            }
            return no_ext;
        }

        /// <summary>
        /// Runs the same per-file steps as the batch loop. The factors come in as {width, height},
        /// the resize flags as {rsiz1, rsiz2}, and the output format is read from the controls. The
        /// whole folder is listed again on every call for sor_name. The converted bitmap is
        /// returned undisposed, so the caller owns it.
        /// </summary>
        private Bitmap task_prc(string fullpath, string path, bool[] en_col, float[] b_comb, bool[] b_tp)
        {
            string t = Path.GetFileName(fullpath);
            bool rsiz1 = b_tp[0], rsiz2 = b_tp[1];
            float b_comb_w = b_comb[0], b_comb_h = b_comb[1];
            Bitmap org = bg_load(fullpath, b_comb_h, pset_gray, new bool[] { rsiz1, rsiz2 }, b_comb_w, ps_b_size, ps_ck_80attr);
            if (org == null) { return null; }
            string[] files = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
            ImageFormat texform = ImageFormat.Png;
            string ckform = ".png";
            if (rb_gif.Checked) { ckform = ".gif"; texform = ImageFormat.Gif; }
            if (rb_jpg.Checked) { ckform = ".jpg"; texform = ImageFormat.Jpeg; }
            if (rb_bmp.Checked) { ckform = ".bmp"; texform = ImageFormat.Bmp; }
            int nn = t.LastIndexOf('.');
            string no_ext = nn < 0 ? t : t.Substring(0, nn);
            no_ext = sor_name(files, fullpath, path, no_ext);
            string rs_fn = init.f_work + Path.DirectorySeparatorChar + Path.GetFileName(path) + "_sor" + Path.DirectorySeparatorChar + no_ext + ckform;
            Directory.CreateDirectory(Path.GetDirectoryName(rs_fn));
            ckflagok = false;
            switch ((byte)Convert.ToInt32(pset_gray))
            {
                case 0:
                    org = bg_88_tile(org, b_comb_h, en_col, ps_b_gry, b_comb_w, new int[] { ps_stra, ps_ck_80mk2_c, pset_cmb_dit }, new bool[] { ps_ck_80attr, ps_pc80_max });
                    org.Save(rs_fn, texform);
                    break;
                case 1:
                    if (!pset_gray_dig) { pset_auto_c = false; }
                    org = bg_88_tile(org, b_comb_h, en_col, ps_b_gry, b_comb_w, new int[] { ps_stra, ps_ck_80mk2_c, pset_cmb_dit }, new bool[] { ps_ck_80attr, ps_pc80_max });
                    org.Save(rs_fn, texform);
                    break;
            }
            return org;
        }

        /// <summary>
        /// This is the only preset that checks cb_pc80 and enables gb_pc_80. ikkatsu copies both
        /// this button and cb_pc80 into ps_ck_80attr and ps_pc80_max.
        /// </summary>
        private void pc80_attr_CheckedChanged(object sender, EventArgs e)
        {
            if (!pc80_attr.Checked) { return; }
            cb_pc80.Checked = gb_pc_80.Enabled = true;
            cb_hb.Checked = false;
            comb_f_w.SelectedIndex = 6;
            comb_f_h.SelectedIndex = 3;
            cb_gray.Checked = false;
            rb_PC88.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_b.Enabled = true;
            cb_gray.Enabled = true;
            gb_bsca.Enabled = false;
            comb_dit.SelectedIndex = 3;
            cb_adht.Checked = true;
        }

        /// <summary>
        /// This only enables or disables the gamma input. ikkatsu already ignores nud_gam when
        /// cb_gamma is unchecked.
        /// </summary>
        private void cb_gamma_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_gamma.Checked) { nud_gam.Enabled = true; }
            else { nud_gam.Enabled = false; }
        }

        /// <summary>
        /// The per-channel inputs and cb_auto_bl are editable only while cb_auto_c is on, which
        /// matches when ikkatsu reads them.
        /// </summary>
        private void cb_auto_c_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_auto_c.Checked)
            {
                nmud_add_r.Enabled = nmud_add_g.Enabled = nmud_add_b.Enabled = cb_auto_bl.Enabled = true;
            }
            else
            {
                nmud_add_r.Enabled = nmud_add_g.Enabled = nmud_add_b.Enabled = cb_auto_bl.Enabled = false;
            }
        }

        /// <summary>
        /// Records the selection for ikkatsu, where it overrides the combo's index when the two
        /// differ.
        /// </summary>
        private void comb_dit_SelectedIndexChanged(object sender, EventArgs e)
        {
            ck_pset_cmb = comb_dit.SelectedIndex;
        }

        /// <summary>
        /// The startup preset. Unlike the others, it leaves the Enabled state of cb_gray and cb_b
        /// unchanged.
        /// </summary>
        private void rb88_nor_CheckedChanged(object sender, EventArgs e)
        {
            if (!rb88_nor.Checked) { return; }
            cb_pc80.Checked = gb_pc_80.Enabled = false;
            cb_hb.Checked = false;
            comb_f_w.SelectedIndex = 0;
            comb_f_h.SelectedIndex = 1;
            rb_PC88.Checked = true;
            cb_r.Checked = cb_g.Checked = cb_b.Checked = true;
            gb_PC80mk2.Enabled = false;
            cb_gray.Checked = false;
            gb_bsca.Enabled = false;
            // Setting false and then true raises cb_adht's CheckedChanged even when the box was
            // already checked, and leaves it checked.
            cb_adht.Checked = false;
            cb_adht.Checked = true;
            comb_dit.SelectedIndex = 3;
        }
    }
}
