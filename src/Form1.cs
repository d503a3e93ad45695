/*
 * Builds the window's controls: it creates each control, sets its position, text and starting
 * values, nests them in group boxes and adds those to the form, and connects Click, CheckedChanged
 * and SelectedIndexChanged events to the form's handler methods. Layout is suspended and numeric
 * boxes are put in initialization mode first, then resumed and ended in matching order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

# pragma warning disable 1591

namespace _88grap
{
    public partial class Form1 	:	Form
    {
        /// <summary>
        /// Numeric Minimum, Maximum and Value are set between BeginInit and EndInit, so range
        /// checks are held until all three are in place.
        /// </summary>
        private void InitializeComponent()
        {
			but_sta = new Button();
			cb_r = new CheckBox();
			cb_g = new CheckBox();
			cb_b = new CheckBox();
			cb_hb = new CheckBox();
			lb_xsiz = new Label();
			lb_ysiz = new Label();
			nm_x = new NumericUpDown();
			nm_y = new NumericUpDown();
			label3 = new Label();
			gb1 = new GroupBox();
			rb_bicu = new RadioButton();
			rb_near = new RadioButton();
			tb_filn = new TextBox();
			gb2 = new GroupBox();
			rb_gif = new RadioButton();
			rb_png = new RadioButton();
			rb_jpg = new RadioButton();
			rb_bmp = new RadioButton();
			label4 = new Label();
			cb_gray = new CheckBox();
			gb_Gray = new GroupBox();
			rb_SR = new RadioButton();
			rb_PC88 = new RadioButton();
			la_ver = new Label();
			cb_resize = new CheckBox();
			label5 = new Label();
			groupBox1 = new GroupBox();
			label2 = new Label();
			comb_dit = new ComboBox();
			comb_col = new ComboBox();
			cb_pat_rev = new CheckBox();
			groupBox2 = new GroupBox();
			rb_msx6 = new RadioButton();
			rb88_nor = new RadioButton();
			but_deset = new Button();
			pc80_attr = new RadioButton();
			rb_60sc3_gybr = new RadioButton();
			rb_88sr_ana_m = new RadioButton();
			rb_PC80SR_320 = new RadioButton();
			rb_98_vm_m = new RadioButton();
			rb_80mk2_m = new RadioButton();
			rb_free = new RadioButton();
			rb_pc80_m = new RadioButton();
			rb_88sr_m = new RadioButton();
			rb_80mk2_sc2 = new RadioButton();
			rb_88sr_c = new RadioButton();
			rb_98vm = new RadioButton();
			gb_PC80mk2 = new GroupBox();
			label6 = new Label();
			comb_add1 = new ComboBox();
			cb_resize_x = new CheckBox();
			comb_f_h = new ComboBox();
			comb_f_w = new ComboBox();
			groupBox3 = new GroupBox();
			lb_ex_me1 = new Label();
			label1 = new Label();
			lb_ret_sy = new Label();
			lb_ret_sx = new Label();
			groupBox4 = new GroupBox();
			groupBox5 = new GroupBox();
			cb_dot_by = new CheckBox();
			cb_org = new CheckBox();
			groupBox6 = new GroupBox();
			cb_mul = new CheckBox();
			but_bat = new Button();
			gb_pc_80 = new GroupBox();
			cb_pc80 = new CheckBox();
			gb_bsca = new GroupBox();
			label7 = new Label();
			nm_bsc = new NumericUpDown();
			groupBox7 = new GroupBox();
			label10 = new Label();
			label9 = new Label();
			label8 = new Label();
			nmud_add_b = new NumericUpDown();
			nmud_add_g = new NumericUpDown();
			cb_adht = new CheckBox();
			cb_auto_bl = new CheckBox();
			cb_dyran = new CheckBox();
			nmud_add_r = new NumericUpDown();
			cb_gamma = new CheckBox();
			nud_gam = new NumericUpDown();
			cb_auto_c = new CheckBox();
			((ISupportInitialize)(nm_x)).BeginInit();
			((ISupportInitialize)(nm_y)).BeginInit();
			gb1.SuspendLayout();
			gb2.SuspendLayout();
			gb_Gray.SuspendLayout();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			gb_PC80mk2.SuspendLayout();
			groupBox3.SuspendLayout();
			groupBox4.SuspendLayout();
			groupBox5.SuspendLayout();
			groupBox6.SuspendLayout();
			gb_pc_80.SuspendLayout();
			gb_bsca.SuspendLayout();
			((ISupportInitialize)(nm_bsc)).BeginInit();
			groupBox7.SuspendLayout();
			((ISupportInitialize)(nmud_add_b)).BeginInit();
			((ISupportInitialize)(nmud_add_g)).BeginInit();
			((ISupportInitialize)(nmud_add_r)).BeginInit();
			((ISupportInitialize)(nud_gam)).BeginInit();
			SuspendLayout();
			// 
			// but_sta
			// 
			but_sta.Location = new Point(12, 19);
			but_sta.Name = "but_sta";
			but_sta.Size = new Size(75, 23);
			but_sta.TabIndex = 0;
			but_sta.Text = "start";
			but_sta.UseVisualStyleBackColor = true;
			but_sta.Click += new EventHandler(but_sta_Click);
			// 
			// cb_r
			// 
			cb_r.AutoSize = true;
			cb_r.Location = new Point(10, 17);
			cb_r.Name = "cb_r";
			cb_r.Size = new Size(82, 16);
			cb_r.TabIndex = 1;
			cb_r.Text = "Enable_Red";
			cb_r.UseVisualStyleBackColor = true;
			cb_r.CheckedChanged += new EventHandler(cb_r_CheckedChanged);
			// 
			// cb_g
			// 
			cb_g.AutoSize = true;
			cb_g.Location = new Point(10, 38);
			cb_g.Name = "cb_g";
			cb_g.Size = new Size(92, 16);
			cb_g.TabIndex = 2;
			cb_g.Text = "Enable_Green";
			cb_g.UseVisualStyleBackColor = true;
			cb_g.CheckedChanged += new EventHandler(cb_g_CheckedChanged);
			// 
			// cb_b
			// 
			cb_b.AutoSize = true;
			cb_b.Location = new Point(10, 60);
			cb_b.Name = "cb_b";
			cb_b.Size = new Size(85, 16);
			cb_b.TabIndex = 3;
			cb_b.Text = "Enable_Blue";
			cb_b.UseVisualStyleBackColor = true;
			cb_b.CheckedChanged += new EventHandler(cb_b_CheckedChanged);
			// 
			// cb_hb
			// 
			cb_hb.AutoSize = true;
			cb_hb.Location = new Point(121, 17);
			cb_hb.Name = "cb_hb";
			cb_hb.Size = new Size(74, 16);
			cb_hb.TabIndex = 4;
			cb_hb.Text = "4bit Color";
			cb_hb.UseVisualStyleBackColor = true;
			// 
			// lb_xsiz
			// 
			lb_xsiz.AutoSize = true;
			lb_xsiz.Location = new Point(12, 18);
			lb_xsiz.Name = "lb_xsiz";
			lb_xsiz.Size = new Size(37, 12);
			lb_xsiz.TabIndex = 7;
			lb_xsiz.Text = "X_Size";
			// 
			// lb_ysiz
			// 
			lb_ysiz.AutoSize = true;
			lb_ysiz.Location = new Point(102, 18);
			lb_ysiz.Name = "lb_ysiz";
			lb_ysiz.Size = new Size(37, 12);
			lb_ysiz.TabIndex = 8;
			lb_ysiz.Text = "Y_Size";
			// 
			// nm_x
			// 
			nm_x.Location = new Point(20, 33);
			nm_x.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			nm_x.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			nm_x.Name = "nm_x";
			nm_x.Size = new Size(70, 19);
			nm_x.TabIndex = 9;
			nm_x.TextAlign = HorizontalAlignment.Right;
			nm_x.Value = new decimal(new int[] {
            640,
            0,
            0,
            0});
			// 
			// nm_y
			// 
			nm_y.Location = new Point(110, 33);
			nm_y.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			nm_y.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			nm_y.Name = "nm_y";
			nm_y.Size = new Size(70, 19);
			nm_y.TabIndex = 10;
			nm_y.TextAlign = HorizontalAlignment.Right;
			nm_y.Value = new decimal(new int[] {
            400,
            0,
            0,
            0});
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new Point(7, 129);
			label3.Name = "label3";
			label3.Size = new Size(101, 12);
			label3.TabIndex = 12;
			label3.Text = "Height Density → ";
			// 
			// gb1
			// 
			gb1.Controls.Add(rb_bicu);
			gb1.Controls.Add(rb_near);
			gb1.Location = new Point(307, 179);
			gb1.Name = "gb1";
			gb1.Size = new Size(139, 66);
			gb1.TabIndex = 13;
			gb1.TabStop = false;
			gb1.Text = "Process";
			// 
			// rb_bicu
			// 
			rb_bicu.AutoSize = true;
			rb_bicu.Location = new Point(6, 40);
			rb_bicu.Name = "rb_bicu";
			rb_bicu.Size = new Size(120, 16);
			rb_bicu.TabIndex = 1;
			rb_bicu.TabStop = true;
			rb_bicu.Text = "HighQualityBicubic";
			rb_bicu.UseVisualStyleBackColor = true;
			// 
			// rb_near
			// 
			rb_near.AutoSize = true;
			rb_near.Location = new Point(6, 18);
			rb_near.Name = "rb_near";
			rb_near.Size = new Size(108, 16);
			rb_near.TabIndex = 0;
			rb_near.TabStop = true;
			rb_near.Text = "NearestNeighbor";
			rb_near.UseVisualStyleBackColor = true;
			// 
			// tb_filn
			// 
			tb_filn.BorderStyle = BorderStyle.FixedSingle;
			tb_filn.Location = new Point(99, 323);
			tb_filn.Name = "tb_filn";
			tb_filn.Size = new Size(194, 19);
			tb_filn.TabIndex = 14;
			tb_filn.Text = "88Grph";
			// 
			// gb2
			// 
			gb2.Controls.Add(rb_gif);
			gb2.Controls.Add(rb_png);
			gb2.Controls.Add(rb_jpg);
			gb2.Controls.Add(rb_bmp);
			gb2.Location = new Point(307, 249);
			gb2.Name = "gb2";
			gb2.Size = new Size(139, 64);
			gb2.TabIndex = 15;
			gb2.TabStop = false;
			gb2.Text = "Save Type";
			// 
			// rb_gif
			// 
			rb_gif.AutoSize = true;
			rb_gif.Location = new Point(72, 37);
			rb_gif.Name = "rb_gif";
			rb_gif.Size = new Size(38, 16);
			rb_gif.TabIndex = 17;
			rb_gif.TabStop = true;
			rb_gif.Text = "Gif";
			rb_gif.UseVisualStyleBackColor = true;
			// 
			// rb_png
			// 
			rb_png.AutoSize = true;
			rb_png.Location = new Point(72, 15);
			rb_png.Name = "rb_png";
			rb_png.Size = new Size(42, 16);
			rb_png.TabIndex = 17;
			rb_png.TabStop = true;
			rb_png.Text = "Png";
			rb_png.UseVisualStyleBackColor = true;
			// 
			// rb_jpg
			// 
			rb_jpg.AutoSize = true;
			rb_jpg.Location = new Point(10, 37);
			rb_jpg.Name = "rb_jpg";
			rb_jpg.Size = new Size(42, 16);
			rb_jpg.TabIndex = 17;
			rb_jpg.TabStop = true;
			rb_jpg.Text = "Jpg";
			rb_jpg.UseVisualStyleBackColor = true;
			// 
			// rb_bmp
			// 
			rb_bmp.AutoSize = true;
			rb_bmp.Location = new Point(10, 15);
			rb_bmp.Name = "rb_bmp";
			rb_bmp.Size = new Size(46, 16);
			rb_bmp.TabIndex = 17;
			rb_bmp.TabStop = true;
			rb_bmp.Text = "Bmp";
			rb_bmp.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new Point(7, 325);
			label4.Name = "label4";
			label4.Size = new Size(90, 12);
			label4.TabIndex = 16;
			label4.Text = "Save File name :";
			// 
			// cb_gray
			// 
			cb_gray.AutoSize = true;
			cb_gray.Location = new Point(312, 109);
			cb_gray.Name = "cb_gray";
			cb_gray.Size = new Size(80, 16);
			cb_gray.TabIndex = 17;
			cb_gray.Text = "Gray Scale";
			cb_gray.UseVisualStyleBackColor = true;
			cb_gray.CheckedChanged += new EventHandler(cb_gray_CheckedChanged);
			// 
			// gb_Gray
			// 
			gb_Gray.Controls.Add(rb_SR);
			gb_Gray.Controls.Add(rb_PC88);
			gb_Gray.Location = new Point(307, 128);
			gb_Gray.Name = "gb_Gray";
			gb_Gray.Size = new Size(139, 47);
			gb_Gray.TabIndex = 18;
			gb_Gray.TabStop = false;
			gb_Gray.Text = "Palette Option";
			// 
			// rb_SR
			// 
			rb_SR.AutoSize = true;
			rb_SR.Location = new Point(72, 18);
			rb_SR.Name = "rb_SR";
			rb_SR.Size = new Size(58, 16);
			rb_SR.TabIndex = 1;
			rb_SR.TabStop = true;
			rb_SR.Text = "Analog";
			rb_SR.UseVisualStyleBackColor = true;
			// 
			// rb_PC88
			// 
			rb_PC88.AutoSize = true;
			rb_PC88.Location = new Point(6, 18);
			rb_PC88.Name = "rb_PC88";
			rb_PC88.Size = new Size(56, 16);
			rb_PC88.TabIndex = 0;
			rb_PC88.TabStop = true;
			rb_PC88.Text = "Digital";
			rb_PC88.UseVisualStyleBackColor = true;
			// 
			// la_ver
			// 
			la_ver.AutoSize = true;
			la_ver.BorderStyle = BorderStyle.FixedSingle;
			la_ver.Location = new Point(461, 328);
			la_ver.Margin = new Padding(3, 0, 3, 8);
			la_ver.Name = "la_ver";
			la_ver.Size = new Size(167, 14);
			la_ver.TabIndex = 19;
			la_ver.Text = " 画像PC88化ソフト　- 88Grph - ";
			// 
			// cb_resize
			// 
			cb_resize.AutoSize = true;
			cb_resize.Location = new Point(10, 79);
			cb_resize.Name = "cb_resize";
			cb_resize.Size = new Size(113, 16);
			cb_resize.TabIndex = 20;
			cb_resize.Text = "Adjust the Y_Size";
			cb_resize.UseVisualStyleBackColor = true;
			cb_resize.CheckedChanged += new EventHandler(cb_resize_CheckedChanged);
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new Point(12, 106);
			label5.Name = "label5";
			label5.Size = new Size(96, 12);
			label5.TabIndex = 22;
			label5.Text = "Width Density → ";
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(comb_dit);
			groupBox1.Controls.Add(comb_col);
			groupBox1.Controls.Add(cb_pat_rev);
			groupBox1.Location = new Point(307, 12);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(142, 91);
			groupBox1.TabIndex = 23;
			groupBox1.TabStop = false;
			groupBox1.Text = "Line Pattern Option";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(6, 17);
			label2.Name = "label2";
			label2.Size = new Size(90, 12);
			label2.TabIndex = 35;
			label2.Text = "Dithering setting";
			// 
			// comb_dit
			// 
			comb_dit.FormattingEnabled = true;
			comb_dit.Location = new Point(22, 32);
			comb_dit.Name = "comb_dit";
			comb_dit.Size = new Size(114, 20);
			comb_dit.TabIndex = 35;
			comb_dit.SelectedIndexChanged += new EventHandler(comb_dit_SelectedIndexChanged);
			// 
			// comb_col
			// 
			comb_col.FormattingEnabled = true;
			comb_col.Location = new Point(6, 61);
			comb_col.Name = "comb_col";
			comb_col.Size = new Size(63, 20);
			comb_col.TabIndex = 0;
			// 
			// cb_pat_rev
			// 
			cb_pat_rev.AutoSize = true;
			cb_pat_rev.Location = new Point(75, 64);
			cb_pat_rev.Name = "cb_pat_rev";
			cb_pat_rev.Size = new Size(66, 16);
			cb_pat_rev.TabIndex = 29;
			cb_pat_rev.Text = "Reverse";
			cb_pat_rev.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(rb_msx6);
			groupBox2.Controls.Add(rb88_nor);
			groupBox2.Controls.Add(but_deset);
			groupBox2.Controls.Add(pc80_attr);
			groupBox2.Controls.Add(rb_60sc3_gybr);
			groupBox2.Controls.Add(rb_88sr_ana_m);
			groupBox2.Controls.Add(rb_PC80SR_320);
			groupBox2.Controls.Add(rb_98_vm_m);
			groupBox2.Controls.Add(rb_80mk2_m);
			groupBox2.Controls.Add(rb_free);
			groupBox2.Controls.Add(rb_pc80_m);
			groupBox2.Controls.Add(rb_88sr_m);
			groupBox2.Controls.Add(rb_80mk2_sc2);
			groupBox2.Controls.Add(rb_88sr_c);
			groupBox2.Controls.Add(rb_98vm);
			groupBox2.Location = new Point(455, 115);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(310, 198);
			groupBox2.TabIndex = 24;
			groupBox2.TabStop = false;
			groupBox2.Text = "Default Setting";
			// 
			// rb_msx6
			// 
			rb_msx6.AutoSize = true;
			rb_msx6.Location = new Point(161, 151);
			rb_msx6.Name = "rb_msx6";
			rb_msx6.Size = new Size(133, 16);
			rb_msx6.TabIndex = 15;
			rb_msx6.TabStop = true;
			rb_msx6.Text = "MSX2(Screen7 H.212)";
			rb_msx6.UseVisualStyleBackColor = true;
			rb_msx6.CheckedChanged += new EventHandler(rb_msx6_CheckedChanged);
			// 
			// rb88_nor
			// 
			rb88_nor.AutoSize = true;
			rb88_nor.Location = new Point(6, 84);
			rb88_nor.Name = "rb88_nor";
			rb88_nor.Size = new Size(128, 16);
			rb88_nor.TabIndex = 14;
			rb88_nor.TabStop = true;
			rb88_nor.Text = "PC-88(Digital Color)";
			rb88_nor.UseVisualStyleBackColor = true;
			rb88_nor.CheckedChanged += new EventHandler(rb88_nor_CheckedChanged);
			// 
			// but_deset
			// 
			but_deset.Location = new Point(231, 170);
			but_deset.Name = "but_deset";
			but_deset.Size = new Size(75, 23);
			but_deset.TabIndex = 13;
			but_deset.Text = "PC_Size";
			but_deset.UseVisualStyleBackColor = true;
			but_deset.Click += new EventHandler(but_deset_Click);
			// 
			// pc80_attr
			// 
			pc80_attr.AutoSize = true;
			pc80_attr.Location = new Point(6, 150);
			pc80_attr.Name = "pc80_attr";
			pc80_attr.Size = new Size(91, 16);
			pc80_attr.TabIndex = 12;
			pc80_attr.TabStop = true;
			pc80_attr.Text = "PC-80(Color)";
			pc80_attr.UseVisualStyleBackColor = true;
			pc80_attr.CheckedChanged += new EventHandler(pc80_attr_CheckedChanged);
			// 
			// rb_60sc3_gybr
			// 
			rb_60sc3_gybr.AutoSize = true;
			rb_60sc3_gybr.Location = new Point(6, 171);
			rb_60sc3_gybr.Name = "rb_60sc3_gybr";
			rb_60sc3_gybr.Size = new Size(142, 16);
			rb_60sc3_gybr.TabIndex = 11;
			rb_60sc3_gybr.TabStop = true;
			rb_60sc3_gybr.Text = "PC-60(Screen 3,GYBR)";
			rb_60sc3_gybr.UseVisualStyleBackColor = true;
			rb_60sc3_gybr.CheckedChanged += new EventHandler(rb_60sc3_gybr_CheckedChanged);
			// 
			// rb_88sr_ana_m
			// 
			rb_88sr_ana_m.AutoSize = true;
			rb_88sr_ana_m.Location = new Point(161, 62);
			rb_88sr_ana_m.Name = "rb_88sr_ana_m";
			rb_88sr_ana_m.Size = new Size(142, 16);
			rb_88sr_ana_m.TabIndex = 10;
			rb_88sr_ana_m.TabStop = true;
			rb_88sr_ana_m.Text = "PC-88SR(Analog Gray)";
			rb_88sr_ana_m.UseVisualStyleBackColor = true;
			rb_88sr_ana_m.CheckedChanged += new EventHandler(rb_88sr_ana_m_CheckedChanged);
			// 
			// rb_PC80SR_320
			// 
			rb_PC80SR_320.AutoSize = true;
			rb_PC80SR_320.Location = new Point(6, 106);
			rb_PC80SR_320.Name = "rb_PC80SR_320";
			rb_PC80SR_320.Size = new Size(139, 16);
			rb_PC80SR_320.TabIndex = 9;
			rb_PC80SR_320.TabStop = true;
			rb_PC80SR_320.Text = "PC-80SR(W.320 Color)";
			rb_PC80SR_320.UseVisualStyleBackColor = true;
			rb_PC80SR_320.CheckedChanged += new EventHandler(rb_PC80SR_320_CheckedChanged);
			// 
			// rb_98_vm_m
			// 
			rb_98_vm_m.AutoSize = true;
			rb_98_vm_m.Location = new Point(161, 40);
			rb_98_vm_m.Name = "rb_98_vm_m";
			rb_98_vm_m.Size = new Size(144, 16);
			rb_98_vm_m.TabIndex = 8;
			rb_98_vm_m.TabStop = true;
			rb_98_vm_m.Text = "PC-98VM(Analog Gray)";
			rb_98_vm_m.UseVisualStyleBackColor = true;
			rb_98_vm_m.CheckedChanged += new EventHandler(rb_98_vm_m_CheckedChanged);
			// 
			// rb_80mk2_m
			// 
			rb_80mk2_m.AutoSize = true;
			rb_80mk2_m.Location = new Point(161, 106);
			rb_80mk2_m.Name = "rb_80mk2_m";
			rb_80mk2_m.Size = new Size(134, 16);
			rb_80mk2_m.TabIndex = 7;
			rb_80mk2_m.TabStop = true;
			rb_80mk2_m.Text = "PC-80Mk2(200 Mono)";
			rb_80mk2_m.UseVisualStyleBackColor = true;
			rb_80mk2_m.CheckedChanged += new EventHandler(rb_80mk2_m_CheckedChanged);
			// 
			// rb_free
			// 
			rb_free.AutoSize = true;
			rb_free.Location = new Point(6, 18);
			rb_free.Name = "rb_free";
			rb_free.Size = new Size(96, 16);
			rb_free.TabIndex = 6;
			rb_free.TabStop = true;
			rb_free.Text = "Free!(Custom)";
			rb_free.UseVisualStyleBackColor = true;
			rb_free.CheckedChanged += new EventHandler(rb_free_CheckedChanged);
			// 
			// rb_pc80_m
			// 
			rb_pc80_m.AutoSize = true;
			rb_pc80_m.Location = new Point(161, 128);
			rb_pc80_m.Name = "rb_pc80_m";
			rb_pc80_m.Size = new Size(91, 16);
			rb_pc80_m.TabIndex = 5;
			rb_pc80_m.TabStop = true;
			rb_pc80_m.Text = "PC-80(Mono)";
			rb_pc80_m.UseVisualStyleBackColor = true;
			rb_pc80_m.CheckedChanged += new EventHandler(rb_pc80_m_CheckedChanged);
			// 
			// rb_88sr_m
			// 
			rb_88sr_m.AutoSize = true;
			rb_88sr_m.Location = new Point(161, 84);
			rb_88sr_m.Name = "rb_88sr_m";
			rb_88sr_m.Size = new Size(113, 16);
			rb_88sr_m.TabIndex = 3;
			rb_88sr_m.TabStop = true;
			rb_88sr_m.Text = "PC-88(400 Mono)";
			rb_88sr_m.UseVisualStyleBackColor = true;
			rb_88sr_m.CheckedChanged += new EventHandler(rb_88sr_m_CheckedChanged);
			// 
			// rb_80mk2_sc2
			// 
			rb_80mk2_sc2.AutoSize = true;
			rb_80mk2_sc2.Location = new Point(6, 128);
			rb_80mk2_sc2.Name = "rb_80mk2_sc2";
			rb_80mk2_sc2.Size = new Size(130, 16);
			rb_80mk2_sc2.TabIndex = 2;
			rb_80mk2_sc2.TabStop = true;
			rb_80mk2_sc2.Text = "PC-80Mk2(Screen 2)";
			rb_80mk2_sc2.UseVisualStyleBackColor = true;
			rb_80mk2_sc2.CheckedChanged += new EventHandler(rb_80mk2_sc2_CheckedChanged);
			// 
			// rb_88sr_c
			// 
			rb_88sr_c.AutoSize = true;
			rb_88sr_c.Location = new Point(6, 62);
			rb_88sr_c.Name = "rb_88sr_c";
			rb_88sr_c.Size = new Size(145, 16);
			rb_88sr_c.TabIndex = 1;
			rb_88sr_c.TabStop = true;
			rb_88sr_c.Text = "PC-88SR(Analog Color)";
			rb_88sr_c.UseVisualStyleBackColor = true;
			rb_88sr_c.CheckedChanged += new EventHandler(rb_88sr_c_CheckedChanged);
			// 
			// rb_98vm
			// 
			rb_98vm.AutoSize = true;
			rb_98vm.Location = new Point(6, 40);
			rb_98vm.Name = "rb_98vm";
			rb_98vm.Size = new Size(108, 16);
			rb_98vm.TabIndex = 0;
			rb_98vm.TabStop = true;
			rb_98vm.Text = "PC-98VM(Color)";
			rb_98vm.UseVisualStyleBackColor = true;
			rb_98vm.CheckedChanged += new EventHandler(rb_98vm_CheckedChanged);
			// 
			// gb_PC80mk2
			// 
			gb_PC80mk2.Controls.Add(label6);
			gb_PC80mk2.Controls.Add(comb_add1);
			gb_PC80mk2.Location = new Point(616, 62);
			gb_PC80mk2.Name = "gb_PC80mk2";
			gb_PC80mk2.Size = new Size(146, 47);
			gb_PC80mk2.TabIndex = 25;
			gb_PC80mk2.TabStop = false;
			gb_PC80mk2.Text = "PC-80Mk2 Option";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new Point(10, 20);
			label6.Name = "label6";
			label6.Size = new Size(62, 12);
			label6.TabIndex = 1;
			label6.Text = "Add Color :";
			// 
			// comb_add1
			// 
			comb_add1.FormattingEnabled = true;
			comb_add1.Location = new Point(75, 17);
			comb_add1.Name = "comb_add1";
			comb_add1.Size = new Size(55, 20);
			comb_add1.TabIndex = 0;
			comb_add1.SelectedIndexChanged += new EventHandler(comb_add1_SelectedIndexChanged);
			// 
			// cb_resize_x
			// 
			cb_resize_x.AutoSize = true;
			cb_resize_x.Location = new Point(10, 60);
			cb_resize_x.Name = "cb_resize_x";
			cb_resize_x.Size = new Size(113, 16);
			cb_resize_x.TabIndex = 26;
			cb_resize_x.Text = "Adjust the X_Size";
			cb_resize_x.UseVisualStyleBackColor = true;
			cb_resize_x.CheckedChanged += new EventHandler(cb_resize_x_CheckedChanged);
			// 
			// comb_f_h
			// 
			comb_f_h.FormattingEnabled = true;
			comb_f_h.Location = new Point(109, 124);
			comb_f_h.Name = "comb_f_h";
			comb_f_h.Size = new Size(70, 20);
			comb_f_h.TabIndex = 27;
			comb_f_h.SelectedIndexChanged += new EventHandler(comb_f_h_SelectedIndexChanged);
			// 
			// comb_f_w
			// 
			comb_f_w.FormattingEnabled = true;
			comb_f_w.Location = new Point(109, 101);
			comb_f_w.Name = "comb_f_w";
			comb_f_w.Size = new Size(70, 20);
			comb_f_w.TabIndex = 28;
			comb_f_w.SelectedIndexChanged += new EventHandler(comb_f_w_SelectedIndexChanged);
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(lb_ex_me1);
			groupBox3.Controls.Add(label1);
			groupBox3.Controls.Add(lb_ret_sy);
			groupBox3.Controls.Add(lb_ret_sx);
			groupBox3.Location = new Point(11, 51);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new Size(78, 95);
			groupBox3.TabIndex = 2;
			groupBox3.TabStop = false;
			groupBox3.Text = "Output Info";
			// 
			// lb_ex_me1
			// 
			lb_ex_me1.AutoSize = true;
			lb_ex_me1.Location = new Point(4, 70);
			lb_ex_me1.Name = "lb_ex_me1";
			lb_ex_me1.Size = new Size(35, 12);
			lb_ex_me1.TabIndex = 29;
			lb_ex_me1.Text = "label2";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(27, 15);
			label1.Name = "label1";
			label1.Size = new Size(26, 12);
			label1.TabIndex = 31;
			label1.Text = "Size";
			// 
			// lb_ret_sy
			// 
			lb_ret_sy.AutoSize = true;
			lb_ret_sy.Location = new Point(6, 51);
			lb_ret_sy.Name = "lb_ret_sy";
			lb_ret_sy.Size = new Size(13, 12);
			lb_ret_sy.TabIndex = 30;
			lb_ret_sy.Text = "y:";
			// 
			// lb_ret_sx
			// 
			lb_ret_sx.AutoSize = true;
			lb_ret_sx.Location = new Point(6, 34);
			lb_ret_sx.Name = "lb_ret_sx";
			lb_ret_sx.Size = new Size(13, 12);
			lb_ret_sx.TabIndex = 29;
			lb_ret_sx.Text = "x:";
			// 
			// groupBox4
			// 
			groupBox4.Controls.Add(cb_r);
			groupBox4.Controls.Add(cb_hb);
			groupBox4.Controls.Add(cb_g);
			groupBox4.Controls.Add(cb_b);
			groupBox4.Location = new Point(98, 12);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new Size(203, 83);
			groupBox4.TabIndex = 29;
			groupBox4.TabStop = false;
			groupBox4.Text = "Color Mode";
			// 
			// groupBox5
			// 
			groupBox5.Controls.Add(cb_dot_by);
			groupBox5.Controls.Add(cb_org);
			groupBox5.Controls.Add(comb_f_w);
			groupBox5.Controls.Add(lb_xsiz);
			groupBox5.Controls.Add(lb_ysiz);
			groupBox5.Controls.Add(nm_x);
			groupBox5.Controls.Add(comb_f_h);
			groupBox5.Controls.Add(nm_y);
			groupBox5.Controls.Add(cb_resize_x);
			groupBox5.Controls.Add(label3);
			groupBox5.Controls.Add(cb_resize);
			groupBox5.Controls.Add(label5);
			groupBox5.Location = new Point(98, 110);
			groupBox5.Name = "groupBox5";
			groupBox5.Size = new Size(203, 152);
			groupBox5.TabIndex = 30;
			groupBox5.TabStop = false;
			groupBox5.Text = "Resolution";
			// 
			// cb_dot_by
			// 
			cb_dot_by.AutoSize = true;
			cb_dot_by.Enabled = false;
			cb_dot_by.Location = new Point(125, 79);
			cb_dot_by.Name = "cb_dot_by";
			cb_dot_by.Size = new Size(76, 16);
			cb_dot_by.TabIndex = 32;
			cb_dot_by.Text = "dot by dot";
			cb_dot_by.UseVisualStyleBackColor = true;
			// 
			// cb_org
			// 
			cb_org.AutoSize = true;
			cb_org.Location = new Point(125, 58);
			cb_org.Name = "cb_org";
			cb_org.Size = new Size(67, 16);
			cb_org.TabIndex = 31;
			cb_org.Text = "Org_Size";
			cb_org.UseVisualStyleBackColor = true;
			cb_org.CheckedChanged += new EventHandler(cb_org_CheckedChanged);
			// 
			// groupBox6
			// 
			groupBox6.Controls.Add(cb_mul);
			groupBox6.Location = new Point(98, 266);
			groupBox6.Name = "groupBox6";
			groupBox6.Size = new Size(203, 47);
			groupBox6.TabIndex = 31;
			groupBox6.TabStop = false;
			groupBox6.Text = "Batch Folder Option";
			// 
			// cb_mul
			// 
			cb_mul.AutoSize = true;
			cb_mul.Location = new Point(10, 21);
			cb_mul.Name = "cb_mul";
			cb_mul.Size = new Size(126, 16);
			cb_mul.TabIndex = 34;
			cb_mul.Text = "Enable Multi Thread";
			cb_mul.UseVisualStyleBackColor = true;
			// 
			// but_bat
			// 
			but_bat.Location = new Point(12, 159);
			but_bat.Name = "but_bat";
			but_bat.Size = new Size(75, 23);
			but_bat.TabIndex = 32;
			but_bat.Text = "Batch";
			but_bat.UseVisualStyleBackColor = true;
			but_bat.Click += new EventHandler(but_bat_Click);
			// 
			// gb_pc_80
			// 
			gb_pc_80.Controls.Add(cb_pc80);
			gb_pc_80.Location = new Point(455, 62);
			gb_pc_80.Name = "gb_pc_80";
			gb_pc_80.Size = new Size(145, 47);
			gb_pc_80.TabIndex = 32;
			gb_pc_80.TabStop = false;
			gb_pc_80.Text = "PC-80 Option";
			// 
			// cb_pc80
			// 
			cb_pc80.AutoSize = true;
			cb_pc80.Location = new Point(16, 20);
			cb_pc80.Name = "cb_pc80";
			cb_pc80.Size = new Size(98, 16);
			cb_pc80.TabIndex = 0;
			cb_pc80.Text = "Limit Attribute";
			cb_pc80.UseVisualStyleBackColor = true;
			// 
			// gb_bsca
			// 
			gb_bsca.Controls.Add(label7);
			gb_bsca.Controls.Add(nm_bsc);
			gb_bsca.Enabled = false;
			gb_bsca.Location = new Point(455, 9);
			gb_bsca.Name = "gb_bsca";
			gb_bsca.Size = new Size(310, 47);
			gb_bsca.TabIndex = 33;
			gb_bsca.TabStop = false;
			gb_bsca.Text = "Blue Scale Option";
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new Point(99, 19);
			label7.Name = "label7";
			label7.Size = new Size(152, 12);
			label7.TabIndex = 12;
			label7.Text = "(PC-80Mk2 && PC-60 Option)";
			// 
			// nm_bsc
			// 
			nm_bsc.Location = new Point(23, 17);
			nm_bsc.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
			nm_bsc.Name = "nm_bsc";
			nm_bsc.Size = new Size(70, 19);
			nm_bsc.TabIndex = 11;
			nm_bsc.TextAlign = HorizontalAlignment.Right;
			nm_bsc.Value = new decimal(new int[] {
            13,
            0,
            0,
            0});
			// 
			// groupBox7
			// 
			groupBox7.Controls.Add(label10);
			groupBox7.Controls.Add(label9);
			groupBox7.Controls.Add(label8);
			groupBox7.Controls.Add(nmud_add_b);
			groupBox7.Controls.Add(nmud_add_g);
			groupBox7.Controls.Add(cb_adht);
			groupBox7.Controls.Add(cb_auto_bl);
			groupBox7.Controls.Add(cb_dyran);
			groupBox7.Controls.Add(nmud_add_r);
			groupBox7.Controls.Add(cb_gamma);
			groupBox7.Controls.Add(nud_gam);
			groupBox7.Controls.Add(cb_auto_c);
			groupBox7.Location = new Point(771, 9);
			groupBox7.Name = "groupBox7";
			groupBox7.Size = new Size(119, 304);
			groupBox7.TabIndex = 34;
			groupBox7.TabStop = false;
			groupBox7.Text = "Graphic Option";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Location = new Point(11, 90);
			label10.Name = "label10";
			label10.Size = new Size(15, 12);
			label10.TabIndex = 11;
			label10.Text = "B:";
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Location = new Point(11, 66);
			label9.Name = "label9";
			label9.Size = new Size(15, 12);
			label9.TabIndex = 10;
			label9.Text = "G:";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new Point(11, 42);
			label8.Name = "label8";
			label8.Size = new Size(15, 12);
			label8.TabIndex = 9;
			label8.Text = "R:";
			// 
			// nmud_add_b
			// 
			nmud_add_b.DecimalPlaces = 2;
			nmud_add_b.Enabled = false;
			nmud_add_b.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
			nmud_add_b.Location = new Point(32, 86);
			nmud_add_b.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            131072});
			nmud_add_b.Name = "nmud_add_b";
			nmud_add_b.Size = new Size(55, 19);
			nmud_add_b.TabIndex = 8;
			nmud_add_b.TextAlign = HorizontalAlignment.Right;
			nmud_add_b.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// nmud_add_g
			// 
			nmud_add_g.DecimalPlaces = 2;
			nmud_add_g.Enabled = false;
			nmud_add_g.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
			nmud_add_g.Location = new Point(32, 62);
			nmud_add_g.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            131072});
			nmud_add_g.Name = "nmud_add_g";
			nmud_add_g.Size = new Size(55, 19);
			nmud_add_g.TabIndex = 7;
			nmud_add_g.TextAlign = HorizontalAlignment.Right;
			nmud_add_g.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// cb_adht
			// 
			cb_adht.AutoSize = true;
			cb_adht.Location = new Point(3, 217);
			cb_adht.Name = "cb_adht";
			cb_adht.Size = new Size(98, 16);
			cb_adht.TabIndex = 6;
			cb_adht.Text = "Add Half Tone";
			cb_adht.UseVisualStyleBackColor = true;
			// 
			// cb_auto_bl
			// 
			cb_auto_bl.AutoSize = true;
			cb_auto_bl.Checked = true;
			cb_auto_bl.CheckState = CheckState.Checked;
			cb_auto_bl.Enabled = false;
			cb_auto_bl.Location = new Point(13, 111);
			cb_auto_bl.Name = "cb_auto_bl";
			cb_auto_bl.Size = new Size(93, 16);
			cb_auto_bl.TabIndex = 5;
			cb_auto_bl.Text = "B&&W Balance";
			cb_auto_bl.UseVisualStyleBackColor = true;
			// 
			// cb_dyran
			// 
			cb_dyran.AutoSize = true;
			cb_dyran.Checked = true;
			cb_dyran.CheckState = CheckState.Checked;
			cb_dyran.Location = new Point(3, 195);
			cb_dyran.Name = "cb_dyran";
			cb_dyran.Size = new Size(74, 16);
			cb_dyran.TabIndex = 4;
			cb_dyran.Text = "Normalize";
			cb_dyran.UseVisualStyleBackColor = true;
			// 
			// nmud_add_r
			// 
			nmud_add_r.DecimalPlaces = 2;
			nmud_add_r.Enabled = false;
			nmud_add_r.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
			nmud_add_r.Location = new Point(32, 37);
			nmud_add_r.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            131072});
			nmud_add_r.Name = "nmud_add_r";
			nmud_add_r.Size = new Size(55, 19);
			nmud_add_r.TabIndex = 3;
			nmud_add_r.TextAlign = HorizontalAlignment.Right;
			nmud_add_r.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// cb_gamma
			// 
			cb_gamma.AutoSize = true;
			cb_gamma.Location = new Point(3, 151);
			cb_gamma.Name = "cb_gamma";
			cb_gamma.Size = new Size(102, 16);
			cb_gamma.TabIndex = 2;
			cb_gamma.Text = "Gamma Setting";
			cb_gamma.UseVisualStyleBackColor = true;
			cb_gamma.CheckedChanged += new EventHandler(cb_gamma_CheckedChanged);
			// 
			// nud_gam
			// 
			nud_gam.DecimalPlaces = 2;
			nud_gam.Enabled = false;
			nud_gam.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
			nud_gam.Location = new Point(31, 170);
			nud_gam.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			nud_gam.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
			nud_gam.Name = "nud_gam";
			nud_gam.Size = new Size(55, 19);
			nud_gam.TabIndex = 1;
			nud_gam.TextAlign = HorizontalAlignment.Right;
			nud_gam.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// cb_auto_c
			// 
			cb_auto_c.AutoSize = true;
			cb_auto_c.Location = new Point(4, 18);
			cb_auto_c.Name = "cb_auto_c";
			cb_auto_c.Size = new Size(116, 16);
			cb_auto_c.TabIndex = 0;
			cb_auto_c.Text = "Color Boost Ratio";
			cb_auto_c.UseVisualStyleBackColor = true;
			cb_auto_c.CheckedChanged += new EventHandler(cb_auto_c_CheckedChanged);
			// 
			// Form1
			// 
			AutoScaleDimensions = new SizeF(6F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			ClientSize = new Size(985, 353);
			Controls.Add(groupBox7);
			Controls.Add(gb_bsca);
			Controls.Add(but_bat);
			Controls.Add(gb_pc_80);
			Controls.Add(groupBox6);
			Controls.Add(groupBox5);
			Controls.Add(groupBox4);
			Controls.Add(groupBox3);
			Controls.Add(gb_PC80mk2);
			Controls.Add(groupBox2);
			Controls.Add(groupBox1);
			Controls.Add(la_ver);
			Controls.Add(gb_Gray);
			Controls.Add(cb_gray);
			Controls.Add(label4);
			Controls.Add(gb2);
			Controls.Add(tb_filn);
			Controls.Add(gb1);
			Controls.Add(but_sta);
			Name = "Form1";
			Text = "88Grph";
			((ISupportInitialize)(nm_x)).EndInit();
			((ISupportInitialize)(nm_y)).EndInit();
			gb1.ResumeLayout(false);
			gb1.PerformLayout();
			gb2.ResumeLayout(false);
			gb2.PerformLayout();
			gb_Gray.ResumeLayout(false);
			gb_Gray.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			gb_PC80mk2.ResumeLayout(false);
			gb_PC80mk2.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			groupBox4.ResumeLayout(false);
			groupBox4.PerformLayout();
			groupBox5.ResumeLayout(false);
			groupBox5.PerformLayout();
			groupBox6.ResumeLayout(false);
			groupBox6.PerformLayout();
			gb_pc_80.ResumeLayout(false);
			gb_pc_80.PerformLayout();
			gb_bsca.ResumeLayout(false);
			gb_bsca.PerformLayout();
			((ISupportInitialize)(nm_bsc)).EndInit();
			groupBox7.ResumeLayout(false);
			groupBox7.PerformLayout();
			((ISupportInitialize)(nmud_add_b)).EndInit();
			((ISupportInitialize)(nmud_add_g)).EndInit();
			((ISupportInitialize)(nmud_add_r)).EndInit();
			((ISupportInitialize)(nud_gam)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Never assigned in InitializeComponent, so it stays null.
		/// </summary>
		private IContainer components = null;
		private Button but_sta;
		private CheckBox cb_r;
		private CheckBox cb_g;
		private CheckBox cb_b;
		private CheckBox cb_hb;
		private Label lb_xsiz;
		private Label lb_ysiz;
		/// <summary>
		/// Width box, 1 to 9999, starting at 640; the height box below it starts at 400.
		/// </summary>
		private NumericUpDown nm_x;
		private NumericUpDown nm_y;
		private Label label3;
		private GroupBox gb1;
		private RadioButton rb_bicu;
		private RadioButton rb_near;
		private TextBox tb_filn;
		private GroupBox gb2;
		private RadioButton rb_gif;
		private RadioButton rb_png;
		private RadioButton rb_jpg;
		private RadioButton rb_bmp;
		private Label label4;
		private CheckBox cb_gray;
		private GroupBox gb_Gray;
		private RadioButton rb_SR;
		private RadioButton rb_PC88;
		private Label la_ver;
		private CheckBox cb_resize;
		private Label label5;
		private GroupBox groupBox1;
		private Label label2;
		private ComboBox comb_dit;
		private ComboBox comb_col;
		private CheckBox cb_pat_rev;
		private GroupBox groupBox2;
		private RadioButton rb_msx6;
		private RadioButton rb88_nor;
		private Button but_deset;
		private RadioButton pc80_attr;
		private RadioButton rb_60sc3_gybr;
		private RadioButton rb_88sr_ana_m;
		private RadioButton rb_PC80SR_320;
		private RadioButton rb_98_vm_m;
		private RadioButton rb_80mk2_m;
		private RadioButton rb_free;
		private RadioButton rb_pc80_m;
		private RadioButton rb_88sr_m;
		private RadioButton rb_80mk2_sc2;
		private RadioButton rb_88sr_c;
		private RadioButton rb_98vm;
		private GroupBox gb_PC80mk2;
		private Label label6;
		private ComboBox comb_add1;
		private CheckBox cb_resize_x;
		private ComboBox comb_f_h;
		private ComboBox comb_f_w;
		private GroupBox groupBox3;
		private Label lb_ex_me1;
		private Label label1;
		private Label lb_ret_sy;
		private Label lb_ret_sx;
		private GroupBox groupBox4;
		private GroupBox groupBox5;
		private CheckBox cb_dot_by;
		private CheckBox cb_org;
		private GroupBox groupBox6;
		private CheckBox cb_mul;
		private Button but_bat;
		private GroupBox gb_pc_80;
		private CheckBox cb_pc80;
		private GroupBox gb_bsca;
		private Label label7;
		/// <summary>
		/// Ranges 0 to 16 and starts at 13, inside a group that starts disabled.
		/// </summary>
		private NumericUpDown nm_bsc;
		private GroupBox groupBox7;
		private Label label10;
		private Label label9;
		private Label label8;
		/// <summary>
		/// Decimals use scale 131072 (scale 2), so 999 means 9.99 and the step of 1 means 0.01. The
		/// range is 0 to 9.99, and the box starts at 1 and disabled.
		/// </summary>
		private NumericUpDown nmud_add_b;
		private NumericUpDown nmud_add_g;
		private CheckBox cb_adht;
		private CheckBox cb_auto_bl;
		private CheckBox cb_dyran;
		private NumericUpDown nmud_add_r;
		private CheckBox cb_gamma;
		private NumericUpDown nud_gam;
		private CheckBox cb_auto_c;
    }
}
# pragma warning restore 1591
