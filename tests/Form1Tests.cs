/*
 * Exercises the real Form1 end to end. Each test builds a fresh form with its own temporary work
 * folder, sets the form's controls and runs private methods through reflection. Picture writes
 * small PNG test images, Convert runs ikkatsu and then task_prc with arguments gathered from the
 * controls, and Load runs ikkatsu and then bg_load. Results are checked by their size and by their
 * set of distinct colours. Several settings live in static fields of Form1 and init, so parallel
 * test runs are turned off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace _88grap.Tests
{
    // Form1's members are private: the tests reach them by reflection on the real Form1.
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Reaches private and static members as well as public ones. GetField and GetMethod return
        /// null for a name that does not match, which then fails with a NullReferenceException.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Colours are kept as ARGB ints so sets compare by value. Green here is full green
        /// 0,255,0, which is Color.Lime, not Color.Green.
        /// </summary>
        static readonly int Black = Rgb(0, 0, 0), Blue = Rgb(0, 0, 255), Red = Rgb(255, 0, 0), Magenta = Rgb(255, 0, 255),
            Green = Rgb(0, 255, 0), Cyan = Rgb(0, 255, 255), Yellow = Rgb(255, 255, 0), White = Rgb(255, 255, 255);
        /// <summary>
        /// The order follows the bits blue=1, red=2, green=4, so index 3 gives Magenta. Pc80Mk2
        /// picks Digital[add] by the combo index.
        /// </summary>
        static readonly int[] Digital = { Black, Blue, Red, Magenta, Green, Cyan, Yellow, White };
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder, and Dispose
        /// removes it along with all converted files.
        /// </summary>
        readonly string work = Path.Combine(Path.GetTempPath(), "88grph_" + Guid.NewGuid().ToString("N"));
        readonly Form1 f;

        public Form1Tests()
        {
            Directory.CreateDirectory(work);
            // Stored before new Form1() runs, so the form is constructed with the test folder
            // already in init.f_work.
            typeof(Form1).Assembly.GetType("_88grap.init").GetField("f_work").SetValue(null, work);
            f = new Form1();
        }

        public void Dispose()
        {
            f.Dispose();
            Directory.Delete(work, true);
        }

        static int Rgb(int r, int g, int b) => Color.FromArgb(r, g, b).ToArgb();
        T Ctl<T>(string name) => (T)typeof(Form1).GetField(name, All).GetValue(f);
        /// <summary>
        /// Invoke wraps any exception from the method in a TargetInvocationException. Ref and out
        /// arguments are written back into the args array, which several tests read afterwards.
        /// </summary>
        object Call(string name, params object[] args) => typeof(Form1).GetMethod(name, All).Invoke(f, args);
        /// <summary>
        /// Tests expect this flag to stay false after converting to a fixed palette.
        /// </summary>
        bool BadColor => (bool)typeof(Form1).GetField("ckflagok", All).GetValue(f);

        void Preset(string radio)
        {
            Ctl<RadioButton>(radio).Checked = true;
            // Runs the preset button's handler as a click would, after the radio has been checked.
            Call("but_deset_Click", null, EventArgs.Empty);
        }

        // the 8 digital colours, orange and dark green above, a gray gradient below
        string Picture(string name, int w = 64, int h = 40)
        {
            Color[] cols = { Color.Black, Color.Blue, Color.Red, Color.Magenta, Color.Lime, Color.Cyan, Color.Yellow, Color.White,
                Color.FromArgb(255, 128, 0), Color.FromArgb(0, 128, 0) };
            string p = Path.Combine(work, name);
            Directory.CreateDirectory(Path.GetDirectoryName(p));
            using (var b = new Bitmap(w, h))
            {
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        // The bottom half is gray running 0 to 255 across the width; at x=32 of 64
                        // it is 32*255/63 = 129. w must be at least 2, or this divides by zero.
                        int v = x * 255 / (w - 1);
                        // Top-half colour index is x*10/w: for w=64, columns 0 to 6 are black and
                        // 7 to 12 are blue.
                        b.SetPixel(x, y, y < h / 2 ? cols[x * cols.Length / w] : Color.FromArgb(v, v, v));
                    }
                }
                // Always PNG data whatever the name, so a.jpg and c in the batch test are PNG
                // files under other names.
                b.Save(p, ImageFormat.Png);
            }
            return p;
        }

        // what "start" and "Batch" do with the window's settings, through task_prc
        Bitmap Convert(string file, string folder = null)
        {
            // Output is read from a folder named after the input folder plus _sor, e.g.
            // work/one/pic.png is looked for in work/one_sor. That folder is created here first.
            folder = folder ?? Path.GetDirectoryName(file);
            Directory.CreateDirectory(Path.Combine(work, Path.GetFileName(folder) + "_sor"));
            // ikkatsu runs first. pset_tp is a static field and is read only after that call.
            Call("ikkatsu");
            bool tp = (bool)typeof(Form1).GetField("pset_tp", All).GetValue(null);
            // en_col holds, in order, the red, green and blue enable boxes, pset_tp and pattern
            // reverse. The last array holds the resize and resize_x boxes.
            bool[] en_col = { Ctl<CheckBox>("cb_r").Checked, Ctl<CheckBox>("cb_g").Checked, Ctl<CheckBox>("cb_b").Checked, tp, Ctl<CheckBox>("cb_pat_rev").Checked };
            // float.Parse throws if a size combo holds text that is not a number.
            float[] comb = { float.Parse(Ctl<ComboBox>("comb_f_w").Text), float.Parse(Ctl<ComboBox>("comb_f_h").Text) };
            // Gives null for a file that is not a picture, which the batch test filters out.
            return (Bitmap)Call("task_prc", file, folder, en_col, comb, new[] { Ctl<CheckBox>("cb_resize").Checked, Ctl<CheckBox>("cb_resize_x").Checked });
        }

        Bitmap Load(string file)
        {
            Call("ikkatsu");
            // Only the gray box comes from the form. The other arguments are fixed, with a 64 by
            // 40 size matching the default Picture size.
            return (Bitmap)Call("bg_load", file, 1f, Ctl<CheckBox>("cb_gray").Checked, new bool[2], 1f, new[] { 64, 40 }, false);
        }

        static HashSet<int> Colors(Bitmap b)
        {
            // Distinct ARGB values, alpha included. GetPixel is slow, but the images here are
            // small.
            var s = new HashSet<int>();
            for (int y = 0; y < b.Height; y++)
            {
                for (int x = 0; x < b.Width; x++)
                {
                    s.Add(b.GetPixel(x, y).ToArgb());
                }
            }
            return s;
        }

        [Fact]
        public void Start_FillsDropDownsAndAppliesPc88Preset()
        {
            // Expected item counts follow the order of the names, e.g. comb_col must hold 3 items.
            Assert.Equal(new[] { 8, 4, 4, 3, 8 }, new[] { "comb_f_w", "comb_f_h", "comb_dit", "comb_col", "comb_add1" }.Select(n => Ctl<ComboBox>(n).Items.Count));
            Assert.True(Ctl<RadioButton>("rb88_nor").Checked);
            Assert.Equal(3, Ctl<ComboBox>("comb_dit").SelectedIndex);
            Assert.Equal("X_Size 640mode", Ctl<Label>("lb_xsiz").Text);
            Assert.Equal("Y_Size 200mode", Ctl<Label>("lb_ysiz").Text);
        }

        [Fact]
        public void PcSize_SetsThePc60Screen()
        {
            Preset("rb_60sc3_gybr");
            Assert.Equal(256, (int)Ctl<NumericUpDown>("nm_x").Value);
            Assert.Equal(192, (int)Ctl<NumericUpDown>("nm_y").Value);
            Assert.Equal("2", Ctl<ComboBox>("comb_f_w").Text);
        }

        [Fact]
        public void Convert_Pc88_SavesThePictureInTheEightDigitalColours()
        {
            Preset("rb88_nor");
            // The returned bitmap is disposed unused; the test checks the saved file instead.
            Convert(Picture(Path.Combine("one", "pic.png"))).Dispose();
            using (var saved = new Bitmap(Path.Combine(work, "one_sor", "pic.png")))
            {
                // A 64x40 picture must come out at 640x400 under the rb88_nor preset.
                Assert.Equal(new Size(640, 400), saved.Size);
                // Subset passes when every saved colour is one of the eight, and at least six of
                // them must appear.
                Assert.Subset(new HashSet<int>(Digital), Colors(saved));
                Assert.True(Colors(saved).Count >= 6);
            }
            Assert.False(BadColor);
        }

        [Fact]
        public void Batch_ConvertsEveryPictureOfTheFolderAndSkipsTheRest()
        {
            string dir = Path.Combine(work, "album");
            Picture(Path.Combine("album", "a.png"));
            Picture(Path.Combine("album", "sub", "b.png"));
            Picture(Path.Combine("album", "sub", "a.jpg"));
            Picture(Path.Combine("album", "c"));
            File.WriteAllText(Path.Combine(dir, "note.txt"), "no picture");
            // Five files go through Convert one by one: four pictures and note.txt, which yields
            // null.
            var done = Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(p => Convert(p, dir)).Where(b => b != null).ToList();
            Assert.Equal(4, done.Count);
            // The expected order is ordinal, so the sub entry sorts after c.png. Substring drops
            // the folder path and its separator. b.png sits at the top level although it came from
            // sub, and c gains .png.
            string sor = Path.Combine(work, "album_sor");
            // a picture whose name another one shares keeps its folder and extension, and none is overwritten
            Assert.Equal(new[] { "a.png.png", "b.png", "c.png", Path.Combine("sub", "a.jpg.png") },
                Directory.GetFiles(sor, "*", SearchOption.AllDirectories).Select(p => p.Substring(sor.Length + 1)).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void BatchMultiThread_KeepsEachPicturesOwnSize()
        {
            // Reading Handle creates the window handle, so it exists before the second conversion
            // runs on a thread-pool thread.
            Assert.NotEqual(IntPtr.Zero, f.Handle);
            Ctl<CheckBox>("cb_resize_x").Checked = true;
            Ctl<NumericUpDown>("nm_x").Value = 320;
            string dir = Path.Combine(work, "multi");
            // With width fixed at 320, the 64x32 picture scales by 5 to 320x160 and the 32x64 one
            // to 320x640.
            string wide = Picture(Path.Combine("multi", "wide.png"), 64, 32), tall = Picture(Path.Combine("multi", "tall.png"), 32, 64);
            using (var b = Convert(wide, dir))
            {
                Assert.Equal(new Size(320, 160), b.Size);
            }
            // Task.Run moves this conversion off the test thread. Result blocks and rethrows any
            // failure inside an AggregateException.
            using (var b = System.Threading.Tasks.Task.Run(() => Convert(tall, dir)).Result)
            {
                Assert.Equal(new Size(320, 640), b.Size);
            }
        }

        [Fact]
        public void BgLoad_GivesNullWithoutAPicture()
        {
            string txt = Path.Combine(work, "x.txt");
            File.WriteAllText(txt, "text");
            // Both a null path and a file that is not a picture must give null rather than throw.
            Assert.Null(Load(null));
            Assert.Null(Load(txt));
        }

        [Fact]
        public void Resolution_AdjustDerivesTheOtherSideAndOrgSizeKeepsThePicture()
        {
            string pic = Picture(Path.Combine("r", "wide.png"), 64, 32);
            Ctl<CheckBox>("cb_resize_x").Checked = true;
            Ctl<NumericUpDown>("nm_x").Value = 320;
            using (var b = Convert(pic))
            {
                // The height box is filled in during conversion: 320 * 32 / 64 = 160.
                Assert.Equal(160, (int)Ctl<NumericUpDown>("nm_y").Value);
                Assert.Equal(new Size(320, 160), b.Size);
            }
            // cb_org must keep the source size, 64x32, even though the resize boxes are still on.
            Ctl<CheckBox>("cb_org").Checked = true;
            using (var b = Convert(pic))
            {
                Assert.Equal(new Size(64, 32), b.Size);
            }
        }

        [Fact]
        public void Pc80Attribute_ConvertsAnOddWidth()
        {
            Preset("pc80_attr");
            // 161 is odd; the test only needs a non-null result in the eight colours.
            Ctl<NumericUpDown>("nm_x").Value = 161;
            using (var b = Convert(Picture(Path.Combine("attr", "pic.png"))))
            {
                Assert.NotNull(b);
                Assert.Subset(new HashSet<int>(Digital), Colors(b));
            }
        }

        [Fact]
        public void Pc80LimitAttribute_KeepsTwentyChangesALine()
        {
            Preset("pc80_attr");
            string p = Path.Combine(work, "lim", "stripes.png");
            Directory.CreateDirectory(Path.GetDirectoryName(p));
            // Seven colours repeat across the columns, so without a limit a line changes colour at
            // almost every pixel.
            Color[] cols = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Cyan, Color.Magenta, Color.White };
            using (var src = new Bitmap(80, 50))
            {
                for (int y = 0; y < 50; y++)
                {
                    for (int x = 0; x < 80; x++)
                    {
                        src.SetPixel(x, y, cols[x % cols.Length]);
                    }
                }
                src.Save(p, ImageFormat.Png);
            }
            int Changes(bool limit)
            {
                // Each call converts the same file again with only this box changed.
                Ctl<CheckBox>("cb_pc80").Checked = limit;
                using (var b = Convert(p))
                {
                    // Takes row 10 with black removed, so black gaps do not count as changes.
                    var line = Enumerable.Range(0, b.Width).Select(x => b.GetPixel(x, 10).ToArgb()).Where(c => c != Black).ToList();
                    // Counts neighbours in the filtered list that differ: R, R, G, B gives 2.
                    return line.Where((c, i) => i > 0 && c != line[i - 1]).Count();
                }
            }
            Assert.True(Changes(false) > 20);
            // With the limit there must be at most 20 changes, and at least 1 so that a flat line
            // does not pass.
            Assert.InRange(Changes(true), 1, 20);
        }

        [Fact]
        public void Pc60_KeepsToGreenYellowBlueRed()
        {
            Preset("rb_60sc3_gybr");
            using (var b = Convert(Picture(Path.Combine("p60", "pic.png"))))
            {
                // Every colour must be one of these four; Green is 0,255,0.
                Assert.Subset(new HashSet<int> { Green, Yellow, Blue, Red }, Colors(b));
            }
            Assert.False(BadColor);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(3)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(7)]
        public void Pc80Mk2_KeepsToBlackRedGreenAndTheAddColour(int add)
        {
            // The add colour index is set before the preset is applied. Indices 2 and 4 would be
            // Red and Green, which are already in the set.
            Ctl<ComboBox>("comb_add1").SelectedIndex = add;
            Preset("rb_80mk2_sc2");
            using (var b = Convert(Picture(Path.Combine("mk2", "pic.png"))))
            {
                Assert.Subset(new HashSet<int> { Black, Red, Green, Digital[add] }, Colors(b));
            }
            Assert.False(BadColor);
        }

        [Theory]
        [InlineData("rb_PC80SR_320", 8, false)]
        [InlineData("rb_98vm", 16, false)]
        [InlineData("rb_88sr_c", 8, false)]
        [InlineData("rb_msx6", 16, false)]
        [InlineData("rb_88sr_m", 2, true)]
        [InlineData("rb_98_vm_m", 17, true)]
        public void Presets_KeepToTheirMachinesColours(string preset, int most, bool gray)
        {
            Preset(preset);
            using (var b = Convert(Picture(Path.Combine("pre", "pic.png"))))
            {
                var cols = Colors(b);
                // There must be between 2 and most distinct colours, and when gray is set every
                // colour must have R = G = B.
                Assert.InRange(cols.Count, 2, most);
                Assert.All(cols, c => Assert.True(!gray || (Color.FromArgb(c).R == Color.FromArgb(c).G && Color.FromArgb(c).G == Color.FromArgb(c).B)));
            }
        }

        [Fact]
        public void ColourMode_DropsChannelsAddsHalfTonesOrGrays()
        {
            string pic = Picture(Path.Combine("cm", "pic.png"));
            // The three steps share one form, so each undoes the previous setting: red off, then
            // red back on with half tones, then half tones off with gray.
            Ctl<CheckBox>("cb_r").Checked = false;
            using (var b = Convert(pic))
            {
                Assert.All(Colors(b), c => Assert.Equal(0, Color.FromArgb(c).R));
            }
            Ctl<CheckBox>("cb_r").Checked = true;
            Ctl<CheckBox>("cb_hb").Checked = true;
            using (var b = Convert(pic))
            {
                // Half tones must give at least one colour whose green is 128.
                Assert.Contains(Colors(b), c => Color.FromArgb(c).G == 128);
            }
            Ctl<CheckBox>("cb_hb").Checked = false;
            Ctl<CheckBox>("cb_gray").Checked = true;
            using (var b = Convert(pic))
            {
                // Gray mode must give exactly black and white, both present.
                Assert.Equal(new HashSet<int> { Black, White }, Colors(b));
            }
        }

        [Fact]
        public void GraphicOption_GammaBoostAndBlueScaleChangeTheLoadedPicture()
        {
            string pic = Picture(Path.Combine("go", "pic.png"));
            // cb_dyran stays off for every load here, including the plain one used for comparison.
            Ctl<CheckBox>("cb_dyran").Checked = false;
            // (32, 30) lies in the gray bottom half, where the source value is 129.
            Color Mid(Bitmap b) => b.GetPixel(32, 30);
            using (var plain = Load(pic))
            {
                Ctl<CheckBox>("cb_gamma").Checked = true;
                Ctl<NumericUpDown>("nud_gam").Value = 2.2m;
                using (var b = Load(pic))
                {
                    // Gamma 2.2 must raise red at this point by more than 30.
                    Assert.True(Mid(b).R > Mid(plain).R + 30);
                }
                Ctl<CheckBox>("cb_gamma").Checked = false;
                Ctl<CheckBox>("cb_auto_c").Checked = true;
                Ctl<NumericUpDown>("nmud_add_r").Value = 0;
                Ctl<NumericUpDown>("nmud_add_g").Value = 2;
                using (var b = Load(pic))
                {
                    Assert.Equal(0, Mid(b).R);
                    // Green is doubled and capped: a plain green of 129 would give 258, so 255 is
                    // expected.
                    Assert.Equal(Math.Min(255, Mid(plain).G * 2), Mid(b).G);
                }
                Ctl<CheckBox>("cb_auto_c").Checked = false;
                // The radio is checked directly, without running the preset handler.
                Ctl<RadioButton>("rb_60sc3_gybr").Checked = true;
                Ctl<NumericUpDown>("nm_bsc").Value = 8;
                using (var b = Load(pic))
                {
                    // Blue must be the plain value halved by integer division, e.g. 129 gives 64,
                    // while red stays equal.
                    Assert.Equal(Mid(plain).B / 2, Mid(b).B);
                    Assert.Equal(Mid(plain).R, Mid(b).R);
                }
            }
        }

        [Fact]
        public void LinePattern_ReverseFlipsTheDither()
        {
            string pic = Picture(Path.Combine("lp", "pic.png"));
            using (var a = Convert(pic))
            {
                Ctl<CheckBox>("cb_pat_rev").Checked = true;
                using (var b = Convert(pic))
                {
                    Assert.Equal(Colors(a), Colors(b));
                    // Row 300 needs an output more than 300 high, which the 640x400 result gives.
                    // The colour sets must match, but at least one pixel in that row must differ.
                    Assert.Contains(Enumerable.Range(0, a.Width), x => a.GetPixel(x, 300) != b.GetPixel(x, 300));
                }
            }
        }

        [Theory]
        [InlineData("rb_bmp", ".bmp", 0x42)]
        [InlineData("rb_jpg", ".jpg", 0xFF)]
        [InlineData("rb_gif", ".gif", 0x47)]
        public void SaveType_WritesThatFormat(string radio, string ext, int first)
        {
            // Only the radio changes. The saved file is pic with that format's extension, and only
            // its first byte is compared with the format's signature.
            Ctl<RadioButton>(radio).Checked = true;
            Convert(Picture(Path.Combine("st", "pic.png"))).Dispose();
            Assert.Equal(first, File.ReadAllBytes(Path.Combine(work, "st_sor", "pic" + ext))[0]);
        }

        [Fact]
        public void Process_BicubicBlendsWhereNearestKeepsTheColours()
        {
            // An 8x4 picture is scaled up to the 64x40 load size, so nearest can keep exactly the
            // source colours while bicubic adds blends.
            string pic = Picture(Path.Combine("pr", "pic.png"), 8, 4);
            int n;
            using (var src = new Bitmap(pic))
            {
                // n, the number of distinct source colours, is the baseline for both loads.
                n = Colors(src).Count;
            }
            using (var b = Load(pic))
            {
                Assert.Equal(n, Colors(b).Count);
            }
            Ctl<RadioButton>("rb_bicu").Checked = true;
            using (var b = Load(pic))
            {
                Assert.True(Colors(b).Count > n);
            }
        }

        [Fact]
        public void Pc60Black_BecomesBlue()
        {
            // Three channel arrays of two pixels, with px[0] as red: pixel 0 is black and pixel 1
            // is red. args[1] receives a mark for each pixel.
            object[] args = { new[] { new byte[] { 0, 255 }, new byte[2], new byte[2] }, new int[2] };
            Call("til_60_black", args);
            var px = (byte[][])args[0];
            Assert.Equal(new byte[] { 0, 0, 255 }, new[] { px[0][0], px[1][0], px[2][0] });
            Assert.Equal(new byte[] { 255, 0, 0 }, new[] { px[0][1], px[1][1], px[2][1] });
            // Only the black pixel is marked with 1; the red one is left unchanged with 0.
            Assert.Equal(new[] { 1, 0 }, (int[])args[1]);
        }

        [Fact]
        public void OrangeRy_FindsOrangeAndDarkGreen()
        {
            int[] Ck(byte r, byte g, byte b) => (int[])Call("orange_ry", 7, new[] { r, g, b }, 0, 1, false, 0);
            Assert.Equal(new[] { 1, 1 }, Ck(255, 128, 0));
            Assert.Equal(new[] { 2, 2 }, Ck(0, 128, 0));
            Assert.Equal(new[] { 0, 0 }, Ck(255, 0, 0));
            Assert.Equal(new[] { 0, 0 }, Ck(128, 128, 128));
        }

        [Fact]
        public void Pc60DarkGreen_FollowsABlueDotWithGreen()
        {
            var px = new[] { new byte[2], new byte[2], new byte[2] };
            // Both pixels start black with marks 2,2, and must end as blue then green along the
            // line.
            object[] args = { px, new[] { 2, 2 }, new[] { new byte[2], new byte[2], new byte[2] }, 1, new[] { true, true, true }, new[] { new int[2], new int[2] } };
            Call("set_green", args);
            px = (byte[][])args[0];
            Assert.Equal(new byte[] { 0, 0, 255 }, new[] { px[0][0], px[1][0], px[2][0] });
            Assert.Equal(new byte[] { 0, 255, 0 }, new[] { px[0][1], px[1][1], px[2][1] });
        }

        [Fact]
        public void AttributeCell_TakesItsMostCommonColour()
        {
            var cell = new List<Color[]> { new[] { Color.Lime, Color.Red, Color.Lime, Color.Blue, Color.Blue, Color.Blue } };
            // Blue occurs three times, Lime twice and Red once, so blue wins.
            Assert.Equal(Blue, ((Color)Call("attr_ary", cell)).ToArgb());
        }

        [Fact]
        public void Pc80Mk2Zones_LeaveNoGapBetweenThem()
        {
            // A gray of 213 on every channel must come back in each of the three channel arrays as
            // 255 for the first pixel and 0 for the second.
            var re = (byte[][])Call("col_set_til_80mk2", 7, new byte[] { 213, 213, 213 }, 0, 1, false, 0);
            Assert.All(re, ch => Assert.Equal(new byte[] { 255, 0 }, ch));
        }

        [Fact]
        public void AnalogPalette_WeighsAllThreeChannels()
        {
            // pset_gray_dig is static, so it is set here before pal_setting runs.
            typeof(Form1).GetField("pset_gray_dig", All).SetValue(null, false);
            var max2 = new int[16][];
            using (var b = new Bitmap(4, 1))
            {
                Color[] px = { Color.FromArgb(255, 255, 255), Color.FromArgb(200, 200, 200), Color.FromArgb(30, 30, 30), Color.FromArgb(40, 40, 0) };
                for (int x = 0; x < 4; x++)
                {
                    b.SetPixel(x, 0, px[x]);
                }
                // BitmapPlus is not public, so it is created through Activator with the non-public
                // flags and locked with BeginAccess before pal_setting reads it.
                object bp = Activator.CreateInstance(typeof(Form1).Assembly.GetType("_88grap.BitmapPlus"), All, null, new object[] { b }, null);
                bp.GetType().GetMethod("BeginAccess").Invoke(bp, null);
                // max2 holds 16 palette entries and is read back from args[5] after the call.
                object[] args = { new[] { 255, 255, 255 }, new int[3], bp, 4, 1, max2, 16 };
                Call("pal_setting", args);
                max2 = (int[][])args[5];
            }
            // 40,40,0 must beat 30,30,30 even though its red is higher, so the choice cannot rest
            // on red alone.
            Assert.Equal(new[] { 40, 40, 0 }, max2[0]);//最も暗い色
            Assert.Equal(new[] { 200, 200, 200 }, max2[7]);
        }
    }
}
