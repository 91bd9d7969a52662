/*
 * Starts the main Form1 window centred on screen, passing it the first command-line argument that
 * names an existing file, or null when none does.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace evmeTo
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string FileName = null;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            foreach (string s in args)
            {
                if (File.Exists(s))
                {
                    FileName = s;
                    break;
                }
            }
            // An exception escaping the message loop is caught, and the application exits without
            // reporting it.
            try
            {
                Application.Run(new Form1(FileName) { StartPosition = FormStartPosition.CenterScreen });
            }
            catch (Exception)
            {
                Application.Exit();
            }
        }
    }
}
