/*
 * Applies a control preset when rb_msx6 is selected, clears cb_adht whenever any of the r, g or b
 * checkboxes changes, and disposes the form's components.
 */
using System;
using System.Windows.Forms;

namespace _88grap {
    public partial class Form1 : Form {
        /// <summary>
        /// This runs on both checking and unchecking, so any change to cb_r clears cb_adht.
        /// </summary>
        private void cb_r_CheckedChanged(object sender, EventArgs e) {
            cb_adht.Checked = false;
        }

        private void cb_g_CheckedChanged(object sender, EventArgs e) {
            cb_adht.Checked = false;
        }

        private void cb_b_CheckedChanged(object sender, EventArgs e) {
            cb_adht.Checked = false;
        }

        private void rb_msx6_CheckedChanged(object sender, EventArgs e) {
            // CheckedChanged also fires when the button is unchecked; returning here applies the
            // preset only on selection.
            if (!this.rb_msx6.Checked) {
                return;
            }
            this.cb_pc80.Checked = this.gb_pc_80.Enabled = false;
            this.cb_hb.Checked = true;
            this.comb_f_w.SelectedIndex = 1;
            this.comb_f_h.SelectedIndex = 1;
            this.cb_gray.Checked = false;
            this.rb_SR.Checked = true;
            this.cb_r.Checked = this.cb_g.Checked = this.cb_b.Checked = true;
            this.gb_PC80mk2.Enabled = false;
            this.cb_gray.Enabled = this.cb_b.Enabled = true;
            this.gb_bsca.Enabled = false;
            // This comes after cb_r, cb_g and cb_b are set, because their change handlers clear
            // cb_adht when they are wired to them.
            this.cb_adht.Checked = true;
            this.comb_dit.SelectedIndex = 3;
        }

        protected override void Dispose(bool disposing) {
            // components is null when the form holds no designer components.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
