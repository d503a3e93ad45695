/*
 * Runs Form1 on an STA thread; init holds shared static state, the startup folder and a selected
 * image path.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace _88grap
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }

    static class init
    {
        public static string f_work = Directory.GetCurrentDirectory();//保存先フォルダ(起動したフォルダ)
        public static string f_name1;//startで選んだ画像
    }
}
