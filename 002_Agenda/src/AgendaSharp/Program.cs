using System;
using System.Windows.Forms;

namespace AgendaSharp
{
    static class Program
    {
        /// <summary>
        /// The program's start: sets up the application and opens the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
