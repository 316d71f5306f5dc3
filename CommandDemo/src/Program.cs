using System;
using System.Windows.Forms;

namespace CommandDemo
{
    static class Program
    {
        /// <summary>
        /// The main entry point of the program: it opens the command window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CommandForm());
        }
    }
}
