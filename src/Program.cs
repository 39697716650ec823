using System;
using System.Windows.Forms;

namespace ObriDex
{
    internal static class Program
    {
        /// <summary>
        /// Starts the main window. The browser control and the file pickers need a single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ObriDex());
        }
    }
}
